namespace se.alvotix.FreeManPlan {
    partial class SendMsg {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendMsg));
            this.btnSend = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.chklbSendTo = new System.Windows.Forms.CheckedListBox();
            this.tbMsg = new System.Windows.Forms.TextBox();
            this.lblSendTo = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblHead = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.ImageIndex = 1;
            this.btnSend.ImageList = this.imageList1;
            this.btnSend.Location = new System.Drawing.Point(475, 205);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 27);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Skicka";
            this.btnSend.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "error.ico");
            this.imageList1.Images.SetKeyName(1, "mail.ico");
            // 
            // btnCancel
            // 
            this.btnCancel.ImageIndex = 0;
            this.btnCancel.ImageList = this.imageList1;
            this.btnCancel.Location = new System.Drawing.Point(377, 205);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chklbSendTo
            // 
            this.chklbSendTo.FormattingEnabled = true;
            this.chklbSendTo.Location = new System.Drawing.Point(18, 35);
            this.chklbSendTo.Name = "chklbSendTo";
            this.chklbSendTo.Size = new System.Drawing.Size(200, 154);
            this.chklbSendTo.TabIndex = 3;
            // 
            // tbMsg
            // 
            this.tbMsg.AcceptsReturn = true;
            this.tbMsg.Location = new System.Drawing.Point(246, 35);
            this.tbMsg.MaxLength = 160;
            this.tbMsg.Multiline = true;
            this.tbMsg.Name = "tbMsg";
            this.tbMsg.Size = new System.Drawing.Size(304, 154);
            this.tbMsg.TabIndex = 4;
            // 
            // lblSendTo
            // 
            this.lblSendTo.AutoSize = true;
            this.lblSendTo.Location = new System.Drawing.Point(18, 16);
            this.lblSendTo.Name = "lblSendTo";
            this.lblSendTo.Size = new System.Drawing.Size(52, 13);
            this.lblSendTo.TabIndex = 5;
            this.lblSendTo.Text = "Skicka till";
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(243, 16);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(66, 13);
            this.lblMsg.TabIndex = 5;
            this.lblMsg.Text = "Meddelande";
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new System.Drawing.Point(18, 215);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(235, 13);
            this.lblHead.TabIndex = 6;
            this.lblHead.Text = "Skickade SMS debiteras enligt gällande prislista.";
            // 
            // SendMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(576, 261);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblSendTo);
            this.Controls.Add(this.tbMsg);
            this.Controls.Add(this.chklbSendTo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SendMsg";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Skicka SMS";
            this.Load += new System.EventHandler(this.SendMsg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckedListBox chklbSendTo;
        private System.Windows.Forms.TextBox tbMsg;
        private System.Windows.Forms.Label lblSendTo;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblHead;
        private System.Windows.Forms.ImageList imageList1;
    }
}
