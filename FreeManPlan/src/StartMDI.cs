using System;
using System.Windows.Forms;
using se.alvotix.FreeManPlan.Communicator;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// The program's main window. It holds the settings and the log that every form uses, the
    /// status strip and the tool strip panel that the Company window joins its tool bars to.
    /// The constructor only builds the window, since Company creates an instance of its own;
    /// the start work runs when the window loads.
    /// </summary>
    public class StartMDI : Form
    {
        public static clSettings settings = new clSettings();
        public static clLog log = new clLog();

        public ToolStripPanel tspTop = new ToolStripPanel();
        public ToolStripStatusLabel tbStatus1 = new ToolStripStatusLabel();
        public ToolStripStatusLabel tbStatus2 = new ToolStripStatusLabel();
        public ToolStripStatusLabel tbStatus3 = new ToolStripStatusLabel();
        public ToolStripStatusLabel tbStatus4 = new ToolStripStatusLabel();
        public ToolStripProgressBar tbStatusBar = new ToolStripProgressBar();
        private MenuStrip mainMenu = new MenuStrip();
        private StatusStrip statusStrip = new StatusStrip();

        public StartMDI()
        {
            Text = "FreeManPlan";
            IsMdiContainer = true;
            Size = new System.Drawing.Size(1100, 780);
            // The Company window's hidden menu merges into Arkiv and Verktyg by their texts; Mono
            // does not show merged items, so the templates are reached from Verktyg here.
            ToolStripMenuItem file = new ToolStripMenuItem("&Arkiv");
            file.DropDownItems.Add("Kunder", null, delegate { new Customers().ShowDialog(); });
            file.DropDownItems.Add("Rapport", null, delegate { new ReportViewer() { MdiParent = this }.Show(); });
            file.DropDownItems.Add("Registrera", null, delegate { new RegNewCustomer().ShowDialog(); });
            file.DropDownItems.Add("Avsluta", null, delegate { Close(); });
            ToolStripMenuItem tools = new ToolStripMenuItem("Verkt&yg");
            tools.DropDownItems.Add("Chemamallar...", null, delegate { new TemplateAdministration().ShowDialog(); });
            ToolStripMenuItem help = new ToolStripMenuItem("&Hjälp");
            help.DropDownItems.Add("Om FreeManPlan", null, delegate { new About().ShowDialog(); });
            mainMenu.Items.AddRange(new ToolStripItem[] { file, tools, help });
            statusStrip.Items.AddRange(new ToolStripItem[] { tbStatus1, tbStatus2, tbStatus3, tbStatus4, tbStatusBar });
            tspTop.Dock = DockStyle.Top;
            Controls.Add(tspTop);
            Controls.Add(statusStrip);
            Controls.Add(mainMenu);
            MainMenuStrip = mainMenu;
            Load += new EventHandler(StartMDI_Load);
        }

        /// <summary>
        /// Upgrades the database to this version, loads the settings and replays the calls to
        /// the web service that were queued while it could not be reached, then opens the Company
        /// window.
        /// </summary>
        private void StartMDI_Load(object sender, EventArgs e)
        {
            try
            {
                log.writeToLog("Begin StartMDI - StartMDI_Load");
                clDbHandler db = new clDbHandler();
                if (db.updateDB(Application.ProductVersion))
                    log.writeToLog("Database upgraded to " + Application.ProductVersion);
                settings.getSettings();
                new Messages().flushWsPool();
                Company company = new Company();
                company.MdiParent = this;
                company.Show();
                log.writeToLog("End StartMDI - StartMDI_Load");
            }
            catch (Exception myException)
            {
                log.writeToLog("Exception:" + myException.Message);
                MessageBox.Show(myException.Message, "StartMDI_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
