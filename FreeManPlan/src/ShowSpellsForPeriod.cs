using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan {
    /// <summary>
    /// Shows one employee's spells for a period (stored spells, repeatable spells and event
    /// staffing, as clSpells.getSpellsForUser gives them), publishes them to the ManPlan web and
    /// prints them.
    /// </summary>
    public partial class ShowSpellsForPeriod : System.Windows.Forms.Form {
        clCulture lang = new clCulture();
        private int objId;
        private ArrayList spells = new ArrayList();
        private ClPlanUser user = new ClPlanUser();
        private int printIndex;

        /// <summary>
        /// The employee's UserId; set before ShowSpellForEmp.
        /// </summary>
        public int ObjId {
            get { return this.objId; }
            set { this.objId = value; }
        }

        /// <summary>
        /// The period starts as the current week, Monday to Sunday.
        /// </summary>
        public ShowSpellsForPeriod() {
            InitializeComponent();
            this.dtpFrom.Value = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            this.dtpTo.Value = this.dtpFrom.Value.AddDays(6);
        }

        /// <summary>
        /// Loads the employee (name, company, web id) and his spells of the period, sorted by start.
        /// </summary>
        public void ShowSpellForEmp() {
            try {
                StartMDI.log.writeToLog("ShowSpellsForPeriod - ShowSpellForEmp");
                this.user.getUser(this.objId);
                this.Text = "Schema för " + this.user.FirstName + " " + this.user.LastName;
                this.spells = new clSpells().getSpellsForUser(this.objId, this.dtpFrom.Value.Date, this.dtpTo.Value.Date);
                this.spells.Sort();

                this.lvSpells.BeginUpdate();
                this.lvSpells.Items.Clear();
                foreach (clSpell sp in this.spells) {
                    ListViewItem li = new ListViewItem(sp.FromTime.ToString("ddd yyyy-MM-dd"));
                    li.SubItems.Add(sp.FromTime.ToShortTimeString());
                    li.SubItems.Add(sp.ToTime.ToShortTimeString());
                    li.SubItems.Add(sp.ResourseName);
                    li.SubItems.Add(sp.Customer);
                    li.SubItems.Add(sp.Comment);
                    this.lvSpells.Items.Add(li);
                }
                this.lvSpells.EndUpdate();
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " ShowSpellForEmp", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnShow_Click(object sender, System.EventArgs e) {
            ShowSpellForEmp();
        }

        /// <summary>
        /// Replaces the employee's spells of the period on the web by the listed ones.
        /// </summary>
        private void btnPublish_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("ShowSpellsForPeriod - btnPublish_Click");
                if (this.user.WebUserId == 0) {
                    MessageBox.Show("Den anställde är inte synkroniserad med ManPlan-webben.");
                    return;
                }
                se.alvotix.FreeManPlan.Communicator.Messages msg = new se.alvotix.FreeManPlan.Communicator.Messages();
                result res = new result();
                if (!msg.delSpellsForPeriod(this.dtpFrom.Value.Date, this.dtpTo.Value.Date.AddHours(23).AddMinutes(59), this.user.CompanyId, this.user.WebUserId, ref res)) {
                    MessageBox.Show("Passen kunde inte publiceras. " + res.msg);
                    return;
                }
                int nrPublished = 0;
                foreach (clSpell sp in this.spells) {
                    // publishSpells takes the spell's web user in its tmpId argument.
                    sp.TmpId = this.user.WebUserId;
                    if (msg.publishSpell(sp, ref res)) {
                        nrPublished++;
                    }
                }
                MessageBox.Show(nrPublished + " av " + this.spells.Count + " pass publicerade.");
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnPublish_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnPrint_Click(object sender, System.EventArgs e) {
            try {
                StartMDI.log.writeToLog("ShowSpellsForPeriod - btnPrint_Click");
                PrintDialog printDialog = new PrintDialog { Document = this.printDocument1 };
                if (printDialog.ShowDialog() == DialogResult.OK) {
                    // As the calendars print: under Mono a plain controller prints to the printer.
                    this.printDocument1.PrintController = new StandardPrintController();
                    this.printDocument1.Print();
                }
            }
            catch (Exception exp) {
                StartMDI.log.writeToLog("Exception:" + exp.Message);
                MessageBox.Show(exp.Message, lang.getLngString(1144, StartMDI.settings.Language) + " btnPrint_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void printDocument1_BeginPrint(object sender, PrintEventArgs e) {
            this.printIndex = 0;
        }

        /// <summary>
        /// A heading with the employee and the period, then one line per spell; a page that is
        /// full continues on the next.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e) {
            float x = e.MarginBounds.Left;
            float y = e.MarginBounds.Top;
            float lineHeight = this.Font.GetHeight(e.Graphics) * 1.5f;
            using (Font headFont = new Font(this.Font.FontFamily, 14, FontStyle.Bold)) {
                e.Graphics.DrawString(this.Text + "  " + this.dtpFrom.Value.ToShortDateString() + " - " + this.dtpTo.Value.ToShortDateString(), headFont, Brushes.Black, x, y);
                y += headFont.GetHeight(e.Graphics) * 2;
            }
            while (this.printIndex < this.spells.Count) {
                if (y + lineHeight > e.MarginBounds.Bottom) {
                    e.HasMorePages = true;
                    return;
                }
                clSpell sp = (clSpell)this.spells[this.printIndex++];
                e.Graphics.DrawString(sp.FromTime.ToString("ddd yyyy-MM-dd") + "   " + sp.FromTime.ToShortTimeString() + " - " + sp.ToTime.ToShortTimeString() +
                    "   " + sp.ResourseName + "  " + sp.Customer + "  " + sp.Comment, this.Font, Brushes.Black, x, y);
                y += lineHeight;
            }
            e.HasMorePages = false;
        }

        private void btnClose_Click(object sender, System.EventArgs e) {
            this.Close();
        }
    }
}
