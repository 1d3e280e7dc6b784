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
			DatabaseFixture.Scalar("INSERT INTO Company (CompanyId,OrgId,Company,ChemeColor) VALUES (9990,1,'Utforsk AB','255,1,2,3')");
			var mdi = new StartMDI();
			var c = new Company { MdiParent = mdi };
			c.Show();
			Application.DoEvents();
			Log("mdi visible " + mdi.Visible + " c visible " + c.Visible);
			var lbl = FormDriver.Get<LinkLabel>(c, "lblNewVersion");
			Log("lbl visible " + lbl.Visible);
			foreach (Control t in mdi.tspTop.Controls) Log("strip " + t.Location + " " + t.Size + " items " + ((ToolStrip)t).Items.Count);
			var ms = mdi.MainMenuStrip; ((ToolStripMenuItem)ms.Items[0]).Text = "&Arkiv"; ms.Items.Add(new ToolStripMenuItem("&Visa")); ms.Items.Add(new ToolStripMenuItem("Verkt&yg"));
			mdi.Show();
			Application.DoEvents();
			Log("after mdi show: lbl visible " + lbl.Visible + " children " + mdi.MdiChildren.Length);
			foreach (Control t in mdi.tspTop.Controls) Log("strip " + t.Location + " " + t.Size + " items " + ((ToolStrip)t).Items.Count);
			foreach (ToolStripPanelRow r in mdi.tspTop.Rows) { Log("row " + r.Bounds + " disp " + r.DisplayRectangle + " n " + r.Controls.Length); foreach (Control t in r.Controls) Log("  in row " + t.Location + " " + t.Width); }
			Log("panel " + mdi.tspTop.Bounds);
			foreach (ToolStripMenuItem i in mdi.MainMenuStrip.Items) { Log("menu " + i.Text); foreach (ToolStripItem j in i.DropDownItems) Log("   " + j.Text); }
			mdi.Close();
		}
	}
}
