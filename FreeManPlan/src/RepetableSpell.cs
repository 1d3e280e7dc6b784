/*
 * A Windows Forms dialog edits one weekly repeat rule for a work shift and saves it as a
 * clRepSpell. Load fills the period, resource and customer combos from the Period, Resourses and
 * Customers tables, filtered by companyId. Picking a period copies its start and end time into the
 * hour and minute fields. Save reads every control, turns the chosen names back into ids with
 * further queries, and hands the new object to SaveSpell. One SqlCommand, adapter and DataSet are
 * shared by every query, so each query resets the parameters and CommandText and clears the rows
 * before it fills.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using se.alvotix.FreeManPlan;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace se.alvotix.FreeManPlan {
    /// <summary>
    /// Dialog that creates or edits a weekly repeat rule for a work shift. The node constructor
    /// starts a new rule, and the clSpell constructor edits the rule stored for that spell.
    /// </summary>
    public class RepetableSpell : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox gbRepeat;
        private RadioButton rbRepeatYear;
        private RadioButton rbRepeatMonth;
        private RadioButton rbRepeatVeek;
        private RadioButton rbRepeatDay;
        private GroupBox gbTime;
        private GroupBox tbLimitOfRepeat;
        private Label lblRepeatOn;
        private TextBox tbRepeatEvery;
        private Label lblRepeatEvery;
        private Label lblSpell;
        private CheckBox rbSunday;
        private CheckBox rbSaturday;
        private CheckBox rbFriday;
        private CheckBox rbThursday;
        private CheckBox rbWednesday;
        private CheckBox rbTuesday;
        private CheckBox rbMonday;
        private DateTimePicker dateTimePicker1;
        private Label lblStartFrom;
        private Label lblStopAfterSpell;
        private TextBox tbStopAfterNo;
        private RadioButton rbStopAfter;
        private RadioButton rbStopDate;
        private RadioButton rbNoEnd;
        private DateTimePicker pickDateTo;
        private DateTimePicker pickFromDate;
        private RadioButton radioButton5;
        private Button btnSave;
        private Button btnCancel;
        /// <summary>
        /// Selects the branch in Load and Save. It is true for the node constructor and false after
        /// the clSpell constructor has loaded rep.
        /// </summary>
        private bool newSpell = true;
        private Button btnDelete;
        private ComboBox cbSpells;
        /// <summary>
        /// Both hour fields range from 0 to 23 and both minute fields from 0 to 59, with a step of
        /// 5, as set in InitializeComponent. Save builds the times from their Text.
        /// </summary>
        private NumericUpDown toMinut;
        private NumericUpDown toOur;
        private NumericUpDown fromMinut;
        private NumericUpDown fromOur;
        private Label lblTimeTo;
        private Label lblTimeFrom;
        private GroupBox gbBindToRes;
        private ComboBox cbRes;
        private Label lblRes;
        private GroupBox gbBindToCust;
        private ComboBox cbCust;
        private Label lblCust;
        /// <summary>
        /// Returns caption and message strings by number for the current language setting.
        /// </summary>
        clCulture lang = new clCulture();
        private ImageList imageList1;
        /// <summary>
        /// In edit mode this holds the loaded rule, and Load and Save read from it. In new mode it
        /// stays a fresh instance, and only its RepeatId is passed to SaveSpell.
        /// </summary>
        clRepSpell rep = new clRepSpell();
        private GroupBox gbComment;
        private TextBox tbComment;
        /// <summary>
        /// The adapter's Fill opens this connection when it is closed and closes it again
        /// afterwards, so no code here opens it.
        /// </summary>
        private SqlConnection SqlCon = new SqlConnection();
        /// <summary>
        /// Set at the start of Load. The combo queries, the period-time handler and the resource
        /// and customer lookups in Save all filter on it.
        /// </summary>
        private int companyId;
        /// <summary>
        /// One DataSet serves all queries. The table name "Periods" is filled by Load, by the spell
        /// handler and by Save, so each of them clears the rows before filling.
        /// </summary>
        DataSet ds = new DataSet();
        private SqlCommand SqlCmd = new SqlCommand();
        private SqlDataAdapter da = new SqlDataAdapter();
        /// <summary>
        /// In edit mode this stays a new nodeinfo. Save still reads its resId when no resource is
        /// chosen.
        /// </summary>
        Company.nodeinfo nodI = new Company.nodeinfo();

        /// <summary>
        /// New-rule mode. Company, employee and fallback resource come from the node.
        /// </summary>
        public RepetableSpell(Company.nodeinfo ni)
        {
            newSpell = true;
            nodI = ni;
            // The controls exist only after this call, so SetTextOnForm and any access to the
            // controls must come after it.
            InitializeComponent();
            // The connection string is picked by position, not by name. Reordering the config
            // entries changes which database is used.
            SqlCon.ConnectionString = ConfigurationManager.ConnectionStrings[1].ToString();
            // The command is bound to the connection once, and the adapter selects through it.
            // Later queries change only CommandText and Parameters.
            SqlCmd.Connection = SqlCon;
            da.SelectCommand = SqlCmd;
            SetTextOnForm();
        }

        /// <summary>
        /// Edit mode. The form fields are filled from rep, here and in Load.
        /// </summary>
        public RepetableSpell(clSpell sp)
        {
            // Unlike the node constructor, this one does not call SetTextOnForm, so the captions
            // keep the texts set in InitializeComponent.
            InitializeComponent();
            SqlCon.ConnectionString = ConfigurationManager.ConnectionStrings[1].ToString();
            SqlCmd.Connection = SqlCon;
            da.SelectCommand = SqlCmd;
            // This loads the stored rule before anything reads rep. Load later takes the company
            // id and the times from it.
            rep.getRule(sp.Id);
            // This must be false before Load runs, so that Load takes the company id from rep and
            // fills the fields.
            newSpell = false;
            // WeekDay1 to WeekDay7 map Monday to Sunday. The same order is used when saving.
            rbMonday.Checked = rep.WeekDay1;
            rbTuesday.Checked = rep.WeekDay2;
            rbWednesday.Checked = rep.WeekDay3;
            rbThursday.Checked = rep.WeekDay4;
            rbFriday.Checked = rep.WeekDay5;
            rbSaturday.Checked = rep.WeekDay6;
            rbSunday.Checked = rep.WeekDay7;
        }

        /// <summary>
        /// The container owns imageList1. The base call disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control. It also wires the only event handlers: Paint on
        /// gbRepeat, Click on Save and Cancel, SelectedIndexChanged on cbSpells and the form's
        /// Load.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepetableSpell));
            this.gbRepeat = new System.Windows.Forms.GroupBox();
            this.rbSunday = new System.Windows.Forms.CheckBox();
            this.rbSaturday = new System.Windows.Forms.CheckBox();
            this.rbFriday = new System.Windows.Forms.CheckBox();
            this.rbThursday = new System.Windows.Forms.CheckBox();
            this.rbWednesday = new System.Windows.Forms.CheckBox();
            this.rbTuesday = new System.Windows.Forms.CheckBox();
            this.rbMonday = new System.Windows.Forms.CheckBox();
            this.lblRepeatOn = new System.Windows.Forms.Label();
            this.tbRepeatEvery = new System.Windows.Forms.TextBox();
            this.lblRepeatEvery = new System.Windows.Forms.Label();
            this.rbRepeatYear = new System.Windows.Forms.RadioButton();
            this.rbRepeatMonth = new System.Windows.Forms.RadioButton();
            this.rbRepeatVeek = new System.Windows.Forms.RadioButton();
            this.rbRepeatDay = new System.Windows.Forms.RadioButton();
            this.gbTime = new System.Windows.Forms.GroupBox();
            this.toMinut = new System.Windows.Forms.NumericUpDown();
            this.toOur = new System.Windows.Forms.NumericUpDown();
            this.fromMinut = new System.Windows.Forms.NumericUpDown();
            this.fromOur = new System.Windows.Forms.NumericUpDown();
            this.lblTimeTo = new System.Windows.Forms.Label();
            this.lblTimeFrom = new System.Windows.Forms.Label();
            this.cbSpells = new System.Windows.Forms.ComboBox();
            this.lblSpell = new System.Windows.Forms.Label();
            this.tbLimitOfRepeat = new System.Windows.Forms.GroupBox();
            this.lblStopAfterSpell = new System.Windows.Forms.Label();
            this.tbStopAfterNo = new System.Windows.Forms.TextBox();
            this.rbStopAfter = new System.Windows.Forms.RadioButton();
            this.rbStopDate = new System.Windows.Forms.RadioButton();
            this.rbNoEnd = new System.Windows.Forms.RadioButton();
            this.pickDateTo = new System.Windows.Forms.DateTimePicker();
            this.pickFromDate = new System.Windows.Forms.DateTimePicker();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.lblStartFrom = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.gbBindToRes = new System.Windows.Forms.GroupBox();
            this.cbRes = new System.Windows.Forms.ComboBox();
            this.lblRes = new System.Windows.Forms.Label();
            this.gbBindToCust = new System.Windows.Forms.GroupBox();
            this.cbCust = new System.Windows.Forms.ComboBox();
            this.lblCust = new System.Windows.Forms.Label();
            this.gbComment = new System.Windows.Forms.GroupBox();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.gbRepeat.SuspendLayout();
            this.gbTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toMinut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toOur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromMinut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromOur)).BeginInit();
            this.tbLimitOfRepeat.SuspendLayout();
            this.gbBindToRes.SuspendLayout();
            this.gbBindToCust.SuspendLayout();
            this.gbComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRepeat
            // 
            this.gbRepeat.Controls.Add(this.rbSunday);
            this.gbRepeat.Controls.Add(this.rbSaturday);
            this.gbRepeat.Controls.Add(this.rbFriday);
            this.gbRepeat.Controls.Add(this.rbThursday);
            this.gbRepeat.Controls.Add(this.rbWednesday);
            this.gbRepeat.Controls.Add(this.rbTuesday);
            this.gbRepeat.Controls.Add(this.rbMonday);
            this.gbRepeat.Controls.Add(this.lblRepeatOn);
            this.gbRepeat.Controls.Add(this.tbRepeatEvery);
            this.gbRepeat.Controls.Add(this.lblRepeatEvery);
            this.gbRepeat.Controls.Add(this.rbRepeatYear);
            this.gbRepeat.Controls.Add(this.rbRepeatMonth);
            this.gbRepeat.Controls.Add(this.rbRepeatVeek);
            this.gbRepeat.Controls.Add(this.rbRepeatDay);
            this.gbRepeat.Location = new System.Drawing.Point(12, 88);
            this.gbRepeat.Name = "gbRepeat";
            this.gbRepeat.Size = new System.Drawing.Size(533, 118);
            this.gbRepeat.TabIndex = 0;
            this.gbRepeat.TabStop = false;
            this.gbRepeat.Text = "Inträffar varje";
            this.gbRepeat.Paint += new System.Windows.Forms.PaintEventHandler(this.gbRepeat_Paint);
            // 
            // rbSunday
            // 
            this.rbSunday.AutoSize = true;
            this.rbSunday.Location = new System.Drawing.Point(337, 78);
            this.rbSunday.Name = "rbSunday";
            this.rbSunday.Size = new System.Drawing.Size(63, 17);
            this.rbSunday.TabIndex = 4;
            this.rbSunday.Text = "Söndag";
            this.rbSunday.UseVisualStyleBackColor = true;
            // 
            // rbSaturday
            // 
            this.rbSaturday.AutoSize = true;
            this.rbSaturday.Location = new System.Drawing.Point(265, 78);
            this.rbSaturday.Name = "rbSaturday";
            this.rbSaturday.Size = new System.Drawing.Size(59, 17);
            this.rbSaturday.TabIndex = 4;
            this.rbSaturday.Text = "Lördag";
            this.rbSaturday.UseVisualStyleBackColor = true;
            // 
            // rbFriday
            // 
            this.rbFriday.AutoSize = true;
            this.rbFriday.Location = new System.Drawing.Point(193, 78);
            this.rbFriday.Name = "rbFriday";
            this.rbFriday.Size = new System.Drawing.Size(59, 17);
            this.rbFriday.TabIndex = 4;
            this.rbFriday.Text = "Fredag";
            this.rbFriday.UseVisualStyleBackColor = true;
            // 
            // rbThursday
            // 
            this.rbThursday.AutoSize = true;
            this.rbThursday.Location = new System.Drawing.Point(407, 52);
            this.rbThursday.Name = "rbThursday";
            this.rbThursday.Size = new System.Drawing.Size(65, 17);
            this.rbThursday.TabIndex = 4;
            this.rbThursday.Text = "Torsdag";
            this.rbThursday.UseVisualStyleBackColor = true;
            // 
            // rbWednesday
            // 
            this.rbWednesday.AutoSize = true;
            this.rbWednesday.Location = new System.Drawing.Point(337, 52);
            this.rbWednesday.Name = "rbWednesday";
            this.rbWednesday.Size = new System.Drawing.Size(63, 17);
            this.rbWednesday.TabIndex = 4;
            this.rbWednesday.Text = "Onsdag";
            this.rbWednesday.UseVisualStyleBackColor = true;
            // 
            // rbTuesday
            // 
            this.rbTuesday.AutoSize = true;
            this.rbTuesday.Location = new System.Drawing.Point(265, 52);
            this.rbTuesday.Name = "rbTuesday";
            this.rbTuesday.Size = new System.Drawing.Size(58, 17);
            this.rbTuesday.TabIndex = 4;
            this.rbTuesday.Text = "Tisdag";
            this.rbTuesday.UseVisualStyleBackColor = true;
            // 
            // rbMonday
            // 
            this.rbMonday.AutoSize = true;
            this.rbMonday.Location = new System.Drawing.Point(193, 52);
            this.rbMonday.Name = "rbMonday";
            this.rbMonday.Size = new System.Drawing.Size(65, 17);
            this.rbMonday.TabIndex = 4;
            this.rbMonday.Text = "Måndag";
            this.rbMonday.UseVisualStyleBackColor = true;
            // 
            // lblRepeatOn
            // 
            this.lblRepeatOn.AutoSize = true;
            this.lblRepeatOn.Location = new System.Drawing.Point(334, 29);
            this.lblRepeatOn.Name = "lblRepeatOn";
            this.lblRepeatOn.Size = new System.Drawing.Size(67, 13);
            this.lblRepeatOn.TabIndex = 3;
            this.lblRepeatOn.Text = ":e vecka på:";
            // 
            // tbRepeatEvery
            // 
            this.tbRepeatEvery.Location = new System.Drawing.Point(265, 22);
            this.tbRepeatEvery.Name = "tbRepeatEvery";
            this.tbRepeatEvery.Size = new System.Drawing.Size(62, 20);
            this.tbRepeatEvery.TabIndex = 2;
            this.tbRepeatEvery.Text = "1";
            // 
            // lblRepeatEvery
            // 
            this.lblRepeatEvery.AutoSize = true;
            this.lblRepeatEvery.Location = new System.Drawing.Point(190, 29);
            this.lblRepeatEvery.Name = "lblRepeatEvery";
            this.lblRepeatEvery.Size = new System.Drawing.Size(66, 13);
            this.lblRepeatEvery.TabIndex = 1;
            this.lblRepeatEvery.Text = "Upprepa var";
            // 
            // rbRepeatYear
            // 
            this.rbRepeatYear.AutoSize = true;
            this.rbRepeatYear.Enabled = false;
            this.rbRepeatYear.Location = new System.Drawing.Point(15, 98);
            this.rbRepeatYear.Name = "rbRepeatYear";
            this.rbRepeatYear.Size = new System.Drawing.Size(35, 17);
            this.rbRepeatYear.TabIndex = 0;
            this.rbRepeatYear.Text = "År";
            this.rbRepeatYear.UseVisualStyleBackColor = true;
            // 
            // rbRepeatMonth
            // 
            this.rbRepeatMonth.AutoSize = true;
            this.rbRepeatMonth.Enabled = false;
            this.rbRepeatMonth.Location = new System.Drawing.Point(15, 75);
            this.rbRepeatMonth.Name = "rbRepeatMonth";
            this.rbRepeatMonth.Size = new System.Drawing.Size(58, 17);
            this.rbRepeatMonth.TabIndex = 0;
            this.rbRepeatMonth.Text = "Månad";
            this.rbRepeatMonth.UseVisualStyleBackColor = true;
            // 
            // rbRepeatVeek
            // 
            this.rbRepeatVeek.AutoSize = true;
            this.rbRepeatVeek.Checked = true;
            this.rbRepeatVeek.Location = new System.Drawing.Point(15, 52);
            this.rbRepeatVeek.Name = "rbRepeatVeek";
            this.rbRepeatVeek.Size = new System.Drawing.Size(56, 17);
            this.rbRepeatVeek.TabIndex = 0;
            this.rbRepeatVeek.TabStop = true;
            this.rbRepeatVeek.Text = "Vecka";
            this.rbRepeatVeek.UseVisualStyleBackColor = true;
            // 
            // rbRepeatDay
            // 
            this.rbRepeatDay.AutoSize = true;
            this.rbRepeatDay.Enabled = false;
            this.rbRepeatDay.Location = new System.Drawing.Point(16, 29);
            this.rbRepeatDay.Name = "rbRepeatDay";
            this.rbRepeatDay.Size = new System.Drawing.Size(45, 17);
            this.rbRepeatDay.TabIndex = 0;
            this.rbRepeatDay.Text = "Dag";
            this.rbRepeatDay.UseVisualStyleBackColor = true;
            // 
            // gbTime
            // 
            this.gbTime.Controls.Add(this.toMinut);
            this.gbTime.Controls.Add(this.toOur);
            this.gbTime.Controls.Add(this.fromMinut);
            this.gbTime.Controls.Add(this.fromOur);
            this.gbTime.Controls.Add(this.lblTimeTo);
            this.gbTime.Controls.Add(this.lblTimeFrom);
            this.gbTime.Controls.Add(this.cbSpells);
            this.gbTime.Controls.Add(this.lblSpell);
            this.gbTime.Location = new System.Drawing.Point(12, 12);
            this.gbTime.Name = "gbTime";
            this.gbTime.Size = new System.Drawing.Size(533, 70);
            this.gbTime.TabIndex = 1;
            this.gbTime.TabStop = false;
            this.gbTime.Text = "Tid";
            // 
            // toMinut
            // 
            this.toMinut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toMinut.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.toMinut.Location = new System.Drawing.Point(390, 32);
            this.toMinut.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.toMinut.Name = "toMinut";
            this.toMinut.Size = new System.Drawing.Size(45, 20);
            this.toMinut.TabIndex = 15;
            // 
            // toOur
            // 
            this.toOur.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toOur.Location = new System.Drawing.Point(339, 32);
            this.toOur.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.toOur.Name = "toOur";
            this.toOur.Size = new System.Drawing.Size(45, 20);
            this.toOur.TabIndex = 14;
            // 
            // fromMinut
            // 
            this.fromMinut.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.fromMinut.Location = new System.Drawing.Point(255, 32);
            this.fromMinut.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.fromMinut.Name = "fromMinut";
            this.fromMinut.Size = new System.Drawing.Size(45, 20);
            this.fromMinut.TabIndex = 13;
            // 
            // fromOur
            // 
            this.fromOur.Location = new System.Drawing.Point(204, 32);
            this.fromOur.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.fromOur.Name = "fromOur";
            this.fromOur.Size = new System.Drawing.Size(45, 20);
            this.fromOur.TabIndex = 12;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTimeTo.AutoSize = true;
            this.lblTimeTo.Location = new System.Drawing.Point(336, 16);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Size = new System.Drawing.Size(65, 13);
            this.lblTimeTo.TabIndex = 17;
            this.lblTimeTo.Text = "Till kl.(tt.mm)";
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.AutoSize = true;
            this.lblTimeFrom.Location = new System.Drawing.Point(201, 16);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Size = new System.Drawing.Size(73, 13);
            this.lblTimeFrom.TabIndex = 16;
            this.lblTimeFrom.Text = "Från kl.(tt.mm)";
            // 
            // cbSpells
            // 
            this.cbSpells.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpells.FormattingEnabled = true;
            this.cbSpells.Location = new System.Drawing.Point(11, 32);
            this.cbSpells.Name = "cbSpells";
            this.cbSpells.Size = new System.Drawing.Size(145, 21);
            this.cbSpells.TabIndex = 3;
            this.cbSpells.SelectedIndexChanged += new System.EventHandler(this.cbSpells_SelectedIndexChanged);
            // 
            // lblSpell
            // 
            this.lblSpell.AutoSize = true;
            this.lblSpell.Location = new System.Drawing.Point(8, 16);
            this.lblSpell.Name = "lblSpell";
            this.lblSpell.Size = new System.Drawing.Size(33, 13);
            this.lblSpell.TabIndex = 2;
            this.lblSpell.Text = "Pass:";
            // 
            // tbLimitOfRepeat
            // 
            this.tbLimitOfRepeat.Controls.Add(this.lblStopAfterSpell);
            this.tbLimitOfRepeat.Controls.Add(this.tbStopAfterNo);
            this.tbLimitOfRepeat.Controls.Add(this.rbStopAfter);
            this.tbLimitOfRepeat.Controls.Add(this.rbStopDate);
            this.tbLimitOfRepeat.Controls.Add(this.rbNoEnd);
            this.tbLimitOfRepeat.Controls.Add(this.pickDateTo);
            this.tbLimitOfRepeat.Controls.Add(this.pickFromDate);
            this.tbLimitOfRepeat.Controls.Add(this.radioButton5);
            this.tbLimitOfRepeat.Controls.Add(this.dateTimePicker1);
            this.tbLimitOfRepeat.Controls.Add(this.lblStartFrom);
            this.tbLimitOfRepeat.Location = new System.Drawing.Point(13, 212);
            this.tbLimitOfRepeat.Name = "tbLimitOfRepeat";
            this.tbLimitOfRepeat.Size = new System.Drawing.Size(532, 94);
            this.tbLimitOfRepeat.TabIndex = 2;
            this.tbLimitOfRepeat.TabStop = false;
            this.tbLimitOfRepeat.Text = "Begränsning av intervall";
            // 
            // lblStopAfterSpell
            // 
            this.lblStopAfterSpell.AutoSize = true;
            this.lblStopAfterSpell.Location = new System.Drawing.Point(406, 46);
            this.lblStopAfterSpell.Name = "lblStopAfterSpell";
            this.lblStopAfterSpell.Size = new System.Drawing.Size(40, 13);
            this.lblStopAfterSpell.TabIndex = 5;
            this.lblStopAfterSpell.Text = "veckor";
            // 
            // tbStopAfterNo
            // 
            this.tbStopAfterNo.Location = new System.Drawing.Point(331, 39);
            this.tbStopAfterNo.Name = "tbStopAfterNo";
            this.tbStopAfterNo.Size = new System.Drawing.Size(64, 20);
            this.tbStopAfterNo.TabIndex = 4;
            this.tbStopAfterNo.Text = "10";
            // 
            // rbStopAfter
            // 
            this.rbStopAfter.AutoSize = true;
            this.rbStopAfter.Location = new System.Drawing.Point(232, 45);
            this.rbStopAfter.Name = "rbStopAfter";
            this.rbStopAfter.Size = new System.Drawing.Size(79, 17);
            this.rbStopAfter.TabIndex = 3;
            this.rbStopAfter.Text = "Slutar efter:";
            this.rbStopAfter.UseVisualStyleBackColor = true;
            // 
            // rbStopDate
            // 
            this.rbStopDate.AutoSize = true;
            this.rbStopDate.Location = new System.Drawing.Point(232, 68);
            this.rbStopDate.Name = "rbStopDate";
            this.rbStopDate.Size = new System.Drawing.Size(55, 17);
            this.rbStopDate.TabIndex = 3;
            this.rbStopDate.Text = "Slutar:";
            this.rbStopDate.UseVisualStyleBackColor = true;
            // 
            // rbNoEnd
            // 
            this.rbNoEnd.AutoSize = true;
            this.rbNoEnd.Checked = true;
            this.rbNoEnd.Location = new System.Drawing.Point(232, 22);
            this.rbNoEnd.Name = "rbNoEnd";
            this.rbNoEnd.Size = new System.Drawing.Size(109, 17);
            this.rbNoEnd.TabIndex = 2;
            this.rbNoEnd.TabStop = true;
            this.rbNoEnd.Text = "Inget slutdatum    ";
            this.rbNoEnd.UseVisualStyleBackColor = true;
            // 
            // pickDateTo
            // 
            this.pickDateTo.Location = new System.Drawing.Point(331, 65);
            this.pickDateTo.Name = "pickDateTo";
            this.pickDateTo.Size = new System.Drawing.Size(140, 20);
            this.pickDateTo.TabIndex = 1;
            // 
            // pickFromDate
            // 
            this.pickFromDate.Location = new System.Drawing.Point(50, 20);
            this.pickFromDate.Name = "pickFromDate";
            this.pickFromDate.Size = new System.Drawing.Size(140, 20);
            this.pickFromDate.TabIndex = 1;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(232, 22);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(97, 17);
            this.radioButton5.TabIndex = 2;
            this.radioButton5.Text = "Inget slutdatum";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(50, 20);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(140, 20);
            this.dateTimePicker1.TabIndex = 1;
            // 
            // lblStartFrom
            // 
            this.lblStartFrom.AutoSize = true;
            this.lblStartFrom.Location = new System.Drawing.Point(7, 26);
            this.lblStartFrom.Name = "lblStartFrom";
            this.lblStartFrom.Size = new System.Drawing.Size(37, 13);
            this.lblStartFrom.TabIndex = 0;
            this.lblStartFrom.Text = "Börjar:";
            // 
            // btnSave
            // 
            this.btnSave.ImageIndex = 2;
            this.btnSave.ImageList = this.imageList1;
            this.btnSave.Location = new System.Drawing.Point(470, 476);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Spara";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "error.ico");
            this.imageList1.Images.SetKeyName(1, "stop.ico");
            this.imageList1.Images.SetKeyName(2, "save.jpg");
            // 
            // btnCancel
            // 
            this.btnCancel.ImageIndex = 0;
            this.btnCancel.ImageList = this.imageList1;
            this.btnCancel.Location = new System.Drawing.Point(283, 476);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ImageList = this.imageList1;
            this.btnDelete.Location = new System.Drawing.Point(378, 476);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 27);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Ta bort";
            this.btnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // gbBindToRes
            // 
            this.gbBindToRes.Controls.Add(this.cbRes);
            this.gbBindToRes.Controls.Add(this.lblRes);
            this.gbBindToRes.Location = new System.Drawing.Point(13, 312);
            this.gbBindToRes.Name = "gbBindToRes";
            this.gbBindToRes.Size = new System.Drawing.Size(257, 62);
            this.gbBindToRes.TabIndex = 5;
            this.gbBindToRes.TabStop = false;
            this.gbBindToRes.Text = "Koppla regeln till resurs";
            // 
            // cbRes
            // 
            this.cbRes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRes.FormattingEnabled = true;
            this.cbRes.Location = new System.Drawing.Point(15, 35);
            this.cbRes.Name = "cbRes";
            this.cbRes.Size = new System.Drawing.Size(233, 21);
            this.cbRes.TabIndex = 5;
            // 
            // lblRes
            // 
            this.lblRes.AutoSize = true;
            this.lblRes.Location = new System.Drawing.Point(12, 19);
            this.lblRes.Name = "lblRes";
            this.lblRes.Size = new System.Drawing.Size(52, 13);
            this.lblRes.TabIndex = 4;
            this.lblRes.Text = "Resurser:";
            // 
            // gbBindToCust
            // 
            this.gbBindToCust.Controls.Add(this.cbCust);
            this.gbBindToCust.Controls.Add(this.lblCust);
            this.gbBindToCust.Location = new System.Drawing.Point(287, 312);
            this.gbBindToCust.Name = "gbBindToCust";
            this.gbBindToCust.Size = new System.Drawing.Size(258, 62);
            this.gbBindToCust.TabIndex = 6;
            this.gbBindToCust.TabStop = false;
            this.gbBindToCust.Text = "Koppla regeln till kund";
            // 
            // cbCust
            // 
            this.cbCust.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCust.FormattingEnabled = true;
            this.cbCust.Location = new System.Drawing.Point(15, 35);
            this.cbCust.Name = "cbCust";
            this.cbCust.Size = new System.Drawing.Size(237, 21);
            this.cbCust.TabIndex = 5;
            // 
            // lblCust
            // 
            this.lblCust.AutoSize = true;
            this.lblCust.Location = new System.Drawing.Point(12, 19);
            this.lblCust.Name = "lblCust";
            this.lblCust.Size = new System.Drawing.Size(35, 13);
            this.lblCust.TabIndex = 4;
            this.lblCust.Text = "Kund:";
            // 
            // gbComment
            // 
            this.gbComment.Controls.Add(this.tbComment);
            this.gbComment.Location = new System.Drawing.Point(13, 380);
            this.gbComment.Name = "gbComment";
            this.gbComment.Size = new System.Drawing.Size(532, 90);
            this.gbComment.TabIndex = 7;
            this.gbComment.TabStop = false;
            this.gbComment.Text = "Kommentar";
            // 
            // tbComment
            // 
            this.tbComment.Location = new System.Drawing.Point(10, 20);
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(516, 64);
            this.tbComment.TabIndex = 0;
            // 
            // RepetableSpell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(557, 516);
            this.Controls.Add(this.gbComment);
            this.Controls.Add(this.gbBindToCust);
            this.Controls.Add(this.gbBindToRes);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tbLimitOfRepeat);
            this.Controls.Add(this.gbTime);
            this.Controls.Add(this.gbRepeat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "RepetableSpell";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Återkommande arbetspass";
            this.Load += new System.EventHandler(this.RepetableSpell_Load);
            this.gbRepeat.ResumeLayout(false);
            this.gbRepeat.PerformLayout();
            this.gbTime.ResumeLayout(false);
            this.gbTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toMinut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toOur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromMinut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromOur)).EndInit();
            this.tbLimitOfRepeat.ResumeLayout(false);
            this.tbLimitOfRepeat.PerformLayout();
            this.gbBindToRes.ResumeLayout(false);
            this.gbBindToRes.PerformLayout();
            this.gbBindToCust.ResumeLayout(false);
            this.gbBindToCust.PerformLayout();
            this.gbComment.ResumeLayout(false);
            this.gbComment.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Draws the vertical divider between the repeat-type radio buttons and the interval and
        /// weekday controls.
        /// </summary>
        private void gbRepeat_Paint(object sender, PaintEventArgs e) {
            Color myColor = Color.Black;
            // The line runs at x 140 from y 20 to y 110 inside the 118-pixel-high group box. This
            // places it between the repeat-type radio buttons on the left and the interval and
            // weekday controls.
            Pen p = new Pen(myColor, 1);
            e.Graphics.DrawLine(p, 140, 20, 140, 110);
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // Closes without writing anything, so the stored rule is left as it was.
            Close();
        }

        /// <summary>
        /// Fills the period, resource and customer combos for the company. In edit mode it then
        /// copies the stored rule into the fields.
        /// </summary>
        private void RepetableSpell_Load(object sender, EventArgs e)
        {
            // One try covers all three fills. If one query fails, the combos after it stay empty
            // and the edit fields are not filled.
            try
            {
                StartMDI.log.writeToLog("RepetableSpell - RepetableSpell_Load");
                // A new rule belongs to the node's company, and an edited rule keeps its own. All
                // three combo queries filter on this id.
                if (newSpell)
                {
                    // nodI.comId gives the company for a new rule.
                    companyId = nodI.comId;
                }
                else 
                {
                    // rep was loaded in the edit constructor, so ComId is available before any
                    // query.
                    companyId = rep.ComId;
                }
                //fill the spell combobox
                ds.Clear();
                SqlCmd.Parameters.Clear();
                SqlCmd.Parameters.AddWithValue("@CompanyId", companyId);
                SqlCmd.CommandText = "Select PeriodId,Name from Period where CompanyID = @CompanyId";
                // The first Fill creates the "Periods" table. After a ds.Clear, a later Fill
                // refills the same table.
                da.Fill(ds, "Periods");
                cbSpells.BeginUpdate();
                ArrayList per = new ArrayList();
                // The first entry, with id 0 and an empty name, stands for "none". Save detects it
                // through the empty Text, and edit mode selects it when the stored id is 0.
                per.Add(new Periods(0, ""));
                // The rows are appended after the blank entry, so index 0 is always the blank
                // choice.
                foreach (DataRow row in ds.Tables["Periods"].Rows)
                {
                    // The trimmed name is what the user sees. The same text is used again for the
                    // name lookups in the handler and in Save.
                    per.Add(new Periods(Convert.ToInt32(row["PeriodId"]), row["Name"].ToString().Trim()));
                }
                // Binding the data source raises SelectedIndexChanged, so the spell handler runs
                // here with the blank first entry. It reads companyId, which must already be set
                // above.
                this.cbSpells.DataSource = per;
                // ValueMember and DisplayMember must match the property names of Periods.
                // Otherwise SelectedValue and the shown text no longer work.
                cbSpells.ValueMember = "PerId";
                cbSpells.DisplayMember = "PerName";
                cbSpells.EndUpdate();
                //fill resource combobox
                SqlCmd.Parameters.Clear();
                SqlCmd.Parameters.AddWithValue("@CompanyId", companyId);
                SqlCmd.CommandText = "Select ResId, ResName from Resourses where CompanyId = @CompanyId";
                // The table name is spelled as in the SQL, and the loop below must use the same
                // spelling.
                da.Fill(ds, "resourses");
                cbRes.BeginUpdate();
                ArrayList res = new ArrayList();
                // The blank entry with id 0 means no resource. Save then falls back to nodI.resId.
                res.Add(new Resource(0, ""));
                foreach (DataRow row in ds.Tables["resourses"].Rows)
                {
                    res.Add(new Resource(Convert.ToInt32(row["ResId"]), row["ResName"].ToString().Trim()));
                }
                cbRes.DataSource = res;
                cbRes.ValueMember = "ResId";
                cbRes.DisplayMember = "ResName";
                cbRes.EndUpdate();
                //fill customer combobox
                SqlCmd.Parameters.Clear();
                SqlCmd.Parameters.AddWithValue("@CompanyId", companyId);
                SqlCmd.CommandText = "Select CustId , CompanyName from Customers where CompanyId = @CompanyId";
                da.Fill(ds, "Cust");
                cbCust.BeginUpdate();
                ArrayList cust = new ArrayList();
                // The blank customer entry makes Save store CustId 0.
                cust.Add(new Customer(0, ""));
                foreach (DataRow row in ds.Tables["Cust"].Rows)
                {
                    cust.Add(new Customer(Convert.ToInt32(row["CustId"]), row["CompanyName"].ToString().Trim()));
                }
                this.cbCust.DataSource = cust;
                cbCust.ValueMember = "CustId";
                cbCust.DisplayMember = "CustName";
                cbCust.EndUpdate();

                //if edit old spell -> fill time fields
                if (newSpell == false)
                {
                    // cbSpells is left on its blank entry, so Save without a new choice copies
                    // rep's breaks. The times are set after the combos are bound, so the handler
                    // call during binding does not overwrite them.
                    this.fromOur.Value = rep.FromTime.Hour;
                    this.toOur.Value = rep.ToTime.Hour;
                    this.fromMinut.Value = rep.FromTime.Minute;
                    this.toMinut.Value = rep.ToTime.Minute;
                    this.pickFromDate.Value = rep.StartFromDate;
                    // DateTimePicker throws if the value lies outside its MinDate–MaxDate range.
                    // The catch then leaves the remaining fields unfilled.
                    this.pickDateTo.Value = rep.EndDate;
                    // The interval and stop count are shown as plain integers. Save parses them
                    // back with Convert.ToInt32.
                    this.tbRepeatEvery.Text = rep.RepeatEveryNoWeek.ToString();
                    this.tbStopAfterNo.Text = rep.StopAfter.ToString();
                    this.tbComment.Text = rep.Comment;

                    // Stop rule codes are 1 = no end, 2 = after a number of weeks, 3 = on a date.
                    // Any other value keeps the designer default, rbNoEnd.
                    if (rep.StopRule == 1)
                    {
                        this.rbNoEnd.Checked = true;
                    }
                    if (rep.StopRule == 2)
                    {
                        this.rbStopAfter.Checked = true;
                    }
                    if (rep.StopRule == 3)
                    {
                        this.rbStopDate.Checked = true;
                    }


                    // An id above 0 selects the item whose ResId equals it through ValueMember.
                    // Zero or less selects the blank entry.
                    if (rep.ResId > 0)
                    {
                        this.cbRes.SelectedValue = rep.ResId;
                    }
                    else
                    {
                        this.cbRes.SelectedIndex = 0;
                    }
                    // Uses the same rule with CustId. A stored 0 shows the blank entry, which Save
                    // turns back into 0.
                    if (rep.CustId > 0)
                    {
                        this.cbCust.SelectedValue = rep.CustId;
                    }
                    else
                    {
                        this.cbCust.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged first, then shown with a caption made of a language string
                // and the method name.
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144,StartMDI.settings.Language) + " RepetableSpell_Load", MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a fresh clRepSpell from the form and saves it, as a new rule or over rep's
        /// RepeatId.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("RepetableSpell - btnSave_Click");
                // Only identical start and end times are refused. An end time earlier than the
                // start passes this check.
                if (this.fromOur.Value == this.toOur.Value && this.fromMinut.Value == this.toMinut.Value)
                {
                    MessageBox.Show(lang.getLngString(1241, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Any field not set below keeps whatever default a new clRepSpell has.
                clRepSpell rs = new clRepSpell();
                //if a spell is chosen the break values are set from the choice
                if (cbSpells.Text != "")
                {
                    SqlCmd.Parameters.Clear();
                    // The display name is the lookup key, because the selected value is not used
                    // here.
                    SqlCmd.Parameters.AddWithValue("@Name", cbSpells.Text);
                    // This filters on the name only, not the company. If several periods share the
                    // name, the loop leaves the break times of the last row.
                    SqlCmd.CommandText = "Select * from Period where Name = @Name";
                    // The clear removes the period rows that Load filled. The new query's rows
                    // then replace them under the same table name.
                    ds.Clear();
                    da.Fill(ds, "Periods");
                    foreach (DataRow row in ds.Tables["Periods"].Rows)
                    {
                        // The break times are copied as trimmed strings, without any parsing.
                        rs.Break1FromTime = row["Break1FromTime"].ToString().Trim();
                        rs.Break1ToTime = row["Break1ToTime"].ToString().Trim();
                        rs.Break2FromTime = row["Break2FromTime"].ToString().Trim();
                        rs.Break2ToTime = row["Break2ToTime"].ToString().Trim();
                        rs.Break3FromTime = row["Break3FromTime"].ToString().Trim();
                        rs.Break3ToTime = row["Break3ToTime"].ToString().Trim();
                        rs.Break4FromTime = row["Break4FromTime"].ToString().Trim();
                        rs.Break4ToTime = row["Break4ToTime"].ToString().Trim();
                    }
                }
                else if (newSpell == false)
                {
                    // Without a new choice an edited rule keeps its stored breaks.
                    rs.Break1FromTime = rep.Break1FromTime;
                    // Without a new period choice, the breaks come from the loaded rule.
                    rs.Break1ToTime = rep.Break1ToTime;
                    rs.Break2FromTime = rep.Break2FromTime;
                    rs.Break2ToTime = rep.Break2ToTime;
                    rs.Break3FromTime = rep.Break3FromTime;
                    rs.Break3ToTime = rep.Break3ToTime;
                    rs.Break4FromTime = rep.Break4FromTime;
                    rs.Break4ToTime = rep.Break4ToTime;
                }
                string fromT, toT;
                //found the resourse id
                if (cbRes.Text != "")
                {
                    // This lookup also filters on the company, so a name used by another company
                    // does not match.
                    SqlCmd.Parameters.Clear();
                    SqlCmd.Parameters.AddWithValue("@ResName", cbRes.Text);
                    SqlCmd.Parameters.AddWithValue("@CompanyId", companyId);
                    SqlCmd.CommandText = "Select * from Resourses where ResName = @ResName and CompanyId = @CompanyId";
                    ds.Clear();
                    da.Fill(ds, "Res");
                    // If several resources with this name exist in the company, the last row's id
                    // wins. If none exists, ResId keeps its default.
                    foreach (DataRow row in ds.Tables["Res"].Rows)
                    {
                        rs.ResId = Convert.ToInt32(row["ResId"]);
                    }
                }
                else 
                {
                    // With no resource chosen, a new rule is bound to the node's resource.
                    rs.ResId = nodI.resId;
                }
                if (cbCust.Text != "")
                {
                    SqlCmd.Parameters.Clear();
                    SqlCmd.Parameters.AddWithValue("@CompanyName", cbCust.Text);
                    SqlCmd.Parameters.AddWithValue("@CompanyId", companyId);
                    SqlCmd.CommandText = "Select * from Customers where CompanyName = @CompanyName and CompanyId = @CompanyId";
                    ds.Clear();
                    da.Fill(ds, "Cust");
                    foreach (DataRow row in ds.Tables["Cust"].Rows)
                    {
                        // If no row matches the name, CustId keeps its default.
                        rs.CustId = Convert.ToInt32(row["CustId"]);
                    }
                }
                else
                {
                    // A blank customer is stored as 0.
                    rs.CustId = 0;
                }
                // When editing, the company, employee and Regular flag are carried over from the
                // loaded rule. A new rule takes them from the node and leaves Regular at its
                // default.
                if (newSpell == true)
                {
                    // userId from the node becomes the rule's employee.
                    rs.ComId = nodI.comId;
                    rs.EmpId = nodI.userId;
                }
                else 
                {
                    rs.ComId = rep.ComId;
                    rs.EmpId = rep.EmpId;
                    rs.Regular = rep.Regular;
                }
                //convert the fromtime and totime to string
                fromT = DateTime.Now.ToString("yyyy-MM-dd") +" "+fromOur.Text.ToString().Trim()+":"+fromMinut.Text.ToString().Trim()+":00";
                toT = DateTime.Now.ToString("yyyy-MM-dd") + " " + toOur.Text.ToString().Trim() + ":" + toMinut.Text.ToString().Trim() + ":00";
                //set values on the rule object and save it
                rs.FromTime = Convert.ToDateTime(fromT);
                rs.ToTime = Convert.ToDateTime(toT);
                // Repeat codes are 0 = day, 1 = week, 2 = month, 3 = year. Only week is enabled in
                // the designer, so in practice this is 1.
                if (rbRepeatDay.Checked == true)
                {
                    rs.RepeatEvery = 0;
                }
                if (rbRepeatVeek.Checked == true)
                {
                    // The designer checks this button and disables the other three. Codes are
                    // assigned by separate ifs, so the last checked button would win.
                    rs.RepeatEvery = 1;
                }
                if (rbRepeatMonth.Checked == true)
                {
                    rs.RepeatEvery = 2;
                }
                if (rbRepeatYear.Checked == true)
                {
                    rs.RepeatEvery = 3;
                }
                // Empty or non-numeric text throws here. The save is abandoned through the catch
                // below.
                rs.RepeatEveryNoWeek = Convert.ToInt32(tbRepeatEvery.Text);
                // Unchecked boxes leave their flags at the clRepSpell default. WeekDay1 to
                // WeekDay7 follow the same Monday-to-Sunday order as the edit constructor.
                if (rbMonday.Checked == true)
                {
                    rs.WeekDay1 = true;
                }
                if (rbTuesday.Checked == true)
                {
                    rs.WeekDay2 = true;
                }
                if (rbWednesday.Checked == true)
                {
                    rs.WeekDay3 = true;
                }
                if (rbThursday.Checked == true)
                {
                    rs.WeekDay4 = true;
                }
                if (rbFriday.Checked == true)
                {
                    rs.WeekDay5 = true;
                }
                if (rbSaturday.Checked == true)
                {
                    rs.WeekDay6 = true;
                }
                if (rbSunday.Checked == true)
                {
                    rs.WeekDay7 = true;
                }
                // The picker's value is copied whole, including its time of day.
                rs.StartFromDate = this.pickFromDate.Value;
                // Empty or non-numeric text throws a FormatException here even when the count is
                // not used. The catch then shows the error and the form stays open without saving.
                rs.StopAfter = Convert.ToInt32(tbStopAfterNo.Text);
                if (rbNoEnd.Checked == true)
                {
                    // Only one of the three stop buttons can be checked, since they share one
                    // group box. StopRule therefore gets exactly one of 1, 2 or 3 whenever one of
                    // them is checked.
                    rs.StopRule = 1;
                }
                // The picked end date is the starting value and may be replaced by the two blocks
                // below.
                rs.EndDate = this.pickDateTo.Value;
                if (rbStopAfter.Checked == true)
                {
                    rs.StopRule = 2;
                }
                // This runs whatever stop rule is chosen, so the end date is always recalculated
                // from the count when the box has text. For example, 10 gives the start date plus
                // 70 days. The stop-date block below must stay after this, because it overwrites
                // that value with the picked date for StopRule 3.
                if (tbStopAfterNo.Text != "")
                {
                    rs.EndDate = this.pickFromDate.Value.AddDays(Convert.ToInt32(tbStopAfterNo.Text) * 7);
                }
                if (rbStopDate.Checked == true)
                {
                    rs.StopRule = 3;
                    // For example, with StopRule 3 and 10 in the count box, the 70-day value
                    // computed above is discarded and the picked date is kept.
                    rs.EndDate = this.pickDateTo.Value;
                }
                // The comment text is stored as typed, with no trimming.
                rs.Comment = tbComment.Text;
                // For a new rule rep was never loaded, so RepeatId is whatever a fresh clRepSpell
                // holds.
                rs.SaveSpell(newSpell,rep.RepeatId);
                // The dialog closes only when the save succeeds. Any exception keeps it open.
                this.Close();
            }
            catch (Exception ex)
            {
                // SaveSpell failures end up here too. They are logged and shown, and the dialog
                // stays open.
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnSave_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);  
            }
        }

        /// <summary>
        /// Copies the chosen period's start and end time into the time fields. A blank or unknown
        /// name matches no row and leaves them unchanged.
        /// </summary>
        private void cbSpells_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs when Load binds the combo, with the blank entry, and again on each new
            // choice by the user.
            try
            {
                StartMDI.log.writeToLog("RepetableSpell - cbSpells_SelectedIndexChanged");
                // Unlike the break lookup in Save, this lookup is limited to the current company.
                SqlCmd.Parameters.Clear();
                SqlCmd.Parameters.AddWithValue("@Name", cbSpells.Text);
                SqlCmd.Parameters.AddWithValue("@CompanyId", companyId);
                SqlCmd.CommandText = "Select FromTime, ToTime from Period where Name = @Name and CompanyID = @CompanyId";
                // ds.Clear empties the rows of every table in the set. The combos do not lose
                // their items, because they are bound to the ArrayLists built in Load, not to
                // these tables.
                ds.Clear();
                da.Fill(ds, "Periods");
                // If several periods in the company share the name, the last row's times stay in
                // the fields.
                foreach (DataRow row in ds.Tables["Periods"].Rows)
                {
                    // The stored time goes through a string and is parsed back with the current
                    // culture. Only its hour and minute are used.
                    DateTime dt = Convert.ToDateTime (row["FromTime"].ToString ());
                    // An hour between 0 and 23 and a minute between 0 and 59 fit the control
                    // ranges. A minute that is not a multiple of 5 is still accepted, because
                    // Increment only affects the arrows.
                    fromOur.Value = dt.Hour;
                    fromMinut.Value = dt.Minute;
                    dt = Convert.ToDateTime(row["ToTime"].ToString());
                    toOur.Value = dt.Hour;
                    toMinut.Value = dt.Minute;
                }
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " cbSpells_SelectedIndexChanged", MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
        }
        //sets the text on the form to the correct language
        private void SetTextOnForm() {
            // This is called only from the node constructor. Each caption is replaced by the
            // language string with the given number.
            StartMDI.log.writeToLog("RepetableSpell - SetTextOnForm");
            this.Text = lang.getLngString(1105, StartMDI.settings.Language);
            lblRepeatEvery.Text = lang.getLngString(1108, StartMDI.settings.Language);
            lblRes.Text = lang.getLngString(1100, StartMDI.settings.Language);
            lblSpell.Text = lang.getLngString(1003, StartMDI.settings.Language);
            gbTime.Text = lang.getLngString(1099, StartMDI.settings.Language);
            gbRepeat.Text = lang.getLngString(1106, StartMDI.settings.Language);
            lblTimeFrom.Text =lang.getLngString(1086, StartMDI.settings.Language);
            lblTimeTo.Text = lang.getLngString(1087, StartMDI.settings.Language);
            rbRepeatDay.Text = lang.getLngString(1110, StartMDI.settings.Language);
            rbRepeatMonth.Text = lang.getLngString(1111, StartMDI.settings.Language);
            rbRepeatVeek.Text = lang.getLngString(1033, StartMDI.settings.Language);
            rbRepeatYear.Text = lang.getLngString(1112, StartMDI.settings.Language);
            lblRepeatOn.Text = lang.getLngString(1113, StartMDI.settings.Language);
            rbMonday.Text = lang.getLngString(1034, StartMDI.settings.Language);
            rbTuesday.Text = lang.getLngString(1035, StartMDI.settings.Language);
            rbWednesday.Text = lang.getLngString(1036, StartMDI.settings.Language);
            rbThursday.Text = lang.getLngString(1037, StartMDI.settings.Language);
            rbFriday.Text = lang.getLngString(1038, StartMDI.settings.Language);
            rbSaturday.Text = lang.getLngString(1039, StartMDI.settings.Language);
            rbSunday.Text = lang.getLngString(1040, StartMDI.settings.Language);
            tbLimitOfRepeat.Text = lang.getLngString(1107, StartMDI.settings.Language);
            lblStartFrom.Text = lang.getLngString(1109, StartMDI.settings.Language);
            rbNoEnd.Text = lang.getLngString(1101, StartMDI.settings.Language);
            rbStopAfter.Text = lang.getLngString(1102, StartMDI.settings.Language);
            lblStopAfterSpell.Text = lang.getLngString(1114, StartMDI.settings.Language);
            rbStopDate.Text = lang.getLngString(1103, StartMDI.settings.Language);
            gbBindToRes.Text = lang.getLngString(1104, StartMDI.settings.Language);
            btnCancel.Text = lang.getLngString(1021, StartMDI.settings.Language);
            // Only the caption is set here. InitializeComponent wires no Click handler to this
            // button.
            btnDelete.Text = lang.getLngString(1023, StartMDI.settings.Language);
            btnSave.Text = lang.getLngString(1022, StartMDI.settings.Language);
            gbComment.Text = lang.getLngString(1078, StartMDI.settings.Language);
        }
        //inner classes
        public class Customer {
            /// <summary>
            /// Item type for cbCust. The property names CustId and CustName are the strings used as
            /// ValueMember and DisplayMember in Load.
            /// </summary>
            private int custId;
            private string custName;
            public Customer(int strCustId, string strCustName) {
                custId = strCustId;
                custName = strCustName;
            }

            public int CustId {
                get { return custId; }
            }
            public string CustName {
                get { return custName; }
            }
        }

        /// <summary>
        /// Item type for cbRes, bound through the property names ResId and ResName.
        /// </summary>
        public class Resource {
            private int resId;
            private string resName;
            public Resource(int strResId, string strResName) {
                resId = strResId;
                resName = strResName;
            }
            public int ResId {
                get { return resId; }
            }
            public string ResName {
                get { return resName; }
            }
        }

        /// <summary>
        /// Item type for cbSpells, bound through PerId and PerName. Save and the handler read only
        /// the shown name, never the id.
        /// </summary>
        public class Periods{
            private int perId;
            private string perName;

            public Periods(int strPerId, string strPerName){
                perId = strPerId;
                perName = strPerName;
            }
            public int PerId{
                get { return perId; }
            }
            public string PerName{
                get { return perName; }
            } 
        }
      }
}
