/*
 * Shows a fixed-size, borderless, topmost dialog with the company name, licence key, client
 * version and customer number, all taken from the shared StartMDI.settings. The constructor only
 * builds the controls. About_Load fills the values and asks clLic to split the licence string when
 * one is set. It then replaces the designer texts with texts from clCulture through SetTextOnForm.
 * Errors on that path are written to StartMDI.log and shown in a message box, and the close button
 * is the only control that acts.
 */
#region Using directives

using System;
using System.Data.SqlClient;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion


namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Info om program.
    /// </summary>
    public class About : System.Windows.Forms.Form
	{

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label tbProductName;
        private System.Windows.Forms.Label tbContact;
        private System.Windows.Forms.Label lblLic;
        private System.Windows.Forms.Label tbLic;
        private System.Windows.Forms.Label tbVersion;
        private System.Windows.Forms.Label lblCustomerId;

        /// <summary>
        /// Field initialisers run before the constructor body, so lang is ready in About_Load and
        /// in its catch block.
        /// </summary>
        clCulture lang = new clCulture();
        private System.Windows.Forms.Label tbCustomerNo;
        private System.Windows.Forms.Label tbCompany;
        private System.Windows.Forms.Label lblCompany;

		/// <summary>
		/// Builds the controls only. Values and translated texts are set in About_Load, which
		/// WinForms raises just before the form is first shown, so the settings are read then
		/// rather than at construction.
		/// </summary>
		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Stäng denna form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // The dialog edits nothing, so closing it needs no save or confirmation step.
            Close();
        }

        /// <summary>
        /// onload event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void About_Load(object sender, System.EventArgs e)
        {
            // Any failure while reading settings, the licence or the texts is logged and shown,
            // and the dialog still opens with whatever was filled in.
            try
            {
                // Logged first, so the log records that the dialog was opened even when a later
                // step throws.
                StartMDI.log.writeToLog("Begin About - About_Load");
				
                // Values are filled before the labels are translated. An exception here skips
                // SetTextOnForm and leaves the designer texts on the labels.
                tbCompany.Text = StartMDI.settings.Company;

                // The raw licence string is displayed as it is, and the same value is parsed
                // further down for the customer number.
                tbLic.Text = StartMDI.settings.Lic;

                // The version shown is the one held in the settings.
                tbVersion.Text = StartMDI.settings.ClientVersion;

                // Hämta värden från licens
                if (StartMDI.settings.Lic != "")
                {
                    clLic Lic = new clLic();
                    // Stays 0, and is shown as 0, unless getLicValues assigns it.
                    int Customer = 0;
                    string Type = "";
                    string Version = "";
                    string StartDate = "";
                    // Results come back through the ref arguments. C# requires them to be assigned
                    // before the call, which is why each local starts with a default.
                    Lic.getLicValues(StartMDI.settings.Lic, ref Customer, ref Type, ref Version, ref StartDate);
                    // Written after the call, so this entry appears only when getLicValues
                    // returned without throwing.
                    StartMDI.log.writeToLog("Begin StartMdi - About_Load - getLicValues");
					// Of the licence values, only the customer number is displayed.
					tbCustomerNo.Text = Customer.ToString();
                }
                else
				{
					// Without a licence key the customer number is left blank rather than showing
					// 0.
					tbCustomerNo.Text = "";
				}
				
				//
                // Sätt texter på formen
                //
                SetTextOnForm();

            }
            catch (Exception myException)
            {
                StartMDI.log.writeToLog("Exception:" + myException.Message);
                // The caption is text 1144 in the current language followed by the handler name.
                // The message box is modal, so the Load handler does not return until the user
                // dismisses it.
                MessageBox.Show(myException.Message, lang.getLngString(1144, StartMDI.settings.Language) + " About_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces the designer texts with texts in StartMDI.settings.Language. tbProductName and
        /// tbContact are not touched and keep their designer text.
        /// </summary>
        private void SetTextOnForm()
        {
            // Each text is fetched by a fixed number in the language held in
            // StartMDI.settings.Language. Number 1046 is also used for the close button of
            // ShowSpellProperties, so both dialogs show the same word.
            btnClose.Text = lang.getLngString(1046, StartMDI.settings.Language);
            lblCompany.Text = lang.getLngString(1002, StartMDI.settings.Language);
            lblContact.Text = lang.getLngString(1049, StartMDI.settings.Language);
            lblCustomerId.Text = lang.getLngString(1018, StartMDI.settings.Language);            
            lblLic.Text = lang.getLngString(1019, StartMDI.settings.Language);
            lblProductName.Text = lang.getLngString(1047, StartMDI.settings.Language);
            lblVersion.Text = lang.getLngString(1041, StartMDI.settings.Language);
            this.Text = lang.getLngString(1048, StartMDI.settings.Language);
		}


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never creates the container, so components stays null and
            // this check keeps Dispose from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose disposes the child controls added to Controls, so the labels and
            // pictures need no separate handling here.
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblContact = new System.Windows.Forms.Label();
            this.tbProductName = new System.Windows.Forms.Label();
            this.tbContact = new System.Windows.Forms.Label();
            this.lblLic = new System.Windows.Forms.Label();
            this.tbLic = new System.Windows.Forms.Label();
            this.tbVersion = new System.Windows.Forms.Label();
            this.lblCustomerId = new System.Windows.Forms.Label();
            this.tbCustomerNo = new System.Windows.Forms.Label();
            this.tbCompany = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(ImgRes.ManPlanLogo));
            this.pictureBox1.Location = new System.Drawing.Point(78, -3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(473, 72);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(476, 249);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Stäng";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(ImgRes.logo));
            this.pictureBox2.Location = new System.Drawing.Point(184, 57);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(229, 86);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(30, 205);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(45, 13);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "Version:";
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Location = new System.Drawing.Point(30, 153);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(47, 13);
            this.lblProductName.TabIndex = 3;
            this.lblProductName.Text = "Produkt:";
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.Location = new System.Drawing.Point(30, 231);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(53, 13);
            this.lblContact.TabIndex = 3;
            this.lblContact.Text = "Kontakta:";
            // 
            // tbProductName
            // 
            this.tbProductName.AutoSize = true;
            this.tbProductName.Location = new System.Drawing.Point(153, 153);
            this.tbProductName.Name = "tbProductName";
            this.tbProductName.Size = new System.Drawing.Size(92, 13);
            this.tbProductName.TabIndex = 4;
            this.tbProductName.Text = "ManPlan Desktop";
            // 
            // tbContact
            // 
            this.tbContact.AutoSize = true;
            this.tbContact.Location = new System.Drawing.Point(153, 231);
            this.tbContact.Name = "tbContact";
            this.tbContact.Size = new System.Drawing.Size(89, 13);
            this.tbContact.TabIndex = 4;
            this.tbContact.Text = "info@planner.example";
            // 
            // lblLic
            // 
            this.lblLic.AutoSize = true;
            this.lblLic.Location = new System.Drawing.Point(31, 255);
            this.lblLic.Name = "lblLic";
            this.lblLic.Size = new System.Drawing.Size(69, 13);
            this.lblLic.TabIndex = 3;
            this.lblLic.Text = "Licensnyckel";
            // 
            // tbLic
            // 
            this.tbLic.AutoSize = true;
            this.tbLic.Location = new System.Drawing.Point(153, 257);
            this.tbLic.Name = "tbLic";
            this.tbLic.Size = new System.Drawing.Size(0, 13);
            this.tbLic.TabIndex = 3;
            // 
            // tbVersion
            // 
            this.tbVersion.AutoSize = true;
            this.tbVersion.Location = new System.Drawing.Point(156, 205);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Size = new System.Drawing.Size(0, 13);
            this.tbVersion.TabIndex = 5;
            // 
            // lblCustomerId
            // 
            this.lblCustomerId.AutoSize = true;
            this.lblCustomerId.Location = new System.Drawing.Point(31, 278);
            this.lblCustomerId.Name = "lblCustomerId";
            this.lblCustomerId.Size = new System.Drawing.Size(69, 13);
            this.lblCustomerId.TabIndex = 6;
            this.lblCustomerId.Text = "Kundnummer";
            // 
            // tbCustomerNo
            // 
            this.tbCustomerNo.AutoSize = true;
            this.tbCustomerNo.Location = new System.Drawing.Point(156, 278);
            this.tbCustomerNo.Name = "tbCustomerNo";
            this.tbCustomerNo.Size = new System.Drawing.Size(0, 13);
            this.tbCustomerNo.TabIndex = 7;
            // 
            // tbCompany
            // 
            this.tbCompany.AutoSize = true;
            this.tbCompany.Location = new System.Drawing.Point(156, 179);
            this.tbCompany.Name = "tbCompany";
            this.tbCompany.Size = new System.Drawing.Size(0, 13);
            this.tbCompany.TabIndex = 11;
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(31, 179);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(46, 13);
            this.lblCompany.TabIndex = 10;
            this.lblCompany.Text = "Företag:";
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(615, 300);
            this.Controls.Add(this.tbCompany);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.tbCustomerNo);
            this.Controls.Add(this.lblCustomerId);
            this.Controls.Add(this.tbVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.tbContact);
            this.Controls.Add(this.tbProductName);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblLic);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tbLic);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(615, 300);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(615, 300);
            this.Name = "About";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Om ManPlan";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.About_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

}
