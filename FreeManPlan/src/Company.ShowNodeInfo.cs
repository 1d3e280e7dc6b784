/*
 * Redraws the Company form for the tree node held in activeNodeInfo. It first resets the property
 * list and the spell grid, reads the licence values and works out the date range for the day, week
 * or month view, and reloads the company's period list when the company has changed. It then
 * branches on the node type: every case sets the 17 context menu items and the three new-buttons.
 * The company, employee, resource and resource group cases also fill the grid through clSpells
 * and, in calendar mode, load booked spells, repeatable spells and events into the Spell list of
 * the one calendar that matches the period view before calling its fillCal. All queries share one
 * SqlCommand, one adapter and one DataSet, and setFilterParameters replaces the command's four
 * parameters before each Fill. A final block sets which calendar and controls are visible, and
 * then the time totals are computed.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Net.Sockets;


#endregion

namespace se.alvotix.FreeManPlan
{
    public partial class Company : System.Windows.Forms.Form
    {
        #region showNodeInfo

        /// <summary>
        /// This rebuilds the properties list, the spell grid and the active calendar for the node
        /// in activeNodeInfo. It also enables menu items to match the node type. Nothing below the
        /// reset steps runs when activeNodeInfo is null. Any exception is logged and shown in a
        /// message box instead of being thrown to the caller.
        /// </summary>
        public void showNodeInfo()
        {
            // The grid table is emptied before the null check, so when no node is active the spell
            // grid and the property list show nothing instead of the previous node's data. Every
            // node case that fills the grid adds its rows to this same table with NewRow and
            // Rows.Add, so clearing it here is what keeps rows from two nodes from mixing.
            dtProperties.Rows.Clear();
            PropertyListView.Items.Clear();
            // The two columns each take half the list width. For example, a list 300 pixels wide
            // gives two columns of 150.
            PropertyListView.Columns[0].Width = PropertyListView.Width / 2;
            // Integer division drops any remainder, so an odd width such as 301 gives two columns
            // of 150 and leaves one pixel unused. The widths are recomputed on every call, so a
            // list that has been resized gets its new widths the next time a node is shown.
            PropertyListView.Columns[1].Width = PropertyListView.Width / 2;

            // Lisens handleing
            clLic lic = new clLic();
            int sumLic = 0;

            // The strings and sumLic start with values because C# requires ref arguments to be
            // definitely assigned before the call. Of the four outputs, only tmpLicStop is read
            // again in this method, in the two licence checks of the company case.
            string tmpLic = "";
            string tmpLicStart = "";
            string tmpLicStop = "";

            // The fields are filled by reference. tmpLicStop is compared with "020" further down
            // to decide whether events can be created for a company.
            lic.getLicValues(StartMDI.settings.Lic, ref sumLic, ref tmpLic, ref tmpLicStart, ref tmpLicStop);

            #region Local variables

            // This counter is shared by every source that feeds the calendar: booked spells,
            // repeatable spells and events. Each clSpell therefore gets a TmpId that is unique
            // within one call, even though the Id values of spells and events can collide.
            int i = 1; // Used for the ID of the spell

            #endregion

            // Layout is suspended while many controls change their enabled state, visibility and
            // contents, so the form does not lay itself out again after each single change. The
            // matching ResumeLayout is the last statement inside the try below.
            this.SuspendLayout();

            try
            {
                // This start entry pairs with the exception entry written by the catch, so the log
                // shows both that a refresh began and whether it ended in an exception.
                StartMDI.log.writeToLog("Begin Company - showNodeInfo");

                #region Local variables

                // rcnt holds the row count returned by the most recent Fill. Each query below
                // reuses it. It is the guard that skips a table's loop when no rows came back and,
                // for the company spell query, it is also the progress bar maximum.
                int rcnt = 0;
                #endregion

                // This must run before clearForm. The user is asked about unsaved spells while
                // they are still in the calendar, before they are discarded.
                AskToSaveSpells();

                clearForm();

                // showEvent and showSpell are switched off for every node, and only the company
                // case turns one of them back on, depending on the filter. The status text is
                // emptied for the same reason: only the company case writes a filter name into it,
                // so other node types leave it blank.
                showEvent.Enabled = false;
                showSpell.Enabled = false;
                mdi.tbStatus4.Text = "";


                #region Enabled contextmenu
                // This enables all 17 items, index 0 to 16, and the three new-buttons as a
                // baseline. Every node-type case in the switch below sets all 17 items and all
                // three buttons again, so this baseline only remains visible when activeNodeInfo
                // is null or its nodeType matches none of the five cases.
                contextMenuNodes.Items[0].Enabled = true;
                contextMenuNodes.Items[1].Enabled = true;
                contextMenuNodes.Items[2].Enabled = true;
                contextMenuNodes.Items[3].Enabled = true;
                contextMenuNodes.Items[4].Enabled = true;
                contextMenuNodes.Items[5].Enabled = true;
                contextMenuNodes.Items[6].Enabled = true;
                contextMenuNodes.Items[7].Enabled = true;
                contextMenuNodes.Items[8].Enabled = true;
                contextMenuNodes.Items[9].Enabled = true;
                contextMenuNodes.Items[10].Enabled = true;
                contextMenuNodes.Items[11].Enabled = true;
                contextMenuNodes.Items[12].Enabled = true;
                contextMenuNodes.Items[13].Enabled = true;
                contextMenuNodes.Items[14].Enabled = true;
                contextMenuNodes.Items[15].Enabled = true;
                contextMenuNodes.Items[16].Enabled = true;
                newSpell.Enabled = true;
                newRepeatableSpell.Enabled = true;
                newEvent.Enabled = true;

                TreeNode tn = CompanyList.SelectedNode;

                #endregion

                if (activeNodeInfo != null)
                {

                    #region Local variables

                    // new DateTime() is DateTime.MinValue. The three period blocks below are the
                    // only code that sets startFilter and endFilter, and each of them requires
                    // CalendarView.Calendar, so in any other view type both values stay at
                    // MinValue.
                    string tmpCommand = "";
                    DateTime startFilter = new DateTime();
                    DateTime endFilter = new DateTime();

                    #endregion

                    #region Calendar view stuff

                    // At most one of these three blocks runs, since each tests a different
                    // CalenderPeriodView value, and none runs unless CalendarViewType is Calendar.
                    // In each block the button for the current period is disabled and the other
                    // two are enabled, so the period buttons only offer a change to a different
                    // period.
                    if (frmSettings.CalenderPeriodView == CalenderPeriod.Week && frmSettings.CalendarViewType == CalendarView.Calendar)
                    {
                        // Change visible buttons 
                        showDay.Enabled = true;
                        showWeek.Enabled = false;
                        showMonth.Enabled = true;

                        // the active date to the calendar          
                        weeklyCalendar1.ActiveDate = picDate.Value;

                        // startFilter and endFilter are filled by reference. They limit every
                        // spell and event query below to the dates shown.
                        cal.getDatesInWeek(picDate.Value, ref startFilter, ref endFilter);


                        // This visibility is provisional. The block after the node switch sets the
                        // visibility of all three calendars again in calendar mode, and it shows
                        // only the calendar that matches the period view.
                        weeklyCalendar1.Visible = true;

                        // The status in the menu on the calendar
                        schemaToolStripMenuItem.Checked = true;
                        egenskaperToolStripMenuItem.Checked = false;

                        // These four display settings are copied from the application settings on
                        // every call, so a change to them shows the next time a node is shown. The
                        // month and day blocks copy the same four values into their own calendars.
                        weeklyCalendar1.ShowNormalSpellTimeInCalendar = StartMDI.settings.ShowNormalSpellTimeInCalendar;
                        weeklyCalendar1.NormalSpellTimeFrom = StartMDI.settings.NormalSpellTimeFrom;
                        weeklyCalendar1.NormalSpellTimeTo = StartMDI.settings.NormalSpellTimeTo;
                        weeklyCalendar1.ShowInfoBoxInCalender = StartMDI.settings.ShowInfoBoxInCalendar;

                    }

                    if (frmSettings.CalenderPeriodView == CalenderPeriod.Month && frmSettings.CalendarViewType == CalendarView.Calendar)
                    {
                        // Change visible buttons 
                        showDay.Enabled = true;
                        showWeek.Enabled = true;
                        showMonth.Enabled = false;

                        // the active date to the calendar          
                        monthlyCalendar1.ActiveDate = picDate.Value;

                        // For the month view, the range comes from getDatesInMonth and is filled
                        // by reference, as in the week view. setFilterParameters later keeps only
                        // the date part of the end value and extends it to 23:59 of that day.
                        cal.getDatesInMonth(picDate.Value, ref startFilter, ref endFilter);

                        // This is the number of days in the selected month in the Gregorian
                        // calendar. For example, February in a leap year gives 29.
                        nrOfDaysInMonth = CultureInfo.InvariantCulture.Calendar.GetDaysInMonth(picDate.Value.Year, picDate.Value.Month);

                        monthlyCalendar1.Visible = true;

                        // The status in the menu on the calendar
                        schemaToolStripMenuItem.Checked = true;
                        egenskaperToolStripMenuItem.Checked = false;

                        monthlyCalendar1.ShowNormalSpellTimeInCalendar = StartMDI.settings.ShowNormalSpellTimeInCalendar;
                        monthlyCalendar1.NormalSpellTimeFrom = StartMDI.settings.NormalSpellTimeFrom;
                        monthlyCalendar1.NormalSpellTimeTo = StartMDI.settings.NormalSpellTimeTo;
                        monthlyCalendar1.ShowInfoBoxInCalender = StartMDI.settings.ShowInfoBoxInCalendar;

                    }

                    if (frmSettings.CalenderPeriodView == CalenderPeriod.Day && frmSettings.CalendarViewType == CalendarView.Calendar)
                    {
                        // Change visible buttons 
                        showDay.Enabled = false;
                        showWeek.Enabled = true;
                        showMonth.Enabled = true;

                        // the active date to the calendar          
                        dailyCalendar1.ActiveDate = picDate.Value;

                        // For the day view, the range comes from getDatesInDay.
                        // setFilterParameters keeps only the date parts, so the queries start at
                        // midnight of the start date and run until 23:59 of the end date.
                        cal.getDatesInDay(picDate.Value, ref startFilter, ref endFilter);


                        dailyCalendar1.Visible = true;

                        // The status in the menu on the calendar
                        schemaToolStripMenuItem.Checked = true;
                        egenskaperToolStripMenuItem.Checked = false;

                        dailyCalendar1.ShowNormalSpellTimeInCalendar = StartMDI.settings.ShowNormalSpellTimeInCalendar;
                        dailyCalendar1.NormalSpellTimeFrom = StartMDI.settings.NormalSpellTimeFrom;
                        dailyCalendar1.NormalSpellTimeTo = StartMDI.settings.NormalSpellTimeTo;
                        dailyCalendar1.ShowInfoBoxInCalender = StartMDI.settings.ShowInfoBoxInCalendar;
                    }
                    #endregion

                    // This runs for every period view and in Properties mode too, so the week
                    // number control follows picDate even when the month or day calendar is shown.
                    WeekNo.Value = cal.GetWeekOfYear(picDate.Value);

                    // ConnectionStrings[1] selects the entry at index 1 of the configured
                    // collection by position, not by name. The connection is never opened here.
                    // SqlDataAdapter.Fill opens a closed connection itself and closes it again
                    // after each fill.
                    SqlConnection myConnection = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
                    // One command serves every query in this method. Its CommandText and
                    // parameters are replaced before each Fill, so the text, the parameters and
                    // the Fill call have to stay in that order for each query.
                    SqlCommand myCommand = new SqlCommand("", myConnection);
                    // The adapter keeps a reference to myCommand as its select command, so every
                    // change to myCommand's text and parameters changes what the next Fill runs.
                    SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myCommand);
                    // mySet collects every result table of this call. Each query fills a table
                    // with its own name: Periods, Res, EventSpells or Event. mySet.Clear removes
                    // the rows of all of these tables but keeps the tables themselves.
                    DataSet mySet = new DataSet();

                    #region Fill spellbox for the company in the toolbar

                    // The period list is rebuilt only when the selected company changes. Moving
                    // between nodes of the same company keeps the user's current choice in
                    // cbSpells.
                    if (oldActiveNodeInfo.comId != activeNodeInfo.comId)
                    {


                        // The period names are read by company id. The parameter list is cleared
                        // before @id is added because the command object is reused, and the spell
                        // and event queries later replace these parameters again through
                        // setFilterParameters.
                        myCommand.CommandText = "Select PeriodId,Name from Period where CompanyID = @id";
                        myCommand.Parameters.Clear();
                        myCommand.Parameters.AddWithValue("@id", activeNodeInfo.comId);

                        // The combo box is emptied before the fill, so names from the previous
                        // company are not kept next to the new ones.
                        cbSpells.Items.Clear();

                        // Fill creates the Periods table on first use and returns the number of
                        // rows it added. That count decides below whether a period is preselected.
                        int iRecs = MyDataAdapter.Fill(mySet, "Periods");
                        foreach (DataRow tmpRow in mySet.Tables["Periods"].Rows)
                        {
                            // Each name is trimmed before it is added, so padding stored with the
                            // name does not appear in the combo box.
                            cbSpells.Items.Add(tmpRow["Name"].ToString().Trim());
                        }

                        // The first period is preselected only if the query returned rows. With no
                        // periods, the combo box keeps whatever text it had.
                        if (iRecs > 0)
                        {
                            cbSpells.Text = cbSpells.Items[0].ToString();
                        }
                    }
                    #endregion

                    // The node type selects one of five cases. A node type outside these five runs
                    // no case, so the baseline menu state set above stays and no spells are
                    // loaded, although the final visibility block and the sums still run.
                    switch (activeNodeInfo.nodeType)
                    {
                        case ManPlanType.Company:

                            #region Enabled ContextMenu
                            // Across the five cases, items 1, 7, 8, 12, 13 and 14 are enabled for
                            // every node type. Item 3 is on only for a company, item 2 only for a
                            // resource group and item 4 only for an organisation. Item 0 is off
                            // for resource groups and organisations, and items 5 and 11 are on
                            // only for employees and resources. Item 9 is on for employees. Items
                            // 6, 10, 15 and 16 are turned on only by the licence and
                            // ManPlanCustomerNo checks in the company and employee cases.
                            contextMenuNodes.Items[0].Enabled = true;
                            contextMenuNodes.Items[1].Enabled = true;
                            contextMenuNodes.Items[2].Enabled = false;
                            contextMenuNodes.Items[3].Enabled = true;
                            contextMenuNodes.Items[4].Enabled = false;
                            contextMenuNodes.Items[5].Enabled = false;
                            contextMenuNodes.Items[6].Enabled = false;
                            contextMenuNodes.Items[7].Enabled = true;
                            contextMenuNodes.Items[8].Enabled = true;
                            contextMenuNodes.Items[9].Enabled = false;
                            contextMenuNodes.Items[10].Enabled = false;
                            contextMenuNodes.Items[11].Enabled = false;
                            contextMenuNodes.Items[12].Enabled = true;
                            contextMenuNodes.Items[13].Enabled = true;
                            contextMenuNodes.Items[14].Enabled = true;
                            contextMenuNodes.Items[15].Enabled = false;
                            contextMenuNodes.Items[16].Enabled = false;

                            newSpell.Enabled = false;
                            newRepeatableSpell.Enabled = false;
                            newEvent.Enabled = false;
                            // Event creation for a company depends only on this value. It
                            // overrides the false set just above.
                            if (tmpLicStop == "020")
                            {
                                contextMenuNodes.Items[6].Enabled = true;
                                newEvent.Enabled = true;
                            }
                            else
                            {
                                contextMenuNodes.Items[6].Enabled = false;
                                newEvent.Enabled = false;
                            }


                            // The company is loaded into ucCompany1 before the ManPlanCustomerNo
                            // check and before the property rows below, because both read their
                            // values from this control.
                            ucCompany1.getCompany(activeNodeInfo.comId);

                            // The spell grid is filled in every view type except Properties, from
                            // getSpellsForCompany, for the same date range that the calendar
                            // queries use. It runs before the FilterType branch and does not
                            // depend on it, so the grid content is the same whichever filter the
                            // calendar uses.
                            if (frmSettings.CalendarViewType != CalendarView.Properties)
                            {
                                clSpells tmpSpells = new clSpells();
                                ArrayList aSpells = tmpSpells.getSpellsForCompany(activeNodeInfo.comId, startFilter, endFilter);


                                foreach (clSpell tmpSpell in aSpells)
                                {
                                    tmpSpell.SpellName.Trim();

                                    DataRow tmpRow = dtProperties.NewRow();
                                    // Each grid row has seven columns: date, start time, end time,
                                    // name, hours, customer and resource name. For example, a
                                    // spell from 08:00 to 16:15 gives the start text "08:00", the
                                    // end text "16:15" and the hours "8.25".
                                    tmpRow[0] = tmpSpell.FromTime.ToString("yy-MM-dd");
                                    tmpRow[1] = tmpSpell.FromTime.ToString("HH:mm");
                                    tmpRow[2] = tmpSpell.ToTime.ToString("HH:mm");
                                    tmpRow[3] = tmpSpell.SpellName.ToString();
                                    TimeSpan duration = tmpSpell.ToTime - tmpSpell.FromTime;
                                    // string.Format without a format provider uses the current
                                    // culture, so the decimal separator follows the user's
                                    // settings, for example "8,25" instead of "8.25". The hours
                                    // come from ToTime minus FromTime, so a spell whose ToTime is
                                    // earlier than its FromTime shows a negative value.
                                    tmpRow[4] = string.Format("{0:f2}", duration.TotalHours);
                                    tmpRow[5] = tmpSpell.Customer.ToString();
                                    tmpRow[6] = tmpSpell.ResourseName.ToString();
                                    dtProperties.Rows.Add(tmpRow);
                                }

                                // Column 0 holds the date as yy-MM-dd text. Each field has a fixed
                                // width, and the fields run from year down to day, so sorting the
                                // text in ascending order puts the rows in date order within one
                                // century.
                                DataGridViewColumn tmpCol = dgShowSpells.Columns[0];
                                dgShowSpells.Sort(tmpCol, ListSortDirection.Ascending);
                            }

                            #region If picture shoud be calendar
                            // A company with a ManPlanCustomerNo gets items 10, 15 and 16. The
                            // event rule is applied again here with the same outcome as above.
                            if (ucCompany1.ManPlanCustomerNo != "")
                            {
                                if (tmpLicStop == "020")
                                {
                                    contextMenuNodes.Items[6].Enabled = true;
                                    newEvent.Enabled = true;
                                }
                                else
                                {
                                    contextMenuNodes.Items[6].Enabled = false;
                                    newEvent.Enabled = false;
                                }
                                contextMenuNodes.Items[9].Enabled = false;
                                contextMenuNodes.Items[10].Enabled = true;
                                contextMenuNodes.Items[15].Enabled = true;
                                contextMenuNodes.Items[16].Enabled = true;

                            }
                            #endregion

                            #region Add data to properties
                            // The property list gets one row per company field, with a label in
                            // the first column and the value from ucCompany1 in the second. Most
                            // labels come from the language table by number in the current
                            // language. BG, PG and Fax are fixed text and are not looked up.
                            ListViewItem itmCompanyName = new ListViewItem();
                            itmCompanyName.Text = lang.getLngString(1002, StartMDI.settings.Language);
                            itmCompanyName.SubItems.Add(ucCompany1.CompanyName);
                            PropertyListView.Items.Add(itmCompanyName);

                            ListViewItem itmBg = new ListViewItem();
                            itmBg.Text = "BG";
                            itmBg.SubItems.Add(ucCompany1.Bg);
                            PropertyListView.Items.Add(itmBg);

                            ListViewItem itmPg = new ListViewItem();
                            itmPg.Text = "PG";
                            itmPg.SubItems.Add(ucCompany1.Pg);
                            PropertyListView.Items.Add(itmPg);

                            ListViewItem itmFax = new ListViewItem();
                            itmFax.Text = "Fax";
                            itmFax.SubItems.Add(ucCompany1.Fax);
                            PropertyListView.Items.Add(itmFax);


                            ListViewItem itmStreet = new ListViewItem();
                            itmStreet.Text = lang.getLngString(1071, StartMDI.settings.Language);
                            itmStreet.SubItems.Add(ucCompany1.Street);
                            PropertyListView.Items.Add(itmStreet);

                            ListViewItem itmPostalCode = new ListViewItem();
                            itmPostalCode.Text = lang.getLngString(1072, StartMDI.settings.Language);
                            itmPostalCode.SubItems.Add(ucCompany1.PostalCode);
                            PropertyListView.Items.Add(itmPostalCode);

                            ListViewItem itmPostalName = new ListViewItem();
                            itmPostalName.Text = lang.getLngString(1073, StartMDI.settings.Language);
                            itmPostalName.SubItems.Add(ucCompany1.PostalStreet);
                            PropertyListView.Items.Add(itmPostalName);

                            ListViewItem itmTelNo = new ListViewItem();
                            itmTelNo.Text = lang.getLngString(1075, StartMDI.settings.Language);
                            itmTelNo.SubItems.Add(ucCompany1.TelNo);
                            PropertyListView.Items.Add(itmTelNo);

                            ListViewItem itmMobilNo = new ListViewItem();
                            itmMobilNo.Text = lang.getLngString(1076, StartMDI.settings.Language);
                            itmMobilNo.SubItems.Add(ucCompany1.MobilNo);
                            PropertyListView.Items.Add(itmMobilNo);

                            ListViewItem itmOrgNo = new ListViewItem();
                            itmOrgNo.Text = lang.getLngString(1140, StartMDI.settings.Language);
                            itmOrgNo.SubItems.Add(ucCompany1.OrgNo);
                            PropertyListView.Items.Add(itmOrgNo);
                            #endregion


                            #region Set the fill cal

                            // ObjId and IdType are set only on the calendar of the current period
                            // view. In Properties mode fillCal is not reached, so these values
                            // simply remain on that calendar.
                            switch (frmSettings.CalenderPeriodView)
                            {
                                case CalenderPeriod.Week:
                                    weeklyCalendar1.ObjId = activeNodeInfo.comId;
                                    weeklyCalendar1.IdType = ManPlanType.Company;
                                    break;

                                case CalenderPeriod.Month:
                                    monthlyCalendar1.ObjId = activeNodeInfo.comId;
                                    monthlyCalendar1.IdType = ManPlanType.Company;
                                    break;
                                case CalenderPeriod.Day:
                                    dailyCalendar1.ObjId = activeNodeInfo.comId;
                                    dailyCalendar1.IdType = ManPlanType.Company;
                                    break;

                            }
                            #endregion

                            // In Properties mode the company details control is shown and all
                            // three calendars are hidden. None of the calendar Spell lists is
                            // cleared or refilled in this mode.
                            if (frmSettings.CalendarViewType == CalendarView.Properties)
                            {
                                ucCompany1.Visible = true;
                                weeklyCalendar1.Visible = false;
                                monthlyCalendar1.Visible = false;
                                dailyCalendar1.Visible = false;
                            }
                            else
                            {

                                #region  Select all rows in the range and the company. Get resource and user

                                // FilterType.Spell loads the company's booked spells, its
                                // repeatable spells and the events assigned to its users. Any
                                // other filter value runs the else branch, which loads only the
                                // company's events.
                                if (frmSettings.FilterCalendarView == FilterType.Spell)
                                {
                                    // Only the button for the other filter is enabled, so from the
                                    // spell view the user can switch to the event view. The event
                                    // branch does the reverse.
                                    showEvent.Enabled = true;
                                    showSpell.Enabled = false;
                                    mdi.tbStatus4.Text = lang.getLngString(1132, StartMDI.settings.Language);
                                    // This is the spell filter. It shows booked spells for
                                    // everyone in the company, then repeatable spells, then
                                    // events. All of them go into the same calendar list.
                                    tmpCommand =  @"SELECT 
                                    Spells.FromTime, Spells.ToTime, Spells.SpellId, Spells.ComId, 
                                    Spells.ResId, Spells.EmpId,Spells.PeriodId,Spells.TypeOfReqId, Spells.Comment, 
                                    Spells.Break1FromTime, Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime,
                                    Spells.Break1ToTime, Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime,
                                    ManPlanUser.FirstName,ManPlanUser.LastName, 
                                    ManPlanUser.ChemeColor, Resourses.ChemeColor AS ResColor, 
                                    Resourses.ResName, 
                                    Spells.CustId, Customers.CompanyName 
                                    FROM Spells LEFT OUTER JOIN 
                                    ManPlanUser ON ManPlanUser.CompanyId = Spells.ComId AND ManPlanUser.UserId = Spells.EmpId LEFT OUTER JOIN 
                                    Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN 
                                    Resourses ON Spells.ResId = Resourses.ResId " +
                                    " where ((fromtime >= @startFrom and fromtime <= @endTo) or " +
                                    " (ToTime >= @endFrom and FromTime <= @endTo)) and ComId = @id and (Spells.EmpId = 0 or ManPlanUser.UserId is not null)";


                                    // A spell is kept if it starts within the range, or if it ends
                                    // at or after midnight of the last day and starts by 23:59 of
                                    // that day. For example, in a week view a spell from 22:00 on
                                    // the evening before the first day to 06:00 on the first day
                                    // matches neither clause. The last condition keeps spells with
                                    // no person (EmpId 0) and drops spells whose EmpId has no
                                    // matching user in the same company.
                                    myCommand.CommandText = tmpCommand;
                                    // setFilterParameters removes the @id left from the period
                                    // query and adds @id, @startFrom, @endFrom and @endTo. The
                                    // query text uses all four.
                                    setFilterParameters(myCommand, activeNodeInfo.comId, startFilter, endFilter);

                                    // This empties the tables left by the period query. Otherwise
                                    // old rows would stay in the set next to the new ones.
                                    mySet.Clear();

                                    // The rows go into a table named Res. rcnt is its row count,
                                    // and it guards the loop below.
                                    rcnt = MyDataAdapter.Fill(mySet, "Res");
                                    mdi.tbStatusBar.Value = 0;
                                    // The progress bar maximum is the row count, so each row
                                    // advances the bar one step. It is set back to zero after the
                                    // loop.
                                    mdi.tbStatusBar.Maximum = rcnt;
                                    // Only the calendar for the current period view is cleared and
                                    // filled. The other two keep their contents but are hidden at
                                    // the end.
                                    switch (frmSettings.CalenderPeriodView)
                                    {
                                        case CalenderPeriod.Week:
                                            weeklyCalendar1.Spell.Clear();
                                            break;

                                        case CalenderPeriod.Month:
                                            monthlyCalendar1.Spell.Clear();
                                            break;
                                        case CalenderPeriod.Day:
                                            dailyCalendar1.Spell.Clear();
                                            break;

                                    }
                                    // When no rows come back the loop is skipped. The calendar
                                    // list has already been cleared, so the calendar ends up with
                                    // only the repeatable spells and events added further down.
                                    if (rcnt > 0)
                                    {
                                        foreach (DataRow tmpRow in mySet.Tables["Res"].Rows)
                                        {
                                            mdi.tbStatusBar.PerformStep();
                                            mdi.tbStatusBar.Invalidate();
                                            clSpell tmpSpell = new clSpell();
                                            tmpSpell.TmpId = i++;
                                            // Direct casts throw on DBNull, so these columns must
                                            // be non-null in every returned row. Any throw aborts
                                            // the whole method through the catch below.
                                            tmpSpell.FromTime = (DateTime)tmpRow["FromTime"];
                                            tmpSpell.ToTime = (DateTime)tmpRow["ToTime"];
                                            tmpSpell.ComId = (int)tmpRow["ComId"];
                                            tmpSpell.ResId = (int)tmpRow["ResId"];
                                            tmpSpell.EmpId = (int)tmpRow["EmpId"];
                                            tmpSpell.CustId = (int)tmpRow["CustId"];
                                            tmpSpell.PeriodId = (int)tmpRow["PeriodId"];
                                            tmpSpell.TypeOfReqId = (int)tmpRow["TypeOfReqId"];
                                            tmpSpell.Status = SpellStatus.Unchanged;
                                            tmpSpell.Comment = tmpRow["Comment"].ToString();
                                            // Customers is left-joined, so a spell without a
                                            // customer has a NULL CompanyName. ToString on DBNull
                                            // gives "", so Customer becomes empty. The break
                                            // columns below are copied as text in the same way, so
                                            // a NULL break time becomes "".
                                            tmpSpell.Customer = tmpRow["CompanyName"].ToString();
                                            tmpSpell.Break1FromTime = tmpRow["Break1FromTime"].ToString();
                                            tmpSpell.Break2FromTime = tmpRow["Break2FromTime"].ToString();
                                            tmpSpell.Break3FromTime = tmpRow["Break3FromTime"].ToString();
                                            tmpSpell.Break4FromTime = tmpRow["Break4FromTime"].ToString();
                                            tmpSpell.Break1ToTime = tmpRow["Break1ToTime"].ToString();
                                            tmpSpell.Break2ToTime = tmpRow["Break2ToTime"].ToString();
                                            tmpSpell.Break3ToTime = tmpRow["Break3ToTime"].ToString();
                                            tmpSpell.Break4ToTime = tmpRow["Break4ToTime"].ToString();
                                            tmpSpell.Created = (DateTime)tmpRow["Created"];
                                            tmpSpell.Updated = (DateTime)tmpRow["Updated"];
                                            // The type follows from which ids are set. When both
                                            // ResId and EmpId are 0, none of the branches match
                                            // and MpType keeps its default.
                                            if (tmpSpell.ResId > 0 && tmpSpell.EmpId > 0)
                                            {
                                                // For a spell with both a resource and a person, the
                                                // resource name is the spell title and the person is
                                                // kept as ResourseName.
                                                tmpSpell.MpType = ManPlanType.Bound;
                                                tmpSpell.ResourseName = tmpRow["FirstName"].ToString().Trim() + " " + tmpRow["LastName"].ToString().Trim();
                                                tmpSpell.SpellName = tmpRow["ResName"].ToString().Trim();
                                            }
                                            else if (tmpSpell.ResId > 0 && tmpSpell.EmpId == 0)
                                            {
                                                // With a resource and no person, the resource name
                                                // is the title, and ResourseName is not set in this
                                                // branch.
                                                tmpSpell.MpType = ManPlanType.Resource;
                                                tmpSpell.SpellName = tmpRow["ResName"].ToString().Trim();
                                            }
                                            else if (tmpSpell.ResId == 0 && tmpSpell.EmpId > 0)
                                            {
                                                tmpSpell.MpType = ManPlanType.ManPlanUser;
                                                // With a person and no resource, the title is the
                                                // trimmed first name, one space and the trimmed last
                                                // name.
                                                tmpSpell.SpellName = tmpRow["FirstName"].ToString().Trim() + " " + tmpRow["LastName"].ToString().Trim();
                                            }


                                            // For a spell with no person, the left join leaves
                                            // ManPlanUser's columns NULL. ToString then gives ""
                                            // and the resource colour fallback below applies.
                                            string cheme = tmpRow["ChemeColor"].ToString();

                                            // A user without a colour of their own falls back to
                                            // the resColor column.
                                            if (cheme == "")
                                            {
                                                // The query selects this column under the alias
                                                // ResColor. DataRow lookup by column name falls back
                                                // to a case-insensitive match, so "resColor" finds
                                                // it.
                                                cheme = tmpRow["resColor"].ToString();
                                            }

                                            string[] tmpStr = cheme.Split(',');

                                            // The stored text is split as alpha, red, green, blue
                                            // in the order FromArgb takes them. For example,
                                            // "255,255,255,0" gives an opaque yellow. Fewer than
                                            // four parts, or a non-number, throws and ends up in
                                            // the catch.
                                            tmpSpell.BgColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(tmpStr[0]), System.Convert.ToInt32(tmpStr[1]), System.Convert.ToInt32(tmpStr[2]), System.Convert.ToInt32(tmpStr[3]));
                                            // Id keeps the database SpellId, while TmpId holds the
                                            // sequence number for this call that was set at the
                                            // start of the loop.
                                            tmpSpell.Id = (int)tmpRow["SpellId"];

                                            // The spell is added only to the calendar that matches
                                            // the period view. The other two calendars get nothing
                                            // in this call.
                                            switch (frmSettings.CalenderPeriodView)
                                            {
                                                case CalenderPeriod.Week:
                                                    weeklyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                                case CalenderPeriod.Month:
                                                    monthlyCalendar1.Spell.Add(tmpSpell);
                                                    break;
                                                case CalenderPeriod.Day:
                                                    dailyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                            }
                                        }
                                    }
                                    // The bar goes back to 0 whether or not any rows were read.
                                    mdi.tbStatusBar.Value = 0;
                                    #endregion

                                    #region Get repeatable spells for the company

                                    clRepSpell tmpRepSpell = new clRepSpell();

                                    // Repeatable spells are only expanded when a rule exists for
                                    // the company. They are generated for the same date range as
                                    // the booked spells.
                                    if (tmpRepSpell.isRuleForCompany(activeNodeInfo.comId)) // if there is a rule for this employee
                                    {
                                        tmpRepSpell.getRepeatableSpellsForCompany(activeNodeInfo.comId, startFilter, endFilter);

                                        // Spells is enumerated as object and each element is cast
                                        // to clSpell, so every element must be a clSpell. An
                                        // element of another type throws, and the method ends in
                                        // the catch.
                                        foreach (object o in tmpRepSpell.Spells)
                                        {
                                            clSpell tmpSpell = (clSpell)o;
                                            // A repeatable spell gets a TmpId from the same
                                            // counter, so it follows the booked spells without
                                            // overlapping their numbers.
                                            tmpSpell.TmpId = i++;
                                            switch (frmSettings.CalenderPeriodView)
                                            {
                                                case CalenderPeriod.Week:
                                                    weeklyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                                case CalenderPeriod.Month:
                                                    monthlyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                                case CalenderPeriod.Day:
                                                    dailyCalendar1.Spell.Add(tmpSpell);
                                                    break;
                                            }
                                        }
                                    }

                                    #endregion

                                    #region Get Event and Req connected to the selected company
                                    // Events are joined through UserToRequirement, so one event
                                    // produces one row per assigned user and requirement. The time
                                    // shown comes from the requirement, not the event.
                                    myCommand.CommandText =
@"SELECT  Requirement.FromTime, Requirement.ToTime, Event.CompanyId, UserToRequirement.UserId, 
UserToRequirement.EventId, Customers.CompanyName, Event.CustomerId AS CustId, Event.Description, 
Event.Created, Event.Updated, ManPlanUser.FirstName, ManPlanUser.LastName, 
ManPlanUser.ChemeColor 
FROM Customers RIGHT OUTER JOIN 
Event INNER JOIN 
ManPlanUser AS ManPlanUser INNER JOIN 
UserToRequirement ON ManPlanUser.UserId = UserToRequirement.UserId INNER JOIN 
Requirement ON UserToRequirement.ReqId = Requirement.ReqId ON 
Event.EventId = Requirement.EventId ON 
Customers.CustId = Event.CustomerId " +
" where ((Requirement.fromtime >= @startFrom and Requirement.fromtime <= @endTo) or " +
" (Requirement.ToTime >= @endFrom and Requirement.FromTime <= @endTo)) and Event.CompanyId = @id";
                                    // The event query uses the same four parameter names, so the
                                    // same helper fills them with the company id and the same date
                                    // range.
                                    setFilterParameters(myCommand, activeNodeInfo.comId, startFilter, endFilter);

                                    // The set is not cleared here. The rows go into a new table,
                                    // "EventSpells", so the "Res" table from above is left as it
                                    // is.
                                    rcnt = MyDataAdapter.Fill(mySet, "EventSpells");
                                    // Event rows do not move the progress bar. Only the booked
                                    // spell query above does.
                                    if (rcnt > 0)
                                    {
                                        foreach (DataRow tmpRow in mySet.Tables["EventSpells"].Rows)
                                        {
                                            clSpell tmpSpell = new clSpell();
                                            tmpSpell.TmpId = i++;
                                            // The start and end times are the requirement's times.
                                            // One event with several requirements or assigned
                                            // users therefore appears once for each requirement
                                            // and user pair.
                                            tmpSpell.FromTime = (DateTime)tmpRow["FromTime"];
                                            tmpSpell.ToTime = (DateTime)tmpRow["ToTime"];
                                            tmpSpell.ComId = (int)tmpRow["CompanyId"];
                                            // For event rows, ResId holds the EventId and Id is
                                            // the EventId too. Code that reads these spells has to
                                            // tell them apart by SpellType.Event.
                                            tmpSpell.ResId = (int)tmpRow["EventId"];
                                            tmpSpell.EmpId = (int)tmpRow["UserId"];
                                            tmpSpell.CustId = (int)tmpRow["CustId"];
                                            tmpSpell.Status = SpellStatus.Unchanged;
                                            tmpSpell.Comment = tmpRow["Description"].ToString();
                                            tmpSpell.Customer = tmpRow["CompanyName"].ToString();
                                            tmpSpell.Created = (DateTime)tmpRow["Created"];
                                            tmpSpell.Updated = (DateTime)tmpRow["Updated"];
                                            // SpellType.Event marks these entries as events. The
                                            // booked spell loaders in this method do not set
                                            // SpellType, so those entries keep whatever clSpell
                                            // starts with.
                                            tmpSpell.SpellType = SpellType.Event;
                                            // Each event row belongs to one assigned user, so it
                                            // is typed as a person entry and given that user's
                                            // name as its title.
                                            tmpSpell.MpType = ManPlanType.ManPlanUser;
                                            tmpSpell.SpellName = tmpRow["FirstName"].ToString().Trim() + " " + tmpRow["LastName"].ToString().Trim();

                                            string cheme = tmpRow["ChemeColor"].ToString();
                                            // Unlike booked spells, there is no fallback colour
                                            // here. Each assigned user therefore needs a
                                            // ChemeColor that splits into four comma-separated
                                            // numbers for the FromArgb call below.
                                            string[] tmpStr = cheme.Split(',');

                                            // get the color for the employee
                                            tmpSpell.BgColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(tmpStr[0]), System.Convert.ToInt32(tmpStr[1]), System.Convert.ToInt32(tmpStr[2]), System.Convert.ToInt32(tmpStr[3]));

                                            tmpSpell.Id = (int)tmpRow["EventId"];

                                            switch (frmSettings.CalenderPeriodView)
                                            {
                                                case CalenderPeriod.Week:

                                                    weeklyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                                case CalenderPeriod.Month:

                                                    monthlyCalendar1.Spell.Add(tmpSpell);
                                                    break;
                                                case CalenderPeriod.Day:

                                                    dailyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                            }
                                        }
                                    }

                                }
                                else
                                // To show event for al emp in the organisation
                                {
                                    // The mirror of the spell branch: showSpell is enabled so the
                                    // user can switch back, and the status text takes the
                                    // event-filter string from the language table.
                                    showEvent.Enabled = false;
                                    showSpell.Enabled = true;
                                    mdi.tbStatus4.Text = lang.getLngString(1309, StartMDI.settings.Language);

                                    // The object is created and discarded straight away. Only its
                                    // constructor runs.
                                    new clEvent();

                                    // The event filter reads the Event table directly, one row per
                                    // event, with the event's own name, times and EventColor.
                                    // Customers is left-joined, so an event without a customer is
                                    // kept, with an empty CompanyName. The date test uses the
                                    // event's own FromTime and ToTime, with the same two clauses
                                    // as the spell queries.
                                    myCommand.CommandText =
    @"SELECT Event.EventId, Event.CompanyId,Event.EventColor, Event.Name, Event.FromTime, Event.ToTime, Event.Project, 
Event.CustomerId, Event.Description, Event.Created, 
Event.Updated, Customers.CompanyName 
FROM Event LEFT OUTER JOIN 
Customers ON Event.CustomerId = Customers.CustId " +
    " where ((fromtime >= @startFrom and fromtime <= @endTo) or " +
    " (ToTime >= @endFrom and FromTime <= @endTo)) and Event.CompanyId = @id";
                                    setFilterParameters(myCommand, activeNodeInfo.comId, startFilter, endFilter);
                                    // Clear empties the Periods rows from earlier in this call
                                    // before the Event table is filled.
                                    mySet.Clear();
                                    rcnt = MyDataAdapter.Fill(mySet, "Event");
                                    // The calendar is cleared after the query and then filled only
                                    // from the Event rows. No booked or repeatable spells are
                                    // added in this branch.
                                    switch (frmSettings.CalenderPeriodView)
                                    {
                                        case CalenderPeriod.Week:
                                            weeklyCalendar1.Spell.Clear();
                                            break;

                                        case CalenderPeriod.Month:
                                            monthlyCalendar1.Spell.Clear();
                                            break;
                                        case CalenderPeriod.Day:
                                            dailyCalendar1.Spell.Clear();
                                            break;

                                    }
                                    if (rcnt > 0)
                                    {
                                        foreach (DataRow tmpRow in mySet.Tables["Event"].Rows)
                                        {
                                            clSpell tmpSpell = new clSpell();
                                            tmpSpell.TmpId = i++;
                                            tmpSpell.FromTime = (DateTime)tmpRow["FromTime"];
                                            tmpSpell.ToTime = (DateTime)tmpRow["ToTime"];
                                            tmpSpell.ComId = (int)tmpRow["CompanyId"];
                                            tmpSpell.CustId = (int)tmpRow["CustomerId"];
                                            tmpSpell.Status = SpellStatus.Unchanged;
                                            tmpSpell.Comment = tmpRow["Description"].ToString();
                                            tmpSpell.Customer = tmpRow["CompanyName"].ToString();
                                            tmpSpell.Created = (DateTime)tmpRow["Created"];
                                            tmpSpell.Updated = (DateTime)tmpRow["Updated"];
                                            tmpSpell.SpellType = SpellType.Event;
                                            // The event's Name becomes the title without trimming,
                                            // and every entry in this branch gets MpType Company
                                            // rather than a person or resource type.
                                            tmpSpell.SpellName = tmpRow["Name"].ToString();
                                            tmpSpell.MpType = ManPlanType.Company;
                                            string cheme = tmpRow["EventColor"].ToString();
                                            // An event without a stored colour gets a fixed
                                            // default. Alpha 255, red 255, green 255 and blue 0
                                            // give an opaque yellow.
                                            if (cheme == "") cheme = "255,255,255,0";

                                            string[] tmpStr = cheme.Split(',');

                                            // get the color for the event
                                            tmpSpell.BgColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(tmpStr[0]), System.Convert.ToInt32(tmpStr[1]), System.Convert.ToInt32(tmpStr[2]), System.Convert.ToInt32(tmpStr[3]));

                                            tmpSpell.Id = (int)tmpRow["EventId"];

                                            switch (frmSettings.CalenderPeriodView)
                                            {
                                                case CalenderPeriod.Week:

                                                    weeklyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                                case CalenderPeriod.Month:

                                                    monthlyCalendar1.Spell.Add(tmpSpell);
                                                    break;
                                                case CalenderPeriod.Day:

                                                    dailyCalendar1.Spell.Add(tmpSpell);
                                                    break;

                                            }
                                        }
                                    }
                                }
                                #endregion

                                #region Fill all CalenderMonthViews with spells and allospellstring
                                // ObjId is set to 0 right before fillCal, after the spell list has
                                // been built. IdType keeps the node type set earlier.
                                switch (frmSettings.CalenderPeriodView)
                                {
                                    case CalenderPeriod.Week:
                                        weeklyCalendar1.ObjId = 0;
                                        // fillCal is called once, after the booked spells,
                                        // repeatable spells and events have all been added to the
                                        // Spell list, so every entry from this call is in place
                                        // when it runs.
                                        weeklyCalendar1.fillCal();
                                        break;

                                    case CalenderPeriod.Month:
                                        monthlyCalendar1.ObjId = 0;
                                        monthlyCalendar1.fillCal();
                                        break;
                                    case CalenderPeriod.Day:
                                        dailyCalendar1.ObjId = 0;
                                        dailyCalendar1.fillCal();
                                        break;

                                }
                                #endregion
                            }
                            break;
                        #endregion

                        #region Time for a employee
                        // For an employee, new spells and repeatable spells are allowed but events
                        // are not.
                        case ManPlanType.ManPlanUser:
                            #region Enabled Context menu
                            contextMenuNodes.Items[0].Enabled = true;
                            contextMenuNodes.Items[1].Enabled = true;
                            contextMenuNodes.Items[2].Enabled = false;
                            contextMenuNodes.Items[3].Enabled = false;
                            contextMenuNodes.Items[4].Enabled = false;
                            contextMenuNodes.Items[5].Enabled = true;
                            contextMenuNodes.Items[6].Enabled = false;
                            contextMenuNodes.Items[7].Enabled = true;
                            contextMenuNodes.Items[8].Enabled = true;
                            contextMenuNodes.Items[9].Enabled = true;
                            contextMenuNodes.Items[10].Enabled = false;
                            contextMenuNodes.Items[11].Enabled = true;
                            contextMenuNodes.Items[12].Enabled = true;
                            contextMenuNodes.Items[13].Enabled = true;
                            contextMenuNodes.Items[14].Enabled = true;
                            contextMenuNodes.Items[15].Enabled = false;
                            contextMenuNodes.Items[16].Enabled = false;

                            newSpell.Enabled = true;
                            newRepeatableSpell.Enabled = true;
                            newEvent.Enabled = false;
                            #endregion

                            #region Add data to properties
                            // The employee's company is loaded into ucCompany1 so that its
                            // ManPlanCustomerNo can be tested next. The employee's own details are
                            // loaded further down.
                            ucCompany1.getCompany(activeNodeInfo.comId);
                            // An employee of a company with a ManPlanCustomerNo also gets items 9
                            // and 10.
                            if (ucCompany1.ManPlanCustomerNo != "")
                            {
                                contextMenuNodes.Items[9].Enabled = true;
                                contextMenuNodes.Items[10].Enabled = true;
                            }



                            if (frmSettings.CalendarViewType != CalendarView.Properties)
                            {
                                clSpells tmpSpells = new clSpells();
                                // For an employee, the grid lists what getSpellsForUser returns
                                // for the user id, in the same seven-column format as the company
                                // grid.
                                ArrayList aSpells = tmpSpells.getSpellsForUser(activeNodeInfo.userId, startFilter, endFilter);


                                foreach (clSpell tmpSpell in aSpells)
                                {
                                    tmpSpell.SpellName.Trim();

                                    DataRow tmpRow = dtProperties.NewRow();
                                    tmpRow[0] = tmpSpell.FromTime.ToString("yy-MM-dd");
                                    tmpRow[1] = tmpSpell.FromTime.ToString("HH:mm");
                                    tmpRow[2] = tmpSpell.ToTime.ToString("HH:mm");
                                    tmpRow[3] = tmpSpell.SpellName.ToString();
                                    TimeSpan duration = tmpSpell.ToTime - tmpSpell.FromTime;
                                    // The duration is written as hours with two decimals. For
                                    // example, 07:00 to 14:30 becomes "7.50".
                                    tmpRow[4] = string.Format("{0:f2}", duration.TotalHours);
                                    tmpRow[5] = tmpSpell.Customer.ToString();
                                    tmpRow[6] = tmpSpell.ResourseName.ToString();
                                    // A row made by NewRow is not part of the table until
                                    // Rows.Add is called.
                                    dtProperties.Rows.Add(tmpRow);

                                }

                                // The grid is sorted on the yy-MM-dd date text, which gives date
                                // order for the same reason as in the company case.
                                DataGridViewColumn tmpCol = dgShowSpells.Columns[0];
                                dgShowSpells.Sort(tmpCol, ListSortDirection.Ascending);
                            }

                            // The employee control has to be loaded before the weekly hours, the
                            // colour row and the repeatable-spell call, because all of them read
                            // its WorkingHoursInAWeek, color or FirstName.
                            ucEmployee1.getEmployee(activeNodeInfo.comId, activeNodeInfo.userId);
                            // The weekly hour figure is stored on the form, for use outside this
                            // method.
                            manPlanUserWorkingHourAWeek = ucEmployee1.WorkingHoursInAWeek;

                            // The spell meter is made visible only for an employee and only in
                            // calendar mode. The other cases do not touch it in this method.
                            if (frmSettings.CalendarViewType == CalendarView.Calendar)
                            {
                                spellMeter1.Visible = true;
                            }

                            ListViewItem itmColor = new ListViewItem();
                            itmColor.Text = "";
                            // The first property row has no text. It only shows the employee
                            // colour as the background of its first cell.
                            itmColor.SubItems[0].BackColor = ucEmployee1.color;
                            PropertyListView.Items.Add(itmColor);

                            ListViewItem itmEmployeeId = new ListViewItem();
                            itmEmployeeId.Text = lang.getLngString(1372, StartMDI.settings.Language);
                            // Concatenating with "" turns EmployeeId into text, whatever its type.
                            itmEmployeeId.SubItems.Add("" + ucEmployee1.EmployeeId);
                            PropertyListView.Items.Add(itmEmployeeId);

                            ListViewItem itmFirstName = new ListViewItem();
                            itmFirstName.Text = lang.getLngString(1145, StartMDI.settings.Language);
                            itmFirstName.SubItems.Add(ucEmployee1.FirstName);
                            PropertyListView.Items.Add(itmFirstName);

                            ListViewItem itmLastName = new ListViewItem();
                            itmLastName.Text = lang.getLngString(1146, StartMDI.settings.Language);
                            itmLastName.SubItems.Add(ucEmployee1.LastName);
                            PropertyListView.Items.Add(itmLastName);


                            ListViewItem itmEmpStreet = new ListViewItem();
                            itmEmpStreet.Text = lang.getLngString(1071, StartMDI.settings.Language);
                            itmEmpStreet.SubItems.Add(ucEmployee1.Street);
                            PropertyListView.Items.Add(itmEmpStreet);

                            ListViewItem itmEmpPostalCode = new ListViewItem();
                            itmEmpPostalCode.Text = lang.getLngString(1072, StartMDI.settings.Language);
                            itmEmpPostalCode.SubItems.Add(ucEmployee1.PostalCode);
                            PropertyListView.Items.Add(itmEmpPostalCode);

                            ListViewItem itmEmpPostalName = new ListViewItem();
                            itmEmpPostalName.Text = lang.getLngString(1073, StartMDI.settings.Language);
                            itmEmpPostalName.SubItems.Add(ucEmployee1.PostalStreet);
                            PropertyListView.Items.Add(itmEmpPostalName);

                            ListViewItem itmTelnr = new ListViewItem();
                            itmTelnr.Text = lang.getLngString(1075, StartMDI.settings.Language);
                            itmTelnr.SubItems.Add(ucEmployee1.TelNo);
                            PropertyListView.Items.Add(itmTelnr);

                            ListViewItem itmMobilenr = new ListViewItem();
                            itmMobilenr.Text = lang.getLngString(1076, StartMDI.settings.Language);
                            itmMobilenr.SubItems.Add(ucEmployee1.MobilNo);
                            PropertyListView.Items.Add(itmMobilenr);

                            ListViewItem itmEmail = new ListViewItem();
                            itmEmail.Text = lang.getLngString(1024, StartMDI.settings.Language);
                            itmEmail.SubItems.Add(ucEmployee1.Email);
                            PropertyListView.Items.Add(itmEmail);

                            ListViewItem itmPersonalid = new ListViewItem();
                            itmPersonalid.Text = lang.getLngString(1147, StartMDI.settings.Language);
                            itmPersonalid.SubItems.Add(ucEmployee1.PersonalId);
                            PropertyListView.Items.Add(itmPersonalid);

                            #endregion

                            #region Set the fill cal


                            // For an employee, the calendar object is the user id rather than the
                            // company id.
                            switch (frmSettings.CalenderPeriodView)
                            {

                                case CalenderPeriod.Week:
                                    weeklyCalendar1.ObjId = activeNodeInfo.userId;
                                    weeklyCalendar1.IdType = ManPlanType.ManPlanUser;
                                    break;

                                case CalenderPeriod.Month:
                                    monthlyCalendar1.ObjId = activeNodeInfo.userId;
                                    monthlyCalendar1.IdType = ManPlanType.ManPlanUser;
                                    break;
                                case CalenderPeriod.Day:
                                    dailyCalendar1.ObjId = activeNodeInfo.userId;
                                    dailyCalendar1.IdType = ManPlanType.ManPlanUser;
                                    break;

                            }
                            #endregion

                            // In Properties mode the employee details control is shown, the
                            // calendars are hidden and no calendar list is changed.
                            if (frmSettings.CalendarViewType == CalendarView.Properties)
                            {
                                ucEmployee1.Visible = true;
                                weeklyCalendar1.Visible = false;
                                monthlyCalendar1.Visible = false;
                                dailyCalendar1.Visible = false;
                            }
                            else
                            {
                                #region Select all rows in the range for the employee
                                // The same join as for a company is used, but filtered on EmpId.
                                // Only that person's booked spells in the range are returned.
                                tmpCommand = @"SELECT Spells.FromTime, Spells.ToTime, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId,Spells.PeriodId,Spells.TypeOfReqId, Spells.Comment, 
Spells.Break1FromTime, Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime,
Spells.Break1ToTime, Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime,
ManPlanUser.FirstName,ManPlanUser.LastName, 
ManPlanUser.ChemeColor, Resourses.ChemeColor AS ResColor, 
Resourses.ResName, 
Spells.CustId, Customers.CompanyName 
FROM ManPlanUser LEFT OUTER JOIN 
Spells ON ManPlanUser.CompanyId = Spells.ComId AND ManPlanUser.UserId = Spells.EmpId LEFT OUTER JOIN 
Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN 
Resourses ON Spells.ResId = Resourses.ResId " +
" where ((fromtime >= @startFrom and fromtime <= @endTo) or " +
" (ToTime >= @endFrom and FromTime <= @endTo)) and EmpId = @id";

                                // The WHERE clause tests Spells columns. A user with no matching
                                // spell gets NULL times from the left join, the comparisons fail,
                                // and that user drops out, so every returned row has a spell.
                                myCommand.CommandText = tmpCommand;
                                setFilterParameters(myCommand, activeNodeInfo.userId, startFilter, endFilter);

                                // Clear removes the Periods rows and any other rows left in the
                                // set, and the set keeps its tables.
                                mySet.Clear();
                                rcnt = MyDataAdapter.Fill(mySet, "Res");
                                switch (frmSettings.CalenderPeriodView)
                                {
                                    case CalenderPeriod.Week:
                                        weeklyCalendar1.Spell.Clear();
                                        break;

                                    case CalenderPeriod.Month:
                                        monthlyCalendar1.Spell.Clear();
                                        break;
                                    case CalenderPeriod.Day:
                                        dailyCalendar1.Spell.Clear();
                                        break;

                                }
                                // With no rows the loop is skipped, and the calendar keeps only
                                // what the repeatable-spell and event steps below add.
                                if (rcnt > 0)
                                {
                                    foreach (DataRow tmpRow in mySet.Tables["Res"].Rows)
                                    {
                                        clSpell tmpSpell = new clSpell();								// fill in the connected data from the database into the clSpell class
                                        tmpSpell.TmpId = i++;								// an id that increase by time (used in the loop in the Calendar
                                        // Every spell from this query is titled with the
                                        // employee's name, whether or not it also has a resource.
                                        tmpSpell.SpellName = tmpRow["FirstName"].ToString().Trim() + " " + tmpRow["LastName"].ToString().Trim();
                                        tmpSpell.FromTime = (DateTime)tmpRow["FromTime"];
                                        tmpSpell.ToTime = (DateTime)tmpRow["ToTime"];
                                        tmpSpell.Status = SpellStatus.Unchanged;
                                        tmpSpell.ComId = (int)tmpRow["ComId"];
                                        tmpSpell.ResId = (int)tmpRow["ResId"];
                                        tmpSpell.EmpId = (int)tmpRow["EmpId"];
                                        tmpSpell.PeriodId = (int)tmpRow["PeriodId"];
                                        tmpSpell.TypeOfReqId = (int)tmpRow["TypeOfReqId"];
                                        tmpSpell.CustId = (int)tmpRow["CustId"];
                                        tmpSpell.Created = (DateTime)tmpRow["Created"];
                                        tmpSpell.Updated = (DateTime)tmpRow["Updated"];
                                        // The type rules are the same as in the company loader,
                                        // but here the title does not depend on them.
                                        if (tmpSpell.ResId > 0 && tmpSpell.EmpId > 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.Bound;
                                        }
                                        else if (tmpSpell.ResId > 0 && tmpSpell.EmpId == 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.Resource;
                                        }
                                        else if (tmpSpell.ResId == 0 && tmpSpell.EmpId > 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.ManPlanUser;
                                        }
                                        tmpSpell.Comment = tmpRow["Comment"].ToString();
                                        tmpSpell.Customer = tmpRow["CompanyName"].ToString();
                                        tmpSpell.Break1FromTime = tmpRow["Break1FromTime"].ToString();
                                        tmpSpell.Break2FromTime = tmpRow["Break2FromTime"].ToString();
                                        tmpSpell.Break3FromTime = tmpRow["Break3FromTime"].ToString();
                                        tmpSpell.Break4FromTime = tmpRow["Break4FromTime"].ToString();
                                        tmpSpell.Break1ToTime = tmpRow["Break1ToTime"].ToString();
                                        tmpSpell.Break2ToTime = tmpRow["Break2ToTime"].ToString();
                                        tmpSpell.Break3ToTime = tmpRow["Break3ToTime"].ToString();
                                        tmpSpell.Break4ToTime = tmpRow["Break4ToTime"].ToString();
                                        // A DataRow column holding SQL NULL returns DBNull, not
                                        // null. This check is true for every existing column, and
                                        // ToString on DBNull gives "".
                                        if (tmpRow["ResName"] != null)
                                        {
                                            tmpSpell.ResourseName = tmpRow["ResName"].ToString();
                                        }
                                        else
                                        {
                                            tmpSpell.ResourseName = "";
                                        }
                                        // The user's colour is used first. The resource colour
                                        // under the ResColor alias is used only when the user's
                                        // ChemeColor is empty.
                                        string cheme = tmpRow["ChemeColor"].ToString();

                                        if (cheme == "")
                                        {
                                            cheme = tmpRow["resColor"].ToString();
                                        }

                                        string[] tmpStr = cheme.Split(',');						// from the value that is stored as text as 255,255,255,255 to the background color, Chemecolors
                                        tmpSpell.BgColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(tmpStr[0]), System.Convert.ToInt32(tmpStr[1]), System.Convert.ToInt32(tmpStr[2]), System.Convert.ToInt32(tmpStr[3]));

                                        tmpSpell.Id = (int)tmpRow["SpellId"];					// the is is later used to find the spell ned to be consoled or updated

                                        switch (frmSettings.CalenderPeriodView)
                                        {
                                            case CalenderPeriod.Week:

                                                weeklyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Month:

                                                monthlyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Day:

                                                dailyCalendar1.Spell.Add(tmpSpell);
                                                break;


                                        }
                                    }
                                }
                                #endregion

                                #region Get repeatable spells for the employee
                                clRepSpell tmpRepSpell = new clRepSpell();

                                if (tmpRepSpell.isRuleForUser(activeNodeInfo.userId)) // if there is a rule for this employee
                                {
                                    // The employee's colour and first name are passed in, so
                                    // generated spells look like the employee's own spells.
                                    tmpRepSpell.getRepeatableSpellsForEmp(activeNodeInfo.userId, activeNodeInfo.comId, startFilter, endFilter, ucEmployee1.color, ucEmployee1.FirstName);


                                    // Each generated spell takes the next counter value,
                                    // continuing after the numbers given to the booked spells.
                                    foreach (object o in tmpRepSpell.Spells)
                                    {
                                        clSpell tmpSpell = (clSpell)o;
                                        tmpSpell.TmpId = i++;

                                        switch (frmSettings.CalenderPeriodView)
                                        {
                                            case CalenderPeriod.Week:

                                                weeklyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Month:

                                                monthlyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Day:

                                                dailyCalendar1.Spell.Add(tmpSpell);
                                                break;
                                        }
                                    }
                                }
                                #endregion
                                #region Get Event and Req connected to the selected user
                                // This is the same event join as for the company, but filtered on
                                // the assigned user, so only requirements linked to this employee
                                // appear.
                                myCommand.CommandText =
@"SELECT  Requirement.FromTime, Requirement.ToTime, Event.CompanyId, UserToRequirement.UserId, 
UserToRequirement.EventId, Customers.CompanyName, Event.CustomerId AS CustId, Event.Description, 
Event.Created, Event.Updated, ManPlanUser.FirstName, ManPlanUser.LastName, 
ManPlanUser.ChemeColor 
FROM Customers RIGHT OUTER JOIN 
Event INNER JOIN 
ManPlanUser AS ManPlanUser INNER JOIN 
UserToRequirement ON ManPlanUser.UserId = UserToRequirement.UserId INNER JOIN 
Requirement ON UserToRequirement.ReqId = Requirement.ReqId ON 
Event.EventId = Requirement.EventId ON 
Customers.CustId = Event.CustomerId " +
" where ((Requirement.fromtime >= @startFrom and Requirement.fromtime <= @endTo) or " +
" (Requirement.ToTime >= @endFrom and Requirement.FromTime <= @endTo)) and UserToRequirement.UserId = @id";
                                // The id parameter is the user id, which the query matches against
                                // UserToRequirement.UserId.
                                setFilterParameters(myCommand, activeNodeInfo.userId, startFilter, endFilter);

                                // The set was not cleared before this Fill, but no earlier step in
                                // this call uses the EventSpells table, so it holds only these
                                // rows.
                                rcnt = MyDataAdapter.Fill(mySet, "EventSpells");
                                if (rcnt > 0)
                                {
                                    foreach (DataRow tmpRow in mySet.Tables["EventSpells"].Rows)
                                    {
                                        clSpell tmpSpell = new clSpell();
                                        tmpSpell.TmpId = i++;
                                        tmpSpell.FromTime = (DateTime)tmpRow["FromTime"];
                                        tmpSpell.ToTime = (DateTime)tmpRow["ToTime"];
                                        tmpSpell.ComId = (int)tmpRow["CompanyId"];
                                        tmpSpell.ResId = (int)tmpRow["EventId"];
                                        tmpSpell.EmpId = (int)tmpRow["UserId"];
                                        tmpSpell.CustId = (int)tmpRow["CustId"];
                                        tmpSpell.Status = SpellStatus.Unchanged;
                                        tmpSpell.Comment = tmpRow["Description"].ToString();
                                        tmpSpell.Customer = tmpRow["CompanyName"].ToString();
                                        tmpSpell.Created = (DateTime)tmpRow["Created"];
                                        tmpSpell.Updated = (DateTime)tmpRow["Updated"];
                                        tmpSpell.SpellType = SpellType.Event;
                                        tmpSpell.MpType = ManPlanType.ManPlanUser;
                                        tmpSpell.SpellName = tmpRow["FirstName"].ToString().Trim() + " " + tmpRow["LastName"].ToString().Trim();

                                        string cheme = tmpRow["ChemeColor"].ToString();
                                        string[] tmpStr = cheme.Split(',');

                                        // get the color for the employee
                                        tmpSpell.BgColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(tmpStr[0]), System.Convert.ToInt32(tmpStr[1]), System.Convert.ToInt32(tmpStr[2]), System.Convert.ToInt32(tmpStr[3]));

                                        tmpSpell.Id = (int)tmpRow["EventId"];

                                        // These are three separate ifs rather than a switch. They
                                        // have the same effect here because only one view value
                                        // can match.
                                        if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
                                        {
                                            weeklyCalendar1.Spell.Add(tmpSpell);
                                        }
                                        if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
                                        {
                                            monthlyCalendar1.Spell.Add(tmpSpell);
                                        }
                                        if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
                                        {
                                            dailyCalendar1.Spell.Add(tmpSpell);
                                        }

                                    }
                                }
                                #endregion

                                #region Fill all CalenderDayViews with spells and allospellstring

                                switch (frmSettings.CalenderPeriodView)
                                {
                                    case CalenderPeriod.Week:
                                        weeklyCalendar1.ObjId = 0;
                                        weeklyCalendar1.fillCal();
                                        break;

                                    case CalenderPeriod.Month:
                                        monthlyCalendar1.ObjId = 0;
                                        monthlyCalendar1.fillCal();
                                        break;
                                    case CalenderPeriod.Day:
                                        dailyCalendar1.ObjId = 0;
                                        dailyCalendar1.fillCal();
                                        break;

                                }
                                #endregion
                            }
                            break;
                        #endregion

                        #region Time for a resource
                        // For a resource, spells are matched on Spells.ResId. Resourses.ChemeColor
                        // is selected as ResColor, so a spell with a person uses that person's
                        // colour and otherwise the resource colour.
                        case ManPlanType.Resource:

                            #region Enabled menu
                            contextMenuNodes.Items[0].Enabled = true;
                            contextMenuNodes.Items[1].Enabled = true;
                            contextMenuNodes.Items[2].Enabled = false;
                            contextMenuNodes.Items[3].Enabled = false;
                            contextMenuNodes.Items[4].Enabled = false;
                            contextMenuNodes.Items[5].Enabled = true;
                            contextMenuNodes.Items[6].Enabled = false;
                            contextMenuNodes.Items[7].Enabled = true;
                            contextMenuNodes.Items[8].Enabled = true;
                            contextMenuNodes.Items[9].Enabled = false;
                            contextMenuNodes.Items[10].Enabled = false;
                            contextMenuNodes.Items[11].Enabled = true;
                            contextMenuNodes.Items[12].Enabled = true;
                            contextMenuNodes.Items[13].Enabled = true;
                            contextMenuNodes.Items[14].Enabled = true;
                            contextMenuNodes.Items[15].Enabled = false;
                            contextMenuNodes.Items[16].Enabled = false;

                            newSpell.Enabled = true;
                            newRepeatableSpell.Enabled = true;
                            newEvent.Enabled = false;
                            #endregion

                            // The resource is loaded by company id and resource id. Its colour and
                            // name are read by the colour row below and by the repeatable-spell
                            // call.
                            ucResourses1.getResourse(activeNodeInfo.comId, activeNodeInfo.resId);

                            #region Add resource to properties
                            // As for an employee, the first property row has no text and shows
                            // only the resource colour in its first cell.
                            ListViewItem itmResColor = new ListViewItem();
                            itmResColor.Text = "";
                            itmResColor.SubItems[0].BackColor = ucResourses1.color;
                            PropertyListView.Items.Add(itmResColor);

                            ListViewItem itmResN = new ListViewItem();
                            // The resource name and description rows take their labels from the
                            // language table.
                            itmResN.Text = lang.getLngString(1151, StartMDI.settings.Language);
                            itmResN.SubItems.Add(ucResourses1.ResName);
                            PropertyListView.Items.Add(itmResN);

                            ListViewItem itmResD = new ListViewItem();
                            itmResD.Text = lang.getLngString(1150, StartMDI.settings.Language);
                            itmResD.SubItems.Add(ucResourses1.ResDesc);
                            PropertyListView.Items.Add(itmResD);

                            #endregion

                            #region Set the fill cal

                            // For a resource, the calendar object is the resource id.
                            switch (frmSettings.CalenderPeriodView)
                            {
                                case CalenderPeriod.Week:
                                    weeklyCalendar1.ObjId = activeNodeInfo.resId;
                                    weeklyCalendar1.IdType = ManPlanType.Resource;
                                    break;

                                case CalenderPeriod.Month:
                                    monthlyCalendar1.ObjId = activeNodeInfo.resId;
                                    monthlyCalendar1.IdType = ManPlanType.Resource;
                                    break;
                                case CalenderPeriod.Day:
                                    dailyCalendar1.ObjId = activeNodeInfo.resId;
                                    dailyCalendar1.IdType = ManPlanType.Resource;
                                    break;

                            }
                            #endregion	                

                            if (frmSettings.CalendarViewType != CalendarView.Properties)
                            {
                                clSpells tmpSpells = new clSpells();
                                // The grid lists what getSpellsForResourse returns for the
                                // resource id, in the same seven-column format.
                                ArrayList aSpells = tmpSpells.getSpellsForResourse(activeNodeInfo.resId, startFilter, endFilter);


                                foreach (clSpell tmpSpell in aSpells)
                                {
                                    tmpSpell.SpellName.Trim();

                                    DataRow tmpRow = dtProperties.NewRow();
                                    tmpRow[0] = tmpSpell.FromTime.ToString("yy-MM-dd");
                                    tmpRow[1] = tmpSpell.FromTime.ToString("HH:mm");
                                    tmpRow[2] = tmpSpell.ToTime.ToString("HH:mm");
                                    tmpRow[3] = tmpSpell.SpellName.ToString();
                                    TimeSpan duration = tmpSpell.ToTime - tmpSpell.FromTime;
                                    tmpRow[4] = string.Format("{0:f2}", duration.TotalHours);
                                    tmpRow[5] = tmpSpell.Customer.ToString();
                                    tmpRow[6] = tmpSpell.ResourseName.ToString();
                                    dtProperties.Rows.Add(tmpRow);

                                }

                                DataGridViewColumn tmpCol = dgShowSpells.Columns[0];
                                dgShowSpells.Sort(tmpCol, ListSortDirection.Ascending);
                            }

                            if (frmSettings.CalendarViewType == CalendarView.Properties)
                            {

                                // In Properties mode the resource control is shown and the
                                // calendars are hidden.
                                ucResourses1.Visible = true;
                                weeklyCalendar1.Visible = false;
                                monthlyCalendar1.Visible = false;
                                dailyCalendar1.Visible = false;
                            }
                            else
                            {
                                #region  Get all row for the range and resource
                                // Unlike the company query, ManPlanUser is joined on EmpId alone
                                // and there is no EmpId filter. A spell whose person has no user
                                // row is still returned, with NULL names that become empty text.
                                tmpCommand = @"SELECT Resourses.ResName, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId,Spells.PeriodId,Spells.TypeOfReqId, 
                                Spells.FromTime, Spells.ToTime, Spells.Comment, 
                                Spells.Break1FromTime,Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime,
                                Spells.Break1ToTime, Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime,
                                ManPlanUser.FirstName, ManPlanUser.LastName, 
                                ManPlanUser.ChemeColor, Resourses.ChemeColor AS ResColor, Spells.CustId, Customers.CompanyName 
                                FROM Spells LEFT OUTER JOIN 
                                Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN 
                                Resourses ON Spells.ResId = Resourses.ResId LEFT OUTER JOIN 
                                ManPlanUser ON Spells.EmpId = ManPlanUser.UserId " +
                                " where ((fromtime >= @startFrom and fromtime <= @endTo) or " +
                                " (ToTime >= @endFrom and FromTime <= @endTo)) and Spells.ResId = @id";

                                myCommand.CommandText = tmpCommand;
                                setFilterParameters(myCommand, activeNodeInfo.resId, startFilter, endFilter);

                                // Clear empties the Periods rows before the Res table is filled
                                // again.
                                mySet.Clear();
                                rcnt = MyDataAdapter.Fill(mySet, "Res");
                                switch (frmSettings.CalenderPeriodView)
                                {
                                    case CalenderPeriod.Week:
                                        weeklyCalendar1.Spell.Clear();
                                        break;

                                    case CalenderPeriod.Month:
                                        monthlyCalendar1.Spell.Clear();
                                        break;
                                    case CalenderPeriod.Day:
                                        dailyCalendar1.Spell.Clear();
                                        break;

                                }
                                if (rcnt > 0)
                                {
                                    foreach (DataRow tmpRow in mySet.Tables["Res"].Rows)
                                    {

                                        clSpell tmpSpell = new clSpell();
                                        tmpSpell.TmpId = i++;
                                        // When a person is booked on the resource, the resource
                                        // stays the title and the person's name goes into
                                        // ResourseName.
                                        if ((int)tmpRow["EmpId"] > 0)
                                        {
                                            tmpSpell.ResourseName = tmpRow["FirstName"].ToString().Trim() + " " + tmpRow["LastName"].ToString().Trim();
                                            tmpSpell.SpellName = tmpRow["ResName"].ToString().Trim();
                                        }
                                        else
                                        {
                                            // With no person, only the title is set and
                                            // ResourseName keeps its starting value from clSpell.
                                            tmpSpell.SpellName = tmpRow["ResName"].ToString().Trim();
                                        }
                                        tmpSpell.FromTime = (DateTime)tmpRow["FromTime"];
                                        tmpSpell.ToTime = (DateTime)tmpRow["ToTime"];
                                        tmpSpell.Status = SpellStatus.Unchanged;
                                        tmpSpell.ComId = (int)tmpRow["ComId"];
                                        tmpSpell.ResId = (int)tmpRow["ResId"];
                                        tmpSpell.EmpId = (int)tmpRow["EmpId"];
                                        tmpSpell.PeriodId = (int)tmpRow["PeriodId"];
                                        tmpSpell.TypeOfReqId = (int)tmpRow["TypeOfReqId"];
                                        tmpSpell.CustId = (int)tmpRow["CustId"];
                                        tmpSpell.Created = (DateTime)tmpRow["Created"];
                                        tmpSpell.Updated = (DateTime)tmpRow["Updated"];
                                        if (tmpSpell.ResId > 0 && tmpSpell.EmpId > 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.Bound;
                                        }
                                        else if (tmpSpell.ResId > 0 && tmpSpell.EmpId == 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.Resource;
                                        }
                                        else if (tmpSpell.ResId == 0 && tmpSpell.EmpId > 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.ManPlanUser;
                                        }
                                        tmpSpell.Comment = tmpRow["Comment"].ToString();
                                        tmpSpell.Customer = tmpRow["CompanyName"].ToString();
                                        tmpSpell.Break1FromTime = tmpRow["Break1FromTime"].ToString();
                                        tmpSpell.Break2FromTime = tmpRow["Break2FromTime"].ToString();
                                        tmpSpell.Break3FromTime = tmpRow["Break3FromTime"].ToString();
                                        tmpSpell.Break4FromTime = tmpRow["Break4FromTime"].ToString();
                                        tmpSpell.Break1ToTime = tmpRow["Break1ToTime"].ToString();
                                        tmpSpell.Break2ToTime = tmpRow["Break2ToTime"].ToString();
                                        tmpSpell.Break3ToTime = tmpRow["Break3ToTime"].ToString();
                                        tmpSpell.Break4ToTime = tmpRow["Break4ToTime"].ToString();

                                        // The person's colour is used when the spell has one.
                                        // Otherwise the resource colour applies, so a
                                        // resource-only spell always takes ResColor.
                                        string cheme = tmpRow["ChemeColor"].ToString();

                                        if (cheme == "")
                                        {
                                            cheme = tmpRow["resColor"].ToString();
                                        }

                                        string[] tmpStr = cheme.Split(',');
                                        tmpSpell.BgColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(tmpStr[0]), System.Convert.ToInt32(tmpStr[1]), System.Convert.ToInt32(tmpStr[2]), System.Convert.ToInt32(tmpStr[3]));

                                        tmpSpell.Id = (int)tmpRow["SpellId"];


                                        switch (frmSettings.CalenderPeriodView)
                                        {
                                            case CalenderPeriod.Week:

                                                weeklyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Month:

                                                monthlyCalendar1.Spell.Add(tmpSpell);
                                                break;
                                            case CalenderPeriod.Day:

                                                dailyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                        }
                                    }
                                }
                                #endregion

                                #region Set repeatable spells for the selected resource

                                clRepSpell tmpRepSpell = new clRepSpell();

                                if (tmpRepSpell.isRuleForRes(activeNodeInfo.resId)) // if there is a rule for this resource
                                {
                                    // The resource colour and name are passed in for the generated
                                    // spells.
                                    tmpRepSpell.getRepeatableSpellsForRes(activeNodeInfo.resId, startFilter, endFilter, ucResourses1.color, ucResourses1.ResName);

                                    // The generated spells are numbered after the booked spells
                                    // with the same counter.
                                    foreach (object o in tmpRepSpell.Spells)
                                    {
                                        clSpell tmpSpell = (clSpell)o;

                                        tmpSpell.TmpId = i++;
                                        switch (frmSettings.CalenderPeriodView)
                                        {
                                            case CalenderPeriod.Week:

                                                weeklyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Month:

                                                monthlyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Day:

                                                dailyCalendar1.Spell.Add(tmpSpell);
                                                break;
                                        }
                                    }
                                }
                                #endregion

                                #region Fill all CalenderDayViews with spells and allospellstring
                                // fillCal runs after both the booked and the repeatable resource
                                // spells are in the list. No event query runs for a resource.
                                switch (frmSettings.CalenderPeriodView)
                                {
                                    case CalenderPeriod.Week:
                                        weeklyCalendar1.ObjId = 0;
                                        weeklyCalendar1.fillCal();
                                        break;

                                    case CalenderPeriod.Month:
                                        monthlyCalendar1.ObjId = 0;
                                        monthlyCalendar1.fillCal();
                                        break;
                                    case CalenderPeriod.Day:
                                        dailyCalendar1.ObjId = 0;
                                        dailyCalendar1.fillCal();
                                        break;

                                }
                                #endregion	

                            }
                            break;
                        #endregion	

                        #region Time for resource groups
                        // A resource group loads every resource spell of the company (ResId > 0),
                        // keyed by comId rather than by a group id.
                        case ManPlanType.ResourceGroup:
                            #region Enabled context menu
                            contextMenuNodes.Items[0].Enabled = false;
                            contextMenuNodes.Items[1].Enabled = true;
                            contextMenuNodes.Items[2].Enabled = true;
                            contextMenuNodes.Items[3].Enabled = false;
                            contextMenuNodes.Items[4].Enabled = false;
                            contextMenuNodes.Items[5].Enabled = false;
                            contextMenuNodes.Items[6].Enabled = false;
                            contextMenuNodes.Items[7].Enabled = true;
                            contextMenuNodes.Items[8].Enabled = true;
                            contextMenuNodes.Items[9].Enabled = false;
                            contextMenuNodes.Items[10].Enabled = false;
                            contextMenuNodes.Items[11].Enabled = false;
                            contextMenuNodes.Items[12].Enabled = true;
                            contextMenuNodes.Items[13].Enabled = true;
                            contextMenuNodes.Items[14].Enabled = true;
                            contextMenuNodes.Items[15].Enabled = false;
                            contextMenuNodes.Items[16].Enabled = false;

                            // New spells, repeatable spells and events cannot be started from a
                            // resource group.
                            newSpell.Enabled = false;
                            newRepeatableSpell.Enabled = false;
                            newEvent.Enabled = false;
                            #endregion

                            #region Clear the spells in the calendar
                            // The calendar is cleared here before the data is known. In calendar
                            // mode it is cleared again after the query.
                            switch (frmSettings.CalenderPeriodView)
                            {
                                case CalenderPeriod.Week:
                                    weeklyCalendar1.Spell.Clear();
                                    break;

                                case CalenderPeriod.Month:
                                    monthlyCalendar1.Spell.Clear();
                                    break;
                                case CalenderPeriod.Day:
                                    dailyCalendar1.Spell.Clear();
                                    break;

                            }
                            #endregion

                            if (frmSettings.CalendarViewType != CalendarView.Properties)
                            {
                                clSpells tmpSpells = new clSpells();
                                // The grid is keyed by the company id, matching the calendar query
                                // below, which reads resource spells across the whole company.
                                ArrayList aSpells = tmpSpells.getSpellsForResourseGroup(activeNodeInfo.comId, startFilter, endFilter);


                                foreach (clSpell tmpSpell in aSpells)
                                {
                                    tmpSpell.SpellName.Trim();

                                    DataRow tmpRow = dtProperties.NewRow();
                                    tmpRow[0] = tmpSpell.FromTime.ToString("yy-MM-dd");
                                    tmpRow[1] = tmpSpell.FromTime.ToString("HH:mm");
                                    tmpRow[2] = tmpSpell.ToTime.ToString("HH:mm");
                                    tmpRow[3] = tmpSpell.SpellName.ToString();
                                    TimeSpan duration = tmpSpell.ToTime - tmpSpell.FromTime;
                                    tmpRow[4] = string.Format("{0:f2}", duration.TotalHours);
                                    tmpRow[5] = tmpSpell.Customer.ToString();
                                    tmpRow[6] = tmpSpell.ResourseName.ToString();
                                    dtProperties.Rows.Add(tmpRow);

                                }

                                DataGridViewColumn tmpCol = dgShowSpells.Columns[0];
                                dgShowSpells.Sort(tmpCol, ListSortDirection.Ascending);
                            }

                            if (frmSettings.CalendarViewType == CalendarView.Properties)
                            {

                                ucResourses1.Visible = true;
                                weeklyCalendar1.Visible = false;
                                monthlyCalendar1.Visible = false;
                                dailyCalendar1.Visible = false;
                            }
                            else
                            {
                                #region  Get all row for the range and resource groups
                                // This query has the same columns as the resource query, but it
                                // filters on the company id and on ResId > 0. It returns spells
                                // for every resource of the company and leaves out person-only
                                // spells.
                                tmpCommand = @"SELECT Resourses.ResName, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId,Spells.PeriodId,Spells.TypeOfReqId, 
Spells.FromTime, Spells.ToTime, Spells.Comment, 
Spells.Break1FromTime,Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime,
Spells.Break1ToTime, Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime,
ManPlanUser.FirstName, ManPlanUser.LastName, 
ManPlanUser.ChemeColor, Resourses.ChemeColor AS ResColor, Spells.CustId, Customers.CompanyName 
FROM Spells LEFT OUTER JOIN 
Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN 
Resourses ON Spells.ResId = Resourses.ResId LEFT OUTER JOIN 
ManPlanUser ON Spells.EmpId = ManPlanUser.UserId " +
" where ((fromtime >= @startFrom and fromtime <= @endTo) or " +
" (ToTime >= @endFrom and FromTime <= @endTo)) and Spells.ComId = @id and Spells.ResId > 0";

                                myCommand.CommandText = tmpCommand;
                                setFilterParameters(myCommand, activeNodeInfo.comId, startFilter, endFilter);

                                mySet.Clear();
                                rcnt = MyDataAdapter.Fill(mySet, "Res");
                                switch (frmSettings.CalenderPeriodView)
                                {
                                    case CalenderPeriod.Week:
                                        weeklyCalendar1.Spell.Clear();
                                        break;

                                    case CalenderPeriod.Month:
                                        monthlyCalendar1.Spell.Clear();
                                        break;
                                    case CalenderPeriod.Day:
                                        dailyCalendar1.Spell.Clear();
                                        break;

                                }
                                if (rcnt > 0)
                                {
                                    foreach (DataRow tmpRow in mySet.Tables["Res"].Rows)
                                    {

                                        clSpell tmpSpell = new clSpell();
                                        tmpSpell.TmpId = i++;
                                        // As for a single resource, the resource name is the
                                        // title, and a booked person's name goes into
                                        // ResourseName.
                                        if ((int)tmpRow["EmpId"] > 0)
                                        {
                                            tmpSpell.ResourseName = tmpRow["FirstName"].ToString().Trim() + " " + tmpRow["LastName"].ToString().Trim();
                                            tmpSpell.SpellName = tmpRow["ResName"].ToString().Trim();
                                        }
                                        else
                                        {
                                            tmpSpell.SpellName = tmpRow["ResName"].ToString().Trim();
                                        }
                                        tmpSpell.FromTime = (DateTime)tmpRow["FromTime"];
                                        tmpSpell.ToTime = (DateTime)tmpRow["ToTime"];
                                        tmpSpell.Status = SpellStatus.Unchanged;
                                        tmpSpell.ComId = (int)tmpRow["ComId"];
                                        tmpSpell.ResId = (int)tmpRow["ResId"];
                                        tmpSpell.EmpId = (int)tmpRow["EmpId"];
                                        tmpSpell.PeriodId = (int)tmpRow["PeriodId"];
                                        tmpSpell.TypeOfReqId = (int)tmpRow["TypeOfReqId"];
                                        tmpSpell.CustId = (int)tmpRow["CustId"];
                                        tmpSpell.Created = (DateTime)tmpRow["Created"];
                                        tmpSpell.Updated = (DateTime)tmpRow["Updated"];
                                        if (tmpSpell.ResId > 0 && tmpSpell.EmpId > 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.Bound;
                                        }
                                        else if (tmpSpell.ResId > 0 && tmpSpell.EmpId == 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.Resource;
                                        }
                                        else if (tmpSpell.ResId == 0 && tmpSpell.EmpId > 0)
                                        {
                                            tmpSpell.MpType = ManPlanType.ManPlanUser;
                                        }
                                        tmpSpell.Comment = tmpRow["Comment"].ToString();
                                        tmpSpell.Customer = tmpRow["CompanyName"].ToString();
                                        tmpSpell.Break1FromTime = tmpRow["Break1FromTime"].ToString();
                                        tmpSpell.Break2FromTime = tmpRow["Break2FromTime"].ToString();
                                        tmpSpell.Break3FromTime = tmpRow["Break3FromTime"].ToString();
                                        tmpSpell.Break4FromTime = tmpRow["Break4FromTime"].ToString();
                                        tmpSpell.Break1ToTime = tmpRow["Break1ToTime"].ToString();
                                        tmpSpell.Break2ToTime = tmpRow["Break2ToTime"].ToString();
                                        tmpSpell.Break3ToTime = tmpRow["Break3ToTime"].ToString();
                                        tmpSpell.Break4ToTime = tmpRow["Break4ToTime"].ToString();

                                        // This branch colours every spell by the resource colour
                                        // and ignores the person's colour.
                                        string cheme = tmpRow["resColor"].ToString();

                                        if (cheme == "")
                                        {
                                            cheme = tmpRow["resColor"].ToString();
                                        }

                                        string[] tmpStr = cheme.Split(',');
                                        tmpSpell.BgColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(tmpStr[0]), System.Convert.ToInt32(tmpStr[1]), System.Convert.ToInt32(tmpStr[2]), System.Convert.ToInt32(tmpStr[3]));

                                        tmpSpell.Id = (int)tmpRow["SpellId"];


                                        switch (frmSettings.CalenderPeriodView)
                                        {
                                            case CalenderPeriod.Week:

                                                weeklyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Month:

                                                monthlyCalendar1.Spell.Add(tmpSpell);
                                                break;
                                            case CalenderPeriod.Day:

                                                dailyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                        }
                                    }
                                }
                                #endregion

                                #region Set repeatable spells for the selected resource groups

                                clRepSpell tmpRepSpell = new clRepSpell();

                                if (tmpRepSpell.isRuleForResGroup(activeNodeInfo.comId)) // if there is a rule for this resource group
                                {
                                    // The resource control's colour and name are passed in. They
                                    // come from whichever resource that control last loaded.
                                    tmpRepSpell.getRepeatableSpellsForResGroup(activeNodeInfo.comId, startFilter, endFilter, ucResourses1.color, ucResourses1.ResName);

                                    // The repeatable spells continue the shared counter after the
                                    // booked resource spells.
                                    foreach (object o in tmpRepSpell.Spells)
                                    {
                                        clSpell tmpSpell = (clSpell)o;

                                        tmpSpell.TmpId = i++;
                                        switch (frmSettings.CalenderPeriodView)
                                        {
                                            case CalenderPeriod.Week:

                                                weeklyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Month:

                                                monthlyCalendar1.Spell.Add(tmpSpell);
                                                break;

                                            case CalenderPeriod.Day:

                                                dailyCalendar1.Spell.Add(tmpSpell);
                                                break;
                                        }
                                    }
                                }
                                #endregion

                                #region Fill all CalenderDayViews with spells and allospellstring
                                // As for a single resource, the calendar is filled from booked and
                                // repeatable spells only.
                                switch (frmSettings.CalenderPeriodView)
                                {
                                    case CalenderPeriod.Week:
                                        weeklyCalendar1.ObjId = 0;
                                        weeklyCalendar1.fillCal();
                                        break;

                                    case CalenderPeriod.Month:
                                        monthlyCalendar1.ObjId = 0;
                                        monthlyCalendar1.fillCal();
                                        break;
                                    case CalenderPeriod.Day:
                                        dailyCalendar1.ObjId = 0;
                                        dailyCalendar1.fillCal();
                                        break;

                                }
                                #endregion	

                            }
                            break;
                        #endregion

                        #region Time for the employee groups
                        // An organisation only enables its menu items and empties the calendar.
                        // No spells are loaded for it.
                        case ManPlanType.Organisation:

                            #region Enable context menu for EmployeeGroup
                            // Organisation nodes disable item 0 and all new-buttons, and only here
                            // is item 4 enabled.
                            contextMenuNodes.Items[0].Enabled = false;
                            contextMenuNodes.Items[1].Enabled = true;
                            contextMenuNodes.Items[2].Enabled = false;
                            contextMenuNodes.Items[3].Enabled = false;
                            contextMenuNodes.Items[4].Enabled = true;
                            contextMenuNodes.Items[5].Enabled = false;
                            contextMenuNodes.Items[6].Enabled = false;
                            contextMenuNodes.Items[7].Enabled = true;
                            contextMenuNodes.Items[8].Enabled = true;
                            contextMenuNodes.Items[9].Enabled = false;
                            contextMenuNodes.Items[10].Enabled = false;
                            contextMenuNodes.Items[11].Enabled = false;
                            contextMenuNodes.Items[12].Enabled = true;
                            contextMenuNodes.Items[13].Enabled = true;
                            contextMenuNodes.Items[14].Enabled = true;
                            contextMenuNodes.Items[15].Enabled = false;
                            contextMenuNodes.Items[16].Enabled = false;

                            newSpell.Enabled = false;
                            newRepeatableSpell.Enabled = false;
                            newEvent.Enabled = false;
                            #endregion

                            // Only the Spell list of the current period's calendar is emptied. For
                            // an organisation, ObjId is not set, fillCal is not called and the
                            // grid stays empty.
                            switch (frmSettings.CalenderPeriodView)
                            {
                                case CalenderPeriod.Week:
                                    weeklyCalendar1.Spell.Clear();
                                    break;

                                case CalenderPeriod.Month:
                                    monthlyCalendar1.Spell.Clear();
                                    break;
                                case CalenderPeriod.Day:
                                    dailyCalendar1.Spell.Clear();
                                    break;

                            }
                            break;
                            #endregion
                    }

                    #region Calendar view stuff
                    // This runs after the node-specific code. In calendar mode it hides all three
                    // detail controls and shows only the calendar for the current period,
                    // overriding the visibility set inside the cases.
                    if (frmSettings.CalendarViewType == CalendarView.Calendar)
                    {
                        // This is overwritten by the switch just below for the month and day
                        // views.
                        weeklyCalendar1.Visible = true;
                        // These date and navigation controls are only enabled in this method.
                        // Nothing in it disables them, so in Properties mode they keep their
                        // earlier state.
                        picDate.Enabled = true;
                        WeekNo.Enabled = true;

                        navBack.Enabled = true;
                        navForw.Enabled = true;

                        // The labels and boxes for the time totals are shown in calendar mode.
                        // SumSpellEffectiveTime and SumSpellTime run below in either mode.
                        lblSumBreaks.Visible = true;
                        lblSumTime.Visible = true;
                        lblRealTime.Visible = true;

                        cbSpells.Enabled = true;

                        tbRealTime.Visible = true;
                        tbSumBreaks.Visible = true;
                        tbSumTime.Visible = true;

                        // All three detail controls are hidden, including any one that a node case
                        // made visible, so in calendar mode only the calendar is shown.
                        ucResourses1.Visible = false;
                        ucEmployee1.Visible = false;
                        ucCompany1.Visible = false;

                        // Exactly one calendar ends up visible, the one for the current period
                        // view. This replaces the weekly visibility set just above.
                        switch (frmSettings.CalenderPeriodView)
                        {
                            case CalenderPeriod.Week:
                                weeklyCalendar1.Visible = true;
                                monthlyCalendar1.Visible = false;
                                dailyCalendar1.Visible = false;
                                break;

                            case CalenderPeriod.Month:
                                weeklyCalendar1.Visible = false;
                                monthlyCalendar1.Visible = true;
                                dailyCalendar1.Visible = false;
                                break;
                            case CalenderPeriod.Day:
                                weeklyCalendar1.Visible = false;
                                monthlyCalendar1.Visible = false;
                                dailyCalendar1.Visible = true;
                                break;

                        }
                    }
                    #endregion

                    // The totals are computed after the calendar has been filled. They reflect the
                    // spells loaded by this call.
                    SumSpellEffectiveTime();
                    SumSpellTime();
                }

                // This runs even when activeNodeInfo is null, so the grid never keeps a selection
                // from the previous node.
                dgShowSpells.ClearSelection();
                // This pairs with the SuspendLayout call at the start of the method. After it, the
                // form lays out in one pass all the controls changed in this call.
                this.ResumeLayout();
            }
            catch (Exception exp)
            {
                // Only the exception message is logged, without the stack trace. The method then
                // returns normally, so controls changed before the exception keep their new state.
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                // The error title is a language string followed by the method name. The user sees
                // the exception message.
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " showNodeInfo", MessageBoxButtons.OK, MessageBoxIcon.Stop );
            }
        }
        #endregion

        // Sets the id and the date range used by the spell and event queries
        private static void setFilterParameters(SqlCommand command, object id, DateTime startFilter, DateTime endFilter)
        {
            // Clearing first lets the one shared command be reused, so each query runs with
            // exactly these four parameters.
            command.Parameters.Clear();
            // AddWithValue infers the SQL type from the value's runtime type, so an int id becomes
            // an integer parameter.
            command.Parameters.AddWithValue("@id", id);
            // Only the date part is used, so any time of day in startFilter is dropped. The range
            // always starts at midnight.
            command.Parameters.AddWithValue("@startFrom", startFilter.Date);
            // @endFrom is midnight of the last day in the range. The second clause of each query
            // compares ToTime with it. For example, in a Monday to Sunday range, @startFrom is
            // Monday 00:00 and @endFrom is Sunday 00:00.
            command.Parameters.AddWithValue("@endFrom", endFilter.Date);
            // The end bound is the last day at 23:59. For example, a week whose end date is a
            // Sunday at 00:00 gets @endFrom = Sunday 00:00 and @endTo = Sunday 23:59. A spell
            // starting at 23:59:30 on that Sunday falls outside both clauses.
            command.Parameters.AddWithValue("@endTo", endFilter.Date.AddHours(23).AddMinutes(59));
        }

    }
}
