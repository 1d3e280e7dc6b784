using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Net.Security;

namespace se.alvotix.FreeManPlan
{
    public partial class Company : Form
    {
        /// <summary>
        /// Nests three split containers; the calendars and editor controls all share
        /// splitContainer1.Panel2, stacked over one another.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Company));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.CompanyList = new System.Windows.Forms.TreeView();
            this.CompanyImageList = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sparaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kalenderToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.egenskaperToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.verktygToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sparaSomChemamallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.PropertyListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.dgShowSpells = new System.Windows.Forms.DataGridView();
            this.dailyCalendar1 = new se.alvotix.FreeManPlan.DailyCalendar();
            this.monthlyCalendar1 = new se.alvotix.FreeManPlan.MonthlyCalendar();
            this.weeklyCalendar1 = new se.alvotix.FreeManPlan.WeeklyCalendar();
            this.spellMeter1 = new se.alvotix.FreeManPlan.UserControls.SpellMeter();
            this.ucEmployee1 = new se.alvotix.FreeManPlan.ucEmployee();
            this.lblNewVersion = new System.Windows.Forms.LinkLabel();
            this.tbSumBreaks = new System.Windows.Forms.Label();
            this.lblSumBreaks = new System.Windows.Forms.Label();
            this.tbRealTime = new System.Windows.Forms.Label();
            this.lblRealTime = new System.Windows.Forms.Label();
            this.lblSumTime = new System.Windows.Forms.Label();
            this.tbSumTime = new System.Windows.Forms.Label();
            this.WeekNo = new System.Windows.Forms.NumericUpDown();
            this.picDate = new System.Windows.Forms.DateTimePicker();
            this.ucResourses1 = new se.alvotix.FreeManPlan.ucResourses();
            this.ucCompany1 = new se.alvotix.FreeManPlan.ucCompany();
            this.contextMenuNodes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.NewResToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newEmpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newComToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nyttPassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemNewEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.uppdateraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSchema = new System.Windows.Forms.ToolStripMenuItem();
            this.skickaSMSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nyttÅterkommandePassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.egenskaperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meddelandenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemAdministratWebbUser = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgShowSpells)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeekNo)).BeginInit();
            this.contextMenuNodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dailyCalendar1);
            this.splitContainer1.Panel2.Controls.Add(this.monthlyCalendar1);
            this.splitContainer1.Panel2.Controls.Add(this.weeklyCalendar1);
            this.splitContainer1.Panel2.Controls.Add(this.spellMeter1);
            this.splitContainer1.Panel2.Controls.Add(this.ucEmployee1);
            this.splitContainer1.Panel2.Controls.Add(this.lblNewVersion);
            this.splitContainer1.Panel2.Controls.Add(this.tbSumBreaks);
            this.splitContainer1.Panel2.Controls.Add(this.lblSumBreaks);
            this.splitContainer1.Panel2.Controls.Add(this.tbRealTime);
            this.splitContainer1.Panel2.Controls.Add(this.lblRealTime);
            this.splitContainer1.Panel2.Controls.Add(this.lblSumTime);
            this.splitContainer1.Panel2.Controls.Add(this.tbSumTime);
            this.splitContainer1.Panel2.Controls.Add(this.WeekNo);
            this.splitContainer1.Panel2.Controls.Add(this.picDate);
            this.splitContainer1.Panel2.Controls.Add(this.ucResourses1);
            this.splitContainer1.Panel2.Controls.Add(this.ucCompany1);
            this.splitContainer1.Size = new System.Drawing.Size(1207, 702);
            this.splitContainer1.SplitterDistance = 296;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.CompanyList);
            this.splitContainer2.Panel1.Controls.Add(this.menuStrip1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(296, 702);
            this.splitContainer2.SplitterDistance = 350;
            this.splitContainer2.TabIndex = 1;
            // 
            // CompanyList
            // 
            this.CompanyList.AllowDrop = true;
            this.CompanyList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CompanyList.HideSelection = false;
            this.CompanyList.ImageIndex = 0;
            this.CompanyList.ImageList = this.CompanyImageList;
            this.CompanyList.Location = new System.Drawing.Point(0, 24);
            this.CompanyList.Name = "CompanyList";
            this.CompanyList.SelectedImageIndex = 0;
            this.CompanyList.Size = new System.Drawing.Size(296, 326);
            this.CompanyList.StateImageList = this.CompanyImageList;
            this.CompanyList.TabIndex = 0;
            this.CompanyList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CompanyList_MouseClick);
            this.CompanyList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CompanyList_AfterSelect);
            this.CompanyList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CompanyList_MouseMove);
            this.CompanyList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CompanyList_MouseDown);
            this.CompanyList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CompanyList_KeyDown);
            // 
            // CompanyImageList
            // 
            this.CompanyImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("CompanyImageList.ImageStream")));
            this.CompanyImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.CompanyImageList.Images.SetKeyName(0, "");
            this.CompanyImageList.Images.SetKeyName(1, "");
            this.CompanyImageList.Images.SetKeyName(2, "");
            this.CompanyImageList.Images.SetKeyName(3, "");
            this.CompanyImageList.Images.SetKeyName(4, "");
            this.CompanyImageList.Images.SetKeyName(5, "");
            this.CompanyImageList.Images.SetKeyName(6, "unActiveUser.ico");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.visaToolStripMenuItem,
            this.verktygToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.MdiWindowListItem = this.fileToolStripMenuItem;
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(296, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sparaToolStripMenuItem});
            this.fileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.fileToolStripMenuItem.Text = "&Arkiv";
            // 
            // sparaToolStripMenuItem
            // 
            this.sparaToolStripMenuItem.MergeIndex = 0;
            this.sparaToolStripMenuItem.Name = "sparaToolStripMenuItem";
            this.sparaToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
            this.sparaToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.sparaToolStripMenuItem.Text = "Spara";
            this.sparaToolStripMenuItem.Click += new System.EventHandler(this.sparaToolStripMenuItem_Click);
            // 
            // visaToolStripMenuItem
            // 
            this.visaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kalenderToolStripMenuItem1,
            this.egenskaperToolStripMenuItem1});
            this.visaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.visaToolStripMenuItem.Name = "visaToolStripMenuItem";
            this.visaToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
            this.visaToolStripMenuItem.Text = "&Visa";
            // 
            // kalenderToolStripMenuItem1
            // 
            this.kalenderToolStripMenuItem1.Checked = true;
            this.kalenderToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kalenderToolStripMenuItem1.Name = "kalenderToolStripMenuItem1";
            this.kalenderToolStripMenuItem1.Size = new System.Drawing.Size(130, 22);
            this.kalenderToolStripMenuItem1.Text = "Kalender";
            this.kalenderToolStripMenuItem1.Click += new System.EventHandler(this.kalenderToolStripMenuItem1_Click);
            // 
            // egenskaperToolStripMenuItem1
            // 
            this.egenskaperToolStripMenuItem1.Name = "egenskaperToolStripMenuItem1";
            this.egenskaperToolStripMenuItem1.Size = new System.Drawing.Size(130, 22);
            this.egenskaperToolStripMenuItem1.Text = "Egenskaper";
            this.egenskaperToolStripMenuItem1.Click += new System.EventHandler(this.egenskaperToolStripMenuItem1_Click);
            // 
            // verktygToolStripMenuItem
            // 
            this.verktygToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sparaSomChemamallToolStripMenuItem});
            this.verktygToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.verktygToolStripMenuItem.Name = "verktygToolStripMenuItem";
            this.verktygToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.verktygToolStripMenuItem.Text = "Verkt&yg";
            // 
            // sparaSomChemamallToolStripMenuItem
            // 
            this.sparaSomChemamallToolStripMenuItem.MergeIndex = 0;
            this.sparaSomChemamallToolStripMenuItem.Name = "sparaSomChemamallToolStripMenuItem";
            this.sparaSomChemamallToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.sparaSomChemamallToolStripMenuItem.Text = "Chemamallar...";
            this.sparaSomChemamallToolStripMenuItem.Click += new System.EventHandler(this.sparaSomChemamallToolStripMenuItem_Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.PropertyListView);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.dgShowSpells);
            this.splitContainer3.Size = new System.Drawing.Size(296, 348);
            this.splitContainer3.SplitterDistance = 174;
            this.splitContainer3.TabIndex = 1;
            // 
            // PropertyListView
            // 
            this.PropertyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.PropertyListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyListView.GridLines = true;
            this.PropertyListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.PropertyListView.Location = new System.Drawing.Point(0, 0);
            this.PropertyListView.Name = "PropertyListView";
            this.PropertyListView.ShowItemToolTips = true;
            this.PropertyListView.Size = new System.Drawing.Size(296, 174);
            this.PropertyListView.TabIndex = 0;
            this.PropertyListView.UseCompatibleStateImageBehavior = false;
            this.PropertyListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "";
            // 
            // dgShowSpells
            // 
            this.dgShowSpells.AllowUserToAddRows = false;
            this.dgShowSpells.AllowUserToDeleteRows = false;
            this.dgShowSpells.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dgShowSpells.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgShowSpells.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgShowSpells.BackgroundColor = System.Drawing.Color.White;
            this.dgShowSpells.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgShowSpells.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgShowSpells.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgShowSpells.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgShowSpells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgShowSpells.Location = new System.Drawing.Point(0, 0);
            this.dgShowSpells.MultiSelect = false;
            this.dgShowSpells.Name = "dgShowSpells";
            this.dgShowSpells.ReadOnly = true;
            this.dgShowSpells.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgShowSpells.RowHeadersVisible = false;
            this.dgShowSpells.ShowCellToolTips = false;
            this.dgShowSpells.ShowEditingIcon = false;
            this.dgShowSpells.Size = new System.Drawing.Size(296, 170);
            this.dgShowSpells.TabIndex = 0;
            // 
            // dailyCalendar1
            // 
            this.dailyCalendar1.ActiveDate = new System.DateTime(((long)(0)));
            this.dailyCalendar1.AllowDrop = true;
            this.dailyCalendar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dailyCalendar1.BackColor = System.Drawing.SystemColors.Control;
            this.dailyCalendar1.IdType = se.alvotix.FreeManPlan.ManPlanType.Company;
            this.dailyCalendar1.Location = new System.Drawing.Point(0, 0);
            this.dailyCalendar1.Name = "dailyCalendar1";
            this.dailyCalendar1.NormalSpellTimeFrom = "";
            this.dailyCalendar1.NormalSpellTimeTo = "";
            this.dailyCalendar1.ObjId = 0;
            this.dailyCalendar1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dailyCalendar1.ShowInfoBoxInCalender = false;
            this.dailyCalendar1.ShowNormalSpellTimeInCalendar = false;
            this.dailyCalendar1.Size = new System.Drawing.Size(904, 637);
            this.dailyCalendar1.Spell = ((System.Collections.ArrayList)(resources.GetObject("dailyCalendar1.Spell")));
            this.dailyCalendar1.TabIndex = 29;
            this.dailyCalendar1.ChangeEvent += new se.alvotix.FreeManPlan.DailyCalendar.SelectedSpellEvent(this.dailyCalendar1_ChangeEvent);
            this.dailyCalendar1.SpellIsSelected += new se.alvotix.FreeManPlan.DailyCalendar.SelectedSpellEvent(this.dailyCalendar1_SpellIsSelected);
            this.dailyCalendar1.ReloadCalender += new se.alvotix.FreeManPlan.DailyCalendar.SelectedSpellEvent(this.dailyCalendar1_ReloadCalender);
            this.dailyCalendar1.ShowProperies += new se.alvotix.FreeManPlan.DailyCalendar.SelectedSpellEvent(this.dailyCalendar1_ShowProperies);
            this.dailyCalendar1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dailyCalendar1_DragEnter);
            this.dailyCalendar1.SpellIsChanged += new System.EventHandler(this.dailyCalendar1_SpellIsChanged);
            this.dailyCalendar1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dailyCalendar1_DragDrop);
            this.dailyCalendar1.ChangeRepSpell += new se.alvotix.FreeManPlan.DailyCalendar.SelectedSpellEvent(this.dailyCalendar1_ChangeRepSpell);
            this.dailyCalendar1.isDirty += new System.EventHandler(this.dailyCalendar1_isDirty);
            this.dailyCalendar1.ChangeSpell += new se.alvotix.FreeManPlan.DailyCalendar.SelectedSpellEvent(this.dailyCalendar1_ChangeSpell);
            // 
            // monthlyCalendar1
            // 
            this.monthlyCalendar1.ActiveDate = new System.DateTime(((long)(0)));
            this.monthlyCalendar1.AllowDrop = true;
            this.monthlyCalendar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.monthlyCalendar1.IdType = se.alvotix.FreeManPlan.ManPlanType.Company;
            this.monthlyCalendar1.Location = new System.Drawing.Point(0, 0);
            this.monthlyCalendar1.Name = "monthlyCalendar1";
            this.monthlyCalendar1.NormalSpellTimeFrom = "";
            this.monthlyCalendar1.NormalSpellTimeTo = "";
            this.monthlyCalendar1.ObjId = 0;
            this.monthlyCalendar1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.monthlyCalendar1.ShowInfoBoxInCalender = false;
            this.monthlyCalendar1.ShowNormalSpellTimeInCalendar = false;
            this.monthlyCalendar1.Size = new System.Drawing.Size(904, 637);
            this.monthlyCalendar1.Spell = ((System.Collections.ArrayList)(resources.GetObject("monthlyCalendar1.Spell")));
            this.monthlyCalendar1.TabIndex = 28;
            this.monthlyCalendar1.ChangeEvent += new se.alvotix.FreeManPlan.MonthlyCalendar.SelectedSpellEvent(this.monthlyCalendar1_ChangeEvent);
            this.monthlyCalendar1.SpellIsSelected += new se.alvotix.FreeManPlan.MonthlyCalendar.SelectedSpellEvent(this.monthlyCalendar1_SpellIsSelected);
            this.monthlyCalendar1.ReloadCalender += new se.alvotix.FreeManPlan.MonthlyCalendar.SelectedSpellEvent(this.monthlyCalendar1_ReloadCalender);
            this.monthlyCalendar1.ShowProperies += new se.alvotix.FreeManPlan.MonthlyCalendar.SelectedSpellEvent(this.monthlyCalendar1_ShowProperies);
            this.monthlyCalendar1.DragEnter += new System.Windows.Forms.DragEventHandler(this.monthlyCalendar1_DragEnter);
            this.monthlyCalendar1.SpellIsChanged += new System.EventHandler(this.monthlyCalendar1_SpellIsChanged);
            this.monthlyCalendar1.DragDrop += new System.Windows.Forms.DragEventHandler(this.monthlyCalendar1_DragDrop);
            this.monthlyCalendar1.ChangeRepSpell += new se.alvotix.FreeManPlan.MonthlyCalendar.SelectedSpellEvent(this.monthlyCalendar1_ChangeRepSpell);
            this.monthlyCalendar1.isDirty += new System.EventHandler(this.monthlyCalendar1_isDirty);
            this.monthlyCalendar1.ChangeSpell += new se.alvotix.FreeManPlan.MonthlyCalendar.SelectedSpellEvent(this.monthlyCalendar1_ChangeSpell);
            // 
            // weeklyCalendar1
            // 
            this.weeklyCalendar1.ActiveDate = new System.DateTime(((long)(0)));
            this.weeklyCalendar1.AllowDrop = true;
            this.weeklyCalendar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.weeklyCalendar1.IdType = se.alvotix.FreeManPlan.ManPlanType.Company;
            this.weeklyCalendar1.Location = new System.Drawing.Point(0, 0);
            this.weeklyCalendar1.Name = "weeklyCalendar1";
            this.weeklyCalendar1.NormalSpellTimeFrom = "";
            this.weeklyCalendar1.NormalSpellTimeTo = "";
            this.weeklyCalendar1.ObjId = 0;
            this.weeklyCalendar1.ShowInfoBoxInCalender = false;
            this.weeklyCalendar1.ShowNormalSpellTimeInCalendar = false;
            this.weeklyCalendar1.Size = new System.Drawing.Size(904, 637);
            this.weeklyCalendar1.Spell = ((System.Collections.ArrayList)(resources.GetObject("weeklyCalendar1.Spell")));
            this.weeklyCalendar1.TabIndex = 3;
            this.weeklyCalendar1.ChangeEvent += new se.alvotix.FreeManPlan.WeeklyCalendar.SelectedSpellEvent(this.weeklyCalendar1_ChangeEvent);
            this.weeklyCalendar1.SpellIsSelected += new se.alvotix.FreeManPlan.WeeklyCalendar.SelectedSpellEvent(this.weeklyCalendar1_SpellIsSelected);
            this.weeklyCalendar1.ReloadCalender += new se.alvotix.FreeManPlan.WeeklyCalendar.SelectedSpellEvent(this.weeklyCalendar1_ReloadCalender);
            this.weeklyCalendar1.ShowProperies += new se.alvotix.FreeManPlan.WeeklyCalendar.SelectedSpellEvent(this.weeklyCalendar1_ShowProperies);
            this.weeklyCalendar1.DragEnter += new System.Windows.Forms.DragEventHandler(this.weeklyCalendar1_DragEnter);
            this.weeklyCalendar1.SpellIsChanged += new System.EventHandler(this.weeklyCalendar1_SpellIsChanged);
            this.weeklyCalendar1.DragDrop += new System.Windows.Forms.DragEventHandler(this.weeklyCalendar1_DragDrop);
            this.weeklyCalendar1.ChangeRepSpell += new se.alvotix.FreeManPlan.WeeklyCalendar.SelectedSpellEvent(this.weeklyCalendar1_ChangeRepSpell);
            this.weeklyCalendar1.isDirty += new System.EventHandler(this.weeklyCalendar1_isDirty);
            this.weeklyCalendar1.ChangeSpell += new se.alvotix.FreeManPlan.WeeklyCalendar.SelectedSpellEvent(this.weeklyCalendar1_ChangeSpell);
            // 
            // spellMeter1
            // 
            this.spellMeter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.spellMeter1.DisplayValue = "+-0";
            this.spellMeter1.Location = new System.Drawing.Point(17, 645);
            this.spellMeter1.Name = "spellMeter1";
            this.spellMeter1.Size = new System.Drawing.Size(200, 35);
            this.spellMeter1.SpellLevel = 50;
            this.spellMeter1.TabIndex = 25;
            // 
            // ucEmployee1
            // 
            this.ucEmployee1.color = System.Drawing.Color.Empty;
            this.ucEmployee1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEmployee1.Email = null;
            this.ucEmployee1.FirstName = null;
            this.ucEmployee1.InaccessibleCode = 0;
            this.ucEmployee1.InaccessibleFrom = new System.DateTime(2008, 2, 24, 17, 34, 56, 953);
            this.ucEmployee1.InaccessibleTo = new System.DateTime(2008, 2, 24, 17, 34, 56, 953);
            this.ucEmployee1.IsActive = false;
            this.ucEmployee1.IsSynchronised = false;
            this.ucEmployee1.LastName = null;
            this.ucEmployee1.Location = new System.Drawing.Point(0, 0);
            this.ucEmployee1.MobilNo = null;
            this.ucEmployee1.Name = "ucEmployee1";
            this.ucEmployee1.PersonalDesc = null;
            this.ucEmployee1.PersonalId = null;
            this.ucEmployee1.PostalCode = null;
            this.ucEmployee1.PostalStreet = null;
            this.ucEmployee1.Size = new System.Drawing.Size(907, 702);
            this.ucEmployee1.Street = null;
            this.ucEmployee1.TabIndex = 1;
            this.ucEmployee1.TelNo = null;
            this.ucEmployee1.WebUserId = 0;
            this.ucEmployee1.WorkingHoursInAWeek = "";
            this.ucEmployee1.SubmitClicked += new se.alvotix.FreeManPlan.ucEmployee.newEmployeeAddedHandler(this.ucEmployee1_SubmitClicked);
            // 
            // lblNewVersion
            // 
            this.lblNewVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNewVersion.AutoSize = true;
            this.lblNewVersion.Location = new System.Drawing.Point(14, 680);
            this.lblNewVersion.Name = "lblNewVersion";
            this.lblNewVersion.Size = new System.Drawing.Size(261, 13);
            this.lblNewVersion.TabIndex = 20;
            this.lblNewVersion.TabStop = true;
            this.lblNewVersion.Text = "Det finns en ny version att hämta på www.schemaverktyg.example";
            this.lblNewVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblNewVersion_LinkClicked);
            // 
            // tbSumBreaks
            // 
            this.tbSumBreaks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumBreaks.AutoSize = true;
            this.tbSumBreaks.Location = new System.Drawing.Point(674, 667);
            this.tbSumBreaks.Name = "tbSumBreaks";
            this.tbSumBreaks.Size = new System.Drawing.Size(13, 13);
            this.tbSumBreaks.TabIndex = 19;
            this.tbSumBreaks.Text = "0";
            // 
            // lblSumBreaks
            // 
            this.lblSumBreaks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSumBreaks.AutoSize = true;
            this.lblSumBreaks.Location = new System.Drawing.Point(674, 650);
            this.lblSumBreaks.Name = "lblSumBreaks";
            this.lblSumBreaks.Size = new System.Drawing.Size(74, 13);
            this.lblSumBreaks.TabIndex = 18;
            this.lblSumBreaks.Text = "Summa raster:";
            // 
            // tbRealTime
            // 
            this.tbRealTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRealTime.AutoSize = true;
            this.tbRealTime.Location = new System.Drawing.Point(796, 667);
            this.tbRealTime.Name = "tbRealTime";
            this.tbRealTime.Size = new System.Drawing.Size(13, 13);
            this.tbRealTime.TabIndex = 16;
            this.tbRealTime.Text = "0";
            // 
            // lblRealTime
            // 
            this.lblRealTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRealTime.AutoSize = true;
            this.lblRealTime.Location = new System.Drawing.Point(796, 650);
            this.lblRealTime.Name = "lblRealTime";
            this.lblRealTime.Size = new System.Drawing.Size(87, 13);
            this.lblRealTime.TabIndex = 15;
            this.lblRealTime.Text = "Faktisk arbetstid:";
            // 
            // lblSumTime
            // 
            this.lblSumTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSumTime.AutoSize = true;
            this.lblSumTime.Location = new System.Drawing.Point(549, 650);
            this.lblSumTime.Name = "lblSumTime";
            this.lblSumTime.Size = new System.Drawing.Size(77, 13);
            this.lblSumTime.TabIndex = 14;
            this.lblSumTime.Text = "Total arbetstid:";
            // 
            // tbSumTime
            // 
            this.tbSumTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumTime.AutoSize = true;
            this.tbSumTime.Location = new System.Drawing.Point(549, 667);
            this.tbSumTime.Name = "tbSumTime";
            this.tbSumTime.Size = new System.Drawing.Size(13, 13);
            this.tbSumTime.TabIndex = 13;
            this.tbSumTime.Text = "0";
            // 
            // WeekNo
            // 
            this.WeekNo.Location = new System.Drawing.Point(239, 24);
            this.WeekNo.Maximum = new decimal(new int[] {
            53,
            0,
            0,
            0});
            this.WeekNo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.WeekNo.Name = "WeekNo";
            this.WeekNo.Size = new System.Drawing.Size(55, 20);
            this.WeekNo.TabIndex = 8;
            this.WeekNo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.WeekNo.ValueChanged += new System.EventHandler(this.WeekNo_ValueChanged);
            // 
            // picDate
            // 
            this.picDate.Location = new System.Drawing.Point(17, 25);
            this.picDate.Name = "picDate";
            this.picDate.Size = new System.Drawing.Size(200, 20);
            this.picDate.TabIndex = 4;
            this.picDate.ValueChanged += new System.EventHandler(this.picDate_ValueChanged);
            // 
            // ucResourses1
            // 
            this.ucResourses1.color = System.Drawing.Color.Empty;
            this.ucResourses1.CompanyId = 0;
            this.ucResourses1.Location = new System.Drawing.Point(17, 12);
            this.ucResourses1.Name = "ucResourses1";
            this.ucResourses1.ResDesc = null;
            this.ucResourses1.ResId = 0;
            this.ucResourses1.ResName = null;
            this.ucResourses1.Size = new System.Drawing.Size(720, 625);
            this.ucResourses1.TabIndex = 2;
            this.ucResourses1.SubmitClicked += new se.alvotix.FreeManPlan.ucResourses.newResourseAddedHandler(this.ucResourses1_SubmitClicked);
            // 
            // ucCompany1
            // 
            this.ucCompany1.AutoScroll = true;
            this.ucCompany1.Bg = null;
            this.ucCompany1.color = System.Drawing.Color.Empty;
            this.ucCompany1.Fax = null;
            this.ucCompany1.Location = new System.Drawing.Point(16, 12);
            this.ucCompany1.ManPlanCustomerNo = null;
            this.ucCompany1.ManPlanLogin = null;
            this.ucCompany1.ManPlanPwd = null;
            this.ucCompany1.MobilNo = null;
            this.ucCompany1.Name = "ucCompany1";
            this.ucCompany1.OrgNo = null;
            this.ucCompany1.Pg = null;
            this.ucCompany1.PostalCode = null;
            this.ucCompany1.PostalStreet = null;
            this.ucCompany1.Size = new System.Drawing.Size(721, 625);
            this.ucCompany1.Street = null;
            this.ucCompany1.TabIndex = 0;
            this.ucCompany1.TelNo = null;
            this.ucCompany1.WorkingHoursInAYear = "0";
            this.ucCompany1.SubmitClicked += new se.alvotix.FreeManPlan.ucCompany.newCompanyAddedHandler(this.ucCompany1_SubmitClicked);
            // 
            // contextMenuNodes
            // 
            this.contextMenuNodes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DelToolStripMenuItem,
            this.toolStripSeparator1,
            this.NewResToolStripMenuItem,
            this.newEmpToolStripMenuItem,
            this.newComToolStripMenuItem,
            this.nyttPassToolStripMenuItem,
            this.mnuItemNewEvent,
            this.toolStripSeparator2,
            this.uppdateraToolStripMenuItem,
            this.printSchema,
            this.skickaSMSToolStripMenuItem,
            this.nyttÅterkommandePassToolStripMenuItem,
            this.toolStripSeparator3,
            this.egenskaperToolStripMenuItem,
            this.schemaToolStripMenuItem,
            this.meddelandenToolStripMenuItem,
            this.mnuItemAdministratWebbUser});
            this.contextMenuNodes.Name = "contextMenuStrip1";
            this.contextMenuNodes.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMenuNodes.Size = new System.Drawing.Size(234, 330);
            // 
            // DelToolStripMenuItem
            // 
            this.DelToolStripMenuItem.Name = "DelToolStripMenuItem";
            this.DelToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.DelToolStripMenuItem.Text = "Radera";
            this.DelToolStripMenuItem.Click += new System.EventHandler(this.DelToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(230, 6);
            // 
            // NewResToolStripMenuItem
            // 
            this.NewResToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("NewResToolStripMenuItem.Image")));
            this.NewResToolStripMenuItem.Name = "NewResToolStripMenuItem";
            this.NewResToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.NewResToolStripMenuItem.Text = "Ny resurs...";
            this.NewResToolStripMenuItem.Click += new System.EventHandler(this.NewResToolStripMenuItem_Click);
            // 
            // newEmpToolStripMenuItem
            // 
            this.newEmpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newEmpToolStripMenuItem.Image")));
            this.newEmpToolStripMenuItem.Name = "newEmpToolStripMenuItem";
            this.newEmpToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.newEmpToolStripMenuItem.Text = "Ny anställd...";
            this.newEmpToolStripMenuItem.Click += new System.EventHandler(this.newEmpToolStripMenuItem_Click);
            // 
            // newComToolStripMenuItem
            // 
            this.newComToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newComToolStripMenuItem.Image")));
            this.newComToolStripMenuItem.Name = "newComToolStripMenuItem";
            this.newComToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.newComToolStripMenuItem.Text = "Nytt företag...";
            this.newComToolStripMenuItem.Click += new System.EventHandler(this.newComToolStripMenuItem_Click);
            // 
            // nyttPassToolStripMenuItem
            // 
            this.nyttPassToolStripMenuItem.Name = "nyttPassToolStripMenuItem";
            this.nyttPassToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.nyttPassToolStripMenuItem.Text = "Nytt pass...";
            this.nyttPassToolStripMenuItem.Click += new System.EventHandler(this.nyttPassToolStripMenuItem_Click);
            // 
            // mnuItemNewEvent
            // 
            this.mnuItemNewEvent.Name = "mnuItemNewEvent";
            this.mnuItemNewEvent.Size = new System.Drawing.Size(233, 22);
            this.mnuItemNewEvent.Text = "Nytt event...";
            this.mnuItemNewEvent.Click += new System.EventHandler(this.mnuItemNewEvent_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(230, 6);
            // 
            // uppdateraToolStripMenuItem
            // 
            this.uppdateraToolStripMenuItem.Name = "uppdateraToolStripMenuItem";
            this.uppdateraToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.uppdateraToolStripMenuItem.Text = "Uppdatera";
            this.uppdateraToolStripMenuItem.Click += new System.EventHandler(this.uppdateraToolStripMenuItem_Click);
            // 
            // printSchema
            // 
            this.printSchema.Name = "printSchema";
            this.printSchema.Size = new System.Drawing.Size(233, 22);
            this.printSchema.Text = "Publicera arbetschema...";
            this.printSchema.Click += new System.EventHandler(this.printSchema_Click);
            // 
            // skickaSMSToolStripMenuItem
            // 
            this.skickaSMSToolStripMenuItem.Name = "skickaSMSToolStripMenuItem";
            this.skickaSMSToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.skickaSMSToolStripMenuItem.Text = "Skicka SMS...";
            this.skickaSMSToolStripMenuItem.Click += new System.EventHandler(this.skickaSMSToolStripMenuItem_Click);
            // 
            // nyttÅterkommandePassToolStripMenuItem
            // 
            this.nyttÅterkommandePassToolStripMenuItem.Name = "nyttÅterkommandePassToolStripMenuItem";
            this.nyttÅterkommandePassToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.nyttÅterkommandePassToolStripMenuItem.Text = "Nytt återkommande pass...";
            this.nyttÅterkommandePassToolStripMenuItem.Click += new System.EventHandler(this.nyttÅterkommandePassToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(230, 6);
            // 
            // egenskaperToolStripMenuItem
            // 
            this.egenskaperToolStripMenuItem.Name = "egenskaperToolStripMenuItem";
            this.egenskaperToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.egenskaperToolStripMenuItem.Text = "Egenskaper";
            this.egenskaperToolStripMenuItem.Click += new System.EventHandler(this.egenskaperToolStripMenuItem_Click);
            // 
            // schemaToolStripMenuItem
            // 
            this.schemaToolStripMenuItem.Name = "schemaToolStripMenuItem";
            this.schemaToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.schemaToolStripMenuItem.Text = "Schema";
            this.schemaToolStripMenuItem.Click += new System.EventHandler(this.schemaToolStripMenuItem_Click);
            // 
            // meddelandenToolStripMenuItem
            // 
            this.meddelandenToolStripMenuItem.Name = "meddelandenToolStripMenuItem";
            this.meddelandenToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.meddelandenToolStripMenuItem.Text = "Meddelanden";
            this.meddelandenToolStripMenuItem.Click += new System.EventHandler(this.meddelandenToolStripMenuItem_Click);
            // 
            // mnuItemAdministratWebbUser
            // 
            this.mnuItemAdministratWebbUser.Name = "mnuItemAdministratWebbUser";
            this.mnuItemAdministratWebbUser.Size = new System.Drawing.Size(233, 22);
            this.mnuItemAdministratWebbUser.Text = "Administrera webbanvändare  ...";
            this.mnuItemAdministratWebbUser.Click += new System.EventHandler(this.syncaAnvändareMedWebbenToolStripMenuItem_Click);
            // 
            // Company
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(1207, 702);
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(773, 34);
            this.Name = "Company";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Shemaläggaren";
            this.Deactivate += new System.EventHandler(this.Company_Deactivate);
            this.Load += new System.EventHandler(this.Company_Load);
            this.Activated += new System.EventHandler(this.Company_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Company_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgShowSpells)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeekNo)).EndInit();
            this.contextMenuNodes.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
