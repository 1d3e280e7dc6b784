/*
 * Builds the main planning window. On load it binds a seven-column, string-only property table to
 * the spells grid and restores the window position, size, date, drag mode, view type and calendar
 * period from FormSettings. It then creates the toolbar buttons in code, checks whether a newer
 * client version exists, and fills the tree from SQL: organisations, then their companies, then
 * each company's users, then a "Resurser" group holding the company's resources. reloadTree
 * repeats only the tree build, and createSpellsToolBar uses buttons that Company_Load creates, so
 * both depend on Company_Load having run first and having set mdi to the parent StartMDI. Both
 * tree builds share selectedTreeNode and the parent's status progress bar.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;

using se.alvotix.FreeManPlan.UserControls;

namespace se.alvotix.FreeManPlan
{
    public partial class Company : Form
    {
        clCulture lng = new clCulture();
        ClCalendarHelper cal = new ClCalendarHelper();
        string manPlanUserWorkingHourAWeek = "0";
        /// <summary>
        /// Culture helper used for every UI string lookup below, called as getLngString(id,
        /// StartMDI.settings.Language) with numeric string ids.
        /// </summary>
        private clCulture lang = new clCulture();
        /// <summary>
        /// Starts as a fresh StartMDI instance. Company_Load replaces it with this form's parent,
        /// and reloadTree writes to mdi.tbStatusBar, so reloadTree only reaches the parent's
        /// progress bar after that replacement.
        /// </summary>
        StartMDI mdi = new StartMDI();
        
        /// <summary>
        /// Copied from the WeekNo picker during Company_Load.
        /// </summary>
        private int selectedWeek;
        /// <summary>
        /// Assigned only when the saved period is Month; it keeps its default of 0 in Week or Day
        /// view.
        /// </summary>
        private int nrOfDaysInMonth;
        private System.Windows.Forms.ToolStrip calenderButtons = new System.Windows.Forms.ToolStrip();
        /// <summary>
        /// Strip that createSpellsToolBar fills with the new-spell, new-repeatable-spell and
        /// new-event buttons and then hands to the parent window.
        /// </summary>
        private System.Windows.Forms.ToolStrip spellsButtons = new System.Windows.Forms.ToolStrip();
        private System.Windows.Forms.ToolStripComboBox cbSpells = new System.Windows.Forms.ToolStripComboBox();

        TimeSpan tsEffectiveTime = new TimeSpan(0, 0, 0, 0);

        private bool isDirty = false;
        System.Windows.Forms.TreeNode SelectedNode;
        /// <summary>
        /// Each tree build overwrites this with every organisation node it adds. After the loop it
        /// holds the last organisation, which becomes the tree selection. With no organisations it
        /// stays the detached node created here.
        /// </summary>
        TreeNode selectedTreeNode = new TreeNode();

        DataTable dt = new DataTable();
        /// <summary>
        /// Gets its seven columns in Company_Load and is bound to dgShowSpells there.
        /// </summary>
        DataTable dtProperties = new DataTable();

        /// <summary>
        /// FormSettings must be reloaded before any of its values are read; Company_Load calls
        /// Reload first.
        /// </summary>
        FormSettings frmSettings = new FormSettings();
        nodeinfo activeNodeInfo = new nodeinfo();
        nodeinfo oldActiveNodeInfo = new nodeinfo();

        private System.Windows.Forms.ToolStripButton showMonth;
        private System.Windows.Forms.ToolStripButton showWeek;
        private System.Windows.Forms.ToolStripButton showDay;
        private System.Windows.Forms.ToolStripButton validate;
        private System.Windows.Forms.ToolStripButton btnSaveAllSpellsInCalender;
        private System.Windows.Forms.ToolStripButton btnUndo;
        private System.Windows.Forms.ToolStripButton btnRedo;
        private System.Windows.Forms.ToolStripButton printSpell;
        private System.Windows.Forms.ToolStripButton floatingPos;
        private System.Windows.Forms.ToolStripButton ExactPos;
        public System.Windows.Forms.ToolStripButton ShowCalendar;
        public System.Windows.Forms.ToolStripButton ShowProperties;
        private System.Windows.Forms.ToolStripButton showEvent;
        private System.Windows.Forms.ToolStripButton showSpell;
        private System.Windows.Forms.ToolStripButton navForw;
        private System.Windows.Forms.ToolStripButton navBack;
        private System.Windows.Forms.ToolStripButton newSpell;
        private System.Windows.Forms.ToolStripButton newRepeatableSpell;
        private System.Windows.Forms.ToolStripButton newEvent;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView CompanyList;
        private System.Windows.Forms.ImageList CompanyImageList;
        private ucCompany ucCompany1;
        private ucEmployee ucEmployee1;
        private ucResourses ucResourses1;
        private System.Windows.Forms.ContextMenuStrip contextMenuNodes;
        private System.Windows.Forms.ToolStripMenuItem DelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewResToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newEmpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newComToolStripMenuItem;
        private System.Windows.Forms.DateTimePicker picDate;
        private WeeklyCalendar weeklyCalendar1;
        private System.Windows.Forms.ToolStripMenuItem nyttPassToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem uppdateraToolStripMenuItem;
        private System.Windows.Forms.NumericUpDown WeekNo;
        private System.Windows.Forms.ToolStripMenuItem printSchema;
        private System.Windows.Forms.Label tbSumTime;
        private System.Windows.Forms.Label lblSumTime;
        private System.Windows.Forms.Label tbRealTime;
        private System.Windows.Forms.Label lblRealTime;
        private System.Windows.Forms.Label tbSumBreaks;
        private System.Windows.Forms.Label lblSumBreaks;
        private System.Windows.Forms.LinkLabel lblNewVersion;
        private System.Windows.Forms.ToolStripMenuItem skickaSMSToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem egenskaperToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem kalenderToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem verktygToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sparaSomChemamallToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sparaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nyttÅterkommandePassToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem egenskaperToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schemaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem meddelandenToolStripMenuItem;
        private SpellMeter spellMeter1;
        private System.Windows.Forms.ToolStripMenuItem mnuItemAdministratWebbUser;
        private System.Windows.Forms.ToolStripMenuItem mnuItemNewEvent;
        private MonthlyCalendar monthlyCalendar1;
        private DailyCalendar dailyCalendar1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.DataGridView dgShowSpells;
        private System.Windows.Forms.ListView PropertyListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        public Company()
        {
            // Creates the designer-declared controls. The buttons stored in the ToolStripButton
            // fields above are still null until Company_Load builds them.
            InitializeComponent();
            Cursor.Current = Cursors.Default;
        }

        private void Company_Load(object sender, EventArgs e)
        {
            // Everything in the load runs inside this try. Any exception, whether from SQL, a cast
            // or the version check, skips the remaining steps, is written to the log and is shown
            // in an error box titled with string 1144 plus " Company_Load".
            try
            {
                // Seven unnamed string columns are added, so DataTable gives them default names
                // until the localized names are set below. If two localized strings came back
                // identical, setting the second ColumnName would throw DuplicateNameException.
                DataColumn prop = new DataColumn();
                prop.DataType = System.Type.GetType("System.String");
                dtProperties.Columns.Add(prop);

                prop = new DataColumn();
                prop.DataType = System.Type.GetType("System.String");
                dtProperties.Columns.Add(prop);

                prop = new DataColumn();
                prop.DataType = System.Type.GetType("System.String");
                dtProperties.Columns.Add(prop);

                prop = new DataColumn();
                prop.DataType = System.Type.GetType("System.String");
                dtProperties.Columns.Add(prop);

                prop = new DataColumn();
                prop.DataType = System.Type.GetType("System.String");
                dtProperties.Columns.Add(prop);

                prop = new DataColumn();
                prop.DataType = System.Type.GetType("System.String");
                dtProperties.Columns.Add(prop);

                prop = new DataColumn();
                prop.DataType = System.Type.GetType("System.String");
                dtProperties.Columns.Add(prop);

                dtProperties.Columns[0].ColumnName = lang.getLngString(1134, StartMDI.settings.Language);
                dtProperties.Columns[1].ColumnName = lang.getLngString(1006, StartMDI.settings.Language);
                dtProperties.Columns[2].ColumnName = lang.getLngString(1007, StartMDI.settings.Language);
                dtProperties.Columns[3].ColumnName = lang.getLngString(1070, StartMDI.settings.Language);
                dtProperties.Columns[4].ColumnName = lang.getLngString(1008, StartMDI.settings.Language);
                dtProperties.Columns[5].ColumnName = lang.getLngString(1128, StartMDI.settings.Language);
                dtProperties.Columns[6].ColumnName = lang.getLngString(1151, StartMDI.settings.Language);

                // The table is bound only after its columns have been renamed, so the grid's
                // header text comes from the localized names.
                dgShowSpells.DataSource = dtProperties;
                // Reload refreshes the saved settings before the location and size are read from
                // them.
                frmSettings.Reload();
                Location = frmSettings.FormLocation;
                Size = frmSettings.FormSize;
                StartMDI.log.writeToLog("Begin Company - Company_Load");

                cbSpells.DropDownStyle = ComboBoxStyle.DropDownList;
                // Each button is built with no text, an icon and a click handler. Because they are
                // created here and not by the designer, createSpellsToolBar and anything else
                // touching these fields needs Company_Load to have run.
                this.btnSaveAllSpellsInCalender = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.save, new System.EventHandler(btnSaveAllSpellsInCalender_Click));
                this.btnUndo = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.Undo, new System.EventHandler(btnUndo_Click));
                this.btnRedo = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.Redo, new System.EventHandler(btnRedo_Click));
                this.showMonth = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.monthCal, new System.EventHandler(this.changeToMonth));
                this.showWeek = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.weekCal, new System.EventHandler(this.changeToWeek));
                this.showDay = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.dayCal, new System.EventHandler(this.changeToDay));
                this.ShowCalendar = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.ShowCalender, new System.EventHandler(this.changeToCalendar));
                // This is only a provisional state; the view-type check further down sets
                // ShowCalendar and ShowProperties again.
                ShowCalendar.Enabled = false;
                this.ShowProperties = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.ShowProperties, new System.EventHandler(this.changeToProperties));
                this.showSpell = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.showSpell, new System.EventHandler(this.changeToSpell));
                this.showEvent = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.showEvent, new System.EventHandler(this.changeToEvent));
                this.validate = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.Validate, new System.EventHandler(this.validateScheme));
                this.floatingPos = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.FloatingPos, new System.EventHandler(this.changeToFlotingPos));
                this.ExactPos = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.ExactPos , new System.EventHandler(this.changeToExactPos));
                this.navForw = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.NavForward, new System.EventHandler(this.navigateForward));
                this.navBack = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.NavBack, new System.EventHandler(this.navigateBackwards));
                this.newSpell = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.newSpell, new System.EventHandler(this.openNewSpellDlg));
                this.newRepeatableSpell = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.newRepetableSpell, new System.EventHandler(this.openNewRepeatableDlg));
                this.newEvent = new System.Windows.Forms.ToolStripButton(null, (System.Drawing.Image)icons.newTemplate, new System.EventHandler(this.openNewEventDlg));
                // clearForm runs before the date and views are restored, so anything it resets is
                // set afresh by the steps that follow.
                clearForm();
                // The saved date is compared through its string form. When it matches that default
                // text, today is used in its place; any other saved value is restored into
                // picDate.
                if (frmSettings.SelectedDate.ToString() != "1900-01-01 00:00:00")
                {
                    picDate.Value = frmSettings.SelectedDate;
                }
                else
                {
                    picDate.Value = DateTime.Now;
                }
                // Replaces the placeholder StartMDI with the real parent. If the parent is not a
                // StartMDI the cast throws; if there is no parent the next line throws. Either way
                // the catch below handles it.
                mdi = (StartMDI)this.ParentForm;
                // The first status field shows the chosen date as four-digit year, two-digit month
                // and two-digit day, joined by hyphens.
                mdi.tbStatus1.Text = picDate.Value.ToString("yyyy-MM-dd");

                // Paints in WM_PAINT with an off-screen buffer, which keeps the large calendar
                // controls from flickering on redraw.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                // All three calendars start hidden; the period check below makes at most one of
                // them visible.
                weeklyCalendar1.Visible = false;
                monthlyCalendar1.Visible = false;
                dailyCalendar1.Visible = false;
                // Undo and redo start disabled because there is no edit history when the form
                // opens.
                btnRedo.Enabled = false;
                btnUndo.Enabled = false;

                // The button for the mode already in effect is disabled, so only a switch to the
                // other mode can be clicked. The third status field shows text 1056 for floating
                // mode and 1055 otherwise.
                if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating)
                {
                    floatingPos.Enabled = false;
                    ExactPos.Enabled = true;
                    mdi.tbStatus3.Text = lang.getLngString(1056, StartMDI.settings.Language);
                }
                else
                {
                    floatingPos.Enabled = true;
                    ExactPos.Enabled = false;
                    mdi.tbStatus3.Text = lang.getLngString(1055, StartMDI.settings.Language);
                }
                // Same pattern as the drag mode: in Calendar view only ShowProperties is
                // clickable, and in any other view only ShowCalendar is.
                if (frmSettings.CalendarViewType == CalendarView.Calendar)
                {
                    ShowCalendar.Enabled = false;
                    ShowProperties.Enabled = true;
                }
                else
                {
                    ShowCalendar.Enabled = true;
                    ShowProperties.Enabled = false;
                }

                // The three period checks are independent ifs. A value matching none of them
                // leaves every calendar hidden and all three period buttons enabled, as they were
                // created. Each matching branch disables its own button, shows its calendar and
                // copies the normal-time and info-box settings into it.
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Week)
                {
                    showDay.Enabled = true;
                    showWeek.Enabled = false;
                    showMonth.Enabled = true;
                    weeklyCalendar1.Visible = true;
                    schemaToolStripMenuItem.Checked = true;
                    egenskaperToolStripMenuItem.Checked = false;
                    weeklyCalendar1.ShowNormalSpellTimeInCalendar = StartMDI.settings.ShowNormalSpellTimeInCalendar;
                    weeklyCalendar1.NormalSpellTimeFrom = StartMDI.settings.NormalSpellTimeFrom;
                    weeklyCalendar1.NormalSpellTimeTo = StartMDI.settings.NormalSpellTimeTo;
                    weeklyCalendar1.ShowInfoBoxInCalender = StartMDI.settings.ShowInfoBoxInCalendar;

                    mdi.tbStatus2.Text = lang.getLngString(1033, StartMDI.settings.Language);
                }
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Month)
                {
                    showDay.Enabled = true;
                    showWeek.Enabled = true;
                    showMonth.Enabled = false;
                    monthlyCalendar1.Visible = true;
                    schemaToolStripMenuItem.Checked = true;
                    egenskaperToolStripMenuItem.Checked = false;
                    monthlyCalendar1.ShowNormalSpellTimeInCalendar = StartMDI.settings.ShowNormalSpellTimeInCalendar;
                    monthlyCalendar1.NormalSpellTimeFrom = StartMDI.settings.NormalSpellTimeFrom;
                    monthlyCalendar1.NormalSpellTimeTo = StartMDI.settings.NormalSpellTimeTo;
                    monthlyCalendar1.ShowInfoBoxInCalender = StartMDI.settings.ShowInfoBoxInCalendar;

                    // Uses the invariant culture's Gregorian calendar for the month length; for
                    // example, a leap-year February gives 29 and April gives 30.
                    System.Globalization.Calendar myCal = System.Globalization.CultureInfo.InvariantCulture.Calendar;
                    nrOfDaysInMonth = myCal.GetDaysInMonth(picDate.Value.Year, picDate.Value.Month);
                    mdi.tbStatus2.Text = lang.getLngString(1111, StartMDI.settings.Language);
                }
                if (frmSettings.CalenderPeriodView == CalenderPeriod.Day)
                {
                    showDay.Enabled = false;
                    showWeek.Enabled = true;
                    showMonth.Enabled = true;
                    dailyCalendar1.Visible = true;
                    schemaToolStripMenuItem.Checked = true;
                    egenskaperToolStripMenuItem.Checked = false;
                    dailyCalendar1.ShowNormalSpellTimeInCalendar = StartMDI.settings.ShowNormalSpellTimeInCalendar;
                    dailyCalendar1.NormalSpellTimeFrom = StartMDI.settings.NormalSpellTimeFrom;
                    dailyCalendar1.NormalSpellTimeTo = StartMDI.settings.NormalSpellTimeTo;
                    dailyCalendar1.ShowInfoBoxInCalender = StartMDI.settings.ShowInfoBoxInCalendar;

                    mdi.tbStatus2.Text = lang.getLngString(1110, StartMDI.settings.Language);
                }

                CompanyList.ImageList = this.CompanyImageList;

                // rita listan
                Cursor.Current = Cursors.WaitCursor;
                // Service proxy used below only to ask for the latest client version.
                se.alvotix.FreeManPlan.Communicator.Authenticate functions = new se.alvotix.FreeManPlan.Communicator.Authenticate();

                StartMDI.log.writeToLog("Get client version");
                clLic cals = new clLic();
                int calCpuId = 0;
                string calUserId = "";
                string calLocID = "";
                string calCurrentVersion = "";
                // Unpacks four values from the stored license through ref parameters. Only the
                // numeric CPU id is used afterwards, sent as text together with the current client
                // version.
                cals.getLicValues(StartMDI.settings.Lic, ref calCpuId, ref calUserId, ref calLocID, ref calCurrentVersion);
                string latestVer = functions.getLatestClientVersion(calCpuId.ToString(), StartMDI.settings.ClientVersion);
                StartMDI.log.writeToLog("latestVer = " + latestVer);
                // WeekNo holds a decimal value, which is converted to int for selectedWeek.
                selectedWeek = Convert.ToInt32(WeekNo.Value);
                // Three outcomes: an empty reply hides the new-version link, a reply that
                // IsNewVersionAvailable accepts shows it, and any other reply hides it.
                if (latestVer == "")
                {
                    StartMDI.log.writeToLog("latestVer = ''");
                    lblNewVersion.Visible = false;
                }
                else if (StartMDI.settings.IsNewVersionAvailable(latestVer))
                {
                    StartMDI.log.writeToLog("New Version");
                    lblNewVersion.Visible = true;
                }
                else
                {
                    StartMDI.log.writeToLog("No new version");
                    lblNewVersion.Visible = false;
                }

                // BeginUpdate stops the tree from repainting while it is cleared and rebuilt;
                // EndUpdate after ExpandAll redraws it once.
                CompanyList.BeginUpdate();
                CompanyList.Nodes.Clear();

                // Uses the connection string at index 1 of the configuration collection. The
                // connection is never opened here because SqlDataAdapter.Fill opens a closed
                // connection itself and closes it again afterwards.
                SqlConnection sprovaConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand sprovaCommand = new SqlCommand("select * from organisation", sprovaConnection);
                DataSet myDataSet = new DataSet();

                // One adapter serves every query below. Its SelectCommand text is swapped before
                // each Fill, and its parameters are cleared first so an @OrgId or @CompanyId from
                // the previous query is not left in the command.
                SqlDataAdapter myCommand = new SqlDataAdapter(sprovaCommand);
                // Fill returns the number of rows loaded. rc is reused for every query, and each
                // loop checks it before reading Tables[0].
                int rc = myCommand.Fill(myDataSet);

                if (rc > 0)
                {
                    foreach (DataRow dr in myDataSet.Tables[0].Rows)
                    {
                        // The direct casts need non-null values of the exact column type; a NULL
                        // OrgId would throw and end the whole load through the catch.
                        int orgId = (int)dr["OrgId"];
                        string orgName = dr["Name"].ToString();
                        // The node text is trimmed, while nodeName keeps the raw database value.
                        System.Windows.Forms.TreeNode newNode = new System.Windows.Forms.TreeNode(orgName.Trim());
                        newNode.ImageIndex = 0;
                        newNode.SelectedImageIndex = 0;
                        // Overwritten on every organisation, so the last organisation read is the
                        // one selected after the build.
                        this.selectedTreeNode = newNode;

                        nodeinfo info = new nodeinfo();
                        info.orgId = orgId;
                        info.nodeName = orgName;
                        info.nodeType = ManPlanType.Organisation;
                        newNode.Tag = info;
                        CompanyList.Nodes.Add(newNode);

                        // Companies are loaded per organisation with a parameterised query bound
                        // to this organisation's id.
                        myCommand.SelectCommand.CommandText = "Select * from Company where OrgId = @OrgId";
                        myCommand.SelectCommand.Parameters.Clear();
                        myCommand.SelectCommand.Parameters.AddWithValue("@OrgId", orgId);

                        DataSet myDataSetCompany = new DataSet();
                        rc = myCommand.Fill(myDataSetCompany);

                        if (rc > 0)
                        {
                            foreach (DataRow drCompany in myDataSetCompany.Tables[0].Rows)
                            {
                                // Company nodes carry only the company id in their nodeinfo and
                                // use image 2; users and resources below copy that id into their
                                // own tags.
                                int compId = (int)drCompany["CompanyId"];
                                string compName = drCompany["Company"].ToString();
                                TreeNode companyNode = new TreeNode(compName.Trim());
                                nodeinfo cnode = new nodeinfo();
                                cnode.comId = compId;
                                cnode.nodeName = compName;
                                cnode.nodeType = ManPlanType.Company;

                                companyNode.Tag = cnode;
                                companyNode.ImageIndex = 2;
                                companyNode.SelectedImageIndex = 2;
                                newNode.Nodes.Add(companyNode);
                                // Both queries order users by LastName. With ShowOnlyActiveUsers
                                // set, rows with ActiveUser other than 1 are left out, so inactive
                                // users only appear when the setting is off.
                                if (StartMDI.settings.ShowOnlyActiveUsers)
                                {
                                    myCommand.SelectCommand.CommandText = "Select * from ManPlanUser where CompanyId = @CompanyId and ActiveUser = 1 order by LastName";
                                }
                                else
                                {
                                    myCommand.SelectCommand.CommandText = "Select * from ManPlanUser where CompanyId = @CompanyId order by LastName";
                                }
                                myCommand.SelectCommand.Parameters.Clear();
                                myCommand.SelectCommand.Parameters.AddWithValue("@CompanyId", compId);

                                DataSet myDSResources = new DataSet();
                                rc = myCommand.Fill(myDSResources);
                                // The parent's progress bar is reset for each company and sized to
                                // that company's user count. For example, 12 users make Maximum
                                // 12, and each user then advances it by one PerformStep.
                                mdi.tbStatusBar.Value = 0;
                                mdi.tbStatusBar.Maximum = rc;

                                if (rc > 0)
                                {
                                    foreach (DataRow drRes in myDSResources.Tables[0].Rows)
                                    {
                                        mdi.tbStatusBar.PerformStep();
                                        // Invalidate asks the bar to repaint after each step while
                                        // the loop is still running.
                                        mdi.tbStatusBar.Invalidate();
                                        int ResId = (int)drRes["UserId"];
                                        string ResName = drRes["FirstName"].ToString();
                                        string ResLastName = drRes["LastName"].ToString();
                                        // ActiveUser decides the icon: image 1 for active users,
                                        // image 6 for inactive ones.
                                        bool actUser = (bool)drRes["ActiveUser"];
                                        // The node shows the trimmed first and last names joined
                                        // by a space, while nodeName joins the untrimmed values.
                                        TreeNode resNode = new TreeNode(ResName.Trim() + " " + ResLastName.Trim());
                                        nodeinfo resinfo = new nodeinfo();
                                        // The user's tag carries its company id as well as its
                                        // user id, so a selected user node identifies its company
                                        // without walking up the tree.
                                        resinfo.comId = cnode.comId;
                                        resinfo.userId = ResId;
                                        resinfo.nodeName = ResName + " " + ResLastName;
                                        resinfo.nodeType = ManPlanType.ManPlanUser;
                                        resNode.Tag = resinfo;

                                        if (actUser)
                                        {
                                            resNode.ImageIndex = 1;
                                            resNode.SelectedImageIndex = 1;
                                        }
                                        else
                                        {
                                            resNode.ImageIndex = 6;
                                            resNode.SelectedImageIndex = 6;
                                        }
                                        companyNode.Nodes.Add(resNode);
                                    }
                                }
                                // Create resources node
                                mdi.tbStatusBar.Value = 0;
                                // Every company gets this group node, even one with no resources.
                                // Since it is added after the users, it appears as the company's
                                // last child.
                                TreeNode resourseNode = new TreeNode("Resurser");

                                nodeinfo rninfo = new nodeinfo();
                                rninfo.comId = compId;
                                rninfo.nodeName = "Resurser";
                                rninfo.nodeType = ManPlanType.ResourceGroup;

                                resourseNode.Tag = rninfo;

                                resourseNode.ImageIndex = 4;
                                resourseNode.SelectedImageIndex = 4;

                                companyNode.Nodes.Add(resourseNode);

                                // Resources for the company are loaded with a parameterised query
                                // and placed under the group node.
                                myCommand.SelectCommand.CommandText = "Select * from resourses where CompanyId = @CompanyId";
                                myCommand.SelectCommand.Parameters.Clear();
                                myCommand.SelectCommand.Parameters.AddWithValue("@CompanyId", compId);
                                DataSet myDSRes = new DataSet();

                                rc = myCommand.Fill(myDSRes);

                                if (rc > 0)
                                {
                                    foreach (DataRow drRes in myDSRes.Tables[0].Rows)
                                    {
                                        int ResId = (int)drRes["ResId"];
                                        string ResName = drRes["ResName"].ToString();

                                        TreeNode resourcesNode = new TreeNode(ResName.Trim());

                                        nodeinfo lanninfo = new nodeinfo();
                                        lanninfo.comId = cnode.comId;
                                        lanninfo.nodeName = ResName;
                                        lanninfo.resId = ResId;
                                        lanninfo.nodeType = ManPlanType.Resource;

                                        // Resource nodes use image 3 and carry both the company id
                                        // and their own resId.
                                        resourcesNode.ImageIndex = 3;
                                        resourcesNode.SelectedImageIndex = 3;
                                        resourcesNode.Tag = lanninfo;    // lagra id på noden
                                        resourseNode.Nodes.Add(resourcesNode);
                                    }
                                }
                            }
                        }
                    }
                }
                // Restores the normal cursor set to the wait cursor before the queries.
                Cursor.Current = Cursors.Default;
                CompanyList.ExpandAll();
                CompanyList.EndUpdate();
                // Selects the last organisation added. With an empty organisation table this is
                // the detached node the field started with.
                CompanyList.SelectedNode = selectedTreeNode;
                // Runs only after the tree is built, as the last step of a successful load.
                SetTextOnForm();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " Company_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // ******************   Slut: Company_Load *******************

        /// <summary>
        /// Rebuilds the whole tree the same way Company_Load does, but without a try block, so any
        /// SQL or cast exception goes to the caller. Clearing the nodes first drops the previous
        /// selection, and the selection ends on the last organisation. mdi must already be the
        /// parent form for the progress bar updates to reach its status bar.
        /// </summary>
        private void reloadTree()
        {
            this.CompanyList.BeginUpdate();

            this.CompanyList.Nodes.Clear();

            SqlConnection sprovaConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand sprovaCommand = new SqlCommand("select * from organisation", sprovaConnection);
            DataSet myDataSet = new DataSet();


            SqlDataAdapter myCommand = new SqlDataAdapter(sprovaCommand);
            int rc = myCommand.Fill(myDataSet);

            if (rc > 0)
            {
                foreach (DataRow dr in myDataSet.Tables[0].Rows)
                {
                    int orgId = (int)dr["OrgId"];
                    string orgName = dr["Name"].ToString();
                    System.Windows.Forms.TreeNode newNode = new System.Windows.Forms.TreeNode(orgName.Trim());
                    newNode.ImageIndex = 0;
                    newNode.SelectedImageIndex = 0;
                    this.selectedTreeNode = newNode;

                    nodeinfo info = new nodeinfo();
                    info.orgId = orgId;
                    info.nodeName = orgName;
                    info.nodeType = ManPlanType.Organisation;
                    newNode.Tag = info;
                    this.CompanyList.Nodes.Add(newNode);

                    myCommand.SelectCommand.CommandText = "Select * from Company where OrgId = @OrgId";
                    myCommand.SelectCommand.Parameters.Clear();
                    myCommand.SelectCommand.Parameters.AddWithValue("@OrgId", orgId);

                    DataSet myDataSetCompany = new DataSet();
                    rc = myCommand.Fill(myDataSetCompany);

                    if (rc > 0)
                    {
                        foreach (DataRow drCompany in myDataSetCompany.Tables[0].Rows)
                        {
                            int compId = (int)drCompany["CompanyId"];
                            string compName = drCompany["Company"].ToString();
                            TreeNode companyNode = new TreeNode(compName.Trim());
                            nodeinfo cnode = new nodeinfo();
                            cnode.comId = compId;
                            cnode.nodeName = compName;
                            cnode.nodeType = ManPlanType.Company;

                            companyNode.Tag = cnode;

                            companyNode.ImageIndex = 2;
                            companyNode.SelectedImageIndex = 2;
                            newNode.Nodes.Add(companyNode);
                            if (StartMDI.settings.ShowOnlyActiveUsers)
                            {
                                myCommand.SelectCommand.CommandText = "Select * from ManPlanUser where CompanyId = @CompanyId and ActiveUser = 1 order by LastName";
                            }
                            else
                            {
                                myCommand.SelectCommand.CommandText = "Select * from ManPlanUser where CompanyId = @CompanyId order by LastName";
                            }
                            myCommand.SelectCommand.Parameters.Clear();
                            myCommand.SelectCommand.Parameters.AddWithValue("@CompanyId", compId);

                            DataSet myDSResources = new DataSet();
                            rc = myCommand.Fill(myDSResources);
                            mdi.tbStatusBar.Value = 0;
                            mdi.tbStatusBar.Maximum = rc;
                            if (rc > 0)
                            {
                                foreach (DataRow drRes in myDSResources.Tables[0].Rows)
                                {
                                    mdi.tbStatusBar.PerformStep();
                                    mdi.tbStatusBar.Invalidate();
                                    int ResId = (int)drRes["UserId"];
                                    string ResName = drRes["FirstName"].ToString();
                                    string ResLastName = drRes["LastName"].ToString();
                                    bool actUser = (bool)drRes["ActiveUser"];
                                    TreeNode resNode = new TreeNode(ResName.Trim() + " " + ResLastName.Trim());
                                    nodeinfo resinfo = new nodeinfo();
                                    resinfo.comId = cnode.comId;
                                    resinfo.userId = ResId;
                                    resinfo.nodeName = ResName + " " + ResLastName;
                                    resinfo.nodeType = ManPlanType.ManPlanUser;
                                    resNode.Tag = resinfo;

                                    if (actUser)
                                    {
                                        resNode.ImageIndex = 1;
                                        resNode.SelectedImageIndex = 1;
                                    }
                                    else
                                    {
                                        resNode.ImageIndex = 6;
                                        resNode.SelectedImageIndex = 6;
                                    }
                                    companyNode.Nodes.Add(resNode);
                                }
                            }
                            // Create resources node
                            mdi.tbStatusBar.Value = 0;
                            TreeNode resourseNode = new TreeNode("Resurser");

                            nodeinfo rninfo = new nodeinfo();
                            rninfo.comId = compId;
                            rninfo.nodeName = "Resurser";
                            rninfo.nodeType = ManPlanType.ResourceGroup;

                            resourseNode.Tag = rninfo;

                            resourseNode.ImageIndex = 4;
                            resourseNode.SelectedImageIndex = 4;

                            companyNode.Nodes.Add(resourseNode);

                            myCommand.SelectCommand.CommandText = "Select * from resourses where CompanyId = @CompanyId";
                            myCommand.SelectCommand.Parameters.Clear();
                            myCommand.SelectCommand.Parameters.AddWithValue("@CompanyId", compId);
                            DataSet myDSRes = new DataSet();

                            rc = myCommand.Fill(myDSRes);

                            if (rc > 0)
                            {
                                foreach (DataRow drRes in myDSRes.Tables[0].Rows)
                                {
                                    int ResId = (int)drRes["ResId"];
                                    string ResName = drRes["ResName"].ToString();
                                    TreeNode resourcesNode = new TreeNode(ResName.Trim());
                                    nodeinfo lanninfo = new nodeinfo();
                                    lanninfo.comId = cnode.comId;
                                    lanninfo.nodeName = ResName;
                                    lanninfo.resId = ResId;
                                    lanninfo.nodeType = ManPlanType.Resource;

                                    resourcesNode.ImageIndex = 3;
                                    resourcesNode.SelectedImageIndex = 3;
                                    resourcesNode.Tag = lanninfo;    // lagra id på noden
                                    resourseNode.Nodes.Add(resourcesNode);
                                }
                            }
                        }
                    }
                }
            }
            // Resets the cursor to the default even though this method never sets the wait cursor
            // itself.
            Cursor.Current = Cursors.Default;
            this.CompanyList.ExpandAll();
            this.CompanyList.EndUpdate();
            this.CompanyList.SelectedNode = this.selectedTreeNode;
        }

        /// <summary>
        /// Sets each of the three new-item buttons to show its icon at 16 by 16 without scaling and
        /// gives it a localized tooltip (1060, 1232, 1290). It then adds the buttons to
        /// spellsButtons and joins that strip to the parent's top area. The buttons are created in
        /// Company_Load, so this must run after it.
        /// </summary>
        private void createSpellsToolBar() //lagar till pass till verktygsfönstret
        {
            // Casts the parent directly, so this throws unless the form is hosted in a StartMDI.
            StartMDI parentMdi = (StartMDI)this.ParentForm;
            Size tbIconSize = new Size(16, 16);

            newSpell.ToolTipText = lang.getLngString(1060, StartMDI.settings.Language);
            newSpell.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            newSpell.Size = tbIconSize;

            newRepeatableSpell.ToolTipText = lang.getLngString(1232, StartMDI.settings.Language);
            newRepeatableSpell.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            newRepeatableSpell.Size = tbIconSize;

            newEvent.ToolTipText = lang.getLngString(1290, StartMDI.settings.Language);
            newEvent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            newEvent.Size = tbIconSize;

            spellsButtons.Items.Add(this.newSpell);
            spellsButtons.Items.Add(this.newRepeatableSpell);
            spellsButtons.Items.Add(this.newEvent);

            // Join hands spellsButtons to the parent's tspTop, which places the strip in the
            // parent window instead of on this form.
            parentMdi.tspTop.Join(spellsButtons);
            spellsButtons.Visible = true;

        }

    }
}
