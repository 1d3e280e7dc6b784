/*
 * Edits one row of Resourses. newResourses or getResourse fill the backing fields, and bindToForm
 * copies them into the text boxes and colour panel. Edits and a colour pick enable Save through
 * makeDirty. saveResourse reads the controls, inserts when _resId is 0 or updates otherwise,
 * copies the saved values back into the fields and raises SubmitClicked. delResourses works on the
 * ids it is given, not on the loaded fields.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Panel for one resource of a company: a row of Resourses (name, description and colour).
	/// </summary>
	public class ucResourses : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Used by saveResourse for both the insert and the update's where clause; getResourse and
		/// delResourses take their own company id.
		/// </summary>
		private int _companyId;
		/// <summary>
		/// 0 makes the next save insert a new resource under _companyId instead of updating.
		/// </summary>
		private int _resId;
		private string _resName;
		private string _resDesc;
		/// <summary>
		/// Matches the panel only after a load or save; saveResourse writes the panel's BackColor,
		/// not this field.
		/// </summary>
		private Color _color;

		private clCulture lang = new clCulture();

		public Color color
		{
			get{return _color;}
			set{_color = value;}
		}
		public int CompanyId
		{
			get{return _companyId;}
			set{_companyId = value;}
		}
		public int ResId
		{
			get{return _resId;}
			set{_resId = value;}
		}
		public string ResName
		{
			get{return _resName;}
			set{_resName = value;}
		}
		public string ResDesc
		{
			get{return _resDesc;}
			set{_resDesc = value;}
		}

		public delegate void newResourseAddedHandler();
		/// <summary>
		/// Raised only after saveResourse succeeds, not on load or delete.
		/// </summary>
		public event newResourseAddedHandler SubmitClicked;

		protected virtual void onSubmitClicked()
		{
			if (SubmitClicked != null)
			{
				SubmitClicked();
			}
		}

		public ucResourses()
		{
			InitializeComponent();
		}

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

		private void InitializeComponent()
		{
			this.lblResName = new System.Windows.Forms.Label();
			this.tbResName = new System.Windows.Forms.TextBox();
			this.lblResDesc = new System.Windows.Forms.Label();
			this.tbResDesc = new System.Windows.Forms.TextBox();
			this.lblShowColor = new System.Windows.Forms.Label();
			this.panelShowColor = new System.Windows.Forms.Panel();
			this.btnPicChemeColor = new System.Windows.Forms.Button();
			this.picChemeColor = new System.Windows.Forms.ColorDialog();
			this.btnSave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblResName
			// 
			this.lblResName.AutoSize = true;
			this.lblResName.Location = new System.Drawing.Point(20, 20);
			this.lblResName.Name = "lblResName";
			this.lblResName.Size = new System.Drawing.Size(64, 13);
			this.lblResName.TabIndex = 0;
			this.lblResName.Text = "Resursnamn";
			// 
			// tbResName
			// 
			this.tbResName.Location = new System.Drawing.Point(23, 36);
			this.tbResName.MaxLength = 255;
			this.tbResName.Name = "tbResName";
			this.tbResName.Size = new System.Drawing.Size(261, 20);
			this.tbResName.TabIndex = 1;
			this.tbResName.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblResDesc
			// 
			this.lblResDesc.AutoSize = true;
			this.lblResDesc.Location = new System.Drawing.Point(20, 63);
			this.lblResDesc.Name = "lblResDesc";
			this.lblResDesc.Size = new System.Drawing.Size(63, 13);
			this.lblResDesc.TabIndex = 2;
			this.lblResDesc.Text = "Beskrivning";
			// 
			// tbResDesc
			// 
			this.tbResDesc.AcceptsReturn = true;
			this.tbResDesc.Location = new System.Drawing.Point(23, 80);
			this.tbResDesc.MaxLength = 255;
			this.tbResDesc.Multiline = true;
			this.tbResDesc.Name = "tbResDesc";
			this.tbResDesc.Size = new System.Drawing.Size(261, 95);
			this.tbResDesc.TabIndex = 3;
			this.tbResDesc.TextChanged += new System.EventHandler(this.makeDirty);
			// 
			// lblShowColor
			// 
			this.lblShowColor.AutoSize = true;
			this.lblShowColor.Location = new System.Drawing.Point(476, 19);
			this.lblShowColor.Name = "lblShowColor";
			this.lblShowColor.Size = new System.Drawing.Size(58, 13);
			this.lblShowColor.TabIndex = 4;
			this.lblShowColor.Text = "Chemafärg";
			// 
			// panelShowColor
			// 
			this.panelShowColor.BackColor = System.Drawing.Color.White;
			this.panelShowColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelShowColor.Location = new System.Drawing.Point(479, 36);
			this.panelShowColor.Name = "panelShowColor";
			this.panelShowColor.Size = new System.Drawing.Size(75, 34);
			this.panelShowColor.TabIndex = 5;
			// 
			// btnPicChemeColor
			// 
			this.btnPicChemeColor.Location = new System.Drawing.Point(479, 77);
			this.btnPicChemeColor.Name = "btnPicChemeColor";
			this.btnPicChemeColor.Size = new System.Drawing.Size(80, 27);
			this.btnPicChemeColor.TabIndex = 6;
			this.btnPicChemeColor.Text = "byt färg ...";
			this.btnPicChemeColor.UseVisualStyleBackColor = true;
			this.btnPicChemeColor.Click += new System.EventHandler(this.btnPicChemeColor_Click);
			// 
			// btnSave
			// 
			this.btnSave.Enabled = false;
			this.btnSave.Location = new System.Drawing.Point(479, 148);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(84, 27);
			this.btnSave.TabIndex = 7;
			this.btnSave.Text = "Spara";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// ucResourses
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnPicChemeColor);
			this.Controls.Add(this.panelShowColor);
			this.Controls.Add(this.lblShowColor);
			this.Controls.Add(this.tbResDesc);
			this.Controls.Add(this.lblResDesc);
			this.Controls.Add(this.tbResName);
			this.Controls.Add(this.lblResName);
			this.Name = "ucResourses";
			this.Size = new System.Drawing.Size(584, 458);
			this.Load += new System.EventHandler(this.ucResourses_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblResName;
		private System.Windows.Forms.TextBox tbResName;
		private System.Windows.Forms.Label lblResDesc;
		private System.Windows.Forms.TextBox tbResDesc;
		private System.Windows.Forms.Label lblShowColor;
		private System.Windows.Forms.Panel panelShowColor;
		private System.Windows.Forms.Button btnPicChemeColor;
		private System.Windows.Forms.ColorDialog picChemeColor;
		private System.Windows.Forms.Button btnSave;

		private void ucResourses_Load(object sender, System.EventArgs e)
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// Replaces the designer's Swedish texts with those of the chosen language, so texts
			// set before Load are overwritten.
			SetTextOnForm();
		}

		private void SetTextOnForm()
		{
			lblResName.Text       = lang.getLngString(1151,StartMDI.settings.Language);
			lblResDesc.Text       = lang.getLngString(1150,StartMDI.settings.Language);
			lblShowColor.Text     = lang.getLngString(1141,StartMDI.settings.Language);
			btnPicChemeColor.Text = lang.getLngString(1142,StartMDI.settings.Language);
			btnSave.Text          = lang.getLngString(1022,StartMDI.settings.Language);
		}

#region ACTIONS

		/// <summary>
		/// Empties the panel; the next save inserts a new resource under comId.
		/// </summary>
		public void newResourses(int comId)
		{
			_companyId = comId;
			_resId = 0;
			ResName = "";
			ResDesc = "";
			color = Color.White;
			// bindToForm fires TextChanged only where the text really changes, so Save is enabled
			// explicitly to allow saving a resource whose boxes were already empty.
			bindToForm();
			btnSave.Enabled = true;
		}

		/// <summary>
		/// Loads one resource into the properties and the panel. If no row is found, nothing
		/// changes.
		/// </summary>
		public void getResourse(int comId, int resId)
		{
			try
			{
				SqlConnection sqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
				SqlCommand cmd = new SqlCommand("select ResName, ResDesc, ChemeColor from Resourses where CompanyId = @comId and ResId = @resId", sqlConn);
				cmd.Parameters.AddWithValue("@comId", comId);
				cmd.Parameters.AddWithValue("@resId", resId);
				DataSet ds = new DataSet();
				// Fill opens and closes the unopened connection itself.
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				if (da.Fill(ds) > 0)
				{
					DataRow dr = ds.Tables[0].Rows[0];
					_companyId = comId;
					_resId = resId;
					ResName = dr["ResName"].ToString().Trim();
					ResDesc = dr["ResDesc"].ToString().Trim();
					// The colour is stored as "A,R,G,B", as saveResourse writes it.
					string[] tempStrings = dr["ChemeColor"].ToString().Trim().Split(',');
					// Example: "255,0,128,255" gives A 255, R 0, G 128, B 255. A value with fewer
					// than four parts, or a part outside 0 to 255, throws, and the catch below
					// shows the message.
					color = Color.FromArgb(Convert.ToInt32(tempStrings[0]),Convert.ToInt32(tempStrings[1]),Convert.ToInt32(tempStrings[2]),Convert.ToInt32(tempStrings[3]));
					bindToForm();
					// Disabled after bindToForm because filling the text boxes fires makeDirty,
					// which would otherwise leave Save enabled for an unchanged resource.
					btnSave.Enabled = false;
				}
			}
			catch(Exception ee)
			{
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " getResourse", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Asks first and returns false on No. Otherwise removes the resource and the spells and
		/// repeatable spells that belong to it alone (EmpId 0); those it shares with an employee
		/// stay with the employee alone (ResId 0).
		/// </summary>
		public bool delResourses(int resId, int comId)
		{
			DialogResult result = MessageBox.Show("Vill du ta bort resursen?", lang.getLngString(1116,StartMDI.settings.Language), MessageBoxButtons.YesNo);
			if (result != DialogResult.Yes)
			{
				return false;
			}
			// Created outside the try so the catch can close it; Close on a connection that is not
			// open does not throw.
			SqlConnection sqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			try
			{
				SqlCommand cmd = new SqlCommand("delete from Resourses where ResId = @resId and CompanyId = @comId", sqlConn);
				cmd.Parameters.AddWithValue("@comId", comId);
				cmd.Parameters.AddWithValue("@resId", resId);
				sqlConn.Open();
				// The statements run one after another without a transaction, so if one throws,
				// those already run stay done.
				cmd.ExecuteNonQuery();
				// The command and its two parameters are reused; only the text changes.
				cmd.CommandText = "delete from Spells where ResId = @resId and ComId = @comId and EmpId = 0";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "delete from RepeatableSpell where ResId = @resId and ComId = @comId and EmpId = 0";
				cmd.ExecuteNonQuery();
				// The deletes must run before these updates: once ResId is set to 0, the
				// resource's own EmpId 0 rows could no longer be found by ResId and would remain.
				cmd.CommandText = "update Spells set ResId = 0 where ResId = @resId and ComId = @comId";
				cmd.ExecuteNonQuery();
				cmd.CommandText = "update RepeatableSpell set ResId = 0 where ResId = @resId and ComId = @comId";
				cmd.ExecuteNonQuery();
				sqlConn.Close();
				return true;
			}
			catch(Exception ee)
			{
				sqlConn.Close();
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " delResourses", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
		}

		private void bindToForm()
		{
			// Setting the text boxes fires makeDirty when the text changes, so callers set
			// btnSave.Enabled after this call.
			tbResName.Text = ResName;
			tbResDesc.Text = ResDesc;
			panelShowColor.BackColor = color;
		}
#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			saveResourse();
		}

		private void makeDirty(object sender, System.EventArgs e)
		{
			btnSave.Enabled = true;
		}

		private void btnPicChemeColor_Click(object sender, System.EventArgs e)
		{
			// The dialog opens on the current colour; on Cancel the panel is left as it was.
			picChemeColor.Color = panelShowColor.BackColor;
			if (picChemeColor.ShowDialog() == DialogResult.OK)
			{
				panelShowColor.BackColor = picChemeColor.Color;
				// Save is enabled on OK even if the same colour was picked again.
				makeDirty(this, null);
			}
		}

		/// <summary>
		/// Inserts (ResId 0) or updates the resource, then raises SubmitClicked.
		/// </summary>
		private bool saveResourse()
		{
			// Example: opaque red gives "255,255,0,0", which getResourse splits back into A, R, G
			// and B.
			string strColor = panelShowColor.BackColor.A + "," + panelShowColor.BackColor.R + "," + panelShowColor.BackColor.G
				+ "," + panelShowColor.BackColor.B;
			SqlConnection sqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			try
			{
				SqlCommand cmd = new SqlCommand("", sqlConn);
				sqlConn.Open();
				int id = _resId;
				if (_resId == 0)
				{
					// The new id is MAX+1 over the whole table, or 1 when it is empty.
					cmd.CommandText = "select MAX(ResId) from Resourses";
					object maxId = cmd.ExecuteScalar();
					// Example: with ResIds 3 and 9 in any companies, the new resource gets 10. MAX
					// over no rows returns DBNull, which leaves 1.
					id = 1;
					if (maxId != System.DBNull.Value)
					{
						id = Convert.ToInt32(maxId) + 1;
					}
					cmd.CommandText = "Insert into Resourses (ResId,CompanyId,ResName,ResDesc,ChemeColor) values(@resId,@comId,@resName,@resDesc,@color)";
				}
				else
				{
					cmd.CommandText = "Update Resourses set ResName = @resName, ResDesc = @resDesc, ChemeColor = @color where ResId = @resId and CompanyId = @comId";
				}
				cmd.Parameters.AddWithValue("@resId", id);
				cmd.Parameters.AddWithValue("@comId", _companyId);
				cmd.Parameters.AddWithValue("@resName", tbResName.Text);
				cmd.Parameters.AddWithValue("@resDesc", tbResDesc.Text);
				cmd.Parameters.AddWithValue("@color", strColor);
				cmd.ExecuteNonQuery();
				sqlConn.Close();
				// Stored only after success, so the next save updates this row instead of
				// inserting another.
				_resId = id;
				ResName = tbResName.Text;
				ResDesc = tbResDesc.Text;
				color = panelShowColor.BackColor;
				btnSave.Enabled = false;
				onSubmitClicked();
				return true;
			}
			catch(Exception ee)
			{
				// On failure the fields and _resId keep their old values and Save stays enabled
				// for another try.
				sqlConn.Close();
				StartMDI.log.writeToLog("Exception:" + ee.Message);
				MessageBox.Show(ee.Message, lang.getLngString(1144,StartMDI.settings.Language) + " saveResourse", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
		}
	}
}
