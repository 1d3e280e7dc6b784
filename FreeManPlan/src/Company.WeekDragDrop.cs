/*
 * Lets the user add shifts to the Company form's week view, either through a dialog opened from a
 * menu item or by dropping onto the weekly calendar. A drop over an existing shift can link the
 * selected employee or resource to that shift. Otherwise the drop's pixel position is turned into
 * a day column and a time of day, and a new row is inserted into Spells. The new row's times and
 * breaks come from the Period template named in cbSpells for the active node's company. The drag
 * and drop handlers share activeNodeInfo, and showNodeInfo redraws the view after each change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;

using CrystalDecisions.Windows.Forms;
using CrystalDecisions.ReportSource;

namespace se.alvotix.FreeManPlan
{
    public partial class Company : Form
    {
        /// <summary>
        /// Opens the NewSpells dialog for the active tree node, prefilled with the date in picDate.
        /// </summary>
        private void nyttPassToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - nyttPassToolStripMenuItem_Click");
                // ShowDialog blocks until the dialog closes, so showNodeInfo only redraws once the
                // user is done, however the dialog was closed.
                NewSpells ns = new NewSpells(activeNodeInfo, this.picDate.Value);
                ns.ShowDialog();
                showNodeInfo();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                // The caption joins a localized string, looked up by id and the current language
                // setting, with the handler name, so the box shows which handler failed.
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " nyttPassToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //
        // Medans vi drar över spellet på weeklyCalendar1
        //
        private void weeklyCalendar1_DragEnter(object sender, DragEventArgs e)
        {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_DragEnter");
            // Accepts any drag as a move without checking e.Data. The drop handler reads the
            // template from cbSpells.Text, not from the dragged data.
            e.Effect = DragDropEffects.Move;
        }
        //
        // När vi släpper over spellet på weeklyCalendar1 returneras veckan i dateTimePicker1.Value
        //
        private void weeklyCalendar1_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // With no templates in the combo box there is nothing to build a shift from, so
                // the handler leaves before logging or touching the database.
                if (cbSpells.Items.Count == 0) return;
                StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_DragDrop");
                // Draganddrop
                int createID = clSpell.getNextSpellId();

                DateTime fd = new DateTime();
                DateTime td = new DateTime();

                // Fills fd with the first date of the week that contains picDate.Value, and td
                // with its last. Later, column n maps to fd plus n minus 1 days.
                cal.getDatesInWeek(picDate.Value, ref fd, ref td);

                // The calendar is split into eight equal columns. The day - 1 offset used later
                // makes column 1 the first day of the week. Example: a width of 800 gives colWidth
                // 100, and a drop at X = 350 gives day 3, which is fd + 2.
                int colWidth = weeklyCalendar1.Width / 8;
                // The top 40 pixels are a header row, so the time scale starts below them.
                int patientTop = 40;

                // Spreads the remaining height over the 1440 minutes of a day. Example: a height
                // of 1480 gives (1480 - 40) / 1440 = 1 pixel per minute.
                float pixelPerMin = ((float)weeklyCalendar1.Height - (float)patientTop) / 1440f;

                Point p = new Point(e.X, e.Y);
                Point tpControl;

                // e.X and e.Y are in screen coordinates. The point is converted to the calendar's
                // client coordinates so it can be compared with the shift rectangles and the
                // column and row maths below.
                tpControl = weeklyCalendar1.PointToClient(p);

                // Kolla om du har droppat en spell över ett spell
                foreach (clSpell li in weeklyCalendar1.Spell)
                {
                    // Shifts marked Deleted may still be in the list but cannot receive a link.
                    if (li.Status != SpellStatus.Deleted)
                    {
                        // Builds the hit area from the position and size the shift was drawn with.
                        RectangleF rectSpell = new RectangleF(li.Pos, li.Size);
                        if (rectSpell.Contains(tpControl))
                        {
                            // A resource shift receives the selected employee in EmpId.
                            if (li.MpType == ManPlanType.Resource && activeNodeInfo.nodeType == ManPlanType.ManPlanUser)
                            {
                                // Answering No does not stop the drop. The loop goes on, and if no
                                // other shift is linked the handler falls through and inserts a
                                // new shift at the drop point.
                                DialogResult dialogResult = MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + li.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    // Takes the connection string by index 1 of the configured
                                    // collection, not by name.
                                    SqlConnection myConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                    SqlCommand myCommand = new SqlCommand("", myConnection);
                                    myCommand.CommandText = "Update spells set EmpId = @empId where SpellId = @spellId";
                                    myCommand.Parameters.AddWithValue("@empId", "" + activeNodeInfo.userId);
                                    myCommand.Parameters.AddWithValue("@spellId", "" + li.Id);

                                    myConnection.Open();
                                    myCommand.ExecuteNonQuery();
                                    myConnection.Close();
                                    // Reloads activeNodeInfo from the tree's selected node before
                                    // redrawing. If no node is selected this throws, and the catch
                                    // below shows the error.
                                    activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                    showNodeInfo();
                                    // Returning here keeps a confirmed link from also creating a
                                    // new shift.
                                    return;
                                }
                            }

                            // An employee shift receives the selected resource node's id in
                            // ResId.
                            if (li.MpType == ManPlanType.ManPlanUser && activeNodeInfo.nodeType == ManPlanType.Resource)
                            {
                                DialogResult dialogResult = MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + li.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    SqlConnection myConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                    SqlCommand myCommand = new SqlCommand("", myConnection);
                                    myCommand.CommandText = "Update spells set ResId = @resId where SpellId = @spellId";
                                    // Stores the resource node's resId on the employee shift the
                                    // drop landed on.
                                    myCommand.Parameters.AddWithValue("@resId", "" + activeNodeInfo.resId);
                                    myCommand.Parameters.AddWithValue("@spellId", "" + li.Id);

                                    myConnection.Open();
                                    myCommand.ExecuteNonQuery();
                                    myConnection.Close();
                                    activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                    showNodeInfo();
                                    return;
                                }
                            }
                        }
                    }
                }

                // Spara ner spellet

                SqlConnection myConnection2 = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand myCommand2 = new SqlCommand("", myConnection2);
                // The connection is opened before Fill, and the same command is reused later for
                // the insert, so it stays open until the Close further down.
                myConnection2.Open();
                // Finds the template by the active node's company and the text in cbSpells.
                myCommand2.CommandText = "Select * from Period where CompanyId = @periodCompanyId and Name = @periodName";
                myCommand2.Parameters.AddWithValue("@periodCompanyId", "" + activeNodeInfo.comId);
                myCommand2.Parameters.AddWithValue("@periodName", "" + cbSpells.Text);
                DataSet myDataSet2 = new DataSet();
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand2);
                myAdapter.Fill(myDataSet2);
                TimeSpan ritSpan;
                // Both times default to now. If no row has a ToTime, the span is zero, so Floating
                // ends the shift where it starts and Exact uses the current clock time.
                DateTime done = DateTime.Now;
                DateTime dtwo = DateTime.Now;
                string break1From = "", break2From = "", break3From = "", break4From = "";
                string break1To = "", break2To = "", break3To = "", break4To = "";
                // If several rows match, the last row with a ToTime wins, including its breaks.
                foreach (DataRow myDataRow2 in myDataSet2.Tables[0].Rows)
                {
                    if (myDataRow2["ToTime"].ToString().Trim() != "")
                    {
                        done = Convert.ToDateTime(myDataRow2["FromTime"]);
                        dtwo = Convert.ToDateTime(myDataRow2["ToTime"]);

                        break1From = myDataRow2["Break1FromTime"].ToString().Trim();
                        break2From = myDataRow2["Break2FromTime"].ToString().Trim();
                        break3From = myDataRow2["Break3FromTime"].ToString().Trim();
                        break4From = myDataRow2["Break4FromTime"].ToString().Trim();

                        break1To = myDataRow2["Break1ToTime"].ToString().Trim();
                        break2To = myDataRow2["Break2ToTime"].ToString().Trim();
                        break3To = myDataRow2["Break3ToTime"].ToString().Trim();
                        break4To = myDataRow2["Break4ToTime"].ToString().Trim();

                        // An end time earlier than the start means the template runs past
                        // midnight. Moving the end to the next day keeps the span positive: 22:00
                        // to 06:00 becomes an 8 hour span.
                        if (dtwo < done)
                        {
                            dtwo = dtwo.AddDays(1);
                        }
                    }
                }

                // Integer division truncates to the column index.
                int day = Convert.ToInt32(tpControl.X / colWidth);
                // Subtracting the header and dividing by pixels per minute gives minutes since
                // midnight. Example: at 1 pixel per minute, Y = 655 gives 615 minutes, so hour 10.
                int hour = Convert.ToInt32(Math.Truncate((tpControl.Y - patientTop) / pixelPerMin / 60));
                // Convert.ToInt32 on the float rounds to the nearest minute rather than
                // truncating. In the example, 615 % 60 gives 15.
                int minutes = Convert.ToInt32((tpControl.Y - patientTop) / pixelPerMin % 60);

                // Snaps to quarter hours: 0 to 7 becomes :00, 8 to 22 becomes :15, 23 to 37
                // becomes :30, and 38 to 51 becomes :45. 52 or more becomes :00 of the next hour.
                // Example: 10:48 becomes 10:45, and 10:55 becomes 11:00.
                if (StartMDI.settings.SnapToGrid)
                {
                    if (minutes >= 52 || minutes <= 7)
                    {
                        if (minutes >= 52) hour++;
                        minutes = 0;
                    }
                    if (minutes > 7 && minutes <= 22)
                    {
                        minutes = 15;
                    }
                    if (minutes > 22 && minutes <= 37)
                    {
                        minutes = 30;
                    }
                    if (minutes > 37 && minutes <= 51)
                    {
                        minutes = 45;
                    }
                }

                // These stay 0 unless the mode is Floating. Exact does not read them.
                int hourEnd = 0, minutesEnd = 0;
                if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating)
                {
                    // Floating keeps the template's length but starts at the drop point. Only the
                    // Hours and Minutes parts of the span are used, so a span of 24 hours or more
                    // loses its whole days. Example: a template of 08:00 to 16:30 dropped at 10:15
                    // ends at 18:45.
                    ritSpan = dtwo.Subtract(done);
                    hourEnd = hour + Convert.ToInt32(ritSpan.Hours);
                    minutesEnd = minutes + Convert.ToInt32(ritSpan.Minutes);
                    // Carries overflowing minutes into the hour. In the header example, 15 + 30 =
                    // 45 needs no carry, but 10:45 with an 8:30 span gives 18:75, which becomes
                    // 19:15.
                    if (minutesEnd >= 60)
                    {
                        hourEnd++;
                        minutesEnd -= 60;
                    }
                }

                string hourString = "";
                string minutesString = "";
                // Pads the start to two digits so the SQL date-time string has the form HH:mm:00.
                if (hour < 10)
                {
                    hourString = "0" + hour.ToString();
                }
                else
                {
                    hourString = hour.ToString();
                }
                if (minutes < 10)
                {
                    minutesString = "0" + minutes.ToString();
                }
                else
                {
                    minutesString = minutes.ToString();
                }

                string hourEndString = "";
                string minutesEndString = "";
                string headDate = "";
                string footDate = "";
                // Exact ignores the drop's hour and minute and takes the template's own
                // from and to times. Only the day column comes from the drop position.
                if (frmSettings.DragAndDropSpellType == DragAndDropType.Exact)
                {
                    // These unpadded values only feed the hour comparison below. The stored
                    // strings are formatted from done and dtwo directly.
                    hourString = done.Hour.ToString();
                    minutesString = done.Minute.ToString();

                    hourEndString = dtwo.Hour.ToString();
                    minutesEndString = dtwo.Minute.ToString();

                    // Only hours are compared. A start hour after the end hour puts the end on the
                    // next date. Example: 22:00 to 06:00 dropped in column 3 runs from fd + 2 at
                    // 22:00 to fd + 3 at 06:00.
                    if (Convert.ToInt32(hourString) > Convert.ToInt32(hourEndString))
                    {
                        footDate = fd.AddDays(day).ToString("yyyy-MM-dd") + " " + dtwo.ToString("HH:mm:00");
                        headDate = fd.AddDays(day - 1).ToString("yyyy-MM-dd") + " " + done.ToString("HH:mm:00");
                    }
                    else
                    {
                        footDate = fd.AddDays(day - 1).ToString("yyyy-MM-dd") + " " + dtwo.ToString("HH:mm:00");
                        headDate = fd.AddDays(day - 1).ToString("yyyy-MM-dd") + " " + done.ToString("HH:mm:00");
                    }
                }
                else
                {
                    // An end past midnight wraps around and moves to the next date. Example: a
                    // start of 20:00 with an 8:30 span gives hourEnd 28, stored as 04:30 on fd +
                    // day.
                    if (hourEnd >= 24)
                    {
                        hourEnd -= 24;
                        if (hourEnd < 10)
                        {
                            hourEndString = "0" + hourEnd.ToString();
                        }
                        else
                        {
                            hourEndString = hourEnd.ToString();
                        }
                        if (minutesEnd < 10)
                        {
                            minutesEndString = "0" + minutesEnd.ToString();
                        }
                        else
                        {
                            minutesEndString = minutesEnd.ToString();
                        }
                        footDate = fd.AddDays(day).ToString("yyyy-MM-dd") + " " + hourEndString + ":" + minutesEndString + ":00";
                    }
                    else
                    {
                        if (hourEnd < 10)
                        {
                            hourEndString = "0" + hourEnd.ToString();
                        }
                        else
                        {
                            hourEndString = hourEnd.ToString();
                        }
                        if (minutesEnd < 10)
                        {
                            minutesEndString = "0" + minutesEnd.ToString();
                        }
                        else
                        {
                            minutesEndString = minutesEnd.ToString();
                        }
                        footDate = fd.AddDays(day - 1).ToString("yyyy-MM-dd") + " " + hourEndString + ":" + minutesEndString + ":00";
                    }
                    // The start always uses the drop-derived time, padded above, on the dropped
                    // column's date.
                    headDate = fd.AddDays(day - 1).ToString("yyyy-MM-dd") + " " + hourString + ":" + minutesString + ":00";
                }

                // The kind of tree node that is selected decides which insert runs. For a Company
                // node the command text is still the Period select, so the ExecuteNonQuery below
                // runs that query again and adds no shift.
                switch (activeNodeInfo.nodeType)
                {
                    case ManPlanType.ManPlanUser:
                        // PeriodId, TypeOfReqId and CustId are written as the literal '0'. SpellId
                        // is the id reserved at the start of the drop.
                        myCommand2.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellId,@comId,@resId,@empId,'0','0','0',@datefrom,@dateto,@break1From,@break2From,@break3From,@break4From,@break1To,@break2To,@break3To,@break4To,@created,@updated)";
                        myCommand2.Parameters.AddWithValue("@spellId", "" + createID);
                        myCommand2.Parameters.AddWithValue("@comId", "" + activeNodeInfo.comId);
                        myCommand2.Parameters.AddWithValue("@resId", "" + activeNodeInfo.resId);
                        myCommand2.Parameters.AddWithValue("@empId", "" + activeNodeInfo.userId);
                        myCommand2.Parameters.AddWithValue("@break1From", break1From);
                        myCommand2.Parameters.AddWithValue("@break2From", break2From);
                        myCommand2.Parameters.AddWithValue("@break3From", break3From);
                        myCommand2.Parameters.AddWithValue("@break4From", break4From);
                        myCommand2.Parameters.AddWithValue("@break1To", break1To);
                        myCommand2.Parameters.AddWithValue("@break2To", break2To);
                        myCommand2.Parameters.AddWithValue("@break3To", break3To);
                        myCommand2.Parameters.AddWithValue("@break4To", break4To);
                        // The formatted date strings are passed into DateTime-typed parameters and
                        // are converted when the command executes.
                        myCommand2.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = headDate;
                        myCommand2.Parameters.Add("@dateto", SqlDbType.DateTime).Value = footDate;
                        myCommand2.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                        myCommand2.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                        break;
                    case ManPlanType.Resource:
                        // Resource shifts are stored with empty break columns. Only employee
                        // shifts copy the template's four breaks.
                        myCommand2.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellId,@comId,@resId,@empId,'0','0','0',@datefrom,@dateto,'','','','','','','','',@created,@updated)";
                        myCommand2.Parameters.AddWithValue("@spellId", "" + createID);
                        myCommand2.Parameters.AddWithValue("@comId", "" + activeNodeInfo.comId);
                        myCommand2.Parameters.AddWithValue("@resId", "" + activeNodeInfo.resId);
                        myCommand2.Parameters.AddWithValue("@empId", "" + activeNodeInfo.userId);
                        myCommand2.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = headDate;
                        myCommand2.Parameters.Add("@dateto", SqlDbType.DateTime).Value = footDate;
                        myCommand2.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                        myCommand2.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                        break;
                    case ManPlanType.Company:
                        break;
                }
                myCommand2.ExecuteNonQuery();
                // Clears both the Period lookup parameters and the insert parameters that were
                // left on the reused command.
                myCommand2.Parameters.Clear();

                myConnection2.Close();

                // Redraws the view so the new shift appears.
                showNodeInfo();
                return;
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                // Any failure in the lookup, the date maths or the insert ends up here. Nothing is
                // retried.
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " weeklyCalendar1_DragDrop", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //
        // Medans vi drar över spellet på dailyCalendar1
        //
        private void dailyCalendar1_DragEnter(object sender, DragEventArgs e)
        {
            StartMDI.log.writeToLog("Begin Company - dailyCalendar1_DragEnter");
            // Accepts the drag as a move without inspecting the data, as the weekly calendar does.
            e.Effect = DragDropEffects.Move;
        }
        //
        // Medans vi drar över spellet på monthlyCalendar1
        //
        private void monthlyCalendar1_DragEnter(object sender, DragEventArgs e)
        {
            StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_DragEnter");
            // Same move acceptance for the monthly calendar.
            e.Effect = DragDropEffects.Move;
        }
    }
}
