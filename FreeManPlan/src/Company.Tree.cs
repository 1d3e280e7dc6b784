/*
 * Builds and localizes the Company form's calendar toolbar and menus, and handles the company
 * tree's selection, right-click menu, deletion, new-resource and date-change events. createToolBar
 * puts the calendar buttons and hosted controls on a strip and joins it to the MDI parent's top
 * panel. The tree handlers keep activeNodeInfo, oldActiveNodeInfo and SelectedNode in step with
 * the tree and then call showNodeInfo, which reads that shared state. clearForm hides every editor
 * and calendar panel and disables the date controls; a caller then shows only the panel its mode
 * needs. Most handlers log on entry and turn any exception into a log line plus an error box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using se.alvotix.FreeManPlan.UserControls;


namespace se.alvotix.FreeManPlan
{
    public partial class Company : Form
    {
        /// <summary>
        /// Toolbar med knappar
        /// </summary>
        private void createToolBar()
        {
            // The cast needs ParentForm to be a StartMDI. Any other parent throws
            // InvalidCastException, and a null parent fails later at Join. This method has no
            // try/catch, so either error goes to the caller.
            StartMDI parent = (StartMDI)this.ParentForm;
            // Clearing first means a repeated call starts from an empty strip and does not append
            // a second set of items after the first.
            calenderButtons.Items.Clear();

            // Each button below gets this 16 by 16 size. With ImageScaling set to None, the icon
            // is drawn at its own size and is not stretched to fit the button.
            System.Drawing.Size iStandardSize = new System.Drawing.Size(16, 16);
            // printSpell is the only button built here, with its icon and click handler, so each
            // call makes a new instance. The other buttons are existing fields that are only set
            // up here.
            printSpell = new ToolStripButton(null, icons.PrintHS, btnPrintAllSpellsInCalender_Click);
            // The six separators split the strip into its groups, in the order they are added
            // further down.
            ToolStripSeparator ToolStripSeparator1 = new ToolStripSeparator();
            ToolStripSeparator ToolStripSeparator2 = new ToolStripSeparator();
            ToolStripSeparator ToolStripSeparator3 = new ToolStripSeparator();
            ToolStripSeparator ToolStripSeparator4 = new ToolStripSeparator();
            ToolStripSeparator ToolStripSeparator5 = new ToolStripSeparator();
            ToolStripSeparator ToolStripSeparator6 = new ToolStripSeparator();

            // Each tooltip is looked up by its text number for the language in StartMDI.settings,
            // so the toolbar follows the chosen language whenever it is rebuilt.
            cbSpells.ToolTipText = lang.getLngString(1003, StartMDI.settings.Language);
            showDay.ToolTipText = lang.getLngString(1304, StartMDI.settings.Language);
            showDay.ImageScaling = ToolStripItemImageScaling.None;
            showDay.Size = iStandardSize;
            showWeek.ToolTipText = lang.getLngString(1305, StartMDI.settings.Language);
            showWeek.ImageScaling = ToolStripItemImageScaling.None;
            showWeek.Size = iStandardSize;
            showMonth.ToolTipText = lang.getLngString(1306, StartMDI.settings.Language);
            showMonth.ImageScaling = ToolStripItemImageScaling.None;
            showMonth.Size = iStandardSize;
            btnSaveAllSpellsInCalender.ToolTipText = lang.getLngString(1022, StartMDI.settings.Language);
            btnSaveAllSpellsInCalender.ImageScaling = ToolStripItemImageScaling.None;
            btnSaveAllSpellsInCalender.Size = iStandardSize;
            btnUndo.ToolTipText = lang.getLngString(1345, StartMDI.settings.Language);
            btnUndo.ImageScaling = ToolStripItemImageScaling.None;
            btnUndo.Size = iStandardSize;
            btnRedo.ToolTipText = lang.getLngString(1346, StartMDI.settings.Language);
            btnRedo.ImageScaling = ToolStripItemImageScaling.None;
            btnRedo.Size = iStandardSize;
            printSpell.ToolTipText = lang.getLngString(1061, StartMDI.settings.Language);
            printSpell.ImageScaling = ToolStripItemImageScaling.None;
            printSpell.Size = iStandardSize;
            validate.ToolTipText = lang.getLngString(1383, StartMDI.settings.Language);
            validate.ImageScaling = ToolStripItemImageScaling.None;
            validate.Size = iStandardSize;
            ExactPos.ToolTipText = lang.getLngString(1055, StartMDI.settings.Language);
            ExactPos.ImageScaling = ToolStripItemImageScaling.None;
            ExactPos.Size = iStandardSize;
            floatingPos.ToolTipText = lang.getLngString(1056, StartMDI.settings.Language);
            floatingPos.ImageScaling = ToolStripItemImageScaling.None;
            floatingPos.Size = iStandardSize;
            ShowCalendar.ToolTipText = lang.getLngString(1001, StartMDI.settings.Language);
            ShowCalendar.ImageScaling = ToolStripItemImageScaling.None;
            ShowCalendar.Size = iStandardSize;
            ShowProperties.ToolTipText = lang.getLngString(1054, StartMDI.settings.Language);
            ShowProperties.ImageScaling = ToolStripItemImageScaling.None;
            ShowProperties.Size = iStandardSize;
            showSpell.ToolTipText = lang.getLngString(1132, StartMDI.settings.Language);
            showSpell.ImageScaling = ToolStripItemImageScaling.None;
            showSpell.Size = iStandardSize;
            showEvent.ToolTipText = lang.getLngString(1309, StartMDI.settings.Language);
            showEvent.ImageScaling = ToolStripItemImageScaling.None;
            showEvent.Size = iStandardSize;
            navBack.ToolTipText = lang.getLngString(1308, StartMDI.settings.Language);
            navBack.ImageScaling = ToolStripItemImageScaling.None;
            navBack.Size = iStandardSize;
            navForw.ToolTipText = lang.getLngString(1307, StartMDI.settings.Language);
            navForw.ImageScaling = ToolStripItemImageScaling.None;
            navForw.Size = iStandardSize;

            // The order of the Add calls is the left-to-right order on the strip: save, undo, redo
            // and print; then the day, week and month views and validate; then the spell combo;
            // then the date picker, back, forward and week number; then exact and floating
            // position; then calendar and properties; then spell and event.
            calenderButtons.Items.Add(btnSaveAllSpellsInCalender);
            calenderButtons.Items.Add(btnUndo);
            calenderButtons.Items.Add(btnRedo);
            calenderButtons.Items.Add(printSpell);
            calenderButtons.Items.Add(ToolStripSeparator1);
            calenderButtons.Items.Add(showDay);
            calenderButtons.Items.Add(showWeek);
            calenderButtons.Items.Add(showMonth);
            calenderButtons.Items.Add(showMonth);
            calenderButtons.Items.Add(validate);
            calenderButtons.Items.Add(ToolStripSeparator2);
            calenderButtons.Items.Add(cbSpells);
            calenderButtons.Items.Add(ToolStripSeparator3);
            // picDate and WeekNo are ordinary controls, so they must be wrapped in a
            // ToolStripControlHost to sit in the strip. Each host gets its own tooltip because the
            // host, not the control, shows it on the strip.
            ToolStripControlHost picDateHost = new ToolStripControlHost(this.picDate);
            picDateHost.ToolTipText = lang.getLngString(1001, StartMDI.settings.Language);
            ToolStripControlHost WeekNoHost = new ToolStripControlHost(this.WeekNo);
            WeekNoHost.ToolTipText = lang.getLngString(1033, StartMDI.settings.Language);
            calenderButtons.Items.Add(picDateHost);
            calenderButtons.Items.Add(navBack);
            calenderButtons.Items.Add(navForw);
            calenderButtons.Items.Add(WeekNoHost);
            calenderButtons.Items.Add(ToolStripSeparator4);
            calenderButtons.Items.Add(ExactPos);
            calenderButtons.Items.Add(floatingPos);
            calenderButtons.Items.Add(ToolStripSeparator5);
            calenderButtons.Items.Add(ShowCalendar);
            calenderButtons.Items.Add(ShowProperties);
            calenderButtons.Items.Add(ToolStripSeparator6);
            calenderButtons.Items.Add(showSpell);
            calenderButtons.Items.Add(showEvent);

            // The calendar toolbar is joined to the MDI parent's top panel, so the buttons show in
            // the main window and not on this form. It gets its size first: under Mono a strip that
            // the panel both resizes and moves falls back to the panel's left edge, over the
            // new-spell strip joined before it.
            calenderButtons.Size = calenderButtons.GetPreferredSize(System.Drawing.Size.Empty);
            parent.tspTop.Join(calenderButtons);
            calenderButtons.Visible = true;
        }

        /// <summary>
        /// Sätter Strings på formen enligt valt språk.
        /// </summary>
        private void SetTextOnForm()
        {
            // A failure on any assignment skips all the texts after it. The exception is logged
            // and shown in an error box whose title is a localized text followed by the method
            // name.
            try
            {
                StartMDI.log.writeToLog("Begin Company - SetTextOnForm");

                this.Text = lang.getLngString(1032, StartMDI.settings.Language);
                lblSumBreaks.Text = (lang.getLngString(1051, StartMDI.settings.Language));
                lblSumTime.Text = (lang.getLngString(1052, StartMDI.settings.Language));
                lblRealTime.Text = (lang.getLngString(1053, StartMDI.settings.Language));
                lblNewVersion.Text = (lang.getLngString(1057, StartMDI.settings.Language));

                // Context menu entries are set by position, so these indices must match the item
                // order in contextMenuNodes. Indices 1, 7 and 12 are not set here. An index past
                // the end throws ArgumentOutOfRangeException, which the catch below shows.
                contextMenuNodes.Items[0].Text = lang.getLngString(1023, StartMDI.settings.Language);
                contextMenuNodes.Items[2].Text = lang.getLngString(1231, StartMDI.settings.Language);
                contextMenuNodes.Items[3].Text = lang.getLngString(1058, StartMDI.settings.Language);
                contextMenuNodes.Items[4].Text = lang.getLngString(1059, StartMDI.settings.Language);
                contextMenuNodes.Items[5].Text = lang.getLngString(1060, StartMDI.settings.Language);
                contextMenuNodes.Items[6].Text = lang.getLngString(1290, StartMDI.settings.Language);
                contextMenuNodes.Items[8].Text = lang.getLngString(1230, StartMDI.settings.Language);
                contextMenuNodes.Items[9].Text = lang.getLngString(1122, StartMDI.settings.Language);
                contextMenuNodes.Items[10].Text = lang.getLngString(1118, StartMDI.settings.Language);
                contextMenuNodes.Items[11].Text = lang.getLngString(1232, StartMDI.settings.Language);
                contextMenuNodes.Items[13].Text = lang.getLngString(1054, StartMDI.settings.Language);
                contextMenuNodes.Items[14].Text = lang.getLngString(1001, StartMDI.settings.Language);
                contextMenuNodes.Items[15].Text = lang.getLngString(1121, StartMDI.settings.Language);
                contextMenuNodes.Items[16].Text = lang.getLngString(1291, StartMDI.settings.Language);

                fileToolStripMenuItem.Text = lang.getLngString(1063, StartMDI.settings.Language);
                sparaToolStripMenuItem.Text = lang.getLngString(1064, StartMDI.settings.Language);
                visaToolStripMenuItem.Text = lang.getLngString(1065, StartMDI.settings.Language);
                // These two menu items use the same text numbers as the ShowProperties and
                // ShowCalendar tooltips, so menu and toolbar read alike.
                egenskaperToolStripMenuItem1.Text = lang.getLngString(1054, StartMDI.settings.Language);
                kalenderToolStripMenuItem1.Text = lang.getLngString(1001, StartMDI.settings.Language);
                verktygToolStripMenuItem.Text = lang.getLngString(1066, StartMDI.settings.Language);
                sparaSomChemamallToolStripMenuItem.Text = lang.getLngString(1138, StartMDI.settings.Language);
            }
            catch (Exception e)
            {
                StartMDI.log.writeToLog("Exception:" + e.Message);
                MessageBox.Show(e.Message, lang.getLngString(1144, StartMDI.settings.Language) + " SetTextOnForm", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Eventmetod för att hämta den valda noden.
        /// </summary>
        private void CompanyList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - CompanyList_AfterSelect");

                // The old value is saved before it is overwritten, so oldActiveNodeInfo always
                // holds the node that was active before this selection.
                oldActiveNodeInfo = activeNodeInfo;
                // A node with no Tag gives a null activeNodeInfo. A Tag of another type makes the
                // cast throw, and the catch shows it. showNodeInfo then reads the new state.
                activeNodeInfo = (nodeinfo)e.Node.Tag;
                SelectedNode = CompanyList.SelectedNode;
                this.showNodeInfo();
            }
            catch (Exception e1)
            {
                StartMDI.log.writeToLog("Exception:" + e1.Message);
                MessageBox.Show(e1.Message, lang.getLngString(1144, StartMDI.settings.Language) + " CompanyList_AfterSelect", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Eventmetod för att hämta den valde noden när höger knapp används.
        /// </summary>
        private void CompanyList_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - CompanyList_MouseDown");

                // A right click hit-tests the point. Clicking empty space returns null and opens
                // no menu. Setting SelectedNode to a different node raises AfterSelect, so
                // activeNodeInfo is updated before the menu opens.
                if (e.Button == MouseButtons.Right)
                {
                    TreeNode node = CompanyList.GetNodeAt(e.X, e.Y);
                    if (node != null)
                    {
                        CompanyList.SelectedNode = CompanyList.GetNodeAt(e.X, e.Y);
                        node.ContextMenuStrip = contextMenuNodes;
                        contextMenuNodes.Show();
                    }
                }

                // A left click on a different node is left to AfterSelect, so this branch only
                // needs to handle the node that is already selected.
                if (e.Button == MouseButtons.Left)
                {
                    TreeNode node = CompanyList.GetNodeAt(e.X, e.Y);
                    if (node != null && node == CompanyList.SelectedNode)
                    {
                        // A left click on the node that is already selected updates activeNodeInfo
                        // here. A click on another node is left to AfterSelect, which saves the old value.
                        activeNodeInfo = (nodeinfo)node.Tag;
                    }
                }
            }
            catch (Exception e1)
            {
                StartMDI.log.writeToLog("Exception:" + e1.Message);
                MessageBox.Show(e1.Message, lang.getLngString(1144, StartMDI.settings.Language) + " CompanyList_MouseDown", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region contextHantering

        /// <summary>
        /// Eventmetod för att ta bort ett objekt.
        /// </summary>
        private void DelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - DelToolStripMenuItem_Click");

                // With no node selected, currSelectedNode is null and reading Tag throws. The
                // catch below shows that in the error box. A node with a null Tag is skipped
                // without any action.
                TreeNode currSelectedNode = CompanyList.SelectedNode;
                bool bRemoved = false;
                if (currSelectedNode.Tag != null)
                {
                    nodeinfo node = (nodeinfo)currSelectedNode.Tag;

                    // Only companies, employees and resources can be deleted here. Resource group
                    // and organisation nodes, and any other type, leave bRemoved false, so the node
                    // stays in the tree.
                    switch (node.nodeType)
                    {
                        case ManPlanType.Company:
                            bRemoved = ucCompany1.delCompany(node.comId);
                            break;
                        case ManPlanType.ManPlanUser:
                            bRemoved = ucEmployee1.delEmployee(node.comId, node.userId);
                            break;
                        case ManPlanType.Resource:
                            bRemoved = ucResourses1.delResourses(node.resId, node.comId);
                            break;
                        case ManPlanType.ResourceGroup:
                            break;
                        case ManPlanType.Organisation:
                            break;
                    }

                    // The tree node is removed only after the matching control reports the delete
                    // as done. A refused or failed delete leaves the tree as it was.
                    if (bRemoved)
                    {
                        currSelectedNode.Remove();
                    }
                }
            }
            catch (Exception e1)
            {
                StartMDI.log.writeToLog("Exception:" + e1.Message);
                MessageBox.Show(e1.Message, lang.getLngString(1144, StartMDI.settings.Language) + " DelToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Eventmetod för att skapa ny resurs
        /// </summary>
        private void NewResToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - NewResToolStripMenuItem_Click");

                // clearForm runs first, so any other node type is left with an empty form. If
                // activeNodeInfo is null, reading nodeType throws and the catch shows it.
                clearForm();
                // A new resource is started only when the active node is a resource group node.
                // For any other node, clearForm has already hidden every panel, so the form is left
                // empty.
                ManPlanType nodeType = activeNodeInfo.nodeType;
                if (nodeType == ManPlanType.ResourceGroup)
                {
                    // While a new resource is being entered, the Calendar button is enabled,
                    // Properties is disabled and only the resource editor is visible. picDate was
                    // already disabled by clearForm and is set again here.
                    ShowCalendar.Enabled = true;
                    ShowProperties.Enabled = false;
                    // The new resource gets the company id from the resource group node's nodeinfo.
                    ucResourses1.newResourses(activeNodeInfo.comId);
                    ucCompany1.Visible = false;
                    ucEmployee1.Visible = false;
                    ucResourses1.Visible = true;
                    weeklyCalendar1.Visible = false;
                    monthlyCalendar1.Visible = false;
                    dailyCalendar1.Visible = false;
                    picDate.Enabled = false;
                }
            }
            catch (Exception e1)
            {
                StartMDI.log.writeToLog("Exception:" + e1.Message);
                MessageBox.Show(e1.Message, lang.getLngString(1144, StartMDI.settings.Language) + " NewResToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Eventmetod för när man sparat ny resurs
        /// </summary>
        private void ucResourses1_SubmitClicked()
        {
            // Runs after a new resource is saved. The three editor panels are hidden before
            // showNodeInfo and changeToCalendar run, and the tree is reloaded last so it lists the
            // saved resource.
            try
            {
                StartMDI.log.writeToLog("Begin Company - ucResourses1_SubmitClicked");

                ucCompany1.Visible = false;
                ucEmployee1.Visible = false;
                ucResourses1.Visible = false;

                showNodeInfo();
                // changeToCalendar is called directly as a handler, with this form as sender and
                // null event args.
                changeToCalendar(this, null);
                reloadTree();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " ucResourses1_SubmitClicked", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Eventmetod för att detektera att ett datum har ändrats i calendern.
        /// Uppdaterar formuläret om datumet ändrats.
        /// </summary>
        private void picDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Begin Company - picDate_ValueChanged");

                // The invariant culture's calendar is used so the week number does not depend on
                // the machine's regional settings.
                System.Globalization.Calendar cal = System.Globalization.CultureInfo.InvariantCulture.Calendar;
                int iWeek = cal.GetWeekOfYear(picDate.Value, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
                // Week numbers use the invariant calendar with FirstDay and Monday, so week 1 is
                // the week holding January 1 even when it has a single day in it. For example, a
                // year that starts on a Sunday puts January 1 alone in week 1 and Monday January 2
                // in week 2. This can differ from ISO weeks, and late December can come out as
                // week 53 or 54, so WeekNo's Maximum must allow that or setting Value throws and
                // the exception box shows. The week is recorded first, so WeekNo_ValueChanged does
                // not take this change for the user stepping the week and move the date again.
                selectedWeek = iWeek;
                WeekNo.Value = iWeek;
                
                // The chosen date is stored in frmSettings.SelectedDate and written to the status
                // bar as year-month-day with a four-digit year, e.g. "yyyy-MM-dd". showNodeInfo
                // then redraws the active node for that date.
                frmSettings.SelectedDate = picDate.Value;
                mdi.tbStatus1.Text = picDate.Value.ToString("yyyy-MM-dd");
                showNodeInfo();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " picDate_ValueChanged", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rensar formen genom att sätta alla element till invisible.
        /// </summary>
        private void clearForm()
        {
            // Puts the form into an empty state: all three editors and all three calendar views
            // are hidden, date and week navigation, save and the spell combo are disabled, and the
            // time summary and spellMeter1 are hidden. There is no try/catch here, so an exception
            // goes to the calling handler.
            StartMDI.log.writeToLog("Begin Company - clearForm");
            ucCompany1.Visible = false;
            ucEmployee1.Visible = false;
            ucResourses1.Visible = false;
            weeklyCalendar1.Visible = false;
            monthlyCalendar1.Visible = false;
            dailyCalendar1.Visible = false;

            // The toolbar controls are disabled, not hidden, so the strip keeps its layout while
            // no calendar is shown.
            picDate.Enabled = false;
            btnSaveAllSpellsInCalender.Enabled = false;
            WeekNo.Enabled = false;
            navBack.Enabled = false;
            navForw.Enabled = false;
            cbSpells.Enabled = false;

            // The labels and their text boxes are hidden in pairs, so no label is left without its
            // box.
            lblRealTime.Visible = false;
            lblSumBreaks.Visible = false;
            lblSumTime.Visible = false;
            tbRealTime.Visible = false;
            tbSumBreaks.Visible = false;
            tbSumTime.Visible = false;

            spellMeter1.Visible = false;
        }
        #endregion
    }
}
