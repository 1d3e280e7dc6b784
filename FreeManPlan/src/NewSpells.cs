/*
 * Edits a single work spell in a modal dialog, either inserting a new row into the Spells table or
 * updating an existing one, depending on which constructor built the form. The load handler fills
 * the resource, template, need, employee and customer pickers for the resolved company, each with
 * a blank entry valued 0. In edit mode it then copies the saved spell into the controls. Choosing
 * a template or changing the start date runs getStandardSpellTime, which copies the template's
 * clock times into the hour and minute fields and sets the end date. Saving validates the times,
 * copies the template's four break windows and writes the row. All queries go through one shared
 * SqlCommand that is also the adapter's select command, so its text and parameters must be set
 * right before each use.
 */
#region using directives

using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using static se.alvotix.FreeManPlan.Company;
using System.ComponentModel;

#endregion

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// The mode is fixed at construction; the two constructors differ only in where the company id
	/// and the initial values come from.
	/// </summary>
	public class NewSpells : System.Windows.Forms.Form
    {
        #region Private members
        /// <summary>
        /// True when built from a tree node for insertion, false when built from an existing
        /// clSpell. It picks INSERT or UPDATE in btnSave_Click and decides where companyId comes
        /// from.
        /// </summary>
        private bool newSpell;
        /// <summary>
        /// Resolved again in both NewSpells_Load and btnSave_Click; until Load runs it keeps its
        /// default 0, which is what getStandardSpellTime uses if it runs earlier.
        /// </summary>
        private int companyId;
        private int spellId;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Start date; its time of day is ignored, since the save combines only its date with the
        /// hour and minute fields.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblTimeFrom;
        private System.Windows.Forms.Label lblTimeTo;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblToRes;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// The hour fields allow 0 to 23 and the minute fields 0 to 59, stepping by 5.
        /// </summary>
        private System.Windows.Forms.NumericUpDown toMinut;
        private System.Windows.Forms.NumericUpDown toOur;
        private System.Windows.Forms.NumericUpDown fromMinut;
        private System.Windows.Forms.NumericUpDown fromOur;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.Label lblToEmp;
        private System.Windows.Forms.Label lblToCust;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Bound to lists whose first entry has value 0 and empty text, meaning nothing is picked.
        /// </summary>
        private System.Windows.Forms.ComboBox dbPickCustomer;
        private System.Windows.Forms.ComboBox dbPickRes;
        private System.Windows.Forms.ComboBox dbPickEmp;
        /// <summary>
        /// Template picker; getStandardSpellTime looks templates up by its text, while
        /// btnSave_Click uses its value.
        /// </summary>
        private System.Windows.Forms.ComboBox cbSpells;
        private System.Windows.Forms.Label lblSpell;
        private System.Windows.Forms.ComboBox cbNeed;
        private System.Windows.Forms.Label lblTypeOfNeed;

        /// <summary>
        /// In edit mode this is replaced by the spell passed in; in new mode it stays an empty
        /// instance that no shown code reads.
        /// </summary>
        private clSpell thisSpell = new clSpell();
        private clCulture lang = new clCulture();
        /// <summary>
        /// Tree node the new spell was started from; it supplies the company, the node type and the
        /// user or resource to preselect. It is not assigned in edit mode.
        /// </summary>
        private nodeinfo nodI = new nodeinfo();
        private SqlConnection SqlCon = new SqlConnection();
        /// <summary>
        /// Shared between btnSave_Click's period lookup and getStandardSpellTime, which clears it
        /// before each fill.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// Shared by every query in the form and set as the adapter's select command, so each
        /// da.Fill runs whatever CommandText was set last.
        /// </summary>
        private SqlCommand SqlCmd = new SqlCommand();
        private SqlDataAdapter da = new SqlDataAdapter();
        private string SqlStr = "";
        #endregion

        #region Constructor
        /// <summary>
        /// New-spell mode: the tree node supplies the company and an optional preselected user or
        /// resource, and defaultDate becomes the start date.
        /// </summary>
        public NewSpells(nodeinfo ni, DateTime defaultDate)
        {
            // Uses the connection string at index 1 of the configured collection; the connection
            // is opened explicitly only in btnSave_Click, because da.Fill opens and closes a
            // closed connection by itself.
            SqlCon.ConnectionString = ConfigurationManager.ConnectionStrings[1].ToString();
            SqlCmd.Connection = SqlCon;
            da.SelectCommand = SqlCmd;

            newSpell = true;
            nodI = ni;

            InitializeComponent();

            SetTextOnForm();

            // Set after InitializeComponent so the picker exists; if the date differs from the
            // picker's current value, this raises ValueChanged and runs getStandardSpellTime
            // before NewSpells_Load has set companyId.
            dateTimePickerFrom.Value = defaultDate;
        }

        /// <summary>
        /// Edit mode: the spell's own company and values are read later, in NewSpells_Load.
        /// </summary>
        public NewSpells(clSpell sp)
        {
            SqlCon.ConnectionString = ConfigurationManager.ConnectionStrings[1].ToString();
            SqlCmd.Connection = SqlCon;
            da.SelectCommand = SqlCmd;

            newSpell = false;

            InitializeComponent();

            SetTextOnForm();

            // NewSpells_Load reads this to fill the controls, and btnSave_Click uses its ComId and
            // Id.
            thisSpell = sp;
        }
        #endregion
	// Contructor NewSpell med sp som parameter.

        #region Custom code
        public int SpellId
        {
            get{return spellId;}
            set{spellId = value;}
        }
        #endregion

        #region Form controls
        /// <summary>
        /// Changing the start date re-applies the selected template, so the end date follows the
        /// new start date.
        /// </summary>
        private void dateTimePickerFrom_ValueChanged(object sender, System.EventArgs e)
		{
			StartMDI.log.writeToLog("NewSpells - dateTimePickerFrom_ValueChanged");
			getStandardSpellTime();
		}
		
		/// <summary>
		/// Closes without writing anything.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Validates the entered times, then inserts or updates one Spells row and closes the form;
		/// on a validation failure it shows a warning and leaves the form open for correction.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
            StartMDI.log.writeToLog("NewSpells - btnSave_Click");
            try
            {
                // Builds text of the form "yyyy-MM-dd 7:5:00" from the picker date and the
                // unpadded hour and minute text; the same strings are passed later as the date
                // parameters.
                string dateFrom = String.Concat(dateTimePickerFrom.Value.ToString("yyyy-MM-dd"), " ", fromOur.Text.ToString().Trim(), ":", fromMinut.Text.ToString().Trim(), ":00");
                string dateTo = String.Concat(dateTimePickerTo.Value.ToString("yyyy-MM-dd"), " ", toOur.Text.ToString().Trim(), ":", toMinut.Text.ToString().Trim(), ":00");
                DateTime fromT = new DateTime();
                DateTime toT = new DateTime();
                fromT = Convert.ToDateTime(dateFrom);
                // A parse failure lands in the catch block below and is shown as an error.
                toT = Convert.ToDateTime(dateTo);

                // First check if times are the same... we do not allow for emtpy spells!
                if (fromOur.Value == toOur.Value && fromMinut.Value == toMinut.Value)
                {
                    // Reached whenever the clock times match, whatever the two dates are, so 08:00
                    // to 08:00 on the following day is also refused.
                    MessageBox.Show(lang.getLngString(1241, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (fromT > toT) // Second check if the from date is later than the timefrom
                {
                    //The start date cannot be later than the end date.
                    MessageBox.Show(lang.getLngString(1373, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Opened before the resource and employee check; if that check fails, the
                    // finally block closes the connection again.
                    SqlCon.Open();

                    // SelectedValue comes from the bound lists' id properties: the blank first
                    // entry gives 0, and an unbound combo gives null, which Convert.ToInt32 turns
                    // into 0.
                    int myResId = Convert.ToInt32(dbPickRes.SelectedValue);
                    int myEmpId = Convert.ToInt32(dbPickEmp.SelectedValue);
                    int myCustId = Convert.ToInt32(dbPickCustomer.SelectedValue);
                    int myPeriodId = Convert.ToInt32(cbSpells.SelectedValue);
                    int myTypeOfNeed = Convert.ToInt32(cbNeed.SelectedValue);

                    // The break windows stay empty strings, and are written as '' in the SQL, when
                    // no template is chosen.
                    string Bf1 = ""; string Bf2 = ""; string Bf3 = ""; string Bf4 = ""; 
                    string Bt1 = ""; string Bt2 = ""; string Bt3 = ""; string Bt4 = "";

                    // A spell must be tied to a resource or an employee; the customer and the need
                    // may stay 0.
                    if (myResId == 0 && myEmpId == 0)
                    {
                        MessageBox.Show(lang.getLngString(1240, StartMDI.settings.Language), lang.getLngString(1116, StartMDI.settings.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        if (newSpell)
                        {	// Check if we are working on a new spell or editing a spell. If we are working on a new spell we want to
                            // get the company id from the tree. Otherwise the copmany id will be the company id in which this spell was saved.
                            companyId = nodI.comId;
                        }
                        else
                        {
                            companyId = thisSpell.ComId;
                        }
                        
                        if (Convert.ToInt32(cbSpells.SelectedValue) > 0)
                        {
                            // Copies the four break windows from the chosen template; if several
                            // rows match, the last one read wins.
                            SqlCmd.CommandText = "Select * from Period where CompanyId = '" + companyId + "' and PeriodId = '" + cbSpells.SelectedValue + "'";
                            // Fill adds rows into the shared ds; getStandardSpellTime clears ds
                            // before its own fill.
                            da.Fill(ds, "period");
                            foreach (DataRow dR in ds.Tables["period"].Rows)
                            {
                                Bf1 = dR["Break1FromTime"].ToString().Trim();
                                Bf2 = dR["Break2FromTime"].ToString().Trim();
                                Bf3 = dR["Break3FromTime"].ToString().Trim();
                                Bf4 = dR["Break4FromTime"].ToString().Trim();
                                Bt1 = dR["Break1ToTime"].ToString().Trim();
                                Bt2 = dR["Break2ToTime"].ToString().Trim();
                                Bt3 = dR["Break3ToTime"].ToString().Trim();
                                Bt4 = dR["Break4ToTime"].ToString().Trim();
                            }
                        }

                        if (newSpell)
                        { //It's a new spell...      
                            // The id comes from clSpell.getNextSpellId and is written explicitly
                            // in the INSERT.
                            int nextSpellId = clSpell.getNextSpellId();
                            // ComId is taken straight from nodI, which in this mode is the same
                            // value as companyId.
                            SqlCmd.CommandText = String.Concat("Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,FromTime,ToTime,Break1FromTime,Break1ToTime,Break2FromTime,Break2ToTime,Break3FromTime,Break3ToTime,Break4FromTime,Break4ToTime,Comment,CustId,Created,Updated) values('", nextSpellId, "','", nodI.comId, "','", myResId, "','", myEmpId, "','", myPeriodId, "','", myTypeOfNeed, "',@datefrom,@dateto,'", Bf1, "','", Bt1, "','", Bf2, "','", Bt2, "','", Bf3, "','", Bt3, "','", Bf4, "','", Bt4, "',@comment,'", myCustId, "',@created,@updated)");
                            SqlCmd.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = dateFrom;
                            SqlCmd.Parameters.Add("@dateto", SqlDbType.DateTime).Value = dateTo;
                            SqlCmd.Parameters.AddWithValue("@comment", tbComment.Text);
                            // Created and Updated both get the current local time; a later update
                            // changes only Updated.
                            SqlCmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                            SqlCmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                        }
                        else
                        { // We are working on a saved spell
                            // The row is found by the edited spell's Id; the company and Created
                            // columns keep their stored values.
                            SqlCmd.CommandText = String.Concat("update Spells set FromTime = @datefrom, ToTime = @dateto,  ResId = '", myResId, "', EmpId = '", myEmpId, "', PeriodId = '", myPeriodId, "', TypeOfReqId = '", myTypeOfNeed, "', Comment = @comment, CustId = '", myCustId, "', Break1FromTime = '", Bf1, "', Break2FromTime = '", Bf2, "', Break3FromTime = '", Bf3, "', Break4FromTime = '", Bf4, "', Break1ToTime = '", Bt1, "', Break2ToTime = '", Bt2, "', Break3ToTime = '", Bt3, "', Break4ToTime = '", Bt4, "', Updated = @updated where SpellId = '", thisSpell.Id, "'");
                            SqlCmd.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = dateFrom;
                            SqlCmd.Parameters.Add("@dateto", SqlDbType.DateTime).Value = dateTo;
                            SqlCmd.Parameters.AddWithValue("@comment", tbComment.Text);
                            SqlCmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                        }

                        SqlCmd.ExecuteNonQuery();
                        // Clears the parameters so the next command built on the shared SqlCmd
                        // starts without them.
                        SqlCmd.Parameters.Clear();
                        
                        SqlCon.Close();
                        // The dialog closes only after a successful write.
                        Close();
                    }
                }
            }
            catch (Exception exc)
            {
                StartMDI.log.writeToLog("Exception:" + exc.Message);
                MessageBox.Show(exc.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnSave_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including the warnings that leave the form open.
                SqlCon.Close();
            }
		}
		
		/// <summary>
		/// Fills every picker for the resolved company, then puts either the edited spell's values
		/// or the tree node's selection into the controls. An exception shows a message and leaves
		/// the form partly filled.
		/// </summary>
		private void NewSpells_Load(object sender, System.EventArgs e)
		{
			try
			{
                StartMDI.log.writeToLog("NewSpells - NewSpells_Load");
                if (newSpell)
                {	// Check if we are working on a new spell or editing a spell. If we are working on a new spell we want to
                    // get the company id from the tree. Otherwise the copmany id will be the company id in which this spell was saved.
                    companyId = nodI.comId;
                }
                else
                {
                    companyId = thisSpell.ComId;
                }
                // SqlStr is used only for this query.
                SqlStr = "Select ResId, ResName from resourses where CompanyId = '" + companyId + "' order by ResName";

                SqlCmd.CommandText = SqlStr;

                // All lookups share this local DataSet, each in its own named table.
                DataSet myDs = new DataSet();
                int fillRes = da.Fill(myDs, "Res");
                // Resources, needs, employees and customers are rebound only when rows came back;
                // otherwise the combo has no items and btnSave_Click reads its value as 0.
                if (fillRes > 0)
                {
                    dbPickRes.Items.Clear();
                    dbPickRes.BeginUpdate();
                    ArrayList aListRes = new ArrayList();
                    // The blank entry with id 0 comes first, so the default selection means no
                    // resource.
                    aListRes.Add(new Resource(0, ""));

                    foreach (DataRow dR in myDs.Tables["Res"].Rows)
                    {
                        aListRes.Add(new Resource(Convert.ToInt32(dR["ResId"]), dR["ResName"].ToString()));
                    }
                    dbPickRes.DataSource = aListRes;
                    // ValueMember and DisplayMember must match the Resource property names ResId
                    // and ResName.
                    dbPickRes.ValueMember = "ResId";
                    dbPickRes.DisplayMember = "ResName";

                    dbPickRes.EndUpdate();
                }

                //=====================================================================
                // Set the spells
                SqlCmd.CommandText = "Select PeriodId,Name from Period where CompanyID = '" + companyId + "'";
                da.Fill(myDs, "Periods");

                //set up an arraylist with spellid's and descriptions
                cbSpells.BeginUpdate();
                // Templates are bound even when none exist, which gives a list holding only the
                // blank entry.
                ArrayList Spells = new ArrayList();
                Spells.Add(new Periods(0, ""));
                foreach (DataRow dR in myDs.Tables["Periods"].Rows)
                {
                    Spells.Add(new Periods(Convert.ToInt32(dR["PeriodId"]), dR["Name"].ToString().Trim()));
                }

                cbSpells.DataSource = Spells;
                // PerId and PerName are the Periods property names; the save reads PerId through
                // SelectedValue.
                cbSpells.ValueMember = "PerId";
                cbSpells.DisplayMember = "PerName";

                cbSpells.EndUpdate();


                //=====================================================================
                // Set the TypeOfNeed
                SqlCmd.CommandText = "SELECT TypeOfReqId, Description FROM TypeOfReq where CompanyId = '" + companyId + "' order by Description";
                fillRes = da.Fill(myDs, "typOfReq");
                if (fillRes > 0)
                {
                    cbNeed.Items.Clear();
                    cbNeed.BeginUpdate();

                    ArrayList aListReq = new ArrayList();
                    aListReq.Add(new ReqResource(0, ""));

                    foreach (DataRow dR in myDs.Tables["typOfReq"].Rows)
                    {
                        aListReq.Add(new ReqResource(Convert.ToInt32(dR["TypeOfReqId"]), dR["Description"].ToString()));
                    }
                    cbNeed.DataSource = aListReq;
                    cbNeed.ValueMember = "ReqId";
                    cbNeed.DisplayMember = "ReqDescription";

                    cbNeed.EndUpdate();
                }
                //=====================================================================

                if (StartMDI.settings.ShowOnlyActiveUsers)
                {
                    SqlCmd.CommandText = "Select UserId , Firstname as UserName, LastName as LastName from ManPlanUser where CompanyId = '" + companyId + "' and ActiveUser = 1 order by FirstName";
                }
                else
                {
                    SqlCmd.CommandText = "Select UserId , Firstname as UserName, LastName as LastName from ManPlanUser where CompanyId = '" + companyId + "' order by FirstName";
                }

                fillRes = da.Fill(myDs, "Emp");
                if (fillRes > 0)
                {
                    dbPickEmp.Items.Clear();
                    dbPickEmp.BeginUpdate();
                    ArrayList aListEmp = new ArrayList();
                    aListEmp.Add(new EmpResource(0, ""));

                    foreach (DataRow dR in myDs.Tables["Emp"].Rows)
                    {
                        // The shown name is the first and last name joined by a space.
                        aListEmp.Add(new EmpResource(Convert.ToInt32(dR["UserId"]), dR["UserName"].ToString().Trim() + " " + dR["LastName"].ToString().Trim()));
                    }
                    dbPickEmp.DataSource = aListEmp;
                    dbPickEmp.ValueMember = "UserId";
                    dbPickEmp.DisplayMember = "UserName";

                    dbPickEmp.EndUpdate();
                }

                // Trailing spaces are removed in SQL here rather than in code.
                SqlCmd.CommandText = "SELECT CustId as CustId, RTrim(CompanyName)as CompanyName FROM Customers where CompanyId = '" + companyId + "' order by CompanyName";
                fillRes = da.Fill(myDs, "customers");
                if (fillRes > 0)
                {
                    dbPickCustomer.Items.Clear();
                    dbPickCustomer.BeginUpdate();
                    ArrayList aListCust = new ArrayList();
                    aListCust.Add(new Customer(0, ""));

                    foreach (DataRow dR in myDs.Tables["customers"].Rows)
                    {
                        aListCust.Add(new Customer(Convert.ToInt32(dR["CustId"]), dR["CompanyName"].ToString()));
                    }
                    dbPickCustomer.DataSource = aListCust;
                    dbPickCustomer.ValueMember = "CustId";
                    dbPickCustomer.DisplayMember = "CustName";
                    dbPickCustomer.EndUpdate();
                }

                if (!newSpell)
                {	// We are updating an existing spell
                    // The start date is set first because its ValueChanged runs
                    // getStandardSpellTime, which overwrites the end date and possibly the clock
                    // fields; the values set after it win.
                    dateTimePickerFrom.Value = thisSpell.FromTime;
                    dateTimePickerTo.Value = thisSpell.ToTime;
                    fromOur.Value = thisSpell.FromTime.Hour;
                    toOur.Value = thisSpell.ToTime.Hour;
                    fromMinut.Value = thisSpell.FromTime.Minute;
                    toMinut.Value = thisSpell.ToTime.Minute;
                    tbComment.Text = thisSpell.Comment.Trim();
                    companyId = thisSpell.ComId;
                    // Ids of 0 are skipped, which leaves the blank entry selected.
                    if (thisSpell.EmpId > 0)
                    {
                        dbPickEmp.SelectedValue = thisSpell.EmpId;
                    }
                    if (thisSpell.ResId > 0)
                    {
                        dbPickRes.SelectedValue = thisSpell.ResId;
                    }
                    if (thisSpell.CustId > 0)
                    {
                        dbPickCustomer.SelectedValue = thisSpell.CustId;
                    }
                    if (thisSpell.PeriodId > 0)
                    {
                        // Selecting the template here raises SelectedIndexChanged, which rewrites
                        // the hour and minute fields and the end date from the template. The saved
                        // values are applied again afterwards.
                        cbSpells.SelectedValue = thisSpell.PeriodId;
                        dateTimePickerTo.Value = thisSpell.ToTime;
                        fromOur.Value = thisSpell.FromTime.Hour;
                        toOur.Value = thisSpell.ToTime.Hour;
                        fromMinut.Value = thisSpell.FromTime.Minute;
                        toMinut.Value = thisSpell.ToTime.Minute;
                    }
                    if (thisSpell.TypeOfReqId > 0)
                    {
                        cbNeed.SelectedValue = thisSpell.TypeOfReqId;
                    }
                }
                else
                {
                    // A new spell started from a user or resource node preselects that user or
                    // resource.
                    if (nodI.nodeType == ManPlanType.ManPlanUser && nodI.userId != 0)
                    {
                        dbPickEmp.SelectedValue = nodI.userId;
                    }
                    if (nodI.nodeType == ManPlanType.Resource && nodI.resId != 0)
                    {
                        dbPickRes.SelectedValue = nodI.resId;
                    }
                }
            }
            catch (Exception exc)
            {
                StartMDI.log.writeToLog("Exception:" + exc.Message);
                MessageBox.Show(exc.Message, lang.getLngString(1144, StartMDI.settings.Language) + " NewSpells_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
		
		// Picks the text to the form in wanted language
		private void SetTextOnForm()
		{
            // Replaces the built-in captions with strings looked up by id for the configured
            // language. Both constructors call it after InitializeComponent, since the controls
            // must exist first.
            StartMDI.log.writeToLog("NewSpells - SetTextOnForm");
            this.Text = lang.getLngString(1091, StartMDI.settings.Language);
			btnCancel.Text = lang.getLngString(1021, StartMDI.settings.Language);
			btnSave.Text = lang.getLngString(1085, StartMDI.settings.Language);
			lblFrom.Text  = lang.getLngString(1006, StartMDI.settings.Language);
			lblTo.Text  = lang.getLngString(1007, StartMDI.settings.Language);
			lblComment.Text  = lang.getLngString(1078, StartMDI.settings.Language);
			lblTimeFrom.Text  = lang.getLngString(1086, StartMDI.settings.Language);
			lblTimeTo.Text  = lang.getLngString(1087, StartMDI.settings.Language);
			lblToCust.Text  = lang.getLngString(1090, StartMDI.settings.Language);
			lblToEmp.Text  = lang.getLngString(1089, StartMDI.settings.Language);
			lblToRes.Text  = lang.getLngString(1088, StartMDI.settings.Language);
            lblSpell.Text = lang.getLngString(1003, StartMDI.settings.Language);
            lblTypeOfNeed.Text = lang.getLngString(1259, StartMDI.settings.Language);

		}
		
		/// <summary>
		/// Selects the field's text on entry so typing replaces the value; 10 characters covers the
		/// at most two digits these fields hold.
		/// </summary>
		private void fromOur_Enter(object sender, System.EventArgs e)
		{
			fromOur.Select(0,10);
		}
		
		private void fromMinut_Enter(object sender, System.EventArgs e)
		{
			fromMinut.Select(0,10);
		}
		
		private void toOur_Enter(object sender, System.EventArgs e)
		{
			toOur.Select(0,10);
		}

		
		private void toMinut_Enter(object sender, System.EventArgs e)
		{	
			toMinut.Select(0,10);
		}
		
		/// <summary>
		/// Picking a template applies its times through getStandardSpellTime.
		/// </summary>
		private void cbSpells_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			getStandardSpellTime();
		}
		
		/// <summary>
		/// Applies the template named in cbSpells, copying its clock times into the four hour and
		/// minute fields. The end date becomes the start date, or the following day when the
		/// template ends before it starts, as with 22:00 to 06:00. With no matching row the clock
		/// fields keep their values and only the end date is reset.
		/// </summary>
		private void getStandardSpellTime()
		{   dateTimePickerTo.Value = dateTimePickerFrom.Value;
			try
			{
                // The log text is the same whichever handler called this method.
                StartMDI.log.writeToLog("NewSpells - cbSpells_SelectedIndexChanged");
                // Looks the template up by its displayed name within companyId, not by its id.
                SqlCmd.CommandText = "Select FromTime, ToTime from Period where Name = @periodName and CompanyID = '" + companyId + "'";
                SqlCmd.Parameters.Clear();
                SqlCmd.Parameters.AddWithValue("@periodName", cbSpells.Text);

                // Clears every table in ds, including rows btnSave_Click added, so only this
                // lookup's rows are read below.
                ds.Clear();
                da.Fill(ds, "Periods");
                // Cleared again so later commands on SqlCmd do not carry @periodName.
                SqlCmd.Parameters.Clear();

                foreach (DataRow dR in ds.Tables["Periods"].Rows)
                {
                    DateTime fromTime = Convert.ToDateTime(dR["FromTime"].ToString());
                    DateTime toTime = Convert.ToDateTime(dR["ToTime"].ToString());
                    
                    fromOur.Value = fromTime.Hour;
                    fromMinut.Value = fromTime.Minute;
                    toOur.Value = toTime.Hour;
                    toMinut.Value = toTime.Minute;

                    // AddDays starts from the value set at the top of the method, so the end date
                    // is exactly one day after the start date.
                    if (toTime < fromTime)
                    { // meaning end date next day..
                        dateTimePickerTo.Value = dateTimePickerTo.Value.AddDays(1);
                    }
                    else
                    {
                        dateTimePickerTo.Value = dateTimePickerFrom.Value;
                    }	
                }
            }
            catch (Exception exc)
            {
                StartMDI.log.writeToLog("Exception:" + exc.Message);
                MessageBox.Show(exc.Message, lang.getLngString(1144, StartMDI.settings.Language) + " cbSpells_SelectedIndexChanged", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }	
		}
		
		#endregion

        /// <summary>
        /// Disposes the components container, which owns the image list and the error provider,
        /// then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		#region Component designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSpells));
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblTimeFrom = new System.Windows.Forms.Label();
            this.lblTimeTo = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblToRes = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.fromOur = new System.Windows.Forms.NumericUpDown();
            this.fromMinut = new System.Windows.Forms.NumericUpDown();
            this.toOur = new System.Windows.Forms.NumericUpDown();
            this.toMinut = new System.Windows.Forms.NumericUpDown();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.lblToEmp = new System.Windows.Forms.Label();
            this.lblToCust = new System.Windows.Forms.Label();
            this.dbPickCustomer = new System.Windows.Forms.ComboBox();
            this.dbPickRes = new System.Windows.Forms.ComboBox();
            this.dbPickEmp = new System.Windows.Forms.ComboBox();
            this.cbSpells = new System.Windows.Forms.ComboBox();
            this.lblSpell = new System.Windows.Forms.Label();
            this.cbNeed = new System.Windows.Forms.ComboBox();
            this.lblTypeOfNeed = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromOur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromMinut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toOur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toMinut)).BeginInit();
            this.SuspendLayout();
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Location = new System.Drawing.Point(14, 27);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(147, 20);
            this.dateTimePickerFrom.TabIndex = 8;
            this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Location = new System.Drawing.Point(182, 27);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(142, 20);
            this.dateTimePickerTo.TabIndex = 9;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(14, 8);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(28, 13);
            this.lblFrom.TabIndex = 8;
            this.lblFrom.Text = "Från";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(182, 9);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(20, 13);
            this.lblTo.TabIndex = 9;
            this.lblTo.Text = "Till";
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.AutoSize = true;
            this.lblTimeFrom.Location = new System.Drawing.Point(176, 52);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Size = new System.Drawing.Size(73, 13);
            this.lblTimeFrom.TabIndex = 10;
            this.lblTimeFrom.Text = "Från kl.(tt.mm)";
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.AutoSize = true;
            this.lblTimeTo.Location = new System.Drawing.Point(292, 52);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Size = new System.Drawing.Size(65, 13);
            this.lblTimeTo.TabIndex = 11;
            this.lblTimeTo.Text = "Till kl.(tt.mm)";
            // 
            // btnSave
            // 
            this.btnSave.ImageKey = "save.jpg";
            this.btnSave.ImageList = this.imageList1;
            this.btnSave.Location = new System.Drawing.Point(345, 297);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Spara";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "error.ico");
            this.imageList1.Images.SetKeyName(1, "edit.ICO");
            this.imageList1.Images.SetKeyName(2, "save.jpg");
            // 
            // btnCancel
            // 
            this.btnCancel.ImageKey = "error.ico";
            this.btnCancel.ImageList = this.imageList1;
            this.btnCancel.Location = new System.Drawing.Point(241, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblToRes
            // 
            this.lblToRes.AutoSize = true;
            this.lblToRes.Location = new System.Drawing.Point(11, 145);
            this.lblToRes.Name = "lblToRes";
            this.lblToRes.Size = new System.Drawing.Size(83, 13);
            this.lblToRes.TabIndex = 13;
            this.lblToRes.Text = "Koppla till resurs";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // fromOur
            // 
            this.fromOur.Location = new System.Drawing.Point(179, 68);
            this.fromOur.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.fromOur.Name = "fromOur";
            this.fromOur.Size = new System.Drawing.Size(45, 20);
            this.fromOur.TabIndex = 10;
            this.fromOur.Enter += new System.EventHandler(this.fromOur_Enter);
            // 
            // fromMinut
            // 
            this.fromMinut.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.fromMinut.Location = new System.Drawing.Point(230, 68);
            this.fromMinut.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.fromMinut.Name = "fromMinut";
            this.fromMinut.Size = new System.Drawing.Size(45, 20);
            this.fromMinut.TabIndex = 11;
            this.fromMinut.Enter += new System.EventHandler(this.fromMinut_Enter);
            // 
            // toOur
            // 
            this.toOur.Location = new System.Drawing.Point(295, 68);
            this.toOur.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.toOur.Name = "toOur";
            this.toOur.Size = new System.Drawing.Size(45, 20);
            this.toOur.TabIndex = 12;
            this.toOur.Enter += new System.EventHandler(this.toOur_Enter);
            // 
            // toMinut
            // 
            this.toMinut.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.toMinut.Location = new System.Drawing.Point(346, 68);
            this.toMinut.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.toMinut.Name = "toMinut";
            this.toMinut.Size = new System.Drawing.Size(45, 20);
            this.toMinut.TabIndex = 13;
            this.toMinut.Enter += new System.EventHandler(this.toMinut_Enter);
            // 
            // tbComment
            // 
            this.tbComment.Location = new System.Drawing.Point(14, 209);
            this.tbComment.MaxLength = 255;
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(406, 69);
            this.tbComment.TabIndex = 5;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(11, 193);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(47, 13);
            this.lblComment.TabIndex = 15;
            this.lblComment.Text = "Notering";
            // 
            // lblToEmp
            // 
            this.lblToEmp.AutoSize = true;
            this.lblToEmp.Location = new System.Drawing.Point(11, 101);
            this.lblToEmp.Name = "lblToEmp";
            this.lblToEmp.Size = new System.Drawing.Size(91, 13);
            this.lblToEmp.TabIndex = 13;
            this.lblToEmp.Text = "Koppla till anställd";
            // 
            // lblToCust
            // 
            this.lblToCust.AutoSize = true;
            this.lblToCust.Location = new System.Drawing.Point(221, 101);
            this.lblToCust.Name = "lblToCust";
            this.lblToCust.Size = new System.Drawing.Size(80, 13);
            this.lblToCust.TabIndex = 13;
            this.lblToCust.Text = "Koppla till Kund";
            // 
            // dbPickCustomer
            // 
            this.dbPickCustomer.FormattingEnabled = true;
            this.dbPickCustomer.Location = new System.Drawing.Point(224, 117);
            this.dbPickCustomer.Name = "dbPickCustomer";
            this.dbPickCustomer.Size = new System.Drawing.Size(200, 21);
            this.dbPickCustomer.TabIndex = 2;
            // 
            // dbPickRes
            // 
            this.dbPickRes.FormattingEnabled = true;
            this.dbPickRes.Location = new System.Drawing.Point(14, 161);
            this.dbPickRes.Name = "dbPickRes";
            this.dbPickRes.Size = new System.Drawing.Size(200, 21);
            this.dbPickRes.TabIndex = 3;
            // 
            // dbPickEmp
            // 
            this.dbPickEmp.FormattingEnabled = true;
            this.dbPickEmp.Location = new System.Drawing.Point(14, 117);
            this.dbPickEmp.Name = "dbPickEmp";
            this.dbPickEmp.Size = new System.Drawing.Size(200, 21);
            this.dbPickEmp.TabIndex = 1;
            // 
            // cbSpells
            // 
            this.cbSpells.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpells.FormattingEnabled = true;
            this.cbSpells.Location = new System.Drawing.Point(14, 67);
            this.cbSpells.Name = "cbSpells";
            this.cbSpells.Size = new System.Drawing.Size(145, 21);
            this.cbSpells.TabIndex = 0;
            this.cbSpells.SelectedIndexChanged += new System.EventHandler(this.cbSpells_SelectedIndexChanged);
            // 
            // lblSpell
            // 
            this.lblSpell.AutoSize = true;
            this.lblSpell.Location = new System.Drawing.Point(11, 51);
            this.lblSpell.Name = "lblSpell";
            this.lblSpell.Size = new System.Drawing.Size(33, 13);
            this.lblSpell.TabIndex = 50;
            this.lblSpell.Text = "Pass:";
            // 
            // cbNeed
            // 
            this.cbNeed.FormattingEnabled = true;
            this.cbNeed.Location = new System.Drawing.Point(223, 161);
            this.cbNeed.Name = "cbNeed";
            this.cbNeed.Size = new System.Drawing.Size(201, 21);
            this.cbNeed.TabIndex = 4;
            // 
            // lblTypeOfNeed
            // 
            this.lblTypeOfNeed.AutoSize = true;
            this.lblTypeOfNeed.Location = new System.Drawing.Point(221, 146);
            this.lblTypeOfNeed.Name = "lblTypeOfNeed";
            this.lblTypeOfNeed.Size = new System.Drawing.Size(38, 13);
            this.lblTypeOfNeed.TabIndex = 53;
            this.lblTypeOfNeed.Text = "Behov";
            // 
            // NewSpells
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(441, 346);
            this.Controls.Add(this.cbNeed);
            this.Controls.Add(this.lblTypeOfNeed);
            this.Controls.Add(this.cbSpells);
            this.Controls.Add(this.lblSpell);
            this.Controls.Add(this.dbPickEmp);
            this.Controls.Add(this.dbPickRes);
            this.Controls.Add(this.dbPickCustomer);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.tbComment);
            this.Controls.Add(this.toMinut);
            this.Controls.Add(this.toOur);
            this.Controls.Add(this.fromMinut);
            this.Controls.Add(this.fromOur);
            this.Controls.Add(this.lblToCust);
            this.Controls.Add(this.lblToEmp);
            this.Controls.Add(this.lblToRes);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.dateTimePickerFrom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "NewSpells";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Skapa / Ändra  pass";
            this.Load += new System.EventHandler(this.NewSpells_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromOur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromMinut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toOur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toMinut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		// Class for periods
		public class Periods
		{
			/// <summary>
			/// Id and name of one template entry; id 0 with an empty name is the blank choice.
			/// </summary>
			private int perId;
			private string perName;
			public Periods(int strPerId, string strPerName)
			{
				perId = strPerId;
				perName = strPerName;
			}
			
			/// <summary>
			/// These property names are given as strings for ValueMember and DisplayMember in
			/// NewSpells_Load, so renaming one breaks that binding.
			/// </summary>
			public int PerId 
			{
				get {return perId;}
			}//end get
			
			public string PerName
			{
				get {return perName;}
			}//end get
		}//end public class  Periods
		public class ReqResource
		{
			/// <summary>
			/// Entry for the need picker; ReqId is the bound value.
			/// </summary>
			private int reqId;
			private string reqDesc;
			public ReqResource(int ReqId, string strReqDesc)
			{
				reqId = ReqId;
				reqDesc = strReqDesc;
			}
			
			public int ReqId 
			{
				get {return reqId;}
			}//end get
			
			public string ReqDescription
			{
				get {return reqDesc;}
			}//end get
		}//end public class  ReqResource

		// Class for employees
		public class EmpResource
		{
			/// <summary>
			/// Employee entry; UserName holds the full display name, not only the first name.
			/// </summary>
			private int userId;
			private string userName;
             public EmpResource(int strUserId, string strUserName)
            {
                userId = strUserId;
                userName = strUserName;
            }
            public int UserId
            {
                get { return userId; }
            }//end get
            public string UserName
            {
                get { return userName; }
            }//end get
		}//end public class  EmpResource
        public class Customer
        {
            /// <summary>
            /// Customer entry; CustId and CustName are the bound member names.
            /// </summary>
            private int custId;
            private string custName;
            public Customer(int strCustId, string strCustName)
            {
                custId = strCustId;
                custName = strCustName;
            }
            public int CustId
            {
                get { return custId; }
            }//end get
            public string CustName
            {
                get { return custName; }
            }//end get
        }//end public class  Customer
        // Class for resources
        public class Resource
		{
			/// <summary>
			/// Resource entry; ResId is what btnSave_Click reads through SelectedValue.
			/// </summary>
			private int resId;
			private string resName;
			public Resource(int strResId, string strResName)
			{
				resId = strResId;
				resName = strResName;
			}
			
			public int ResId 
			{
				get {return resId;}
			}//end get
			
			public string ResName
			{
				get {return resName;}
			}//end get
		}//end public class  Resource
		#endregion
		
    }//end public class NewSpells : System.Windows.Forms.Form
}//end namespace
