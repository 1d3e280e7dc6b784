/*
 * Edits one event and its list of requirements in a dialog, stores both in the database, and
 * mirrors each stored requirement to the web through Messages. Load fills the customer and type
 * lists, then the event fields when eventId is set, and loadReq binds the requirements to the grid
 * through tblReq. saveEvent turns each row's state into an insert, update or delete and makes the
 * matching web call. Book, send and print all run saveEvent first, because they work on stored
 * rows. Web failures collect in the shared result and are shown once, after the local save.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;
using se.alvotix.FreeManPlan.Communicator;
using se.alvotix.FreeManPlan.AdminEvent;

namespace se.alvotix.FreeManPlan {
    /// <summary>
    /// Makes or changes an event and its requirements, deletes and prints it, and opens booking
    /// and sending for one requirement. Every save publishes the event's requirements to the web.
    /// </summary>
    public partial class AdminEventToBook : Form {
        // eventId stays 0 until the event is stored.
        private int eventId = 0;
        /// <summary>
        /// Scopes the customer and type lists and every web call to one company.
        /// </summary>
        private int companyId = 0;
        /// <summary>
        /// Bound to dgReq. Its row states (Added, Modified, Deleted) tell saveEvent what to write,
        /// until AcceptChanges resets them.
        /// </summary>
        private DataTable tblReq;
        private clCulture lang = new clCulture();
        private Messages msg = new Messages();
        /// <summary>
        /// Filled by reference by each Messages call. showWebResult reads whatever the last failing
        /// call left in it.
        /// </summary>
        private result result = new result();

        /// <summary>
        /// A new event for the node's company, from 8 to 17 on the picked day.
        /// </summary>
        public AdminEventToBook(Company.nodeinfo ni, DateTime day) {
            // eventId stays 0 here, so Load reads no event, Delete starts disabled and loadReq
            // finds no requirements.
            InitializeComponent();
            this.companyId = ni.comId;
            this.dtpFrom.Value = day.Date.AddHours(8);
            this.dtpTo.Value = day.Date.AddHours(17);
            this.panelColor.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The event of a calendar spell: Company puts the EventId in Id and the company in ComId.
        /// </summary>
        public AdminEventToBook(clSpell sp) {
            // With eventId above 0, Load fills the fields from the stored event and its
            // requirements.
            InitializeComponent();
            this.eventId = sp.Id;
            this.companyId = sp.ComId;
        }

        private void AdminEventToBook_Load(object sender, EventArgs e) {
            try {
                StartMDI.log.writeToLog("AdminEventToBook - AdminEventToBook_Load");
                SetTextOnForm();
                // One command and one adapter serve both lists. The @comId parameter is added once
                // and kept when CommandText changes. Fill opens and closes the connection itself.
                SqlCommand cmd = new SqlCommand("", new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()));
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                cmd.Parameters.AddWithValue("@comId", this.companyId);
                cmd.CommandText = "SELECT CustId, CompanyName FROM Customers where CompanyId = @comId order by CompanyName";
                da.Fill(ds, "Cust");
                cmd.CommandText = "SELECT TypeOfReqId, Description FROM TypeOfReq where CompanyId = @comId order by Description";
                da.Fill(ds, "Type");
                // Both lists get a blank first entry with id 0, which means "none" (as in NewSpells).
                foreach (DataTable t in ds.Tables) {
                    // The blank row is inserted at index 0, so a stored id of 0 selects it.
                    DataRow blank = t.NewRow();
                    blank[0] = 0;
                    blank[1] = "";
                    t.Rows.InsertAt(blank, 0);
                }
                this.cbCustomer.DataSource = ds.Tables["Cust"];
                this.cbCustomer.ValueMember = "CustId";
                this.cbCustomer.DisplayMember = "CompanyName";
                this.cbNeed.DataSource = ds.Tables["Type"];
                this.cbNeed.ValueMember = "TypeOfReqId";
                this.cbNeed.DisplayMember = "Description";

                // The stored values replace the defaults set by either constructor. SelectedValue
                // is set after DataSource, so the customer id can be found in the bound list.
                if (this.eventId > 0) {
                    clEvent ev = new clEvent();
                    ev.getEventInfo(this.eventId);
                    this.tbName.Text = ev.EventName;
                    this.tbProject.Text = ev.Project;
                    this.tbDescription.Text = ev.Description;
                    this.cbCustomer.SelectedValue = ev.CustId;
                    this.dtpFrom.Value = ev.FromTime;
                    this.dtpTo.Value = ev.ToTime;
                    this.panelColor.BackColor = ev.BgColor;
                }
                this.btnDelete.Enabled = this.eventId > 0;
                // Called last, so the grid binds after cbNeed has its DataSource, which getReqName
                // needs when the grid formats its cells.
                loadReq();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " AdminEventToBook_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the event's requirements into the grid. Requirements from before events existed
        /// have EventId 0, so a new event (id 0) starts with none.
        /// </summary>
        private void loadReq() {
            // Uses its own connection, which Fill opens and closes. The EventId > 0 condition
            // keeps requirements with EventId 0 out of a new event.
            SqlCommand cmd = new SqlCommand("SELECT ReqId, TypeOfReqId, NoOfReq, NoOfBooked, FromTime, ToTime FROM Requirement where EventId = @eventId and EventId > 0",
                new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()));
            cmd.Parameters.AddWithValue("@eventId", this.eventId);
            // A new table each time, so unsaved grid changes are dropped. btnBookEmp relies on
            // this to show the booked counts after booking.
            this.tblReq = new DataTable("Req");
            new SqlDataAdapter(cmd).Fill(this.tblReq);
            // Only the five designer columns are shown. ReqId stays in the table but gets no
            // column.
            this.dgReq.AutoGenerateColumns = false;
            this.dgReq.DataSource = this.tblReq;
        }

        /// <summary>
        /// Stores the event and the added, changed and deleted requirements, and publishes each of
        /// them to the web. Returns false when the times are refused.
        /// </summary>
        private bool saveEvent() {
            StartMDI.log.writeToLog("AdminEventToBook - saveEvent");
            // Only a start after the end is refused. Equal times pass.
            if (this.dtpFrom.Value > this.dtpTo.Value) {
                MessageBox.Show(lang.getLngString(1373, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Commits the cell being edited and the current row's edit into tblReq, so the row
            // states read below include them.
            this.dgReq.EndEdit();
            this.BindingContext[this.tblReq].EndCurrentEdit();
            // A new event gets its id here, but eventId is set only after the insert succeeds.
            int id = this.eventId == 0 ? clEvent.getNextEventId() : this.eventId;
            // The company's types of requirement go to the web first, so that each requirement
            // carries its type's web id.
            DataSet types = new DataSet();
            // A failed type sync is only recorded in webOk. The local save goes on.
            bool webOk = msg.getSyncedRequirement(this.companyId, ref types, ref this.result);
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString())) {
                // One command carries every statement below. Parameters are added once and only
                // their values change per row.
                SqlCommand cmd = new SqlCommand("", conn);
                cmd.Parameters.AddWithValue("@eventId", id);
                cmd.Parameters.AddWithValue("@comId", this.companyId);
                cmd.Parameters.AddWithValue("@name", this.tbName.Text);
                cmd.Parameters.AddWithValue("@fromTime", this.dtpFrom.Value);
                cmd.Parameters.AddWithValue("@toTime", this.dtpTo.Value);
                cmd.Parameters.AddWithValue("@project", this.tbProject.Text);
                // The blank customer gives 0, and Convert.ToInt32 also turns a null SelectedValue
                // into 0.
                cmd.Parameters.AddWithValue("@custId", Convert.ToInt32(this.cbCustomer.SelectedValue));
                cmd.Parameters.AddWithValue("@description", this.tbDescription.Text);
                // Stored as "A,R,G,B", the form clEvent and Company read back.
                cmd.Parameters.AddWithValue("@color", "255," + panelColor.BackColor.R + "," + panelColor.BackColor.G + "," + panelColor.BackColor.B);
                cmd.Parameters.AddWithValue("@now", DateTime.Now);
                if (this.eventId == 0) {
                    cmd.CommandText = "Insert into Event(EventId,CompanyId,Name,FromTime,ToTime,Project,CustomerId,Description,EventColor,Created,Updated) " +
                        "values(@eventId,@comId,@name,@fromTime,@toTime,@project,@custId,@description,@color,@now,@now)";
                }
                else {
                    cmd.CommandText = "Update Event set Name = @name, FromTime = @fromTime, ToTime = @toTime, Project = @project, CustomerId = @custId, " +
                        "Description = @description, EventColor = @color, Updated = @now where EventId = @eventId";
                }
                conn.Open();
                cmd.ExecuteNonQuery();
                // Later web calls take this.eventId, and the next save takes the update path.
                this.eventId = id;

                // These are placeholders. Each row sets its own values before its statement runs.
                cmd.Parameters.AddWithValue("@reqId", 0);
                cmd.Parameters.AddWithValue("@typeOfReqId", 0);
                cmd.Parameters.AddWithValue("@noOfReq", 0);
                cmd.Parameters.AddWithValue("@reqFrom", DateTime.Now);
                cmd.Parameters.AddWithValue("@reqTo", DateTime.Now);
                foreach (DataRow row in this.tblReq.Rows) {
                    if (row.RowState == DataRowState.Deleted) {
                        // A deleted row can only be read through its Original version. A row added
                        // and then deleted before saving has left the table and never reaches this
                        // loop.
                        int delId = Convert.ToInt32(row["ReqId", DataRowVersion.Original]);
                        // The web goes first, since editRequirementOnWeb reads the stored requirement.
                        webOk &= msg.editRequirementOnWeb(this.companyId, this.eventId, delId, ref this.result, Communicator.localhost.UpdateType.Delete);
                        cmd.Parameters["@reqId"].Value = delId;
                        // Bookings go first, then the requirement itself.
                        cmd.CommandText = "Delete from UserToRequirement where ReqId = @reqId";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete from Requirement where ReqId = @reqId";
                        cmd.ExecuteNonQuery();
                        continue;
                    }
                    cmd.Parameters["@typeOfReqId"].Value = row["TypeOfReqId"];
                    cmd.Parameters["@noOfReq"].Value = row["NoOfReq"];
                    cmd.Parameters["@reqFrom"].Value = row["FromTime"];
                    cmd.Parameters["@reqTo"].Value = row["ToTime"];
                    // The new ReqId is written into the row, so that btnBookEmp and btnSendMsg can
                    // read it after the save. The insert runs before the web Insert, which reads
                    // the stored requirement.
                    if (row.RowState == DataRowState.Added) {
                        row["ReqId"] = clReq.getNextReqId();
                        cmd.Parameters["@reqId"].Value = row["ReqId"];
                        cmd.CommandText = "Insert into Requirement(ReqId,CompanyId,TypeOfReqId,Created,EventId,NoOfReq,NoOfBooked,Description,FromTime,ToTime,Updated,WebReqId) " +
                            "values(@reqId,@comId,@typeOfReqId,@now,@eventId,@noOfReq,0,'',@reqFrom,@reqTo,@now,0)";
                        cmd.ExecuteNonQuery();
                        webOk &= msg.editRequirementOnWeb(this.companyId, this.eventId, Convert.ToInt32(row["ReqId"]), ref this.result, Communicator.localhost.UpdateType.Insert);
                    }
                    else {
                        // Every stored requirement is published again, because the web copy also
                        // carries the event's name, date and description.
                        clReq req = new clReq();
                        // Unchanged rows take this path too. clReq writes NoOfReq, and the command
                        // below writes type and times.
                        req.getReqInfo(Convert.ToInt32(row["ReqId"]));
                        req.NoOfReq = Convert.ToInt32(row["NoOfReq"]);
                        req.updateReq();
                        cmd.Parameters["@reqId"].Value = row["ReqId"];
                        cmd.CommandText = "Update Requirement set TypeOfReqId = @typeOfReqId, FromTime = @reqFrom, ToTime = @reqTo where ReqId = @reqId";
                        cmd.ExecuteNonQuery();
                        webOk &= msg.editRequirementOnWeb(this.companyId, this.eventId, req.ReqId, ref this.result, Communicator.localhost.UpdateType.Update);
                    }
                }
            }
            // Deleted rows leave the table and the others become Unchanged, so a second save will
            // not insert them again. If a statement throws, this line is not reached and the
            // caller's catch shows the error.
            this.tblReq.AcceptChanges();
            this.btnDelete.Enabled = true;
            // The event is stored even when the web failed, so true is still returned after the
            // message.
            if (!webOk) {
                showWebResult("saveEvent");
            }
            return true;
        }

        /// <summary>
        /// Shows why a web call failed: the exception text, or the message of the queued call.
        /// </summary>
        private void showWebResult(string where) {
            if (this.result.err == ErrorType.Exception) {
                MessageBox.Show(this.result.msg, lang.getLngString(1144, StartMDI.settings.Language) + " " + where, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else {
                // Outside the Exception case, result.res holds a language string id.
                MessageBox.Show(lang.getLngString(this.result.res, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// A requirement is named by the description of its type.
        /// </summary>
        private string getReqName(object typeOfReqId) {
            // The filter is built from an int, so it needs no quoting. Type 0 finds the blank
            // entry and gives "". An unknown id also gives "".
            DataRow[] type = ((DataTable)this.cbNeed.DataSource).Select("TypeOfReqId = " + Convert.ToInt32(typeOfReqId));
            return type.Length > 0 ? type[0]["Description"].ToString() : "";
        }

        /// <summary>
        /// The grid shows the type's name; the type itself is chosen in cbNeed for the selected row.
        /// </summary>
        private void dgReq_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            // The grid holds the type id. Only the shown text is replaced.
            if (this.dgReq.Columns[e.ColumnIndex].Name == "TypeOfReqId") {
                e.Value = getReqName(e.Value);
                e.FormattingApplied = true;
            }
        }

        private void dgReq_CurrentCellChanged(object sender, EventArgs e) {
            if (this.dgReq.CurrentRow != null) {
                // Moving to a row shows its type in cbNeed, so the combo always edits the current
                // row.
                this.cbNeed.SelectedValue = ((DataRowView)this.dgReq.CurrentRow.DataBoundItem)["TypeOfReqId"];
            }
        }

        private void cbNeed_SelectedIndexChanged(object sender, EventArgs e) {
            // Both guards hold while the form is being bound, when there is no current row yet or
            // no selected value.
            if (this.dgReq.CurrentRow != null && this.cbNeed.SelectedValue != null) {
                ((DataRowView)this.dgReq.CurrentRow.DataBoundItem).Row["TypeOfReqId"] = this.cbNeed.SelectedValue;
            }
        }

        private void btnAddNeed_Click(object sender, EventArgs e) {
            // Columns: ReqId (0 until stored), TypeOfReqId, NoOfReq, NoOfBooked, FromTime, ToTime.
            this.tblReq.Rows.Add(0, 0, 1, 0, this.dtpFrom.Value, this.dtpTo.Value);
            // Making the new row current moves cbNeed to its blank type, ready for the user to
            // choose one.
            this.dgReq.CurrentCell = this.dgReq.Rows[this.dgReq.Rows.Count - 1].Cells[0];
        }

        private void btnDelNeed_Click(object sender, EventArgs e) {
            // A stored row is marked Deleted and hidden, for saveEvent to delete. A row not yet
            // saved is removed at once.
            if (this.dgReq.CurrentRow != null) {
                ((DataRowView)this.dgReq.CurrentRow.DataBoundItem).Row.Delete();
            }
        }

        private void btnBookEmp_Click(object sender, EventArgs e) {
            try {
                StartMDI.log.writeToLog("AdminEventToBook - btnBookEmp_Click");
                // Booking works on the stored requirement, so the event is saved first.
                if (this.dgReq.CurrentRow == null) return;
                // The DataRow is taken before saving, because saveEvent writes the new ReqId into
                // this same object.
                DataRow row = ((DataRowView)this.dgReq.CurrentRow.DataBoundItem).Row;
                if (!saveEvent()) return;
                GetEmployeesForEvent d = new GetEmployeesForEvent();
                d.ReqId = Convert.ToInt32(row["ReqId"]);
                d.ReqName = getReqName(row["TypeOfReqId"]);
                d.EventId = this.eventId;
                d.CompanyId = this.companyId;
                d.ShowDialog();
                // Reloads so that the grid shows the NoOfBooked written by the booking dialog.
                loadReq();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnBookEmp_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSendMsg_Click(object sender, EventArgs e) {
            try {
                StartMDI.log.writeToLog("AdminEventToBook - btnSendMsg_Click");
                if (this.dgReq.CurrentRow == null) return;
                DataRow row = ((DataRowView)this.dgReq.CurrentRow.DataBoundItem).Row;
                // Saves first, as booking does, so the dialog gets a stored ReqId and event.
                if (!saveEvent()) return;
                SendMsgOrConfirmation d = new SendMsgOrConfirmation();
                d.ReqId = Convert.ToInt32(row["ReqId"]);
                d.ReqName = getReqName(row["TypeOfReqId"]);
                d.EventId = this.eventId;
                d.CompanyId = this.companyId;
                d.ShowDialog();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnSendMsg_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prints the stored event with one row per booked employee (or one row when nobody is
        /// booked) through rptEvent.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e) {
            try {
                StartMDI.log.writeToLog("AdminEventToBook - btnPrint_Click");
                // Saves first so that the report shows what is on screen. A refused save prints
                // nothing.
                if (!saveEvent()) return;
                // The left joins give one row per booking of the event. With no booking they give
                // one row whose user columns are NULL, and COALESCE then falls back to the event's
                // times.
                SqlCommand cmd = new SqlCommand(
@"SELECT Event.EventId, Event.Name, Event.Project, Event.Description, Event.Created, Event.Updated, Customers.CompanyName, 
COALESCE(Requirement.FromTime, Event.FromTime) AS FromTime, COALESCE(Requirement.ToTime, Event.ToTime) AS ToTime, 
ManPlanUser.UserId, ManPlanUser.FirstName, ManPlanUser.LastName, ManPlanUser.PersonalId, ManPlanUser.TelNo, ManPlanUser.MobilNo, ManPlanUser.Email 
FROM Event LEFT OUTER JOIN Customers ON Customers.CustId = Event.CustomerId 
LEFT OUTER JOIN UserToRequirement ON UserToRequirement.EventId = Event.EventId 
LEFT OUTER JOIN Requirement ON Requirement.ReqId = UserToRequirement.ReqId 
LEFT OUTER JOIN ManPlanUser ON ManPlanUser.UserId = UserToRequirement.UserId 
WHERE Event.EventId = @eventId", new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()));
                cmd.Parameters.AddWithValue("@eventId", this.eventId);
                dsEvent dsEv = new dsEvent();
                // UserId is unique in EventInfo, but one employee may be booked on two requirements.
                dsEv.EnforceConstraints = false;
                new SqlDataAdapter(cmd).Fill(dsEv, "EventInfo");
                rptEvent rpt = new rptEvent();
                rpt.SetDataSource(dsEv);
                // The viewer fills a plain form that is shown modally over this dialog.
                CrystalDecisions.Windows.Forms.CrystalReportViewer viewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
                viewer.Dock = DockStyle.Fill;
                viewer.ReportSource = rpt;
                Form f = new Form();
                f.Text = lang.getLngString(1061, StartMDI.settings.Language) + " - " + this.tbName.Text;
                f.Size = new Size(800, 500);
                f.StartPosition = FormStartPosition.CenterParent;
                f.Controls.Add(viewer);
                f.ShowDialog(this);
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnPrint_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e) {
            try {
                StartMDI.log.writeToLog("AdminEventToBook - btnDelete_Click");
                // Nothing is deleted unless the user answers Yes.
                if (MessageBox.Show(lang.getLngString(1285, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    // The web goes first: Messages.delEvent reads the event's stored requirements,
                    // which clEvent.delEvent removes together with their bookings.
                    if (!msg.delEvent(this.companyId, this.eventId, ref this.result)) {
                        showWebResult("btnDelete_Click");
                    }
                    // The local delete runs even when the web delete failed, after that failure is
                    // shown. The form then closes.
                    new clEvent().delEvent(this.eventId);
                    this.Close();
                }
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnDelete_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The form closes only when saveEvent returns true. After a refusal or an exception it
        /// stays open with its data.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            try {
                StartMDI.log.writeToLog("AdminEventToBook - btnSave_Click");
                if (saveEvent()) {
                    this.Close();
                }
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnSave_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnColor_Click(object sender, EventArgs e) {
            // Cancelling the dialog keeps the current color.
            if (this.picColor.ShowDialog() == DialogResult.OK) {
                this.panelColor.BackColor = this.picColor.Color;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Replaces the designer texts with strings in the user's language. lblProject and the
        /// NoOfReq header keep their designer text.
        /// </summary>
        private void SetTextOnForm() {
            StartMDI.log.writeToLog("AdminEventToBook - SetTextOnForm");
            this.lblName.Text = lang.getLngString(1070, StartMDI.settings.Language);
            this.lblCustomer.Text = lang.getLngString(1128, StartMDI.settings.Language);
            this.lblColor.Text = lang.getLngString(1141, StartMDI.settings.Language);
            this.btnColor.Text = lang.getLngString(1142, StartMDI.settings.Language);
            this.lblFrom.Text = lang.getLngString(1006, StartMDI.settings.Language);
            this.lblTo.Text = lang.getLngString(1007, StartMDI.settings.Language);
            this.lblDescription.Text = lang.getLngString(1150, StartMDI.settings.Language);
            this.lblNeed.Text = lang.getLngString(1259, StartMDI.settings.Language);
            this.dgReq.Columns["TypeOfReqId"].HeaderText = lang.getLngString(1259, StartMDI.settings.Language);
            this.dgReq.Columns["NoOfBooked"].HeaderText = lang.getLngString(1317, StartMDI.settings.Language);
            this.dgReq.Columns["FromTime"].HeaderText = lang.getLngString(1006, StartMDI.settings.Language);
            this.dgReq.Columns["ToTime"].HeaderText = lang.getLngString(1007, StartMDI.settings.Language);
            this.btnAddNeed.Text = lang.getLngString(1283, StartMDI.settings.Language);
            this.btnDelNeed.Text = lang.getLngString(1284, StartMDI.settings.Language);
            this.btnBookEmp.Text = lang.getLngString(1266, StartMDI.settings.Language);
            this.btnSendMsg.Text = lang.getLngString(1362, StartMDI.settings.Language);
            this.btnPrint.Text = lang.getLngString(1061, StartMDI.settings.Language);
            this.btnDelete.Text = lang.getLngString(1023, StartMDI.settings.Language);
            this.btnSave.Text = lang.getLngString(1022, StartMDI.settings.Language);
            this.btnCancel.Text = lang.getLngString(1021, StartMDI.settings.Language);
        }
    }
}
