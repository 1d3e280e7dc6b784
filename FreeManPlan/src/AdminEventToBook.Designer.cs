namespace se.alvotix.FreeManPlan {
    partial class AdminEventToBook {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lblProject = new System.Windows.Forms.Label();
            this.tbProject = new System.Windows.Forms.TextBox();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.cbCustomer = new System.Windows.Forms.ComboBox();
            this.lblColor = new System.Windows.Forms.Label();
            this.panelColor = new System.Windows.Forms.Panel();
            this.btnColor = new System.Windows.Forms.Button();
            this.picColor = new System.Windows.Forms.ColorDialog();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lblNeed = new System.Windows.Forms.Label();
            this.cbNeed = new System.Windows.Forms.ComboBox();
            this.dgReq = new System.Windows.Forms.DataGridView();
            this.TypeOfReqId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NoOfReq = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NoOfBooked = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FromTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ToTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddNeed = new System.Windows.Forms.Button();
            this.btnDelNeed = new System.Windows.Forms.Button();
            this.btnBookEmp = new System.Windows.Forms.Button();
            this.btnSendMsg = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgReq)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Namn";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(100, 12);
            this.tbName.MaxLength = 255;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(200, 20);
            this.tbName.TabIndex = 0;
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(330, 15);
            this.lblProject.Name = "lblProject";
            this.lblProject.Text = "Projekt";
            // 
            // tbProject
            // 
            this.tbProject.Location = new System.Drawing.Point(420, 12);
            this.tbProject.MaxLength = 255;
            this.tbProject.Name = "tbProject";
            this.tbProject.Size = new System.Drawing.Size(200, 20);
            this.tbProject.TabIndex = 1;
            // 
            // lblCustomer
            // 
            this.lblCustomer.AutoSize = true;
            this.lblCustomer.Location = new System.Drawing.Point(12, 41);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Text = "Bokad kund";
            // 
            // cbCustomer
            // 
            this.cbCustomer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCustomer.Location = new System.Drawing.Point(100, 38);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Size = new System.Drawing.Size(200, 21);
            this.cbCustomer.TabIndex = 2;
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new System.Drawing.Point(330, 41);
            this.lblColor.Name = "lblColor";
            this.lblColor.Text = "Chemafärg";
            // 
            // panelColor
            // 
            this.panelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColor.Location = new System.Drawing.Point(420, 38);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(30, 21);
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(460, 36);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(97, 25);
            this.btnColor.TabIndex = 3;
            this.btnColor.Text = "byt färg ...";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(12, 67);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Text = "Från";
            // 
            // dtpFrom
            // 
            this.dtpFrom.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(100, 64);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(200, 20);
            this.dtpFrom.TabIndex = 4;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(330, 67);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "Till";
            // 
            // dtpTo
            // 
            this.dtpTo.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(420, 64);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(200, 20);
            this.dtpTo.TabIndex = 5;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 93);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Beskrivning";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(100, 90);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(520, 45);
            this.tbDescription.TabIndex = 6;
            // 
            // lblNeed
            // 
            this.lblNeed.AutoSize = true;
            this.lblNeed.Location = new System.Drawing.Point(12, 145);
            this.lblNeed.Name = "lblNeed";
            this.lblNeed.Text = "Behov";
            // 
            // cbNeed
            // 
            this.cbNeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNeed.Location = new System.Drawing.Point(100, 142);
            this.cbNeed.Name = "cbNeed";
            this.cbNeed.Size = new System.Drawing.Size(200, 21);
            this.cbNeed.TabIndex = 7;
            this.cbNeed.SelectedIndexChanged += new System.EventHandler(this.cbNeed_SelectedIndexChanged);
            // 
            // dgReq
            // 
            this.dgReq.AllowUserToAddRows = false;
            this.dgReq.AllowUserToDeleteRows = false;
            this.dgReq.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgReq.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TypeOfReqId,
            this.NoOfReq,
            this.NoOfBooked,
            this.FromTime,
            this.ToTime});
            this.dgReq.Location = new System.Drawing.Point(12, 169);
            this.dgReq.MultiSelect = false;
            this.dgReq.Name = "dgReq";
            this.dgReq.RowHeadersVisible = false;
            this.dgReq.Size = new System.Drawing.Size(608, 194);
            this.dgReq.TabIndex = 8;
            this.dgReq.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgReq_CellFormatting);
            this.dgReq.CurrentCellChanged += new System.EventHandler(this.dgReq_CurrentCellChanged);
            // 
            // TypeOfReqId
            // 
            this.TypeOfReqId.DataPropertyName = "TypeOfReqId";
            this.TypeOfReqId.HeaderText = "Behov";
            this.TypeOfReqId.Name = "TypeOfReqId";
            this.TypeOfReqId.ReadOnly = true;
            this.TypeOfReqId.Width = 180;
            // 
            // NoOfReq
            // 
            this.NoOfReq.DataPropertyName = "NoOfReq";
            this.NoOfReq.HeaderText = "Antal";
            this.NoOfReq.Name = "NoOfReq";
            this.NoOfReq.Width = 60;
            // 
            // NoOfBooked
            // 
            this.NoOfBooked.DataPropertyName = "NoOfBooked";
            this.NoOfBooked.HeaderText = "Bokad";
            this.NoOfBooked.Name = "NoOfBooked";
            this.NoOfBooked.ReadOnly = true;
            this.NoOfBooked.Width = 60;
            // 
            // FromTime
            // 
            this.FromTime.DataPropertyName = "FromTime";
            this.FromTime.DefaultCellStyle.Format = "yyyy-MM-dd HH:mm";
            this.FromTime.HeaderText = "Från";
            this.FromTime.Name = "FromTime";
            this.FromTime.Width = 150;
            // 
            // ToTime
            // 
            this.ToTime.DataPropertyName = "ToTime";
            this.ToTime.DefaultCellStyle.Format = "yyyy-MM-dd HH:mm";
            this.ToTime.HeaderText = "Till";
            this.ToTime.Name = "ToTime";
            this.ToTime.Width = 150;
            // 
            // btnAddNeed
            // 
            this.btnAddNeed.Location = new System.Drawing.Point(12, 370);
            this.btnAddNeed.Name = "btnAddNeed";
            this.btnAddNeed.Size = new System.Drawing.Size(80, 25);
            this.btnAddNeed.TabIndex = 9;
            this.btnAddNeed.Text = "Lägg till";
            this.btnAddNeed.UseVisualStyleBackColor = true;
            this.btnAddNeed.Click += new System.EventHandler(this.btnAddNeed_Click);
            // 
            // btnDelNeed
            // 
            this.btnDelNeed.Location = new System.Drawing.Point(100, 370);
            this.btnDelNeed.Name = "btnDelNeed";
            this.btnDelNeed.Size = new System.Drawing.Size(80, 25);
            this.btnDelNeed.TabIndex = 10;
            this.btnDelNeed.Text = "Ta bort";
            this.btnDelNeed.UseVisualStyleBackColor = true;
            this.btnDelNeed.Click += new System.EventHandler(this.btnDelNeed_Click);
            // 
            // btnBookEmp
            // 
            this.btnBookEmp.Location = new System.Drawing.Point(330, 370);
            this.btnBookEmp.Name = "btnBookEmp";
            this.btnBookEmp.Size = new System.Drawing.Size(140, 25);
            this.btnBookEmp.TabIndex = 11;
            this.btnBookEmp.Text = "Boka personal";
            this.btnBookEmp.UseVisualStyleBackColor = true;
            this.btnBookEmp.Click += new System.EventHandler(this.btnBookEmp_Click);
            // 
            // btnSendMsg
            // 
            this.btnSendMsg.Location = new System.Drawing.Point(480, 370);
            this.btnSendMsg.Name = "btnSendMsg";
            this.btnSendMsg.Size = new System.Drawing.Size(140, 25);
            this.btnSendMsg.TabIndex = 12;
            this.btnSendMsg.Text = "Skicka bekräftelse";
            this.btnSendMsg.UseVisualStyleBackColor = true;
            this.btnSendMsg.Click += new System.EventHandler(this.btnSendMsg_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(12, 420);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(80, 27);
            this.btnPrint.TabIndex = 13;
            this.btnPrint.Text = "Skriv ut";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(100, 420);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(80, 27);
            this.btnDelete.TabIndex = 14;
            this.btnDelete.Text = "Radera";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(450, 420);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 27);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Spara";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(540, 420);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AdminEventToBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(632, 460);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.tbProject);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.cbCustomer);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.panelColor);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.lblNeed);
            this.Controls.Add(this.cbNeed);
            this.Controls.Add(this.dgReq);
            this.Controls.Add(this.btnAddNeed);
            this.Controls.Add(this.btnDelNeed);
            this.Controls.Add(this.btnBookEmp);
            this.Controls.Add(this.btnSendMsg);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AdminEventToBook";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Event";
            this.Load += new System.EventHandler(this.AdminEventToBook_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgReq)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.TextBox tbProject;
        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.ComboBox cbCustomer;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.Panel panelColor;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.ColorDialog picColor;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label lblNeed;
        private System.Windows.Forms.ComboBox cbNeed;
        private System.Windows.Forms.DataGridView dgReq;
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeOfReqId;
        private System.Windows.Forms.DataGridViewTextBoxColumn NoOfReq;
        private System.Windows.Forms.DataGridViewTextBoxColumn NoOfBooked;
        private System.Windows.Forms.DataGridViewTextBoxColumn FromTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ToTime;
        private System.Windows.Forms.Button btnAddNeed;
        private System.Windows.Forms.Button btnDelNeed;
        private System.Windows.Forms.Button btnBookEmp;
        private System.Windows.Forms.Button btnSendMsg;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
