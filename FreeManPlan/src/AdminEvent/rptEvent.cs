/*
 * Ties the rptEvent.rpt report layout to a ReportClass subclass so that callers can load and
 * render it. It also exposes the report's five sections as typed properties, read straight from
 * the base report definition and hidden from the designer.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;

namespace se.alvotix.FreeManPlan.AdminEvent {
	/// <summary>
	/// Summary description for rptEvent.
	/// </summary>
	public class rptEvent : CrystalDecisions.CrystalReports.Engine.ReportClass{

		public rptEvent()
		{
		}

		public override string ResourceName 
		{
			get
			{
				// The base report class loads its layout by this name, and the empty setter
				// ignores any assigned value.
				return "rptEvent.rpt";
			}
			set 
			{}

		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			// Sections are read by position, so Section1 to Section5 are sections 0 to 4, and the
			// layout must keep at least five.
			get { return base.ReportDefinition.Sections[0]; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get { return base.ReportDefinition.Sections[1]; }
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get { return base.ReportDefinition.Sections[2]; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get { return base.ReportDefinition.Sections[3]; }
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get { return base.ReportDefinition.Sections[4]; }
		}
	}
}
