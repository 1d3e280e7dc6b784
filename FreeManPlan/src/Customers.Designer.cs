namespace se.alvotix.FreeManPlan
{
    partial class Customers
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Customers));
            this.lblCustomerNo = new System.Windows.Forms.Label();
            this.tbCustomerNo = new System.Windows.Forms.TextBox();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.tbCompanyName = new System.Windows.Forms.TextBox();
            this.lblStreet = new System.Windows.Forms.Label();
            this.tbStreet = new System.Windows.Forms.TextBox();
            this.lblPostalCode = new System.Windows.Forms.Label();
            this.tbPostalCode = new System.Windows.Forms.TextBox();
            this.lblPostalAddress = new System.Windows.Forms.Label();
            this.tbPostalAddress = new System.Windows.Forms.TextBox();
            this.lblPersonalId = new System.Windows.Forms.Label();
            this.tbPersonalId = new System.Windows.Forms.TextBox();
            this.lblTelNo = new System.Windows.Forms.Label();
            this.tbTelNo = new System.Windows.Forms.TextBox();
            this.lblMobilNo = new System.Windows.Forms.Label();
            this.tbMobilNo = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.tbDesc = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dsCustomers = new System.Data.DataSet();
            this.btnSave = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnDel = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.cbCompany = new System.Windows.Forms.ComboBox();
            this.lblSelectCompany = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbCustomerData = new System.Windows.Forms.GroupBox();
            this.btnChange = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCustomers)).BeginInit();
            this.gbCustomerData.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCustomerNo
            // 
            this.lblCustomerNo.AutoSize = true;
            this.lblCustomerNo.Location = new System.Drawing.Point(6, 23);
            this.lblCustomerNo.Name = "lblCustomerNo";
            this.lblCustomerNo.Size = new System.Drawing.Size(69, 13);
            this.lblCustomerNo.TabIndex = 0;
            this.lblCustomerNo.Text = "Kundnummer";
            // 
            // tbCustomerNo
            // 
            this.tbCustomerNo.Location = new System.Drawing.Point(9, 36);
            this.tbCustomerNo.Name = "tbCustomerNo";
            this.tbCustomerNo.Size = new System.Drawing.Size(92, 20);
            this.tbCustomerNo.TabIndex = 1;
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(6, 56);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(35, 13);
            this.lblCompanyName.TabIndex = 0;
            this.lblCompanyName.Text = "Namn";
            // 
            // tbCompanyName
            // 
            this.tbCompanyName.Location = new System.Drawing.Point(9, 69);
            this.tbCompanyName.Name = "tbCompanyName";
            this.tbCompanyName.Size = new System.Drawing.Size(313, 20);
            this.tbCompanyName.TabIndex = 2;
            // 
            // lblStreet
            // 
            this.lblStreet.AutoSize = true;
            this.lblStreet.Location = new System.Drawing.Point(6, 89);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Size = new System.Drawing.Size(39, 13);
            this.lblStreet.TabIndex = 0;
            this.lblStreet.Text = "Adress";
            // 
            // tbStreet
            // 
            this.tbStreet.AcceptsReturn = true;
            this.tbStreet.Location = new System.Drawing.Point(9, 102);
            this.tbStreet.Name = "tbStreet";
            this.tbStreet.Size = new System.Drawing.Size(313, 20);
            this.tbStreet.TabIndex = 3;
            // 
            // lblPostalCode
            // 
            this.lblPostalCode.AutoSize = true;
            this.lblPostalCode.Location = new System.Drawing.Point(6, 124);
            this.lblPostalCode.Name = "lblPostalCode";
            this.lblPostalCode.Size = new System.Drawing.Size(65, 13);
            this.lblPostalCode.TabIndex = 0;
            this.lblPostalCode.Text = "Postnummer";
            // 
            // tbPostalCode
            // 
            this.tbPostalCode.Location = new System.Drawing.Point(9, 138);
            this.tbPostalCode.Name = "tbPostalCode";
            this.tbPostalCode.Size = new System.Drawing.Size(92, 20);
            this.tbPostalCode.TabIndex = 4;
            // 
            // lblPostalAddress
            // 
            this.lblPostalAddress.AutoSize = true;
            this.lblPostalAddress.Location = new System.Drawing.Point(115, 125);
            this.lblPostalAddress.Name = "lblPostalAddress";
            this.lblPostalAddress.Size = new System.Drawing.Size(21, 13);
            this.lblPostalAddress.TabIndex = 0;
            this.lblPostalAddress.Text = "Ort";
            // 
            // tbPostalAddress
            // 
            this.tbPostalAddress.Location = new System.Drawing.Point(118, 138);
            this.tbPostalAddress.Name = "tbPostalAddress";
            this.tbPostalAddress.Size = new System.Drawing.Size(204, 20);
            this.tbPostalAddress.TabIndex = 5;
            // 
            // lblPersonalId
            // 
            this.lblPersonalId.AutoSize = true;
            this.lblPersonalId.Location = new System.Drawing.Point(6, 158);
            this.lblPersonalId.Name = "lblPersonalId";
            this.lblPersonalId.Size = new System.Drawing.Size(74, 13);
            this.lblPersonalId.TabIndex = 0;
            this.lblPersonalId.Text = "Persnr./Orgnr.";
            // 
            // tbPersonalId
            // 
            this.tbPersonalId.AcceptsReturn = true;
            this.tbPersonalId.Location = new System.Drawing.Point(9, 171);
            this.tbPersonalId.Name = "tbPersonalId";
            this.tbPersonalId.Size = new System.Drawing.Size(313, 20);
            this.tbPersonalId.TabIndex = 6;
            // 
            // lblTelNo
            // 
            this.lblTelNo.AutoSize = true;
            this.lblTelNo.Location = new System.Drawing.Point(342, 23);
            this.lblTelNo.Name = "lblTelNo";
            this.lblTelNo.Size = new System.Drawing.Size(43, 13);
            this.lblTelNo.TabIndex = 0;
            this.lblTelNo.Text = "Telefon";
            // 
            // tbTelNo
            // 
            this.tbTelNo.AcceptsReturn = true;
            this.tbTelNo.Location = new System.Drawing.Point(345, 36);
            this.tbTelNo.Name = "tbTelNo";
            this.tbTelNo.Size = new System.Drawing.Size(313, 20);
            this.tbTelNo.TabIndex = 7;
            // 
            // lblMobilNo
            // 
            this.lblMobilNo.AutoSize = true;
            this.lblMobilNo.Location = new System.Drawing.Point(342, 56);
            this.lblMobilNo.Name = "lblMobilNo";
            this.lblMobilNo.Size = new System.Drawing.Size(32, 13);
            this.lblMobilNo.TabIndex = 0;
            this.lblMobilNo.Text = "Mobil";
            // 
            // tbMobilNo
            // 
            this.tbMobilNo.AcceptsReturn = true;
            this.tbMobilNo.Location = new System.Drawing.Point(345, 69);
            this.tbMobilNo.Name = "tbMobilNo";
            this.tbMobilNo.Size = new System.Drawing.Size(313, 20);
            this.tbMobilNo.TabIndex = 8;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(342, 89);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(37, 13);
            this.lblEmail.TabIndex = 0;
            this.lblEmail.Text = "E-post";
            // 
            // tbEmail
            // 
            this.tbEmail.AcceptsReturn = true;
            this.tbEmail.Location = new System.Drawing.Point(345, 102);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(313, 20);
            this.tbEmail.TabIndex = 9;
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(342, 122);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(60, 13);
            this.lblDesc.TabIndex = 0;
            this.lblDesc.Text = "Kommentar";
            // 
            // tbDesc
            // 
            this.tbDesc.AcceptsReturn = true;
            this.tbDesc.Location = new System.Drawing.Point(345, 135);
            this.tbDesc.Multiline = true;
            this.tbDesc.Name = "tbDesc";
            this.tbDesc.Size = new System.Drawing.Size(313, 56);
            this.tbDesc.TabIndex = 10;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.Color.Lavender;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.GridColor = System.Drawing.Color.LightBlue;
            this.dataGridView1.Location = new System.Drawing.Point(12, 325);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(656, 141);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_RowEnter);
            // 
            // dsCustomers
            // 
            this.dsCustomers.DataSetName = "NewDataSet";
            // 
            // btnSave
            // 
            this.btnSave.ImageIndex = 2;
            this.btnSave.ImageList = this.imageList1;
            this.btnSave.Location = new System.Drawing.Point(578, 215);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 11;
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
            this.imageList1.Images.SetKeyName(1, "edit.ICO");
            this.imageList1.Images.SetKeyName(2, "save.jpg");
            this.imageList1.Images.SetKeyName(3, "stop.ico");
            // 
            // btnDel
            // 
            this.btnDel.ImageIndex = 0;
            this.btnDel.ImageList = this.imageList1;
            this.btnDel.Location = new System.Drawing.Point(465, 215);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 27);
            this.btnDel.TabIndex = 13;
            this.btnDel.Text = "Radera";
            this.btnDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(352, 215);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 27);
            this.btnNew.TabIndex = 12;
            this.btnNew.Text = "Ny";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // cbCompany
            // 
            this.cbCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCompany.FormattingEnabled = true;
            this.cbCompany.Location = new System.Drawing.Point(12, 24);
            this.cbCompany.Name = "cbCompany";
            this.cbCompany.Size = new System.Drawing.Size(208, 21);
            this.cbCompany.TabIndex = 14;
            this.cbCompany.SelectedIndexChanged += new System.EventHandler(this.cbCompany_SelectedIndexChanged);
            // 
            // lblSelectCompany
            // 
            this.lblSelectCompany.AutoSize = true;
            this.lblSelectCompany.Location = new System.Drawing.Point(12, 8);
            this.lblSelectCompany.Name = "lblSelectCompany";
            this.lblSelectCompany.Size = new System.Drawing.Size(43, 13);
            this.lblSelectCompany.TabIndex = 15;
            this.lblSelectCompany.Text = "Företag";
            // 
            // btnCancel
            // 
            this.btnCancel.ImageIndex = 0;
            this.btnCancel.ImageList = this.imageList1;
            this.btnCancel.Location = new System.Drawing.Point(142, 215);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbCustomerData
            // 
            this.gbCustomerData.Controls.Add(this.btnChange);
            this.gbCustomerData.Controls.Add(this.tbCustomerNo);
            this.gbCustomerData.Controls.Add(this.tbCompanyName);
            this.gbCustomerData.Controls.Add(this.tbStreet);
            this.gbCustomerData.Controls.Add(this.tbPersonalId);
            this.gbCustomerData.Controls.Add(this.tbPostalAddress);
            this.gbCustomerData.Controls.Add(this.tbTelNo);
            this.gbCustomerData.Controls.Add(this.tbPostalCode);
            this.gbCustomerData.Controls.Add(this.tbDesc);
            this.gbCustomerData.Controls.Add(this.tbMobilNo);
            this.gbCustomerData.Controls.Add(this.tbEmail);
            this.gbCustomerData.Controls.Add(this.lblCustomerNo);
            this.gbCustomerData.Controls.Add(this.btnCancel);
            this.gbCustomerData.Controls.Add(this.lblCompanyName);
            this.gbCustomerData.Controls.Add(this.btnNew);
            this.gbCustomerData.Controls.Add(this.lblStreet);
            this.gbCustomerData.Controls.Add(this.btnDel);
            this.gbCustomerData.Controls.Add(this.btnSave);
            this.gbCustomerData.Controls.Add(this.lblPersonalId);
            this.gbCustomerData.Controls.Add(this.lblTelNo);
            this.gbCustomerData.Controls.Add(this.lblPostalAddress);
            this.gbCustomerData.Controls.Add(this.lblMobilNo);
            this.gbCustomerData.Controls.Add(this.lblPostalCode);
            this.gbCustomerData.Controls.Add(this.lblEmail);
            this.gbCustomerData.Controls.Add(this.lblDesc);
            this.gbCustomerData.Location = new System.Drawing.Point(3, 54);
            this.gbCustomerData.Name = "gbCustomerData";
            this.gbCustomerData.Size = new System.Drawing.Size(663, 251);
            this.gbCustomerData.TabIndex = 17;
            this.gbCustomerData.TabStop = false;
            this.gbCustomerData.Text = "Kunduppgifter";
            // 
            // btnChange
            // 
            this.btnChange.ImageIndex = 1;
            this.btnChange.ImageList = this.imageList1;
            this.btnChange.Location = new System.Drawing.Point(247, 215);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(75, 27);
            this.btnChange.TabIndex = 17;
            this.btnChange.Text = "Ändra";
            this.btnChange.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // Customers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(685, 478);
            this.Controls.Add(this.gbCustomerData);
            this.Controls.Add(this.lblSelectCompany);
            this.Controls.Add(this.cbCompany);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Customers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kundregister";
            this.Load += new System.EventHandler(this.Customers_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCustomers)).EndInit();
            this.gbCustomerData.ResumeLayout(false);
            this.gbCustomerData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCustomerNo;
        private System.Windows.Forms.TextBox tbCustomerNo;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.TextBox tbCompanyName;
        private System.Windows.Forms.Label lblStreet;
        private System.Windows.Forms.TextBox tbStreet;
        private System.Windows.Forms.Label lblPostalCode;
        private System.Windows.Forms.TextBox tbPostalCode;
        private System.Windows.Forms.Label lblPostalAddress;
        private System.Windows.Forms.TextBox tbPostalAddress;
        private System.Windows.Forms.Label lblPersonalId;
        private System.Windows.Forms.TextBox tbPersonalId;
        private System.Windows.Forms.Label lblTelNo;
        private System.Windows.Forms.TextBox tbTelNo;
        private System.Windows.Forms.Label lblMobilNo;
        private System.Windows.Forms.TextBox tbMobilNo;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.TextBox tbDesc;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnNew;
        private System.Data.DataSet dsCustomers;
        private System.Windows.Forms.ComboBox cbCompany;
        private System.Windows.Forms.Label lblSelectCompany;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbCustomerData;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.ImageList imageList1;

    }
}
