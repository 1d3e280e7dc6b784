// Stand-in for the SAP Crystal Reports engine (CrystalDecisions.CrystalReports.Engine), which
// cannot be had here. It holds only what FreeManPlan uses: a report class keeps the DataSet it is
// given, and a report definition with the five sections of a blank Crystal layout (report header,
// page header, details, report footer, page footer). There is no layout engine and no .rpt file is
// read; CrystalReportViewer shows the report's data as tables.
using System.Collections.Generic;
using System.Data;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportClass
    {
        private readonly ReportDefinition reportDefinition = new ReportDefinition();

        /// <summary>Name of the embedded layout in real Crystal; kept only, never loaded.</summary>
        public virtual string ResourceName { get; set; }

        public ReportDefinition ReportDefinition
        {
            get { return reportDefinition; }
        }

        /// <summary>The data the report shows, as set by SetDataSource.</summary>
        internal DataSet DataSource { get; private set; }

        public void SetDataSource(DataSet dataSet)
        {
            DataSource = dataSet;
        }
    }

    public class ReportDefinition
    {
        private readonly Sections sections = new Sections(5);

        public Sections Sections
        {
            get { return sections; }
        }
    }

    public class Sections
    {
        private readonly List<Section> items = new List<Section>();

        internal Sections(int count)
        {
            for (int i = 0; i < count; i++) items.Add(new Section());
        }

        public Section this[int index]
        {
            get { return items[index]; }
        }
    }

    public class Section
    {
        internal Section() { }
    }
}
