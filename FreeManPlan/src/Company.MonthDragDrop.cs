/*
 * Handles dragging employee and resource nodes from the company tree onto the month calendar, plus
 * a few other form events. A drag starts in CompanyList_MouseMove. The drop either links the
 * active node to a spell under the cursor through an UPDATE, or builds a new spell from the period
 * template named in cbSpells and INSERTs it into Spells. The new spell's date and time come from
 * the drop position or from the template, depending on the drag-and-drop mode. activeNodeInfo is
 * the shared state: tree clicks set it, and drag start, drop and the new-employee menu read it.
 * The other handlers step the week, undo or redo the current calendar view, reload the tree and
 * open the new-employee editor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Configuration;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Company
    /// </summary>
    public partial class Company : System.Windows.Forms.Form
    {
        /// <summary>
        /// Takes a drop on the month view and never reads e.Data; everything comes from
        /// activeNodeInfo, cbSpells and the drop point. Either it updates an existing spell and
        /// returns, or it falls through to the template lookup and insert. Any exception is logged
        /// and shown in a message box rather than propagated.
        /// </summary>
        private void monthlyCalendar1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_DragDrop");
                // With no spell templates in the combo box there is nothing to insert, so the drop
                // is ignored.
                if (cbSpells.Items.Count == 0)
                { return; }
                int SpellId = 0;
                // The id is fetched before any check, but only the insert below uses it.
                SpellId = clSpell.getNextSpellId();
                DateTime firstDate = new DateTime();
                DateTime lastDate = new DateTime();
                cal.getDatesInMonth(picDate.Value, ref firstDate, ref lastDate);
                // Splits the width into nrOfDaysInMonth + 1 equal columns with integer division.
                // For example, 640 px and 31 days give 20 px per day.
                int dayWidth = monthlyCalendar1.Width / (nrOfDaysInMonth + 1);
                int timeStartPos = 40; // HEIGHT PIXEL VALUE WHERE CALENDER STARTS
                // Despite its name this is pixels per minute: the height below timeStartPos
                // divided by 1440 minutes. A 1480 px control gives exactly 1 px per minute.
                float heightInMinutes = (monthlyCalendar1.Height - timeStartPos) / (24f * 60);
                Point pClientPoint = new Point(e.X, e.Y);
                // DragEventArgs gives screen coordinates, so the point is converted to the
                // calendar's client coordinates before any hit test or grid math.
                Point convPoint = monthlyCalendar1.PointToClient(pClientPoint);
                // Hit-tests every spell not marked Deleted, using its Pos and Size as the
                // rectangle. The first matching case that the user confirms ends the handler.
                foreach (clSpell o in monthlyCalendar1.Spell)
                {
                    if (o.Status != SpellStatus.Deleted)
                    {
                        RectangleF thrObject = new RectangleF(o.Pos, o.Size);
                        if (thrObject.Contains(convPoint))
                        {
                            // Dropping an employee on a resource spell offers to set that spell's
                            // EmpId to the employee.
                            if (o.MpType == ManPlanType.Resource && activeNodeInfo.nodeType == ManPlanType.ManPlanUser)
                            {
                                DialogResult dr = MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + o.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo);
                                // If the user answers No, nothing returns here. The loop goes on
                                // and the drop ends up creating a new spell.
                                if (dr == DialogResult.Yes)
                                {
                                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                    SqlCommand cmd = new SqlCommand("", conn);
                                    cmd.CommandText = "Update spells set EmpId = @empId where SpellId = @spellId";
                                    cmd.Parameters.AddWithValue("@empId", Convert.ToString(activeNodeInfo.userId));
                                    cmd.Parameters.AddWithValue("@spellId", Convert.ToString(o.Id));
                                    conn.Open();
                                    cmd.ExecuteNonQuery();
                                    conn.Close();
                                    // After the update the active node is re-read from the tree's
                                    // selected node and the view is redrawn. The return skips the
                                    // insert.
                                    activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                    this.showNodeInfo();
                                    return;
                                }
                            }
                            // The mirror case: dropping a resource on an employee spell offers to
                            // set that spell's ResId.
                            if (o.MpType == ManPlanType.ManPlanUser && activeNodeInfo.nodeType == ManPlanType.Resource)
                            {
                                DialogResult dr = MessageBox.Show("Vill du koppla " + activeNodeInfo.nodeName.Trim() + " till " + o.SpellName.Trim() + "?", "", MessageBoxButtons.YesNo);
                                if (dr == DialogResult.Yes)
                                {
                                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                                    SqlCommand cmd = new SqlCommand("", conn);
                                    cmd.CommandText = "Update spells set ResId = @resId where SpellId = @spellId";
                                    cmd.Parameters.AddWithValue("@resId", Convert.ToString(activeNodeInfo.resId));
                                    cmd.Parameters.AddWithValue("@spellId", Convert.ToString(o.Id));
                                    conn.Open();
                                    cmd.ExecuteNonQuery();
                                    conn.Close();
                                    activeNodeInfo = (nodeinfo)CompanyList.SelectedNode.Tag;
                                    this.showNodeInfo();
                                    return;
                                }
                            }
                        }
                    }
                }
                // This connection and command stay open and are reused for the insert at the end.
                // The select's @companyId and @name parameters stay attached until the
                // Parameters.Clear after execution.
                SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand sqlcmd = new SqlCommand("", con);
                con.Open();
                sqlcmd.CommandText = "Select * from Period where CompanyId = @companyId and Name = @name";
                sqlcmd.Parameters.AddWithValue("@companyId", Convert.ToString(activeNodeInfo.comId));
                sqlcmd.Parameters.AddWithValue("@name", cbSpells.Text);
                DataSet dsEmp = new DataSet();
                SqlDataAdapter adpEmp = new SqlDataAdapter(sqlcmd);
                adpEmp.Fill(dsEmp);
                TimeSpan tsLength = new TimeSpan();
                DateTime dtStartTime = DateTime.Now;
                DateTime dtEndTime = DateTime.Now;
                string br1start = "";
                string br2start = "";
                string br3start = "";
                string br4start = "";
                string br1end = "";
                string br2end = "";
                string br3end = "";
                string br4end = "";
                // When several template rows match, the last row with a non-blank ToTime wins. If
                // none match, the start and end stay at DateTime.Now, so the length is about zero
                // and Exact mode takes the current clock time.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    if (dr["ToTime"].ToString().Trim() != "")
                    {
                        dtStartTime = Convert.ToDateTime(dr["FromTime"]);
                        dtEndTime = Convert.ToDateTime(dr["ToTime"]);
                        // Break times are kept as trimmed text. Only the employee insert writes
                        // them; the resource insert stores empty strings.
                        br1start = dr["Break1FromTime"].ToString().Trim();
                        br2start = dr["Break2FromTime"].ToString().Trim();
                        br3start = dr["Break3FromTime"].ToString().Trim();
                        br4start = dr["Break4FromTime"].ToString().Trim();
                        br1end = dr["Break1ToTime"].ToString().Trim();
                        br2end = dr["Break2ToTime"].ToString().Trim();
                        br3end = dr["Break3ToTime"].ToString().Trim();
                        br4end = dr["Break4ToTime"].ToString().Trim();
                        // An end earlier than the start marks an overnight template. Moving the
                        // end one day on keeps the length positive, so 22:00 to 06:00 gives 8
                        // hours.
                        if (dtEndTime < dtStartTime)
                        { 
                            dtEndTime = dtEndTime.AddDays(1);
                        }
                    }
                }
                        // The drop point is read as a grid: the month view draws one column of
                        // dayWidth per day from its right edge, so the columns counted from the
                        // right give the day of the month, and the Y offset below timeStartPos, in
                        // minutes, gives hour and minute. Despite the names, tStartHour holds the
                        // day, tStartMinuts the hour and tStartSec the minute. Example: a 700 px
                        // wide month of 27 days gives dayWidth 25, so X 260 is day 10.
                        int tStartHour = nrOfDaysInMonth - (monthlyCalendar1.Width - 1 - convPoint.X) / dayWidth;
                        // The Y offset divided by pixels per minute is minutes since midnight, and
                        // dividing by 60 then truncating gives the hour. At 1 px per minute, Y 610
                        // gives 570 minutes, which is hour 9.
                        int tStartMinuts = Convert.ToInt32(Math.Truncate((convPoint.Y - timeStartPos) / heightInMinutes / 60));
                        // The same minute count modulo 60, but Convert.ToInt32 rounds to nearest
                        // instead of truncating. So 569.7 minutes gives hour 9 and minute 30.
                        int tStartSec = Convert.ToInt32((convPoint.Y - timeStartPos) / heightInMinutes % 60);
                        // Snapping rounds the minute to the nearest quarter. 0–7 becomes :00, 8–22
                        // becomes :15, 23–37 becomes :30 and 38–51 becomes :45. 52 and above,
                        // including a rounded 60, moves to the next hour at :00, so 9:55 becomes
                        // 10:00. The first branch sets the minute to 0, which none of the later
                        // ranges match.
                        if (StartMDI.settings.SnapToGrid)
                        {
                            if (tStartSec >= 52 || tStartSec <= 7)
                            {
                                if (tStartSec >= 52)
                                { tStartMinuts++; }
                                tStartSec = 0;
                            }
                            if (tStartSec > 7 & tStartSec <= 22)
                            { tStartSec = 15; }
                            if (tStartSec > 22 & tStartSec <= 37)
                            { tStartSec = 30; }
                            if (tStartSec > 37 & tStartSec <= 51)
                            { tStartSec = 45; }
                        }


                        // Lägg in spell
                        int tEndHour = 0;
                        int tEndMinut = 0;
                        // Floating mode keeps the drop point as the start and adds the period
                        // template's length. Hours and minutes are added separately and any minute
                        // overflow carries into the hour. Example: start 9:45 with a 7:30 template
                        // gives 16:75, which becomes 17:15.
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating)
                        {
                            // Only the Hours and Minutes components of the length are added; any
                            // whole days in the TimeSpan are not.
                            tsLength = dtEndTime.Subtract(dtStartTime);

                            tEndHour = tStartMinuts + Convert.ToInt32(tsLength.Hours);
                            tEndMinut = tStartSec + Convert.ToInt32(tsLength.Minutes);
                            if (tEndMinut >= 60)
                            {
                                tEndHour++;
                                tEndMinut = tEndMinut - 60;
                            }
                        }

                        // Zero-pads the floating start to two digits, so hour 9 and minute 5
                        // become "09" and "05" for the dd1 text.
                        string starthour = "";
                        string startminut = "";
                        if (tStartMinuts < 10)
                        {
                            starthour = "0" + tStartMinuts.ToString();
                        }
                        else
                        {
                            starthour = tStartMinuts.ToString();
                        }
                        if (tStartSec < 10)
                        {
                            startminut = "0" + tStartSec.ToString();
                        }
                        else
                        {
                            startminut = tStartSec.ToString();
                        }

                        string endhour ="";
                        string endminut="";
                        string dd2="";

                        string dd1 = "";


                        // Exact mode ignores the drop time and uses the template's own clock
                        // times. Only the drop day is taken from the drop point.
                        if (frmSettings.DragAndDropSpellType == DragAndDropType.Exact)
                        {
                            // In Exact mode these unpadded strings are used only for the hour
                            // comparison. The stored times come from the HH:mm:00 format of the
                            // template values.
                            starthour = dtStartTime.Hour.ToString();
                            startminut = dtStartTime.Minute.ToString();
                            endhour = dtEndTime.Hour.ToString();
                            endminut = dtEndTime.Minute.ToString();
                            // The overnight test compares hours only. For example, 22 > 6 puts the
                            // end of a 22:00–06:00 template on the date after the drop day.
                            if (Convert.ToInt32(starthour) > Convert.ToInt32(endhour))
                            {
                                // firstDate is the first of the month, so firstDate plus the day
                                // minus 1 is the drop day and firstDate plus the day is the day
                                // after.
                                dd2 = firstDate.AddDays(tStartHour).ToString("yyyy-MM-dd") + " " + dtEndTime.ToString("HH:mm:00");
                                dd1 = firstDate.AddDays(tStartHour - 1).ToString("yyyy-MM-dd") + " " + dtStartTime.ToString("HH:mm:00");
                            }
                            else
                            {
                                dd2 = firstDate.AddDays(tStartHour - 1).ToString("yyyy-MM-dd") + " " + dtEndTime.ToString("HH:mm:00");
                                dd1 = firstDate.AddDays(tStartHour - 1).ToString("yyyy-MM-dd") + " " + dtStartTime.ToString("HH:mm:00");
                            }
                        }
                        else
                        {
                            // A floating-mode end at or past 24:00 wraps to the next day. Example:
                            // start 20:00 plus 6:00 gives 26:00, stored as 02:00 on the following
                            // date.
                            if (tEndHour >= 24)
                            {
                                tEndHour = tEndHour - 24;
                                if (tEndHour < 10)
                                {
                                    endhour = "0" + tEndHour.ToString();

                                }
                                else
                                {
                                    endhour = tEndHour.ToString();
                                }
                                if (tEndMinut < 10)
                                {
                                    endminut = "0" + tEndMinut.ToString();
                                }
                                else
                                {
                                    endminut = tEndMinut.ToString();
                                }

                                dd2 = firstDate.AddDays(tStartHour).ToString("yyyy-MM-dd") + " " + endhour + ":" + endminut + ":00";
                            }
                            else
                            {
                                if (tEndHour < 10)
                                {
                                    endhour = "0" + tEndHour.ToString();

                                }
                                else
                                {
                                    endhour = tEndHour.ToString();
                                }
                                if (tEndMinut < 10)
                                {
                                    endminut = "0" + tEndMinut.ToString();
                                }
                                else
                                {
                                    endminut = tEndMinut.ToString();
                                }

                                dd2 = firstDate.AddDays(tStartHour - 1).ToString("yyyy-MM-dd") + " " + endhour + ":" + endminut + ":00";
                            }

                            // The floating start is always on the drop day; only the end date can
                            // move to the next day.
                            dd1 = firstDate.AddDays(tStartHour - 1).ToString("yyyy-MM-dd") + " " + starthour + ":" + startminut + ":00";
                        }

                        #region INSERT INTO sql
                        // The row shape depends on the active node type. PeriodId, TypeOfReqId and
                        // CustId are written as '0' in both insert forms.
                        switch (activeNodeInfo.nodeType)
                        {
                            // For a company node, or any type without a case here, the command
                            // text is still the Period select. ExecuteNonQuery then reruns that
                            // query and no spell row is written.
                            case ManPlanType.Company:
                                break;
                            case ManPlanType.ManPlanUser:
                                // An employee spell copies the template's break times. dd1 and
                                // dd2, the yyyy-MM-dd HH:mm:00 texts built above, are passed as
                                // DateTime-typed parameters.
                                sqlcmd.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellId,@comId,@resId,@userId,'0','0','0',@datefrom,@dateto,@br1start,@br2start,@br3start,@br4start,@br1end,@br2end,@br3end,@br4end,@created,@updated)";
                                sqlcmd.Parameters.AddWithValue("@spellId", Convert.ToString(SpellId));
                                sqlcmd.Parameters.AddWithValue("@comId", Convert.ToString(activeNodeInfo.comId));
                                sqlcmd.Parameters.AddWithValue("@resId", Convert.ToString(activeNodeInfo.resId));
                                sqlcmd.Parameters.AddWithValue("@userId", Convert.ToString(activeNodeInfo.userId));
                                sqlcmd.Parameters.AddWithValue("@br1start", br1start);
                                sqlcmd.Parameters.AddWithValue("@br2start", br2start);
                                sqlcmd.Parameters.AddWithValue("@br3start", br3start);
                                sqlcmd.Parameters.AddWithValue("@br4start", br4start);
                                sqlcmd.Parameters.AddWithValue("@br1end", br1end);
                                sqlcmd.Parameters.AddWithValue("@br2end", br2end);
                                sqlcmd.Parameters.AddWithValue("@br3end", br3end);
                                sqlcmd.Parameters.AddWithValue("@br4end", br4end);
                                sqlcmd.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = dd1;
                                sqlcmd.Parameters.Add("@dateto", SqlDbType.DateTime).Value = dd2;
                                sqlcmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                                sqlcmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                                break;
                            case ManPlanType.Resource:
                                // A resource spell gets the same ids and times but empty break
                                // columns.
                                sqlcmd.CommandText = "Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) values(@spellId,@comId,@resId,@userId,'0','0','0',@datefrom,@dateto,'','','','','','','','',@created,@updated)";
                                sqlcmd.Parameters.AddWithValue("@spellId", Convert.ToString(SpellId));
                                sqlcmd.Parameters.AddWithValue("@comId", Convert.ToString(activeNodeInfo.comId));
                                sqlcmd.Parameters.AddWithValue("@resId", Convert.ToString(activeNodeInfo.resId));
                                sqlcmd.Parameters.AddWithValue("@userId", Convert.ToString(activeNodeInfo.userId));
                                sqlcmd.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = dd1;
                                sqlcmd.Parameters.Add("@dateto", SqlDbType.DateTime).Value = dd2;
                                sqlcmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                                sqlcmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                                break;
                        }
                        #endregion

                        // The parameters are cleared only after execution, so the select's
                        // parameters and the insert's are all sent together with this one
                        // statement.
                        sqlcmd.ExecuteNonQuery();
                        sqlcmd.Parameters.Clear();
                        con.Close();
                        this.showNodeInfo();
                
            }
            catch (Exception ex)
            {
                // The dialog title comes from language string 1144 followed by a handler name.
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message,lang.getLngString(1144, StartMDI.settings.Language) +  " weeklyCalendar1_DragDrop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Starts a tree drag while the left button is held over a node. The node is passed as drag
        /// data, but the drop handler does not read it.
        /// </summary>
        private void CompanyList_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - CompanyList_MouseMove");
                // Mouse moves without the left button pressed never start a drag.
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    TreeNode node = CompanyList.GetNodeAt(e.X, e.Y);

                    if (node != null)
                    {

                        // Only employee and resource nodes start a drag that can be dropped.
                        // Company and organisation nodes use DragDropEffects.None, which the drop
                        // target cannot accept. The effect depends on activeNodeInfo, not on the
                        // node under the mouse.
                        switch (activeNodeInfo.nodeType)
                        {
                            case ManPlanType.Company:
                                CompanyList.DoDragDrop(node, DragDropEffects.None);
                                break;
                            case ManPlanType.Organisation:
                                CompanyList.DoDragDrop(node, DragDropEffects.None);
                                break;
                            case ManPlanType.ManPlanUser:
                                CompanyList.DoDragDrop(node, DragDropEffects.All);
                                break;
                            case ManPlanType.Resource:
                                CompanyList.DoDragDrop(node, DragDropEffects.All);
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message,lang.getLngString(1144, StartMDI.settings.Language) +  " CompanyList_MouseMove", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Acts only when the active node is a company; for any other node type the menu item does
        /// nothing.
        /// </summary>
        private void newEmpToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - newEmpToolStripMenuItem_Click");
                switch (activeNodeInfo.nodeType)
                {
                    case ManPlanType.Company:
                        clLic NewLic = new clLic();
                        ClCompany ArcCompany = new ClCompany();
                        // Counts the company's current employees and asks the licence check, using
                        // the configured licence, whether one more may be added.
                        int NoOfEmp = ArcCompany.noOfEmployees(activeNodeInfo.comId);

                        bool AddEmp = NewLic.canUserAddEmp(StartMDI.settings.Lic, NoOfEmp);
                        if (AddEmp == true)
                        {
                            // Opens the employee editor for this company, shows only that panel
                            // and hides all calendars. The date picker is disabled while editing.
                            ucEmployee1.newEmployee(activeNodeInfo.comId);
                            ShowCalendar.Enabled = true; ;
                            ShowProperties.Enabled = false;

                            ucCompany1.Visible = false;
                            ucEmployee1.Visible = true;
                            ucResourses1.Visible = false; ;
                            weeklyCalendar1.Visible = false; ;
                            monthlyCalendar1.Visible = false; ;
                            dailyCalendar1.Visible = false; ;

                            picDate.Enabled = false;

                        }
                        else
                        {
                            // When the licence refuses, only a message built from language strings
                            // 1217 and 1116 is shown.
                            MessageBox.Show(lang.getLngString(1217, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;

                }                             
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message,lang.getLngString(1144, StartMDI.settings.Language) +  " newEmpToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Rebuilds the company tree. This handler has no try/catch, so a failure in reloadTree
        /// reaches the caller.
        /// </summary>
        private void uppdateraToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            StartMDI.log.writeToLog("Begin Company - uppdateraToolStripMenuItem_Click");
            this.reloadTree();
        }
        /// <summary>
        /// Sets activeNodeInfo, the node that later drags, drops and menu actions act on. Clicks on
        /// empty tree space leave it unchanged.
        /// </summary>
        private void CompanyList_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - CompanyList_MouseClick");
                TreeNode node = CompanyList.GetNodeAt(e.X, e.Y);
                if (node == null)
                { return; }
                // Each tree node's Tag is expected to hold a nodeinfo; any other Tag makes the
                // cast throw into the catch below.
                activeNodeInfo = (nodeinfo)node.Tag;
                this.showNodeInfo();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message,lang.getLngString(1144, StartMDI.settings.Language) +  " newEmpToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Steps the picked date by one week when the user changes the week spinner.
        /// </summary>
        private void WeekNo_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - WeekNo_ValueChanged");
                // Only changes made while the spinner has focus move the date; other changes to
                // its value do not.
                if (WeekNo.Focused == true)
                {
                    // The size of the change is not used. A step from 12 to 15 still moves the
                    // date by 7 days while selectedWeek becomes 15. A selectedWeek of 0 means no
                    // week has been recorded yet, so the first change only stores the value.
                    if (WeekNo.Value > selectedWeek && selectedWeek != 0)
                    {
                        picDate.Value = picDate.Value.AddDays(7);
                    }
                    else if (WeekNo.Value < selectedWeek && selectedWeek != 0)
                    {
                        picDate.Value = picDate.Value.AddDays(-7);
                    }
                    selectedWeek = Convert.ToInt32(WeekNo.Value);
                }
                // Focus is put back on the spinner after every change, whichever branch ran.
                WeekNo.Focus();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message,lang.getLngString(1144, StartMDI.settings.Language) +  " WeekNo_ValueChanged", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Supports a single step. After an undo only Redo is enabled, and after a redo only Undo,
        /// so the two buttons alternate.
        /// </summary>
        private void btnUndo_Click(object sender, System.EventArgs e)
        {
                this.btnRedo.Enabled = true;
                this.btnUndo.Enabled = false;
               
                // Only the calendar for the current period view is undone, then invalidated so it
                // repaints with the restored state.
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
                {
                    weeklyCalendar1.undo();
                    weeklyCalendar1.Invalidate();
                }
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
                {
                    dailyCalendar1.undo();
                    dailyCalendar1.Invalidate();
                }
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
                {
                    monthlyCalendar1.undo();
                    monthlyCalendar1.Invalidate();
                }
        }

        /// <summary>
        /// Mirrors btnUndo_Click: it redoes the current view's calendar, repaints it and re-enables
        /// Undo.
        /// </summary>
        private void btnRedo_Click(object sender, System.EventArgs e)
        {
                this.btnRedo.Enabled = false;
                this.btnUndo.Enabled = true;

                if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
                {
                    weeklyCalendar1.redo();
                    weeklyCalendar1.Invalidate();
                }
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
                {
                    dailyCalendar1.redo();
                    dailyCalendar1.Invalidate();
                }
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
                {
                    monthlyCalendar1.redo();
                    monthlyCalendar1.Invalidate();
                }
        }
    }
}
