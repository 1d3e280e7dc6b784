using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;

namespace se.alvotix.FreeManPlan {
    /// <summary>
    /// MDI child listing a company's messages and the answers to them. Hämta fetches the period's
    /// messages from the ManPlan web into the Messages table (Messages.getMessage), then the table's
    /// rows of the company are listed.
    /// </summary>
    public partial class showMessages : System.Windows.Forms.Form {
        clCulture lang = new clCulture();
        private int objId;

        /// <summary>
        /// The company id; set before the form is shown.
        /// </summary>
        public int ObjId {
            get { return this.objId; }
            set { this.objId = value; }
        }

        public showMessages() {
            InitializeComponent();
            this.dtpFrom.Value = DateTime.Today.AddDays(-7);
            this.dtpTo.Value = DateTime.Today;
        }

        private void showMessages_Load(object sender, System.EventArgs e) {
            btnGet_Click(this, null);
        }

        private void btnGet_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("showMessages - btnGet_Click");
                se.alvotix.FreeManPlan.Communicator.Messages msg = new se.alvotix.FreeManPlan.Communicator.Messages();
                result res = new result();
                // A company without web login gets false and no message: only the stored rows are listed.
                if (!msg.getMessage(this.objId, this.dtpFrom.Value.Date, this.dtpTo.Value.Date.AddHours(23).AddMinutes(59), ref res) && !String.IsNullOrEmpty(res.msg)) {
                    MessageBox.Show(res.msg, lang.getLngString(1144, StartMDI.settings.Language) + " btnGet_Click", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                // The web knows the company by its customer number, which getMessage stores as CompanyId.
                SqlCommand myCmd = new SqlCommand("Select SentDate as Skickat, MobileNo as Mobilnummer, MessageText as Meddelande, " +
                    "RecivedDate as Besvarat, AnswerFromMobileNo as Svarsnummer, Answer as Svar from Messages " +
                    "where CompanyId = (Select ManPlanCustomerNo from Company where CompanyId = @comId) order by SentDate desc", myConn);
                myCmd.Parameters.AddWithValue("@comId", this.objId);
                DataSet myDS = new DataSet();
                new SqlDataAdapter(myCmd).Fill(myDS, "Messages");
                this.dgvMessages.DataSource = myDS.Tables["Messages"];
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnGet_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e) {
            this.Close();
        }
    }
}
