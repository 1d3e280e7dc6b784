/*
 * A Windows Forms control for editing one company record and its list of staff categories.
 * getCompany reads the row into the public properties, and bindToForm copies them into the text
 * boxes. saveCompany reads the boxes back and either inserts a new company, with a Cooperatives
 * row and a default Period, or updates the existing row, depending on the isNew flag that
 * newCompany sets. Edits set isDirty through makeDirty, and leaving the control offers a save.
 * Every query goes through one shared connection, command, adapter and DataSet, so each method
 * first sets the command text and clears the parameters it needs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using se.alvotix.FreeManPlan.Communicator;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Summary description for ucCompany.
	/// </summary>
	public class ucCompany : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set only by newCompany and read only by the insert path of saveCompany.
		/// </summary>
		private int OrgId;
		/// <summary>
		/// Selects insert or update in saveCompany, and is cleared after a successful save.
		/// </summary>
		private bool isNew;
		/// <summary>
		/// Set by getCompany when a row is found and by the insert path of saveCompany. The
		/// CompanyId property returns it, and the update and category queries put that value into
		/// their WHERE clauses.
		/// </summary>
		private int _companyId;
		/// <summary>
		/// These strings hold the last row read by getCompany. saveCompany writes from the text
		/// boxes, not from these fields, so edits reach the database without passing through them.
		/// </summary>
		private string _companyName;
		private string _orgNo;
		private string _postalCode;
		private string _postalStreet;
		private string _street;
		private string _bg;
		private string _pg;
		private string _fax;
		private string _mobilNo;
		private string _telNo;
		/// <summary>
		/// Set by any edited text box or a colour change, and checked when focus leaves the
		/// control.
		/// </summary>
		private bool isDirty;		
		/// <summary>
		/// Filled from the stored ChemeColor in getCompany and copied to panelShowColor. The colour
		/// dialog changes only the panel, and saveCompany reads the panel's BackColor.
		/// </summary>
		private Color _color;
		/// <summary>
		/// Loaded from the row's service-account columns. WorkingHoursInAYear keeps the text
		/// exactly as stored, without Trim.
		/// </summary>
		private string _manPlanCustomerNo;
		private string _manPlanLogin;
		private string _manPlanPwd;
		private string _workingHoursInAYear;
		

		/// <summary>
		/// One connection, command, adapter and DataSet are shared by every operation in this
		/// control. Each path that opens the connection must close it, including the catch blocks.
		/// </summary>
		private System.Data.SqlClient.SqlConnection SqlCon = new System.Data.SqlClient.SqlConnection();
		private System.Data.SqlClient.SqlCommand SqlCmd = new System.Data.SqlClient.SqlCommand();
		/// <summary>
		/// The adapter's select command is SqlCmd itself, so each Fill runs whatever CommandText
		/// was set last.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter();
		/// <summary>
		/// Holds the unnamed company table and the "typOfReq" table. Each reload calls Clear first
		/// so that rows from an earlier fill do not add up.
		/// </summary>
		private DataSet ds = new DataSet();

		/// <summary>
		/// Returns interface strings by number for the language in StartMDI.settings. Every label,
		/// prompt and error title in this control comes from it.
		/// </summary>
		private clCulture lang = new clCulture();
		private clFormatter validInput = new clFormatter();
		/// <summary>
		/// Used only by the account test button.
		/// </summary>
		private Authenticate Auth = new Authenticate();

		/// <summary>
		/// The public properties are plain pass-throughs. getCompany fills them and bindToForm
		/// copies them to the boxes.
		/// </summary>
		public string WorkingHoursInAYear
		{
			get{return _workingHoursInAYear;}
			set{_workingHoursInAYear = value;}
		}
		public string ManPlanCustomerNo
		{
			get{return _manPlanCustomerNo;}
			set{_manPlanCustomerNo = value;}
		}
		public string ManPlanLogin
		{
			get{return _manPlanLogin;}
			set{_manPlanLogin = value;}
		}
		public string ManPlanPwd
		{
			get{return _manPlanPwd;}
			set{_manPlanPwd = value;}
		}
		public Color color
		{
			get{return _color;}
			set{_color = value;}
		}
		/// <summary>
		/// Has no setter. Only getCompany and a successful insert change the value.
		/// </summary>
		public int CompanyId
		{
			get{return _companyId;}
		}
		public string CompanyName
		{
			get{return _companyName;}
			set{_companyName = value;}
		}
		public string OrgNo
		{
			get{return _orgNo;}
			set{_orgNo = value;}
		}
		public string PostalCode
		{
			get{return _postalCode;}
			set{_postalCode = value;}
		}
		public string PostalStreet
		{
			get{return _postalStreet;}
			set{_postalStreet = value;}
		}
		public string Street
		{
			get{return _street;}
			set{_street = value;}
		}
		public string Bg
		{
			get{return _bg;}
			set{_bg = value;}
		}
		public string Pg
		{
			get{return _pg;}
			set{_pg = value;}
		}
		public string Fax
		{
			get{return _fax;}
			set{_fax = value;}
		}
		public string MobilNo
		{
			get{return _mobilNo;}
			set{_mobilNo = value;}
		}
		public string TelNo
		{
			get{return _telNo;}
			set{_telNo = value;}
		}
		
		/// <summary>
		/// The components container owns imageList1 and inputError, because both were created with
		/// it in InitializeComponent.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Designer layout. Every data text box sends TextChanged to makeDirty except tbTypeOfReq,
		/// which only the category buttons read. Save starts disabled, and SetTextOnForm later
		/// replaces the Swedish default texts.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCompany));
			this.lblCompany = new System.Windows.Forms.Label();
			this.tbCompany = new System.Windows.Forms.TextBox();
			this.lblOrgNo = new System.Windows.Forms.Label();
			this.tbOrgNo = new System.Windows.Forms.TextBox();
			this.tbPostalCode = new System.Windows.Forms.TextBox();
			this.lblPostalCode = new System.Windows.Forms.Label();
			this.tbStreet = new System.Windows.Forms.TextBox();
			this.lblStreet = new System.Windows.Forms.Label();
			this.tbPostalAdress = new System.Windows.Forms.TextBox();
			this.lblPostalAddress = new System.Windows.Forms.Label();
			this.tbBg = new System.Windows.Forms.TextBox();
			this.lblBg = new System.Windows.Forms.Label();
			this.tbPg = new System.Windows.Forms.TextBox();
			this.lblPg = new System.Windows.Forms.Label();
			this.tbFax = new System.Windows.Forms.TextBox();
			this.lblFax = new System.Windows.Forms.Label();
			this.tbMobilNo = new System.Windows.Forms.TextBox();
			this.lblMobilNo = new System.Windows.Forms.Label();
			this.tbTelNo = new System.Windows.Forms.TextBox();
			this.lblTelNo = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lblShowColor = new System.Windows.Forms.Label();
			this.panelShowColor = new System.Windows.Forms.Panel();
			this.btnPicChemeColor = new System.Windows.Forms.Button();
			this.picChemeColor = new System.Windows.Forms.ColorDialog();
			this.grpLogin = new System.Windows.Forms.GroupBox();
			this.tbCustomerNo = new System.Windows.Forms.TextBox();
			this.lblCustomerNo = new System.Windows.Forms.Label();
			this.btnTestManPlanAccount = new System.Windows.Forms.Button();
			this.tbManPlanPwd = new System.Windows.Forms.TextBox();
			this.tbManPlanLogin = new System.Windows.Forms.TextBox();
			this.lblManPlanPwd = new System.Windows.Forms.Label();
			this.lblManPlanLogin = new System.Windows.Forms.Label();
			this.tbWorkingHoursInAYear = new System.Windows.Forms.TextBox();
			this.lblWorkingHoursInAYear = new System.Windows.Forms.Label();
			this.lblHours = new System.Windows.Forms.Label();
			this.tbTypeOfReq = new System.Windows.Forms.TextBox();
			this.lblTypeOfReq = new System.Windows.Forms.Label();
			this.lbTypeOfReq = new System.Windows.Forms.ListBox();
			this.btnAddReq = new System.Windows.Forms.Button();
			this.btnDelTypeOfReq = new System.Windows.Forms.Button();
			this.inputError = new System.Windows.Forms.ErrorProvider(this.components);
			this.grpLogin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputError)).BeginInit();
			this.SuspendLayout();
			// 
			// lblCompany
			// 
			this.lblCompany.AutoSize = true;
			this.lblCompany.Location = new System.Drawing.Point(20, 20);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(74, 13);
			this.lblCompany.TabIndex = 0;
			this.lblCompany.Text = "Företagsnamn";
			// 
			// tbCompany
			// 
			this.tbCompany.Location = new System.Drawing.Point(23, 36);
			this.tbCompany.MaxLength = 255;
			this.tbCompany.Name = "tbCompany";
			this.tbCompany.Size = new System.Drawing.Size(261, 20);
			this.tbCompany.TabIndex = 0;
			this.tbCompany.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblOrgNo
			// 
			this.lblOrgNo.AutoSize = true;
			this.lblOrgNo.Location = new System.Drawing.Point(23, 63);
			this.lblOrgNo.Name = "lblOrgNo";
			this.lblOrgNo.Size = new System.Drawing.Size(108, 13);
			this.lblOrgNo.TabIndex = 2;
			this.lblOrgNo.Text = "Organisationsnummer";
			// 
			// tbOrgNo
			// 
			this.tbOrgNo.Location = new System.Drawing.Point(23, 80);
			this.tbOrgNo.MaxLength = 11;
			this.tbOrgNo.Name = "tbOrgNo";
			this.tbOrgNo.Size = new System.Drawing.Size(211, 20);
			this.tbOrgNo.TabIndex = 1;
			this.tbOrgNo.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// tbPostalCode
			// 
			this.tbPostalCode.AcceptsReturn = true;
			this.tbPostalCode.Location = new System.Drawing.Point(23, 168);
			this.tbPostalCode.MaxLength = 255;
			this.tbPostalCode.Name = "tbPostalCode";
			this.tbPostalCode.Size = new System.Drawing.Size(88, 20);
			this.tbPostalCode.TabIndex = 3;
			this.tbPostalCode.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblPostalCode
			// 
			this.lblPostalCode.AutoSize = true;
			this.lblPostalCode.Location = new System.Drawing.Point(23, 151);
			this.lblPostalCode.Name = "lblPostalCode";
			this.lblPostalCode.Size = new System.Drawing.Size(65, 13);
			this.lblPostalCode.TabIndex = 6;
			this.lblPostalCode.Text = "Postnummer";
			// 
			// tbStreet
			// 
			this.tbStreet.AcceptsReturn = true;
			this.tbStreet.Location = new System.Drawing.Point(23, 124);
			this.tbStreet.MaxLength = 255;
			this.tbStreet.Name = "tbStreet";
			this.tbStreet.Size = new System.Drawing.Size(261, 20);
			this.tbStreet.TabIndex = 2;
			this.tbStreet.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblStreet
			// 
			this.lblStreet.AutoSize = true;
			this.lblStreet.Location = new System.Drawing.Point(20, 108);
			this.lblStreet.Name = "lblStreet";
			this.lblStreet.Size = new System.Drawing.Size(39, 13);
			this.lblStreet.TabIndex = 4;
			this.lblStreet.Text = "Adress";
			// 
			// tbPostalAdress
			// 
			this.tbPostalAdress.Location = new System.Drawing.Point(117, 168);
			this.tbPostalAdress.MaxLength = 255;
			this.tbPostalAdress.Name = "tbPostalAdress";
			this.tbPostalAdress.Size = new System.Drawing.Size(167, 20);
			this.tbPostalAdress.TabIndex = 4;
			this.tbPostalAdress.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblPostalAddress
			// 
			this.lblPostalAddress.AutoSize = true;
			this.lblPostalAddress.Location = new System.Drawing.Point(117, 151);
			this.lblPostalAddress.Name = "lblPostalAddress";
			this.lblPostalAddress.Size = new System.Drawing.Size(59, 13);
			this.lblPostalAddress.TabIndex = 8;
			this.lblPostalAddress.Text = "Postadress";
			// 
			// tbBg
			// 
			this.tbBg.AcceptsReturn = true;
			this.tbBg.Location = new System.Drawing.Point(163, 217);
			this.tbBg.MaxLength = 10;
			this.tbBg.Name = "tbBg";
			this.tbBg.Size = new System.Drawing.Size(124, 20);
			this.tbBg.TabIndex = 6;
			this.tbBg.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblBg
			// 
			this.lblBg.AutoSize = true;
			this.lblBg.Location = new System.Drawing.Point(160, 201);
			this.lblBg.Name = "lblBg";
			this.lblBg.Size = new System.Drawing.Size(49, 13);
			this.lblBg.TabIndex = 18;
			this.lblBg.Text = "Bankgiro";
			// 
			// tbPg
			// 
			this.tbPg.AcceptsReturn = true;
			this.tbPg.Location = new System.Drawing.Point(23, 217);
			this.tbPg.MaxLength = 10;
			this.tbPg.Name = "tbPg";
			this.tbPg.Size = new System.Drawing.Size(121, 20);
			this.tbPg.TabIndex = 5;
			this.tbPg.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblPg
			// 
			this.lblPg.AutoSize = true;
			this.lblPg.Location = new System.Drawing.Point(20, 201);
			this.lblPg.Name = "lblPg";
			this.lblPg.Size = new System.Drawing.Size(45, 13);
			this.lblPg.TabIndex = 16;
			this.lblPg.Text = "Postgiro";
			// 
			// tbFax
			// 
			this.tbFax.Location = new System.Drawing.Point(303, 124);
			this.tbFax.MaxLength = 12;
			this.tbFax.Name = "tbFax";
			this.tbFax.Size = new System.Drawing.Size(151, 20);
			this.tbFax.TabIndex = 9;
			this.tbFax.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblFax
			// 
			this.lblFax.AutoSize = true;
			this.lblFax.Location = new System.Drawing.Point(300, 108);
			this.lblFax.Name = "lblFax";
			this.lblFax.Size = new System.Drawing.Size(24, 13);
			this.lblFax.TabIndex = 14;
			this.lblFax.Text = "Fax";
			// 
			// tbMobilNo
			// 
			this.tbMobilNo.AcceptsReturn = true;
			this.tbMobilNo.Location = new System.Drawing.Point(303, 80);
			this.tbMobilNo.MaxLength = 12;
			this.tbMobilNo.Name = "tbMobilNo";
			this.tbMobilNo.Size = new System.Drawing.Size(151, 20);
			this.tbMobilNo.TabIndex = 8;
			this.tbMobilNo.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblMobilNo
			// 
			this.lblMobilNo.AutoSize = true;
			this.lblMobilNo.Location = new System.Drawing.Point(303, 63);
			this.lblMobilNo.Name = "lblMobilNo";
			this.lblMobilNo.Size = new System.Drawing.Size(64, 13);
			this.lblMobilNo.TabIndex = 12;
			this.lblMobilNo.Text = "Mobiltelefon";
			// 
			// tbTelNo
			// 
			this.tbTelNo.Location = new System.Drawing.Point(303, 36);
			this.tbTelNo.MaxLength = 12;
			this.tbTelNo.Name = "tbTelNo";
			this.tbTelNo.Size = new System.Drawing.Size(151, 20);
			this.tbTelNo.TabIndex = 7;
			this.tbTelNo.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblTelNo
			// 
			this.lblTelNo.AutoSize = true;
			this.lblTelNo.Location = new System.Drawing.Point(300, 20);
			this.lblTelNo.Name = "lblTelNo";
			this.lblTelNo.Size = new System.Drawing.Size(43, 13);
			this.lblTelNo.TabIndex = 10;
			this.lblTelNo.Text = "Telefon";
			// 
			// btnSave
			// 
			this.btnSave.Enabled = false;
			this.btnSave.ImageIndex = 0;
			this.btnSave.ImageList = this.imageList1;
			this.btnSave.Location = new System.Drawing.Point(479, 418);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(84, 27);
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "Spara";
			this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "save.jpg");
			this.imageList1.Images.SetKeyName(1, "App.ico");
			// 
			// lblShowColor
			// 
			this.lblShowColor.AutoSize = true;
			this.lblShowColor.Location = new System.Drawing.Point(476, 19);
			this.lblShowColor.Name = "lblShowColor";
			this.lblShowColor.Size = new System.Drawing.Size(58, 13);
			this.lblShowColor.TabIndex = 46;
			this.lblShowColor.Text = "Chemafärg";
			// 
			// panelShowColor
			// 
			this.panelShowColor.BackColor = System.Drawing.Color.White;
			this.panelShowColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelShowColor.Location = new System.Drawing.Point(479, 36);
			this.panelShowColor.Name = "panelShowColor";
			this.panelShowColor.Size = new System.Drawing.Size(75, 34);
			this.panelShowColor.TabIndex = 45;
			// 
			// btnPicChemeColor
			// 
			this.btnPicChemeColor.ImageIndex = 1;
			this.btnPicChemeColor.ImageList = this.imageList1;
			this.btnPicChemeColor.Location = new System.Drawing.Point(479, 77);
			this.btnPicChemeColor.Name = "btnPicChemeColor";
			this.btnPicChemeColor.Size = new System.Drawing.Size(80, 27);
			this.btnPicChemeColor.TabIndex = 44;
			this.btnPicChemeColor.Text = "byt färg ...";
			this.btnPicChemeColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnPicChemeColor.UseVisualStyleBackColor = true;
			this.btnPicChemeColor.Click += new System.EventHandler(this.btnPicChemeColor_Click);
			// 
			// grpLogin
			// 
			this.grpLogin.Controls.Add(this.tbCustomerNo);
			this.grpLogin.Controls.Add(this.lblCustomerNo);
			this.grpLogin.Controls.Add(this.btnTestManPlanAccount);
			this.grpLogin.Controls.Add(this.tbManPlanPwd);
			this.grpLogin.Controls.Add(this.tbManPlanLogin);
			this.grpLogin.Controls.Add(this.lblManPlanPwd);
			this.grpLogin.Controls.Add(this.lblManPlanLogin);
			this.grpLogin.Location = new System.Drawing.Point(23, 254);
			this.grpLogin.Name = "grpLogin";
			this.grpLogin.Size = new System.Drawing.Size(320, 176);
			this.grpLogin.TabIndex = 47;
			this.grpLogin.TabStop = false;
			this.grpLogin.Text = "Kontouppgifter för planservice.example";
			// 
			// tbCustomerNo
			// 
			this.tbCustomerNo.Location = new System.Drawing.Point(20, 36);
			this.tbCustomerNo.Name = "tbCustomerNo";
			this.tbCustomerNo.Size = new System.Drawing.Size(101, 20);
			this.tbCustomerNo.TabIndex = 8;
			this.tbCustomerNo.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblCustomerNo
			// 
			this.lblCustomerNo.AutoSize = true;
			this.lblCustomerNo.Location = new System.Drawing.Point(17, 20);
			this.lblCustomerNo.Name = "lblCustomerNo";
			this.lblCustomerNo.Size = new System.Drawing.Size(69, 13);
			this.lblCustomerNo.TabIndex = 7;
			this.lblCustomerNo.Text = "Kundnummer";
			// 
			// btnTestManPlanAccount
			// 
			this.btnTestManPlanAccount.Location = new System.Drawing.Point(149, 141);
			this.btnTestManPlanAccount.Name = "btnTestManPlanAccount";
			this.btnTestManPlanAccount.Size = new System.Drawing.Size(158, 27);
			this.btnTestManPlanAccount.TabIndex = 0;
			this.btnTestManPlanAccount.Text = "Testa kontouppgifterna";
			this.btnTestManPlanAccount.UseVisualStyleBackColor = true;
			this.btnTestManPlanAccount.Click += new System.EventHandler(this.btnTestManPlanAccount_Click);
			// 
			// tbManPlanPwd
			// 
			this.tbManPlanPwd.Location = new System.Drawing.Point(20, 115);
			this.tbManPlanPwd.Name = "tbManPlanPwd";
			this.tbManPlanPwd.Size = new System.Drawing.Size(287, 20);
			this.tbManPlanPwd.TabIndex = 6;
			this.tbManPlanPwd.UseSystemPasswordChar = true;
			this.tbManPlanPwd.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// tbManPlanLogin
			// 
			this.tbManPlanLogin.Location = new System.Drawing.Point(20, 76);
			this.tbManPlanLogin.Name = "tbManPlanLogin";
			this.tbManPlanLogin.Size = new System.Drawing.Size(287, 20);
			this.tbManPlanLogin.TabIndex = 4;
			this.tbManPlanLogin.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblManPlanPwd
			// 
			this.lblManPlanPwd.AutoSize = true;
			this.lblManPlanPwd.Location = new System.Drawing.Point(17, 99);
			this.lblManPlanPwd.Name = "lblManPlanPwd";
			this.lblManPlanPwd.Size = new System.Drawing.Size(51, 13);
			this.lblManPlanPwd.TabIndex = 5;
			this.lblManPlanPwd.Text = "Lösenord";
			// 
			// lblManPlanLogin
			// 
			this.lblManPlanLogin.AutoSize = true;
			this.lblManPlanLogin.Location = new System.Drawing.Point(17, 59);
			this.lblManPlanLogin.Name = "lblManPlanLogin";
			this.lblManPlanLogin.Size = new System.Drawing.Size(79, 13);
			this.lblManPlanLogin.TabIndex = 3;
			this.lblManPlanLogin.Text = "Användarnamn";
			// 
			// tbWorkingHoursInAYear
			// 
			this.tbWorkingHoursInAYear.Location = new System.Drawing.Point(303, 168);
			this.tbWorkingHoursInAYear.Name = "tbWorkingHoursInAYear";
			this.tbWorkingHoursInAYear.Size = new System.Drawing.Size(64, 20);
			this.tbWorkingHoursInAYear.TabIndex = 48;
			this.tbWorkingHoursInAYear.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblWorkingHoursInAYear
			// 
			this.lblWorkingHoursInAYear.AutoSize = true;
			this.lblWorkingHoursInAYear.Location = new System.Drawing.Point(303, 151);
			this.lblWorkingHoursInAYear.Name = "lblWorkingHoursInAYear";
			this.lblWorkingHoursInAYear.Size = new System.Drawing.Size(97, 13);
			this.lblWorkingHoursInAYear.TabIndex = 49;
			this.lblWorkingHoursInAYear.Text = "Normal årsarbetstid";
			// 
			// lblHours
			// 
			this.lblHours.AutoSize = true;
			this.lblHours.Location = new System.Drawing.Point(366, 175);
			this.lblHours.Name = "lblHours";
			this.lblHours.Size = new System.Drawing.Size(24, 13);
			this.lblHours.TabIndex = 50;
			this.lblHours.Text = "Tim";
			// 
			// tbTypeOfReq
			// 
			this.tbTypeOfReq.Location = new System.Drawing.Point(349, 263);
			this.tbTypeOfReq.Name = "tbTypeOfReq";
			this.tbTypeOfReq.Size = new System.Drawing.Size(143, 20);
			this.tbTypeOfReq.TabIndex = 51;
			// 
			// lblTypeOfReq
			// 
			this.lblTypeOfReq.AutoSize = true;
			this.lblTypeOfReq.Location = new System.Drawing.Point(349, 244);
			this.lblTypeOfReq.Name = "lblTypeOfReq";
			this.lblTypeOfReq.Size = new System.Drawing.Size(95, 13);
			this.lblTypeOfReq.TabIndex = 52;
			this.lblTypeOfReq.Text = "Personalkategorier";
			// 
			// lbTypeOfReq
			// 
			this.lbTypeOfReq.FormattingEnabled = true;
			this.lbTypeOfReq.Location = new System.Drawing.Point(349, 290);
			this.lbTypeOfReq.Name = "lbTypeOfReq";
			this.lbTypeOfReq.Size = new System.Drawing.Size(143, 95);
			this.lbTypeOfReq.TabIndex = 53;
			// 
			// btnAddReq
			// 
			this.btnAddReq.Location = new System.Drawing.Point(498, 263);
			this.btnAddReq.Name = "btnAddReq";
			this.btnAddReq.Size = new System.Drawing.Size(75, 23);
			this.btnAddReq.TabIndex = 54;
			this.btnAddReq.Text = "Lägg till";
			this.btnAddReq.UseVisualStyleBackColor = true;
			this.btnAddReq.Click += new System.EventHandler(this.btnAddReq_Click);
			// 
			// btnDelTypeOfReq
			// 
			this.btnDelTypeOfReq.Location = new System.Drawing.Point(498, 292);
			this.btnDelTypeOfReq.Name = "btnDelTypeOfReq";
			this.btnDelTypeOfReq.Size = new System.Drawing.Size(75, 23);
			this.btnDelTypeOfReq.TabIndex = 54;
			this.btnDelTypeOfReq.Text = "Ta bort";
			this.btnDelTypeOfReq.UseVisualStyleBackColor = true;
			this.btnDelTypeOfReq.Click += new System.EventHandler(this.btnDelTypeOfReq_Click);
			// 
			// inputError
			// 
			this.inputError.ContainerControl = this;
			// 
			// ucCompany
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.btnDelTypeOfReq);
			this.Controls.Add(this.btnAddReq);
			this.Controls.Add(this.lbTypeOfReq);
			this.Controls.Add(this.lblTypeOfReq);
			this.Controls.Add(this.tbTypeOfReq);
			this.Controls.Add(this.tbWorkingHoursInAYear);
			this.Controls.Add(this.lblHours);
			this.Controls.Add(this.lblWorkingHoursInAYear);
			this.Controls.Add(this.grpLogin);
			this.Controls.Add(this.lblShowColor);
			this.Controls.Add(this.panelShowColor);
			this.Controls.Add(this.btnPicChemeColor);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.tbBg);
			this.Controls.Add(this.lblBg);
			this.Controls.Add(this.tbPg);
			this.Controls.Add(this.lblPg);
			this.Controls.Add(this.tbFax);
			this.Controls.Add(this.lblFax);
			this.Controls.Add(this.tbMobilNo);
			this.Controls.Add(this.lblMobilNo);
			this.Controls.Add(this.tbTelNo);
			this.Controls.Add(this.lblTelNo);
			this.Controls.Add(this.tbPostalAdress);
			this.Controls.Add(this.lblPostalAddress);
			this.Controls.Add(this.tbPostalCode);
			this.Controls.Add(this.lblPostalCode);
			this.Controls.Add(this.tbStreet);
			this.Controls.Add(this.lblStreet);
			this.Controls.Add(this.tbOrgNo);
			this.Controls.Add(this.lblOrgNo);
			this.Controls.Add(this.tbCompany);
			this.Controls.Add(this.lblCompany);
			this.Name = "ucCompany";
			this.Size = new System.Drawing.Size(584, 458);
			this.Load += new System.EventHandler(this.ucCompany_Load);
			this.Leave += new System.EventHandler(this.ucCompany_Leave);
			this.grpLogin.ResumeLayout(false);
			this.grpLogin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputError)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// A notification with no arguments, raised at the end of each successful saveCompany.
		/// </summary>
		public delegate void newCompanyAddedHandler();
		public event newCompanyAddedHandler SubmitClicked;
		/// <summary>
		/// This calls the event directly, so at least one SubmitClicked handler must be attached
		/// before a save.
		/// </summary>
		protected virtual void onSubmitClicked()
		{
			SubmitClicked();
		}

		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label lblOrgNo;
		private System.Windows.Forms.Label lblPostalCode;
		private System.Windows.Forms.Label lblStreet;
		private System.Windows.Forms.Label lblPostalAddress;
		private System.Windows.Forms.Label lblBg;
		private System.Windows.Forms.Label lblPg;
		private System.Windows.Forms.Label lblFax;
		private System.Windows.Forms.Label lblMobilNo;
		private System.Windows.Forms.Label lblTelNo;
		private System.Windows.Forms.TextBox tbCompany;
		private System.Windows.Forms.TextBox tbPostalCode;
		private System.Windows.Forms.TextBox tbStreet;
		private System.Windows.Forms.TextBox tbBg;
		private System.Windows.Forms.TextBox tbPg;
		private System.Windows.Forms.TextBox tbFax;
		private System.Windows.Forms.TextBox tbMobilNo;
		private System.Windows.Forms.TextBox tbTelNo;
		private System.Windows.Forms.TextBox tbPostalAdress;
		private System.Windows.Forms.TextBox tbOrgNo;
		private System.Windows.Forms.Button btnSave;
		
		private System.Windows.Forms.Label lblShowColor;
		private System.Windows.Forms.Panel panelShowColor;
		private System.Windows.Forms.Button btnPicChemeColor;
		private System.Windows.Forms.ColorDialog picChemeColor;
		private System.Windows.Forms.GroupBox grpLogin;
		private System.Windows.Forms.TextBox tbCustomerNo;
		private System.Windows.Forms.Label lblCustomerNo;
		private System.Windows.Forms.Button btnTestManPlanAccount;
		private System.Windows.Forms.TextBox tbManPlanPwd;
		private System.Windows.Forms.TextBox tbManPlanLogin;
		private System.Windows.Forms.Label lblManPlanPwd;
		private System.Windows.Forms.Label lblManPlanLogin;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TextBox tbWorkingHoursInAYear;
		private System.Windows.Forms.Label lblWorkingHoursInAYear;
		private System.Windows.Forms.Label lblHours;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox tbTypeOfReq;
		private System.Windows.Forms.Label lblTypeOfReq;
		private System.Windows.Forms.ListBox lbTypeOfReq;
		private System.Windows.Forms.Button btnAddReq;
		private System.Windows.Forms.Button btnDelTypeOfReq;
		private System.Windows.Forms.ErrorProvider inputError;

		/// <summary>
		/// Item shown in the staff-category list. Its property names are used as ValueMember and
		/// DisplayMember.
		/// </summary>
		public class ReqResource 
		{
			private int reqId;
			private string reqDesc;
			public ReqResource(int ReqId, string strReqDesc) 
			{
				reqId = ReqId;
				reqDesc = strReqDesc;
			}
			/// <summary>
			/// Used as the list's ValueMember, so SelectedValue returns this id, and the delete
			/// handler puts that id into its queries.
			/// </summary>
			public int ReqId{get {return reqId;}}
			public string ReqDescription{get{return reqDesc;}}
		}

		public ucCompany()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The connection string is picked by its position in the configuration, not by name,
			// so reordering the entries changes the database.
			SqlCon.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString(); 
			// Wiring the connection into the command and the command into the adapter once lets
			// every later method set only CommandText.
			SqlCmd.Connection = SqlCon;
			da.SelectCommand = SqlCmd;
		}

		/// <summary>
		/// Runs when the control first loads. It puts localized texts over the designer defaults
		/// and repeats the connection setup from the constructor with the same values.
		/// </summary>
		private void ucCompany_Load(object sender, System.EventArgs e) 
		{
			// Double buffering with all painting in WM_PAINT cuts flicker when the control
			// redraws.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// This must run after InitializeComponent has created the labels it writes to.
			SetTextOnForm();
			SqlCon.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString(); 
			SqlCmd.Connection = SqlCon;
			da.SelectCommand = SqlCmd;
		}
		
		/// <summary>
		/// clearForm raises TextChanged on every box, and isNew makes the next save insert a new
		/// company under OrganisationId instead of updating.
		/// </summary>
		public bool newCompany(int OrganisationId)
		{
			OrgId = OrganisationId;
			// clearForm empties the boxes, which raises TextChanged wherever the text changes, so
			// isDirty can become true here and is not reset.
			clearForm();
			isNew = true;
			// Save is enabled at once, so an empty form can be saved as a new company.
			btnSave.Enabled = true;
			return true;
		}

		/// <summary>
		/// Only the form is emptied. _companyId and the public properties keep the values of the
		/// last loaded company.
		/// </summary>
		private void clearForm() 
		{
			tbCompany.Text      = "";
			tbPostalCode.Text   = "";
			tbPostalAdress.Text = "";
			tbStreet.Text       = "";
			tbPg.Text           = "";
			tbBg.Text           = "";
			tbTelNo.Text        = "";
			tbMobilNo.Text      = "";
			tbFax.Text          = "";
			tbOrgNo.Text        = "";
			tbManPlanLogin.Text = "";
			tbManPlanPwd.Text   = "";
			tbCustomerNo.Text   = "";
			tbWorkingHoursInAYear.Text = "";
			tbTypeOfReq.Text = "";
			tbTypeOfReq.Text = "";
			// Dropping the binding also empties the list's items, so no categories from the
			// previous company stay visible.
			lbTypeOfReq.DataSource = null;
		}

#region ACTIONS

		/// <summary>
		/// Returns true only when the user answers Yes and all fourteen deletes run, and false on
		/// No or on any exception. The parameter hides the CompanyId property, and neither the form
		/// nor _companyId is changed.
		/// </summary>
		public bool delCompany(int CompanyId) 
		{ 
			try 
			{
				DialogResult result;
				// Nothing is deleted unless the user answers Yes.
				result = MessageBox.Show(lang.getLngString(1143,StartMDI.settings.Language), lang.getLngString(1116,StartMDI.settings.Language),MessageBoxButtons.YesNo);
				if(result == DialogResult.Yes)
				{
					// Each delete runs on its own without a transaction. If one throws, the rows
					// already deleted stay deleted and the catch only closes the connection.
					SqlCon.Open();
					SqlCmd.CommandText = "Delete from Resourses where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "Delete from Period where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					// Spells, RepeatableSpell and Templates name the company column ComId, while
					// the other tables use CompanyId.
					SqlCmd.CommandText = "Delete from Spells where ComId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "Delete from RepeatableSpell where ComId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "Delete from ManPlanUser where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from Cooperatives where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from TypeOfReq where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();
					
					SqlCmd.CommandText = "delete from Company where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from Customers where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from Event where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from EventLog where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from MessageQue where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from Requirement where CompanyId = '" + CompanyId + "'";
					SqlCmd.ExecuteNonQuery();

					SqlCmd.CommandText = "delete from Templates where ComId = '" + CompanyId + "'"; 
					SqlCmd.ExecuteNonQuery();
                    
					// Stäng och Returnera
					SqlCon.Close();

					return true;
				}	
				else
				{
					return false;
				}
			} 
			catch(Exception ee) 
			{ 
				// Close is called here because a delete may throw while the connection opened
				// above is still open.
				SqlCon.Close();
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " delCompany", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
		}

		/// <summary>
		/// Loads the given company into the properties, the text boxes, the colour panel and the
		/// category list, and marks the control as not new. Every failure ends in the catch block,
		/// which logs the error and shows a message.
		/// </summary>
		public void getCompany(int CompanyId) 
		{ 
			try 
			{
				// The parameter hides the CompanyId property, so this query uses the requested id
				// and not the one loaded before.
				SqlCmd.CommandText = "select * from Company where CompanyId = '" + CompanyId + "'";
				// DataSet.Clear empties the rows but keeps the tables, and the unnamed Fill reads
				// into Tables[0].
				ds.Clear();
				int result;
				result = da.Fill(ds);
				// If no row is found, nothing changes: the form keeps its previous values and
				// CompanyId keeps its previous id.
				if(result>0)
				{
					string tempColor = "";
					// If the query returns more than one row, each row overwrites the properties
					// in turn and the last one wins.
					foreach(DataRow dr in ds.Tables[0].Rows) 
					{
						CompanyName     = dr["Company"].ToString().Trim();
						PostalCode      = dr["PostalCode"].ToString().Trim();
						PostalStreet    = dr["PostalAddress"].ToString().Trim();
						Street          = dr["Street"].ToString().Trim();
						Pg              = dr["Pg"].ToString().Trim();
						Bg              = dr["BG"].ToString().Trim();
						// CompanyId is set only when the row exists, and updates and category
						// changes rely on it.
						_companyId      = Convert.ToInt32(CompanyId);
						// TelNo and WorkingHoursInAYear are the only text columns read without
						// Trim, so any padding stored in them reaches the boxes.
						TelNo           = dr["TelNo"].ToString();
						MobilNo         = dr["MobilNo"].ToString().Trim();
						tempColor       = dr["ChemeColor"].ToString().Trim();
						Fax             = dr["Fax"].ToString().Trim(); 
						OrgNo           = dr["OrgNo"].ToString().Trim();
						ManPlanCustomerNo = dr["ManPlanCustomerNo"].ToString().Trim();
						ManPlanLogin      = dr["ManPlanLogin"].ToString().Trim();
						ManPlanPwd        = dr["ManPlanPwd"].ToString().Trim();
						WorkingHoursInAYear = dr["WorkingHoursInAYear"].ToString();
						string[] tempStrings = tempColor.Split(',');
						// The colour is stored as "A,R,G,B", the same order saveCompany writes it,
						// so "255,0,128,255" gives alpha 255, red 0, green 128, blue 255. A value
						// with fewer than four parts or a non-number throws here and ends in the
						// catch below.
						color = Color.FromArgb(Convert.ToInt32(tempStrings[0]),Convert.ToInt32(tempStrings[1]),Convert.ToInt32(tempStrings[2]),Convert.ToInt32(tempStrings[3]));
					}
					// From here saveCompany takes the update path for this id.
					isNew = false;
					// The panel shows the loaded colour, and saveCompany writes it back unchanged
					// unless the user picks a new one.
					panelShowColor.BackColor = color;
					bindToForm();
					// A ListBox's Items cannot be changed while DataSource is set, so the binding
					// is dropped first. With no categories the list stays empty.
					lbTypeOfReq.DataSource = null;
					SqlCmd.CommandText = "SELECT TypeOfReqId, Description FROM TypeOfReq where CompanyId = '" + CompanyId + "' order by Description";
					// Clear keeps the company table's schema. The named Fill then creates or
					// refills "typOfReq", which is read by name below.
					ds.Clear();
					result = da.Fill(ds,"typOfReq");
					if(result>0)
					{
						// Items is cleared as well as the binding, so a list that was filled
						// without binding is emptied too.
						lbTypeOfReq.Items.Clear();
						lbTypeOfReq.BeginUpdate();
						ArrayList myArr = new ArrayList();
						foreach(DataRow dr in ds.Tables["typOfReq"].Rows) {	myArr.Add(new ReqResource(System.Convert.ToInt32(dr["TypeOfReqId"]), dr["Description"].ToString()));}
						lbTypeOfReq.DataSource = myArr;
						// These strings must match the ReqResource property names.
						lbTypeOfReq.ValueMember="ReqId";
						lbTypeOfReq.DisplayMember="ReqDescription";
						lbTypeOfReq.EndUpdate();
					}
					// bindToForm raises TextChanged, and through makeDirty that enables Save, so
					// Save is disabled again after loading.
					btnSave.Enabled = false;
				}
			} 
			catch(Exception ee) 
			{ 
				// There is no Close here, because only Fill used the connection and the adapter
				// closes a connection it opened itself.
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " getCompany", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Copies the public properties into the boxes one by one. Each change raises TextChanged
		/// and with it makeDirty.
		/// </summary>
		private void bindToForm() 
		{
			tbCompany.Text      = CompanyName;
			tbPostalCode.Text   = PostalCode;
			tbPostalAdress.Text = PostalStreet;
			tbStreet.Text       = Street;
			tbPg.Text           = Pg;
			tbBg.Text           = Bg;
			tbTelNo.Text        = TelNo;
			tbMobilNo.Text      = MobilNo;
			tbFax.Text          = Fax;
			tbOrgNo.Text        = OrgNo;
			tbManPlanLogin.Text = ManPlanLogin;
			tbManPlanPwd.Text   = ManPlanPwd;
			tbCustomerNo.Text   = ManPlanCustomerNo;
			tbWorkingHoursInAYear.Text = WorkingHoursInAYear.ToString();
		}
#endregion
		/// <summary>
		/// The result of saveCompany is not used. A failed validation shows its own error mark, and
		/// a failed query shows a message box.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			saveCompany(); 
		}
		// if anydata is changed
		private void makeDirty(object sender, System.EventArgs e) 
		{
			isDirty = true;
			btnSave.Enabled = true;	
		}
		
		/// <summary>
		/// With Yes, a save that fails validation keeps the edits and the error mark. With No, only
		/// the error marks are cleared and the edited text stays in the boxes.
		/// </summary>
		private void ucCompany_Leave(object sender, System.EventArgs e)
		{
		   if(isDirty)
		   {
			   DialogResult result;
			   result = MessageBox.Show(lang.getLngString(1148,StartMDI.settings.Language), lang.getLngString(1116,StartMDI.settings.Language), MessageBoxButtons.YesNo);
			   if(result == DialogResult.Yes)
			   {
					// isDirty is cleared only by a successful save, so after a failed save the
					// prompt appears again on the next Leave.
					saveCompany();
			   }
			   // A YesNo box returns only Yes or No, so one of the two branches always runs.
			   if(result == DialogResult.No)
			   {
				   inputError.Clear();
			   }
		   }
		}

		/// <summary>
		/// Validates the hours box first, so a failed check returns false before any database call.
		/// On success it clears isDirty and isNew, disables Save, raises SubmitClicked and returns
		/// true. Any exception returns false after the connection is closed and the error is shown.
		/// </summary>
		private bool saveCompany()
		{
			// Writes the panel colour as "A,R,G,B", for example opaque red as "255,255,0,0".
			// getCompany splits it back in this order, so the two must change together.
			string strTempPanelColor = panelShowColor.BackColor.A + "," +  panelShowColor.BackColor.R + "," + panelShowColor.BackColor.G
				+ "," + panelShowColor.BackColor.B + "";
			// An empty box is turned into "0" so that it passes the numeric check and is saved as
			// zero hours.
			if(tbWorkingHoursInAYear.Text == "")
			{
				tbWorkingHoursInAYear.Text = "0";
			}
			// A point is rewritten as a comma before checking, so "1920.5" is checked and saved as
			// "1920,5". The box keeps the rewritten text, and that text is what @hours sends.
			tbWorkingHoursInAYear.Text = tbWorkingHoursInAYear.Text.Replace('.',',');
			// An invalid value marks the box through the error provider and stops the save with
			// nothing written.
			if(!IsNumeric(tbWorkingHoursInAYear.Text))
			{
				inputError.SetError(tbWorkingHoursInAYear,lang.getLngString(1299,StartMDI.settings.Language) );
				return false;
			}
			else
			{
				// Setting an empty message removes the mark left by an earlier failed attempt.
				inputError.SetError(tbWorkingHoursInAYear,"");
			}

			try 
			{
				// The command object is shared by every method here, so parameters left from an
				// earlier call would clash with the names added below.
				SqlCmd.Parameters.Clear();
				if (isNew) 
				{
					// The new id is MAX+1 over the whole table, so 7 gives 8. MAX over no rows
					// returns DBNull, which gives 1. The connection opened here stays open for the
					// inserts that follow and is closed on the common path below.
					SqlCmd.CommandText = "select MAX(CompanyId) from Company";
					SqlCon.Open();
					object maxId = SqlCmd.ExecuteScalar();
					int newId = 1;
					if(tbWorkingHoursInAYear.Text == "")
					{
						tbWorkingHoursInAYear.Text = "0";
					}
					if(maxId == System.DBNull.Value)
					{
						newId = 1;
					}
					else
					{
						newId = Convert.ToInt32(maxId);
						newId++;
					}

					// Only a new company copies its service credentials into the application
					// settings. An update leaves them unchanged.
					StartMDI.settings.Login = tbManPlanLogin.Text.Trim();
					StartMDI.settings.Pwd = tbManPlanPwd.Text;
					StartMDI.settings.CustomerId = tbCustomerNo.Text;
					// OrgId comes from newCompany. newId and the colour string are written
					// directly into the SQL text, while the box values go in as parameters.
					SqlCmd.CommandText = "Insert into Company (CompanyId,OrgId,Company,Street,PostalCode,PostalAddress,TelNo,MobilNo,Fax,Pg,BG," +
											"RegDate,ManPlanLogin,ManPlanPwd,ManPlanCustomerNo,WorkingHoursInAYear,ChemeColor,OrgNo) " +
											"values('"+ newId + "','" + OrgId + "',@company,@street,@postalCode," +
											"@postalAddress,@telNo,@mobilNo,@fax,@pg,@bg,@created ," +
											"@login,@pwd,@customerNo,@hours,'" + strTempPanelColor +"',@orgNo)";
					addCompanyParameters();
					SqlCmd.Parameters.AddWithValue("@orgNo", tbOrgNo.Text);
					// RegDate is set to this machine's local time at the moment of the insert.
					SqlCmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
					SqlCmd.ExecuteNonQuery();
					// Cleared so the Cooperatives and Period commands below run without the
					// company parameters.
					SqlCmd.Parameters.Clear();

					// Every new company gets a Cooperatives row in its organisation that points to
					// itself.
					SqlCmd.CommandText = "Insert into Cooperatives (OrgId,CompanyId,cooperativeCompanyId) values('"+ OrgId + "','" + newId + "','" + newId + "')";
					SqlCmd.ExecuteNonQuery();
					// From here CompanyId points to the new row, so categories can be added after
					// this save once isNew is cleared below.
					_companyId = newId;
					// Each new company gets a default period "Standardpass" from 8:00 to 16:00
					// with empty break times. Its id is MAX+1 over all companies' periods.
					SqlCmd.CommandText = "Select Max(PeriodId) from Period";
					object period = SqlCmd.ExecuteScalar();
					int newPeriodId = 1;
					if(period == System.DBNull.Value)
					{
						newPeriodId = 1;
					}
					else
					{
						newPeriodId = Convert.ToInt32(period);
						newPeriodId++;
					}
					SqlCmd.CommandText = "Insert into Period (PeriodId, CompanyId, Name, FromTime, ToTime,Break1FromTime,Break1ToTime,Break2FromTime,Break2ToTime,Break3FromTime,Break3ToTime,Break4FromTime,Break4ToTime) " +
						"Values('"+ newPeriodId + "','" + newId + "','Standardpass','8:00','16:00','','','','','','','','')";					
					SqlCmd.ExecuteNonQuery();
				} 
				else 
				{
					// OrgNo is written on this update path and on the insert path above.
					SqlCmd.CommandText = "Update Company set Company = @company,PostalCode = @postalCode" +
						",PostalAddress = @postalAddress,Street = @street,Pg = @pg" +
						",BG = @bg,TelNo = @telNo,MobilNo = @mobilNo" +
						",Fax = @fax,ChemeColor = '" + strTempPanelColor + "',OrgNo = @orgNo" + 
						",ManPlanLogin = @login,ManPlanPwd = @pwd,ManPlanCustomerNo = @customerNo" +
						",WorkingHoursInAYear = @hours" +
						" where CompanyId = '" + CompanyId + "'";
					addCompanyParameters();
					SqlCmd.Parameters.AddWithValue("@orgNo", tbOrgNo.Text);
					// This path opens the connection only after the parameters are built, while
					// the insert path opened it earlier.
					SqlCon.Open();
					// The WHERE clause uses the CompanyId property, so the row updated is the one
					// last loaded or inserted.
					SqlCmd.ExecuteNonQuery();
					SqlCmd.Parameters.Clear();
				}
				// Stäng, avaktivera knap, isnew = false, isdirty = false
				SqlCon.Close();
				isDirty = false;
				btnSave.Enabled = false;
				isNew = false;
				// Raised after the flags are reset, so handlers see a control that reports no
				// unsaved changes.
				onSubmitClicked();
				return true;
			} 
			catch(Exception ee) 
			{ 
				// Close is needed here because either path may throw while the connection is open.
				SqlCon.Close();
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " saveCompany", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
		}

		private void addCompanyParameters()
		{
			SqlCmd.Parameters.AddWithValue("@company", tbCompany.Text);
			SqlCmd.Parameters.AddWithValue("@street", tbStreet.Text);
			SqlCmd.Parameters.AddWithValue("@postalCode", tbPostalCode.Text);
			SqlCmd.Parameters.AddWithValue("@postalAddress", tbPostalAdress.Text);
			SqlCmd.Parameters.AddWithValue("@telNo", tbTelNo.Text);
			SqlCmd.Parameters.AddWithValue("@mobilNo", tbMobilNo.Text);
			SqlCmd.Parameters.AddWithValue("@fax", tbFax.Text);
			SqlCmd.Parameters.AddWithValue("@pg", tbPg.Text);
			SqlCmd.Parameters.AddWithValue("@bg", tbBg.Text);
			SqlCmd.Parameters.AddWithValue("@login", tbManPlanLogin.Text);
			SqlCmd.Parameters.AddWithValue("@pwd", tbManPlanPwd.Text);
			SqlCmd.Parameters.AddWithValue("@customerNo", tbCustomerNo.Text);
			SqlCmd.Parameters.AddWithValue("@hours", tbWorkingHoursInAYear.Text);
		}


		/// <summary>
		/// Replaces the designer texts with strings looked up by number. lblFax, lblPg and lblBg
		/// are not set here and keep their designer texts.
		/// </summary>
		private void SetTextOnForm() 
		{
			lblCompany.Text     = lang.getLngString(1002,StartMDI.settings.Language);
			lblOrgNo.Text       = lang.getLngString(1140,StartMDI.settings.Language);
			lblMobilNo.Text     = lang.getLngString(1076,StartMDI.settings.Language);
			lblStreet.Text      = lang.getLngString(1071,StartMDI.settings.Language);
			lblPostalCode.Text  = lang.getLngString(1072,StartMDI.settings.Language);
			lblPostalAddress.Text = lang.getLngString(1073,StartMDI.settings.Language);
			btnSave.Text        = lang.getLngString(1022,StartMDI.settings.Language);
			lblTelNo.Text       = lang.getLngString(1075,StartMDI.settings.Language);
			lblShowColor.Text   = lang.getLngString(1141,StartMDI.settings.Language);
			btnPicChemeColor.Text = lang.getLngString(1142,StartMDI.settings.Language);
			lblManPlanPwd.Text  = lang.getLngString(1015,StartMDI.settings.Language);
			lblManPlanLogin.Text  = lang.getLngString(1016,StartMDI.settings.Language);
			lblCustomerNo.Text  = lang.getLngString(1018,StartMDI.settings.Language);
			grpLogin.Text       = lang.getLngString(1029,StartMDI.settings.Language);
			btnTestManPlanAccount.Text = lang.getLngString(1031,StartMDI.settings.Language);
			lblWorkingHoursInAYear.Text   = lang.getLngString(1242,StartMDI.settings.Language);
			lblHours.Text       = lang.getLngString(1243,StartMDI.settings.Language);
			lblTypeOfReq.Text   = lang.getLngString(1282,StartMDI.settings.Language);
			btnAddReq.Text      = lang.getLngString(1283,StartMDI.settings.Language);
			btnDelTypeOfReq.Text  = lang.getLngString(1284,StartMDI.settings.Language);
		}

		private void btnPicChemeColor_Click(object sender, System.EventArgs e)
		{
			// Cancelling the dialog leaves both the panel and the dirty flag unchanged.
			if(picChemeColor.ShowDialog() == DialogResult.OK)
			{
				panelShowColor.BackColor = picChemeColor.Color;
				// Marking the control dirty enables Save, because a colour change alone raises no
				// TextChanged.
				makeDirty(this, null);
			}
		}

		private void btnTestManPlanAccount_Click(object sender, System.EventArgs e)
		{
			StartMDI.log.writeToLog("Settings - btnTestManPlanAccount_Click");

			// Tests the values typed in the boxes, not the saved ones, and saves nothing.
			if(Auth.PingManPlan(tbManPlanLogin.Text, tbManPlanPwd.Text, tbCustomerNo.Text))
			{
				MessageBox.Show(lang.getLngString(1209,StartMDI.settings.Language), lang.getLngString(1116,StartMDI.settings.Language),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(lang.getLngString(1215,StartMDI.settings.Language), lang.getLngString(1116,StartMDI.settings.Language),MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}
		#region NEW CODE

		/// <summary>
		/// Adds one category for the loaded company, then reloads the list from the database. The
		/// company fields are not touched.
		/// </summary>
		private void btnAddReq_Click(object sender, System.EventArgs e)
		{
			try
			{
				
				// A company that is not yet saved has no row or id to attach categories to.
				if(isNew == true) 
				{
					MessageBox.Show(lang.getLngString(1350,StartMDI.settings.Language));
					return;
				}
				if(tbTypeOfReq.Text == "") 
				{
					MessageBox.Show(lang.getLngString(1351,StartMDI.settings.Language));
					return;
				}
				// The duplicate check ignores case and outer spaces and compares only with the
				// listed items, so "Nurse" is refused when " NURSE" is listed. The text itself is
				// inserted untrimmed.
				foreach(ReqResource typ in lbTypeOfReq.Items)
				{
					if(typ.ReqDescription.ToUpper().Trim() == tbTypeOfReq.Text.ToUpper().Trim()) 
					{
						MessageBox.Show(lang.getLngString(1352,StartMDI.settings.Language));
						return;
					}
				}
				SqlCon.Open();
				
				// The id is MAX+1 over all companies' categories, or 1 when the table is empty.
				SqlCmd.CommandText = "Select Max(TypeOfReqId) from TypeOfReq";
				object maxId = SqlCmd.ExecuteScalar();
				int newId = 1;
				if(maxId == System.DBNull.Value)
				{
					newId = 1;
				}
				else
				{
					newId = Convert.ToInt32(maxId);
					newId++;
				}
				// Parameters left over from an earlier save would clash with the command text
				// below, so they are removed first.
				SqlCmd.Parameters.Clear();
				SqlCmd.CommandText = "Insert into TypeOfReq(TypeOfReqId,CompanyId,Description) values('" + newId + "','" + CompanyId + "',@description)";
				SqlCmd.Parameters.AddWithValue("@description", tbTypeOfReq.Text);
				SqlCmd.ExecuteNonQuery();
				SqlCmd.Parameters.Clear();
				// tbTypeOfReq is not wired to makeDirty, so clearing it does not enable Save.
				tbTypeOfReq.Text = "";
				// The connection is closed before Fill, and the adapter opens and closes a closed
				// connection by itself.
				SqlCon.Close();
				lbTypeOfReq.DataSource = null;
				int result;
				
				SqlCmd.CommandText = "SELECT TypeOfReqId, Description FROM TypeOfReq where CompanyId = '" + CompanyId + "' order by Description";
				ds.Clear();
				result = da.Fill(ds,"typOfReq");
				// The row inserted above matches this query, so after a successful insert Fill
				// returns at least one row.
				if(result>0)
				{
					lbTypeOfReq.Items.Clear();
					lbTypeOfReq.BeginUpdate();
					ArrayList myArr = new ArrayList();
					foreach(DataRow dr in ds.Tables["typOfReq"].Rows) {	myArr.Add(new ReqResource(System.Convert.ToInt32(dr["TypeOfReqId"]), dr["Description"].ToString()));}
					lbTypeOfReq.DataSource = myArr;
					lbTypeOfReq.ValueMember="ReqId";
					lbTypeOfReq.DisplayMember="ReqDescription";
					lbTypeOfReq.EndUpdate();
				}
				// This clears isDirty even if company fields still hold unsaved edits, so the next
				// Leave will not ask to save them.
				isDirty = false;
			} 
			catch(Exception ee) 
			{ 
				SqlCon.Close();
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " btnAddReq_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Deletes the selected category after two checks. Any Requirement row that uses it blocks
		/// the delete, and links in UserToTypeOfReq require a Yes first. The list is then reloaded.
		/// </summary>
		private void btnDelTypeOfReq_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(lbTypeOfReq.SelectedIndex == -1) 
				{
					MessageBox.Show(lang.getLngString(1386,StartMDI.settings.Language));
					return;
				}
				SqlCon.Open();

				// 1. functions with TypeOfReq
				SqlCmd.CommandText = "Select Count(*) from Requirement where TypeOfReqID ='"+ lbTypeOfReq.SelectedValue +"'";
				// This count has no company filter, so a Requirement row with this TypeOfReqID
				// blocks the delete whatever its company.
				int antal = Convert.ToInt32(SqlCmd.ExecuteScalar());
				if(antal > 0) 
				{
					MessageBox.Show(lang.getLngString(1289,StartMDI.settings.Language), lang.getLngString(1116,StartMDI.settings.Language), MessageBoxButtons.OK);
					// Each early return closes the connection that was opened above.
					SqlCon.Close();
					return;
				}
				//2. employees with TypeOfReq
				SqlCmd.CommandText = "Select Count(*) from UserToTypeOfReq where TypeOfReqID ='"+ lbTypeOfReq.SelectedValue +"' and CompanyId = '" + CompanyId + "'";
				antal = Convert.ToInt32(SqlCmd.ExecuteScalar());
				if(antal > 0) 
				{ 
					DialogResult result;
					result = MessageBox.Show(lang.getLngString(1288,StartMDI.settings.Language), lang.getLngString(1116,StartMDI.settings.Language),MessageBoxButtons.YesNo);
					if(result == DialogResult.No)
					{
						SqlCon.Close();
						return;
					}
				}
				

				SqlCmd.CommandText = "Delete from TypeOfReq where TypeOfReqID ='"+ lbTypeOfReq.SelectedValue +"' and CompanyId = '" + CompanyId + "'";
				SqlCmd.ExecuteNonQuery();
				// The user links are removed after the category row, and only for this company.
				SqlCmd.CommandText = "Delete from UserToTypeOfReq where TypeOfReqID ='"+ lbTypeOfReq.SelectedValue +"' and CompanyId = '" + CompanyId + "'";
				SqlCmd.ExecuteNonQuery();
				SqlCon.Close();
				// When the last category was deleted, Fill returns 0 and the list stays empty
				// because its binding was dropped.
				lbTypeOfReq.DataSource = null;
				int result2;
				SqlCmd.CommandText = "SELECT TypeOfReqId, Description FROM TypeOfReq where CompanyId = '" + CompanyId + "' order by Description";
				ds.Clear();
				result2 = da.Fill(ds,"typOfReq");
				if(result2>0)
				{
					lbTypeOfReq.Items.Clear();
					lbTypeOfReq.BeginUpdate();
					ArrayList myArr = new ArrayList();
					foreach(DataRow dr in ds.Tables["typOfReq"].Rows) {	myArr.Add(new ReqResource(System.Convert.ToInt32(dr["TypeOfReqId"]), dr["Description"].ToString()));}
					lbTypeOfReq.DataSource = myArr;
					lbTypeOfReq.ValueMember="ReqId";
					lbTypeOfReq.DisplayMember="ReqDescription";
					lbTypeOfReq.EndUpdate();
				}
				// As in the add handler, isDirty is cleared even if company edits are still
				// pending.
				isDirty = false;
			} 
			catch(Exception ee) 
			{ 
				SqlCon.Close();
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " btnDelTypeOfReq_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}


		/// <summary>
		/// Uses float.Parse with the current culture. An empty string fails, which is why
		/// saveCompany sends "0" instead.
		/// </summary>
		private Boolean IsNumeric(string s)
		{
			try 
			{
				// The default float.Parse styles also allow thousands separators and exponents, so
				// text such as "1e3" passes this check.
				float.Parse(s);
			}
			catch {return false;}
			return true;
		}
#endregion
	}
}
