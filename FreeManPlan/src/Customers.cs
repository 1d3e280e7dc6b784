/*
 * Runs a customer register window over a SQL database. On load it lists companies in the combo
 * box, and choosing a company runs fill, which loads that company's customers into the grid.
 * Entering a grid row loads one customer into the text boxes through getCustomerData. New, Change,
 * Save, Cancel and Delete move the form between a read-only view and an editing mode by toggling
 * the same boxes and buttons. All queries share one SqlCommand, which is also the adapter's
 * SelectCommand, so its CommandText and Parameters are overwritten by whichever method ran last.
 * The shared fields isNew, CustId and isLoading carry state between handlers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;

namespace se.alvotix.FreeManPlan
{
    public partial class Customers : Form
    {
        /// <summary>
        /// The connection string is taken by position, not by name, so reordering the
        /// configuration's connection strings changes which database is used.
        /// </summary>
        SqlConnection SqlCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
        /// <summary>
        /// Shared by every query in the form; the constructor also installs it as the adapter's
        /// SelectCommand.
        /// </summary>
        SqlCommand SqlCmd = new SqlCommand();
        SqlDataAdapter da = new SqlDataAdapter();
        clCulture lang = new clCulture();
        
        /// <summary>
        /// True only between New and a Save, Cancel or row change; Save uses it to choose between
        /// INSERT and UPDATE.
        /// </summary>
        bool isNew;
        string SqlStr = "";
        /// <summary>
        /// Key of the customer the form works on: set when a grid row is entered or a new row is
        /// saved, and used by Save (update), Delete and fill.
        /// </summary>
        int CustId;
        /// <summary>
        /// Set while fill binds the grid, so the RowEnter events raised by the binding do not each
        /// run a customer query.
        /// </summary>
        bool isLoading;

        public Customers()
        {
            InitializeComponent();
            // Because the adapter and the command are one object, setting
            // da.SelectCommand.CommandText elsewhere also changes SqlCmd.CommandText.
            SqlCmd.Connection = SqlCon;
            da.SelectCommand = SqlCmd;
            SetTextOnForm();
        }

        private void Customers_Load(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Customers - Customers_Load");
                // Clear empties the rows of every table in the dataset but keeps the tables
                // themselves, so later fills append to existing schemas.
                dsCustomers.Clear();
                // Disabling every box and enabling only New, Change and Delete puts the form into
                // view mode.
                tbCompanyName.Enabled = false;
                tbCustomerNo.Enabled = false;
                tbDesc.Enabled = false;
                tbEmail.Enabled = false;
                tbMobilNo.Enabled = false;
                tbPersonalId.Enabled = false;
                tbPostalAddress.Enabled = false;
                tbPostalCode.Enabled = false;
                tbStreet.Enabled = false;
                tbTelNo.Enabled = false;
                isNew = false;
                btnDel.Enabled = true;
                btnNew.Enabled = true;
                btnSave.Enabled = false;
                btnCancel.Enabled = false;
                btnChange.Enabled = true;
                ClearForm();
                SqlCmd.CommandText = "Select * from Company where OrgId = 1";
                // Fill opens and closes the connection by itself when it is closed, and returns
                // the number of rows added.
                int ant = da.Fill(dsCustomers, "comp");
                if (ant > 0)
                {
                    cbCompany.BeginUpdate();
                    foreach (DataRow dr in dsCustomers.Tables["comp"].Rows)
                        cbCompany.Items.Add(dr["Company"].ToString().Trim());
                    cbCompany.EndUpdate();

                    // Setting Text on a DropDownList combo box selects the matching item, which
                    // raises SelectedIndexChanged and so runs fill for the first company; with no
                    // companies nothing is selected and the grid stays empty.
                    cbCompany.Text = cbCompany.Items[0].ToString();
                }

            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144,StartMDI.settings.Language) + " Customers_Load", MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
        }

        /// <summary>
        /// Switches to edit mode for a new record; Save and Cancel are the only ways out, and isNew
        /// makes Save insert.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            StartMDI.log.writeToLog("Customers - btnNew_Click");
            ClearForm();
            tbCompanyName.Enabled = true;
            tbCustomerNo.Enabled = true;
            tbDesc.Enabled = true;
            tbEmail.Enabled = true;
            tbMobilNo.Enabled = true;
            tbPersonalId.Enabled = true;
            tbPostalAddress.Enabled = true;
            tbPostalCode.Enabled = true;
            tbStreet.Enabled = true;
            tbTelNo.Enabled = true;
            tbCustomerNo.Focus();
            isNew = true;
            btnDel.Enabled = false;
            btnNew.Enabled = false;
            btnSave.Enabled = true;
            btnCancel.Enabled = true;
            btnChange.Enabled = false;
        }

        /// <summary>
        /// Reloads the grid for the company named in the combo box, then shows the current CustId
        /// in the text boxes.
        /// </summary>
        private void fill()
        {
            try
            {
                StartMDI.log.writeToLog("Customers - fill");
                // Clearing the whole dataset also drops the company rows and earlier customer
                // details, so the grid never keeps customers of the previous company.
                dsCustomers.Clear();
                ClearForm();
                da.SelectCommand.CommandText = "Select Customers.CustId,Customers.CustomerNo,Customers.CompanyName,Customers.Street,Customers.PostalCode,Customers.PostalAddress,Customers.TelNo FROM Customers INNER JOIN Company ON Customers.CompanyId = Company.CompanyId WHERE (Company.Company = @company)";
                // Parameters are cleared before and after because the command is shared; a
                // leftover @company would remain on the command that other methods use.
                da.SelectCommand.Parameters.Clear();
                da.SelectCommand.Parameters.AddWithValue("@company", cbCompany.Text);
                isLoading = true;
                int ant = da.Fill(dsCustomers, "cust");
                da.SelectCommand.Parameters.Clear();
                // When no rows come back the grid is not rebound; any earlier binding points at
                // the same, now empty, table.
                if (ant > 0)
                {
                    dataGridView1.DataSource = dsCustomers.Tables["cust"];
                    // Setting column properties by name requires the SELECT to return these exact
                    // column names; a renamed column makes the indexer return null and the catch
                    // reports it.
                    dataGridView1.Columns["CustId"].Visible = false;
                    dataGridView1.Columns["CustomerNo"].HeaderText = "Kundnummer";
                    dataGridView1.Columns["CompanyName"].HeaderText = "Namn";
                    dataGridView1.Columns["Street"].HeaderText = "Gata";
                    dataGridView1.Columns["PostalCode"].HeaderText = "Postnummer";
                    dataGridView1.Columns["PostalAddress"].HeaderText = "Ort";
                }
                isLoading = false;
                // Uses the field value, so after a save the saved customer is shown, and after a
                // delete or at start the boxes stay empty because no row matches.
                getCustomerData(CustId);

            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " fill", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ClearForm()
        {
            StartMDI.log.writeToLog("Customers - ClearForm");
            tbCustomerNo.Text = "";
            tbCompanyName.Text= "";
            tbDesc.Text= "";
            tbEmail.Text= "";
            tbMobilNo.Text= "";
            tbPersonalId.Text= "";
            tbPostalAddress.Text= "";
            tbStreet.Text= "";
            tbTelNo.Text= "";
            tbPostalCode.Text = "";
        }

        /// <summary>
        /// Adds the ten shared value parameters used by both the INSERT and the UPDATE; the caller
        /// must clear Parameters first, or the names would be added twice.
        /// </summary>
        private void AddCustomerParameters()
        {
            SqlCmd.Parameters.AddWithValue("@customerNo", tbCustomerNo.Text);
            SqlCmd.Parameters.AddWithValue("@personalId", tbPersonalId.Text);
            SqlCmd.Parameters.AddWithValue("@companyName", tbCompanyName.Text);
            SqlCmd.Parameters.AddWithValue("@street", tbStreet.Text);
            SqlCmd.Parameters.AddWithValue("@postalAddress", tbPostalAddress.Text);
            SqlCmd.Parameters.AddWithValue("@postalCode", tbPostalCode.Text);
            SqlCmd.Parameters.AddWithValue("@telNo", tbTelNo.Text);
            SqlCmd.Parameters.AddWithValue("@mobilNo", tbMobilNo.Text);
            SqlCmd.Parameters.AddWithValue("@email", tbEmail.Text);
            SqlCmd.Parameters.AddWithValue("@desc", tbDesc.Text);
        }

        /// <summary>
        /// Writes the edited boxes either as a new row or as an update of CustId, then returns the
        /// form to view mode and reloads the grid.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Customers - btnSave_Click");
                // The connection stays open for all the steps below and is closed in finally;
                // fill's Fill calls reuse the open connection and leave it open.
                SqlCmd.Connection.Open();
                SqlCmd.Parameters.Clear();
                if (isNew)
                { // hämta nästa id
                    // The new key is the largest existing CustId plus one: with a highest key of
                    // 41 the new row gets 42, and on an empty table MAX returns DBNull, so the
                    // first row gets 1.
                    SqlStr = "select MAX(CustId) from Customers";
                    SqlCmd.CommandText = SqlStr;
                    object res = SqlCmd.ExecuteScalar();
                    CustId = 1;
                    if (res == DBNull.Value)
                        CustId = 1;
                    else
                    {
                        CustId = Convert.ToInt32(res);
                        CustId += 1;
                    }
                    SqlCmd.CommandText = "select CompanyId from Company where Company = @company";
                    SqlCmd.Parameters.AddWithValue("@company", cbCompany.Text.Trim());
                    // The company is looked up by its displayed name; if no company matches,
                    // ExecuteScalar returns null, the cast throws, and the catch shows the error
                    // without inserting.
                    int CompId = (int)SqlCmd.ExecuteScalar();
                    // CustId, the fixed OrgId of 1 and CompId are joined into the text; the
                    // user-typed values go in as parameters.
                    SqlStr = "Insert into Customers (CustId,OrgId,CompanyId,CustomerNo,PersonalId,CompanyName,Street,PostalAddress,PostalCode,"
                        + "TelNo,MobilNo,Email,[Desc],Created,Updated) values('"
                        + CustId + "','1','" + CompId + "',@customerNo,@personalId,"
                        + "@companyName,@street,@postalAddress,"
                        + "@postalCode,@telNo,@mobilNo,"
                        + "@email,@desc,@created,@updated)";
                    AddCustomerParameters();
                    // Created and Updated both get the local time of this save.
                    SqlCmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                    SqlCmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                }
                else
                {
                    SqlCmd.CommandText = "select CompanyId from Company where Company = @company";
                    SqlCmd.Parameters.AddWithValue("@company", cbCompany.Text.Trim());
                    int CompId = (int) SqlCmd.ExecuteScalar();
                    // The row updated is the one whose key is in the CustId field, i.e. the last
                    // grid row entered.
                    SqlStr = "Update Customers set CustomerNo = @customerNo,PersonalId = "
                        + "@personalId,CompanyName = @companyName,Street = "
                        + "@street,PostalAddress = @postalAddress,PostalCode = "
                        + "@postalCode,TelNo = @telNo,MobilNo = "
                        + "@mobilNo,Email = @email,[Desc] = @desc"
                        + ",Updated = @updated where CustId = '" + CustId + "'";
                    AddCustomerParameters();
                    SqlCmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                }
                // CommandText is replaced here because the company lookup above left its own query
                // in the shared command.
                SqlCmd.CommandText = SqlStr;
                SqlCmd.ExecuteNonQuery(); 
                SqlCmd.Parameters.Clear();
                isNew = false;
                btnDel.Enabled = true;
                btnNew.Enabled = true;
                btnSave.Enabled = true;
                btnCancel.Enabled = false;
                btnChange.Enabled = true;
                tbCompanyName.Enabled = false;
                tbCustomerNo.Enabled = false;
                tbDesc.Enabled = false;
                tbEmail.Enabled = false;
                tbMobilNo.Enabled = false;
                tbPersonalId.Enabled = false;
                tbPostalAddress.Enabled = false;
                tbPostalCode.Enabled = false;
                tbStreet.Enabled = false;
                tbTelNo.Enabled = false;
                // fill runs while the connection is still open and reloads the grid and the saved
                // customer's details.
                fill();
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language)+ " btnSave_Click", MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
            finally { SqlCon.Close(); }

        }

        /// <summary>
        /// Loads the details of the row the user moves to, unless fill is binding the grid.
        /// </summary>
        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            StartMDI.log.writeToLog("Customers - dataGridView1_RowEnter");
            try
            {
                if (!isLoading)
                {
                    isNew = false;
                    // The hidden CustId column holds the key; it is stored in the field so later
                    // Save and Delete work on this customer.
                    CustId = Convert.ToInt32(dataGridView1.Rows[e.RowIndex].Cells["CustId"].Value);
                    getCustomerData(CustId);
                }
            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " dataGridView1_RowEnter", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The parameter hides the CustId field; only the passed value is used in the query.
        /// </summary>
        private void getCustomerData(int CustId)
        {
            try
            {
                StartMDI.log.writeToLog("Customers - getCustomerData " + CustId);
                // The boxes are cleared first so a key with no matching row leaves them empty.
                ClearForm();
                SqlCmd.CommandText = "Select * from Customers where CustId = " + CustId;
                // Rows are appended to the CustData table, which is only emptied by the dataset
                // Clear in fill.
                int ant = da.Fill(dsCustomers, "CustData");
                if (ant > 0)
                {
                    // Each row in CustData is written to the boxes in turn, so the last row in the
                    // table decides what is shown.
                    foreach (DataRow dr in dsCustomers.Tables["CustData"].Rows)
                    {
                        tbCustomerNo.Text = dr["CustomerNo"].ToString().Trim();
                        tbCompanyName.Text = dr["CompanyName"].ToString().Trim();
                        tbDesc.Text = dr["Desc"].ToString().Trim();
                        tbEmail.Text = dr["Email"].ToString().Trim();
                        tbMobilNo.Text = dr["MobilNo"].ToString().Trim();
                        tbPersonalId.Text = dr["PersonalId"].ToString().Trim();
                        tbPostalAddress.Text = dr["PostalAddress"].ToString().Trim();
                        tbStreet.Text = dr["Street"].ToString().Trim();
                        tbTelNo.Text = dr["TelNo"].ToString().Trim();
                        tbPostalCode.Text = dr["PostalCode"].ToString().Trim();
                    }
                }


            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " getCustomerData", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// After a Yes confirmation, deletes the current customer and then detaches it from the
        /// Spells and RepeatableSpell tables by setting their CustId to 0.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                StartMDI.log.writeToLog("Customers - btnDel_Click");
                DialogResult drx = MessageBox.Show(lang.getLngString(1202, StartMDI.settings.Language), lang.getLngString(1162, StartMDI.settings.Language), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (drx == DialogResult.Yes)
                {
                    // CustId is whatever row was last entered or saved; if none was, the field is
                    // still 0 and only rows with key 0 are affected.
                    SqlCmd.CommandText = "Delete from Customers where CustId = " + CustId;
                    SqlCon.Open();
                    SqlCmd.ExecuteNonQuery();
                    // The three statements run one after another on one open connection; if one
                    // throws, the ones before it stay done and the catch shows the error.
                    SqlCmd.CommandText = "Update Spells set CustId=0 where CustId = " + CustId;
                    SqlCmd.ExecuteNonQuery();
                    SqlCmd.CommandText = "Update RepeatableSpell set CustId=0 where CustId = " + CustId;
                    SqlCmd.ExecuteNonQuery();
                    // Reloads the grid; the deleted key no longer matches, so the detail boxes
                    // stay empty.
                    fill();
                    isNew = false;
                    tbCompanyName.Enabled = false;
                    tbCustomerNo.Enabled = false;
                    tbDesc.Enabled = false;
                    tbEmail.Enabled = false;
                    tbMobilNo.Enabled = false;
                    tbPersonalId.Enabled = false;
                    tbPostalAddress.Enabled = false;
                    tbPostalCode.Enabled = false;
                    tbStreet.Enabled = false;
                    tbTelNo.Enabled = false;
                    btnDel.Enabled = true;
                    btnNew.Enabled = true;
                    btnSave.Enabled = false;
                    btnCancel.Enabled = false;
                    btnChange.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                StartMDI.log.writeToLog("Exception:" + ex.Message);
                MessageBox.Show(ex.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnDel_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { SqlCon.Close(); }
        }

        /// <summary>
        /// Every company change reloads the grid, including the one set by Customers_Load.
        /// </summary>
        private void cbCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            StartMDI.log.writeToLog("Customers - cbCompany_SelectedIndexChanged");
            fill();
        }

        /// <summary>
        /// Returns to view mode without reloading, so typed but unsaved text stays in the boxes
        /// until another row is entered.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            StartMDI.log.writeToLog("Customers - btnCancel_Click");
            tbCompanyName.Enabled = false;
            tbCustomerNo.Enabled = false;
            tbDesc.Enabled = false;
            tbEmail.Enabled = false;
            tbMobilNo.Enabled = false;
            tbPersonalId.Enabled = false;
            tbPostalAddress.Enabled = false;
            tbPostalCode.Enabled = false;
            tbStreet.Enabled = false;
            tbTelNo.Enabled = false;
            isNew = false;
            btnDel.Enabled = true;
            btnNew.Enabled = true;
            btnSave.Enabled = false;
            btnCancel.Enabled = false;
            btnChange.Enabled = true;
        }

        /// <summary>
        /// Replaces the designer's fixed captions with strings from clCulture for the configured
        /// language; it runs from the constructor, before Load.
        /// </summary>
        private void SetTextOnForm()
        {
            StartMDI.log.writeToLog("Customers - btnCancel_Click");
            this.Text = lang.getLngString(1068, StartMDI.settings.Language);
            lblCompanyName.Text = lang.getLngString(1070, StartMDI.settings.Language);
            lblCustomerNo.Text = lang.getLngString(1069, StartMDI.settings.Language);
            lblDesc.Text = lang.getLngString(1078, StartMDI.settings.Language);
            lblEmail.Text = lang.getLngString(1077, StartMDI.settings.Language);
            lblMobilNo.Text = lang.getLngString(1076, StartMDI.settings.Language);
            lblPersonalId.Text = lang.getLngString(1074, StartMDI.settings.Language);
            lblPostalAddress.Text = lang.getLngString(1073, StartMDI.settings.Language);
            lblPostalCode.Text = lang.getLngString(1072, StartMDI.settings.Language);
            lblSelectCompany.Text = lang.getLngString(1002, StartMDI.settings.Language);
            lblStreet.Text = lang.getLngString(1071, StartMDI.settings.Language);
            lblTelNo.Text = lang.getLngString(1075, StartMDI.settings.Language);
            btnCancel.Text = lang.getLngString(1021, StartMDI.settings.Language);
            btnDel.Text = lang.getLngString(1023, StartMDI.settings.Language);
            btnNew.Text = lang.getLngString(1020, StartMDI.settings.Language);
            btnSave.Text = lang.getLngString(1022, StartMDI.settings.Language);
            gbCustomerData.Text = lang.getLngString(1079, StartMDI.settings.Language);
            btnChange.Text = lang.getLngString(1153, StartMDI.settings.Language);
        }

        /// <summary>
        /// Opens the current customer for editing; isNew is false, so Save updates the row with key
        /// CustId.
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e)
        {
            StartMDI.log.writeToLog("Customers - btnChange_Click");
            tbCompanyName.Enabled = true;
            tbCustomerNo.Enabled = true;
            tbDesc.Enabled = true;
            tbEmail.Enabled = true;
            tbMobilNo.Enabled = true;
            tbPersonalId.Enabled = true;
            tbPostalAddress.Enabled = true;
            tbPostalCode.Enabled = true;
            tbStreet.Enabled = true;
            tbTelNo.Enabled = true;
            isNew = false;
            btnDel.Enabled = false;
            btnNew.Enabled = false;
            btnSave.Enabled = true;
            btnCancel.Enabled = true;
            btnChange.Enabled = false;
        }

    }
}
