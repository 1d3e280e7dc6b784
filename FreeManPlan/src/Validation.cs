/*
 * Checks the work spells of every company in the database against six scheduling rules and lists
 * each breach in a grid. A click on the start button runs StartValidation. It reads all companies
 * over the shared SQL objects and loads each company's spells for the date range from clSpells,
 * then runs six passes over that one list. Each pass calls validationOutput, which appends a row
 * to the shared table dt and raises the warning counter and its label. After all companies, dt is
 * bound to the grid, CellFormatting picks an icon from the hidden status column, and SetTextOnForm
 * sets the localized texts.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Form with the date range, the start and close buttons, the result grid and a status strip
	/// holding two counters and a progress bar; the SQL objects and the result table are fields
	/// shared by every run.
	/// </summary>
	public class Validation : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Source of the UI texts, looked up by number together with the language in
        /// StartMDI.settings.
        /// </summary>
        private clCulture lang = new clCulture();
        private Button btbClose;
        private Button btnStartValidate;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStripStatusLabel lblNoValidation;
        private ToolStripStatusLabel lblVarnings;
        /// <summary>
        /// Connection, command and adapter are wired together in the constructor; StartValidation
        /// only sets the command text and fills ds.
        /// </summary>
        private System.Data.SqlClient.SqlConnection SqlCon = new System.Data.SqlClient.SqlConnection();
        private System.Data.SqlClient.SqlCommand SqlCmd = new System.Data.SqlClient.SqlCommand();
        private System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter();
        private System.Data.DataSet ds = new System.Data.DataSet();
        /// <summary>
        /// Result table bound to the grid: ten unnamed columns built in the constructor, an Int32
        /// status id first and nine strings after it, filled by index in validationOutput.
        /// </summary>
        private System.Data.DataTable dt = new System.Data.DataTable();
        private DataGridView dgValidationResult;
        private DataSet dsResult;
        private DataTable Res;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        /// <summary>
        /// Image column that the designer puts first in the grid; the columns generated from dt
        /// follow it, so each dt column index is one higher in the grid.
        /// </summary>
        private DataGridViewImageColumn Column1;
        private DateTimePicker dtPickFrom;
        private DateTimePicker dtPickTo;
        private Label lblFrom;
        private Label lblTo;
        /// <summary>
        /// Number of warning rows added in the current run; StartValidation resets it and
        /// validationOutput raises it.
        /// </summary>
        private int nrOfVarnings;

        /// <summary>
        /// Wires the SQL objects, hides the progress bar, builds the result table and sets the
        /// default range from one day back to a year ahead, both keeping the current time of day.
        /// </summary>
        public Validation()
		{
            InitializeComponent();
            // Takes the configuration's connection string at index 1, the second entry, not the
            // first.
            SqlCon.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString();
            SqlCmd.Connection=this.SqlCon;
            da.SelectCommand=this.SqlCmd;
            toolStripProgressBar1.Visible = false;
            // The column order must match the indexes that validationOutput writes: index 0 holds
            // the numeric status id and indexes 1 to 9 hold texts.
            DataColumn dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.Int32");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtc = new DataColumn();
            dtc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dtc);
            dtPickFrom.Value = System.DateTime.Now.AddDays(-1);
            dtPickTo.Value = System.DateTime.Now.AddDays(365);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Validation));
            this.dgValidationResult = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.btbClose = new System.Windows.Forms.Button();
            this.btnStartValidate = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblNoValidation = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblVarnings = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.dsResult = new System.Data.DataSet();
            this.Res = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dtPickFrom = new System.Windows.Forms.DateTimePicker();
            this.dtPickTo = new System.Windows.Forms.DateTimePicker();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgValidationResult)).BeginInit();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Res)).BeginInit();
            this.SuspendLayout();
            // 
            // dgValidationResult
            // 
            this.dgValidationResult.AllowUserToAddRows = false;
            this.dgValidationResult.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.dgValidationResult.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgValidationResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgValidationResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgValidationResult.BackgroundColor = System.Drawing.Color.White;
            this.dgValidationResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dgValidationResult.Location = new System.Drawing.Point(9, 68);
            this.dgValidationResult.Name = "dgValidationResult";
            this.dgValidationResult.RowHeadersVisible = false;
            this.dgValidationResult.Size = new System.Drawing.Size(523, 196);
            this.dgValidationResult.TabIndex = 3;
            this.dgValidationResult.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgValidationResult_CellFormatting);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // btbClose
            // 
            this.btbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btbClose.Location = new System.Drawing.Point(455, 281);
            this.btbClose.Name = "btbClose";
            this.btbClose.Size = new System.Drawing.Size(75, 23);
            this.btbClose.TabIndex = 0;
            this.btbClose.Text = "Stäng";
            this.btbClose.UseVisualStyleBackColor = true;
            this.btbClose.Click += new System.EventHandler(this.btbClose_Click);
            // 
            // btnStartValidate
            // 
            this.btnStartValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartValidate.Location = new System.Drawing.Point(359, 281);
            this.btnStartValidate.Name = "btnStartValidate";
            this.btnStartValidate.Size = new System.Drawing.Size(75, 23);
            this.btnStartValidate.TabIndex = 2;
            this.btnStartValidate.Text = "Start";
            this.btnStartValidate.UseVisualStyleBackColor = true;
            this.btnStartValidate.Click += new System.EventHandler(this.btnStartValidate_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblNoValidation,
            this.lblVarnings,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 324);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(542, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblNoValidation
            // 
            this.lblNoValidation.BackColor = System.Drawing.SystemColors.Control;
            this.lblNoValidation.Name = "lblNoValidation";
            this.lblNoValidation.Size = new System.Drawing.Size(101, 17);
            this.lblNoValidation.Text = "Kontrollerat x pass.";
            // 
            // lblVarnings
            // 
            this.lblVarnings.BackColor = System.Drawing.SystemColors.Control;
            this.lblVarnings.Name = "lblVarnings";
            this.lblVarnings.Size = new System.Drawing.Size(66, 17);
            this.lblVarnings.Text = "x varningar.";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Step = 1;
            // 
            // dsResult
            // 
            this.dsResult.DataSetName = "NewDataSet";
            this.dsResult.Tables.AddRange(new System.Data.DataTable[] {
            this.Res});
            // 
            // Res
            // 
            this.Res.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7});
            this.Res.TableName = "Res";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Id";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Status";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Datum";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "From";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "To";
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "SpellName";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "Column1";
            // 
            // dtPickFrom
            // 
            this.dtPickFrom.Location = new System.Drawing.Point(12, 23);
            this.dtPickFrom.Name = "dtPickFrom";
            this.dtPickFrom.Size = new System.Drawing.Size(200, 20);
            this.dtPickFrom.TabIndex = 5;
            // 
            // dtPickTo
            // 
            this.dtPickTo.Location = new System.Drawing.Point(234, 23);
            this.dtPickTo.Name = "dtPickTo";
            this.dtPickTo.Size = new System.Drawing.Size(200, 20);
            this.dtPickTo.TabIndex = 6;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(13, 9);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(28, 13);
            this.lblFrom.TabIndex = 7;
            this.lblFrom.Text = "Från";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(234, 9);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(20, 13);
            this.lblTo.TabIndex = 8;
            this.lblTo.Text = "Till";
            // 
            // Validation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(542, 346);
            this.Controls.Add(this.dtPickTo);
            this.Controls.Add(this.dtPickFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.dgValidationResult);
            this.Controls.Add(this.btnStartValidate);
            this.Controls.Add(this.btbClose);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(550, 380);
            this.Name = "Validation";
            this.Text = "Validation";
            ((System.ComponentModel.ISupportInitialize)(this.dgValidationResult)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Res)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Runs the whole validation synchronously on the UI thread.
        /// </summary>
        private void btnStartValidate_Click(object sender, EventArgs e)
        {
            StartValidation();
        }

        /// <summary>
        /// All six passes run on the same spell list for each company and walk it in its stored
        /// order. The pairwise passes compare a spell only with spells of the same employee listed
        /// after it, or, for overlaps, before it. So which spell of a pair gets reported depends on
        /// that order. Warnings from all companies accumulate in dt, and totalSpells sums the
        /// spells loaded.
        /// </summary>
        public void StartValidation()
        {
            // The counter and its label are reset before dt is cleared, so a rerun starts again
            // from zero warnings.
            nrOfVarnings = 0;
            Int32 i = 0;
            Int32 j = 0;
            Int32 dif = -1;
            Int32 ii = 0;
            Int32 compId = 0;
            String compName = "";
            int totalSpells = 0;
            bool res = false;

            lblVarnings.Text = nrOfVarnings.ToString() + " " + lang.getLngString(1375, StartMDI.settings.Language);
            // Clear removes the rows but keeps the ten columns built in the constructor.
            dt.Clear();
            try
            {
                // The cursor is set back to Default both at the end of the run and in the catch.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                se.alvotix.FreeManPlan.clSpells glSpells = new se.alvotix.FreeManPlan.clSpells();
                ArrayList spellsOfOneCompany = new ArrayList();
                //Gårbkolla varje post om den överlappar en annan post, inom samma företag.
                SqlCmd.CommandText = "Select * from Company";
                // ds is cleared first so that a rerun does not keep the company rows of the
                // previous run.
                ds.Clear();
                da.Fill(ds, "Com");
                foreach (DataRow drCom in ds.Tables["Com"].Rows)
                {
                    i = 0;
                    // The cast needs CompanyId to be an Int32; any other type throws and ends the
                    // run in the catch.
                    compId = (Int32)drCom["CompanyId"];
                    compName = drCom["Company"].ToString();
                    spellsOfOneCompany.Clear();
                    // The list is replaced by the result for this company and the picker range,
                    // not refilled.
                    spellsOfOneCompany = glSpells.getSpellsForCompany(compId, dtPickFrom.Value, dtPickTo.Value);
                    toolStripProgressBar1.Visible = true;
                    // Maximum equals the spell count because each of the six passes sets Value
                    // back to 0 and increments once per spell.
                    toolStripProgressBar1.Maximum = spellsOfOneCompany.Count;
                    totalSpells = totalSpells + spellsOfOneCompany.Count;
                    toolStripProgressBar1.Value = 0;
                    // Overlap pass: a spell is reported when it overlaps an earlier-listed spell
                    // of the same employee. So of an overlapping pair only the later-listed one is
                    // flagged, and only once.
                    foreach (clSpell spvarv in spellsOfOneCompany)
                    {
                        i++;
                        j = 0;
                        dif = -1;
                        ii = 0;
                        foreach (clSpell spvarv2 in spellsOfOneCompany)
                        {
                            ii++;
                            if (spvarv.EmpId == spvarv2.EmpId)
                            {
                                res = false;

                                // The four tests match when this spell starts strictly inside the
                                // other, ends strictly inside it, starts before the other's start
                                // and ends after it, or shares its start or end. Example:
                                // 08:00-16:00 is listed first and 12:00-20:00 second. When the
                                // second spell is checked, 12:00 lies between 08:00 and 16:00, so
                                // the second spell is reported. Back-to-back spells such as 08-12
                                // and 12-16 match none of the tests.
                                if (spvarv.FromTime > spvarv2.FromTime && spvarv.FromTime < spvarv2.ToTime)
                                {
                                    res = true;
                                }
                                if (spvarv.ToTime < spvarv2.ToTime && spvarv.ToTime > spvarv2.FromTime)
                                {
                                    res = true;
                                }
                                if (spvarv.FromTime < spvarv2.FromTime && spvarv.ToTime > spvarv2.FromTime)
                                {
                                    res = true;
                                }
                                // Every spell matches itself here through its equal start, which
                                // is why reporting below is limited to ii < i.
                                if (spvarv.FromTime == spvarv2.FromTime || spvarv.ToTime == spvarv2.ToTime)
                                {
                                    res = true;
                                }

                                if (res)
                                {
                                    dif++;

                                    // i and ii are 1-based list positions: ii < i keeps only
                                    // earlier spells and leaves out the self match, and break
                                    // stops after the first hit.
                                    if (ii < i)
                                    {
                                        j++;
                                        validationOutput(spvarv,compName,1);
                                        break;
                                    }
                                }
                            }
                        }
                        toolStripProgressBar1.Increment(1);
                    }

                    #region 11 timmar mellan
                    // Rest pass: for each spell, the first later-listed spell of the same employee
                    // that starts less than 11 hours after this one ends is reported; the later
                    // spell is the one flagged. Example: an end at 22:00 and a next start at 06:00
                    // give 8 hours and are flagged. A gap of exactly 0, or a negative gap, is not
                    // flagged.
                    i = 0;
                    toolStripProgressBar1.Value = 0;
                    foreach (clSpell spvarv in spellsOfOneCompany)
                    {
                        i++;
                        ii = 0;
                        foreach (clSpell spvarv2 in spellsOfOneCompany)
                        {
                            ii++;
                            if (spvarv.EmpId == spvarv2.EmpId)
                            {
                                if (ii > i)
                                {
                                    TimeSpan ts;
                                    ts = spvarv2.FromTime.Subtract(spvarv.ToTime);
                                    if (ts.TotalHours < 11 && ts.TotalHours > 0)
                                    {
                                        validationOutput(spvarv2, compName, 2);
                                        break;
                                    }
                                }
                            }
                        }
                        toolStripProgressBar1.Increment(1);
                    }

                    #endregion

                    #region mer än sex timmar utan rast.
                    // Break pass: a spell longer than 6 hours is reported when all four break
                    // start fields equal the empty string; a spell of exactly 6 hours passes.
                    i = 0;
                    toolStripProgressBar1.Value = 0;
                    foreach (clSpell spvarv in spellsOfOneCompany)
                    {
                        TimeSpan ts = spvarv.ToTime.Subtract(spvarv.FromTime);
                        if (ts.TotalHours > 6 && spvarv.Break1FromTime == "" && spvarv.Break2FromTime == "" && spvarv.Break3FromTime == "" && spvarv.Break4FromTime == "")
                        {
                            validationOutput(spvarv, compName, 3);
                        }
                        toolStripProgressBar1.Increment(1);
                    }
                    #endregion

                    #region Nattarbete mer än åtta timmar.
                    // Night pass: only spells longer than 8 hours are tested. A spell ending
                    // between 00:00 and 04:59 is flagged when it ends more than 3 hours after
                    // midnight. Otherwise a spell starting in that span is flagged when it starts
                    // more than 3 hours before 05:00.
                    i = 0;
                    toolStripProgressBar1.Value = 0;
                    foreach (clSpell spvarv in spellsOfOneCompany)
                    {
                        TimeSpan ts = spvarv.ToTime.Subtract(spvarv.FromTime);
                        if (ts.TotalHours > 8)
                        {
                            // Example: 18:00 to 04:00 lasts 10 hours and ends 4 hours after
                            // midnight, so it is flagged; 19:00 to 02:30 lasts 7.5 hours and is
                            // never tested.
                            if (spvarv.ToTime.Hour < 5 && spvarv.ToTime.Hour >= 0)
                            {
                                TimeSpan ts2;
                                // This dt is a local DateTime, midnight of the end date, built by
                                // formatting the value and parsing it back; inside this block it
                                // hides the result table field.
                                DateTime dt = System.Convert.ToDateTime(spvarv.ToTime.ToString("yyyy-MM-dd 00:00:00"));
                                ts2 = spvarv.ToTime.Subtract(dt);
                                if (ts2.TotalHours > 3)
                                {
                                    validationOutput(spvarv, compName, 4);
                                } 
                            }
                            else if (spvarv.FromTime.Hour >= 0 && spvarv.FromTime.Hour < 5)
                            {
                                TimeSpan ts2;
                                // Example: 01:00 to 10:00 lasts 9 hours and starts 4 hours before
                                // 05:00, so it is flagged; a start at 02:30 gives 2.5 hours and
                                // passes.
                                DateTime dt = System.Convert.ToDateTime(spvarv.FromTime.ToString("yyyy-MM-dd 05:00:00"));
                                ts2 = dt.Subtract(spvarv.FromTime);
                                if (ts2.TotalHours > 3)
                                {
                                    validationOutput(spvarv, compName, 4);
                                }
                            }
                        }
                        toolStripProgressBar1.Increment(1);
                    }
                    #endregion
                    #region Maximalt 48 timmar i veckan.
                    // Weekly pass: each spell opens a 168-hour window from its start. Its own
                    // length is summed with the lengths of later-listed spells of the same
                    // employee that start inside the window. Once the sum passes 48, the opening
                    // spell is reported once. Example: six 9-hour spells in one week reach 54 at
                    // the sixth, so the first is flagged.
                    i = 0;
                    toolStripProgressBar1.Value = 0;
                    double nrOfHours;
                    foreach (clSpell spvarv in spellsOfOneCompany)
                    {
                        i++;
                        ii = 0;
                        TimeSpan ts =default(TimeSpan);
                        ts = spvarv.ToTime.Subtract(spvarv.FromTime);
                        nrOfHours =ts.TotalHours;
                        foreach (clSpell spvarv2 in spellsOfOneCompany)
                        {
                            ii++;
                            if (spvarv.EmpId == spvarv2.EmpId)
                            {
                                if (ii > i)
                                {
                                    ts = spvarv2.FromTime.Subtract(spvarv.FromTime);
                                    // The first later spell of the same employee that starts more
                                    // than 168 hours on ends the scan, so spells listed after it
                                    // are not counted. A spell inside the window is added whole,
                                    // even if it runs past the window's end.
                                    if (ts.TotalHours <=168)
                                    {
                                        ts = spvarv2.ToTime.Subtract(spvarv2.FromTime);
                                        nrOfHours =nrOfHours+ts.TotalHours;
                                        if (nrOfHours > 48)
                                        {
                                            validationOutput(spvarv, compName, 5);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        toolStripProgressBar1.Increment(1);
                    }
                    #endregion
                    #region 24 timmars ledighet.
                    // Day-off pass: from each spell's end, the gaps to later-listed spells of the
                    // same employee that start within 168 hours of its start are walked in list
                    // order. The spell passes as soon as one gap exceeds 24 hours.
                    i = 0;
                    toolStripProgressBar1.Value = 0;
                    bool ok=false;
                    foreach (clSpell spvarv in spellsOfOneCompany)
                    {
                        DateTime prev=new DateTime();
                        ok = false;
                        i++;
                        ii = 0;
                        prev = spvarv.ToTime;
                        TimeSpan ts = default(TimeSpan);
                        foreach (clSpell spvarv2 in spellsOfOneCompany)
                        {
                            ii++;
                            if (spvarv.EmpId == spvarv2.EmpId)
                            {
                                if (ii > i)
                                {
                                    ts = spvarv2.FromTime.Subtract(spvarv.FromTime);
                                    if (ts.TotalHours <= 168)
                                    {
                                        // prev is the end of the last spell already chained; each
                                        // gap is measured from there, and prev only moves on when
                                        // the gap is 24 hours or less.
                                        ts = spvarv2.FromTime.Subtract(prev);
                                        if (ts.TotalHours > 24)
                                        {
                                            ok = true;
                                            break;
                                        }
                                        else
                                        {
                                            prev = spvarv2.ToTime;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        // If no long gap was found, the time from the last chained end to 168
                        // hours after this spell's end also counts. An employee with no later
                        // spells gets 168 hours here and passes.
                        if (!ok)
                        {
                            DateTime weekEnd = spvarv.ToTime;
                            weekEnd = weekEnd.AddHours(168);
                            ts = weekEnd.Subtract(prev);
                            if (ts.TotalHours > 24)
                            {
                                ok = true;
                            }
                        }
                        
                        // Example: daily 08:00-16:00 spells from one Monday to the next leave
                        // 16-hour gaps, so prev ends at the next Monday 16:00. That equals
                        // weekEnd, which gives a gap of 0, so the first Monday spell is flagged.
                        if (!ok)
                        {
                            validationOutput(spvarv, compName, 6);
                        }
                        toolStripProgressBar1.Increment(1);
                        
                    }
                    #endregion
                }
                // Bound only after every company is processed; the grid generates its columns from
                // dt after the designer's image column.
                dgValidationResult.DataSource = dt;
                lblNoValidation.Text =lang.getLngString(1374,StartMDI.settings.Language)+" "+totalSpells.ToString()+" "+lang.getLngString(1003,StartMDI.settings.Language);

                toolStripProgressBar1.Value = 0;
                toolStripProgressBar1.Visible=false;
                dgValidationResult.ClearSelection();
                // Grid column 1 is dt column 0, the numeric status id; it stays in the grid,
                // hidden, because CellFormatting reads it.
                dgValidationResult.Columns[1].Visible = false;
                // Called after binding because it sets headers on grid columns 2 to 10, which only
                // exist once dt is bound.
                SetTextOnForm();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any exception ends the run for all remaining companies; the message title names
                // the method.
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " StartValidation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }
        /// <summary>
        /// Appends one warning row for a spell and raises the warning counter. statusId picks the
        /// message text: 1 to 6 match the pass order in StartValidation, and any other value gets a
        /// fallback text.
        /// </summary>
        private void validationOutput(clSpell sp, String ComName,int statusId)
        {
            try
            {
                // A null spell name throws here; the catch logs and shows it, and no row is added
                // or counted.
                String namn = sp.SpellName.Trim();
                
                DataRow dtr = dt.NewRow();
                dtr[0] = statusId;
                if (statusId == 1)
                {
                    dtr[1] = lang.getLngString(1376,StartMDI.settings.Language);
                }
                else if (statusId == 2)
                {
                    dtr[1] = lang.getLngString(1377, StartMDI.settings.Language);
                }
                else if (statusId == 3)
                {
                    dtr[1] = lang.getLngString(1378, StartMDI.settings.Language);
                }
                else if (statusId == 4)
                {
                    dtr[1] = lang.getLngString(1379, StartMDI.settings.Language);
                }
                else if (statusId == 5)
                {
                    dtr[1] = lang.getLngString(1380, StartMDI.settings.Language);
                }
                else if (statusId == 6)
                {
                    dtr[1] = lang.getLngString(1381, StartMDI.settings.Language);
                }
                else
                {
                    dtr[1] = lang.getLngString(1382, StartMDI.settings.Language);
                }
                dtr[2] = ComName;
                // The date comes from FromTime only, so a spell past midnight shows its end time
                // under the start date.
                dtr[3] = sp.FromTime.ToString("yy-MM-dd");
                dtr[4] = sp.FromTime.ToString("HH:mm");
                dtr[5] = sp.ToTime.ToString("HH:mm");
                dtr[6] = sp.SpellName.ToString();
                TimeSpan ts;
                ts = sp.ToTime - sp.FromTime;
                // Length in hours with two decimals, so 8 h 30 min becomes 8.50, written with the
                // current culture's decimal separator.
                dtr[7] = string.Format("{0:f2}", ts.TotalHours);
                dtr[8] = sp.Customer.ToString();
                dtr[9] = sp.ResourseName.ToString();

                dt.Rows.Add(dtr);

                // The label is refreshed on every row, so it follows the count while the run goes
                // on.
                nrOfVarnings++;
                lblVarnings.Text = nrOfVarnings.ToString() + " "+lang.getLngString(1375, StartMDI.settings.Language);
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " validationOutput", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Sets the localized texts of the window, grid headers, labels and buttons. Grid columns 2
        /// to 10 match dt columns 1 to 9: status text, company, date, start, end, spell name,
        /// hours, customer and resource.
        /// </summary>
        private void SetTextOnForm()
        {
            StartMDI.log.writeToLog("Validation - SetTextOnForm");
            this.Text = lang.getLngString(1383, StartMDI.settings.Language);
            dgValidationResult.Columns[2].HeaderText = lang.getLngString(1385, StartMDI.settings.Language);
            dgValidationResult.Columns[3].HeaderText = lang.getLngString(1002, StartMDI.settings.Language);
            dgValidationResult.Columns[4].HeaderText = lang.getLngString(1134, StartMDI.settings.Language);
            dgValidationResult.Columns[5].HeaderText = lang.getLngString(1006, StartMDI.settings.Language);
            dgValidationResult.Columns[6].HeaderText = lang.getLngString(1007, StartMDI.settings.Language);
            dgValidationResult.Columns[7].HeaderText = lang.getLngString(1070, StartMDI.settings.Language);
            dgValidationResult.Columns[8].HeaderText = lang.getLngString(1008, StartMDI.settings.Language);
            dgValidationResult.Columns[9].HeaderText = lang.getLngString(1128, StartMDI.settings.Language);
            dgValidationResult.Columns[10].HeaderText = lang.getLngString(1151, StartMDI.settings.Language);
            lblFrom.Text = lang.getLngString(1006, StartMDI.settings.Language);
            lblTo.Text = lang.getLngString(1007, StartMDI.settings.Language);
            btnStartValidate.Text = lang.getLngString(1384, StartMDI.settings.Language);
            btbClose.Text = lang.getLngString(1046, StartMDI.settings.Language);
        }

        private void btbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the image column at display time from the hidden status id in grid column 1. Ids 1
        /// to 6 show the warning icon; any other value shows the red flag.
        /// </summary>
        private void dgValidationResult_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                DataGridViewRow row = dgValidationResult.Rows[e.RowIndex];
                // The status is compared as trimmed text, so the Int32 id 3 matches "3".
                DataGridViewCell cell = row.Cells[1];
                if (cell.Value.ToString().Trim() == "1")
                {
                    e.Value = icons.WarningHS;
                }
                else if (cell.Value.ToString().Trim() == "2")
                {
                    e.Value = icons.WarningHS;
                }
                else if (cell.Value.ToString().Trim() == "3")
                {
                    e.Value = icons.WarningHS;
                }
                else if (cell.Value.ToString().Trim() == "4")
                {
                    e.Value = icons.WarningHS;
                }
                else if (cell.Value.ToString().Trim() == "5")
                {
                    e.Value = icons.WarningHS;
                }
                else if (cell.Value.ToString().Trim() == "6")
                {
                    e.Value = icons.WarningHS;
                }
                else
                {
                    e.Value = icons.Flag_red;
                }
            }
        }

    }
}
