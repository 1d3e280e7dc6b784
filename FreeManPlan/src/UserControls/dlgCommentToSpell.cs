/*
 * A fixed-size modal form: Spara and Avbryt close it through their DialogResult, and Esc acts as
 * Avbryt. No AcceptButton is set, so Enter adds a new line in the multiline box.
 */
using System;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan.UserControls
{
	/// <summary>
	/// Edits the comment of a spell. The calendars fill tbComment before ShowDialog, read it back
	/// when it returns OK, then call closeDialog.
	/// </summary>
	public class dlgCommentToSpell : System.Windows.Forms.Form
	{
		public dlgCommentToSpell()
		{
			InitializeComponent();
		}

		/// <summary>
		/// ShowDialog only hides the form, so the caller disposes it here when done.
		/// </summary>
		public void closeDialog()
		{
			this.Dispose();
		}

		private void InitializeComponent()
		{
			this.lblComment = new System.Windows.Forms.Label();
			this.tbComment = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblComment
			// 
			this.lblComment.AutoSize = true;
			this.lblComment.Location = new System.Drawing.Point(18, 16);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(116, 13);
			this.lblComment.TabIndex = 0;
			this.lblComment.Text = "Kommentar till passet";
			// 
			// tbComment
			// 
			this.tbComment.AcceptsReturn = true;
			this.tbComment.Location = new System.Drawing.Point(21, 35);
			this.tbComment.MaxLength = 255;
			this.tbComment.Multiline = true;
			this.tbComment.Name = "tbComment";
			this.tbComment.Size = new System.Drawing.Size(300, 100);
			this.tbComment.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(246, 147);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 27);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Spara";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(165, 147);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 27);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Avbryt";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// dlgCommentToSpell
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(342, 188);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbComment);
			this.Controls.Add(this.lblComment);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgCommentToSpell";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Kommentar";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblComment;
		/// <summary>
		/// MaxLength limits typed text to 255 characters.
		/// </summary>
		public System.Windows.Forms.TextBox tbComment;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
	}
}
