/*
 * Shows the employees linked to one requirement and sends each ticked one either a confirmation
 * for that requirement or a free text message, writing an EventLog row per ticked employee. The
 * caller sets ReqId, ReqName, EventId and CompanyId before the form loads: on Load, ReqId selects
 * the requirement and its employees from UserToRequirement into the shared DataSet bound to the
 * grid. On send, the radio buttons decide which messaging call is made; the text box is enabled
 * only for a free message, and the form closes after the loop over the grid rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using se.alvotix.FreeManPlan.Communicator;
using System.Configuration;

namespace se.alvotix.FreeManPlan
{
    public partial class SendMsgOrConfirmation : Form
    {
        /// <summary>
        /// Only builds the controls; data loading waits for the Load event, so the properties can
        /// be set between construction and showing.
        /// </summary>
        public SendMsgOrConfirmation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Id of the requirement whose employees are listed; it must be set before the form is
        /// shown because Load queries with it, and it is also passed to the confirmation call and
        /// written to each EventLog row.
        /// </summary>
        private int reqId = 0;
        public int ReqId
        {
            get { return this.reqId; }
            set { this.reqId = value; }
        }

        /// <summary>
        /// Appended to the EventLog text after the employee name.
        /// </summary>
        string reqName = "";
        public string ReqName
        {
            get { return this.reqName; }
            set { this.reqName = value; }
        }

        /// <summary>
        /// Stored in the EventId column of each EventLog row.
        /// </summary>
        private int eventId = 0;
        public int EventId
        {
            get { return this.eventId; }
            set { this.eventId = value; }
        }

        /// <summary>
        /// Company id passed to both send calls; the grid rows carry no company of their own.
        /// </summary>
        private int companyId = 0;

        public int CompanyId
        {
            get { return this.companyId; }
            set { this.companyId = value; }
        }

        /// <summary>
        /// Holds the Req and Emp tables; the grid is bound to Emp, and the send handler reads those
        /// rows through the grid cells.
        /// </summary>
        private DataSet ds = new DataSet();
        private clCulture lang = new clCulture();
        private Messages msg = new Messages();
        /// <summary>
        /// Passed by reference to each send call, so after a failure it holds the details of that
        /// call.
        /// </summary>
        private result result = new result();
        private void SendMsgOrConfirmation_Load(object sender, EventArgs e)
        {
            StartMDI.log.writeToLog("SendMsgOrConfirmation - SendMsgOrConfirmation_Load");
            getSelectedEmployees();
        }
        private void getSelectedEmployees()
        {
            try
            {
                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand myCmd = new SqlCommand("", myConn);
                SqlDataAdapter myDA = new SqlDataAdapter(myCmd);
                // Both tables are dropped first: Fill appends rows to an existing table of the
                // same name, so a reload would otherwise list the employees twice.
                this.ds.Tables.Clear(); 
                SetTextOnForm();                         

                myCmd.CommandText = "Select * from Requirement where ReqId = @reqId";
                // The @reqId parameter added here also serves the second query, since the
                // parameters are not cleared between the two fills.
                myCmd.Parameters.AddWithValue("@reqId", this.ReqId);

                myDA.Fill(this.ds, "Req");
                // The requirement row's FromTime, ToTime and WebReqId are converted into locals; a
                // null in any of them makes the conversion throw, which lands in the catch before
                // the grid is bound.
                foreach (DataRow dr in this.ds.Tables["Req"].Rows)
                {

                    DateTime FromTime = Convert.ToDateTime(dr["FromTime"]);
                    DateTime ToTime = Convert.ToDateTime(dr["ToTime"]);
                    int WebReqId = (int)dr["WebReqId"];
                    
                }

                // The column names match the designer columns' DataPropertyName values, which is
                // how the grid shows them and how the send handler finds UserId, MobilNo and the
                // names by column name.
                myCmd.CommandText = " SELECT UserToRequirement.ReqId,UserToRequirement.UserId, ManPlanUser.FirstName, " +
                                    "ManPlanUser.LastName, ManPlanUser.TelNo, ManPlanUser.MobilNo, ManPlanUser.Email " + 
                                   " FROM ManPlanUser INNER JOIN " +
                                    " UserToRequirement ON ManPlanUser.UserId = UserToRequirement.UserId " +
                                    " WHERE (UserToRequirement.ReqId = @reqId)";
                    
                myDA.Fill(this.ds, "Emp");
                this.dgEmployees.DataSource = this.ds.Tables["Emp"];
                // Mirrors the radio state at load; the confirmation option starts checked, so the
                // text box starts disabled.
                if (rbSendConfirmation.Checked)
                {
                    tbMsg.Enabled = false;
                }
                else
                {
                    tbMsg.Enabled = true;
                }
            }
            catch (Exception exp)
            {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                // Any failure is logged and shown with a localized caption naming this method; the
                // form stays open.
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " getSelectedEmployees()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Overrides the designer's texts and the visible column headers with strings looked up by
        /// id for the configured language; the hidden columns keep their designer headers.
        /// </summary>
        private void SetTextOnForm()
        {
            StartMDI.log.writeToLog("SendMsgOrConfirmation - SetTextOnForm");
            this.Text = lang.getLngString(1362, StartMDI.settings.Language);
            this.rbSendConfirmation.Text = lang.getLngString(1365, StartMDI.settings.Language);
            this.rbSendMsg.Text = lang.getLngString(1366, StartMDI.settings.Language);
            this.btnSendMsg.Text = lang.getLngString(1119, StartMDI.settings.Language);

            this.dgEmployees.Columns["FirstName"].HeaderText = lang.getLngString(1145, StartMDI.settings.Language);
            this.dgEmployees.Columns["LastName"].HeaderText= lang.getLngString(1146, StartMDI.settings.Language);
            this.dgEmployees.Columns["TelNo"].HeaderText = lang.getLngString(1075, StartMDI.settings.Language);
            this.dgEmployees.Columns["MobilNo"].HeaderText = lang.getLngString(1076, StartMDI.settings.Language);
            this.dgEmployees.Columns["Email"].HeaderText = lang.getLngString(1077, StartMDI.settings.Language);
        }

        /// <summary>
        /// The two radio buttons form one group, so ticking the message option unchecks this one
        /// and raises this handler as well; text entry is allowed only when a free message is
        /// chosen.
        /// </summary>
        private void rbSendConfirmation_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSendConfirmation.Checked)
            {
                tbMsg.Enabled = false;
            }
            else
            {
                tbMsg.Enabled = true;
            }
        }

        private void btnSendMsg_Click(object sender, EventArgs e)
        {
            // The using block disposes the connection at the end; it is opened explicitly because
            // ExecuteNonQuery, unlike the adapter's Fill, needs an open connection.
            using (SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()))
            {
            SqlCommand myCmd = new SqlCommand("", myConn);
            myConn.Open();

            foreach (DataGridViewRow dgr in this.dgEmployees.Rows)
            {
                // An unbound checkbox cell holds null until it has been ticked, so the null check
                // must come before the bool cast.
                if (dgr.Cells["Selected"].Value != null && (bool)dgr.Cells["Selected"].Value)
                {
                    // result is passed by ref and reused for every employee. On errSQL its msg
                    // is shown raw; otherwise res is used as a language string id. A message goes
                    // to the employee's mobile number.
                    bool ok = this.rbSendConfirmation.Checked
                        ? this.msg.sendConfirmationToWork(this.companyId, (int)dgr.Cells["UserId"].Value, this.reqId, ref this.result)
                        : this.msg.sendMessage(this.companyId, dgr.Cells["MobilNo"].Value.ToString(), this.tbMsg.Text, ref this.result);
                    // A failed send shows a box and the loop moves on: ErrorType.Exception shows
                    // result.msg as an error, any other failure shows the localized text for
                    // result.res; the EventLog row below is still written for this employee.
                    if (!ok)
                    {
                        if (this.result.err == ErrorType.Exception)
                        {
                            MessageBox.Show(this.result.msg, lang.getLngString(1144, StartMDI.settings.Language) + " btnAddNeed_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(lang.getLngString(this.result.res, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }

                    myCmd.Parameters.Clear();                
                    // Each ticked row inserts one EventLog entry with the current time, the
                    // Windows account name of the running process as client id, this requirement
                    // and user, ActivityId and CompanyId '0' and EventType '67'.
                    myCmd.Parameters.Add("@created", SqlDbType.DateTime).Value = System.DateTime.Now;
                    myCmd.Parameters.AddWithValue("@clientId", System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToString());
                    myCmd.Parameters.AddWithValue("@reqId", this.ReqId);
                    myCmd.Parameters.AddWithValue("@userId", (int)dgr.Cells["UserId"].Value);
                    myCmd.Parameters.AddWithValue("@eventId", this.eventId);
                    // The event text is string 1317, " - ", the trimmed first and last name joined
                    // by a space, " - " and ReqName.
                    myCmd.Parameters.AddWithValue("@event", lang.getLngString(1317, StartMDI.settings.Language) +
                        " - " + dgr.Cells["FirstName"].Value.ToString().Trim() + " " + dgr.Cells["LastName"].Value.ToString().Trim() +
                        " - " + this.reqName);
                    myCmd.CommandText = "Insert into EventLog(EventTime," + 
                        "ManPlanClientId,ReqId,ActivityId,CompanyId,ManPlanUserId,EventId,EventType,Event) values(" +
                        "@created,@clientId,@reqId,'0','0',@userId,@eventId,'67',@event)";
                    myCmd.ExecuteNonQuery();
                }
            }
            }
            // Reached once every grid row has been checked; an exception inside the loop leaves it
            // unreached and the form open.
            this.Close();
        }
    }
}
