    /*
     * Displays the stored properties of one clSpell, passed to the constructor, in a fixed dialog
     * of read-only labels. The constructor builds the controls and translates the captions through
     * clCulture in SetTextOnForm. It then copies the times, comment, timestamps, customer, name,
     * resource and four break intervals into the value labels. Any exception is logged to
     * StartMDI.log and shown to the user, and the form is still returned. The image list that
     * decorates the close button belongs to the components container, which Dispose releases.
     */
    #region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion


namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Visa informationen om ett arbetspass
    /// </summary>
    public class ShowSpellProperties : System.Windows.Forms.Form
	{
        /// <summary>
        /// Created in InitializeComponent. It owns imageList1, so disposing it also releases the
        /// close-button images.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shows image 0 of imageList1 before its text. The text itself is replaced in
        /// SetTextOnForm.
        /// </summary>
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblFromTime;
        private System.Windows.Forms.Label lblToTime;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Label lblCreated;
        private System.Windows.Forms.Label lblUpdated;
        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.Label lblSpellName;
        /// <summary>
        /// Value labels with no designer text. The constructor fills them from the clSpell.
        /// </summary>
        private System.Windows.Forms.Label tbFromTime;
        private System.Windows.Forms.Label tbToTime;
        private System.Windows.Forms.Label tbComment;
        private System.Windows.Forms.Label tbCreated;
        private System.Windows.Forms.Label tbUpdated;
        private System.Windows.Forms.Label tbCustomer;
        private System.Windows.Forms.Label tbSpellName;
        private System.Windows.Forms.Label lblBookedOn;
        /// <summary>
        /// Receives sp.ResourseName and sits beside lblBookedOn.
        /// </summary>
        private System.Windows.Forms.Label tbBooktOn;
        private System.Windows.Forms.Label lblBreake1;
        private System.Windows.Forms.Label tbBreak1;
        private System.Windows.Forms.Label lblBreak2;
        private System.Windows.Forms.Label tbBreak2;
        private System.Windows.Forms.Label lblBreak3;
        private System.Windows.Forms.Label tbBreak3;
        private System.Windows.Forms.Label lblBreak4;
        private System.Windows.Forms.Label tbBreak4;
        /// <summary>
        /// Loaded from the form's resource file. Its single entry at index 0 is the image btnClose
        /// refers to.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Labels and the button are disposed by base.Dispose through Controls. Only the
            // components container is disposed here.
            if( disposing )
            {
                // The check matters because the constructor catches an exception from the log call
                // made before InitializeComponent, which would leave components null.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true, so the base Form always completes its own
            // cleanup.
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowSpellProperties));
            this.btnClose = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblFromTime = new System.Windows.Forms.Label();
            this.lblToTime = new System.Windows.Forms.Label();
            this.lblComment = new System.Windows.Forms.Label();
            this.lblCreated = new System.Windows.Forms.Label();
            this.lblUpdated = new System.Windows.Forms.Label();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.lblSpellName = new System.Windows.Forms.Label();
            this.tbFromTime = new System.Windows.Forms.Label();
            this.tbToTime = new System.Windows.Forms.Label();
            this.tbComment = new System.Windows.Forms.Label();
            this.tbCreated = new System.Windows.Forms.Label();
            this.tbUpdated = new System.Windows.Forms.Label();
            this.tbCustomer = new System.Windows.Forms.Label();
            this.tbSpellName = new System.Windows.Forms.Label();
            this.lblBookedOn = new System.Windows.Forms.Label();
            this.tbBooktOn = new System.Windows.Forms.Label();
            this.lblBreake1 = new System.Windows.Forms.Label();
            this.tbBreak1 = new System.Windows.Forms.Label();
            this.lblBreak2 = new System.Windows.Forms.Label();
            this.tbBreak2 = new System.Windows.Forms.Label();
            this.lblBreak3 = new System.Windows.Forms.Label();
            this.tbBreak3 = new System.Windows.Forms.Label();
            this.lblBreak4 = new System.Windows.Forms.Label();
            this.tbBreak4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.ImageIndex = 0;
            this.btnClose.ImageList = this.imageList1;
            this.btnClose.Location = new System.Drawing.Point(142, 212);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 27);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Stäng";
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "error.ico");
            // 
            // lblFromTime
            // 
            this.lblFromTime.AutoSize = true;
            this.lblFromTime.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblFromTime.Location = new System.Drawing.Point(13, 13);
            this.lblFromTime.Name = "lblFromTime";
            this.lblFromTime.Size = new System.Drawing.Size(28, 13);
            this.lblFromTime.TabIndex = 1;
            this.lblFromTime.Text = "Från";
            // 
            // lblToTime
            // 
            this.lblToTime.AutoSize = true;
            this.lblToTime.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblToTime.Location = new System.Drawing.Point(13, 28);
            this.lblToTime.Name = "lblToTime";
            this.lblToTime.Size = new System.Drawing.Size(20, 13);
            this.lblToTime.TabIndex = 1;
            this.lblToTime.Text = "Till";
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblComment.Location = new System.Drawing.Point(14, 43);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(59, 13);
            this.lblComment.TabIndex = 1;
            this.lblComment.Tag = "";
            this.lblComment.Text = "Information";
            // 
            // lblCreated
            // 
            this.lblCreated.AutoSize = true;
            this.lblCreated.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblCreated.Location = new System.Drawing.Point(14, 165);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new System.Drawing.Size(44, 13);
            this.lblCreated.TabIndex = 1;
            this.lblCreated.Text = "Skapad";
            // 
            // lblUpdated
            // 
            this.lblUpdated.AutoSize = true;
            this.lblUpdated.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblUpdated.Location = new System.Drawing.Point(14, 181);
            this.lblUpdated.Name = "lblUpdated";
            this.lblUpdated.Size = new System.Drawing.Size(76, 13);
            this.lblUpdated.TabIndex = 1;
            this.lblUpdated.Text = "Senast ändrad";
            // 
            // lblCustomer
            // 
            this.lblCustomer.AutoSize = true;
            this.lblCustomer.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblCustomer.Location = new System.Drawing.Point(13, 58);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(65, 13);
            this.lblCustomer.TabIndex = 1;
            this.lblCustomer.Text = "Bokad kund";
            // 
            // lblSpellName
            // 
            this.lblSpellName.AutoSize = true;
            this.lblSpellName.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblSpellName.Location = new System.Drawing.Point(13, 73);
            this.lblSpellName.Name = "lblSpellName";
            this.lblSpellName.Size = new System.Drawing.Size(35, 13);
            this.lblSpellName.TabIndex = 1;
            this.lblSpellName.Text = "Namn";
            // 
            // tbFromTime
            // 
            this.tbFromTime.AutoSize = true;
            this.tbFromTime.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbFromTime.ForeColor = System.Drawing.Color.Blue;
            this.tbFromTime.Location = new System.Drawing.Point(138, 13);
            this.tbFromTime.Name = "tbFromTime";
            this.tbFromTime.Size = new System.Drawing.Size(0, 13);
            this.tbFromTime.TabIndex = 1;
            // 
            // tbToTime
            // 
            this.tbToTime.AutoSize = true;
            this.tbToTime.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbToTime.ForeColor = System.Drawing.Color.Blue;
            this.tbToTime.Location = new System.Drawing.Point(138, 28);
            this.tbToTime.Name = "tbToTime";
            this.tbToTime.Size = new System.Drawing.Size(0, 13);
            this.tbToTime.TabIndex = 1;
            // 
            // tbComment
            // 
            this.tbComment.AutoSize = true;
            this.tbComment.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbComment.ForeColor = System.Drawing.Color.Blue;
            this.tbComment.Location = new System.Drawing.Point(139, 43);
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(0, 13);
            this.tbComment.TabIndex = 1;
            // 
            // tbCreated
            // 
            this.tbCreated.AutoSize = true;
            this.tbCreated.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbCreated.ForeColor = System.Drawing.Color.Blue;
            this.tbCreated.Location = new System.Drawing.Point(139, 165);
            this.tbCreated.Name = "tbCreated";
            this.tbCreated.Size = new System.Drawing.Size(0, 13);
            this.tbCreated.TabIndex = 1;
            // 
            // tbUpdated
            // 
            this.tbUpdated.AutoSize = true;
            this.tbUpdated.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbUpdated.ForeColor = System.Drawing.Color.Blue;
            this.tbUpdated.Location = new System.Drawing.Point(139, 181);
            this.tbUpdated.Name = "tbUpdated";
            this.tbUpdated.Size = new System.Drawing.Size(0, 13);
            this.tbUpdated.TabIndex = 1;
            // 
            // tbCustomer
            // 
            this.tbCustomer.AutoSize = true;
            this.tbCustomer.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbCustomer.ForeColor = System.Drawing.Color.Blue;
            this.tbCustomer.Location = new System.Drawing.Point(138, 58);
            this.tbCustomer.Name = "tbCustomer";
            this.tbCustomer.Size = new System.Drawing.Size(0, 13);
            this.tbCustomer.TabIndex = 1;
            // 
            // tbSpellName
            // 
            this.tbSpellName.AutoSize = true;
            this.tbSpellName.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbSpellName.ForeColor = System.Drawing.Color.Blue;
            this.tbSpellName.Location = new System.Drawing.Point(138, 73);
            this.tbSpellName.Name = "tbSpellName";
            this.tbSpellName.Size = new System.Drawing.Size(0, 13);
            this.tbSpellName.TabIndex = 1;
            // 
            // lblBookedOn
            // 
            this.lblBookedOn.AutoSize = true;
            this.lblBookedOn.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblBookedOn.Location = new System.Drawing.Point(14, 88);
            this.lblBookedOn.Name = "lblBookedOn";
            this.lblBookedOn.Size = new System.Drawing.Size(53, 13);
            this.lblBookedOn.TabIndex = 1;
            this.lblBookedOn.Text = "Bokad på";
            // 
            // tbBooktOn
            // 
            this.tbBooktOn.AutoSize = true;
            this.tbBooktOn.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbBooktOn.ForeColor = System.Drawing.Color.Blue;
            this.tbBooktOn.Location = new System.Drawing.Point(139, 88);
            this.tbBooktOn.Name = "tbBooktOn";
            this.tbBooktOn.Size = new System.Drawing.Size(0, 13);
            this.tbBooktOn.TabIndex = 1;
            // 
            // lblBreake1
            // 
            this.lblBreake1.AutoSize = true;
            this.lblBreake1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblBreake1.Location = new System.Drawing.Point(13, 104);
            this.lblBreake1.Name = "lblBreake1";
            this.lblBreake1.Size = new System.Drawing.Size(38, 13);
            this.lblBreake1.TabIndex = 1;
            this.lblBreake1.Text = "Rast 1";
            // 
            // tbBreak1
            // 
            this.tbBreak1.AutoSize = true;
            this.tbBreak1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbBreak1.ForeColor = System.Drawing.Color.Blue;
            this.tbBreak1.Location = new System.Drawing.Point(138, 104);
            this.tbBreak1.Name = "tbBreak1";
            this.tbBreak1.Size = new System.Drawing.Size(0, 13);
            this.tbBreak1.TabIndex = 1;
            // 
            // lblBreak2
            // 
            this.lblBreak2.AutoSize = true;
            this.lblBreak2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblBreak2.Location = new System.Drawing.Point(14, 119);
            this.lblBreak2.Name = "lblBreak2";
            this.lblBreak2.Size = new System.Drawing.Size(38, 13);
            this.lblBreak2.TabIndex = 1;
            this.lblBreak2.Text = "Rast 2";
            // 
            // tbBreak2
            // 
            this.tbBreak2.AutoSize = true;
            this.tbBreak2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbBreak2.ForeColor = System.Drawing.Color.Blue;
            this.tbBreak2.Location = new System.Drawing.Point(139, 119);
            this.tbBreak2.Name = "tbBreak2";
            this.tbBreak2.Size = new System.Drawing.Size(0, 13);
            this.tbBreak2.TabIndex = 1;
            // 
            // lblBreak3
            // 
            this.lblBreak3.AutoSize = true;
            this.lblBreak3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblBreak3.Location = new System.Drawing.Point(14, 134);
            this.lblBreak3.Name = "lblBreak3";
            this.lblBreak3.Size = new System.Drawing.Size(38, 13);
            this.lblBreak3.TabIndex = 1;
            this.lblBreak3.Text = "Rast 3";
            // 
            // tbBreak3
            // 
            this.tbBreak3.AutoSize = true;
            this.tbBreak3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbBreak3.ForeColor = System.Drawing.Color.Blue;
            this.tbBreak3.Location = new System.Drawing.Point(139, 134);
            this.tbBreak3.Name = "tbBreak3";
            this.tbBreak3.Size = new System.Drawing.Size(0, 13);
            this.tbBreak3.TabIndex = 1;
            // 
            // lblBreak4
            // 
            this.lblBreak4.AutoSize = true;
            this.lblBreak4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblBreak4.Location = new System.Drawing.Point(14, 149);
            this.lblBreak4.Name = "lblBreak4";
            this.lblBreak4.Size = new System.Drawing.Size(38, 13);
            this.lblBreak4.TabIndex = 1;
            this.lblBreak4.Text = "Rast 4";
            // 
            // tbBreak4
            // 
            this.tbBreak4.AutoSize = true;
            this.tbBreak4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbBreak4.ForeColor = System.Drawing.Color.Blue;
            this.tbBreak4.Location = new System.Drawing.Point(139, 149);
            this.tbBreak4.Name = "tbBreak4";
            this.tbBreak4.Size = new System.Drawing.Size(0, 13);
            this.tbBreak4.TabIndex = 1;
            // 
            // ShowSpellProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(379, 247);
            this.Controls.Add(this.tbBreak4);
            this.Controls.Add(this.tbBreak3);
            this.Controls.Add(this.tbBreak2);
            this.Controls.Add(this.tbBreak1);
            this.Controls.Add(this.tbBooktOn);
            this.Controls.Add(this.tbSpellName);
            this.Controls.Add(this.lblBreak4);
            this.Controls.Add(this.lblBreak3);
            this.Controls.Add(this.lblBreak2);
            this.Controls.Add(this.lblBreake1);
            this.Controls.Add(this.lblBookedOn);
            this.Controls.Add(this.lblSpellName);
            this.Controls.Add(this.tbCustomer);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.tbUpdated);
            this.Controls.Add(this.lblUpdated);
            this.Controls.Add(this.tbCreated);
            this.Controls.Add(this.lblCreated);
            this.Controls.Add(this.tbComment);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.tbToTime);
            this.Controls.Add(this.lblToTime);
            this.Controls.Add(this.tbFromTime);
            this.Controls.Add(this.lblFromTime);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(387, 281);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowSpellProperties";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Information om arbetspass";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Declared after InitializeComponent, but field initialisers still run before the
        /// constructor body, so lang is set for SetTextOnForm and the catch block.
        /// </summary>
        clCulture lang = new clCulture();

        /// <summary>
        /// Visa informationen om ett arbetspass
        /// </summary>
        /// <param name="sp"></param>
		public ShowSpellProperties(clSpell sp)
		{
            // InitializeComponent is inside the try. A failure anywhere is logged and shown, and
            // the constructor still returns a form that may be only partly built or filled.
            try
            {
                // The controls exist only after InitializeComponent, so the texts and the values
                // must be set after it.
                StartMDI.log.writeToLog("ShowSpellProperties - ShowSpellProperties");
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                //
                // Sätt texter på formen
                //
                SetTextOnForm();

                //
                // Sätt värden på fälten
                //
                tbFromTime.Text = sp.FromTime.ToString("yyyy-MM-dd HH:mm");
                // Times use a fixed 24-hour format without seconds in every language, so five past
                // two in the afternoon shows as 14:05.
                tbToTime.Text = sp.ToTime.ToString("yyyy-MM-dd HH:mm");
                // Value labels use AutoSize, so a long comment, customer or name widens its label
                // to the right while the dialog keeps its fixed size.
                tbComment.Text = sp.Comment;
                // Created and Updated use the same pattern as the from and to times, so all four
                // timestamps read alike.
                tbCreated.Text = sp.Created.ToString("yyyy-MM-dd HH:mm");
                tbUpdated.Text = sp.Updated.ToString("yyyy-MM-dd HH:mm");
                tbCustomer.Text = sp.Customer;
                tbSpellName.Text = sp.SpellName;
                tbBooktOn.Text = sp.ResourseName;
                // Each break shows as "from - to". A null part concatenates as an empty string, so
                // a break with neither part set shows only the dash.
                tbBreak1.Text = sp.Break1FromTime + " - " + sp.Break1ToTime;
                tbBreak2.Text = sp.Break2FromTime + " - " + sp.Break2ToTime;
                tbBreak3.Text = sp.Break3FromTime + " - " + sp.Break3ToTime;
                tbBreak4.Text = sp.Break4FromTime + " - " + sp.Break4ToTime;
            }
            catch (Exception myException)
            {
                // Only the message is logged. The stack trace is not kept.
                StartMDI.log.writeToLog("Exception:" + myException.Message);
                // The caption is localised text 1144 followed by the class name, which tells this
                // error apart from others that use the same text.
                MessageBox.Show(myException.Message, lang.getLngString(1144, StartMDI.settings.Language) + " ShowSpellProperties", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}


        /// <summary>
        /// Stäng denna form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Nothing is written back to the clSpell, so closing needs no save step.
            Close();
        }

        /// <summary>
        /// Sätt texter på formen
        /// </summary>
		private void SetTextOnForm()
		{
            // Must run after InitializeComponent. Before that the controls are null and the first
            // assignment throws.
            StartMDI.log.writeToLog("ShowSpellProperties - SetTextOnForm");
            // The caption comes from text 1131 and replaces the designer's Swedish default.
            this.Text = lang.getLngString(1131, StartMDI.settings.Language);
            btnClose.Text= lang.getLngString( 1046, StartMDI.settings.Language);          

            btnClose.Text = lang.getLngString(1046, StartMDI.settings.Language);
            // Each label gets its text by a fixed number from clCulture in
            // StartMDI.settings.Language. Text 1046 for the close button is shared with the About
            // dialog.
            lblFromTime.Text = lang.getLngString(1006, StartMDI.settings.Language);
            lblToTime.Text = lang.getLngString(1007, StartMDI.settings.Language);
            lblComment.Text = lang.getLngString(1078, StartMDI.settings.Language);
            lblCreated.Text = lang.getLngString(1126, StartMDI.settings.Language);
            lblUpdated.Text = lang.getLngString(1127, StartMDI.settings.Language);
            lblCustomer.Text = lang.getLngString(1128, StartMDI.settings.Language);
            lblSpellName.Text = lang.getLngString(1070, StartMDI.settings.Language);
            lblBookedOn.Text = lang.getLngString(1129, StartMDI.settings.Language);

            // Only the word comes from the language table. The number suffix is appended
            // unchanged, so every language shows 1 to 4.
            lblBreake1.Text = lang.getLngString(1130, StartMDI.settings.Language) + " 1";
            lblBreak2.Text = lang.getLngString(1130, StartMDI.settings.Language) + " 2";
            lblBreak3.Text = lang.getLngString(1130, StartMDI.settings.Language) + " 3";
            lblBreak4.Text = lang.getLngString(1130, StartMDI.settings.Language) + " 4";

		}             	
	}
}
