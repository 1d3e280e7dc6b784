/*
 * A dialog that lays a stored schedule template on a chosen day. On load it lists each template
 * once by name. On use it reads every row of the chosen template and inserts each row as a new
 * spell on that day, then closes with OK. Any error is logged and shown in a message box, and the
 * dialog stays open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;

namespace se.alvotix.FreeManPlan {
    /// <summary>
    /// Lists the schedule templates and lays the chosen one's spells on UseTemplateOnDay as new
    /// spells in Spells, inserted as the Company window saves a calendar's new spells. The calling
    /// calendar reloads afterwards.
    /// </summary>
    public partial class GetTemplate : System.Windows.Forms.Form {
        /// <summary>
        /// Supplies the numbered interface texts in the user's language.
        /// </summary>
        clCulture lang = new clCulture();
        /// <summary>
        /// The caller sets this before showing the form, since Load reads it for the label.
        /// </summary>
        private DateTime useTemplateOnDay = DateTime.Today;

        public DateTime UseTemplateOnDay {
            get { return this.useTemplateOnDay; }
            set { this.useTemplateOnDay = value; }
        }

        public GetTemplate() {
            InitializeComponent();
            // Text 1021 replaces the designer's caption on Cancel, so it follows the chosen
            // language.
            this.btnCancel.Text = lang.getLngString(1021, StartMDI.settings.Language);
        }

        private void GetTemplate_Load(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("GetTemplate - GetTemplate_Load");
                // This overwrites the designer's label text with the target day.
                this.lblDay.Text = "Schemamallen läggs på " + this.useTemplateOnDay.ToShortDateString();
                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                // Distinct is needed because a template has one row per spell, and each row
                // repeats the name.
                SqlDataAdapter myDA = new SqlDataAdapter("Select distinct TemplateId, Name from Templates order by Name", myConn);
                DataSet myDS = new DataSet();
                myDA.Fill(myDS, "Templates");
                this.lbTemplates.DisplayMember = "Name";
                this.lbTemplates.ValueMember = "TemplateId";
                // DisplayMember and ValueMember are set before DataSource, so the list shows names
                // at once and SelectedValue yields the TemplateId.
                this.lbTemplates.DataSource = myDS.Tables["Templates"];
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " GetTemplate_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnUse_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("GetTemplate - btnUse_Click");
                // With no template selected, including when the list is empty, nothing is inserted
                // and the dialog stays open.
                if (this.lbTemplates.SelectedIndex == -1) {
                    return;
                }
                SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand cmd = new SqlCommand("Select * from Templates where TemplateId = @templateId", con);
                cmd.Parameters.AddWithValue("@templateId", Convert.ToInt32(this.lbTemplates.SelectedValue));
                DataSet ds = new DataSet();
                // Fill opens and closes the connection itself, so the command can be reused for
                // the inserts only after the Open that follows.
                new SqlDataAdapter(cmd).Fill(ds, "Template");

                con.Open();
                // The same insert as Company.btnSaveAllSpellsInCalender_Click makes for a new spell,
                // with the template's comment; a template keeps no period, need type or breaks.
                cmd.CommandText = "Insert into Spells" +
                    "(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime," +
                    "Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime" +
                    ",Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Comment,Created,Updated) " +
                    "values(@spellid,@comid,@resid,@empid,'0','0',@custid,@datefrom,@dateto," +
                    "'','','','','','','','',@comment,@created,@updated)";
                foreach (DataRow dr in ds.Tables["Template"].Rows) {
                    // The single command is reused for every row, so its old parameters,
                    // @templateId included, must go first.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@spellid", clSpell.getNextSpellId());
                    cmd.Parameters.AddWithValue("@comid", Convert.ToInt32(dr["ComId"]));
                    cmd.Parameters.AddWithValue("@resid", Convert.ToInt32(dr["ResId"]));
                    // A template row with no user becomes a spell with employee 0.
                    cmd.Parameters.AddWithValue("@empid", dr["ManPlanUserId"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ManPlanUserId"]));
                    cmd.Parameters.AddWithValue("@custid", Convert.ToInt32(dr["CustId"]));
                    // Times are minutes after midnight of the chosen day: FromMinute 480 gives
                    // 08:00, and ToMinute 1020 gives 17:00 the same day.
                    cmd.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = this.useTemplateOnDay.Date.AddMinutes(Convert.ToInt32(dr["FromMinute"]));
                    cmd.Parameters.Add("@dateto", SqlDbType.DateTime).Value = this.useTemplateOnDay.Date.AddMinutes(Convert.ToInt32(dr["ToMinute"]));
                    cmd.Parameters.AddWithValue("@comment", dr["Comment"].ToString());
                    cmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                    cmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                    cmd.ExecuteNonQuery();
                }
                con.Close();
                // The OK result tells the caller to reload its calendar.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnUse_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e) {
            // Closing without setting DialogResult makes a ShowDialog caller receive Cancel.
            this.Close();
        }
    }
}
