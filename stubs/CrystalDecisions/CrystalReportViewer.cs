// Stand-in for the SAP Crystal Reports WinForms viewer (CrystalDecisions.Windows.Forms). Instead of
// a rendered report it shows each table of the report's data source (ReportClass.SetDataSource) on
// its own tab, in a read-only grid. The selection formulas and view index are kept, not applied.
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private readonly TabControl tables = new TabControl();
        private object reportSource;

        public CrystalReportViewer()
        {
            tables.Dock = DockStyle.Fill;
            Controls.Add(tables);
        }

        public int ActiveViewIndex { get; set; }

        public string SelectionFormula { get; set; }

        public string ViewTimeSelectionFormula { get; set; }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                tables.TabPages.Clear();
                ReportClass report = value as ReportClass;
                if (report == null || report.DataSource == null) return;
                foreach (DataTable table in report.DataSource.Tables)
                {
                    DataGridView grid = new DataGridView();
                    grid.Dock = DockStyle.Fill;
                    grid.ReadOnly = true;
                    grid.AllowUserToAddRows = false;
                    grid.DataSource = table;
                    TabPage page = new TabPage(table.TableName);
                    page.Controls.Add(grid);
                    tables.TabPages.Add(page);
                }
            }
        }
    }
}
