/*
 * Renames or deletes a schedule template by acting on every Templates row that shares its
 * TemplateId. fillTemplates binds the list box to TemplateId/Name pairs, so the box shows names
 * while SelectedValue carries the id. It runs on load and again after each change. Picking an
 * entry copies its name into tbName. Both buttons check for a selection, then go through
 * runOnTemplate, which reads the id and the name from the controls at that moment.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;

namespace se.alvotix.FreeManPlan {
    /// <summary>
    /// Lists the schedule templates (SaveAsTemplate) and renames or deletes the selected one, that
    /// is all Templates rows with its TemplateId.
    /// </summary>
    public partial class TemplateAdministration : System.Windows.Forms.Form {
        clCulture lang = new clCulture();

        public TemplateAdministration() {
            InitializeComponent();
        }

        private void TemplateAdministration_Load(object sender, System.EventArgs e) {
            fillTemplates();
        }

        private void fillTemplates() {
            try {
                StartMDI.log.writeToLog("TemplateAdministration - fillTemplates");
                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                // Distinct folds the per-spell rows of a template into one entry, provided all its
                // rows carry the same name; SaveAsTemplate and the rename both write one name for
                // the whole TemplateId.
                SqlDataAdapter myDA = new SqlDataAdapter("Select distinct TemplateId, Name from Templates order by Name", myConn);
                DataSet myDS = new DataSet();
                myDA.Fill(myDS, "Templates");
                // Display and value members are set before DataSource, so the binding shows names
                // and SelectedValue yields TemplateId.
                this.lbTemplates.DisplayMember = "Name";
                this.lbTemplates.ValueMember = "TemplateId";
                this.lbTemplates.DataSource = myDS.Tables["Templates"];
                // Binding selects the first row, so the box opens with that template's name; with
                // no templates it is empty.
                this.tbName.Text = this.lbTemplates.Text;
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " fillTemplates", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lbTemplates_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.tbName.Text = this.lbTemplates.GetItemText(this.lbTemplates.SelectedItem);
        }

        private void btnRename_Click(object sender, System.EventArgs e) {
            // An empty name is not written, so a template never loses its name.
            if (this.lbTemplates.SelectedIndex == -1 || this.tbName.Text.Trim() == "") {
                return;
            }
            runOnTemplate("Update Templates set Name = @name where TemplateId = @templateId");
        }

        private void btnDelete_Click(object sender, System.EventArgs e) {
            if (this.lbTemplates.SelectedIndex == -1) {
                return;
            }
            runOnTemplate("Delete from Templates where TemplateId = @templateId");
        }

        /// <summary>
        /// Runs sql for the selected template (@templateId; @name is the name typed in tbName) and
        /// lists the templates again.
        /// </summary>
        private void runOnTemplate(string sql) {
            try {
                StartMDI.log.writeToLog("TemplateAdministration - runOnTemplate");
                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand myCmd = new SqlCommand(sql, myConn);
                myCmd.Parameters.AddWithValue("@templateId", Convert.ToInt32(this.lbTemplates.SelectedValue));
                // The delete statement does not refer to @name; it is added for both statements.
                myCmd.Parameters.AddWithValue("@name", this.tbName.Text.Trim());
                myConn.Open();
                myCmd.ExecuteNonQuery();
                myConn.Close();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " runOnTemplate", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Outside the try, so the list reloads even after a failed statement and shows what
            // the table now holds.
            fillTemplates();
        }

        private void btnClose_Click(object sender, System.EventArgs e) {
            this.Close();
        }
    }
}
