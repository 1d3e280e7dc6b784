using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	[Collection("Database")]
	public class CompanyWindowTests
	{
		public CompanyWindowTests(DatabaseFixture db) { }

		static void Log(string s) { File.AppendAllText("/tmp/co13/out.txt", s + "\n"); }

		[Fact]
		public void Explore()
		{
			var mdi = new StartMDI();
			var c = new Company { MdiParent = mdi };
			var cb = FormDriver.Get<ToolStrip>(c, "calenderButtons");
			cb.LocationChanged += delegate { Log("LOC " + cb.Location + "\n" + Environment.StackTrace); };
			c.Show();
			Log("--- mdi show");
			mdi.Show();
			Application.DoEvents();
			foreach (ToolStrip t in mdi.tspTop.Controls) Log("strip " + t.Location + " " + t.Size + " items " + t.Items.Count + " dock " + t.Dock);
			foreach (ToolStripPanelRow r in mdi.tspTop.Rows) { Log("row " + r.Bounds + " n " + r.Controls.Length); }
			Action<string> dump = w => { foreach (ToolStrip t in mdi.tspTop.Controls) Log(w + " " + t.Location + " " + t.Width + " dock " + t.Dock + " autosize " + t.AutoSize + " vis " + t.Visible); };
			mdi.Width = 1000; Application.DoEvents(); dump("resized");
			c.Activate(); Application.DoEvents(); dump("activated");
			var cal = FormDriver.Get<ToolStrip>(c, "calenderButtons");
			cal.Location = new System.Drawing.Point(81, 0); Application.DoEvents(); dump("moved");
			FormDriver.Raise(c, "Company_Activated"); Application.DoEvents(); dump("reactivated");
			mdi.Width = 1050; Application.DoEvents(); dump("resized2");
			mdi.Dispose();
		}
	}
}
