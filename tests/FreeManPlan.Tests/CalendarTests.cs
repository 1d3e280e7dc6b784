using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace se.alvotix.FreeManPlan.Tests
{
	[Collection("Database")]
	public class CalendarTests
	{
		readonly Log o = new Log();
		public class Log { public void WriteLine(string s) { System.IO.File.AppendAllText("/tmp/calx/out.txt", s + "\n"); } }
		public CalendarTests(DatabaseFixture db) { }

		[Fact]
		public void Explore()
		{
			DatabaseFixture.Scalar("INSERT INTO Organisation (OrgId,Name) SELECT 1,'Org' WHERE NOT EXISTS (SELECT 1 FROM Organisation WHERE OrgId=1)");
			DatabaseFixture.Scalar("INSERT INTO Company (CompanyId,OrgId,Company,ChemeColor) VALUES (9700,1,'Kalender AB','255,1,2,3')");
			DatabaseFixture.Scalar("INSERT INTO ManPlanUser (UserId,OrgId,CompanyId,WebUserId,FirstName,LastName,ChemeColor,WorkingHoursInAWeek,ActiveUser,Created,Updated) VALUES (97001,1,9700,0,'Kim','Kalender','255,10,200,30','40',1,@p0,@p0)", DateTime.Now);
			var mdi = new StartMDI();
						using (var a = new FormDriver.Answer(DialogResult.OK))
			{
				mdi.Show();
				var c = (Company)mdi.MdiChildren[0];
				Application.DoEvents();
				var tree = FormDriver.Get<TreeView>(c, "CompanyList");
				TreeNode node = null;
				foreach (TreeNode n in All(tree.Nodes)) if (n.Tag is Company.nodeinfo ni && ni.userId == 97001) node = n;
				o.WriteLine("node " + (node != null) + " roots " + tree.Nodes.Count + " all " + All(tree.Nodes).Count() + " " + string.Join(",", All(tree.Nodes).Select(n => n.Text)));
				tree.SelectedNode = node;
				Application.DoEvents();
				var w = FormDriver.Get<WeeklyCalendar>(c, "weeklyCalendar1");
				o.WriteLine("spells " + w.Spell.Count + " visible " + w.Visible + " size " + w.Size);
				o.WriteLine(string.Join("|", a.Shown));
			}
			mdi.Dispose();
		}
		static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			foreach (TreeNode n in nodes) { yield return n; foreach (var m in All(n.Nodes)) yield return m; }
		}
	}
}
