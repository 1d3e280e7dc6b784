/*
 * Edits one employee of a company in a two-tab WinForms control: personal data, category links,
 * absence period and colour on one tab, and regular repeating shifts on the other. newEmployee and
 * getEmployee first fill the backing fields through clear(), then bindToForm copies those fields
 * into the controls. Edits fire setDirty, which enables Save, and saveEmployee then reads the
 * controls, not the fields, to write ManPlanUser and UserToTypeOfReq. _companyId and _employeeId
 * are shared by every database method and decide which rows are read, written and deleted, so the
 * card must be loaded or created before saving or adding shift rules. On the shift tab, picking a
 * period fills the time controls, Add builds a clRepSpell and saves it, and fillAllStandardRules
 * reloads the grid that the delete click reads from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Sammanfattningsbeskrivning för ucEmployee.
	/// </summary>
	public class ucEmployee : System.Windows.Forms.UserControl
	{
		#region Declarations

		/// <summary>
		/// Has no public setter. Only newEmployee and getEmployee assign it, and it scopes the
		/// category, period and shift queries.
		/// </summary>
		private int _companyId;
		/// <summary>
		/// 0 marks an unsaved card. saveEmployee inserts a new ManPlanUser row when it sees 0 and
		/// then keeps the new id here.
		/// </summary>
		private int _employeeId;
		/// <summary>
		/// These fields hold the card as loaded. bindToForm copies them into the text boxes, but
		/// saveEmployee reads the text boxes directly, so edits made on screen never flow back into
		/// these fields.
		/// </summary>
		private string _firstName;
		private string _lastName;
		private string _personalId;
		private string _postalStreet;
		private string _street;
		private string _postalCode;
		private string _email;
		private string _mobilNo;
		private string _telNo;
		private string _personalDesc;
		/// <summary>
		/// This is set by setDirty and cleared after binding, loading and saving. The Leave handler
		/// checks it.
		/// </summary>
		private bool isDirty;
		/// <summary>
		/// Set only when a row is loaded. The colour that is saved is read from
		/// panelShowColor.BackColor, not from this field.
		/// </summary>
		private Color _color;
		/// <summary>
		/// Kept as text, exactly as the column returns it. bindToForm calls ToString on it, so it
		/// must not be null when the card is bound.
		/// </summary>
		private string _workingHoursInAWeek;
        /// <summary>
        /// Loaded from the IsSynchronized column. bindToForm uses it to tick the read-only account
        /// box and to enable the send-login button.
        /// </summary>
        private bool _isSynchronised;
        private bool _isActive;

        /// <summary>
        /// Both dates start at the creation time of the control. clear() sets them to the current
        /// time again for every new or loaded card.
        /// </summary>
        private DateTime _inaccessibleFrom = System.DateTime.Now;
        private DateTime _inaccessibleTo = System.DateTime.Now;

        /// <summary>
        /// bindToForm shows this value in dtFrom. The saved value comes from dtFrom, so setting
        /// this property afterwards has no effect on a save.
        /// </summary>
        public System.DateTime InaccessibleFrom
        {
            get { return _inaccessibleFrom; }
            set { _inaccessibleFrom = value; }
        }

        public System.DateTime InaccessibleTo
        {
            get { return _inaccessibleTo; }
            set { _inaccessibleTo = value; }
        }

        /// <summary>
        /// Read from the row in getEmployee. btnSendPwd_Click sends the login for this id, and a
        /// newly inserted row is written with 0.
        /// </summary>
        public int WebUserId
        {
            get { return _webUserId; }
            set { _webUserId = value; }
        }

        /// <summary>
        /// Selected in cbInaccessibleCode by value. 0 selects the blank entry that means no
        /// absence.
        /// </summary>
        private int _inaccessibleCode;
        private int _webUserId;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Supplies every visible text by numeric key for StartMDI.settings.Language, including the
		/// message boxes.
		/// </summary>
		clCulture lang = new clCulture();
		clFormatter validInput = new clFormatter();
        DataSet ds = new DataSet();
        /// <summary>
        /// This holds the rules shown in dgShowStandardSchemeRule. It is replaced on each reload.
        /// </summary>
        DataTable dt = new DataTable();

		private System.Windows.Forms.TextBox tbPersonalDesc;
		private System.Windows.Forms.Label lblPersonalDesc;
		private System.Windows.Forms.TextBox tbEmail;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox tbTelNo;
		private System.Windows.Forms.Label lblTelNo;
		private System.Windows.Forms.TextBox tbMobilNo;
		private System.Windows.Forms.Label lblMobilNo;
		private System.Windows.Forms.TextBox tbLastName;
		private System.Windows.Forms.Label lblLastName;
		private System.Windows.Forms.TextBox tbPostalAdress;
		private System.Windows.Forms.Label lblPostalAddress;
		private System.Windows.Forms.TextBox tbPostalCode;
		private System.Windows.Forms.Label lblPostalCode;
		private System.Windows.Forms.TextBox tbStreet;
		private System.Windows.Forms.Label lblStreet;
		private System.Windows.Forms.TextBox tbPersonalId;
		private System.Windows.Forms.Label lblPersonalId;
		private System.Windows.Forms.TextBox tbFirstName;
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.ColorDialog picChemeColor;
		private System.Windows.Forms.Button btnPicChemeColor;
		private System.Windows.Forms.Panel panelShowColor;
		private System.Windows.Forms.Label lblShowColor;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TextBox tbWorkingHoursInAWeek;
		private System.Windows.Forms.Label lblHours;
		private System.Windows.Forms.Label lblWorkingHoursInAWeek;
		private System.Windows.Forms.CheckBox chkAccountOnManPlan;
		/// <summary>
		/// Bound to ReqResource items by clear(). Checked items become the employee's category
		/// links on save.
		/// </summary>
		private System.Windows.Forms.CheckedListBox lbTypeOfReqToUser;
		private System.Windows.Forms.Label lblTypeOfReqToUser;
		private System.Windows.Forms.Label lblAccessible;
		/// <summary>
		/// Bound to InaccessibleCodes items by clear(). Its SelectedValue is the code that
		/// saveEmployee writes.
		/// </summary>
		private System.Windows.Forms.ComboBox cbInaccessibleCode;
		private System.Windows.Forms.GroupBox gbInaccessible;
		private System.Windows.Forms.DateTimePicker dtTo;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.DateTimePicker dtFrom;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.ErrorProvider inputError;
		private System.Windows.Forms.CheckBox chkIsActive;
		private System.Windows.Forms.TabPage tabPersonalData;
		private System.Windows.Forms.TabPage tabStandardScheme;
		private System.Windows.Forms.GroupBox gbTime;
		/// <summary>
		/// The four up-downs hold the shift's hours (0 to 23) and minutes (0 to 59, arrows step by
		/// 5). btnAddStandardRule_Click builds the times from their Text.
		/// </summary>
		private System.Windows.Forms.NumericUpDown toMinut;
		private System.Windows.Forms.NumericUpDown toOur;
		private System.Windows.Forms.NumericUpDown fromMinut;
		private System.Windows.Forms.NumericUpDown fromOur;
		private System.Windows.Forms.Label lblTimeTo;
		private System.Windows.Forms.Label lblTimeFrom;
		/// <summary>
		/// Bound to Periods items only by getEmployee. The handlers look a period up by the
		/// displayed name, not by its id.
		/// </summary>
		private System.Windows.Forms.ComboBox cbSpells;
		private System.Windows.Forms.Label lblSpell;
		private System.Windows.Forms.GroupBox gbRepeat;
		private System.Windows.Forms.CheckBox rbSunday;
		private System.Windows.Forms.CheckBox rbSaturday;
		private System.Windows.Forms.CheckBox rbFriday;
		private System.Windows.Forms.CheckBox rbThursday;
		private System.Windows.Forms.CheckBox rbWednesday;
		private System.Windows.Forms.CheckBox rbTuesday;
		private System.Windows.Forms.CheckBox rbMonday;
		private System.Windows.Forms.Label lblRepeatOn;
		private System.Windows.Forms.TextBox tbRepeatEvery;
		private System.Windows.Forms.Label lblRepeatEvery;
		private System.Windows.Forms.Button btnAddStandardRule;
		private System.Windows.Forms.GroupBox tbLimitOfRepeat;
		private System.Windows.Forms.Label lblStopAfterSpell;
		private System.Windows.Forms.TextBox tbStopAfterNo;
		private System.Windows.Forms.RadioButton rbStopAfter;
		private System.Windows.Forms.RadioButton rbStopDate;
		private System.Windows.Forms.RadioButton rbNoEnd;
		private System.Windows.Forms.DateTimePicker pickDateTo;
		private System.Windows.Forms.DateTimePicker pickFromDate;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label lblStartFrom;
		/// <summary>
		/// Bound to dt by fillAllStandardRules. Column order matters, because SetTextOnForm sets
		/// headers by index and the click handler checks index 1.
		/// </summary>
		private System.Windows.Forms.DataGridView dgShowStandardSchemeRule;
		/// <summary>
		/// Hidden, but it carries the key that the delete click reads from the bound row.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn RepeatId;
		/// <summary>
		/// Column index 1. A click here, on a data row, asks to delete that rule.
		/// </summary>
		private System.Windows.Forms.DataGridViewImageColumn DelRule;
		private System.Windows.Forms.DataGridViewTextBoxColumn FromTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn ToTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn RepeatEveryNoWeek;
		private System.Windows.Forms.DataGridViewCheckBoxColumn WeekDay1;
		private System.Windows.Forms.DataGridViewCheckBoxColumn WeekDay2;
		private System.Windows.Forms.DataGridViewCheckBoxColumn WeekDay3;
		private System.Windows.Forms.DataGridViewCheckBoxColumn WeekDay4;
		private System.Windows.Forms.DataGridViewCheckBoxColumn WeekDay5;
		private System.Windows.Forms.DataGridViewCheckBoxColumn WeekDay6;
		private System.Windows.Forms.DataGridViewCheckBoxColumn WeekDay7;
		private System.Windows.Forms.DataGridViewTextBoxColumn StartFromDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn StopDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn SumTotal;
		private Button btnSendPwd;

		#endregion

		/// <summary>
		/// The code is kept as a plain int. It is only mapped to a combo item through SelectedValue
		/// in bindToForm.
		/// </summary>
		public int InaccessibleCode
		{
			get {return _inaccessibleCode;}
			set {_inaccessibleCode = value;}
		}

        public bool IsSynchronised
        {
			get { return _isSynchronised; }
			set { _isSynchronised = value; }
        }

		/// <summary>
		/// clear() sets this to true, so a new employee starts as active. getEmployee overwrites it
		/// from the ActiveUser column.
		/// </summary>
		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		public string WorkingHoursInAWeek
		{
			get { return _workingHoursInAWeek; }
			set { _workingHoursInAWeek = value; }
		}

		/// <summary>
		/// Set from the stored ChemeColor text in getEmployee, then painted on panelShowColor.
		/// </summary>
		public Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		/// <summary>
		/// Used in the category query in clear() and in the category inserts of saveEmployee.
		/// </summary>
		public int CompanyId
		{
			get { return _companyId; }
		}

		/// <summary>
		/// getEmployee uses this to select the user's category links after the row has set
		/// _employeeId.
		/// </summary>
		public int EmployeeId
		{
			get { return _employeeId; }
		}

		public string FirstName
		{
			get { return _firstName; }
			set { _firstName = value; }
		}

		public string LastName
		{
			get { return _lastName; }
			set { _lastName = value; }
		}

		public string PersonalId
		{
			get { return _personalId; }
			set { _personalId = value; }
		}

		public string PostalStreet
		{
			get { return _postalStreet; }
			set { _postalStreet = value; }
		}

		public string Street
		{
			get { return _street; }
			set { _street = value; }
		}

		public string PostalCode
		{
			get { return _postalCode; }
			set { _postalCode = value; }
		}

		public string MobilNo
		{
			get { return _mobilNo; }
			set { _mobilNo = value; }
		}

		public string TelNo
		{
			get { return _telNo; }
			set { _telNo = value; }
		}

		public string Email
		{
			get { return _email; }
			set { _email = value; }
		}

		public string PersonalDesc
		{
			get { return _personalDesc; }
			set { _personalDesc = value; }
		}

		/// <summary>
		/// Only the controls are built here. The card gets its data from newEmployee or
		/// getEmployee.
		/// </summary>
		public ucEmployee()
		{
			InitializeComponent();
		}

		/// <summary>
		/// components owns the image list and the error provider, which are created with it in
		/// InitializeComponent.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();

			base.Dispose( disposing );
		}
			
		#region Region for Compoment Designer generated code

		/// <summary>
		/// Designer code. Its only links to the logic are the event hookups: the personal-data
		/// inputs go to setDirty, and the buttons, the grid click, cbSpells, Load and Leave go to
		/// their handlers. The shift-tab inputs are not wired to setDirty, so editing them does not
		/// enable Save.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Windows.Forms.TabControl tabControlEmployee;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucEmployee));
			this.tabPersonalData = new System.Windows.Forms.TabPage();
			this.btnSendPwd = new System.Windows.Forms.Button();
			this.tbFirstName = new System.Windows.Forms.TextBox();
			this.tbPersonalId = new System.Windows.Forms.TextBox();
			this.tbStreet = new System.Windows.Forms.TextBox();
			this.tbPostalCode = new System.Windows.Forms.TextBox();
			this.tbPostalAdress = new System.Windows.Forms.TextBox();
			this.chkIsActive = new System.Windows.Forms.CheckBox();
			this.lblFirstName = new System.Windows.Forms.Label();
			this.gbInaccessible = new System.Windows.Forms.GroupBox();
			this.dtTo = new System.Windows.Forms.DateTimePicker();
			this.lblTo = new System.Windows.Forms.Label();
			this.dtFrom = new System.Windows.Forms.DateTimePicker();
			this.lblFrom = new System.Windows.Forms.Label();
			this.cbInaccessibleCode = new System.Windows.Forms.ComboBox();
			this.lblAccessible = new System.Windows.Forms.Label();
			this.lblPersonalId = new System.Windows.Forms.Label();
			this.lblTypeOfReqToUser = new System.Windows.Forms.Label();
			this.lbTypeOfReqToUser = new System.Windows.Forms.CheckedListBox();
			this.lblStreet = new System.Windows.Forms.Label();
			this.chkAccountOnManPlan = new System.Windows.Forms.CheckBox();
			this.tbWorkingHoursInAWeek = new System.Windows.Forms.TextBox();
			this.lblPostalCode = new System.Windows.Forms.Label();
			this.lblHours = new System.Windows.Forms.Label();
			this.lblWorkingHoursInAWeek = new System.Windows.Forms.Label();
			this.lblPostalAddress = new System.Windows.Forms.Label();
			this.lblShowColor = new System.Windows.Forms.Label();
			this.panelShowColor = new System.Windows.Forms.Panel();
			this.lblLastName = new System.Windows.Forms.Label();
			this.btnPicChemeColor = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tbLastName = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.lblMobilNo = new System.Windows.Forms.Label();
			this.tbPersonalDesc = new System.Windows.Forms.TextBox();
			this.tbMobilNo = new System.Windows.Forms.TextBox();
			this.lblPersonalDesc = new System.Windows.Forms.Label();
			this.lblTelNo = new System.Windows.Forms.Label();
			this.tbEmail = new System.Windows.Forms.TextBox();
			this.tbTelNo = new System.Windows.Forms.TextBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.tabStandardScheme = new System.Windows.Forms.TabPage();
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
			this.btnAddStandardRule = new System.Windows.Forms.Button();
			this.dgShowStandardSchemeRule = new System.Windows.Forms.DataGridView();
			this.RepeatId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DelRule = new System.Windows.Forms.DataGridViewImageColumn();
			this.FromTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ToTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RepeatEveryNoWeek = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.WeekDay1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.WeekDay2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.WeekDay3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.WeekDay4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.WeekDay5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.WeekDay6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.WeekDay7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.StartFromDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.StopDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SumTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gbTime = new System.Windows.Forms.GroupBox();
			this.toMinut = new System.Windows.Forms.NumericUpDown();
			this.toOur = new System.Windows.Forms.NumericUpDown();
			this.fromMinut = new System.Windows.Forms.NumericUpDown();
			this.fromOur = new System.Windows.Forms.NumericUpDown();
			this.lblTimeTo = new System.Windows.Forms.Label();
			this.lblTimeFrom = new System.Windows.Forms.Label();
			this.cbSpells = new System.Windows.Forms.ComboBox();
			this.lblSpell = new System.Windows.Forms.Label();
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
			this.picChemeColor = new System.Windows.Forms.ColorDialog();
			this.inputError = new System.Windows.Forms.ErrorProvider(this.components);
			tabControlEmployee = new System.Windows.Forms.TabControl();
			tabControlEmployee.SuspendLayout();
			this.tabPersonalData.SuspendLayout();
			this.gbInaccessible.SuspendLayout();
			this.tabStandardScheme.SuspendLayout();
			this.tbLimitOfRepeat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgShowStandardSchemeRule)).BeginInit();
			this.gbTime.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toMinut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toOur)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fromMinut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fromOur)).BeginInit();
			this.gbRepeat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputError)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControlEmployee
			// 
			tabControlEmployee.Controls.Add(this.tabPersonalData);
			tabControlEmployee.Controls.Add(this.tabStandardScheme);
			tabControlEmployee.Dock = System.Windows.Forms.DockStyle.Fill;
			tabControlEmployee.Location = new System.Drawing.Point(0, 0);
			tabControlEmployee.Name = "tabControlEmployee";
			tabControlEmployee.SelectedIndex = 0;
			tabControlEmployee.Size = new System.Drawing.Size(624, 556);
			tabControlEmployee.TabIndex = 61;
			// 
			// tabPersonalData
			// 
			this.tabPersonalData.BackColor = System.Drawing.Color.LightSteelBlue;
			this.tabPersonalData.Controls.Add(this.btnSendPwd);
			this.tabPersonalData.Controls.Add(this.tbFirstName);
			this.tabPersonalData.Controls.Add(this.tbPersonalId);
			this.tabPersonalData.Controls.Add(this.tbStreet);
			this.tabPersonalData.Controls.Add(this.tbPostalCode);
			this.tabPersonalData.Controls.Add(this.tbPostalAdress);
			this.tabPersonalData.Controls.Add(this.chkIsActive);
			this.tabPersonalData.Controls.Add(this.lblFirstName);
			this.tabPersonalData.Controls.Add(this.gbInaccessible);
			this.tabPersonalData.Controls.Add(this.lblPersonalId);
			this.tabPersonalData.Controls.Add(this.lblTypeOfReqToUser);
			this.tabPersonalData.Controls.Add(this.lbTypeOfReqToUser);
			this.tabPersonalData.Controls.Add(this.lblStreet);
			this.tabPersonalData.Controls.Add(this.chkAccountOnManPlan);
			this.tabPersonalData.Controls.Add(this.tbWorkingHoursInAWeek);
			this.tabPersonalData.Controls.Add(this.lblPostalCode);
			this.tabPersonalData.Controls.Add(this.lblHours);
			this.tabPersonalData.Controls.Add(this.lblWorkingHoursInAWeek);
			this.tabPersonalData.Controls.Add(this.lblPostalAddress);
			this.tabPersonalData.Controls.Add(this.lblShowColor);
			this.tabPersonalData.Controls.Add(this.panelShowColor);
			this.tabPersonalData.Controls.Add(this.lblLastName);
			this.tabPersonalData.Controls.Add(this.btnPicChemeColor);
			this.tabPersonalData.Controls.Add(this.tbLastName);
			this.tabPersonalData.Controls.Add(this.btnSave);
			this.tabPersonalData.Controls.Add(this.lblMobilNo);
			this.tabPersonalData.Controls.Add(this.tbPersonalDesc);
			this.tabPersonalData.Controls.Add(this.tbMobilNo);
			this.tabPersonalData.Controls.Add(this.lblPersonalDesc);
			this.tabPersonalData.Controls.Add(this.lblTelNo);
			this.tabPersonalData.Controls.Add(this.tbEmail);
			this.tabPersonalData.Controls.Add(this.tbTelNo);
			this.tabPersonalData.Controls.Add(this.lblEmail);
			this.tabPersonalData.Location = new System.Drawing.Point(4, 22);
			this.tabPersonalData.Name = "tabPersonalData";
			this.tabPersonalData.Padding = new System.Windows.Forms.Padding(3);
			this.tabPersonalData.Size = new System.Drawing.Size(616, 530);
			this.tabPersonalData.TabIndex = 0;
			this.tabPersonalData.Text = "Personuppgifter";
			// 
			// btnSendPwd
			// 
			this.btnSendPwd.Location = new System.Drawing.Point(30, 503);
			this.btnSendPwd.Name = "btnSendPwd";
			this.btnSendPwd.Size = new System.Drawing.Size(222, 23);
			this.btnSendPwd.TabIndex = 61;
			this.btnSendPwd.Text = "Skicka inloggningsuppgifter";
			this.btnSendPwd.UseVisualStyleBackColor = true;
			this.btnSendPwd.Click += new System.EventHandler(this.btnSendPwd_Click);
			// 
			// tbFirstName
			// 
			this.tbFirstName.Location = new System.Drawing.Point(30, 28);
			this.tbFirstName.MaxLength = 255;
			this.tbFirstName.Name = "tbFirstName";
			this.tbFirstName.Size = new System.Drawing.Size(211, 20);
			this.tbFirstName.TabIndex = 0;
			this.tbFirstName.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// tbPersonalId
			// 
			this.tbPersonalId.AcceptsReturn = true;
			this.tbPersonalId.Location = new System.Drawing.Point(30, 73);
			this.tbPersonalId.MaxLength = 11;
			this.tbPersonalId.Name = "tbPersonalId";
			this.tbPersonalId.Size = new System.Drawing.Size(211, 20);
			this.tbPersonalId.TabIndex = 2;
			this.tbPersonalId.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// tbStreet
			// 
			this.tbStreet.AcceptsReturn = true;
			this.tbStreet.Location = new System.Drawing.Point(30, 117);
			this.tbStreet.MaxLength = 255;
			this.tbStreet.Name = "tbStreet";
			this.tbStreet.Size = new System.Drawing.Size(261, 20);
			this.tbStreet.TabIndex = 3;
			this.tbStreet.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// tbPostalCode
			// 
			this.tbPostalCode.AcceptsReturn = true;
			this.tbPostalCode.Location = new System.Drawing.Point(30, 161);
			this.tbPostalCode.MaxLength = 255;
			this.tbPostalCode.Name = "tbPostalCode";
			this.tbPostalCode.Size = new System.Drawing.Size(88, 20);
			this.tbPostalCode.TabIndex = 4;
			this.tbPostalCode.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// tbPostalAdress
			// 
			this.tbPostalAdress.Location = new System.Drawing.Point(124, 161);
			this.tbPostalAdress.MaxLength = 255;
			this.tbPostalAdress.Name = "tbPostalAdress";
			this.tbPostalAdress.Size = new System.Drawing.Size(167, 20);
			this.tbPostalAdress.TabIndex = 5;
			this.tbPostalAdress.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// chkIsActive
			// 
			this.chkIsActive.AutoSize = true;
			this.chkIsActive.Location = new System.Drawing.Point(296, 479);
			this.chkIsActive.Name = "chkIsActive";
			this.chkIsActive.Size = new System.Drawing.Size(104, 17);
			this.chkIsActive.TabIndex = 60;
			this.chkIsActive.Text = "Aktiv användare";
			this.chkIsActive.UseVisualStyleBackColor = true;
			this.chkIsActive.CheckedChanged += new System.EventHandler(this.setDirty);
			// 
			// lblFirstName
			// 
			this.lblFirstName.AutoSize = true;
			this.lblFirstName.Location = new System.Drawing.Point(27, 12);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new System.Drawing.Size(48, 13);
			this.lblFirstName.TabIndex = 20;
			this.lblFirstName.Text = "Förnamn";
			// 
			// gbInaccessible
			// 
			this.gbInaccessible.Controls.Add(this.dtTo);
			this.gbInaccessible.Controls.Add(this.lblTo);
			this.gbInaccessible.Controls.Add(this.dtFrom);
			this.gbInaccessible.Controls.Add(this.lblFrom);
			this.gbInaccessible.Controls.Add(this.cbInaccessibleCode);
			this.gbInaccessible.Controls.Add(this.lblAccessible);
			this.gbInaccessible.Location = new System.Drawing.Point(30, 355);
			this.gbInaccessible.Name = "gbInaccessible";
			this.gbInaccessible.Size = new System.Drawing.Size(463, 112);
			this.gbInaccessible.TabIndex = 59;
			this.gbInaccessible.TabStop = false;
			this.gbInaccessible.Text = "Frånvaro/ej tillgänglig";
			// 
			// dtTo
			// 
			this.dtTo.Location = new System.Drawing.Point(184, 76);
			this.dtTo.Name = "dtTo";
			this.dtTo.Size = new System.Drawing.Size(148, 20);
			this.dtTo.TabIndex = 60;
			this.dtTo.ValueChanged += new System.EventHandler(this.setDirty);
			// 
			// lblTo
			// 
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new System.Drawing.Point(181, 60);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(20, 13);
			this.lblTo.TabIndex = 59;
			this.lblTo.Text = "Till";
			// 
			// dtFrom
			// 
			this.dtFrom.Location = new System.Drawing.Point(15, 76);
			this.dtFrom.Name = "dtFrom";
			this.dtFrom.Size = new System.Drawing.Size(148, 20);
			this.dtFrom.TabIndex = 60;
			this.dtFrom.ValueChanged += new System.EventHandler(this.setDirty);
			// 
			// lblFrom
			// 
			this.lblFrom.AutoSize = true;
			this.lblFrom.Location = new System.Drawing.Point(12, 60);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(28, 13);
			this.lblFrom.TabIndex = 59;
			this.lblFrom.Text = "Från";
			// 
			// cbInaccessibleCode
			// 
			this.cbInaccessibleCode.FormattingEnabled = true;
			this.cbInaccessibleCode.Location = new System.Drawing.Point(15, 34);
			this.cbInaccessibleCode.Name = "cbInaccessibleCode";
			this.cbInaccessibleCode.Size = new System.Drawing.Size(218, 21);
			this.cbInaccessibleCode.TabIndex = 58;
			this.cbInaccessibleCode.SelectedIndexChanged += new System.EventHandler(this.setDirty);
			// 
			// lblAccessible
			// 
			this.lblAccessible.AutoSize = true;
			this.lblAccessible.Location = new System.Drawing.Point(15, 18);
			this.lblAccessible.Name = "lblAccessible";
			this.lblAccessible.Size = new System.Drawing.Size(78, 13);
			this.lblAccessible.TabIndex = 57;
			this.lblAccessible.Text = "Frånvaro orsak";
			// 
			// lblPersonalId
			// 
			this.lblPersonalId.AutoSize = true;
			this.lblPersonalId.Location = new System.Drawing.Point(30, 56);
			this.lblPersonalId.Name = "lblPersonalId";
			this.lblPersonalId.Size = new System.Drawing.Size(77, 13);
			this.lblPersonalId.TabIndex = 22;
			this.lblPersonalId.Text = "Personnummer";
			// 
			// lblTypeOfReqToUser
			// 
			this.lblTypeOfReqToUser.AutoSize = true;
			this.lblTypeOfReqToUser.Location = new System.Drawing.Point(378, 194);
			this.lblTypeOfReqToUser.Name = "lblTypeOfReqToUser";
			this.lblTypeOfReqToUser.Size = new System.Drawing.Size(97, 13);
			this.lblTypeOfReqToUser.TabIndex = 56;
			this.lblTypeOfReqToUser.Text = "Tillhör kategorierna";
			// 
			// lbTypeOfReqToUser
			// 
			this.lbTypeOfReqToUser.CheckOnClick = true;
			this.lbTypeOfReqToUser.FormattingEnabled = true;
			this.lbTypeOfReqToUser.Location = new System.Drawing.Point(378, 210);
			this.lbTypeOfReqToUser.Name = "lbTypeOfReqToUser";
			this.lbTypeOfReqToUser.Size = new System.Drawing.Size(193, 139);
			this.lbTypeOfReqToUser.TabIndex = 55;
			this.lbTypeOfReqToUser.SelectedIndexChanged += new System.EventHandler(this.setDirty);
			// 
			// lblStreet
			// 
			this.lblStreet.AutoSize = true;
			this.lblStreet.Location = new System.Drawing.Point(27, 101);
			this.lblStreet.Name = "lblStreet";
			this.lblStreet.Size = new System.Drawing.Size(39, 13);
			this.lblStreet.TabIndex = 24;
			this.lblStreet.Text = "Adress";
			// 
			// chkAccountOnManPlan
			// 
			this.chkAccountOnManPlan.AutoSize = true;
			this.chkAccountOnManPlan.Enabled = false;
			this.chkAccountOnManPlan.Location = new System.Drawing.Point(30, 479);
			this.chkAccountOnManPlan.Name = "chkAccountOnManPlan";
			this.chkAccountOnManPlan.Size = new System.Drawing.Size(204, 17);
			this.chkAccountOnManPlan.TabIndex = 54;
			this.chkAccountOnManPlan.Text = "Användaren har konto på schemaportal.example";
			this.chkAccountOnManPlan.UseVisualStyleBackColor = true;
			// 
			// tbWorkingHoursInAWeek
			// 
			this.tbWorkingHoursInAWeek.Location = new System.Drawing.Point(312, 161);
			this.tbWorkingHoursInAWeek.Name = "tbWorkingHoursInAWeek";
			this.tbWorkingHoursInAWeek.Size = new System.Drawing.Size(64, 20);
			this.tbWorkingHoursInAWeek.TabIndex = 51;
			this.tbWorkingHoursInAWeek.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// lblPostalCode
			// 
			this.lblPostalCode.AutoSize = true;
			this.lblPostalCode.Location = new System.Drawing.Point(30, 144);
			this.lblPostalCode.Name = "lblPostalCode";
			this.lblPostalCode.Size = new System.Drawing.Size(65, 13);
			this.lblPostalCode.TabIndex = 26;
			this.lblPostalCode.Text = "Postnummer";
			// 
			// lblHours
			// 
			this.lblHours.AutoSize = true;
			this.lblHours.Location = new System.Drawing.Point(375, 168);
			this.lblHours.Name = "lblHours";
			this.lblHours.Size = new System.Drawing.Size(24, 13);
			this.lblHours.TabIndex = 53;
			this.lblHours.Text = "Tim";
			// 
			// lblWorkingHoursInAWeek
			// 
			this.lblWorkingHoursInAWeek.AutoSize = true;
			this.lblWorkingHoursInAWeek.Location = new System.Drawing.Point(312, 144);
			this.lblWorkingHoursInAWeek.Name = "lblWorkingHoursInAWeek";
			this.lblWorkingHoursInAWeek.Size = new System.Drawing.Size(78, 13);
			this.lblWorkingHoursInAWeek.TabIndex = 52;
			this.lblWorkingHoursInAWeek.Text = "Veckoarbetstid";
			// 
			// lblPostalAddress
			// 
			this.lblPostalAddress.AutoSize = true;
			this.lblPostalAddress.Location = new System.Drawing.Point(124, 144);
			this.lblPostalAddress.Name = "lblPostalAddress";
			this.lblPostalAddress.Size = new System.Drawing.Size(59, 13);
			this.lblPostalAddress.TabIndex = 28;
			this.lblPostalAddress.Text = "Postadress";
			// 
			// lblShowColor
			// 
			this.lblShowColor.AutoSize = true;
			this.lblShowColor.Location = new System.Drawing.Point(513, 12);
			this.lblShowColor.Name = "lblShowColor";
			this.lblShowColor.Size = new System.Drawing.Size(58, 13);
			this.lblShowColor.TabIndex = 43;
			this.lblShowColor.Text = "Chemafärg";
			// 
			// panelShowColor
			// 
			this.panelShowColor.BackColor = System.Drawing.Color.White;
			this.panelShowColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelShowColor.Location = new System.Drawing.Point(516, 29);
			this.panelShowColor.Name = "panelShowColor";
			this.panelShowColor.Size = new System.Drawing.Size(75, 34);
			this.panelShowColor.TabIndex = 42;
			// 
			// lblLastName
			// 
			this.lblLastName.AutoSize = true;
			this.lblLastName.Location = new System.Drawing.Point(252, 12);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new System.Drawing.Size(55, 13);
			this.lblLastName.TabIndex = 30;
			this.lblLastName.Text = "Efternamn";
			// 
			// btnPicChemeColor
			// 
			this.btnPicChemeColor.ImageIndex = 1;
			this.btnPicChemeColor.ImageList = this.imageList1;
			this.btnPicChemeColor.Location = new System.Drawing.Point(494, 69);
			this.btnPicChemeColor.Name = "btnPicChemeColor";
			this.btnPicChemeColor.Size = new System.Drawing.Size(97, 27);
			this.btnPicChemeColor.TabIndex = 10;
			this.btnPicChemeColor.Text = "byt färg ...";
			this.btnPicChemeColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnPicChemeColor.UseVisualStyleBackColor = true;
			this.btnPicChemeColor.Click += new System.EventHandler(this.btnPicChemeColor_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "save.jpg");
			this.imageList1.Images.SetKeyName(1, "App.ico");
			// 
			// tbLastName
			// 
			this.tbLastName.AcceptsReturn = true;
			this.tbLastName.Location = new System.Drawing.Point(256, 29);
			this.tbLastName.MaxLength = 255;
			this.tbLastName.Name = "tbLastName";
			this.tbLastName.Size = new System.Drawing.Size(207, 20);
			this.tbLastName.TabIndex = 1;
			this.tbLastName.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// btnSave
			// 
			this.btnSave.Enabled = false;
			this.btnSave.ImageIndex = 0;
			this.btnSave.ImageList = this.imageList1;
			this.btnSave.Location = new System.Drawing.Point(516, 473);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 27);
			this.btnSave.TabIndex = 11;
			this.btnSave.Text = "Spara";
			this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// lblMobilNo
			// 
			this.lblMobilNo.AutoSize = true;
			this.lblMobilNo.Location = new System.Drawing.Point(312, 56);
			this.lblMobilNo.Name = "lblMobilNo";
			this.lblMobilNo.Size = new System.Drawing.Size(64, 13);
			this.lblMobilNo.TabIndex = 32;
			this.lblMobilNo.Text = "Mobiltelefon";
			// 
			// tbPersonalDesc
			// 
			this.tbPersonalDesc.AcceptsReturn = true;
			this.tbPersonalDesc.Location = new System.Drawing.Point(30, 263);
			this.tbPersonalDesc.Multiline = true;
			this.tbPersonalDesc.Name = "tbPersonalDesc";
			this.tbPersonalDesc.Size = new System.Drawing.Size(295, 84);
			this.tbPersonalDesc.TabIndex = 9;
			this.tbPersonalDesc.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// tbMobilNo
			// 
			this.tbMobilNo.AcceptsReturn = true;
			this.tbMobilNo.Location = new System.Drawing.Point(312, 73);
			this.tbMobilNo.MaxLength = 12;
			this.tbMobilNo.Name = "tbMobilNo";
			this.tbMobilNo.Size = new System.Drawing.Size(151, 20);
			this.tbMobilNo.TabIndex = 7;
			this.tbMobilNo.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// lblPersonalDesc
			// 
			this.lblPersonalDesc.AutoSize = true;
			this.lblPersonalDesc.Location = new System.Drawing.Point(30, 246);
			this.lblPersonalDesc.Name = "lblPersonalDesc";
			this.lblPersonalDesc.Size = new System.Drawing.Size(89, 13);
			this.lblPersonalDesc.TabIndex = 38;
			this.lblPersonalDesc.Text = "Övrig beskrivning";
			// 
			// lblTelNo
			// 
			this.lblTelNo.AutoSize = true;
			this.lblTelNo.Location = new System.Drawing.Point(309, 101);
			this.lblTelNo.Name = "lblTelNo";
			this.lblTelNo.Size = new System.Drawing.Size(43, 13);
			this.lblTelNo.TabIndex = 34;
			this.lblTelNo.Text = "Telefon";
			// 
			// tbEmail
			// 
			this.tbEmail.AcceptsReturn = true;
			this.tbEmail.Location = new System.Drawing.Point(30, 210);
			this.tbEmail.MaxLength = 255;
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(261, 20);
			this.tbEmail.TabIndex = 6;
			this.tbEmail.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// tbTelNo
			// 
			this.tbTelNo.Location = new System.Drawing.Point(312, 117);
			this.tbTelNo.MaxLength = 12;
			this.tbTelNo.Name = "tbTelNo";
			this.tbTelNo.Size = new System.Drawing.Size(151, 20);
			this.tbTelNo.TabIndex = 8;
			this.tbTelNo.TextChanged += new System.EventHandler(this.setDirty);
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Location = new System.Drawing.Point(27, 194);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(37, 13);
			this.lblEmail.TabIndex = 36;
			this.lblEmail.Text = "E-post";
			// 
			// tabStandardScheme
			// 
			this.tabStandardScheme.BackColor = System.Drawing.Color.LightSteelBlue;
			this.tabStandardScheme.Controls.Add(this.tbLimitOfRepeat);
			this.tabStandardScheme.Controls.Add(this.btnAddStandardRule);
			this.tabStandardScheme.Controls.Add(this.dgShowStandardSchemeRule);
			this.tabStandardScheme.Controls.Add(this.gbTime);
			this.tabStandardScheme.Controls.Add(this.gbRepeat);
			this.tabStandardScheme.Location = new System.Drawing.Point(4, 22);
			this.tabStandardScheme.Name = "tabStandardScheme";
			this.tabStandardScheme.Padding = new System.Windows.Forms.Padding(3);
			this.tabStandardScheme.Size = new System.Drawing.Size(616, 530);
			this.tabStandardScheme.TabIndex = 1;
			this.tabStandardScheme.Text = "Ordinarie schema";
			// 
			// tbLimitOfRepeat
			// 
			this.tbLimitOfRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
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
			this.tbLimitOfRepeat.Location = new System.Drawing.Point(17, 215);
			this.tbLimitOfRepeat.Name = "tbLimitOfRepeat";
			this.tbLimitOfRepeat.Size = new System.Drawing.Size(532, 94);
			this.tbLimitOfRepeat.TabIndex = 6;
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
			// btnAddStandardRule
			// 
			this.btnAddStandardRule.Location = new System.Drawing.Point(16, 315);
			this.btnAddStandardRule.Name = "btnAddStandardRule";
			this.btnAddStandardRule.Size = new System.Drawing.Size(149, 23);
			this.btnAddStandardRule.TabIndex = 5;
			this.btnAddStandardRule.Text = "Lägg till ordinarie pass";
			this.btnAddStandardRule.UseVisualStyleBackColor = true;
			this.btnAddStandardRule.Click += new System.EventHandler(this.btnAddStandardRule_Click);
			// 
			// dgShowStandardSchemeRule
			// 
			this.dgShowStandardSchemeRule.AllowUserToAddRows = false;
			this.dgShowStandardSchemeRule.AllowUserToDeleteRows = false;
			this.dgShowStandardSchemeRule.AllowUserToOrderColumns = true;
			this.dgShowStandardSchemeRule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dgShowStandardSchemeRule.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
			this.dgShowStandardSchemeRule.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgShowStandardSchemeRule.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RepeatId,
            this.DelRule,
            this.FromTime,
            this.ToTime,
            this.RepeatEveryNoWeek,
            this.WeekDay1,
            this.WeekDay2,
            this.WeekDay3,
            this.WeekDay4,
            this.WeekDay5,
            this.WeekDay6,
            this.WeekDay7,
            this.StartFromDate,
            this.StopDate,
            this.SumTotal});
			this.dgShowStandardSchemeRule.Location = new System.Drawing.Point(17, 353);
			this.dgShowStandardSchemeRule.Name = "dgShowStandardSchemeRule";
			this.dgShowStandardSchemeRule.ReadOnly = true;
			this.dgShowStandardSchemeRule.RowHeadersVisible = false;
			this.dgShowStandardSchemeRule.Size = new System.Drawing.Size(533, 122);
			this.dgShowStandardSchemeRule.TabIndex = 4;
			this.dgShowStandardSchemeRule.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgShowStandardSchemeRule_CellMouseClick);
			// 
			// RepeatId
			// 
			this.RepeatId.DataPropertyName = "RepeatId";
			this.RepeatId.HeaderText = "RepeatId";
			this.RepeatId.Name = "RepeatId";
			this.RepeatId.ReadOnly = true;
			this.RepeatId.Visible = false;
			this.RepeatId.Width = 57;
			// 
			// DelRule
			// 
			this.DelRule.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.DelRule.HeaderText = "";
			this.DelRule.Image = ((System.Drawing.Image)(resources.GetObject("DelRule.Image")));
			this.DelRule.MinimumWidth = 16;
			this.DelRule.Name = "DelRule";
			this.DelRule.ReadOnly = true;
			this.DelRule.ToolTipText = "Ta bort";
			// 
			// FromTime
			// 
			this.FromTime.DataPropertyName = "FromTime";
			this.FromTime.HeaderText = "Från";
			this.FromTime.Name = "FromTime";
			this.FromTime.ReadOnly = true;
			this.FromTime.Width = 53;
			// 
			// ToTime
			// 
			this.ToTime.DataPropertyName = "ToTime";
			this.ToTime.HeaderText = "Till";
			this.ToTime.Name = "ToTime";
			this.ToTime.ReadOnly = true;
			this.ToTime.Width = 45;
			// 
			// RepeatEveryNoWeek
			// 
			this.RepeatEveryNoWeek.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.RepeatEveryNoWeek.DataPropertyName = "RepeatEveryNoWeek";
			this.RepeatEveryNoWeek.HeaderText = "Var X vecka";
			this.RepeatEveryNoWeek.Name = "RepeatEveryNoWeek";
			this.RepeatEveryNoWeek.ReadOnly = true;
			this.RepeatEveryNoWeek.Width = 91;
			// 
			// WeekDay1
			// 
			this.WeekDay1.DataPropertyName = "WeekDay1";
			this.WeekDay1.HeaderText = "Måndag";
			this.WeekDay1.Name = "WeekDay1";
			this.WeekDay1.ReadOnly = true;
			this.WeekDay1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.WeekDay1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.WeekDay1.Width = 71;
			// 
			// WeekDay2
			// 
			this.WeekDay2.DataPropertyName = "WeekDay2";
			this.WeekDay2.HeaderText = "Tisdag";
			this.WeekDay2.Name = "WeekDay2";
			this.WeekDay2.ReadOnly = true;
			this.WeekDay2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.WeekDay2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.WeekDay2.Width = 64;
			// 
			// WeekDay3
			// 
			this.WeekDay3.DataPropertyName = "WeekDay3";
			this.WeekDay3.HeaderText = "Onsdag";
			this.WeekDay3.Name = "WeekDay3";
			this.WeekDay3.ReadOnly = true;
			this.WeekDay3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.WeekDay3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.WeekDay3.Width = 69;
			// 
			// WeekDay4
			// 
			this.WeekDay4.DataPropertyName = "WeekDay4";
			this.WeekDay4.HeaderText = "Torsdag";
			this.WeekDay4.Name = "WeekDay4";
			this.WeekDay4.ReadOnly = true;
			this.WeekDay4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.WeekDay4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.WeekDay4.Width = 71;
			// 
			// WeekDay5
			// 
			this.WeekDay5.DataPropertyName = "WeekDay5";
			this.WeekDay5.HeaderText = "Fredag";
			this.WeekDay5.Name = "WeekDay5";
			this.WeekDay5.ReadOnly = true;
			this.WeekDay5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.WeekDay5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.WeekDay5.Width = 65;
			// 
			// WeekDay6
			// 
			this.WeekDay6.DataPropertyName = "WeekDay6";
			this.WeekDay6.HeaderText = "Lördag";
			this.WeekDay6.Name = "WeekDay6";
			this.WeekDay6.ReadOnly = true;
			this.WeekDay6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.WeekDay6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.WeekDay6.Width = 65;
			// 
			// WeekDay7
			// 
			this.WeekDay7.DataPropertyName = "WeekDay7";
			this.WeekDay7.HeaderText = "Söndag";
			this.WeekDay7.Name = "WeekDay7";
			this.WeekDay7.ReadOnly = true;
			this.WeekDay7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.WeekDay7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.WeekDay7.Width = 69;
			// 
			// StartFromDate
			// 
			this.StartFromDate.DataPropertyName = "StartFromDate";
			this.StartFromDate.HeaderText = "Gäller från";
			this.StartFromDate.Name = "StartFromDate";
			this.StartFromDate.ReadOnly = true;
			this.StartFromDate.Width = 80;
			// 
			// StopDate
			// 
			this.StopDate.DataPropertyName = "StopDate";
			this.StopDate.HeaderText = "Gäller till";
			this.StopDate.Name = "StopDate";
			this.StopDate.ReadOnly = true;
			this.StopDate.Width = 71;
			// 
			// SumTotal
			// 
			this.SumTotal.DataPropertyName = "SumTotal";
			this.SumTotal.HeaderText = "SumTotal";
			this.SumTotal.Name = "SumTotal";
			this.SumTotal.ReadOnly = true;
			this.SumTotal.Width = 77;
			// 
			// gbTime
			// 
			this.gbTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbTime.Controls.Add(this.toMinut);
			this.gbTime.Controls.Add(this.toOur);
			this.gbTime.Controls.Add(this.fromMinut);
			this.gbTime.Controls.Add(this.fromOur);
			this.gbTime.Controls.Add(this.lblTimeTo);
			this.gbTime.Controls.Add(this.lblTimeFrom);
			this.gbTime.Controls.Add(this.cbSpells);
			this.gbTime.Controls.Add(this.lblSpell);
			this.gbTime.Location = new System.Drawing.Point(17, 15);
			this.gbTime.Name = "gbTime";
			this.gbTime.Size = new System.Drawing.Size(533, 70);
			this.gbTime.TabIndex = 3;
			this.gbTime.TabStop = false;
			this.gbTime.Text = "Tid";
			// 
			// toMinut
			// 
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
			// gbRepeat
			// 
			this.gbRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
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
			this.gbRepeat.Location = new System.Drawing.Point(17, 91);
			this.gbRepeat.Name = "gbRepeat";
			this.gbRepeat.Size = new System.Drawing.Size(533, 118);
			this.gbRepeat.TabIndex = 2;
			this.gbRepeat.TabStop = false;
			this.gbRepeat.Text = "Inträffar varje";
			// 
			// rbSunday
			// 
			this.rbSunday.AutoSize = true;
			this.rbSunday.Location = new System.Drawing.Point(157, 70);
			this.rbSunday.Name = "rbSunday";
			this.rbSunday.Size = new System.Drawing.Size(63, 17);
			this.rbSunday.TabIndex = 4;
			this.rbSunday.Text = "Söndag";
			this.rbSunday.UseVisualStyleBackColor = true;
			// 
			// rbSaturday
			// 
			this.rbSaturday.AutoSize = true;
			this.rbSaturday.Location = new System.Drawing.Point(85, 70);
			this.rbSaturday.Name = "rbSaturday";
			this.rbSaturday.Size = new System.Drawing.Size(59, 17);
			this.rbSaturday.TabIndex = 4;
			this.rbSaturday.Text = "Lördag";
			this.rbSaturday.UseVisualStyleBackColor = true;
			// 
			// rbFriday
			// 
			this.rbFriday.AutoSize = true;
			this.rbFriday.Location = new System.Drawing.Point(13, 70);
			this.rbFriday.Name = "rbFriday";
			this.rbFriday.Size = new System.Drawing.Size(59, 17);
			this.rbFriday.TabIndex = 4;
			this.rbFriday.Text = "Fredag";
			this.rbFriday.UseVisualStyleBackColor = true;
			// 
			// rbThursday
			// 
			this.rbThursday.AutoSize = true;
			this.rbThursday.Location = new System.Drawing.Point(228, 47);
			this.rbThursday.Name = "rbThursday";
			this.rbThursday.Size = new System.Drawing.Size(65, 17);
			this.rbThursday.TabIndex = 4;
			this.rbThursday.Text = "Torsdag";
			this.rbThursday.UseVisualStyleBackColor = true;
			// 
			// rbWednesday
			// 
			this.rbWednesday.AutoSize = true;
			this.rbWednesday.Location = new System.Drawing.Point(158, 47);
			this.rbWednesday.Name = "rbWednesday";
			this.rbWednesday.Size = new System.Drawing.Size(63, 17);
			this.rbWednesday.TabIndex = 4;
			this.rbWednesday.Text = "Onsdag";
			this.rbWednesday.UseVisualStyleBackColor = true;
			// 
			// rbTuesday
			// 
			this.rbTuesday.AutoSize = true;
			this.rbTuesday.Location = new System.Drawing.Point(86, 47);
			this.rbTuesday.Name = "rbTuesday";
			this.rbTuesday.Size = new System.Drawing.Size(58, 17);
			this.rbTuesday.TabIndex = 4;
			this.rbTuesday.Text = "Tisdag";
			this.rbTuesday.UseVisualStyleBackColor = true;
			// 
			// rbMonday
			// 
			this.rbMonday.AutoSize = true;
			this.rbMonday.Location = new System.Drawing.Point(14, 47);
			this.rbMonday.Name = "rbMonday";
			this.rbMonday.Size = new System.Drawing.Size(65, 17);
			this.rbMonday.TabIndex = 4;
			this.rbMonday.Text = "Måndag";
			this.rbMonday.UseVisualStyleBackColor = true;
			// 
			// lblRepeatOn
			// 
			this.lblRepeatOn.AutoSize = true;
			this.lblRepeatOn.Location = new System.Drawing.Point(155, 24);
			this.lblRepeatOn.Name = "lblRepeatOn";
			this.lblRepeatOn.Size = new System.Drawing.Size(67, 13);
			this.lblRepeatOn.TabIndex = 3;
			this.lblRepeatOn.Text = ":e vecka på:";
			// 
			// tbRepeatEvery
			// 
			this.tbRepeatEvery.Location = new System.Drawing.Point(86, 17);
			this.tbRepeatEvery.Name = "tbRepeatEvery";
			this.tbRepeatEvery.Size = new System.Drawing.Size(62, 20);
			this.tbRepeatEvery.TabIndex = 2;
			this.tbRepeatEvery.Text = "1";
			// 
			// lblRepeatEvery
			// 
			this.lblRepeatEvery.AutoSize = true;
			this.lblRepeatEvery.Location = new System.Drawing.Point(11, 24);
			this.lblRepeatEvery.Name = "lblRepeatEvery";
			this.lblRepeatEvery.Size = new System.Drawing.Size(66, 13);
			this.lblRepeatEvery.TabIndex = 1;
			this.lblRepeatEvery.Text = "Upprepa var";
			// 
			// inputError
			// 
			this.inputError.ContainerControl = this;
			// 
			// ucEmployee
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(tabControlEmployee);
			this.Name = "ucEmployee";
			this.Size = new System.Drawing.Size(624, 556);
			this.Load += new System.EventHandler(this.ucEmployee_Load);
			this.Leave += new System.EventHandler(this.ucEmployee_Leave);
			tabControlEmployee.ResumeLayout(false);
			this.tabPersonalData.ResumeLayout(false);
			this.tabPersonalData.PerformLayout();
			this.gbInaccessible.ResumeLayout(false);
			this.gbInaccessible.PerformLayout();
			this.tabStandardScheme.ResumeLayout(false);
			this.tbLimitOfRepeat.ResumeLayout(false);
			this.tbLimitOfRepeat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgShowStandardSchemeRule)).EndInit();
			this.gbTime.ResumeLayout(false);
			this.gbTime.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.toMinut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toOur)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fromMinut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fromOur)).EndInit();
			this.gbRepeat.ResumeLayout(false);
			this.gbRepeat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputError)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

        /// <summary>
        /// Raised from saveEmployee after a successful save and from btnSave_Click after every Save
        /// click.
        /// </summary>
        public event newEmployeeAddedHandler SubmitClicked;
        /// <summary>
        /// The delegate takes no arguments, so subscribers must read the control's properties to
        /// learn which employee changed.
        /// </summary>
        public delegate void newEmployeeAddedHandler();

        /// <summary>
        /// This raises SubmitClicked directly, so a handler must be attached. An event with no
        /// subscribers is null, and invoking it throws.
        /// </summary>
        protected virtual void onSubmitClicked()
        {
            SubmitClicked();

        }

		/// <summary>
		/// Used only by btnSendPwd_Click to send the login details.
		/// </summary>
		se.alvotix.FreeManPlan.Communicator.Messages msg = new se.alvotix.FreeManPlan.Communicator.Messages();

		/// <summary>
		/// This asks first and returns false on No. Otherwise it removes the user row, the user's
		/// spells with ResId 0, the repeatable spells and the category links, in that order. Each
		/// delete commits on its own, so if one fails the earlier ones stay done. The error is
		/// shown and the method returns false.
		/// </summary>
		public bool delEmployee(int CompanyId, int UserId)
		{
			try
			{
				// The question text comes from the language table, and the dialog has an empty
				// title.
				DialogResult dlgR = System.Windows.Forms.MessageBox.Show(lang.getLngString(1149,
					StartMDI.settings.Language),
					"",
					MessageBoxButtons.YesNo);
				if (dlgR == DialogResult.Yes)
				{
					// The connection string is picked by position, so the order of entries,
					// including inherited ones, decides which database is used.
					System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
					// The ids are written into the SQL as quoted literals. For example, UserId 7
					// and CompanyId 2 give "where UserId = '7' and CompanyId ='2'".
					System.Data.SqlClient.SqlCommand cmdCompany = new System.Data.SqlClient.SqlCommand(
						"delete from ManPlanUser where UserId = '" + UserId + 
						"' and CompanyId ='" + CompanyId + "'", sqlConn);
					// One open connection serves all four deletes; only the text of the same
					// command changes between them.
					sqlConn.Open();			
					cmdCompany.ExecuteNonQuery();
					// Only spells with ResId 0 are removed; rows with other ResId values stay in
					// the table.
					cmdCompany.CommandText = "Delete from Spells where EmpId = '" + UserId + "' and ComId ='" + CompanyId + "' and ResId='0'";
					cmdCompany.ExecuteNonQuery();
					cmdCompany.CommandText = "Delete from RepeatableSpell where EmpId = '" + UserId + "' and ComId ='" + CompanyId + "'";
					cmdCompany.ExecuteNonQuery();
					cmdCompany.CommandText = "Delete from UserToTypeOfReq where UserId = '" + UserId + "' and CompanyId ='" + CompanyId + "'";
					cmdCompany.ExecuteNonQuery();
					// Reached only after all four deletes have run.
					sqlConn.Close();
					return true;
				}
				else
					return false;
			}

			catch (Exception ex)
			{
				// The exception text is shown under the language-table error title, and the caller
				// gets false.
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			};			
			
		}

		/// <summary>
		/// This resets every property to a blank card, then reloads the absence codes and the
		/// category list for _companyId. It queries the database, so _companyId should already be
		/// set.
		/// </summary>
		private void clear()
		{
            // A cleared card is not synchronised, so bindToForm will disable the send-login
            // button.
            IsSynchronised = false;
            IsActive = true;
			FirstName = "";
			LastName = "";
			PersonalId = "";
			Street = "";
			PostalStreet = "";
			PostalCode = "";
			// Resetting the id makes the next saveEmployee insert a new row instead of updating
			// the previous employee.
			_employeeId = 0;
			TelNo = "";
			MobilNo = "";
			Email = "";
			// A=255, R=255, G=255, B=0 is an opaque yellow. A new employee is saved with this
			// colour unless another is picked.
			panelShowColor.BackColor = Color.FromArgb(255,255,255,0);
			PersonalDesc = "";
			WorkingHoursInAWeek = "";
			InaccessibleCode = 0;
			InaccessibleFrom = System.DateTime.Now;
			InaccessibleTo = System.DateTime.Now;
			// The shift-tab inputs are reset too, so a card never shows the previous employee's
			// weekday choices.
			rbFriday.Checked = false;
			rbMonday.Checked = false;
			rbSaturday.Checked = false;
			rbSunday.Checked = false;
			rbThursday.Checked = false;
			rbTuesday.Checked = false;
			rbWednesday.Checked = false;
			// "1" and "10" are the same defaults the designer puts in these boxes.
			tbRepeatEvery.Text = "1";
			rbNoEnd.Checked = true;
			tbStopAfterNo.Text = "10";

			// The DataSource must be released before Items.Clear. A ComboBox refuses changes to
			// Items while it is data bound.
			cbInaccessibleCode.DataSource = null;
			cbInaccessibleCode.Items.Clear();
			// BeginUpdate and EndUpdate hold off repainting while the list is rebuilt.
			cbInaccessibleCode.BeginUpdate();
			ArrayList userInaccessibleCode = new ArrayList();

			// Code 0 with an empty name means no absence. CodeId is the ValueMember, so
			// SelectedValue is this int, which saveEmployee writes and getEmployee reads back.
			userInaccessibleCode.Add(new InaccessibleCodes(0, ""));
			// Codes 1 to 5 take their labels from the language table, so the stored number, not
			// the text, identifies the reason.
			userInaccessibleCode.Add(new InaccessibleCodes(1, lang.getLngString(1277, StartMDI.settings.Language)));
			userInaccessibleCode.Add(new InaccessibleCodes(2, lang.getLngString(1278, StartMDI.settings.Language)));
			userInaccessibleCode.Add(new InaccessibleCodes(3, lang.getLngString(1279, StartMDI.settings.Language)));
			userInaccessibleCode.Add(new InaccessibleCodes(4, lang.getLngString(1280, StartMDI.settings.Language)));
			userInaccessibleCode.Add(new InaccessibleCodes(5, lang.getLngString(1281, StartMDI.settings.Language)));

			// DataSource is assigned after the list is complete, so the combo binds to all six
			// items at once.
			cbInaccessibleCode.DataSource = userInaccessibleCode;
			cbInaccessibleCode.ValueMember = "CodeId";
			cbInaccessibleCode.DisplayMember = "CodeName";
			cbInaccessibleCode.EndUpdate();

			//**************** Fill The typeOfReqTo user CheckBox-list ****************************
			System.Data.SqlClient.SqlConnection sqlConnLbxTypeOfReqToUser = new 
				System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
			// The command is created empty; its text is set below, once the list has been unbound.
			System.Data.SqlClient.SqlCommand cmdLbxTypeOfReqToUser = new System.Data.SqlClient.SqlCommand("",sqlConnLbxTypeOfReqToUser);
			DataSet dsLbxTypeOfReqToUser = new DataSet();
			System.Data.SqlClient.SqlDataAdapter daLbxTypeOfReqToUser = new System.Data.SqlClient.SqlDataAdapter(cmdLbxTypeOfReqToUser);
			// Unbinding first lets Items.Clear run in the branch below.
			lbTypeOfReqToUser.DataSource = null;			
			cmdLbxTypeOfReqToUser.CommandText = "SELECT TypeOfReqId, Description FROM TypeOfReq where CompanyId = '" +
				CompanyId +
				"' order by Description";
			 
			// Fill returns the number of rows added, which decides whether the list is rebuilt.
			int in4UserReturncode = daLbxTypeOfReqToUser.Fill(dsLbxTypeOfReqToUser, "typOfReq");
			// If the company has no categories, the list stays unbound and empty from the line
			// above.
			if (in4UserReturncode > 0)
			{
				lbTypeOfReqToUser.Items.Clear();
				lbTypeOfReqToUser.BeginUpdate();
				ArrayList lpub = new ArrayList();				
				foreach(DataRow in4UserRow in dsLbxTypeOfReqToUser.Tables["typOfReq"].Rows)
                {
					// Each row becomes one item. The query's "order by Description" sets the order
					// shown in the list.
					lpub.Add(new ReqResource(Convert.ToInt32(in4UserRow["TypeOfReqId"]),in4UserRow["Description"].ToString()));
                }
				// Checks are set later by getEmployee through the item index, so rebinding drops
				// any earlier checks.
				lbTypeOfReqToUser.DataSource = lpub;
				lbTypeOfReqToUser.ValueMember = "ReqId";
				lbTypeOfReqToUser.DisplayMember = "ReqDescription";
				lbTypeOfReqToUser.EndUpdate();
			}
		}
		/// <summary>
		/// This is an item of the category list. ReqId and ReqDescription are named as strings in
		/// ValueMember and DisplayMember. getEmployee and saveEmployee cast Items back to this
		/// type.
		/// </summary>
		public class ReqResource
		{
			/// <summary>
			/// Both values are fixed at construction and have no setters, so an item never changes
			/// once it is bound.
			/// </summary>
			private int reqId;
			private string reqDesc;

			public ReqResource(int ReqId, string strReqDesc)
			{
				reqId = ReqId;
				reqDesc = strReqDesc;
			}

			public int ReqId
			{
				get { return reqId; }
			}

			public string ReqDescription
			{
				get { return reqDesc; }
			}
		}

		/// <summary>
		/// This is an item of the absence combo. CodeId and CodeName are bound by name as
		/// ValueMember and DisplayMember.
		/// </summary>
		public class InaccessibleCodes
		{
			private int codeId;
			private string codeName;

			/// <summary>
			/// Both values are fixed here, which keeps the list of six codes built by clear()
			/// constant while it is bound.
			/// </summary>
			public InaccessibleCodes(int CodeId, string CodeName)
			{
				codeId = CodeId;
				codeName = CodeName;
			}

			public int CodeId
			{
				get { return codeId; }
			}

			public string CodeName
			{
				get { return codeName; }
			}
		}

        /// <summary>
        /// _companyId is set before clear() because clear() loads the categories by CompanyId.
        /// </summary>
        public void newEmployee(int CompanyId)
        {
		   _companyId = CompanyId;
		   clear();
		   // bindToForm writes the blank values into the controls and resets isDirty. Any text
		   // changes it causes may already have enabled Save, and it does not disable Save.
		   bindToForm();
	    }

        /// <summary>
        /// This loads one employee into the properties and the form. If no row is found, the card
        /// is left cleared, and the periods and regular shifts are not loaded.
        /// </summary>
        public void getEmployee(int CompanyId, int UserId)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(
				System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());

			// Selects every column of the one user, scoped by both company and user id.
			System.Data.SqlClient.SqlCommand cmdCompany = new System.Data.SqlClient.SqlCommand(
				"select * from ManPlanUser where CompanyId = '" 
                + CompanyId + "' and UserId ='" + UserId + "'",
                sqlConnection);

			DataSet dsCompany = new DataSet();
			System.Data.SqlClient.SqlDataAdapter daCompany = new System.Data.SqlClient.SqlDataAdapter(cmdCompany);
			// The row is fetched before clear(), but clear() does not touch dsCompany, so the
			// result survives the reset.
			int in4UserReturncode = daCompany.Fill(dsCompany);
			string strColor = "";
			// clear() loads the category list by _companyId, so it is set to this company first.
			_companyId = CompanyId;
			clear();
			if (in4UserReturncode > 0)
			{
				// If more than one row matched, each one overwrites the fields and the last one
				// wins.
				foreach(DataRow in4UserRow in dsCompany.Tables[0].Rows)
				{
					// The text fields are trimmed, while WorkingHoursInAWeek below is not. A NULL
					// column's ToString gives an empty string, so NULL text fields load as "".
					FirstName = in4UserRow["FirstName"].ToString().Trim();
					LastName = in4UserRow["LastName"].ToString().Trim();
					PersonalId = in4UserRow["PersonalId"].ToString().Trim();
					Street = in4UserRow["Street"].ToString().Trim();
					PostalStreet = in4UserRow["PostalAddress"].ToString().Trim();
					PostalCode = in4UserRow["PostalCode"].ToString().Trim();
					// _employeeId is set only when a row is found, so an unknown UserId leaves
					// it at 0. A later save would then create a new employee.
					_companyId = Convert.ToInt32(CompanyId);
					_employeeId = Convert.ToInt32(UserId);
					TelNo = in4UserRow["TelNo"].ToString().Trim();
					MobilNo = in4UserRow["MobilNo"].ToString().Trim();
					Email = in4UserRow["Email"].ToString().Trim();
					strColor = in4UserRow["ChemeColor"].ToString().Trim();
					PersonalDesc = in4UserRow["PersonalDesc"].ToString().Trim();
					WorkingHoursInAWeek = in4UserRow["WorkingHoursInAWeek"].ToString();
                    // IsSynchronized, ActiveUser and WebUserId must not be NULL. Converting DBNull
                    // throws out of this method.
                    IsSynchronised = Convert.ToBoolean(in4UserRow["IsSynchronized"]);
					IsActive = Convert.ToBoolean(in4UserRow["ActiveUser"]);
                    WebUserId = Convert.ToInt32(in4UserRow["WebUserId"]);
					// A NULL code leaves the cleared value 0. The dates are read only for a
					// non-zero code; otherwise they keep the current time set by clear().
					if (in4UserRow["InaccessibleCode"] != DBNull.Value)
					{
						// The value is read through ToString and parsed as an int, so the column
						// must hold a whole number.
						InaccessibleCode = Convert.ToInt32(in4UserRow["InaccessibleCode"].ToString());
						if (InaccessibleCode != 0)
						{
							InaccessibleFrom = Convert.ToDateTime(in4UserRow["InaccessibleFrom"].ToString());
							InaccessibleTo = Convert.ToDateTime(in4UserRow["InaccessibleTo"].ToString());
						}
					}

					// An empty ChemeColor gives one part, which fails the conversion below.
					string[] chemeColor = strColor.Split(',');
					// ChemeColor is stored as four comma-separated integers in the order A,R,G,B.
					// For example, "200,255,0,0" gives alpha 200 and pure red. Any value without
					// exactly four integer parts throws here, and this method has no catch.
					color = Color.FromArgb(Convert.ToInt32(chemeColor[0]),
						Convert.ToInt32(chemeColor[1]),
						Convert.ToInt32(chemeColor[2]),
						Convert.ToInt32(chemeColor[3]));
				}
				// Painted after the loop so the panel shows the loaded colour; a card with no row
				// keeps the yellow set by clear().
				panelShowColor.BackColor = color;
                // The fields are complete at this point, so the controls show the loaded employee
                // before the category checks are applied.
                bindToForm();
				//**************** Now, fill the check box ****************************
				cmdCompany.CommandText = "SELECT TypeOfReqId FROM UserToTypeOfReq where CompanyId = '"
					+ CompanyId + "' and UserId = '" + EmployeeId + "'";
				 
				// This fills a second table in the same DataSet. The nested loop checks each list
				// item whose ReqId matches. The list must already hold the categories that clear()
				// loaded.
				in4UserReturncode = daCompany.Fill(dsCompany, "ReqToUser");
				if (in4UserReturncode > 0)
				{					
					// Each link row is compared with every list item, so a category that no longer
					// exists in the list is simply not checked.
					foreach(DataRow in4UserRow in dsCompany.Tables["ReqToUser"].Rows)
					{
						for(int x=0; x < lbTypeOfReqToUser.Items.Count; x++)
                        {
							ReqResource lbi = (ReqResource)lbTypeOfReqToUser.Items[x];
							if (lbi.ReqId == Convert.ToInt32(in4UserRow["TypeOfReqId"]))
                            {
								// Checking by index works because the list was bound just before,
								// in clear(), for the same company.
								lbTypeOfReqToUser.SetItemChecked(x, true);
                            }
                        }
                    }
				}
				// Clear empties the rows of every table but keeps the tables, so "Periods" is
				// added next to them.
				dsCompany.Clear();
				// The periods of this company fill the shift combo. _companyId has just been set
				// to CompanyId, so both ids agree.
				cmdCompany.CommandText = "Select PeriodId,Name from Period where CompanyID = '" + _companyId + "'";
				daCompany.Fill(dsCompany, "Periods");
				// BeginUpdate holds off repainting until EndUpdate, while the combo is rebound.
				cbSpells.BeginUpdate();
				ArrayList userPeriods = new ArrayList();
				// A leading blank period (id 0) lets the combo start with no shift chosen.
				userPeriods.Add(new Periods(0,""));
				foreach(DataRow in4UserRow in dsCompany.Tables["Periods"].Rows)
				{
					// Names are trimmed so that they match what the handlers send back as @Name.
					userPeriods.Add(new Periods(Convert.ToInt32(in4UserRow["PeriodId"]), 
						in4UserRow["Name"].ToString().Trim()));
				}
				// After this binding the combo's Text is the period name, which the shift handlers
				// use for their lookups.
				cbSpells.DataSource = userPeriods;
				cbSpells.ValueMember = "PerId";
				cbSpells.DisplayMember = "PerName";
				cbSpells.EndUpdate();
				// Uses _employeeId, which is set above only when the row was found.
				fillAllStandardRules();
					// Binding the text boxes above fires setDirty, which enables Save. Save is
					// disabled again here so a freshly loaded card starts clean.
					btnSave.Enabled = false;
			}
			// The list's SelectedIndexChanged is wired to setDirty, so clearing the selection
			// marks the card dirty until the next line.
			lbTypeOfReqToUser.SelectedIndex = -1;
			// This is reset last because the bindings and the SelectedIndex change above all fire
			// setDirty.
			isDirty = false;
		}

		/// <summary>
		/// This copies the properties into the controls. Each text assignment fires setDirty.
		/// WorkingHoursInAWeek must be non-null, which clear() ensures. The send button is enabled
		/// only for synchronised users.
		/// </summary>
		private void bindToForm()
		{
			tbFirstName.Text = FirstName;
			tbLastName.Text = LastName;
			tbPostalCode.Text = PostalCode;
			tbPostalAdress.Text = PostalStreet;
			tbStreet.Text = Street;
			tbPersonalId.Text = PersonalId;
			tbEmail.Text = Email ;
			tbTelNo.Text = TelNo;
			tbMobilNo.Text = MobilNo;
			tbPersonalDesc.Text = PersonalDesc;
			// ToString keeps the stored text as is, for example "37,5" stays "37,5".
			tbWorkingHoursInAWeek.Text = WorkingHoursInAWeek.ToString();
            chkAccountOnManPlan.Checked = IsSynchronised;
			chkIsActive.Checked = IsActive;
			// The int is matched against the CodeId of each combo item; 0 selects the blank entry.
			cbInaccessibleCode.SelectedValue = InaccessibleCode ;
			// A DateTimePicker throws if the value lies outside its allowed range, so the loaded
			// dates must be valid calendar dates.
			dtFrom.Value = InaccessibleFrom;
			dtTo.Value = InaccessibleTo;
            // The login can be sent only for a user marked as synchronised. The flag is the loaded
            // property, shown in the disabled check box.
            if(chkAccountOnManPlan.Checked)
            {
				btnSendPwd.Enabled = true;
            }
			else
            {
				btnSendPwd.Enabled = false;
            }
			isDirty = false;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// saveEmployee shows its own error message, so this handler only reacts to the result.
			bool saveEmpOK = saveEmployee();
			if (saveEmpOK == true)
			{
				// Save is disabled only on success. After a failed save the button stays enabled
				// and the edits remain on screen.
				btnSave.Enabled = false;
				isDirty = false;
			}
			// This runs whether or not the save succeeded. After a successful save, subscribers
			// are notified twice, here and inside saveEmployee.
			onSubmitClicked();
		}

		/// <summary>
		/// The order is: validate the hours, insert a key-only row if new, update all fields, then
		/// rewrite the category links. It returns true only when every step ran. Any exception
		/// shows a message and returns false.
		/// </summary>
		public bool saveEmployee()
		{			
			// Holds each statement in turn. It starts empty because the command is created before
			// any text is chosen.
			string updateText = "";
			try
			{
				System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(
				System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
				// One command object is reused for the select, the insert, the update and the
				// category statements.
				System.Data.SqlClient.SqlCommand cmdCompany = new System.Data.SqlClient.SqlCommand(updateText, sqlConnection);

				// An empty field is saved as "0". A dot is turned into a comma, so "37.5" is
				// stored as "37,5". IsNumeric then parses it with the current culture. The text is
				// stored as NVarChar exactly as it now stands.
				if (tbWorkingHoursInAWeek.Text == "") { tbWorkingHoursInAWeek.Text = "0";};
				// Replace works on the text box itself, so the user sees the converted value.
				tbWorkingHoursInAWeek.Text = tbWorkingHoursInAWeek.Text.Replace('.', ',');
				// On a non-number, the error icon is shown and the method returns before any
				// database write. The card stays dirty.
				if(!IsNumeric(tbWorkingHoursInAWeek.Text))
				{
					inputError.SetError(tbWorkingHoursInAWeek, lang.getLngString(1299, 
																		StartMDI.settings.Language));
					return false;
				}
				else
				{
					inputError.SetError(tbWorkingHoursInAWeek, "");
				}

				// A new employee gets Max(UserId) + 1 over the whole table, not per company. An
				// empty table returns DBNull and gives 1. The insert writes only the key columns,
				// and the update below fills in the rest. If the insert fails, _employeeId goes
				// back to 0 and the update below still runs.
				if(_employeeId == 0)
				{
					// The next id is computed by the database. The insert below then uses it as
					// the key.
					updateText = "Select Max(UserId) + 1 from ManPlanUser";
					cmdCompany.CommandText = updateText;
					sqlConnection.Open();
					// Preset to 1 so that a result of DBNull keeps the first id of an empty table.
					_employeeId = 1;
					try
					{
						object result = cmdCompany.ExecuteScalar();
						if (tbWorkingHoursInAWeek.Text == "") { tbWorkingHoursInAWeek.Text = "0";};
						_employeeId = 1;
						if (result == DBNull.Value)
						{
							_employeeId = 1;
						}
						else
						{
							// For example, if the highest UserId is 41, the result is 42, and the
							// new row is inserted with UserId 42.
							_employeeId = Convert.ToInt32(result);
						}

						// OrgId is written as the fixed value "1" and WebUserId as "0". The
						// remaining columns stay unset until the update below.
						updateText = "insert into ManPlanUser " +
							"(UserId,OrgId,CompanyId,WebUserId,Updated,Created) " +
							"values('" + _employeeId + "','" +
							"1" + "','" +
							_companyId + "','" +
							"0',@created,@updated)";

						// Both timestamps get DateTime.Now, taken a moment apart.
						cmdCompany.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
						cmdCompany.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
						cmdCompany.CommandText = updateText;
						cmdCompany.ExecuteNonQuery();
						// This must be cleared because the update below adds @updated again, and a
						// command cannot hold two parameters with the same name.
						cmdCompany.Parameters.Clear();
					}
					catch(Exception)
					{
						_employeeId = 0;
					}
					finally
					{
						// Closed here so the update below can open the same connection again.
						sqlConnection.Close();
					}
				}

				/*******************************************************************/
				string hexColor = "200," 
					+ panelShowColor.BackColor.R.ToString() + "," 
					+ panelShowColor.BackColor.G.ToString() + "," 
					+ panelShowColor.BackColor.B.ToString();
				/*******************************************************************/
				updateText = "Update ManPlanUser set FirstName = @FirstName," +
					"LastName = @LastName," +
					"PersonalId = @PersonalId," +
					"Street = @Street," +
					"PostalAddress = @PostalAddress," +
					"PostalCode = @PostalCode," +
					"TelNo = @TelNo," +
					"MobilNo = @MobilNo," +
					"Email = @Email," +
					"ChemeColor = '"  + hexColor + "'," +
					"PersonalDesc = @PersonalDesc," +
					"Updated = @updated ," +
					"WorkingHoursInAWeek = @WorkingHoursInAWeek," +
                    "IsSynchronized = '" +
                    chkAccountOnManPlan.Checked +
                    "',ActiveUser = '" +
					chkIsActive.Checked +
                    "'," +
					"InaccessibleCode = '"  + cbInaccessibleCode.SelectedValue + "'," +					
					"InaccessibleFrom = @InaccessibleFrom ," +
					"InaccessibleTo = @InaccessibleTo  where UserId = '" +
					_employeeId + "'";

				// The colour is written with alpha always 200, whatever alpha the panel holds. For
				// example, the cleared yellow (255,255,255,0) is saved as "200,255,255,0", so a
				// reload never returns the alpha that was picked. The two check boxes are written
				// as the text 'True' or 'False', and the absence code is the SelectedValue of
				// cbInaccessibleCode.
				cmdCompany.CommandText = updateText;
				
				// Every value comes straight from the controls, not from the backing properties.
				// Parameters carry the text as NVarChar unchanged.
				cmdCompany.Parameters.Add("@FirstName",SqlDbType.NVarChar).Value = tbFirstName.Text;
				cmdCompany.Parameters.Add("@LastName",SqlDbType.NVarChar).Value = tbLastName.Text;
				cmdCompany.Parameters.Add("@PersonalId",SqlDbType.NVarChar).Value = tbPersonalId.Text;
				cmdCompany.Parameters.Add("@Street",SqlDbType.NVarChar).Value = tbStreet.Text;
				cmdCompany.Parameters.Add("@PostalAddress",SqlDbType.NVarChar).Value = tbPostalAdress.Text;
				cmdCompany.Parameters.Add("@PostalCode",SqlDbType.NVarChar).Value = tbPostalCode.Text;
				cmdCompany.Parameters.Add("@TelNo",SqlDbType.NVarChar).Value = tbTelNo.Text;
				cmdCompany.Parameters.Add("@MobilNo",SqlDbType.NVarChar).Value = tbMobilNo.Text;
				cmdCompany.Parameters.Add("@Email",SqlDbType.NVarChar).Value = tbEmail.Text;
				cmdCompany.Parameters.Add("@PersonalDesc",SqlDbType.NVarChar).Value = tbPersonalDesc.Text;
				cmdCompany.Parameters.Add("@WorkingHoursInAWeek",SqlDbType.NVarChar).Value = tbWorkingHoursInAWeek.Text;
				// The absence dates are written from the pickers even when the code is 0.
				cmdCompany.Parameters.Add("@InaccessibleFrom",SqlDbType.DateTime).Value = dtFrom.Value;
				cmdCompany.Parameters.Add("@InaccessibleTo",SqlDbType.DateTime).Value = dtTo.Value;
				// @updated is added again here; the Clear after the insert makes this addition
				// possible.
				cmdCompany.Parameters.Add("@updated",SqlDbType.DateTime).Value = DateTime.Now;
				
				// The connection is opened once for the update and all the category statements.
				sqlConnection.Open();
				cmdCompany.ExecuteNonQuery();
				// The category statements below carry no parameters, so the update's parameters
				// are dropped.
				cmdCompany.Parameters.Clear();
				// Categories are replaced as a whole. Every link for this UserId is deleted, then
				// one row is inserted per checked item. With nothing checked, the employee ends up
				// with no categories.
				cmdCompany.CommandText = "Delete from UserToTypeOfReq where UserId = '"
					+ _employeeId + "'";
				// The delete matches UserId alone, while the inserts below also write CompanyId.
				cmdCompany.ExecuteNonQuery();
				// CheckedIndices lists the positions of the ticked items in the bound list, in
				// order.
				foreach(int indexChecked in lbTypeOfReqToUser.CheckedIndices)
				{
					// The cast relies on clear() having bound ReqResource items.
					ReqResource reqres = (ReqResource)lbTypeOfReqToUser.Items[indexChecked];
					int ReqId = reqres.ReqId;
					// Ids are ints, so each row is written as quoted numbers, for example UserId
					// 42, CompanyId 2 and category 5 give values('42','2','5').
					cmdCompany.CommandText =  "Insert into UserToTypeOfReq(UserId,CompanyId,TypeOfReqId) values('" +
						_employeeId + "','" +
						CompanyId + "','" +
						ReqId + "')";

					cmdCompany.ExecuteNonQuery();
				}
				// Clears the highlight. Through setDirty this sets isDirty, which the next line
				// resets.
				lbTypeOfReqToUser.SelectedIndex = -1;
				sqlConnection.Close();
		
				isDirty = false;
                // Subscribers are told only after the update and all category links have been
                // written.
                onSubmitClicked();
				return true;				
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			};
            
		}

		/// <summary>
		/// This is the shared handler for text and list changes. Any edit marks the card dirty and
		/// enables Save.
		/// </summary>
		private void setDirty(object sender, System.EventArgs e)
		{
			// The arguments are ignored, so callers such as the colour button pass this and null.
			isDirty = true;
			btnSave.Enabled = true ;
		}

		/// <summary>
		/// On leaving with unsaved edits, Yes saves and disables Save whatever the result. No only
		/// clears the error icons; the edits stay in the controls and isDirty stays true.
		/// </summary>
		private void ucEmployee_Leave(object sender, System.EventArgs e)
		{
			// Nothing is asked when the card has no unsaved edits.
			if (isDirty == true)
			{
				System.Windows.Forms.DialogResult dlgR = MessageBox.Show(lang.getLngString(1148,
					StartMDI.settings.Language),
					"", 
					System.Windows.Forms.MessageBoxButtons.YesNo);
				if ( dlgR == DialogResult.Yes)
				{
					// The result is ignored. A failed save has already shown its message, and the
					// card stays dirty.
					saveEmployee();
					btnSave.Enabled = false ;
				}

				// Only the validation icon, such as the one on the hours box, is removed here.
				if( dlgR == DialogResult.No)
                {
					inputError.Clear();
                }
			}
		}

		private void ucEmployee_Load(object sender, System.EventArgs e)
		{
			// Double buffering reduces flicker when the many controls repaint.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// OptimizedDoubleBuffer paints into an off-screen buffer first, together with the
			// style set above.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// The language texts replace the Swedish designer texts before the data is shown.
			SetTextOnForm();
			// Binds again at load, so whatever the fields hold at that point appears in the
			// controls.
			bindToForm();
		}

		private void btnPicChemeColor_Click(object sender, System.EventArgs e)
		{
			// Only OK changes the colour; Cancel leaves the panel and the dirty flag as they were.
			if(picChemeColor.ShowDialog() == DialogResult.OK)
			{
				// The picked colour goes only to the panel. saveEmployee reads R, G and B from it
				// and writes its own alpha.
				panelShowColor.BackColor = picChemeColor.Color;
				// Picking a colour is not a text change, so the card is marked dirty by hand.
				setDirty(this, null);
			}
		}

		private void SetTextOnForm()
		{
			// Every label, button and header is set from the language table by numeric key.
			lblFirstName.Text = lang.getLngString(1145, StartMDI.settings.Language);
			lblPersonalId.Text = lang.getLngString(1147, StartMDI.settings.Language);
			lblLastName.Text = lang.getLngString(1146, StartMDI.settings.Language);
			lblMobilNo.Text = lang.getLngString(1076, StartMDI.settings.Language);
			lblStreet.Text = lang.getLngString(1071, StartMDI.settings.Language);
			lblPostalCode.Text = lang.getLngString(1072, StartMDI.settings.Language);
			lblPostalAddress.Text = lang.getLngString(1073, StartMDI.settings.Language);
			btnSave.Text = lang.getLngString(1022, StartMDI.settings.Language);
			lblTelNo.Text = lang.getLngString(1075, StartMDI.settings.Language);
			lblShowColor.Text = lang.getLngString(1141, StartMDI.settings.Language);
			btnPicChemeColor.Text = lang.getLngString(1142, StartMDI.settings.Language);
			lblEmail.Text = lang.getLngString(1024, StartMDI.settings.Language);
			lblPersonalDesc.Text = lang.getLngString(1078, StartMDI.settings.Language);
			lblWorkingHoursInAWeek.Text = lang.getLngString(1244, StartMDI.settings.Language);
			lblHours.Text = lang.getLngString(1243, StartMDI.settings.Language);
			lblTypeOfReqToUser.Text = lang.getLngString(1273, StartMDI.settings.Language);
			gbInaccessible.Text = lang.getLngString(1274, StartMDI.settings.Language);
			lblAccessible.Text = lang.getLngString(1276, StartMDI.settings.Language);
			lblFrom.Text = lang.getLngString(1006, StartMDI.settings.Language);
			lblTo.Text = lang.getLngString(1007, StartMDI.settings.Language);
			chkAccountOnManPlan.Text = lang.getLngString(1275, StartMDI.settings.Language);
			chkIsActive.Text = lang.getLngString(1310, StartMDI.settings.Language);
			lblRepeatEvery.Text = lang.getLngString(1108, StartMDI.settings.Language);
			lblSpell.Text = lang.getLngString(1003, StartMDI.settings.Language);
			gbTime.Text = lang.getLngString(1099, StartMDI.settings.Language);
			gbRepeat.Text = lang.getLngString(1106, StartMDI.settings.Language);
			lblTimeFrom.Text = lang.getLngString(1086, StartMDI.settings.Language);
			lblTimeTo.Text = lang.getLngString(1087, StartMDI.settings.Language);
			lblRepeatOn.Text = lang.getLngString(1113, StartMDI.settings.Language);
			rbMonday.Text =  lang.getLngString(1034, StartMDI.settings.Language);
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
			btnSave.Text = lang.getLngString(1022, StartMDI.settings.Language);

			// The tab captions are also replaced, overriding the designer texts.
			tabPersonalData.Text = lang.getLngString(1348, StartMDI.settings.Language);
			tabStandardScheme.Text = lang.getLngString(1349, StartMDI.settings.Language);
			// These indexes follow the order in the Columns.AddRange call (0 RepeatId, 1 DelRule,
			// 2 FromTime …). Changing that order in the designer shifts every header.
			dgShowStandardSchemeRule.Columns[2].HeaderText = lang.getLngString(1006, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[3].HeaderText = lang.getLngString(1007, StartMDI.settings.Language);
			// The header is composed of two strings with " X " between them.
			dgShowStandardSchemeRule.Columns[4].HeaderText = lang.getLngString(1108, StartMDI.settings.Language) + 
				" X " + lang.getLngString(1033, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[5].HeaderText = lang.getLngString(1034, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[6].HeaderText = lang.getLngString(1035, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[7].HeaderText = lang.getLngString(1036, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[8].HeaderText = lang.getLngString(1037, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[9].HeaderText = lang.getLngString(1038, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[10].HeaderText = lang.getLngString(1039, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[11].HeaderText = lang.getLngString(1040, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[12].HeaderText = lang.getLngString(1006, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[13].HeaderText = lang.getLngString(1007, StartMDI.settings.Language);
			dgShowStandardSchemeRule.Columns[14].HeaderText = lang.getLngString(1343, StartMDI.settings.Language);
			btnAddStandardRule.Text = lang.getLngString(1344, StartMDI.settings.Language);
		}
		/// <summary>
		/// This parses with float.Parse under the current culture, so the accepted decimal
		/// separator follows the machine settings.
		/// </summary>
		private bool IsNumeric(string s)
		{
			try
			{
				// Only the success of the parse matters here; the parsed value is discarded and
				// the text is kept.
				float.Parse(s);
			}
			catch
			{
				// Any parse failure, including an empty string, counts as not numeric.
				return false;
			}
			return true;
		}

		private void cbSpells_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Each selection is logged before the database is queried.
				StartMDI.log.writeToLog("ucEmployee - cbSpells_SelectedIndexChanged");	
				System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(
					System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());

				// This user query is never run, because the text is replaced before Fill.
				System.Data.SqlClient.SqlCommand cmdCompany = new System.Data.SqlClient.SqlCommand(
					"select * from ManPlanUser where CompanyId = '" + CompanyId +
					"' and UserId ='" + _employeeId + "'", sqlConnection);

				DataSet dsCompany = new DataSet();
				System.Data.SqlClient.SqlDataAdapter daCompany = new System.Data.SqlClient.SqlDataAdapter(cmdCompany);
				// The first command text above is replaced here before any query runs. The period
				// is matched by name and company. If no row matches, as for the blank entry, the
				// four time controls keep their values.
				cmdCompany.CommandText = "Select FromTime, ToTime from Period where Name = @Name" +
					" and CompanyID = '" + _companyId + "'";
				// cbSpells.Text is the displayed name, so the lookup depends on period names being
				// unique within a company.
				cmdCompany.Parameters.Add("@Name", SqlDbType.NVarChar).Value = cbSpells.Text;
			
				// The DataSet is new here, so Clear has nothing to remove.
				dsCompany.Clear();
				daCompany.Fill(dsCompany, "Periods");
				// If several periods share the name, each one overwrites the times and the last
				// one wins.
				foreach(DataRow in4UserRow in dsCompany.Tables["Periods"].Rows)
				{
					// The stored time is parsed through its text form with the current culture,
					// and only its hour and minute are used.
					DateTime currFromTime = Convert.ToDateTime(in4UserRow["FromTime"].ToString());
					// An hour from 0 to 23 always fits the up-down's range. A minute not on a
					// 5-step is accepted, since the increment only affects the arrows.
					fromOur.Value = currFromTime.Hour;
					fromMinut.Value = currFromTime.Minute;
					
					DateTime currToTime = Convert.ToDateTime(in4UserRow["ToTime"].ToString());
					toOur.Value = currToTime.Hour;
					toMinut.Value = currToTime.Minute;
				}
			}

			catch (Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " ucEmployee - cbSpells_SelectedIndexChanged",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}


		private void btnAddStandardRule_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The click is logged before validation.
				StartMDI.log.writeToLog("ucEmployee - btnAddStandardRule_Click");
				System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(
					System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());

				// This user query is never run; the text is replaced before the only Fill.
				System.Data.SqlClient.SqlCommand cmdCompany = new System.Data.SqlClient.SqlCommand(
					"select * from ManPlanUser where CompanyId = '" + CompanyId +
					"' and UserId ='" + _employeeId + "'", sqlConnection);

				DataSet dsCompany = new DataSet();
				System.Data.SqlClient.SqlDataAdapter daCompany = new System.Data.SqlClient.SqlDataAdapter(cmdCompany);

				//*************************Check Input*************************************
				if ((fromOur.Value == toOur.Value) && (fromMinut.Value == toMinut.Value))
				{
					// Equal start and end times are rejected with a warning, and nothing is saved.
					System.Windows.Forms.MessageBox.Show(lang.getLngString(1241, StartMDI.settings.Language),
						lang.getLngString(1116, StartMDI.settings.Language),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}
				//************************************************************************
				clRepSpell insRepSpell = new clRepSpell();
				// The blank period has empty Text, so it skips the break lookup.
				if(cbSpells.Text != "")
				{
					
					// The period is matched by name within the company, as the list shows it. An
					// empty selection skips the lookup and leaves all breaks unset.
					cmdCompany.CommandText = "Select * from Period where Name = @Name and CompanyID = @CompanyId";
					cmdCompany.Parameters.Add("@Name", SqlDbType.NVarChar).Value = cbSpells.Text;
					// AddWithValue infers an int parameter from _companyId.
					cmdCompany.Parameters.AddWithValue("@CompanyId", _companyId);
					dsCompany.Clear();
					daCompany.Fill(dsCompany, "Periods");
					foreach(DataRow in4UserRow in dsCompany.Tables["Periods"].Rows)
					{
						// The break times are copied as trimmed text. A NULL column gives an empty
						// string.
						insRepSpell.Break1FromTime = in4UserRow["Break1FromTime"].ToString().Trim();
						insRepSpell.Break1ToTime = in4UserRow["Break1ToTime"].ToString().Trim();
						insRepSpell.Break2FromTime = in4UserRow["Break2FromTime"].ToString().Trim();
						insRepSpell.Break2ToTime = in4UserRow["Break2ToTime"].ToString().Trim();
						insRepSpell.Break3FromTime = in4UserRow["Break3FromTime"].ToString().Trim();
						insRepSpell.Break3ToTime = in4UserRow["Break3ToTime"].ToString().Trim();
						insRepSpell.Break4FromTime = in4UserRow["Break4FromTime"].ToString().Trim();
						insRepSpell.Break4ToTime = in4UserRow["Break4ToTime"].ToString().Trim();
					}
				}
				// The rule is stored with ResId and CustId 0, for this company and employee.
				insRepSpell.ResId = 0;
				insRepSpell.CustId = 0;
				insRepSpell.ComId = _companyId;
				// For a card that has never been saved, this is 0.
				insRepSpell.EmpId = _employeeId;
				// The end time is built as text on today's date, for example hour 6 and minute 5
				// give "yyyy-MM-dd 6:5:00" with today's date in front.
				string[] toTimeTemp = { DateTime.Now.ToString("yyyy-MM-dd"), " ",  toOur.Text.ToString().Trim(), ":", toMinut.Text.ToString().Trim(), ":00" };
				string toTime = "";
				toTime = String.Concat(toTimeTemp);
				string[] fromTimeTemp = { System.DateTime.Now.ToString("yyyy-MM-dd"), " ",  fromOur.Text.ToString().Trim(), ":", fromMinut.Text.ToString().Trim(), ":00"};
				string fromTime = "";
				fromTime = String.Concat(fromTimeTemp);
				// Convert.ToDateTime parses the built text with the current culture.
				insRepSpell.FromTime = System.Convert.ToDateTime(fromTime);
				insRepSpell.ToTime = System.Convert.ToDateTime(toTime);
				// Both times are built on today's date. When the start is later than the end, the
				// shift crosses midnight and the start moves back one day. For example,
				// 22:00–06:00 becomes yesterday 22:00 to today 06:00. Equal times were rejected
				// above.
				if (insRepSpell.FromTime > insRepSpell.ToTime)
				{
					insRepSpell.FromTime = insRepSpell.FromTime.AddDays(-1);
				}
				// Every rule added here is marked regular and has RepeatEvery 1. Only the week
				// interval comes from the user.
				insRepSpell.Regular = true;
				insRepSpell.RepeatEvery = 1;
				// This must be an integer. Other text throws and is caught below.
				insRepSpell.RepeatEveryNoWeek = System.Convert.ToInt32(tbRepeatEvery.Text);
				// WeekDay1 to WeekDay7 run Monday to Sunday, the same order as the grid columns.
				if (rbMonday.Checked == true)
				{
					insRepSpell.WeekDay1 = true;
				}
				if (rbTuesday.Checked == true)
				{
					insRepSpell.WeekDay2 = true;
				}
				if (rbWednesday.Checked == true)
				{
					insRepSpell.WeekDay3 = true;
				}
				if (rbThursday.Checked == true)
				{
					insRepSpell.WeekDay4 = true;
				}
				if (rbFriday.Checked == true)
				{
					insRepSpell.WeekDay5 = true;
				}
				if (rbSaturday.Checked == true)
				{
					insRepSpell.WeekDay6 = true;
				}
				if (rbSunday.Checked == true)
				{
					insRepSpell.WeekDay7 = true;
				}
				// tbStopAfterNo must hold an integer even when another stop rule is chosen.
				// Otherwise this conversion throws, the catch shows the error, and no rule is
				// saved.
				insRepSpell.StopAfter = System.Convert.ToInt32(tbStopAfterNo.Text);
				// The rule starts on the chosen date, whichever stop rule is selected.
				insRepSpell.StartFromDate = pickFromDate.Value;
				// StopRule: 1 = no end, 2 = stop after N weeks, 3 = stop on a date. The radio
				// buttons are checked in that order, and only one of them can be on.
				if (rbNoEnd.Checked == true)
				{
					insRepSpell.StopRule = 1;
				}
				// A default end date, replaced below for the stop-after and stop-date rules.
				insRepSpell.EndDate = pickDateTo.Value;
				if (rbStopAfter.Checked == true)
				{
					insRepSpell.StopRule = 2;
				}
				if(tbStopAfterNo.Text != "")
				{
					// EndDate for the stop-after rule is the start date plus N weeks counted as
					// days. For example, a start of the 3rd with N = 10 gives an end 70 days
					// later. This runs whenever the text is non-empty, so with rule 1 EndDate also
					// holds start + N weeks. Rule 3 overwrites it with pickDateTo just below.
					insRepSpell.EndDate = pickFromDate.Value.AddDays(Convert.ToInt32(tbStopAfterNo.Text) * 7);
				}
				if (rbStopDate.Checked == true)
				{
					insRepSpell.StopRule = 3;
					insRepSpell.EndDate = pickDateTo.Value;
				}
				// Rules added here carry an empty comment.
				insRepSpell.Comment = "";
				// The rule is written by clRepSpell, and the grid is reloaded only if this call
				// did not throw.
				insRepSpell.SaveSpell(true,0);		
				fillAllStandardRules();
			}
			catch (Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " btnSave_Click",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// This rebinds the grid and stores the table in dt. The delete click handler reads
		/// RepeatId from the table row bound to the clicked grid row.
		/// </summary>
		private bool fillAllStandardRules()
		{
			try
			{
				// A fresh clRepSpell is used only to fetch the rows.
				clRepSpell insRepSpell = new clRepSpell();
				// The current user and company decide which rules are shown. The result replaces
				// dt, so the old table is no longer bound.
				dt = insRepSpell.getStandardSpellsForEmp(_employeeId, _companyId, DateTime.Now, DateTime.Now);
				// Binding a DataTable makes each grid row's DataBoundItem a DataRowView, which the
				// click handler relies on.
				dgShowStandardSchemeRule.DataSource = dt;
				dgShowStandardSchemeRule.Update();
				return true;
			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " fillAllStandardRules",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// On failure the grid keeps its previous rows and the caller gets false.
				return false;
			}
		}

		/// <summary>
		/// This asks before deleting. The rule is removed only on Yes, then the grid is reloaded.
		/// </summary>
		private void dgShowStandardSchemeRule_CellMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{
			try
			{
				clRepSpell insRepSpell = new clRepSpell();
				// 0 is only a start value; it is always replaced before use.
				int currRepId = 0;
				// Only the delete column counts. RowIndex is -1 for a click on the header row.
				if (e.ColumnIndex == 1 && e.RowIndex >= 0)
				{
					//*************************************************************
					DialogResult dlgR = System.Windows.Forms.MessageBox.Show(lang.getLngString(1342, StartMDI.settings.Language),
						lang.getLngString(1116, StartMDI.settings.Language),
						MessageBoxButtons.YesNo);

					// The row is found through the binding, not the visible cell text, so sorting
					// the grid does not change which rule is picked.
					DataRow dr = ((DataRowView)dgShowStandardSchemeRule.Rows[e.RowIndex].DataBoundItem).Row;
					currRepId = Convert.ToInt32(dr["RepeatId"].ToString());
					if (dlgR == DialogResult.Yes)
					{
						// The rule is deleted by its RepeatId, and the grid is then reloaded to
						// drop it.
						insRepSpell.delRepSpell(currRepId);
						fillAllStandardRules();
					}
					//*************************************************************
				}
			}
			catch (Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				System.Windows.Forms.MessageBox.Show(ex.Message,
					lang.getLngString(1144, StartMDI.settings.Language) + " dgShowStandardSchemeRule_CellMouseClick",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The login details are sent for WebUserId, not EmployeeId. On failure, the message
		/// returned in userInfo is shown.
		/// </summary>
		private void btnSendPwd_Click(object sender, EventArgs e)
		{
			DialogResult dlr = MessageBox.Show("Är det säkert att du vill skicka inloggningsuppgiter nu?",
				lang.getLngString(1162, StartMDI.settings.Language),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);

			// Anything but Yes ends the handler without sending.
			if (dlr != DialogResult.Yes)
				return;

			result userInfo = new result();
			// sendLoginToUser reports success as its return value and fills userInfo through ref.
			bool reqCode = msg.sendLoginToUser(CompanyId, WebUserId, ref userInfo);
			if(!reqCode)
            {
				// The failure text comes from the filled userInfo.msg.
				MessageBox.Show(userInfo.msg);
				return;
            }
			// The confirmation is shown only when the call reported success.
			MessageBox.Show("Inloggningsuppgifter är skickade");
		}

		/// <summary>
		/// This is an item of the shift combo. PerId and PerName are bound by name. Id 0 is the
		/// blank first entry.
		/// </summary>
		public class Periods
		{
			/// <summary>
			/// Both values are fixed at construction. PerId 0 is the leading blank entry added by
			/// getEmployee.
			/// </summary>
			private int perId;
			private string perName;

			public Periods(int strPerId, string strPerName)
			{
				perId = strPerId;
				perName = strPerName;			
			}

			public int PerId
			{
				get { return perId; }
			}

			public string PerName
			{
				get { return perName;}
			}
		}
	}
}
