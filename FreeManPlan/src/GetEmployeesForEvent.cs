/*
 * Shows a dialog that lists employees for one requirement and lets the user either book the ticked
 * ones or send them a work request. On load and whenever a filter radio button changes,
 * getSelectedEmployees does four things: it reads the requirement's time span, fills the shared
 * DataSet ds with candidates for the checked filter, marks rows that fail the filter as deleted,
 * and binds the grid to the resulting Emp table. The booking and request buttons then go through
 * the grid rows. For each ticked row they use the hidden UserId cell, write to the database and
 * the EventLog table, and call the Messages helper, then close the form. The caller sets ReqId,
 * CompanyId, EventId and ReqName before the form loads, because the load query and both button
 * handlers read them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using se.alvotix.FreeManPlan.Communicator;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Modal-style picker form; all database access goes through short-lived SqlConnection objects
    /// built from the second configured connection string.
    /// </summary>
    public class GetEmployeesForEvent : Form
    {
        /// <summary>
        /// Shared by every reload. getSelectedEmployees empties its tables first, then refills Req,
        /// Emp and, depending on the filter, Event and Spells. The grid stays bound to the Emp
        /// table it last received.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// Looks up display texts by numeric key and language; every caption and message box in the
        /// form goes through it.
        /// </summary>
        clCulture lang = new clCulture();
        /// <summary>
        /// Used for getAllRequstForWork, addUserToReq and sendRequestForWork; status from these
        /// calls comes back through a result object passed by ref.
        /// </summary>
        Messages msg = new Messages();
        /// <summary>
        /// Status out-parameter for msg calls. Only the accepted-requests filter reads retStatus
        /// and res from it; btnBookEmp_Click passes a local of the same name instead.
        /// </summary>
        result result = new result();
        private IContainer components;
        private DataGridView dgEmployees;
        private RadioButton rbAllAvailableEmp;
        /// <summary>
        /// Requirement key read by the load queries and written by both buttons; it stays 0 until
        /// the caller sets ReqId.
        /// </summary>
        private int reqId=0;
        private int eventId = 0;
        private int companyId = 0;
        private RadioButton rbAllQualifiedEmp;
        private RadioButton rbEmpAccepted;
        private Button btnBookEmp;
        private Button btnSendRequest;
        /// <summary>
        /// Requirement name appended to each EventLog text written by the buttons.
        /// </summary>
        string reqName = "";
        private RadioButton rbAllEmp;
        /// <summary>
        /// Check box column. Its cell Value is null until the user ticks or unticks it, which is
        /// why the buttons test for null before casting to bool.
        /// </summary>
        private DataGridViewCheckBoxColumn Selected;
        private DataGridViewTextBoxColumn FirstName;
        private DataGridViewTextBoxColumn LastName;
        private DataGridViewTextBoxColumn TelNo;
        private DataGridViewTextBoxColumn MobilNo;
        private DataGridViewTextBoxColumn Email;
        private DataGridViewTextBoxColumn InaccessibleCode;
        private DataGridViewTextBoxColumn InacessibleFrom;
        private DataGridViewTextBoxColumn InaccessibleTo;
        /// <summary>
        /// Hidden column bound to the UserId alias; the buttons read it to know which employee a
        /// ticked row stands for.
        /// </summary>
        private DataGridViewTextBoxColumn UserId;

        /// <summary>
        /// Releases the component container along with the form. components is only disposed when
        /// it has been assigned, so a null container does not throw here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and controls. Each text column's DataPropertyName matches an alias in
        /// the getSelectedEmployees queries, so binding fills the columns by name; the four hidden
        /// columns carry data the buttons need but the user does not see. rbEmpAccepted is set
        /// Checked before its CheckedChanged handler is attached, so construction does not trigger
        /// a load. rbAllEmp is wired to rbAllAvailableEmp_CheckedChanged, which runs the same
        /// reload. The Swedish captions set here are replaced by SetTextOnForm on the first load.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetEmployeesForEvent));
            this.dgEmployees = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FirstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TelNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MobilNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Email = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InaccessibleCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InacessibleFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InaccessibleTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rbAllAvailableEmp = new System.Windows.Forms.RadioButton();
            this.rbAllQualifiedEmp = new System.Windows.Forms.RadioButton();
            this.rbEmpAccepted = new System.Windows.Forms.RadioButton();
            this.btnBookEmp = new System.Windows.Forms.Button();
            this.btnSendRequest = new System.Windows.Forms.Button();
            this.rbAllEmp = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgEmployees)).BeginInit();
            this.SuspendLayout();
            // 
            // dgEmployees
            // 
            this.dgEmployees.AllowUserToAddRows = false;
            this.dgEmployees.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dgEmployees.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgEmployees.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgEmployees.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgEmployees.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.FirstName,
            this.LastName,
            this.TelNo,
            this.MobilNo,
            this.Email,
            this.InaccessibleCode,
            this.InacessibleFrom,
            this.InaccessibleTo,
            this.UserId});
            this.dgEmployees.Location = new System.Drawing.Point(12, 114);
            this.dgEmployees.Name = "dgEmployees";
            this.dgEmployees.RowHeadersVisible = false;
            this.dgEmployees.Size = new System.Drawing.Size(772, 216);
            this.dgEmployees.TabIndex = 0;
            // 
            // Selected
            // 
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            // 
            // FirstName
            // 
            this.FirstName.DataPropertyName = "FirstName";
            this.FirstName.HeaderText = "Förnamn";
            this.FirstName.Name = "FirstName";
            // 
            // LastName
            // 
            this.LastName.DataPropertyName = "LastName";
            this.LastName.HeaderText = "Efternamn";
            this.LastName.Name = "LastName";
            // 
            // TelNo
            // 
            this.TelNo.DataPropertyName = "TelNo";
            this.TelNo.HeaderText = "Telefon";
            this.TelNo.Name = "TelNo";
            // 
            // MobilNo
            // 
            this.MobilNo.DataPropertyName = "MobilNo";
            this.MobilNo.HeaderText = "Mobil";
            this.MobilNo.Name = "MobilNo";
            // 
            // Email
            // 
            this.Email.DataPropertyName = "Email";
            this.Email.HeaderText = "Epost";
            this.Email.Name = "Email";
            // 
            // InaccessibleCode
            // 
            this.InaccessibleCode.DataPropertyName = "InaccessibleCode";
            this.InaccessibleCode.HeaderText = "InaccessibleCode";
            this.InaccessibleCode.Name = "InaccessibleCode";
            this.InaccessibleCode.Visible = false;
            // 
            // InacessibleFrom
            // 
            this.InacessibleFrom.DataPropertyName = "InaccessibleFrom";
            this.InacessibleFrom.HeaderText = "InacessibleFrom";
            this.InacessibleFrom.Name = "InacessibleFrom";
            this.InacessibleFrom.Visible = false;
            // 
            // InaccessibleTo
            // 
            this.InaccessibleTo.DataPropertyName = "InaccessibleTo";
            this.InaccessibleTo.HeaderText = "InaccessibleTo";
            this.InaccessibleTo.Name = "InaccessibleTo";
            this.InaccessibleTo.Visible = false;
            // 
            // UserId
            // 
            this.UserId.DataPropertyName = "UserId";
            this.UserId.HeaderText = "UserId";
            this.UserId.Name = "UserId";
            this.UserId.Visible = false;
            // 
            // rbAllAvailableEmp
            // 
            this.rbAllAvailableEmp.AutoSize = true;
            this.rbAllAvailableEmp.Location = new System.Drawing.Point(12, 65);
            this.rbAllAvailableEmp.Name = "rbAllAvailableEmp";
            this.rbAllAvailableEmp.Size = new System.Drawing.Size(147, 17);
            this.rbAllAvailableEmp.TabIndex = 1;
            this.rbAllAvailableEmp.Text = "Visa all tillgänglig personal";
            this.rbAllAvailableEmp.UseVisualStyleBackColor = true;
            this.rbAllAvailableEmp.CheckedChanged += new System.EventHandler(this.rbAllAvailableEmp_CheckedChanged);
            // 
            // rbAllQualifiedEmp
            // 
            this.rbAllQualifiedEmp.AutoSize = true;
            this.rbAllQualifiedEmp.Location = new System.Drawing.Point(12, 42);
            this.rbAllQualifiedEmp.Name = "rbAllQualifiedEmp";
            this.rbAllQualifiedEmp.Size = new System.Drawing.Size(191, 17);
            this.rbAllQualifiedEmp.TabIndex = 2;
            this.rbAllQualifiedEmp.Text = "Visa tillgänglig kvalificerad personal";
            this.rbAllQualifiedEmp.UseVisualStyleBackColor = true;
            this.rbAllQualifiedEmp.CheckedChanged += new System.EventHandler(this.rbAllQualifiedEmp_CheckedChanged);
            // 
            // rbEmpAccepted
            // 
            this.rbEmpAccepted.AutoSize = true;
            this.rbEmpAccepted.Checked = true;
            this.rbEmpAccepted.Location = new System.Drawing.Point(12, 19);
            this.rbEmpAccepted.Name = "rbEmpAccepted";
            this.rbEmpAccepted.Size = new System.Drawing.Size(214, 17);
            this.rbEmpAccepted.TabIndex = 3;
            this.rbEmpAccepted.TabStop = true;
            this.rbEmpAccepted.Text = "Visa personal som tackat ja på förfrågan";
            this.rbEmpAccepted.UseVisualStyleBackColor = true;
            this.rbEmpAccepted.CheckedChanged += new System.EventHandler(this.rbEmpAccepted_CheckedChanged);
            // 
            // btnBookEmp
            // 
            this.btnBookEmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBookEmp.Location = new System.Drawing.Point(622, 349);
            this.btnBookEmp.Name = "btnBookEmp";
            this.btnBookEmp.Size = new System.Drawing.Size(160, 23);
            this.btnBookEmp.TabIndex = 4;
            this.btnBookEmp.Text = "Boka vald personal ...";
            this.btnBookEmp.UseVisualStyleBackColor = true;
            this.btnBookEmp.Click += new System.EventHandler(this.btnBookEmp_Click);
            // 
            // btnSendRequest
            // 
            this.btnSendRequest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendRequest.Location = new System.Drawing.Point(393, 349);
            this.btnSendRequest.Name = "btnSendRequest";
            this.btnSendRequest.Size = new System.Drawing.Size(212, 23);
            this.btnSendRequest.TabIndex = 5;
            this.btnSendRequest.Text = "Skicka förfrågan till vald personal...";
            this.btnSendRequest.UseVisualStyleBackColor = true;
            this.btnSendRequest.Click += new System.EventHandler(this.btnSendRequest_Click);
            // 
            // rbAllEmp
            // 
            this.rbAllEmp.AutoSize = true;
            this.rbAllEmp.Location = new System.Drawing.Point(12, 88);
            this.rbAllEmp.Name = "rbAllEmp";
            this.rbAllEmp.Size = new System.Drawing.Size(101, 17);
            this.rbAllEmp.TabIndex = 1;
            this.rbAllEmp.Text = "Visa all personal";
            this.rbAllEmp.UseVisualStyleBackColor = true;
            this.rbAllEmp.CheckedChanged += new System.EventHandler(this.rbAllAvailableEmp_CheckedChanged);
            // 
            // GetEmployeesForEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(796, 398);
            this.Controls.Add(this.btnSendRequest);
            this.Controls.Add(this.btnBookEmp);
            this.Controls.Add(this.rbEmpAccepted);
            this.Controls.Add(this.rbAllQualifiedEmp);
            this.Controls.Add(this.rbAllEmp);
            this.Controls.Add(this.rbAllAvailableEmp);
            this.Controls.Add(this.dgEmployees);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(503, 282);
            this.Name = "GetEmployeesForEvent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Boka personal";
            this.Load += new System.EventHandler(this.GetEmployeesForEvent_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgEmployees)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Requirement to staff. The Req query and the qualified-employees join read it at load
        /// time, and the buttons write it into UserToRequirement, Requirement and EventLog.
        /// </summary>
        public int ReqId
        {
            set
            {
                this.reqId = value;
            }
            get
            {
                return reqId;
            }
        }

        /// <summary>
        /// Plain text label; it is used only as the tail of EventLog messages.
        /// </summary>
        public string ReqName
        {
            set
            {
                this.reqName = value;
            }
            get
            {
                return reqName;
            }
        }

        /// <summary>
        /// Written into UserToRequirement.EventId and EventLog.EventId by the buttons; no query in
        /// this form filters on it.
        /// </summary>
        public int EventId
        {
            set
            {
                this.eventId = value;
            }
            get
            {
                return eventId;
            }
        }

        /// <summary>
        /// Limits the available-employees list to one company and is passed to every msg call.
        /// </summary>
        public int CompanyId
        {
            set
            {
                this.companyId = value;
                
            }
            get
            {
                return companyId;
            }
        }
        


        /// <summary>
        /// Only builds the controls. No data is loaded until the Load event, so properties set
        /// after construction but before the form is shown are still in time.
        /// </summary>
        public GetEmployeesForEvent()
        {
            InitializeComponent();
          
        }

        /// <summary>
        /// Logs entry and fills the grid once, using the filter checked in the designer, which is
        /// the accepted-requests option.
        /// </summary>
        private void GetEmployeesForEvent_Load(object sender, EventArgs e)
        {

            StartMDI.log.writeToLog("GetEmployeesForEvent - GetEmployeesForEvent_Load");

            getSelectedEmployees( );
        }

        /// <summary>
        /// Rebuilds the employee list for whichever radio button is checked. It first copies the
        /// requirement's FromTime, ToTime and WebReqId, then runs one of four branches. The two
        /// availability branches fetch candidates and test each one against its bookings, its
        /// Spells rows and its own inaccessible period. The accepted branch keeps only users found
        /// in the online request list. The all-employees branch applies no filter. Any exception is
        /// logged and shown in a message box.
        /// </summary>
        private void getSelectedEmployees( )
        {
            try
            {
                     // SqlDataAdapter.Fill opens and closes the connection itself when it is
                     // closed, so this method never calls Open.
                     SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
                     // One command serves every query here; only CommandText and parameter values
                     // change between fills.
                     SqlCommand cmd = new SqlCommand("", conn);
                     SqlDataAdapter da = new SqlDataAdapter(cmd);

                     // Removes all tables from the previous run, so each Fill below creates a
                     // fresh Req or Emp table instead of appending to old rows.
                     ds.Tables.Clear();
                     // Get requirement data       
                     SetTextOnForm();
                     // If no Requirement row matches, both times stay DateTime.MinValue and
                     // webReqId stays 0, and the filters below compare against those values.
                     DateTime fromTime = new DateTime();
                     DateTime toTime = new DateTime();
                     int webReqId = 0;

                     // All four parameters are added once up front. Each later query uses only the
                     // ones it names, and @userId and @fromLimit get real values inside the
                     // per-employee loop.
                     cmd.Parameters.Add("@reqId", SqlDbType.Int).Value = ReqId;
                     cmd.Parameters.Add("@companyId", SqlDbType.Int).Value = CompanyId;
                     cmd.Parameters.Add("@userId", SqlDbType.Int).Value = DBNull.Value;
                     cmd.Parameters.Add("@fromLimit", SqlDbType.DateTime).Value = DBNull.Value;

                     cmd.CommandText = "Select * from Requirement where ReqId = @reqId";
                     da.Fill(ds, "Req");

                     // Copies the requirement's span; with several matching rows the last one
                     // wins. A NULL in any of these columns makes the conversion throw, which ends
                     // in the catch block.
                     foreach (DataRow dRow in ds.Tables["Req"].Rows)
                     {
                        fromTime = Convert.ToDateTime(dRow["FromTime"]);
                        toTime = Convert.ToDateTime(dRow["ToTime"]);
                        webReqId = (int)dRow["WebReqId"];
                     }

                     // view all available employess
                     if (rbAllAvailableEmp.Checked == true)
                     {
                         // ShowOnlyActiveUsers only adds the ActiveUser = 1 condition; both texts
                         // select the same columns.
                         if (StartMDI.settings.ShowOnlyActiveUsers == true)
                         {
                             cmd.CommandText =
                                         @" SELECT UserId as UserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo  FROM ManPlanUser where CompanyId = @companyId and ManPlanUser.ActiveUser = 1";
                         }
                         else
                         {
                             cmd.CommandText =
                                         @" SELECT UserId as UserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo  FROM ManPlanUser where CompanyId = @companyId";
                         }
                         da.Fill(ds, "Emp");

                         // Delete only marks a row as Deleted, so the loop can keep iterating
                         // Rows. The grid's default view hides deleted rows, and that is how
                         // rejected employees disappear from the list.
                         foreach ( DataRow emp in ds.Tables["Emp"].Rows)
                         {
                             // Set once any clash is found and never cleared for this employee, so
                             // the later checks are skipped and the row ends up deleted.
                             bool empWorkInTimeSpan = false;
                             // Check if employee working in current timeStamp

                             cmd.CommandText = "SELECT * FROM Requirement INNER JOIN " +
                                            " UserToRequirement ON Requirement.ReqId = UserToRequirement.ReqId where UserToRequirement.UserId = @userId";
                             // Selects every requirement this employee is already booked on
                             // through UserToRequirement.
                             cmd.Parameters["@userId"].Value = emp["UserId"];
                             // Fill appends to an existing table, so the previous employee's
                             // bookings are cleared first.
                             if (ds.Tables["Event"] != null)
                             {
                                 ds.Tables["Event"].Clear();
                             }
                             da.Fill(ds, "Event");

                             foreach (DataRow row in ds.Tables["Event"].Rows)
                             {
                                
                                DateTime fromTimeDb = Convert.ToDateTime(row["FromTime"]);
                                DateTime toTimeDb = Convert.ToDateTime(row["ToTime"]);
                                // The four tests count two spans as clashing in these cases: one
                                // starts strictly inside the other, ends strictly inside it, wraps
                                // its start, or they share a start or an end. Example: a
                                // requirement from 08:00 to 12:00 against a booking from 10:00 to
                                // 14:00 meets the second and third tests, since 12:00 < 14:00,
                                // 12:00 > 10:00 and 08:00 < 10:00. Against a booking from 12:00 to
                                // 16:00 no test holds, so back-to-back spans do not clash.
                                if (fromTime > fromTimeDb && fromTime < toTimeDb)
                                 {
                                    empWorkInTimeSpan = true;
                                 }

                                 if (toTime < toTimeDb && toTime > fromTimeDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime < fromTimeDb && toTime > fromTimeDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime == fromTimeDb || toTime == toTimeDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }

                                 // The row is marked inside the booking loop as soon as one
                                 // booking clashes; the flag also gates the spell and inaccessible
                                 // checks that follow.
                                 if (empWorkInTimeSpan == true)
                                 {
                                     emp.Delete();
                                 }
                             }

                             // Reached only when no booking clashed; the employee's Spells rows
                             // are tested next.
                             if (empWorkInTimeSpan == false)
                             {
                                 // Check if employee wants to work within current timeStamp
                                 cmd.CommandText = "SELECT * FROM Spells where EmpId = @userId and FromTime > @fromLimit";
                                 // Only spells starting after this moment minus one day are
                                 // fetched, so older spells never count. Example: run at noon, the
                                 // limit is noon of the previous day.
                                 cmd.Parameters["@fromLimit"].Value = DateTime.Now.AddDays(-1);
                                 // Cleared for the same reason as the Event table: Fill would
                                 // otherwise add this employee's spells to the last one's.
                                 if (ds.Tables["Spells"] != null)
                                 {
                                     ds.Tables["Spells"].Clear();
                                 }

                                 da.Fill(ds, "Spells");
                                 foreach (DataRow spell in ds.Tables["Spells"].Rows)
                                 {
                                     DateTime fromTimeSpell = Convert.ToDateTime(spell["FromTime"]);
                                     DateTime toTimeSpell = Convert.ToDateTime(spell["ToTime"]);
                                     // The same four overlap tests as for bookings, now against
                                     // each spell's FromTime and ToTime.
                                     if (fromTime > fromTimeSpell && fromTime < toTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }

                                     if (toTime < toTimeSpell && toTime > fromTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }
                                     if (fromTime < fromTimeSpell && toTime > fromTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }
                                     if (fromTime == fromTimeSpell || toTime == toTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }
                                     if (empWorkInTimeSpan == true)
                                     {
                                         emp.Delete();
                                     }
                                 }
                             }
                             // Runs only when nothing has clashed yet and the employee row carries
                             // an inaccessible period, meaning InaccessibleFrom is not NULL and
                             // InaccessibleCode is above 0. The NULL test comes first, so the date
                             // conversion below is not attempted on a row without a start date.
                             if (empWorkInTimeSpan == false && (emp["InaccessibleFrom"] != System.DBNull.Value && Convert.ToInt32(emp["InaccessibleCode"]) > 0))
                             {
                                 // Check if employee is available within current timeStamp
                                 DateTime fromTimeUnavailableDb = Convert.ToDateTime(emp["InaccessibleFrom"]);
                                 DateTime toTimeUnavailableDb = Convert.ToDateTime(emp["InaccessibleTo"]);
                                 // The same overlap tests, against the period stored on the
                                 // employee row itself; no extra query is needed.
                                 if (fromTime > fromTimeUnavailableDb && fromTime < toTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }

                                 if (toTime < toTimeUnavailableDb && toTime > fromTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime < fromTimeUnavailableDb && toTime > fromTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime == fromTimeUnavailableDb || toTime == toTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (empWorkInTimeSpan == true)
                                 {
                                     emp.Delete();
                                 }
                             }
                         }
                         // The grid shows only the rows of Emp that were not marked Deleted.
                         dgEmployees.DataSource = ds.Tables["Emp"];
                     }
                        else if (rbAllQualifiedEmp.Checked == true)
                     {

                         // Same as the available branch, except candidates come from a join:
                         // employees linked through UserToTypeOfReq to this requirement's
                         // TypeOfReqId. DISTINCT keeps one row per employee when several links
                         // would repeat them.
                         if (StartMDI.settings.ShowOnlyActiveUsers == true)
                         {
                             cmd.CommandText =
                                         @" SELECT DISTINCT ManPlanUser.UserId as UserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo  FROM ManPlanUser INNER JOIN " +
                                           " UserToTypeOfReq ON ManPlanUser.UserId = UserToTypeOfReq.UserId INNER JOIN " +
                                           " Requirement ON UserToTypeOfReq.TypeOfReqId = Requirement.TypeOfReqId where Requirement.Reqid = @reqId and ManPlanUser.ActiveUser = 1";
                         }
                         else
                         {
                             cmd.CommandText =
                                         @" SELECT DISTINCT ManPlanUser.UserId as UserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo  FROM ManPlanUser INNER JOIN " +
                                           " UserToTypeOfReq ON ManPlanUser.UserId = UserToTypeOfReq.UserId INNER JOIN " +
                                           " Requirement ON UserToTypeOfReq.TypeOfReqId = Requirement.TypeOfReqId where Requirement.Reqid = @reqId";
                         }
                         da.Fill(ds, "Emp");

                         // The per-employee checks follow the same three stages as the available
                         // branch: bookings, then spells, then the inaccessible period.
                         foreach (DataRow emp in ds.Tables["Emp"].Rows)
                         {
                             bool empWorkInTimeSpan = false;
                             // Check if employee working in current timeStamp

                             cmd.CommandText = "SELECT * FROM Requirement INNER JOIN " +
                                               " UserToRequirement ON Requirement.ReqId = UserToRequirement.ReqId where UserToRequirement.UserId = @userId";
                             cmd.Parameters["@userId"].Value = emp["UserId"];
                             if (ds.Tables["Event"] != null)
                             {
                                 ds.Tables["Event"].Clear();
                             }
                             da.Fill(ds, "Event");

                             foreach (DataRow row in ds.Tables["Event"].Rows)
                             {

                                 DateTime fromTimeDb = Convert.ToDateTime(row["FromTime"]);
                                 DateTime toTimeDb = Convert.ToDateTime(row["ToTime"]);
                                 if (fromTime > fromTimeDb && fromTime < toTimeDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }

                                 if (toTime < toTimeDb && toTime > fromTimeDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime < fromTimeDb && toTime > fromTimeDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime == fromTimeDb || toTime == toTimeDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }

                                 if (empWorkInTimeSpan == true)
                                 {
                                     emp.Delete();
                                 }
                             }

                             if (empWorkInTimeSpan == false)
                             {
                                 // Check if employee wants to work within current timeStamp
                                 cmd.CommandText = "SELECT * FROM Spells where EmpId = @userId and FromTime > @fromLimit";
                                 // The same one-day-back limit on spells as in the available
                                 // branch.
                                 cmd.Parameters["@fromLimit"].Value = DateTime.Now.AddDays(-1);
                                 if (ds.Tables["Spells"] != null)
                                 {
                                     ds.Tables["Spells"].Clear();
                                 }

                                 da.Fill(ds, "Spells");
                                 foreach (DataRow spell in ds.Tables["Spells"].Rows)
                                 {
                                     DateTime fromTimeSpell = Convert.ToDateTime(spell["FromTime"]);
                                     DateTime toTimeSpell = Convert.ToDateTime(spell["ToTime"]);
                                     if (fromTime > fromTimeSpell && fromTime < toTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }

                                     if (toTime < toTimeSpell && toTime > fromTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }
                                     if (fromTime < fromTimeSpell && toTime > fromTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }
                                     if (fromTime == fromTimeSpell || toTime == toTimeSpell)
                                     {
                                         empWorkInTimeSpan = true;
                                     }
                                     if (empWorkInTimeSpan == true)
                                     {
                                         emp.Delete();
                                     }
                                 }
                             }
                             // As before, the inaccessible period on the employee row is only
                             // tested when it has a start date and a positive code.
                             if (empWorkInTimeSpan == false && (emp["InaccessibleFrom"] != System.DBNull.Value && Convert.ToInt32(emp["InaccessibleCode"]) > 0))
                             {
                                 // Check if employee is available within current timeStamp
                                 DateTime fromTimeUnavailableDb = Convert.ToDateTime(emp["InaccessibleFrom"]);
                                 DateTime toTimeUnavailableDb = Convert.ToDateTime(emp["InaccessibleTo"]);
                                 if (fromTime > fromTimeUnavailableDb && fromTime < toTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }

                                 if (toTime < toTimeUnavailableDb && toTime > fromTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime < fromTimeUnavailableDb && toTime > fromTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (fromTime == fromTimeUnavailableDb || toTime == toTimeUnavailableDb)
                                 {
                                     empWorkInTimeSpan = true;
                                 }
                                 if (empWorkInTimeSpan == true)
                                 {
                                     emp.Delete();
                                 }
                             }
                         }
                         // Binding happens after all checks, so rows marked Deleted above never
                         // appear.
                         dgEmployees.DataSource = ds.Tables["Emp"];

                     }
                     else if (rbEmpAccepted.Checked == true)
                     {
                        
                         // webReqId starts at 0, so this branch also runs when no Requirement row
                         // was read; only a negative WebReqId skips it.
                         if (webReqId >= 0)
                         {
                             if (StartMDI.settings.ShowOnlyActiveUsers == true)
                             {
                                 // WebUserId is selected here because matching against the online
                                 // request list uses it, not UserId.
                                 cmd.CommandText =
                                             " SELECT DISTINCT ManPlanUser.UserId as UserId,ManPlanUser.WebUserId as WebUserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo FROM ManPlanUser where ManPlanUser.ActiveUser = 1";
                             }
                             else
                             {
                                 cmd.CommandText =
                                             " SELECT DISTINCT ManPlanUser.UserId as UserId,ManPlanUser.WebUserId as WebUserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo FROM ManPlanUser";
                             }
                             // Clears the rows of every table in ds, Req included; the requirement
                             // values were already copied into locals.
                             ds.Clear();
                             da.Fill(ds, "Emp");

                             DataSet ds2 = new DataSet();

                             // Asks the online side for the work requests of this company and
                             // WebReqId. On failure, result.res holds the text key for the message
                             // shown below.
                             ds2 = msg.getAllRequstForWork(companyId, webReqId, ref result);
                             if (result.retStatus == false)
                             {
                                 MessageBox.Show(lang.getLngString(result.res, StartMDI.settings.Language),
                                 lang.getLngString(1116, StartMDI.settings.Language),
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                 // Returns before binding, so the grid keeps whatever DataSource
                                 // it had.
                                 return;
                             }
                             bool foundUser = false;
                             if (ds.Tables.Count > 0)
                             {
                                 // Keeps an employee only if some non-deleted request row has a
                                 // UserId equal to the employee's WebUserId. Both values are
                                 // compared as trimmed strings, so 12 and "12 " match. Each
                                 // employee scans the whole request table.
                                 foreach (DataRow emp in ds.Tables["Emp"].Rows)
                                 {
                                     foundUser = false;
                                     foreach (DataRow row in ds2.Tables[0].Rows)
                                     {
                                         // Reading a field of a Deleted row throws, so such rows
                                         // are passed over.
                                         if (row.RowState != DataRowState.Deleted)
                                         {
                                             if (emp["WebUserId"].ToString().Trim() == row["UserId"].ToString().Trim())
                                             {
                                                 foundUser = true;
                                             }
                                         }
                                     }
                                     if (foundUser == false)
                                     {
                                         emp.Delete();
                                     }
                                 }
                                 dgEmployees.DataSource = ds.Tables["Emp"];
                             }
                         }
                     }
                     else if (rbAllEmp.Checked == true)
                     {
                         // No availability checks are made: every employee, or every active one,
                         // is listed.
                         if (StartMDI.settings.ShowOnlyActiveUsers == true)
                         {
                             cmd.CommandText =
                                         " SELECT DISTINCT ManPlanUser.UserId as UserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo FROM ManPlanUser where ManPlanUser.ActiveUser = 1";
                         }
                         else
                         {
                             cmd.CommandText =
                                         " SELECT DISTINCT ManPlanUser.UserId as UserId, ManPlanUser.FirstName as FirstName, ManPlanUser.LastName as LastName, ManPlanUser.TelNo as TelNo, ManPlanUser.MobilNo as MobilNo, ManPlanUser.Email as Email, ManPlanUser.InaccessibleCode as InaccessibleCode, ManPlanUser.InaccessibleFrom as InaccessibleFrom, ManPlanUser.InaccessibleTo as InaccessibleTo FROM ManPlanUser";
                         }
                         da.Fill(ds, "Emp");

                         dgEmployees.DataSource = ds.Tables["Emp"];
                     }
                 }
            catch (Exception exc)
            {

                // Exceptions from any query, conversion or msg call end here; the message box
                // title carries the method name.
                StartMDI.log.writeToLog("Exception:" + exc.Message);
                MessageBox.Show(exc.Message, lang.getLngString(1144, StartMDI.settings.Language) + " getSelectedEmployees()",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// CheckedChanged fires for the radio button being cleared as well as the one being set, so
        /// one switch can reload the list twice. Each run picks its branch from the Checked state
        /// at that moment.
        /// </summary>
        private void rbAllQualifiedEmp_CheckedChanged(object sender, EventArgs e)
        {
            getSelectedEmployees();
        }

        private void rbEmpAccepted_CheckedChanged(object sender, EventArgs e)
        {
            getSelectedEmployees();
        }

        /// <summary>
        /// Also attached to rbAllEmp's CheckedChanged, so it serves both buttons.
        /// </summary>
        private void rbAllAvailableEmp_CheckedChanged(object sender, EventArgs e)
        {
            getSelectedEmployees();
        }

        /// <summary>
        /// Books every ticked employee on the requirement, then closes the form.
        /// </summary>
        private void btnBookEmp_Click(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand cmd = new SqlCommand("", conn);
            result result = new result();
            try
            {
            // Opened once and closed in finally, so all statements in the loop share one
            // connection.
            conn.Open();
            cmd.Parameters.Clear();
            // @created is taken once, so every EventLog row of this click gets the same time.
            // @clientId records the Windows account running the program.
            cmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
            cmd.Parameters.Add("@reqId", SqlDbType.Int).Value = reqId;
            cmd.Parameters.Add("@eventId", SqlDbType.Int).Value = eventId;
            cmd.Parameters.Add("@userId", SqlDbType.Int).Value = DBNull.Value;
            cmd.Parameters.Add("@clientId", SqlDbType.NVarChar).Value = System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToString();
            cmd.Parameters.Add("@event", SqlDbType.NVarChar).Value = DBNull.Value;

            // get selected employees
            foreach (DataGridViewRow row in dgEmployees.Rows)
            {
                // Unticked check boxes hold null or false; only a true value books the row.
                if (row.Cells["Selected"].Value != null && (bool)row.Cells["Selected"].Value == true)
                {
                    // Save 
                    cmd.Parameters["@userId"].Value = (int) row.Cells["UserId"].Value;
                    // Each booking inserts the link row and then raises NoOfBooked by one. These
                    // statements run without a transaction, so if a later one throws, earlier
                    // writes stay and Close is skipped.
                    cmd.CommandText = "Insert into UserToRequirement(ReqId,UserId,EventId) Values(@reqId,@userId,@eventId)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "Update Requirement set NoOfBooked = NoOfBooked + 1 where ReqId = @reqId";
                    // After this update, msg.addUserToReq hands the booking to the Messages
                    // helper; its result is not checked before logging.
                    cmd.ExecuteNonQuery();

                    // Notify employee if company use ManPlan Online users
                    msg.addUserToReq(companyId, (int)row.Cells["UserId"].Value, reqId, ref result);
                    
                    // The log text is a language string plus the trimmed first and last name and
                    // reqName. EventType 66 marks these rows, and ActivityId and CompanyId are
                    // written as 0.
                    cmd.Parameters["@event"].Value = lang.getLngString(1317, StartMDI.settings.Language)
                        + " - " + row.Cells["FirstName"].Value.ToString().Trim() + " " + row.Cells["LastName"].Value.ToString().Trim() + " - " + reqName;
                    cmd.CommandText = "Insert into EventLog(EventTime,ManPlanClientId,ReqId,ActivityId,CompanyId,ManPlanUserId,EventId,EventType,Event) values" +
                        "( @created,@clientId,@reqId,'0','0',@userId,@eventId,'66',@event)";
                    cmd.ExecuteNonQuery();
                }
            }
               // Reached only when every ticked row was processed without an exception.
               Close();
            }
            catch (Exception exc)
            {
                StartMDI.log.writeToLog("Exception:" + exc.Message);
                MessageBox.Show(exc.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnBookEmp_Click",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success and on failure alike.
                conn.Close();
            }
        }

        /// <summary>
        /// Sends a work request to each ticked employee after a confirmation that lists their
        /// names. It makes two passes over the grid: the first counts the ticks and builds the name
        /// list, and the second runs only after Yes and does the sending and logging.
        /// </summary>
        private void btnSendRequest_Click(object sender, EventArgs e)
        {
            // Each ticked row adds its first name, a space, its last name and a comma, so two
            // ticks give "First Last,First Last," with a trailing comma.
            string names = "";
            int count = 0;
            SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand cmd = new SqlCommand("", conn);
            try
            {
                conn.Open();
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                cmd.Parameters.Add("@reqId", SqlDbType.Int).Value = reqId;
                cmd.Parameters.Add("@eventId", SqlDbType.Int).Value = EventId;
                cmd.Parameters.Add("@userId", SqlDbType.Int).Value = DBNull.Value;
                cmd.Parameters.Add("@clientId", SqlDbType.NVarChar).Value = System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToString();
                cmd.Parameters.Add("@event", SqlDbType.NVarChar).Value = DBNull.Value;

                // get selected employees
                foreach (DataGridViewRow row in dgEmployees.Rows)
                {
                    if (row.Cells["Selected"].Value != null && (bool)row.Cells["Selected"].Value == true)
                    {
                        names = names + row.Cells["FirstName"].Value.ToString().Trim() + " " + row.Cells["LastName"].Value.ToString().Trim() + ",";
                        count++;
                    }
                }
                // With no ticks it warns and keeps the form open; the finally block still closes
                // the connection.
                if (count == 0)
                {
                    MessageBox.Show(lang.getLngString(1368, StartMDI.settings.Language),
                lang.getLngString(1116, StartMDI.settings.Language),
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (count > 0)
                {
                    DialogResult dlgRes;
                    // Yes continues to the sending pass; No returns without writing anything.
                    dlgRes = MessageBox.Show(lang.getLngString(1369, StartMDI.settings.Language) + "\n" + names,
                        lang.getLngString(1116, StartMDI.settings.Language),
                        MessageBoxButtons.YesNo);

                    if (dlgRes == DialogResult.Yes)
                    {
                        // One ClPlanUser is reused; getUser reloads it for each ticked row before
                        // Syncronized is read.
                        ClPlanUser user = new ClPlanUser();
                        // Set to false when any ticked employee is not synchronized, which
                        // triggers the warning after the loop.
                        Boolean found = true;

                        // get selected employees
                        foreach (DataGridViewRow row in dgEmployees.Rows)
                        {
                            if (row.Cells["Selected"].Value != null && (bool)row.Cells["Selected"].Value == true)
                            {

                                user.getUser((int)row.Cells["UserId"].Value);
                                cmd.Parameters["@userId"].Value = (int)row.Cells["UserId"].Value;

                                // Only synchronized users get a request through
                                // msg.sendRequestForWork, and their row is logged with EventType
                                // 67.
                                if (user.Syncronized == true)
                                {
                                    msg.sendRequestForWork(companyId, (int)row.Cells["UserId"].Value, reqId, ref result);

                                    cmd.Parameters["@event"].Value = lang.getLngString(1353, StartMDI.settings.Language)
                                    + " - " + row.Cells["FirstName"].Value.ToString().Trim() + " " + row.Cells["LastName"].Value.ToString().Trim() + " - " + reqName;
                                    cmd.CommandText = "Insert into EventLog(EventTime,ManPlanClientId,ReqId,ActivityId,CompanyId,ManPlanUserId,EventId,EventType,Event) values" +
                                    "( @created,@clientId,@reqId,'0','0',@userId,@eventId,'67',@event)";
                                    cmd.ExecuteNonQuery();
                                }
                                else
                                {
                                    // Unsynchronized users get no request; an EventType 70 row
                                    // records that instead.
                                    found = false;
                                    cmd.Parameters["@event"].Value = lang.getLngString(1370, StartMDI.settings.Language)
                                        + " - " + row.Cells["FirstName"].Value.ToString().Trim() + " " + row.Cells["LastName"].Value.ToString().Trim() + " - " + reqName;
                                    cmd.CommandText = "Insert into EventLog(EventTime,ManPlanClientId,ReqId,ActivityId,CompanyId,ManPlanUserId,EventId,EventType,Event) values" +
                                        "( @created,@clientId,@reqId,'0','0',@userId,@eventId,'70',@event)";
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                        if (found == false)
                        {
                            MessageBox.Show(lang.getLngString(1371, StartMDI.settings.Language),
                                     lang.getLngString(1116, StartMDI.settings.Language),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // Closes after sending, even when some users were skipped.
                        Close();
                    }
                    else
                        return;
                }
            }
            catch (Exception exc)
            {
                StartMDI.log.writeToLog("Exception:" + exc.Message);
                MessageBox.Show(exc.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnSendRequest_Click",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Replaces the designer captions with strings for the configured language. It runs at the
        /// start of every reload, so the captions are rewritten each time. Only the five visible
        /// text columns get new headers; the hidden columns keep their designer text.
        /// </summary>
        private void SetTextOnForm()
        {
            StartMDI.log.writeToLog("GetEmployeesForEvent - SetTextOnForm");

            this.Text = lang.getLngString(1266, StartMDI.settings.Language);
            rbEmpAccepted.Text = lang.getLngString(1267, StartMDI.settings.Language);
            rbAllQualifiedEmp.Text = lang.getLngString(1268, StartMDI.settings.Language);
            rbAllAvailableEmp.Text = lang.getLngString(1269, StartMDI.settings.Language);
            rbAllEmp.Text = lang.getLngString(1270, StartMDI.settings.Language);
            btnBookEmp.Text = lang.getLngString(1271, StartMDI.settings.Language);
            btnSendRequest.Text = lang.getLngString(1272, StartMDI.settings.Language);

            dgEmployees.Columns["FirstName"].HeaderText = lang.getLngString(1145, StartMDI.settings.Language);
            dgEmployees.Columns["LastName"].HeaderText = lang.getLngString(1146, StartMDI.settings.Language);
            dgEmployees.Columns["TelNo"].HeaderText = lang.getLngString(1075, StartMDI.settings.Language);
            dgEmployees.Columns["MobilNo"].HeaderText = lang.getLngString(1076, StartMDI.settings.Language);
            dgEmployees.Columns["Email"].HeaderText = lang.getLngString(1077, StartMDI.settings.Language);
        }
    }
}
