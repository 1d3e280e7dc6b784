using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;

namespace se.alvotix.FreeManPlan {
    /// <summary>
    /// Saves a calendar's spells as a named schedule template: one Templates row per spell, all
    /// rows of the template sharing TemplateId and Name. Times are kept as minutes from midnight of
    /// the spell's own day, so GetTemplate can lay them on any day.
    /// </summary>
    public partial class SaveAsTemplate : System.Windows.Forms.Form {
        clCulture lang = new clCulture();
        private ArrayList spell = new ArrayList();

        /// <summary>
        /// The calendar's live list, entries marked Deleted included; those are not saved.
        /// </summary>
        public ArrayList Spell {
            get { return this.spell; }
            set { this.spell = value; }
        }

        public SaveAsTemplate() {
            InitializeComponent();
            this.btnCancel.Text = lang.getLngString(1021, StartMDI.settings.Language);
        }

        private void btnSave_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("SaveAsTemplate - btnSave_Click");
                if (this.tbName.Text.Trim() == "") {
                    MessageBox.Show("Ange ett namn på schemamallen.");
                    return;
                }
                SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand myCmd = new SqlCommand("Select Max(TemplateId) from Templates", myConn);
                myConn.Open();
                object maxId = myCmd.ExecuteScalar();
                int templateId = (maxId == null || maxId == DBNull.Value) ? 1 : Convert.ToInt32(maxId) + 1;

                myCmd.CommandText = "Insert into Templates (TemplateId,Name,ComId,ManPlanUserId,ResId,CustId,FromMinute,ToMinute,Comment) " +
                                    "values(@templateId,@name,@comId,@empId,@resId,@custId,@fromMinute,@toMinute,@comment)";
                foreach (clSpell sp in this.spell) {
                    // Event staffing is left out too: its ResId holds the event id, not a resource.
                    if (sp.Status == SpellStatus.Deleted || sp.SpellType == SpellType.Event) {
                        continue;
                    }
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("@templateId", templateId);
                    myCmd.Parameters.AddWithValue("@name", this.tbName.Text.Trim());
                    myCmd.Parameters.AddWithValue("@comId", sp.ComId);
                    // A resource spell gets ManPlanUserId 0: the column stays NOT NULL after updateDB drops the key.
                    myCmd.Parameters.AddWithValue("@empId", sp.EmpId);
                    myCmd.Parameters.AddWithValue("@resId", sp.ResId);
                    myCmd.Parameters.AddWithValue("@custId", sp.CustId);
                    myCmd.Parameters.AddWithValue("@fromMinute", (int)(sp.FromTime - sp.FromTime.Date).TotalMinutes);
                    myCmd.Parameters.AddWithValue("@toMinute", (int)(sp.ToTime - sp.FromTime.Date).TotalMinutes);
                    myCmd.Parameters.AddWithValue("@comment", sp.Comment ?? "");
                    myCmd.ExecuteNonQuery();
                }
                myConn.Close();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnSave_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }
    }
}
