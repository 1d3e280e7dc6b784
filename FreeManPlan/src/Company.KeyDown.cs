/*
 * Turns Insert and Delete key presses on the company tree into shift changes on whichever calendar
 * view is shown, using the current mouse position in place of a drop point. Insert first hit-tests
 * the view's live shifts and, after a yes, links the selected employee or resource to a shift of
 * the opposite kind; otherwise it reads the period template named in cbSpells and inserts a new
 * Spells row at the cursor's day and time, in Floating or Exact mode. Delete removes the first
 * live shift under the cursor without a prompt. Each change ends with showNodeInfo, and each view
 * test is a separate if, run in the order week, month, day for Insert.
 */
using System;
using System.Drawing;
using System.Configuration;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using se.alvotix.FreeManPlan;
namespace se.alvotix.FreeManPlan
{
	public partial class Company : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handles Insert and Delete on the company tree while the mouse is over one of the
		/// calendars. Each view's button is disabled while that view is shown, so "Enabled ==
		/// false" selects the view the cursor positions are measured against.
		/// </summary>
		private void CompanyList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            // Insert has two outcomes. If the cursor is over an existing shift of the opposite
            // kind, the selected employee or resource is linked to it. Otherwise a new shift is
            // built from the period template named in cbSpells and placed at the cursor.
            if (e.KeyCode == Keys.Insert)
            {
                // Only the Insert branch is inside this try. The Delete branch further down has no
                // handler of its own, so an exception raised there is not caught in this method.
                try
                {
                    // Week view. There are 8 columns: column 0 is left of the first day, so day
                    // columns start at index 1, which maps to firstDate.
                    if (showWeek.Enabled == false)
                    {
                        // The logged name is weeklyCalendar1_DragDrop, not this key handler, so
                        // searching the log for the key handler's name finds nothing from this
                        // path.
                        StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_DragDrop");
                        // The id is taken before any branch runs, so it is consumed even when
                        // Insert ends as a link or makes no insert.
                        int spellId = clSpell.getNextSpellId();
                        // Both dates start as DateTime.MinValue and only mean something after
                        // getDatesInWeek fills them by reference.
                        DateTime firstDate = default(DateTime);
                        DateTime lastDate = default(DateTime);
                        // The week comes from picDate.Value, not from the cursor. Only firstDate
                        // is read below; it is the date that column 1 maps to, and dayIndex counts
                        // whole days from it.
                        cal.getDatesInWeek(picDate.Value, ref firstDate, ref lastDate);
                        // Integer division. Example: with a width of 800, each column is 100
                        // pixels wide.
                        int columnWidth = weeklyCalendar1.Width / 8;
                        // Y values above 40 fall inside the header. Subtracting 40 before dividing
                        // makes Y = 40 the 00:00 line, so a point at Y = 100 with 1 pixel per
                        // minute reads as 01:00.
                        int headerHeight = 40;
                        // The area below the 40-pixel header spans 1440 minutes (one day).
                        // Example: with a height of 1480, (1480 - 40) / 1440 = 1 pixel per minute.
                        float pixelsPerMinute = (float)(((float)(weeklyCalendar1.Height - headerHeight)) / 1440f);
                        // MousePosition is in screen coordinates. It is converted to the
                        // calendar's client coordinates so it can be compared with the spell
                        // rectangles.
                        Point mousePoint = new Point(MousePosition.X, MousePosition.Y);
                        // The mouse position is read when the key is handled. Keyboard focus is on
                        // CompanyList, so the cursor can be anywhere, and only its converted
                        // position decides which shift is hit and where a new one goes.
                        Point targetp = weeklyCalendar1.PointToClient(mousePoint);
                        // Hit test. Only a live shift of the opposite type to the selected node
                        // leads to a link. Any other hit, including a shift of the same type or a
                        // "No" answer, falls through and a new shift is inserted at the same
                        // point.
                        foreach (clSpell spell in weeklyCalendar1.Spell)
                        {
                            // A shift with Deleted status can still sit in the Spell list; this
                            // test keeps it from catching the point, so a link is only offered for
                            // a live shift.
                            if (spell.Status != SpellStatus.Deleted)
                            {
                                // The hit area is exactly the shift's Pos and Size, with no
                                // margin, so a key press with the cursor just outside a shift's
                                // edge misses it.
                                RectangleF spellRect = new RectangleF(spell.Pos, spell.Size);
                                // RectangleF.Contains counts the left and top edges but not the
                                // right and bottom ones, so a point on the shared edge of two
                                // touching shifts matches only the lower or right shift.
                                // Overlapping shifts can each match; the loop handles them in list
                                // order.
                                if (spellRect.Contains(targetp))
                                {
                                    // A selected employee on a resource shift writes EmpId.
                                    if ((spell.MpType == ManPlanType.Resource) && (activeNodeInfo.nodeType == ManPlanType.ManPlanUser))
                                    {
                                        // Both names are trimmed for the question. A null nodeName
                                        // or SpellName makes Trim throw before the prompt shows,
                                        // and the catch below reports it.
                                        if (MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            // ConnectionStrings[1] picks the second entry of the
                                            // configuration's connection string collection by
                                            // position, so adding or reordering entries changes
                                            // which database is used.
                                            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                            SqlCommand command = new SqlCommand("", connection);
                                            // Only EmpId is written. The resource shift keeps its
                                            // ResId and its times, so after the link the same row
                                            // carries both the resource and the employee.
                                            command.CommandText = "Update spells set EmpId = @empid where SpellId = @spellid";
                                            // The ids are sent as strings. The comparison with the
                                            // column type is left to the server.
                                            command.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                            // spell.Id goes to AddWithValue as-is, so the
                                            // parameter's SQL type follows the runtime type of
                                            // that value rather than a declared type.
                                            command.Parameters.AddWithValue("@spellid", spell.Id);
                                            connection.Open();
                                            // The returned row count is not read, so a SpellId
                                            // that no longer matches a row updates nothing and
                                            // reports no error.
                                            command.ExecuteNonQuery();
                                            connection.Close();
                                            // The tag is reread from the selected tree node before
                                            // refreshing, so the view shows the node currently
                                            // selected.
                                            activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                            showNodeInfo();
                                            // Returning here skips the template lookup and the
                                            // insert.
                                            return;
                                        }
                                    }
                                    // A selected resource on an employee shift writes ResId, not
                                    // EmpId.
                                    if ((spell.MpType == ManPlanType.ManPlanUser) && (activeNodeInfo.nodeType == ManPlanType.Resource))
                                    {
                                        // The mirror case: the selected node is a resource and the
                                        // hit shift belongs to an employee. The two type tests
                                        // exclude each other, so at most one prompt is shown for a
                                        // given shift.
                                        if (MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                            SqlCommand command = new SqlCommand("", connection);
                                            // Only ResId is written, so the employee shift keeps
                                            // its EmpId and gains the resource.
                                            command.CommandText = "Update spells set ResId = @resid where SpellId = @spellid";
                                            command.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                            command.Parameters.AddWithValue("@spellid", spell.Id);
                                            connection.Open();
                                            command.ExecuteNonQuery();
                                            connection.Close();
                                            activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                            showNodeInfo();
                                            // return leaves the whole handler, not just the loop,
                                            // so the month and day blocks are not tested after a
                                            // week link.
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        // This connection and command are reused for the insert further down, and
                        // the connection stays open until after ExecuteNonQuery.
                        SqlConnection periodConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                        SqlCommand dbCommand = new SqlCommand("", periodConnection);
                        // The connection is opened before Fill. SqlDataAdapter.Fill leaves an
                        // already open connection open, and the insert further down runs on this
                        // same open connection.
                        periodConnection.Open();
                        // Looks up the period template by company and by the name shown in
                        // cbSpells.
                        dbCommand.CommandText = "Select * from Period where CompanyId = @companyid and Name = @name";
                        dbCommand.Parameters.AddWithValue("@companyid", Convert.ToString(activeNodeInfo.comId));
                        // cbSpells.Text is the shown text of the combo box, which can be typed
                        // text. A name that matches no Period row for this company gives an empty
                        // result.
                        dbCommand.Parameters.AddWithValue("@name", cbSpells.Text);
                        DataSet dataSet = new DataSet();
                        // Fill adds the result as Tables[0]. A query that returns no rows still
                        // yields that table, so the loop below runs zero times rather than
                        // failing.
                        new SqlDataAdapter(dbCommand).Fill(dataSet);
                        // If no row matches, or every row has an empty ToTime, both times stay at
                        // the same moment. The span is then zero, so in Floating mode the new
                        // shift ends when it starts.
                        DateTime fromTime = DateTime.Now;
                        // fromTime and toTime come from two separate reads of DateTime.Now, so
                        // they may differ by a few ticks; the Hours and Minutes of that difference
                        // are still zero.
                        DateTime toTime = DateTime.Now;
                        // The eight break values stay as trimmed text. They are never parsed here
                        // and go into the insert as strings, empty when no template row is read.
                        string break1From = "";
                        string break2From = "";
                        string break3From = "";
                        string break4From = "";
                        string break1To = "";
                        string break2To = "";
                        string break3To = "";
                        string break4To = "";
                        // With several matching rows, the last row with a ToTime wins.
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            // DBNull.ToString() is an empty string, so a row with a NULL ToTime is
                            // skipped just like one holding only spaces.
                            if (row["ToTime"].ToString().Trim() != "")
                            {
                                // The comparison below uses the full DateTime values, date part
                                // included, while later code reads only their time of day. A NULL
                                // FromTime on a row that has a ToTime makes Convert.ToDateTime
                                // throw, which ends in the catch.
                                fromTime = Convert.ToDateTime(row["FromTime"]);
                                toTime = Convert.ToDateTime(row["ToTime"]);
                                // Columns are read by name; a Period result without any of these
                                // columns makes the row indexer throw ArgumentException.
                                break1From = row["Break1FromTime"].ToString().Trim();
                                break2From = row["Break2FromTime"].ToString().Trim();
                                break3From = row["Break3FromTime"].ToString().Trim();
                                break4From = row["Break4FromTime"].ToString().Trim();
                                break1To = row["Break1ToTime"].ToString().Trim();
                                break2To = row["Break2ToTime"].ToString().Trim();
                                break3To = row["Break3ToTime"].ToString().Trim();
                                break4To = row["Break4ToTime"].ToString().Trim();
                                // A template that crosses midnight (for example 22:00 to 06:00)
                                // stores an end earlier than its start. Adding a day makes the
                                // span positive: 8 hours instead of -16.
                                if (toTime < fromTime)
                                {
                                    toTime = toTime.AddDays(1.0);
                                }
                            }
                        }
                        // Integer division happens before the float cast, so this is a whole
                        // column number. Example: X = 350 and columnWidth 100 give 3, which later
                        // becomes firstDate + 2 days.
                        int dayIndex = Convert.ToInt32(((float)(targetp.X / columnWidth)));
                        // Hour at the cursor. Example: Y = 610 at 1 pixel per minute gives (610 -
                        // 40) / 1 = 570 minutes, so hour 9.
                        int hour = Convert.ToInt32((float)Math.Truncate((double)((((float)(targetp.Y - headerHeight)) / pixelsPerMinute) / 60f)));
                        // The minute part of the same value: 570 % 60 = 30. A cursor above the
                        // header gives negative values.
                        int minute = Convert.ToInt32((float)((((float)(targetp.Y - headerHeight)) / pixelsPerMinute) % 60f));
                        // Snaps to the nearest quarter hour. 0..7 becomes :00, 8..22 becomes :15,
                        // 23..37 becomes :30, 38..51 becomes :45, and 52..59 becomes :00 of the
                        // next hour. Example: 9:54 becomes 10:00.
                        if (StartMDI.settings.SnapToGrid)
                        {
                            // The first test resets minute to 0. Because of that, the later range
                            // tests can't match a second time for the same value.
                            if ((minute >= 0x34) || (minute <= 7))
                            {
                                // 0x34 is 52, the first minute that moves to the next hour.
                                // Example: 10:53 becomes 11:00.
                                if (minute >= 0x34)
                                {
                                    hour++;
                                }
                                // Negative minutes, from a cursor above the header, also pass the
                                // minute <= 7 test and become 0. At 1 pixel per minute, Y = 10
                                // gives -30 minutes and an hour of Truncate(-0.5) = 0, so the
                                // start snaps to 00:00.
                                minute = 0;
                            }
                            if ((minute > 7) && (minute <= 0x16))
                            {
                                // 0x16 is 22, the top of this range. Example: 9:20 becomes 9:15.
                                minute = 15;
                            }
                            if ((minute > 0x16) && (minute <= 0x25))
                            {
                                // 0x25 is 37. Example: 9:36 becomes 9:30.
                                minute = 30;
                            }
                            if ((minute > 0x25) && (minute <= 0x33))
                            {
                                // 0x33 is 51 and 0x2d is 45. Example: 9:50 becomes 9:45, while
                                // 9:52 was already moved to 10:00 above.
                                minute = 0x2d;
                            }
                        }
                        // Both stay 0 in Exact mode, which formats the end straight from the
                        // template instead.
                        int endHour = 0;
                        int endMinute = 0;
                        // Keeps the template's length from the snapped start. TimeSpan.Hours drops
                        // whole days, so after the midnight adjustment above the span always stays
                        // under 24 hours.
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating)
                        {
                            // Subtract gives the template's length, for example 07:30 to 16:00
                            // gives 8 hours 30 minutes.
                            TimeSpan span = toTime.Subtract(fromTime);
                            // Hours and Minutes are components, not totals: 8:30 gives Hours 8 and
                            // Minutes 30. With a start of 9:45, endHour is 17 and endMinute 75
                            // before the carry below turns them into 18:15.
                            endHour = hour + Convert.ToInt32(span.Hours);
                            endMinute = minute + Convert.ToInt32(span.Minutes);
                            // Carries minutes into hours. Example: start 9:45 plus 1:30 gives
                            // 10:75, which becomes 11:15.
                            if (endMinute >= 60)
                            {
                                endHour++;
                                endMinute -= 60;
                            }
                        }
                        // Zero-pads to two digits so the text reads "HH:mm:00".
                        string hourText = "";
                        string minuteText = "";
                        // Only values under 10 get a leading zero. Example: hour 7 gives "07",
                        // while hour 14 stays "14".
                        if (hour < 10)
                        {
                            hourText = "0" + hour.ToString();
                        }
                        else
                        {
                            hourText = hour.ToString();
                        }
                        // Minutes are padded the same way, so 5 gives "05" and the start reads
                        // 07:05.
                        if (minute < 10)
                        {
                            minuteText = "0" + minute.ToString();
                        }
                        else
                        {
                            minuteText = minute.ToString();
                        }
                        string endHourText = "";
                        string endMinuteText = "";
                        // dateTo and dateFrom hold whole date and time text; the DateTime
                        // parameters of the insert convert them when the command runs.
                        string dateTo = "";
                        string dateFrom = "";
                        // Exact ignores the cursor's time of day. It uses the template's own
                        // start and end times and takes only the day from the cursor column.
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Exact)
                        {
                            // In Exact mode these overwrite the padded cursor texts with unpadded
                            // template numbers. They are read only by the hour comparison below;
                            // dateFrom and dateTo are formatted straight from fromTime and toTime.
                            hourText = fromTime.Hour.ToString();
                            minuteText = fromTime.Minute.ToString();
                            endHourText = toTime.Hour.ToString();
                            endMinuteText = toTime.Minute.ToString();
                            // The start hour being later than the end hour means the template
                            // crosses midnight. The end then goes on the next calendar day.
                            // Example: 22:00 to 06:00 in column 3 starts on firstDate + 2 and ends
                            // on firstDate + 3.
                            if (Convert.ToInt32(hourText) > Convert.ToInt32(endHourText))
                            {
                                // toTime may already carry the added day, but only its "HH:mm"
                                // part is used here, so that day does not count twice.
                                dateTo = firstDate.AddDays((double)dayIndex).ToString("yyyy-MM-dd") + " " + toTime.ToString("HH:mm:00");
                                // The start stays on the cursor's column, firstDate plus dayIndex
                                // - 1 days, one day before the end set above.
                                dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + fromTime.ToString("HH:mm:00");
                            }
                            else
                            {
                                // Equal hours also count as same-day, so a template from 08:00 to
                                // 08:45 keeps both ends on one date.
                                dateTo = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + toTime.ToString("HH:mm:00");
                                // With the cursor in column 1 both ends land on firstDate. A
                                // cursor in column 0 gives dayIndex 0 and puts the shift on the
                                // day before firstDate.
                                dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + fromTime.ToString("HH:mm:00");
                            }
                        }
                        else
                        {
                            // The end can run past midnight (endHour 24 or more). Example: a start
                            // at 21:15 with an 8-hour template gives 29:15, stored as 05:15 on the
                            // following day.
                            if (endHour >= 0x18)
                            {
                                endHour -= 0x18;
                                // The rolled-over end is padded like the start, so hour 5 and
                                // minute 15 give "05:15".
                                if (endHour < 10)
                                {
                                    endHourText = "0" + endHour.ToString();
                                }
                                else
                                {
                                    endHourText = endHour.ToString();
                                }
                                if (endMinute < 10)
                                {
                                    endMinuteText = "0" + endMinute.ToString();
                                }
                                else
                                {
                                    endMinuteText = endMinute.ToString();
                                }
                                // dayIndex, not dayIndex - 1, is the day after the start column.
                                dateTo = firstDate.AddDays((double)dayIndex).ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
                            }
                            else
                            {
                                if (endHour < 10)
                                {
                                    endHourText = "0" + endHour.ToString();
                                }
                                else
                                {
                                    endHourText = endHour.ToString();
                                }
                                if (endMinute < 10)
                                {
                                    endMinuteText = "0" + endMinute.ToString();
                                }
                                else
                                {
                                    endMinuteText = endMinute.ToString();
                                }
                                // Without a rollover the end shares the start's date. Example: a
                                // start of 09:00 with an 8-hour template ends at 17:00 on the same
                                // day.
                                dateTo = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
                            }
                            // The start always uses the cursor's column and the snapped time. If
                            // snapping rounds 23:5x up, the hour text becomes "24", which is not a
                            // valid time of day.
                            dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + hourText + ":" + minuteText + ":00";
                        }
                        // The insert text reuses dbCommand, so @companyid and @name from the
                        // template query are still in its parameter collection. The insert text
                        // does not reference them.
                        switch (activeNodeInfo.nodeType)
                        {
                            // Besides CustId, PeriodId and TypeOfReqId are also the literal '0',
                            // so the new row keeps no reference to the Period row its times and
                            // breaks came from.
                            case ManPlanType.ManPlanUser:
                                // An employee shift copies the template's four break windows.
                                // CustId is always the literal '0'.
                                dbCommand.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellid,@comid,@resid,@empid,'0','0','0',@datefrom,@dateto,@break1from,@break2from,@break3from,@break4from,@break1to,@break2to,@break3to,@break4to,@created,@updated)";
                                // spellId is the id reserved at the top of this block, passed as
                                // an int.
                                dbCommand.Parameters.AddWithValue("@spellid", spellId);
                                // All three node ids are written whatever the node type; each is
                                // turned into text by Convert.ToString before it is sent.
                                dbCommand.Parameters.AddWithValue("@comid", Convert.ToString(activeNodeInfo.comId));
                                dbCommand.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                dbCommand.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                dbCommand.Parameters.AddWithValue("@break1from", break1From);
                                dbCommand.Parameters.AddWithValue("@break2from", break2From);
                                dbCommand.Parameters.AddWithValue("@break3from", break3From);
                                dbCommand.Parameters.AddWithValue("@break4from", break4From);
                                dbCommand.Parameters.AddWithValue("@break1to", break1To);
                                dbCommand.Parameters.AddWithValue("@break2to", break2To);
                                dbCommand.Parameters.AddWithValue("@break3to", break3To);
                                dbCommand.Parameters.AddWithValue("@break4to", break4To);
                                // dateFrom and dateTo are strings in "yyyy-MM-dd HH:mm:ss" form.
                                // They are converted when the DateTime parameter is sent.
                                dbCommand.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = dateFrom;
                                dbCommand.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = dateTo;
                                // Created and Updated come from two separate DateTime.Now reads,
                                // so they can differ by a tick.
                                dbCommand.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                dbCommand.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                break;

                            case ManPlanType.Resource:
                                // A resource shift stores empty breaks. It still passes resid and
                                // empid from the node, whatever values the node holds.
                                dbCommand.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellid,@comid,@resid,@empid,'0','0','0',@datefrom,@dateto,'','','','','','','','',@created,@updated)";
                                // The same four ids are sent as for an employee shift; only the
                                // break columns differ.
                                dbCommand.Parameters.AddWithValue("@spellid", spellId);
                                dbCommand.Parameters.AddWithValue("@comid", Convert.ToString(activeNodeInfo.comId));
                                dbCommand.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                dbCommand.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                dbCommand.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = dateFrom;
                                dbCommand.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = dateTo;
                                dbCommand.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                dbCommand.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                break;

                            // For ManPlanType.Company no CommandText is set. The command still holds
                            // the template SELECT, so the ExecuteNonQuery below runs that query
                            // again and inserts nothing.
                            case ManPlanType.Company:
                                break;
                        }
                        // One execute serves all three cases, and its row count is not read.
                        dbCommand.ExecuteNonQuery();
                        // Parameters are cleared after the execute. If a later insert reused this
                        // command, stale names would cause duplicate-parameter errors.
                        dbCommand.Parameters.Clear();
                        periodConnection.Close();
                        // Unlike the link path, activeNodeInfo is not reread from the tree before
                        // this refresh. Execution then goes on to the month and day checks below.
                        showNodeInfo();
                    }
                    // Month view. It follows the same steps as the week view, but the columns are
                    // the days of the month, drawn from the calendar's right edge one columnWidth
                    // each. Here firstDate is the first day of the month, and column 1 maps to
                    // it.
                    if (showMonth.Enabled == false)
                    {
                        // As in the week block, the logged name is that of a drop handler rather
                        // than this key handler.
                        StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_DragDrop");
                        // Each block reserves its own id, so if more than one view block ran, each
                        // would take a new id.
                        int spellId = clSpell.getNextSpellId();
                        DateTime firstDate = default(DateTime);
                        DateTime lastDate = default(DateTime);
                        cal.getDatesInMonth(picDate.Value, ref firstDate, ref lastDate);
                        // Integer division. The leftover pixels widen the time column at the left.
                        int columnWidth = monthlyCalendar1.Width / (nrOfDaysInMonth + 1);
                        // Same vertical scale as the week view. Example: a height of 1480 gives 1
                        // pixel per minute.
                        int headerHeight = 40;
                        float pixelsPerMinute = (float)(((float)(monthlyCalendar1.Height - headerHeight)) / 1440f);
                        Point mousePoint = new Point(MousePosition.X, MousePosition.Y);
                        // PointToClient is relative to monthlyCalendar1, so X counts from that
                        // calendar's left edge; the dayIndex formula below measures back from its
                        // right edge.
                        Point targetp = monthlyCalendar1.PointToClient(mousePoint);
                        foreach (clSpell spell in monthlyCalendar1.Spell)
                        {
                            // Deleted shifts are skipped here as in the week view, so only live
                            // shifts can be linked.
                            if (spell.Status != SpellStatus.Deleted)
                            {
                                RectangleF spellRect = new RectangleF(spell.Pos, spell.Size);
                                if (spellRect.Contains(targetp))
                                {
                                    // The link rules match the week view: an employee onto a
                                    // resource shift sets EmpId, and a resource onto an employee
                                    // shift sets ResId.
                                    if ((spell.MpType == ManPlanType.Resource) && (activeNodeInfo.nodeType == ManPlanType.ManPlanUser))
                                    {
                                        if (MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                            SqlCommand command = new SqlCommand("", connection);
                                            command.CommandText = "Update spells set EmpId = @empid where SpellId = @spellid";
                                            command.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                            command.Parameters.AddWithValue("@spellid", spell.Id);
                                            connection.Open();
                                            command.ExecuteNonQuery();
                                            connection.Close();
                                            activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                            showNodeInfo();
                                            // return ends the handler, so the day block is not
                                            // tested after a month link.
                                            return;
                                        }
                                    }
                                    if ((spell.MpType == ManPlanType.ManPlanUser) && (activeNodeInfo.nodeType == ManPlanType.Resource))
                                    {
                                        if (MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                            SqlCommand command = new SqlCommand("", connection);
                                            command.CommandText = "Update spells set ResId = @resid where SpellId = @spellid";
                                            command.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                            command.Parameters.AddWithValue("@spellid", spell.Id);
                                            connection.Open();
                                            command.ExecuteNonQuery();
                                            connection.Close();
                                            activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                            showNodeInfo();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        // The template lookup and midnight handling are the same as in the week
                        // view.
                        SqlConnection periodConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                        SqlCommand dbCommand = new SqlCommand("", periodConnection);
                        periodConnection.Open();
                        dbCommand.CommandText = "Select * from Period where CompanyId = @companyid and Name = @name";
                        dbCommand.Parameters.AddWithValue("@companyid", Convert.ToString(activeNodeInfo.comId));
                        // The template is looked up again on this block's own connection; nothing
                        // is reused from the week block.
                        dbCommand.Parameters.AddWithValue("@name", cbSpells.Text);
                        DataSet dataSet = new DataSet();
                        new SqlDataAdapter(dbCommand).Fill(dataSet);
                        DateTime fromTime = DateTime.Now;
                        DateTime toTime = DateTime.Now;
                        string break1From = "";
                        string break2From = "";
                        string break3From = "";
                        string break4From = "";
                        string break1To = "";
                        string break2To = "";
                        string break3To = "";
                        string break4To = "";
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            if (row["ToTime"].ToString().Trim() != "")
                            {
                                fromTime = Convert.ToDateTime(row["FromTime"]);
                                toTime = Convert.ToDateTime(row["ToTime"]);
                                break1From = row["Break1FromTime"].ToString().Trim();
                                break2From = row["Break2FromTime"].ToString().Trim();
                                break3From = row["Break3FromTime"].ToString().Trim();
                                break4From = row["Break4FromTime"].ToString().Trim();
                                break1To = row["Break1ToTime"].ToString().Trim();
                                break2To = row["Break2ToTime"].ToString().Trim();
                                break3To = row["Break3ToTime"].ToString().Trim();
                                break4To = row["Break4ToTime"].ToString().Trim();
                                if (toTime < fromTime)
                                {
                                    toTime = toTime.AddDays(1.0);
                                }
                            }
                        }
                        // Columns are counted back from the right edge. With Width 640 in a 31-day
                        // month, columnWidth is 640 / 32 = 20. X = 630 gives (639 - 630) / 20 = 0,
                        // so day 31; X = 25 gives 614 / 20 = 30, so day 1; X = 10, in the time
                        // column, gives 629 / 20 = 31 and dayIndex 0, one day before firstDate.
                        int dayIndex = nrOfDaysInMonth - (monthlyCalendar1.Width - 1 - targetp.X) / columnWidth;
                        // Same hour calculation as the week view; Math.Truncate rounds toward zero
                        // before the int conversion.
                        int hour = Convert.ToInt32((float)Math.Truncate((double)((((float)(targetp.Y - headerHeight)) / pixelsPerMinute) / 60f)));
                        // Convert.ToInt32 on a float rounds to the nearest whole number, with
                        // halves going to the even neighbour, rather than truncating like the hour
                        // above.
                        int minute = Convert.ToInt32((float)((((float)(targetp.Y - headerHeight)) / pixelsPerMinute) % 60f));
                        // Same quarter-hour snapping: 52..59 rounds up to the next hour, 0..7 to
                        // :00, and the other ranges to :15, :30 and :45.
                        if (StartMDI.settings.SnapToGrid)
                        {
                            // 0x34 is 52, the same threshold as in the week view.
                            if ((minute >= 0x34) || (minute <= 7))
                            {
                                if (minute >= 0x34)
                                {
                                    hour++;
                                }
                                minute = 0;
                            }
                            if ((minute > 7) && (minute <= 0x16))
                            {
                                minute = 15;
                            }
                            if ((minute > 0x16) && (minute <= 0x25))
                            {
                                minute = 30;
                            }
                            if ((minute > 0x25) && (minute <= 0x33))
                            {
                                minute = 0x2d;
                            }
                        }
                        int endHour = 0;
                        int endMinute = 0;
                        // The end is computed with the same carry rules as the week view. A
                        // template that was not found gives an end equal to the start.
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating)
                        {
                            TimeSpan span = toTime.Subtract(fromTime);
                            endHour = hour + Convert.ToInt32(span.Hours);
                            endMinute = minute + Convert.ToInt32(span.Minutes);
                            if (endMinute >= 60)
                            {
                                endHour++;
                                endMinute -= 60;
                            }
                        }
                        string hourText = "";
                        string minuteText = "";
                        if (hour < 10)
                        {
                            hourText = "0" + hour.ToString();
                        }
                        else
                        {
                            hourText = hour.ToString();
                        }
                        if (minute < 10)
                        {
                            minuteText = "0" + minute.ToString();
                        }
                        else
                        {
                            minuteText = minute.ToString();
                        }
                        string endHourText = "";
                        string endMinuteText = "";
                        string dateFrom = "";
                        string dateTo = "";
                        // Template times are placed on the month day under the cursor. A template
                        // that crosses midnight ends the next day.
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Exact)
                        {
                            hourText = fromTime.Hour.ToString();
                            minuteText = fromTime.Minute.ToString();
                            endHourText = toTime.Hour.ToString();
                            endMinuteText = toTime.Minute.ToString();
                            if (Convert.ToInt32(hourText) > Convert.ToInt32(endHourText))
                            {
                                // Example: in a 31-day month, a 22:00 to 06:00 template on day 31
                                // gets its end on firstDate + 31, the first day of the next month.
                                dateTo = firstDate.AddDays((double)dayIndex).ToString("yyyy-MM-dd") + " " + toTime.ToString("HH:mm:00");
                                dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + fromTime.ToString("HH:mm:00");
                            }
                            else
                            {
                                // Example: on day 15 an 08:00 to 16:00 template puts both ends on
                                // firstDate + 14, which is the 15th.
                                dateTo = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + toTime.ToString("HH:mm:00");
                                dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + fromTime.ToString("HH:mm:00");
                            }
                        }
                        else
                        {
                            // An end of 24:00 or later wraps onto firstDate + dayIndex, which is
                            // the day after the start column.
                            if (endHour >= 0x18)
                            {
                                // Example: on day 15, a start of 20:00 with a 6-hour template
                                // gives endHour 26, which becomes 02 on firstDate + 15, the 16th.
                                endHour -= 0x18;
                                if (endHour < 10)
                                {
                                    endHourText = "0" + endHour.ToString();
                                }
                                else
                                {
                                    endHourText = endHour.ToString();
                                }
                                if (endMinute < 10)
                                {
                                    endMinuteText = "0" + endMinute.ToString();
                                }
                                else
                                {
                                    endMinuteText = endMinute.ToString();
                                }
                                dateTo = firstDate.AddDays((double)dayIndex).ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
                            }
                            else
                            {
                                if (endHour < 10)
                                {
                                    endHourText = "0" + endHour.ToString();
                                }
                                else
                                {
                                    endHourText = endHour.ToString();
                                }
                                if (endMinute < 10)
                                {
                                    endMinuteText = "0" + endMinute.ToString();
                                }
                                else
                                {
                                    endMinuteText = endMinute.ToString();
                                }
                                dateTo = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
                            }
                            // The start keeps the cursor's day even when the end moved to the next
                            // one.
                            dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + hourText + ":" + minuteText + ":00";
                        }
                        // Same per-type insert. For None, the template SELECT runs again and no
                        // row is added.
                        switch (activeNodeInfo.nodeType)
                        {
                            case ManPlanType.ManPlanUser:
                                dbCommand.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellid,@comid,@resid,@empid,'0','0','0',@datefrom,@dateto,@break1from,@break2from,@break3from,@break4from,@break1to,@break2to,@break3to,@break4to,@created,@updated)";
                                // spellId here is the id reserved at the start of the month block,
                                // not the week block's.
                                dbCommand.Parameters.AddWithValue("@spellid", spellId);
                                dbCommand.Parameters.AddWithValue("@comid", Convert.ToString(activeNodeInfo.comId));
                                dbCommand.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                dbCommand.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                dbCommand.Parameters.AddWithValue("@break1from", break1From);
                                dbCommand.Parameters.AddWithValue("@break2from", break2From);
                                dbCommand.Parameters.AddWithValue("@break3from", break3From);
                                dbCommand.Parameters.AddWithValue("@break4from", break4From);
                                dbCommand.Parameters.AddWithValue("@break1to", break1To);
                                dbCommand.Parameters.AddWithValue("@break2to", break2To);
                                dbCommand.Parameters.AddWithValue("@break3to", break3To);
                                dbCommand.Parameters.AddWithValue("@break4to", break4To);
                                dbCommand.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = dateFrom;
                                dbCommand.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = dateTo;
                                dbCommand.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                dbCommand.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                break;

                            case ManPlanType.Resource:
                                dbCommand.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellid,@comid,@resid,@empid,'0','0','0',@datefrom,@dateto,'','','','','','','','',@created,@updated)";
                                dbCommand.Parameters.AddWithValue("@spellid", spellId);
                                dbCommand.Parameters.AddWithValue("@comid", Convert.ToString(activeNodeInfo.comId));
                                dbCommand.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                dbCommand.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                dbCommand.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = dateFrom;
                                dbCommand.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = dateTo;
                                dbCommand.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                dbCommand.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                break;

                            case ManPlanType.Company:
                                break;
                        }
                        // As in the week block, the month insert does not return, so the day check
                        // below still runs.
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Parameters.Clear();
                        periodConnection.Close();
                        showNodeInfo();
                    }
                    // Day view. The shift always goes on firstDate.
                    if (showDay.Enabled == false)
                    {
                        // The day block logs the day view's drop-handler name.
                        StartMDI.log.writeToLog("Begin Company - dailyCalendar1_DragDrop");
                        int spellId = clSpell.getNextSpellId();
                        DateTime firstDate = default(DateTime);
                        DateTime lastDate = default(DateTime);
                        // getDatesInDay fills firstDate from picDate.Value. With dayIndex fixed at
                        // 1, every start in this block lands on it.
                        cal.getDatesInDay(picDate.Value, ref firstDate, ref lastDate);
                        // No column is taken from X in this block; the horizontal position matters
                        // only for the hit test.
                        int columnWidth = dailyCalendar1.Width / 2;
                        int headerHeight = 40;
                        // Example: a height of 760 gives (760 - 40) / 1440 = 0.5 pixels per
                        // minute, so 12:00 sits at Y = 400.
                        float pixelsPerMinute = (float)(((float)(dailyCalendar1.Height - headerHeight)) / 1440f);
                        Point mousePoint = new Point(MousePosition.X, MousePosition.Y);
                        // The same screen point is converted into the day calendar's own client
                        // space.
                        Point targetp = dailyCalendar1.PointToClient(mousePoint);
                        foreach (clSpell spell in dailyCalendar1.Spell)
                        {
                            if (spell.Status != SpellStatus.Deleted)
                            {
                                RectangleF spellRect = new RectangleF(spell.Pos, spell.Size);
                                if (spellRect.Contains(targetp))
                                {
                                    if ((spell.MpType == ManPlanType.Resource) && (activeNodeInfo.nodeType == ManPlanType.ManPlanUser))
                                    {
                                        if (MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                            SqlCommand command = new SqlCommand("", connection);
                                            command.CommandText = "Update spells set EmpId = @empid where SpellId = @spellid";
                                            command.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                            command.Parameters.AddWithValue("@spellid", spell.Id);
                                            connection.Open();
                                            command.ExecuteNonQuery();
                                            connection.Close();
                                            activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                            showNodeInfo();
                                            // return ends the handler; nothing else in the Insert
                                            // branch runs after a day link.
                                            return;
                                        }
                                    }
                                    if ((spell.MpType == ManPlanType.ManPlanUser) && (activeNodeInfo.nodeType == ManPlanType.Resource))
                                    {
                                        if (MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + spell.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                            SqlCommand command = new SqlCommand("", connection);
                                            command.CommandText = "Update spells set ResId = @resid where SpellId = @spellid";
                                            command.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                            command.Parameters.AddWithValue("@spellid", spell.Id);
                                            connection.Open();
                                            command.ExecuteNonQuery();
                                            connection.Close();
                                            activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                            showNodeInfo();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        SqlConnection periodConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                        SqlCommand dbCommand = new SqlCommand("", periodConnection);
                        periodConnection.Open();
                        dbCommand.CommandText = "Select * from Period where CompanyId = @companyid and Name = @name";
                        dbCommand.Parameters.AddWithValue("@companyid", Convert.ToString(activeNodeInfo.comId));
                        // As in the other blocks, the template name is read from cbSpells when the
                        // key is handled.
                        dbCommand.Parameters.AddWithValue("@name", cbSpells.Text);
                        DataSet dataSet = new DataSet();
                        new SqlDataAdapter(dbCommand).Fill(dataSet);
                        DateTime fromTime = DateTime.Now;
                        DateTime toTime = DateTime.Now;
                        string break1From = "";
                        string break2From = "";
                        string break3From = "";
                        string break4From = "";
                        string break1To = "";
                        string break2To = "";
                        string break3To = "";
                        string break4To = "";
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            if (row["ToTime"].ToString().Trim() != "")
                            {
                                fromTime = Convert.ToDateTime(row["FromTime"]);
                                toTime = Convert.ToDateTime(row["ToTime"]);
                                break1From = row["Break1FromTime"].ToString().Trim();
                                break2From = row["Break2FromTime"].ToString().Trim();
                                break3From = row["Break3FromTime"].ToString().Trim();
                                break4From = row["Break4FromTime"].ToString().Trim();
                                break1To = row["Break1ToTime"].ToString().Trim();
                                break2To = row["Break2ToTime"].ToString().Trim();
                                break3To = row["Break3ToTime"].ToString().Trim();
                                break4To = row["Break4ToTime"].ToString().Trim();
                                if (toTime < fromTime)
                                {
                                    toTime = toTime.AddDays(1.0);
                                }
                            }
                        }
                        // The day view's one day column is column 1, which is firstDate.
                        int dayIndex = 1;
                        // Example at 0.5 pixels per minute: Y = 400 gives 720 minutes, so hour 12.
                        int hour = Convert.ToInt32((float)Math.Truncate((double)((((float)(targetp.Y - headerHeight)) / pixelsPerMinute) / 60f)));
                        // Convert.ToInt32 rounds the float remainder. At 0.7 pixels per minute, Y
                        // = 100 gives 60 / 0.7, about 85.71 minutes: hour 1 and a remainder of
                        // 25.71 that rounds to 26, so 01:26. A remainder of 59.5 or more rounds to
                        // 60, which snapping handles like 52 to 59.
                        int minute = Convert.ToInt32((float)((((float)(targetp.Y - headerHeight)) / pixelsPerMinute) % 60f));
                        if (StartMDI.settings.SnapToGrid)
                        {
                            if ((minute >= 0x34) || (minute <= 7))
                            {
                                if (minute >= 0x34)
                                {
                                    hour++;
                                }
                                minute = 0;
                            }
                            if ((minute > 7) && (minute <= 0x16))
                            {
                                minute = 15;
                            }
                            if ((minute > 0x16) && (minute <= 0x25))
                            {
                                minute = 30;
                            }
                            if ((minute > 0x25) && (minute <= 0x33))
                            {
                                minute = 0x2d;
                            }
                        }
                        int endHour = 0;
                        int endMinute = 0;
                        // The day view uses the same span arithmetic as the week view; the
                        // resulting endHour decides below whether the end moves to firstDate + 1.
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating)
                        {
                            TimeSpan span = toTime.Subtract(fromTime);
                            endHour = hour + Convert.ToInt32(span.Hours);
                            endMinute = minute + Convert.ToInt32(span.Minutes);
                            if (endMinute >= 60)
                            {
                                endHour++;
                                endMinute -= 60;
                            }
                        }
                        string hourText = "";
                        string minuteText = "";
                        if (hour < 10)
                        {
                            hourText = "0" + hour.ToString();
                        }
                        else
                        {
                            hourText = hour.ToString();
                        }
                        if (minute < 10)
                        {
                            minuteText = "0" + minute.ToString();
                        }
                        else
                        {
                            minuteText = minute.ToString();
                        }
                        string endHourText = "";
                        string endMinuteText = "";
                        string dateFrom = "";
                        string dateTo = "";
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Exact)
                        {
                            hourText = fromTime.Hour.ToString();
                            minuteText = fromTime.Minute.ToString();
                            endHourText = toTime.Hour.ToString();
                            endMinuteText = toTime.Minute.ToString();
                            // With dayIndex at 1, an overnight Exact template runs from firstDate
                            // to firstDate + 1, for example 22:00 on the picked day to 06:00 the
                            // next.
                            if (Convert.ToInt32(hourText) > Convert.ToInt32(endHourText))
                            {
                                dateTo = firstDate.AddDays((double)dayIndex).ToString("yyyy-MM-dd") + " " + toTime.ToString("HH:mm:00");
                                dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + fromTime.ToString("HH:mm:00");
                            }
                            else
                            {
                                dateTo = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + toTime.ToString("HH:mm:00");
                                // A same-day template sits wholly on firstDate.
                                dateFrom = firstDate.AddDays((double)(dayIndex - 1)).ToString("yyyy-MM-dd") + " " + fromTime.ToString("HH:mm:00");
                            }
                        }
                        else
                        {
                            // In Floating mode, an end past midnight always lands on firstDate
                            // + 1 in this view.
                            if (endHour >= 0x18)
                            {
                                // Example: 18:30 plus 7:45 gives 25:75, carried to 26:15 and
                                // stored as 02:15 on firstDate + 1.
                                endHour -= 0x18;
                                if (endHour < 10)
                                {
                                    endHourText = "0" + endHour.ToString();
                                }
                                else
                                {
                                    endHourText = endHour.ToString();
                                }
                                if (endMinute < 10)
                                {
                                    endMinuteText = "0" + endMinute.ToString();
                                }
                                else
                                {
                                    endMinuteText = endMinute.ToString();
                                }
                                // Uses a fixed +1 day instead of dayIndex, because this view shows
                                // a single date.
                                dateTo = firstDate.AddDays(1.0).ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
                            }
                            else
                            {
                                if (endHour < 10)
                                {
                                    endHourText = "0" + endHour.ToString();
                                }
                                else
                                {
                                    endHourText = endHour.ToString();
                                }
                                if (endMinute < 10)
                                {
                                    endMinuteText = "0" + endMinute.ToString();
                                }
                                else
                                {
                                    endMinuteText = endMinute.ToString();
                                }
                                // An end before 24:00 stays on the picked day, for example 09:00
                                // plus 8 hours gives 17:00.
                                dateTo = firstDate.ToString("yyyy-MM-dd") + " " + endHourText + ":" + endMinuteText + ":00";
                            }
                            // The start always uses firstDate and the snapped cursor time,
                            // whichever column the cursor is in.
                            dateFrom = firstDate.ToString("yyyy-MM-dd") + " " + hourText + ":" + minuteText + ":00";
                        }
                        switch (activeNodeInfo.nodeType)
                        {
                            case ManPlanType.ManPlanUser:
                                dbCommand.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellid,@comid,@resid,@empid,'0','0','0',@datefrom,@dateto,@break1from,@break2from,@break3from,@break4from,@break1to,@break2to,@break3to,@break4to,@created,@updated)";
                                dbCommand.Parameters.AddWithValue("@spellid", spellId);
                                dbCommand.Parameters.AddWithValue("@comid", Convert.ToString(activeNodeInfo.comId));
                                dbCommand.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                dbCommand.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                dbCommand.Parameters.AddWithValue("@break1from", break1From);
                                dbCommand.Parameters.AddWithValue("@break2from", break2From);
                                dbCommand.Parameters.AddWithValue("@break3from", break3From);
                                dbCommand.Parameters.AddWithValue("@break4from", break4From);
                                dbCommand.Parameters.AddWithValue("@break1to", break1To);
                                dbCommand.Parameters.AddWithValue("@break2to", break2To);
                                dbCommand.Parameters.AddWithValue("@break3to", break3To);
                                dbCommand.Parameters.AddWithValue("@break4to", break4To);
                                dbCommand.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = dateFrom;
                                dbCommand.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = dateTo;
                                dbCommand.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                dbCommand.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                break;

                            case ManPlanType.Resource:
                                dbCommand.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellid,@comid,@resid,@empid,'0','0','0',@datefrom,@dateto,'','','','','','','','',@created,@updated)";
                                dbCommand.Parameters.AddWithValue("@spellid", spellId);
                                dbCommand.Parameters.AddWithValue("@comid", Convert.ToString(activeNodeInfo.comId));
                                dbCommand.Parameters.AddWithValue("@resid", Convert.ToString(activeNodeInfo.resId));
                                dbCommand.Parameters.AddWithValue("@empid", Convert.ToString(activeNodeInfo.userId));
                                dbCommand.Parameters.Add("@datefrom", System.Data.SqlDbType.DateTime).Value = dateFrom;
                                dbCommand.Parameters.Add("@dateto", System.Data.SqlDbType.DateTime).Value = dateTo;
                                dbCommand.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                dbCommand.Parameters.Add("@updated", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                                break;

                            case ManPlanType.Company:
                                break;
                        }
                        // After the day block the Insert branch is finished; it is the last view
                        // tested.
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Parameters.Clear();
                        periodConnection.Close();
                        showNodeInfo();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the three blocks ends up here: a missing connection string,
                    // no Tables[0], a bad date string or an SQL error. A connection opened before
                    // the failure is not closed on this path.
                    StartMDI.log.writeToLog("Exception:" + ex.Message);
                    // The caption joins the text lang.getLngString returns for 1144 with the week
                    // handler's name, whichever of the three views failed.
                    MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " weeklyCalendar1_DragDrop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // Delete removes the first live shift under the cursor without asking. It works only
            // while an employee or resource node is selected, and only on employee or resource
            // shifts.
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                // MousePosition is read once, so every view tests the same screen point.
                Point mousePoint = new Point(MousePosition.X, MousePosition.Y);
                // Each view converts the same screen point into its own client coordinates. The
                // views are checked in the order week, day, month.
                Point clientPoint = new Point();
                // As for Insert, the disabled show button marks the current view; week is tested
                // first here.
                if (showWeek.Enabled == false)
                {
                    // clientPoint is reassigned for each view, so its empty starting value is
                    // never tested.
                    clientPoint = weeklyCalendar1.PointToClient(mousePoint);
                    foreach (clSpell spell in weeklyCalendar1.Spell)
                    {
                        if (spell.Status != SpellStatus.Deleted)
                        {
                            RectangleF spellRect = new RectangleF(spell.Pos, spell.Size);
                            if (spellRect.Contains(clientPoint))
                            {
                                // The shift type and the node type do not have to match. Any
                                // employee or resource node can delete any employee or resource
                                // shift.
                                if (((spell.MpType == ManPlanType.Resource) || (spell.MpType == ManPlanType.ManPlanUser)) && ((activeNodeInfo.nodeType == ManPlanType.ManPlanUser) || (activeNodeInfo.nodeType == ManPlanType.Resource)))
                                {
                                    // Each delete opens its own connection from the second
                                    // configured connection string and closes it straight after
                                    // the execute.
                                    SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                    SqlCommand command = new SqlCommand("", connection);
                                    // This deletes the database row by SpellId. The in-memory
                                    // spell's status is left unchanged. showNodeInfo below redraws
                                    // from the refreshed data.
                                    command.CommandText = "Delete from spells where SpellId = @spellid";
                                    command.Parameters.AddWithValue("@spellid", spell.Id);
                                    connection.Open();
                                    // The row count is not read, so a SpellId already gone from
                                    // the table passes without an error.
                                    command.ExecuteNonQuery();
                                    connection.Close();
                                    activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                    // The refresh runs before return, so the view updates after
                                    // each single delete.
                                    showNodeInfo();
                                    // Returning after the first hit means overlapping shifts are
                                    // removed one key press at a time.
                                    return;
                                }
                            }
                        }
                    }
                }
                // The day view is reached only if the week test did not delete, since a delete
                // returns at once.
                if (showDay.Enabled == false)
                {
                    // Same rules as the week view, hit-tested against the day calendar.
                    clientPoint = dailyCalendar1.PointToClient(mousePoint);
                    foreach (clSpell spell in dailyCalendar1.Spell)
                    {
                        if (spell.Status != SpellStatus.Deleted)
                        {
                            RectangleF spellRect = new RectangleF(spell.Pos, spell.Size);
                            if (spellRect.Contains(clientPoint))
                            {
                                // Same type rule as the week view: both the shift and the selected
                                // node must be an employee or a resource, in any pairing.
                                if (((spell.MpType == ManPlanType.Resource) || (spell.MpType == ManPlanType.ManPlanUser)) && ((activeNodeInfo.nodeType == ManPlanType.ManPlanUser) || (activeNodeInfo.nodeType == ManPlanType.Resource)))
                                {
                                    SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                    SqlCommand command = new SqlCommand("", connection);
                                    command.CommandText = "Delete from spells where SpellId = @spellid";
                                    command.Parameters.AddWithValue("@spellid", spell.Id);
                                    connection.Open();
                                    command.ExecuteNonQuery();
                                    connection.Close();
                                    activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                    showNodeInfo();
                                    return;
                                }
                            }
                        }
                    }
                }
                // The month view is checked last. When no view finds a matching live shift, the
                // key press changes nothing and no refresh runs.
                if (showMonth.Enabled == false)
                {
                    // Same rules as the week view, hit-tested against the month calendar.
                    clientPoint = monthlyCalendar1.PointToClient(mousePoint);
                    foreach (clSpell spell in monthlyCalendar1.Spell)
                    {
                        if (spell.Status != SpellStatus.Deleted)
                        {
                            RectangleF spellRect = new RectangleF(spell.Pos, spell.Size);
                            if (spellRect.Contains(clientPoint))
                            {
                                // A Company node never passes this test, so Delete does nothing
                                // while a company is selected.
                                if (((spell.MpType == ManPlanType.Resource) || (spell.MpType == ManPlanType.ManPlanUser)) && ((activeNodeInfo.nodeType == ManPlanType.ManPlanUser) || (activeNodeInfo.nodeType == ManPlanType.Resource)))
                                {
                                    SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                    SqlCommand command = new SqlCommand("", connection);
                                    command.CommandText = "Delete from spells where SpellId = @spellid";
                                    command.Parameters.AddWithValue("@spellid", spell.Id);
                                    connection.Open();
                                    command.ExecuteNonQuery();
                                    connection.Close();
                                    activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                    showNodeInfo();
                                    // This return ends the handler after one month-view delete.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
		}
	}
}
