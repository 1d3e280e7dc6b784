using CrystalDecisions.CrystalReports.Engine;

namespace se.alvotix.FreeManPlan.Reports {
	/// <summary>
	/// The report of a company's spells for a period, fed by ReportViewer.getAllSpells and shown in
	/// the viewer of ReportViewer.
	/// </summary>
	public class SpellsForPeriod : ReportClass {

		public SpellsForPeriod()
		{
		}

		public override string ResourceName
		{
			get
			{
				return "SpellsForPeriod.rpt";
			}
			set
			{}
		}
	}
}
