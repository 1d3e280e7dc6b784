namespace se.alvotix.FreeManPlan
{
    partial class SendMsgOrConfirmation
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendMsgOrConfirmation));
            this.btnSendMsg = new System.Windows.Forms.Button();
            this.rbSendConfirmation = new System.Windows.Forms.RadioButton();
            this.rbSendMsg = new System.Windows.Forms.RadioButton();
            this.dgEmployees = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FirstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TelNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MobilNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Email = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InaccessibleCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InacessibleFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InaccessibleTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbMsg = new System.Windows.Forms.TextBox();
            this.lblMsg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgEmployees)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSendMsg
            // 
            this.btnSendMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendMsg.Location = new System.Drawing.Point(540, 463);
            this.btnSendMsg.Name = "btnSendMsg";
            this.btnSendMsg.Size = new System.Drawing.Size(91, 23);
            this.btnSendMsg.TabIndex = 11;
            this.btnSendMsg.Text = "Skicka";
            this.btnSendMsg.UseVisualStyleBackColor = true;
            this.btnSendMsg.Click += new System.EventHandler(this.btnSendMsg_Click);
            // 
            // rbSendConfirmation
            // 
            this.rbSendConfirmation.AutoSize = true;
            this.rbSendConfirmation.Checked = true;
            this.rbSendConfirmation.Location = new System.Drawing.Point(12, 9);
            this.rbSendConfirmation.Name = "rbSendConfirmation";
            this.rbSendConfirmation.Size = new System.Drawing.Size(113, 17);
            this.rbSendConfirmation.TabIndex = 10;
            this.rbSendConfirmation.TabStop = true;
            this.rbSendConfirmation.Text = "Skicka bekräftelse";
            this.rbSendConfirmation.UseVisualStyleBackColor = true;
            this.rbSendConfirmation.CheckedChanged += new System.EventHandler(this.rbSendConfirmation_CheckedChanged);
            // 
            // rbSendMsg
            // 
            this.rbSendMsg.AutoSize = true;
            this.rbSendMsg.Location = new System.Drawing.Point(12, 32);
            this.rbSendMsg.Name = "rbSendMsg";
            this.rbSendMsg.Size = new System.Drawing.Size(119, 17);
            this.rbSendMsg.TabIndex = 9;
            this.rbSendMsg.Text = "Skicka meddelande";
            this.rbSendMsg.UseVisualStyleBackColor = true;
            // 
            // dgEmployees
            // 
            this.dgEmployees.AllowUserToAddRows = false;
            this.dgEmployees.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dgEmployees.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgEmployees.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dgEmployees.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgEmployees.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.FirstName,
            this.LastName,
            this.TelNo,
            this.MobilNo,
            this.Email,
            this.InaccessibleCode,
            this.InacessibleFrom,
            this.InaccessibleTo,
            this.UserId});
            this.dgEmployees.Location = new System.Drawing.Point(12, 58);
            this.dgEmployees.Name = "dgEmployees";
            this.dgEmployees.RowHeadersVisible = false;
            this.dgEmployees.Size = new System.Drawing.Size(620, 172);
            this.dgEmployees.TabIndex = 6;
            // 
            // Selected
            // 
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            // 
            // FirstName
            // 
            this.FirstName.DataPropertyName = "FirstName";
            this.FirstName.HeaderText = "Förnamn";
            this.FirstName.Name = "FirstName";
            // 
            // LastName
            // 
            this.LastName.DataPropertyName = "LastName";
            this.LastName.HeaderText = "Efternamn";
            this.LastName.Name = "LastName";
            // 
            // TelNo
            // 
            this.TelNo.DataPropertyName = "TelNo";
            this.TelNo.HeaderText = "Telefon";
            this.TelNo.Name = "TelNo";
            // 
            // MobilNo
            // 
            this.MobilNo.DataPropertyName = "MobilNo";
            this.MobilNo.HeaderText = "Mobil";
            this.MobilNo.Name = "MobilNo";
            // 
            // Email
            // 
            this.Email.DataPropertyName = "Email";
            this.Email.HeaderText = "Epost";
            this.Email.Name = "Email";
            // 
            // InaccessibleCode
            // 
            this.InaccessibleCode.DataPropertyName = "InaccessibleCode";
            this.InaccessibleCode.HeaderText = "InaccessibleCode";
            this.InaccessibleCode.Name = "InaccessibleCode";
            this.InaccessibleCode.Visible = false;
            // 
            // InacessibleFrom
            // 
            this.InacessibleFrom.DataPropertyName = "InaccessibleFrom";
            this.InacessibleFrom.HeaderText = "InacessibleFrom";
            this.InacessibleFrom.Name = "InacessibleFrom";
            this.InacessibleFrom.Visible = false;
            // 
            // InaccessibleTo
            // 
            this.InaccessibleTo.DataPropertyName = "InaccessibleTo";
            this.InaccessibleTo.HeaderText = "InaccessibleTo";
            this.InaccessibleTo.Name = "InaccessibleTo";
            this.InaccessibleTo.Visible = false;
            // 
            // UserId
            // 
            this.UserId.DataPropertyName = "UserId";
            this.UserId.HeaderText = "UserId";
            this.UserId.Name = "UserId";
            this.UserId.Visible = false;
            // 
            // tbMsg
            // 
            this.tbMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMsg.Location = new System.Drawing.Point(12, 260);
            this.tbMsg.Multiline = true;
            this.tbMsg.Name = "tbMsg";
            this.tbMsg.Size = new System.Drawing.Size(619, 180);
            this.tbMsg.TabIndex = 12;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(12, 241);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(66, 13);
            this.lblMsg.TabIndex = 13;
            this.lblMsg.Text = "Meddelande";
            // 
            // SendMsgOrConfirmation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(663, 515);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.tbMsg);
            this.Controls.Add(this.btnSendMsg);
            this.Controls.Add(this.rbSendConfirmation);
            this.Controls.Add(this.rbSendMsg);
            this.Controls.Add(this.dgEmployees);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SendMsgOrConfirmation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Skicka bekräftelse";
            this.Load += new System.EventHandler(this.SendMsgOrConfirmation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgEmployees)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSendMsg;
        private System.Windows.Forms.RadioButton rbSendConfirmation;
        private System.Windows.Forms.RadioButton rbSendMsg;
        private System.Windows.Forms.DataGridView dgEmployees;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn FirstName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastName;
        private System.Windows.Forms.DataGridViewTextBoxColumn TelNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn MobilNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Email;
        private System.Windows.Forms.DataGridViewTextBoxColumn InaccessibleCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn InacessibleFrom;
        private System.Windows.Forms.DataGridViewTextBoxColumn InaccessibleTo;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserId;
        private System.Windows.Forms.TextBox tbMsg;
        private System.Windows.Forms.Label lblMsg;
    }
}
