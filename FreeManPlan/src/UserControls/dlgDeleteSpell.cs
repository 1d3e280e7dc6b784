/*
 * A fixed-size modal form: Enter presses Ta bort and Esc presses Avbryt, each closing it with its
 * DialogResult. The three radio buttons share one container, so checking one clears the others,
 * and the first starts checked.
 */
using System;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan.UserControls
{
	/// <summary>
	/// Asks how a repeatable spell is to be deleted. The calendars read the radio buttons after
	/// ShowDialog returns OK, then call closeDialog.
	/// </summary>
	public class dlgDeleteSpell : System.Windows.Forms.Form
	{
		public dlgDeleteSpell()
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
			this.lblQuestion = new System.Windows.Forms.Label();
			this.rbDelForThisDay = new System.Windows.Forms.RadioButton();
			this.rbDelRuleFromThisDate = new System.Windows.Forms.RadioButton();
			this.rbDelAll = new System.Windows.Forms.RadioButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblQuestion
			// 
			this.lblQuestion.AutoSize = true;
			this.lblQuestion.Location = new System.Drawing.Point(18, 16);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(260, 13);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "Passet ingår i en upprepning. Vad vill du ta bort?";
			// 
			// rbDelForThisDay
			// 
			this.rbDelForThisDay.AutoSize = true;
			this.rbDelForThisDay.Checked = true;
			this.rbDelForThisDay.Location = new System.Drawing.Point(21, 40);
			this.rbDelForThisDay.Name = "rbDelForThisDay";
			this.rbDelForThisDay.Size = new System.Drawing.Size(160, 17);
			this.rbDelForThisDay.TabIndex = 1;
			this.rbDelForThisDay.TabStop = true;
			this.rbDelForThisDay.Text = "Endast passet denna dag";
			this.rbDelForThisDay.UseVisualStyleBackColor = true;
			// 
			// rbDelRuleFromThisDate
			// 
			this.rbDelRuleFromThisDate.AutoSize = true;
			this.rbDelRuleFromThisDate.Location = new System.Drawing.Point(21, 63);
			this.rbDelRuleFromThisDate.Name = "rbDelRuleFromThisDate";
			this.rbDelRuleFromThisDate.Size = new System.Drawing.Size(200, 17);
			this.rbDelRuleFromThisDate.TabIndex = 2;
			this.rbDelRuleFromThisDate.Text = "Upprepningen från och med denna dag";
			this.rbDelRuleFromThisDate.UseVisualStyleBackColor = true;
			// 
			// rbDelAll
			// 
			this.rbDelAll.AutoSize = true;
			this.rbDelAll.Location = new System.Drawing.Point(21, 86);
			this.rbDelAll.Name = "rbDelAll";
			this.rbDelAll.Size = new System.Drawing.Size(160, 17);
			this.rbDelAll.TabIndex = 3;
			this.rbDelAll.Text = "Hela upprepningen";
			this.rbDelAll.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(203, 120);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 27);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ta bort";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(122, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 27);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Avbryt";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// dlgDeleteSpell
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 162);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.rbDelAll);
			this.Controls.Add(this.rbDelRuleFromThisDate);
			this.Controls.Add(this.rbDelForThisDay);
			this.Controls.Add(this.lblQuestion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgDeleteSpell";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ta bort upprepat pass";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblQuestion;
		/// <summary>
		/// Public so the caller can read Checked after the dialog closes.
		/// </summary>
		public System.Windows.Forms.RadioButton rbDelForThisDay;
		public System.Windows.Forms.RadioButton rbDelRuleFromThisDate;
		public System.Windows.Forms.RadioButton rbDelAll;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
	}
}
