/*
 * Shows a registration dialog that collects customer details and acceptance of a license
 * agreement, then stores a license value in the shared StartMDI.settings. On Load it picks the
 * language radio button from settings.Language, relabels the controls through clCulture lookups
 * and probes the authentication service. A Register click checks the required fields. It then
 * either checks an entered license key and customer number locally through clLic, or registers the
 * customer through Communicator.Authenticate. Finally it saves the settings and closes with OK or
 * No. Both radio button handlers write settings.Language and relabel the form, which also reloads
 * the agreement file.
 */
namespace se.alvotix.FreeManPlan
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	/// <summary>
	/// Summary description for RegNewCustomer.
	/// </summary>
	public class RegNewCustomer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every visible text comes from lang.getLngString, which takes a numeric text id and the
		/// current settings.Language value.
		/// </summary>
		clCulture lang = new clCulture();
		/// <summary>
		/// imageList1 and errorProvider1 are created with this container, so Dispose releases them
		/// through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.Button btnReg;
		private System.Windows.Forms.TextBox tbFirstName;
		private System.Windows.Forms.Label lblLastName;
		private System.Windows.Forms.TextBox tbLastName;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.TextBox tbCompany;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.TextBox tbAddress;
		private System.Windows.Forms.Label lblPostalCode;
		private System.Windows.Forms.TextBox tbPostalCode;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.TextBox tbCity;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox tbEmail;
		private System.Windows.Forms.Label lblTelephone;
		private System.Windows.Forms.TextBox tbTelephone;
		private System.Windows.Forms.Label lblMandatory;
		private System.Windows.Forms.RichTextBox tbAgreement;
		/// <summary>
		/// A single provider holds the error icons for every flagged control; each SetError call
		/// sets or clears the icon of one control.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.CheckBox chkAgreement;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbCustomerNo;
		private System.Windows.Forms.TextBox tbCustomerNo;
		private System.Windows.Forms.Label lblLicKey;
		private System.Windows.Forms.TextBox tbLic;
		private System.Windows.Forms.Label lblLic;
		private System.Windows.Forms.RadioButton rbEng;
		private System.Windows.Forms.RadioButton rbSwe;
		/// <summary>
		/// rbSwe uses index 0, rbEng index 1, btnCancel index 2 and btnReg index 3, so reordering
		/// the images changes what those controls show.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		
		
		/// <summary>
		/// Only builds the controls; the language texts and the agreement file are applied later in
		/// Load, so the designer's Swedish texts are the first ones set.
		/// </summary>
		public RegNewCustomer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not when called from
			// finalization.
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
		/// SetTextOnForm later replaces every Text set here, except the radio button images and the
		/// header font styling. The Validating, Click, CheckedChanged and Load hookups made here
		/// wire the handlers below. tbCustomerNo's MaxLength of 5 is what keeps its value within
		/// int range for the conversion in btnReg_Click.
		/// </summary>
		private void InitializeComponent()

		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegNewCustomer));
			this.lblHeader = new System.Windows.Forms.Label();
			this.lblFirstName = new System.Windows.Forms.Label();
			this.btnReg = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tbFirstName = new System.Windows.Forms.TextBox();
			this.lblLastName = new System.Windows.Forms.Label();
			this.tbLastName = new System.Windows.Forms.TextBox();
			this.lblCompany = new System.Windows.Forms.Label();
			this.tbCompany = new System.Windows.Forms.TextBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.tbAddress = new System.Windows.Forms.TextBox();
			this.lblPostalCode = new System.Windows.Forms.Label();
			this.tbPostalCode = new System.Windows.Forms.TextBox();
			this.lblCity = new System.Windows.Forms.Label();
			this.tbCity = new System.Windows.Forms.TextBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.tbEmail = new System.Windows.Forms.TextBox();
			this.lblTelephone = new System.Windows.Forms.Label();
			this.tbTelephone = new System.Windows.Forms.TextBox();
			this.lblMandatory = new System.Windows.Forms.Label();
			this.tbAgreement = new System.Windows.Forms.RichTextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.chkAgreement = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbCustomerNo = new System.Windows.Forms.Label();
			this.tbCustomerNo = new System.Windows.Forms.TextBox();
			this.lblLicKey = new System.Windows.Forms.Label();
			this.tbLic = new System.Windows.Forms.TextBox();
			this.lblLic = new System.Windows.Forms.Label();
			this.rbEng = new System.Windows.Forms.RadioButton();
			this.rbSwe = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			this.lblHeader.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeader.Location = new System.Drawing.Point(21, -1);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(706, 48);
			this.lblHeader.TabIndex = 10;
			this.lblHeader.Text = "För att få använda den här programvaran krävs att du registrerar dig och godkänner" +
    " nedanstående avtal.";
			// 
			// lblFirstName
			// 
			this.lblFirstName.AutoSize = true;
			this.lblFirstName.Location = new System.Drawing.Point(25, 167);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new System.Drawing.Size(52, 13);
			this.lblFirstName.TabIndex = 11;
			this.lblFirstName.Text = "Förnamn*";
			// 
			// btnReg
			// 
			this.btnReg.ImageIndex = 3;
			this.btnReg.ImageList = this.imageList1;
			this.btnReg.Location = new System.Drawing.Point(635, 574);
			this.btnReg.Name = "btnReg";
			this.btnReg.Size = new System.Drawing.Size(92, 27);
			this.btnReg.TabIndex = 9;
			this.btnReg.Text = "Registrera";
			this.btnReg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnReg.UseVisualStyleBackColor = true;
			this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "FLGSWED.ICO");
			this.imageList1.Images.SetKeyName(1, "FLGUK.ICO");
			this.imageList1.Images.SetKeyName(2, "error.ico");
			this.imageList1.Images.SetKeyName(3, "save.jpg");
			// 
			// tbFirstName
			// 
			this.tbFirstName.Location = new System.Drawing.Point(25, 183);
			this.tbFirstName.Name = "tbFirstName";
			this.tbFirstName.Size = new System.Drawing.Size(213, 20);
			this.tbFirstName.TabIndex = 0;
			this.tbFirstName.Validating += new System.ComponentModel.CancelEventHandler(this.tbFirstName_Validating);
			// 
			// lblLastName
			// 
			this.lblLastName.AutoSize = true;
			this.lblLastName.Location = new System.Drawing.Point(270, 167);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new System.Drawing.Size(59, 13);
			this.lblLastName.TabIndex = 12;
			this.lblLastName.Text = "Efternamn*";
			// 
			// tbLastName
			// 
			this.tbLastName.Location = new System.Drawing.Point(270, 183);
			this.tbLastName.Name = "tbLastName";
			this.tbLastName.Size = new System.Drawing.Size(221, 20);
			this.tbLastName.TabIndex = 1;
			this.tbLastName.Validating += new System.ComponentModel.CancelEventHandler(this.tbLastName_Validating);
			// 
			// lblCompany
			// 
			this.lblCompany.AutoSize = true;
			this.lblCompany.Location = new System.Drawing.Point(25, 208);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(47, 13);
			this.lblCompany.TabIndex = 13;
			this.lblCompany.Text = "Företag*";
			// 
			// tbCompany
			// 
			this.tbCompany.Location = new System.Drawing.Point(25, 224);
			this.tbCompany.Name = "tbCompany";
			this.tbCompany.Size = new System.Drawing.Size(466, 20);
			this.tbCompany.TabIndex = 2;
			this.tbCompany.Validating += new System.ComponentModel.CancelEventHandler(this.tbCompany_Validating);
			// 
			// lblAddress
			// 
			this.lblAddress.AutoSize = true;
			this.lblAddress.Location = new System.Drawing.Point(25, 250);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(39, 13);
			this.lblAddress.TabIndex = 14;
			this.lblAddress.Text = "Adress";
			// 
			// tbAddress
			// 
			this.tbAddress.Location = new System.Drawing.Point(25, 266);
			this.tbAddress.Name = "tbAddress";
			this.tbAddress.Size = new System.Drawing.Size(466, 20);
			this.tbAddress.TabIndex = 3;
			// 
			// lblPostalCode
			// 
			this.lblPostalCode.AutoSize = true;
			this.lblPostalCode.Location = new System.Drawing.Point(25, 290);
			this.lblPostalCode.Name = "lblPostalCode";
			this.lblPostalCode.Size = new System.Drawing.Size(65, 13);
			this.lblPostalCode.TabIndex = 15;
			this.lblPostalCode.Text = "Postnummer";
			// 
			// tbPostalCode
			// 
			this.tbPostalCode.Location = new System.Drawing.Point(25, 306);
			this.tbPostalCode.Name = "tbPostalCode";
			this.tbPostalCode.Size = new System.Drawing.Size(117, 20);
			this.tbPostalCode.TabIndex = 4;
			// 
			// lblCity
			// 
			this.lblCity.AutoSize = true;
			this.lblCity.Location = new System.Drawing.Point(154, 290);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(21, 13);
			this.lblCity.TabIndex = 16;
			this.lblCity.Text = "Ort";
			// 
			// tbCity
			// 
			this.tbCity.Location = new System.Drawing.Point(157, 306);
			this.tbCity.Name = "tbCity";
			this.tbCity.Size = new System.Drawing.Size(334, 20);
			this.tbCity.TabIndex = 5;
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Location = new System.Drawing.Point(25, 334);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(41, 13);
			this.lblEmail.TabIndex = 17;
			this.lblEmail.Text = "E-post*";
			// 
			// tbEmail
			// 
			this.tbEmail.Location = new System.Drawing.Point(25, 350);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(466, 20);
			this.tbEmail.TabIndex = 6;
			// 
			// lblTelephone
			// 
			this.lblTelephone.AutoSize = true;
			this.lblTelephone.Location = new System.Drawing.Point(25, 380);
			this.lblTelephone.Name = "lblTelephone";
			this.lblTelephone.Size = new System.Drawing.Size(43, 13);
			this.lblTelephone.TabIndex = 18;
			this.lblTelephone.Text = "Telefon";
			// 
			// tbTelephone
			// 
			this.tbTelephone.Location = new System.Drawing.Point(25, 396);
			this.tbTelephone.Name = "tbTelephone";
			this.tbTelephone.Size = new System.Drawing.Size(213, 20);
			this.tbTelephone.TabIndex = 7;
			// 
			// lblMandatory
			// 
			this.lblMandatory.AutoSize = true;
			this.lblMandatory.Location = new System.Drawing.Point(22, 579);
			this.lblMandatory.Name = "lblMandatory";
			this.lblMandatory.Size = new System.Drawing.Size(89, 13);
			this.lblMandatory.TabIndex = 20;
			this.lblMandatory.Text = "* Obligatoriskt fält";
			// 
			// tbAgreement
			// 
			this.tbAgreement.Location = new System.Drawing.Point(25, 432);
			this.tbAgreement.Name = "tbAgreement";
			this.tbAgreement.Size = new System.Drawing.Size(466, 131);
			this.tbAgreement.TabIndex = 19;
			this.tbAgreement.Text = resources.GetString("tbAgreement.Text");
			// 
			// errorProvider1
			// 
			this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider1.ContainerControl = this;
			// 
			// chkAgreement
			// 
			this.chkAgreement.AutoSize = true;
			this.chkAgreement.Location = new System.Drawing.Point(359, 412);
			this.chkAgreement.Name = "chkAgreement";
			this.chkAgreement.Size = new System.Drawing.Size(132, 17);
			this.chkAgreement.TabIndex = 8;
			this.chkAgreement.Text = "Jag godkänner avtalet";
			this.chkAgreement.UseVisualStyleBackColor = true;
			this.chkAgreement.Validating += new System.ComponentModel.CancelEventHandler(this.chkAgreement_Validating);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ImgRes.darkwater;
			this.pictureBox1.Location = new System.Drawing.Point(526, 105);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(201, 458);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 21;
			this.pictureBox1.TabStop = false;
			// 
			// btnCancel
			// 
			this.btnCancel.ImageIndex = 2;
			this.btnCancel.ImageList = this.imageList1;
			this.btnCancel.Location = new System.Drawing.Point(543, 574);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 27);
			this.btnCancel.TabIndex = 22;
			this.btnCancel.Text = "Avbryt";
			this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbCustomerNo
			// 
			this.lbCustomerNo.AutoSize = true;
			this.lbCustomerNo.Location = new System.Drawing.Point(25, 128);
			this.lbCustomerNo.Name = "lbCustomerNo";
			this.lbCustomerNo.Size = new System.Drawing.Size(69, 13);
			this.lbCustomerNo.TabIndex = 30;
			this.lbCustomerNo.Text = "Kundnummer";
			// 
			// tbCustomerNo
			// 
			this.tbCustomerNo.AcceptsReturn = true;
			this.tbCustomerNo.Location = new System.Drawing.Point(25, 144);
			this.tbCustomerNo.MaxLength = 5;
			this.tbCustomerNo.Name = "tbCustomerNo";
			this.tbCustomerNo.Size = new System.Drawing.Size(100, 20);
			this.tbCustomerNo.TabIndex = 29;
			// 
			// lblLicKey
			// 
			this.lblLicKey.AutoSize = true;
			this.lblLicKey.Location = new System.Drawing.Point(25, 89);
			this.lblLicKey.Name = "lblLicKey";
			this.lblLicKey.Size = new System.Drawing.Size(69, 13);
			this.lblLicKey.TabIndex = 28;
			this.lblLicKey.Text = "Licensnyckel";
			// 
			// tbLic
			// 
			this.tbLic.AcceptsReturn = true;
			this.tbLic.Location = new System.Drawing.Point(25, 105);
			this.tbLic.MaxLength = 50;
			this.tbLic.Name = "tbLic";
			this.tbLic.Size = new System.Drawing.Size(466, 20);
			this.tbLic.TabIndex = 26;
			// 
			// lblLic
			// 
			this.lblLic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLic.Location = new System.Drawing.Point(22, 47);
			this.lblLic.Name = "lblLic";
			this.lblLic.Size = new System.Drawing.Size(469, 42);
			this.lblLic.TabIndex = 27;
			this.lblLic.Text = resources.GetString("lblLic.Text");
			// 
			// rbEng
			// 
			this.rbEng.ImageIndex = 1;
			this.rbEng.ImageList = this.imageList1;
			this.rbEng.Location = new System.Drawing.Point(635, 61);
			this.rbEng.Name = "rbEng";
			this.rbEng.Size = new System.Drawing.Size(92, 33);
			this.rbEng.TabIndex = 32;
			this.rbEng.Text = "Engelska";
			this.rbEng.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.rbEng.UseVisualStyleBackColor = true;
			this.rbEng.CheckedChanged += new System.EventHandler(this.rbEng_CheckedChanged);
			// 
			// rbSwe
			// 
			this.rbSwe.Checked = true;
			this.rbSwe.ImageIndex = 0;
			this.rbSwe.ImageList = this.imageList1;
			this.rbSwe.Location = new System.Drawing.Point(637, 38);
			this.rbSwe.Name = "rbSwe";
			this.rbSwe.Size = new System.Drawing.Size(90, 31);
			this.rbSwe.TabIndex = 31;
			this.rbSwe.TabStop = true;
			this.rbSwe.Text = "Svenska";
			this.rbSwe.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.rbSwe.UseVisualStyleBackColor = true;
			this.rbSwe.CheckedChanged += new System.EventHandler(this.rbSwe_CheckedChanged);
			// 
			// RegNewCustomer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(760, 614);
			this.Controls.Add(this.rbEng);
			this.Controls.Add(this.rbSwe);
			this.Controls.Add(this.tbCustomerNo);
			this.Controls.Add(this.tbLic);
			this.Controls.Add(this.tbTelephone);
			this.Controls.Add(this.tbEmail);
			this.Controls.Add(this.tbCity);
			this.Controls.Add(this.tbPostalCode);
			this.Controls.Add(this.tbAddress);
			this.Controls.Add(this.tbCompany);
			this.Controls.Add(this.tbLastName);
			this.Controls.Add(this.tbFirstName);
			this.Controls.Add(this.lbCustomerNo);
			this.Controls.Add(this.lblLicKey);
			this.Controls.Add(this.lblLic);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.chkAgreement);
			this.Controls.Add(this.tbAgreement);
			this.Controls.Add(this.lblMandatory);
			this.Controls.Add(this.lblTelephone);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.lblCity);
			this.Controls.Add(this.lblPostalCode);
			this.Controls.Add(this.lblAddress);
			this.Controls.Add(this.lblCompany);
			this.Controls.Add(this.lblLastName);
			this.Controls.Add(this.btnReg);
			this.Controls.Add(this.lblFirstName);
			this.Controls.Add(this.lblHeader);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegNewCustomer";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Registrera din kopia";
			this.Load += new System.EventHandler(this.RegNewCustomer_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// The validating handlers never set e.Cancel, so focus can leave an empty field. They only
		/// show or clear the error icon, and an empty message clears it.
		/// </summary>
		private void tbFirstName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (tbFirstName.Text == "")
			{
				// Uses the same text id, 1222, as the check in btnReg_Click, so both paths show
				// the same message for this field.
				errorProvider1.SetError(tbFirstName, lang.getLngString(1222, StartMDI.settings.Language));
			}
			else
			{
				errorProvider1.SetError(tbFirstName,"");
			}
		}

		/// <summary>
		/// Same pattern as the first name handler, with text id 1221.
		/// </summary>
		private void tbLastName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (tbLastName.Text == "")
			{
				errorProvider1.SetError(tbLastName, lang.getLngString(1221, StartMDI.settings.Language));
			}
			else
			{
				errorProvider1.SetError(tbLastName,"");
			}	
		}

		/// <summary>
		/// Same pattern as the first name handler, with text id 1220.
		/// </summary>
		private void tbCompany_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (tbCompany.Text == "")
			{
				errorProvider1.SetError(tbCompany,lang.getLngString(1220, StartMDI.settings.Language));
			}
			else
			{
				errorProvider1.SetError(tbCompany,"");
			}	
		}

		private void btnReg_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The log entry is written before any check, so every click is recorded, including
				// ones that stop on a missing field.
				StartMDI.log.writeToLog("RegNewCustomer - btnReg_Click");
				// The checks run in this order and stop at the first failure, so only one missing
				// field is flagged per click.
				if (tbLastName.Text == "") 
				{
					errorProvider1.SetError(tbLastName, lang.getLngString(1221, StartMDI.settings.Language));
					return;
				}
				if (tbCompany.Text == "") 
				{
					errorProvider1.SetError(tbCompany,lang.getLngString(1220, StartMDI.settings.Language));
					return;
				}
				if (tbFirstName.Text == "") 
				{
					errorProvider1.SetError(tbFirstName,lang.getLngString(1222, StartMDI.settings.Language));
					return;
				}		
				// E-mail has no Validating handler or error icon; when it is empty, a message box
				// is shown instead.
				if (tbEmail.Text == "")
				{
					MessageBox.Show(lang.getLngString(1229,StartMDI.settings.Language),lang.getLngString(1116, StartMDI.settings.Language),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
		
				if (chkAgreement.Checked == false)
				{
					MessageBox.Show(lang.getLngString(1219,StartMDI.settings.Language),lang.getLngString(1116, StartMDI.settings.Language),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}

				// This runs only after the checks above pass, refreshing the error icons on all
				// fields.
				this.ValidateChildren();

				// Both helpers are created before the branch, although each one is used in only
				// one path.
				clLic lic = new clLic();
				Communicator.Authenticate AO = new Communicator.Authenticate();
				string sUserNo = "";
				int iHWValid;
				//Test if lickey and customerno. If not, do a new registration.
				if (tbLic.Text.Trim() != "" && tbCustomerNo.Text.Trim() != "")
				{
					// Only a key of 0 counts as valid here; any other result from checkIfValidLic
					// stores an empty key. The customer number is at most 5 characters, so a
					// numeric entry fits an int, while a non-numeric one throws and ends in the
					// catch below.
					iHWValid = lic.checkIfValidLic(tbLic.Text.Trim(),Convert.ToInt32(tbCustomerNo.Text.Trim()));
					if (iHWValid == 0) //OK hw and valid
						sUserNo = tbLic.Text.Trim();
					else //Bad HW, don't allow use, return empty string
						sUserNo = "";
				}
				else
				{
					// The trimmed form values go to the service, and whatever string it returns is
					// stored as the license without further checks here.
					sUserNo = AO.RegNewCustomer("<service-user>","<service-password>",tbFirstName.Text.Trim(),tbLastName.Text.Trim(),tbCompany.Text.Trim(),tbAddress.Text.Trim(),tbPostalCode.Text.Trim(),tbCity.Text.Trim(),tbEmail.Text.Trim(),tbTelephone.Text.Trim());
					
				}
				// The stored key comes from either the local check or the service, and may be
				// empty.
				StartMDI.settings.Lic = sUserNo;
				// saveSettings reports success as a bool; the new Lic value is already set in
				// memory whether or not the save works.
				bool fileSaved = StartMDI.settings.saveSettings();
				// The success or failure message and the DialogResult depend only on whether
				// saving the settings worked.
				if(fileSaved) 
				{
					MessageBox.Show(lang.getLngString(1223,StartMDI.settings.Language),lang.getLngString(1116, StartMDI.settings.Language),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					DialogResult = DialogResult.OK;
				}
				else
				{
					MessageBox.Show(lang.getLngString(1207,StartMDI.settings.Language),lang.getLngString(1116, StartMDI.settings.Language),MessageBoxButtons.OK,MessageBoxIcon.Error);
					DialogResult = DialogResult.No;
				}
				//Close form
				Close();
			}
			catch(Exception ex)
			{
				// Conversion, service and file errors all end here. The form stays open with no
				// DialogResult set, so the user can correct the input and click again.
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				MessageBox.Show(ex.Message,lang.getLngString(1144, StartMDI.settings.Language) + " btnReg_Click",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Language changes made with the radio buttons stay in StartMDI.settings after Cancel,
		/// since nothing here restores the earlier value.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// SetTextOnForm runs outside the try below, so an exception from it, for example from
		/// loading the agreement file, is not caught here.
		/// </summary>
		private void RegNewCustomer_Load(object sender, System.EventArgs e)
		{
			StartMDI.log.writeToLog("RegNewCustomer - RegNewCustomer_Load");
			// 0 selects Swedish and 3000 English. Swedish is already checked by default, so only
			// the English case raises CheckedChanged; any other value leaves Swedish shown and the
			// setting unchanged.
			if (StartMDI.settings.Language == 0) rbSwe.Checked = true;
			else if (StartMDI.settings.Language == 3000) rbEng.Checked = true;

			//Change language
			SetTextOnForm();

			//Test if its possible to reach auth WS
			try
			{
				// A failed connection check only shows a message; the dialog stays usable, and the
				// local key check does not need the service.
				Communicator.Authenticate AO = new Communicator.Authenticate();
				// Here the service check only produces a warning; registration is attempted again
				// when the user clicks Register.
				bool isConn = AO.checkConnection();
				if (!isConn)
				{
					//Give message if not ok
					MessageBox.Show(lang.getLngString(1218,StartMDI.settings.Language),lang.getLngString(1116, StartMDI.settings.Language),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
			catch(Exception ex)
			{
				StartMDI.log.writeToLog("Exception:" + ex.Message);
				MessageBox.Show(ex.Message,lang.getLngString(1144, StartMDI.settings.Language) + " RegNewCustomer_Load",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs when the checkbox loses focus and when ValidateChildren is called from
		/// btnReg_Click, so the icon matches the final state after a successful click.
		/// </summary>
		private void chkAgreement_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (chkAgreement.Checked==false)
			{
				errorProvider1.SetError(chkAgreement, lang.getLngString(1219, StartMDI.settings.Language));
			}
			else
			{
				errorProvider1.SetError(chkAgreement,"");
			}		
		}

		/// <summary>
		/// Reads settings.Language on each call, so callers set the language first. The agreement
		/// file is chosen from rbSwe.Checked, not from Language. Example: checking English makes
		/// rbSwe false, so License.rtf is loaded. LoadFile gets relative names, which resolve
		/// against the process's current directory.
		/// </summary>
		private void SetTextOnForm()
		{
			StartMDI.log.writeToLog("RegNewCustomer - SetTextOnForm");
			lblLicKey.Text = lang.getLngString(1019,StartMDI.settings.Language); 
			lbCustomerNo.Text = lang.getLngString(1018,StartMDI.settings.Language);
			lblFirstName.Text = lang.getLngString(1145,StartMDI.settings.Language);
			lblLastName.Text = lang.getLngString(1146,StartMDI.settings.Language);
			lblCompany.Text = lang.getLngString(1002,StartMDI.settings.Language);
			lblAddress.Text = lang.getLngString(1071,StartMDI.settings.Language);
			lblPostalCode.Text = lang.getLngString(1072,StartMDI.settings.Language);
			lblCity.Text = lang.getLngString(1073,StartMDI.settings.Language);
			lblEmail.Text = lang.getLngString(1024,StartMDI.settings.Language);
			lblTelephone.Text = lang.getLngString(1075,StartMDI.settings.Language);
			chkAgreement.Text = lang.getLngString(1224,StartMDI.settings.Language);
			btnCancel.Text = lang.getLngString(1021,StartMDI.settings.Language);
			btnReg.Text = lang.getLngString(1085,StartMDI.settings.Language);
			lblMandatory.Text = lang.getLngString(1225,StartMDI.settings.Language);
			Text = lang.getLngString(1226,StartMDI.settings.Language);
			lblHeader.Text = lang.getLngString(1227,StartMDI.settings.Language);
			lblLic.Text = lang.getLngString(1228,StartMDI.settings.Language);
			rbEng.Text = lang.getLngString(1004,StartMDI.settings.Language);
			rbSwe.Text = lang.getLngString(1000,StartMDI.settings.Language);
			//Set avtal
			if (rbSwe.Checked)
				tbAgreement.LoadFile("avtal.rtf", System.Windows.Forms.RichTextBoxStreamType.RichText);
			else
				tbAgreement.LoadFile("License.rtf", System.Windows.Forms.RichTextBoxStreamType.RichText);
		}

		/// <summary>
		/// CheckedChanged fires both when a button becomes checked and when it is cleared. A switch
		/// to English therefore runs this handler as rbSwe clears, which sets 3000.
		/// </summary>
		private void rbSwe_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbSwe.Checked) StartMDI.settings.Language = 0;
			else StartMDI.settings.Language = 3000;
			SetTextOnForm();
		}

		private void rbEng_CheckedChanged(object sender, System.EventArgs e)
		{
			// This reads rbSwe rather than rbEng so both handlers set the same language whichever
			// one fires; one click changes both buttons, so both handlers run.
			if (rbSwe.Checked) StartMDI.settings.Language = 0;
			else StartMDI.settings.Language = 3000;
			// Because both handlers fire on a switch, the texts and the agreement file are loaded
			// twice, with the same result both times.
			SetTextOnForm();		
		}
	}
}
