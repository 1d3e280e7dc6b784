/*
 * Lets the user pick employees of one company who have a mobile number and send each of them the
 * same text message. On load, the checked list is filled from ManPlanUser, filtered by the company
 * id in the passed node info and, when the setting asks for it, to active users only; the node's
 * user, if any, starts checked. On send, each checked employee's mobile number and company id are
 * read again from the database and handed to the messaging class, and a count of successful sends
 * is shown before the form closes.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Configuration;

namespace se.alvotix.FreeManPlan {
    public partial class SendMsg : System.Windows.Forms.Form {
        /// <summary>
        /// Supplies comId, which limits the employee list, and userId, which picks the employee to
        /// check on load; the constructor replaces this instance with the caller's.
        /// </summary>
        private Company.nodeinfo nodI = new Company.nodeinfo();

        /// <summary>
        /// Looks up the form's texts by numeric id for the language in the settings.
        /// </summary>
        clCulture lang = new clCulture();

        public SendMsg(Company.nodeinfo ni) {
            this.nodI = ni;
            // InitializeComponent has to run before SetTextOnForm, because that method writes to
            // labels and buttons that only exist once the designer code has created them.
            InitializeComponent();
            SetTextOnForm();
        }

        private void SendMsg_Load(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("SendMsg - SendMsg_Load");
                // Uses the connection string at index 1 of the configuration; the adapter's Fill
                // opens and closes the connection itself, so it is not opened here.
                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand myCmd = new SqlCommand("", myConn);
                SqlDataAdapter myDA = new SqlDataAdapter(myCmd);
                myCmd.Parameters.AddWithValue("@comId", this.nodI.comId);
                if (StartMDI.settings.ShowOnlyActiveUsers) {
                    // Both queries skip users with an empty MobilNo, so only people who can
                    // receive a text are listed; FirstName is aliased to UserName.
                    myCmd.CommandText = "Select UserId,FirstName as UserName, LastName from ManPlanUser where CompanyID = @comId and MobilNo <> '' and ActiveUser = 1";
                }
                else {
                    myCmd.CommandText = "Select UserId,FirstName as UserName, LastName from ManPlanUser where CompanyID = @comId and MobilNo <> ''";
                }
                DataSet myDS = new DataSet();
                // Cleared before filling so a repeated load leaves no old entries; when the query
                // returns no rows (i is 0) the list stays empty and no DataSource is set.
                this.chklbSendTo.Items.Clear();
                int i = myDA.Fill(myDS, "Emp");

                if (i > 0) {
                    this.chklbSendTo.BeginUpdate();

                    System.Collections.ArrayList arlUsers = new System.Collections.ArrayList();

                    foreach (DataRow dr in myDS.Tables["Emp"].Rows) {
                        // Each row becomes an EmpResource whose display name is the trimmed first
                        // name and trimmed last name joined by one space, while the numeric UserId
                        // is kept as the item's value.
                        arlUsers.Add(new EmpResource(Convert.ToInt32(dr["UserId"]), dr["UserName"].ToString().Trim() + " "+ dr["LastName"].ToString().Trim()));
                    }
                    this.chklbSendTo.DataSource = arlUsers;
                    // ValueMember must name UserId so that setting SelectedValue below can find an
                    // item by user id; the items stay EmpResource objects, which the send handler
                    // casts back.
                    this.chklbSendTo.ValueMember = "UserId";
                    this.chklbSendTo.DisplayMember = "UserName";
                    this.chklbSendTo.EndUpdate();

                    // A userId of 0 means no employee is preselected; the index check keeps
                    // SetItemChecked from running when the selection did not resolve to an item,
                    // and selecting alone does not tick the box.
                    if (this.nodI.userId != 0) {
                        this.chklbSendTo.SelectedValue = this.nodI.userId;
                        if ((this.chklbSendTo.SelectedIndex != -1)) {
                            this.chklbSendTo.SetItemChecked(this.chklbSendTo.SelectedIndex, true);
                        }
                    }
                }
            }
            catch (Exception exp) {
                // Any failure, including a connection error, is logged and shown in a stop box
                // with a localized caption naming this handler; the form stays open.
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " SendMsg_Load", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Item type for the checked list: holds a user id and the combined display name, exposed
        /// as read-only properties that ValueMember and DisplayMember bind to.
        /// </summary>
        public class EmpResource {
            private int userId;
            private string userName;

            public EmpResource(int userId, string strUserName) {
                this.userId = userId;
                this.userName = strUserName;
            }

            public int UserId {
                get { return this.userId; }
            }

            public string UserName {
                get { return this.userName; }
            }
        }

        private void btnSend_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("SendMsg - btnSend_Click");
                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());

                se.alvotix.FreeManPlan.Communicator.Messages msg = new se.alvotix.FreeManPlan.Communicator.Messages();

                SqlCommand myCmd = new SqlCommand("", myConn);
                result res = new result();
                string mobilNo = "";
                int compId = 0;
                bool sentOk = false;
                int nrSel = 0;
                // CheckedIndices gives positions in Items, which are the EmpResource objects bound
                // on load, so the cast matches what was added there.
                foreach (int li in this.chklbSendTo.CheckedIndices) {
                    EmpResource emp = (EmpResource)this.chklbSendTo.Items[li];
                    string udName = emp.UserName.ToString();

                    int userId = emp.UserId;

                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("@userId", userId);
                    // The mobile number and company id are looked up again per user rather than
                    // taken from the list, so the send uses the values stored at click time,
                    // including the user's own CompanyId.
                    myCmd.CommandText = "SELECT ManPlanUser.CompanyId,ManPlanUser.MobilNo, Company.ManPlanCustomerNo, Company.ManPlanLogin, Company.ManPlanPwd " +
                                        "FROM ManPlanUser INNER JOIN Company ON ManPlanUser.CompanyId = Company.CompanyId " +
                                        "WHERE   (ManPlanUser.UserId = @userId)";

                    SqlDataAdapter myDA = new SqlDataAdapter(myCmd);
                    DataSet myDS = new DataSet();
                    myDA.Fill(myDS, "Emp");

                    // Rows with an empty MobilNo are skipped and not counted.
                    foreach (DataRow dr in myDS.Tables["Emp"].Rows) {
                        mobilNo = dr["MobilNo"].ToString();
                        compId = Convert.ToInt32(dr["CompanyId"].ToString());


                        if (mobilNo != "") {
                            // Meddelande skickas
                            sentOk = msg.sendMessage(compId,mobilNo,this.tbMsg.Text, ref res);
                            // sendMessage reports success as its return value and fills res by
                            // reference; only successful sends add to nrSel, and a failed send
                            // shows nothing here.
                            if (sentOk) {
                                nrSel++;
                            }
                        }
                    }
                }
                // nrSel picks the singular or plural text: with 1 send the box reads string 1120,
                // "1", string 1116; with 0 or 3 it uses string 1121 instead, e.g. string 1120,
                // "3", string 1121.
                if (nrSel == 1) {
                    MessageBox.Show(lang.getLngString(1120, StartMDI.settings.Language) + " " + nrSel + " " + lang.getLngString(1116, StartMDI.settings.Language));
                }
                else {
                    MessageBox.Show(lang.getLngString(1120, StartMDI.settings.Language) + " " + nrSel + " " + lang.getLngString(1121, StartMDI.settings.Language));
                }

                // The form closes only after the summary; when an exception is thrown the catch
                // runs instead and the form stays open.
                this.Close();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnSend_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces the designer's Swedish default texts with strings looked up by id for the
        /// configured language.
        /// </summary>
        private void SetTextOnForm() {
            StartMDI.log.writeToLog("SendMsg - SetTextOnForm");
            this.Text = lang.getLngString(1118, StartMDI.settings.Language);
            this.lblHead.Text = lang.getLngString(1117, StartMDI.settings.Language);
            this.lblMsg.Text = lang.getLngString(1116, StartMDI.settings.Language);
            this.lblSendTo.Text = lang.getLngString(1115, StartMDI.settings.Language);
            this.btnCancel.Text = lang.getLngString(1021, StartMDI.settings.Language);
            this.btnSend.Text = lang.getLngString(1119, StartMDI.settings.Language);
        }
    }
}
