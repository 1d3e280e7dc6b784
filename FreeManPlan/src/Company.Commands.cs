/*
 * Event handlers for the Company form connect the calendar controls, toolbar buttons and menus to
 * modal dialogs and to the view settings. Handlers that edit an existing shift or event first save
 * every shift in the calendar through btnSaveAllSpellsInCalender_Click. They then show the dialog
 * modally and call showNodeInfo to redraw from activeNodeInfo, so the redraw picks up whatever the
 * dialog changed. View state is held in static frmSettings properties: the period, calendar or
 * properties mode, the filter and the drag-and-drop mode. Handlers set these properties, update
 * paired buttons and menu checks, and redraw. Activation fills the MDI parent's status fields from
 * those settings, and deactivation clears them.
 */
namespace se.alvotix.FreeManPlan {
    using System;
    using System.Windows.Forms;

    public partial class Company : System.Windows.Forms.Form {
        /// <summary>
        /// Saves all shifts in the calendar before opening the shift dialog, so edits still on
        /// screen are written first. ShowDialog blocks until the dialog closes, so showNodeInfo
        /// only redraws after the dialog's changes are done. Any exception is logged and shown in a
        /// message box captioned with localized string 1144.
        /// </summary>
        private void dailyCalendar1_ChangeSpell(object sender, clSpell sp) {
            try { 
                StartMDI.log.writeToLog("Begin Company - dayilyCalendar1_ChangeSpell");
                this.btnSaveAllSpellsInCalender_Click(this, null);
                NewSpells d = new NewSpells(sp);
                d.ShowDialog();
                this.showNodeInfo();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " monthlyCalendar1_ChangeSpell", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Follows the same save, modal edit and redraw sequence as the daily handler, for the
        /// monthly calendar.
        /// </summary>
        private void monthlyCalendar1_ChangeSpell(object sender, clSpell sp) {
            try {
                StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_ChangeSpell");
                this.btnSaveAllSpellsInCalender_Click(this, null);
                NewSpells d = new NewSpells(sp);
                d.ShowDialog();
                this.showNodeInfo();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " monthlyCalendar1_ChangeSpell", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Passes the target string to Process.Start, which hands it to the operating system shell
        /// to open with the default program.
        /// </summary>
        private void lblNewVersion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            StartMDI.log.writeToLog("Begin Company - lblNewVersion_LinkClicked");
            System.Diagnostics.Process.Start("www.vendor-site.example");
        }

        /// <summary>
        /// Redraws first, then brings the menu checks and toolbar buttons into line with the stored
        /// CalendarViewType without changing it. The button for the active mode is disabled and its
        /// menu items are checked.
        /// </summary>
        private void rbCalender_CheckedChanged(object sender, System.EventArgs e) {
            StartMDI.log.writeToLog("Begin Company - rbCalender_CheckedChanged");
            showNodeInfo();
            if (frmSettings.CalendarViewType == CalendarView.Calendar) {
                this.egenskaperToolStripMenuItem1.Checked = false;
                this.kalenderToolStripMenuItem1.Checked = true;
                ShowCalendar.Enabled = false;
                ShowProperties.Enabled = true;
                this.schemaToolStripMenuItem.Checked = true;
                this.egenskaperToolStripMenuItem.Checked = false;
            }
            else {
                ShowCalendar.Enabled = true;
                ShowProperties.Enabled = false;
                this.egenskaperToolStripMenuItem1.Checked = true;
                this.kalenderToolStripMenuItem1.Checked = false;
                this.schemaToolStripMenuItem.Checked = false;
                this.egenskaperToolStripMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Hides all three editors before redrawing. It then switches to calendar view, which calls
        /// showNodeInfo again, and reloads the tree so the saved employee shows in it.
        /// </summary>
        private void ucEmployee1_SubmitClicked() {
            StartMDI.log.writeToLog("Begin Company - ucEmployee1_SubmitClicked");
            ucCompany1.Visible = false;
            ucEmployee1.Visible = false;
            ucResourses1.Visible = false;
            showNodeInfo();
            this.changeToCalendar(this, null);
            this.reloadTree();
        }

        /// <summary>
        /// Runs the same close-editor, calendar and tree-reload steps as the employee submit
        /// handler, after a company is saved.
        /// </summary>
        private void ucCompany1_SubmitClicked() {
            StartMDI.log.writeToLog("Begin Company - ucCompany1_SubmitClicked");
            ucCompany1.Visible = false;
            ucEmployee1.Visible = false;
            ucResourses1.Visible = false;
            showNodeInfo();
            this.changeToCalendar(this, null);
            this.reloadTree();
        }

        private void newComToolStripMenuItem_Click(object sender, System.EventArgs e) {
            try { 
                StartMDI.log.writeToLog("Begin Company - newComToolStripMenuItem_Click");
                // The form is cleared even when no company is created, so a non-organisation node
                // or a license refusal leaves an empty form.
                this.clearForm();

                // Companies can only be added under an organisation node; any other node type does
                // nothing.
                if (activeNodeInfo.nodeType == ManPlanType.Organisation) {
                    // Counts the existing companies with noOfCompanies(1) and passes that count,
                    // with the license held in settings, to canUserAddCom to decide whether
                    // another company is allowed.
                    clLic lic = new clLic();
                    ClCompany c = new ClCompany();
                    int noOfCompanies = c.noOfCompanies(1);
                    bool canAddCompany = lic.canUserAddCom(StartMDI.settings.Lic, noOfCompanies);

                    // If the license allows it, the company editor starts a new company for the
                    // selected organisation and is the only panel shown. The calendars are hidden
                    // and the date picker is disabled while editing. If the license refuses, a
                    // fixed message box reports the limit and nothing else changes.
                    if (canAddCompany) {
                        ucCompany1.newCompany(this.activeNodeInfo.orgId);
                        ucCompany1.Visible = true;
                        ucEmployee1.Visible = false;
                        ucResourses1.Visible = false;
                        weeklyCalendar1.Visible = false;
                        monthlyCalendar1.Visible = false;
                        picDate.Enabled = false;
                    }
                    else
                        MessageBox.Show("Licensen tillåter inte att du skapar fler företag\n Kontakta ManPlan om du vill utöka din licens");
                }
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " newComToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Routes to changeToCalendar, the same method the toolbar uses, so menu checks and buttons
        /// stay consistent.
        /// </summary>
        private void kalenderToolStripMenuItem1_Click(object sender, System.EventArgs e) {
            StartMDI.log.writeToLog("Begin Company - kalenderToolStripMenuItem1_Click");
            this.changeToCalendar(this, null);
        }

        /// <summary>
        /// Routes to changeToProperties, which sets the properties mode and updates the paired menu
        /// checks and buttons.
        /// </summary>
        private void egenskaperToolStripMenuItem1_Click(object sender, System.EventArgs e) {
            StartMDI.log.writeToLog("Begin Company - egenskaperToolStripMenuItem1_Click");
            this.changeToProperties(this, null);
        }

        /// <summary>
        /// Saves all shifts currently in the calendar, the same as the save toolbar button.
        /// </summary>
        private void sparaToolStripMenuItem_Click(object sender, System.EventArgs e) {
            StartMDI.log.writeToLog("Begin Company - sparaToolStripMenuItem_Click");
            this.btnSaveAllSpellsInCalender_Click(this, null);
        }

        /// <summary>
        /// Opens a dialog for a new repeating shift, built from the active tree node. The calendar
        /// is redrawn only after the dialog closes.
        /// </summary>
        private void nyttÅterkommandePassToolStripMenuItem_Click(object sender, System.EventArgs e) {
            StartMDI.log.writeToLog("Begin Company - nyttÅterkommandePassToolStripMenuItem_Click");
            RepetableSpell rp = new RepetableSpell(activeNodeInfo);
            rp.ShowDialog();
            this.showNodeInfo();
        }

        /// <summary>
        /// Saves the calendar, opens the repeating-shift dialog for the clicked shift, and redraws
        /// once it closes.
        /// </summary>
        private void weeklyCalendar1_ChangeRepSpell(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ChangeRepSpell");
            this.btnSaveAllSpellsInCalender_Click(this, null);
            RepetableSpell rp = new RepetableSpell(sp);
            rp.ShowDialog();
            this.showNodeInfo();
        }

        /// <summary>
        /// Shows the shift's properties dialog. Unlike the change handlers, it neither saves
        /// beforehand nor redraws afterwards.
        /// </summary>
        private void dailyCalendar1_ShowProperies(object sender, clSpell sp) { 
            StartMDI.log.writeToLog("Begin Company - dailyCalendar1_ShowProperies");
            ShowSpellProperties d = new ShowSpellProperties(sp);
            d.ShowDialog();
        }


        /// <summary>
        /// Shows the same properties dialog for a shift clicked in the weekly view, again without
        /// saving or redrawing.
        /// </summary>
        private void weeklyCalendar1_ShowProperies(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ShowProperies");
            ShowSpellProperties d = new ShowSpellProperties(sp);
            d.ShowDialog();
        }

        /// <summary>
        /// Calls AskToSaveSpells rather than saving unconditionally, so the user decides about
        /// pending edits before showNodeInfo reloads the view.
        /// </summary>
        private void weeklyCalendar1_ReloadCalender(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ReloadCalender");
            this.AskToSaveSpells();
            showNodeInfo();
        }

        /// <summary>
        /// Runs the repeating-shift edit sequence for the daily view: save, modal dialog, then
        /// redraw.
        /// </summary>
        private void dailyCalendar1_ChangeRepSpell(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ChangeRepSpell");
            this.btnSaveAllSpellsInCalender_Click(this, null);
            RepetableSpell rp = new RepetableSpell(sp);
            rp.ShowDialog();
            this.showNodeInfo();
        }

        /// <summary>
        /// Runs the same repeating-shift edit sequence for the monthly view.
        /// </summary>
        private void monthlyCalendar1_ChangeRepSpell(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ChangeRepSpell");
            this.btnSaveAllSpellsInCalender_Click(this, null);
            RepetableSpell rp = new RepetableSpell(sp);
            rp.ShowDialog();
            this.showNodeInfo();
        }

        /// <summary>
        /// Opens the properties dialog for a shift from the monthly view, with no save and no
        /// redraw.
        /// </summary>
        private void monthlyCalendar1_ShowProperies(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ShowProperies");
            ShowSpellProperties d = new ShowSpellProperties(sp);
            d.ShowDialog();
        }

        /// <summary>
        /// Offers to save pending edits, then redraws the daily view.
        /// </summary>
        private void dailyCalendar1_ReloadCalender(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - dailyCalendar1_ReloadCalender");
            this.AskToSaveSpells();
            this.showNodeInfo();
        }

        /// <summary>
        /// Offers to save pending edits, then redraws the monthly view.
        /// </summary>
        private void monthlyCalendar1_ReloadCalender(object sender, clSpell sp) {
            StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ReloadCalender");
            this.AskToSaveSpells();
            this.showNodeInfo();
        }

        /// <summary>
        /// Opens template administration modally. No redraw follows.
        /// </summary>
        private void sparaSomChemamallToolStripMenuItem_Click(object sender, System.EventArgs e) {
            StartMDI.log.writeToLog("Begin Company - sparaSomChemamallToolStripMenuItem_Click");
            TemplateAdministration ta = new TemplateAdministration();
            ta.ShowDialog();
        }

        /// <summary>
        /// Opens the message-sending dialog for the active node, modally.
        /// </summary>
        private void skickaSMSToolStripMenuItem_Click(object sender, System.EventArgs e) {
            StartMDI.log.writeToLog("Begin Company - skickaSMSToolStripMenuItem_Click");
            SendMsg smsTime = new SendMsg(activeNodeInfo);
            smsTime.ShowDialog();
        }

        /// <summary>
        /// A second menu entry that routes to the same properties switch.
        /// </summary>
        private void egenskaperToolStripMenuItem_Click(object sender, System.EventArgs e) {
            this.changeToProperties(this, null);
        }

        /// <summary>
        /// A second menu entry that routes to the same calendar switch.
        /// </summary>
        private void schemaToolStripMenuItem_Click(object sender, System.EventArgs e) {
            this.changeToCalendar(this, null);
        }

        /// <summary>
        /// Opens the messages window as a non-modal MDI child with the company id as ObjId. ObjId
        /// is set before Show, and each click creates a new window.
        /// </summary>
        private void meddelandenToolStripMenuItem_Click(object sender, System.EventArgs e) {
            showMessages messages= new showMessages();
            messages.ObjId = activeNodeInfo.comId;
            messages.MdiParent = this.ParentForm;
            messages.Show();
        }

        /// <summary>
        /// Acts only when the selected node is of type ManPlanUser; any other node type does
        /// nothing. ObjId is set before ShowSpellForEmp runs, and both happen before the dialog is
        /// shown.
        /// </summary>
        private void publiceraPassPåManPlanseToolStripMenuItem_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("Company - publiceraPassPåManPlanseToolStripMenuItem_Click");

                if (activeNodeInfo.nodeType == ManPlanType.ManPlanUser) {
                    ShowSpellsForPeriod d = new ShowSpellsForPeriod();
                    d.ObjId = activeNodeInfo.userId;
                    d.ShowSpellForEmp();
                    d.ShowDialog();
                }
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " printSchema_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sets CompanyId from the active node before showing the synchronisation dialog modally.
        /// </summary>
        private void syncaAnvändareMedWebbenToolStripMenuItem_Click(object sender, System.EventArgs e) {
            SynchronizeManPlanUser syncUsers = new SynchronizeManPlanUser();
            syncUsers.CompanyId = activeNodeInfo.comId;
            syncUsers.ShowDialog();
        }

        /// <summary>
        /// Opens the new-event dialog for the active node, using the date in picDate as its date.
        /// It redraws after the dialog closes.
        /// </summary>
        private void mnuItemNewEvent_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("Begin Company - mnuItemNewEvent_Click");
                AdminEventToBook newevent = new AdminEventToBook(activeNodeInfo , picDate.Value);
                newevent.ShowDialog();
                showNodeInfo();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " nyttPassToolStripMenuItem_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Saves the calendar, opens the event dialog for the clicked item in the weekly view, and
        /// redraws after it closes.
        /// </summary>
        private void weeklyCalendar1_ChangeEvent(object sender, clSpell sp) {
            try {
                StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_ChangeEvent");
                this.btnSaveAllSpellsInCalender_Click(this, null);
                AdminEventToBook d = new AdminEventToBook(sp);
                d.ShowDialog();
                this.showNodeInfo();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " weeklyCalendar1_ChangeSpell", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The filter radio button only triggers a redraw with the current settings.
        /// </summary>
        private void rbShowEvent_CheckedChanged(object sender, System.EventArgs e) {
            showNodeInfo();
        }

        /// <summary>
        /// Recalculates the total and effective shift time after a change in the daily view,
        /// without redrawing the calendar.
        /// </summary>
        private void dailyCalendar1_SpellIsChanged(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("Begin Company - dailyCalendar1_SpellIsChanged");
                this.SumSpellTime();
                this.SumSpellEffectiveTime();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " weeklyCalendar1_SpellIsChanged", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sets the period to Week before calling showNodeInfo, so the redraw uses the weekly
        /// layout. It also updates status text 1033 and the time totals.
        /// </summary>
        private void changeToWeek(object sender, System.EventArgs e) {
            try {
                frmSettings.CalenderPeriodView = CalenderPeriod.Week;
                StartMDI.log.writeToLog("Begin Company - weeklyCalendar1_SpellIsChanged");
                this.mdi.tbStatus2.Text = lang.getLngString(1033, StartMDI.settings.Language);
                this.SumSpellTime();
                this.SumSpellEffectiveTime();
                showNodeInfo();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " weeklyCalendar1_SpellIsChanged", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Moves by the period being shown; the disabled button marks the active period.
        /// </summary>
        private void navigateForward(object sender, System.EventArgs e) {
            // Exactly one period button is expected to be disabled. In week view, a Monday becomes
            // the next Monday. AddMonths keeps the day number, except that day 31 becomes day 30
            // when the next month has 30 days.
            if (showDay.Enabled == false)
                this.picDate.Value = this.picDate.Value.AddDays(1);
            if (showWeek.Enabled == false)
                this.picDate.Value = this.picDate.Value.AddDays(7);
            if (showMonth.Enabled == false)
                this.picDate.Value = this.picDate.Value.AddMonths(1);
        }

        /// <summary>
        /// Mirrors navigateForward with negative steps, one day, seven days or one month back,
        /// depending on which period button is disabled.
        /// </summary>
        private void navigateBackwards(object sender, System.EventArgs e) {
            if (showDay.Enabled == false)
                this.picDate.Value = this.picDate.Value.AddDays(-1);
            if (showWeek.Enabled == false)
                this.picDate.Value = this.picDate.Value.AddDays(-7);
            if (showMonth.Enabled == false)
                this.picDate.Value = this.picDate.Value.AddMonths(-1);
        }

        /// <summary>
        /// Toolbar entry that passes this and null to the menu handler, so that handler must not
        /// depend on its sender or event arguments.
        /// </summary>
        private void openNewSpellDlg(object sender, System.EventArgs e) {
            this.nyttPassToolStripMenuItem_Click(this, null);
        }

        /// <summary>
        /// Reuses the repeating-shift menu handler with this and null as arguments.
        /// </summary>
        private void openNewRepeatableDlg(object sender, System.EventArgs e) {
            this.nyttÅterkommandePassToolStripMenuItem_Click(this, null);
        }

        /// <summary>
        /// Reuses the new-event menu handler, which reads the date from picDate.
        /// </summary>
        private void openNewEventDlg(object sender, System.EventArgs e) {
            this.mnuItemNewEvent_Click(this, null);
        }

        /// <summary>
        /// Sets the filter to shifts and disables the shift button so it marks the active filter.
        /// It also puts the calendar and properties buttons in their calendar-mode state, then
        /// redraws.
        /// </summary>
        private void changeToSpell(object sender, System.EventArgs e) {
            frmSettings.FilterCalendarView = FilterType.Spell;
            showSpell.Enabled = false;
            showEvent.Enabled = true;
            ShowCalendar.Enabled = false;
            ShowProperties.Enabled = true;
            showSpell.ToolTipText = lang.getLngString(1132, StartMDI.settings.Language);
            showNodeInfo();
        }

        /// <summary>
        /// Reuses an open validation window if there is one. Otherwise it creates a child named
        /// "Validation" so that later calls can find it by that name. In both cases StartValidation
        /// runs on the window that is shown.
        /// </summary>
        private void validateScheme(object sender, System.EventArgs e) {
            validate.ToolTipText = lang.getLngString(1383, StartMDI.settings.Language);
            StartMDI.log.writeToLog("StartMdi - validateScheme");
            bool openWindow = false;
            Validation newFrm = new Validation();
            // Checks every MDI child of the parent form. A window named either "Validera" or
            // "Validation" counts, and if several match, the last one becomes the target.
            foreach (Form c in this.ParentForm.MdiChildren) {
                if (c.Name == "Validera" || c.Name == "Validation") {
                    openWindow = true;
                    c.Activate();
                    newFrm = (Validation)c;
                }
            }

            if (openWindow == true) {
                newFrm.StartValidation();
            }
            else {
                // Sets the wait cursor before the new window is created and validation starts.
                Cursor.Current = Cursors.WaitCursor;
                Validation newMDIChild = new Validation();
                newMDIChild.Name = "Validation";
                newMDIChild.MdiParent = (StartMDI)this.ParentForm;
                newMDIChild.Show();
                newMDIChild.StartValidation();
            }
        }

        /// <summary>
        /// Sets the filter to events, sets the event tooltip to string 1309, puts the calendar
        /// buttons in calendar-mode state, and redraws.
        /// </summary>
        private void changeToEvent(object sender, System.EventArgs e) {
            frmSettings.FilterCalendarView = FilterType.Event;
            showEvent.ToolTipText = lang.getLngString(1309, StartMDI.settings.Language);
            ShowCalendar.Enabled = false;
            ShowProperties.Enabled = true;
            showNodeInfo();
        }

        /// <summary>
        /// Sets the calendar mode before showNodeInfo so the redraw uses it. Both menu pairs are
        /// checked to match, and the Calendar button is disabled because it is active.
        /// </summary>
        private void changeToCalendar(object sender, System.EventArgs e) {
            frmSettings.CalendarViewType = CalendarView.Calendar;
            egenskaperToolStripMenuItem1.Checked = false;
            egenskaperToolStripMenuItem.Checked = false;
            kalenderToolStripMenuItem1.Checked = true;
            schemaToolStripMenuItem.Checked = true;
            ShowCalendar.Enabled = false;
            ShowProperties.Enabled = true;
            showNodeInfo();
        }

        /// <summary>
        /// Does the reverse of changeToCalendar: sets the properties mode, checks the two
        /// properties menu items, and disables the Properties button.
        /// </summary>
        private void changeToProperties(object sender, System.EventArgs e) {
            frmSettings.CalendarViewType = CalendarView.Properties;
            egenskaperToolStripMenuItem1.Checked = true;
            egenskaperToolStripMenuItem.Checked = true;
            kalenderToolStripMenuItem1.Checked = false;
            schemaToolStripMenuItem.Checked = false;
            ShowCalendar.Enabled = true;
            ShowProperties.Enabled = false;
            showNodeInfo();
        }

        /// <summary>
        /// Floating drag-and-drop mode: status field 3 shows string 1056, and the floating button
        /// is disabled to mark the active mode.
        /// </summary>
        private void changeToFlotingPos(object sender, System.EventArgs e) {
            frmSettings.DragAndDropSpellType = DragAndDropType.Floating;
            this.mdi.tbStatus3.Text = this.mdi.tbStatus3.Text = lang.getLngString(1056, StartMDI.settings.Language);
            ExactPos.Enabled = true;
            floatingPos.Enabled = false;

        }

        /// <summary>
        /// Exact drag-and-drop mode: status field 3 shows string 1055, and the exact button is
        /// disabled.
        /// </summary>
        private void changeToExactPos(object sender, System.EventArgs e) {
            frmSettings.DragAndDropSpellType = DragAndDropType.Exact;
            this.mdi.tbStatus3.Text = this.mdi.tbStatus3.Text = lang.getLngString(1055, StartMDI.settings.Language);
            ExactPos.Enabled = false;
            floatingPos.Enabled = true;
        }

        /// <summary>
        /// Sets the period to Month with status string 1111, then redraws.
        /// </summary>
        private void changeToMonth(object sender, System.EventArgs e) {
            frmSettings.CalenderPeriodView = CalenderPeriod.Month;
            this.mdi.tbStatus2.Text = lang.getLngString(1111, StartMDI.settings.Language);
            showNodeInfo();
        }

        /// <summary>
        /// Sets the period to Day with status string 1110, then redraws.
        /// </summary>
        private void changeToDay(object sender, System.EventArgs e) {
            frmSettings.CalenderPeriodView = CalenderPeriod.Day;
            this.mdi.tbStatus2.Text = lang.getLngString(1110, StartMDI.settings.Language);
            showNodeInfo();
        }

        /// <summary>
        /// Each time the form gains focus it rebuilds the shift toolbar and writes the MDI status
        /// fields from frmSettings. The date is shown as yyyy-MM-dd. A period other than Week, Day
        /// or Month leaves status field 2 as it was.
        /// </summary>
        private void Company_Activated(object sender, System.EventArgs e) {
            createSpellsToolBar();
            this.mdi.tbStatus1.Text = this.picDate.Value.ToString("yyyy-MM-dd");
            if (frmSettings.DragAndDropSpellType == DragAndDropType.Floating) {
                this.mdi.tbStatus3.Text = lang.getLngString(1056, StartMDI.settings.Language);
            }
            else {
                this.mdi.tbStatus3.Text = lang.getLngString(1055, StartMDI.settings.Language);
            }

            if (frmSettings.CalenderPeriodView == CalenderPeriod.Week) {
                this.mdi.tbStatus2.Text = lang.getLngString(1033, StartMDI.settings.Language);
            }
            else if (frmSettings.CalenderPeriodView == CalenderPeriod.Day) {
                this.mdi.tbStatus2.Text = lang.getLngString(1110, StartMDI.settings.Language);
            }
            else if (frmSettings.CalenderPeriodView == CalenderPeriod.Month) {
                this.mdi.tbStatus2.Text = lang.getLngString(1111, StartMDI.settings.Language);
            }
            // Any filter other than Event shows the shift label.
            if (frmSettings.FilterCalendarView == FilterType.Event) {
                this.mdi.tbStatus4.Text = lang.getLngString(1309, StartMDI.settings.Language);
            }
            else {
                this.mdi.tbStatus4.Text = lang.getLngString(1132, StartMDI.settings.Language);
            }
            // The main toolbar is rebuilt last, after every status field is set.
            createToolBar();
        }

        /// <summary>
        /// Hides this form's toolbars and blanks all four shared status fields, so the next active
        /// child starts with empty fields.
        /// </summary>
        private void Company_Deactivate(object sender, System.EventArgs e) {
            this.calenderButtons.Visible = false;
            this.mdi.tbStatus1.Text = "";
            this.mdi.tbStatus3.Text = "";
            this.mdi.tbStatus2.Text = "";
            this.mdi.tbStatus4.Text = "";
            this.spellsButtons.Visible = false;
        }

        /// <summary>
        /// Recalculates both time totals after a change in the monthly view.
        /// </summary>
        private void monthlyCalendar1_SpellIsChanged(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_SpellIsChanged");
                this.SumSpellTime();
                this.SumSpellEffectiveTime();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " monthlyCalendar1_SpellIsChanged", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Runs the save, event dialog and redraw sequence for an item in the monthly view.
        /// </summary>
        private void monthlyCalendar1_ChangeEvent(object sender, clSpell sp) {
            try {
                StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_ChangeEvent");
                this.btnSaveAllSpellsInCalender_Click(this, null);
                AdminEventToBook d = new AdminEventToBook(sp);
                d.ShowDialog();
                this.showNodeInfo();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " monthlyCalendar1_ChangeEvent", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Prints through whichever calendar control matches the current period by calling its
        /// print menu handler directly. Any other period value prints nothing.
        /// </summary>
        private void btnPrintAllSpellsInCalender_Click(object sender, System.EventArgs e) {
            switch (frmSettings.CalenderPeriodView) {
                case CalenderPeriod.Week:
                    weeklyCalendar1.skrivUtVeckochemaToolStripMenuItem1_Click(this, null);
                    break;
                case CalenderPeriod.Month:
                    monthlyCalendar1.skrivUtVeckochemaToolStripMenuItem1_Click(this, null);
                    break;
                case CalenderPeriod.Day:
                    dailyCalendar1.skrivUtVeckochemaToolStripMenuItem1_Click(this, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the save, event dialog and redraw sequence for an item in the daily view.
        /// </summary>
        private void dailyCalendar1_ChangeEvent(object sender, clSpell sp) {
            try {
                StartMDI.log.writeToLog("Begin Company - monthlyCalendar1_ChangeEvent");
                this.btnSaveAllSpellsInCalender_Click(this, null);
                AdminEventToBook d = new AdminEventToBook(sp);
                d.ShowDialog();
                this.showNodeInfo();
            }
            catch (System.Exception ex) {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " monthlyCalendar1_ChangeEvent", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Loading the daily calendar triggers no work in this form.
        /// </summary>
        private void dailyCalendar1_Load(object sender, EventArgs e) {

        }

    }

}
