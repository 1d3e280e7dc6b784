using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using se.alvotix.FreeManPlan.UserControls;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The day, week and month calendars, hosted on a form of their own and fed from
	/// clSpells as Company.ShowNodeInfo.cs feeds them, or inside the Company window where it saves them.
	/// Companies 9700-9799; users, resources, spells, periods and rules from 97000.
	/// </summary>
	[Collection("Database")]
	public class CalendarTests
	{
		// The week of Monday 10 March 2031.
		internal static readonly DateTime Monday = new DateTime(2031, 3, 10);

		public CalendarTests(DatabaseFixture db) { }

		internal static void AddCompany(int id, string name)
		{
			DatabaseFixture.Scalar("INSERT INTO Organisation (OrgId,Name) SELECT 1,'Organisation' WHERE NOT EXISTS (SELECT 1 FROM Organisation WHERE OrgId = 1)");
			DatabaseFixture.Scalar("INSERT INTO Company (CompanyId,OrgId,Company,ChemeColor) VALUES (@p0,1,@p1,'255,1,2,3')", id, name);
		}

		// An employee as ucEmployee stores one, working 40 hours a week.
		internal static void AddUser(int id, int comId, string first, string last)
		{
			DatabaseFixture.Scalar("INSERT INTO ManPlanUser (UserId,OrgId,CompanyId,WebUserId,FirstName,LastName,ChemeColor,WorkingHoursInAWeek,ActiveUser,IsSynchronized,InaccessibleCode,Created,Updated) " +
				"VALUES (@p0,1,@p1,0,@p2,@p3,'255,10,200,30','40',1,0,0,@p4,@p4)", id, comId, first, last, DateTime.Now);
		}

		// The statement Company.WeekDragDrop.cs saves a spell with (ids sent as text, as there).
		internal static void AddSpell(int id, int comId, int empId, DateTime from, DateTime to, string breakFrom = "", string breakTo = "")
		{
			DatabaseFixture.Scalar("Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) " +
				"values(@p0,@p1,'0',@p2,'0','0','0',@p3,@p4,@p5,'','','',@p6,'','','',@p7,@p7)", "" + id, "" + comId, "" + empId, from, to, breakFrom, breakTo, DateTime.Now);
		}

		// A rule repeating every week on Monday and Wednesday 07:00-15:00 from 1 March 2031, without end.
		internal static void AddRule(int id, int comId, int empId)
		{
			DatabaseFixture.Scalar("Insert into RepeatableSpell (RepeatId,SpellId,ComId,ResId,EmpId,CustId,FromTime,ToTime,Break1FromTime,Break1ToTime,Break2FromTime,Break2ToTime,Break3FromTime,Break3ToTime,Break4FromTime,Break4ToTime," +
				"RepeatEvery,RepeatEveryNoWeek,WeekDay1,WeekDay2,WeekDay3,WeekDay4,WeekDay5,WeekDay6,WeekDay7,Regular,StartFromDate,StopRule,StopAfter,StopDate,Comment,Created,Updated) " +
				"values(@p0,0,@p1,0,@p2,0,@p3,@p4,'','','','','','','','',1,1,1,0,1,0,0,0,0,0,@p5,1,10,@p5,'',@p6,@p6)",
				id, comId, empId, new DateTime(2031, 3, 1, 7, 0, 0), new DateTime(2031, 3, 1, 15, 0, 0), new DateTime(2031, 3, 1), DateTime.Now);
		}

		// An employee's spells of the week as the calendar gets them, numbered from 1 as Company.ShowNodeInfo.cs does.
		internal static ArrayList Week(int empId, DateTime day)
		{
			DateTime from = new DateTime(), to = new DateTime();
			new ClCalendarHelper().getDatesInWeek(day, ref from, ref to);
			return Numbered(new clSpells().getSpellsForUser(empId, from, to));
		}

		internal static ArrayList Numbered(ArrayList spells)
		{
			int i = 1;
			foreach (clSpell sp in spells) sp.TmpId = i++;
			return spells;
		}

		// A week calendar on a form of its own, painted, with the events Company handles attached.
		internal static WeeklyCalendar ShowWeek(DateTime day, ArrayList spells)
		{
			WeeklyCalendar w = new WeeklyCalendar { ActiveDate = day, Spell = spells, Dock = DockStyle.Fill };
			w.SpellIsSelected += delegate { };
			w.SpellIsChanged += delegate { };
			w.isDirty += delegate { };
			Form f = new Form { ClientSize = new Size(904, 637) };
			f.Controls.Add(w);
			f.Show();
			w.Refresh();
			return w;
		}

		internal static ArrayList Month(int empId, DateTime day)
		{
			DateTime from = new DateTime(), to = new DateTime();
			new ClCalendarHelper().getDatesInMonth(day, ref from, ref to);
			return Numbered(new clSpells().getSpellsForUser(empId, from, to));
		}

		internal static MonthlyCalendar ShowMonth(DateTime day, ArrayList spells)
		{
			MonthlyCalendar m = new MonthlyCalendar { ActiveDate = day, Spell = spells, Dock = DockStyle.Fill };
			m.SpellIsSelected += delegate { };
			m.SpellIsChanged += delegate { };
			m.isDirty += delegate { };
			Form f = new Form { ClientSize = new Size(904, 637) };
			f.Controls.Add(m);
			f.Show();
			m.Refresh();
			return m;
		}

		// The week column (1 Monday .. 7 Sunday) a spell was drawn in.
		internal static int Column(WeeklyCalendar w, clSpell sp) { return (int)(sp.Pos.X / (w.ClientRectangle.Width / 8)); }

		internal static clSpell At(ArrayList spells, DateTime from) { return spells.Cast<clSpell>().Single(sp => sp.FromTime.Date == from.Date && sp.FromTime.Hour == from.Hour); }

		// Right-clicks inside the spell and picks the item of the menu that opens; Mono sends the
		// calendar a move at the same point after the click, as the program meets it.
		internal static void Menu(Control cal, clSpell sp, string item)
		{
			string name = cal.GetType().Name;
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, (int)sp.Pos.X + 5, (int)sp.Pos.Y + 5, 0);
			FormDriver.Raise(cal, name + "_MouseDown", e);
			FormDriver.Raise(cal, name + "_MouseUp", e);
			FormDriver.Raise(cal, name + "_MouseMove", new MouseEventArgs(MouseButtons.None, 0, e.X, e.Y, 0));
			FormDriver.Raise(cal, item);
			FormDriver.Get<ContextMenuStrip>(cal, "contextMenuStrip1").Close();
		}

		// Grabs the spell 5 px inside its corner and drops it with that corner at the point.
		internal static void Drag(Control cal, clSpell sp, Point to)
		{
			string name = cal.GetType().Name;
			FormDriver.Raise(cal, name + "_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)sp.Pos.X + 5, (int)sp.Pos.Y + 5, 0));
			FormDriver.Raise(cal, name + "_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X + 5, to.Y + 5, 0));
			FormDriver.Raise(cal, name + "_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X + 5, to.Y + 5, 0));
		}

		// The y of a time of day in a calendar whose hour grid starts 40 px down.
		internal static int Y(Control cal, int hour, int minute) { return 40 + (int)Math.Round((cal.Height - 40) / 1440.0 * (hour * 60 + minute)); }

		/// <summary>While it lives, each modal T that opens is filled in, and every modal form answered OK.</summary>
		internal static Timer Answer<T>(Action<T> fill) where T : Form
		{
			Timer t = new Timer { Interval = 50 };
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					if (f is T) fill((T)f);
					f.DialogResult = DialogResult.OK;
				}
			};
			t.Start();
			return t;
		}

		[Fact]
		public void RepeatedSpellIsDeletedForTheDayFromTheDateAndWholly()
		{
			AddCompany(9702, "Radera AB");
			AddUser(97021, 9702, "Rut", "Radera");
			AddRule(97201, 9702, 97021);
			ArrayList spells = Week(97021, Monday);
			WeeklyCalendar w = ShowWeek(Monday, spells);

			// Only Wednesday 12 March goes; Monday stays.
			using (Answer<dlgDeleteSpell>(d => d.rbDelForThisDay.Checked = true))
				Menu(w, At(spells, Monday.AddDays(2).AddHours(7)), "CalenderToolStripMenuItem_Click");
			Assert.Equal(1, (int)DatabaseFixture.Scalar("SELECT count(*) FROM HiddenRepeatableSpells WHERE HideRepetableId = 1 AND RepeatableId = 97201 AND RepeatableSpellDate = @p0", Monday.AddDays(2)));
			Assert.Equal(new[] { Monday.AddHours(7) }, Week(97021, Monday).Cast<clSpell>().Select(sp => sp.FromTime));

			// From Wednesday 19 March on: Monday 17 stays.
			spells = Week(97021, Monday.AddDays(7));
			w.Spell = spells;
			w.Refresh();
			using (Answer<dlgDeleteSpell>(d => d.rbDelRuleFromThisDate.Checked = true))
				Menu(w, At(spells, Monday.AddDays(9).AddHours(7)), "CalenderToolStripMenuItem_Click");
			Assert.Equal(new[] { Monday.AddDays(7).AddHours(7) }, Week(97021, Monday.AddDays(7)).Cast<clSpell>().Select(sp => sp.FromTime));
			Assert.Empty(Week(97021, Monday.AddDays(14)));

			// Wholly: the rule and its hidden days go; a lift's standard rule shown beside it on the Friday stays.
			DatabaseFixture.Scalar("INSERT INTO Resourses (ResId,CompanyId,ResName,ChemeColor) VALUES (97023,9702,'Lift','255,40,50,60')");
			AddRule(97202, 9702, 0);
			DatabaseFixture.Scalar("UPDATE RepeatableSpell SET ResId = 97023, Regular = 1, WeekDay1 = 0, WeekDay3 = 0, WeekDay5 = 1 WHERE RepeatId = 97202");
			clRepSpell lift = new clRepSpell();
			lift.getRepeatableSpellsForRes(97023, Monday.AddDays(7), Monday.AddDays(13), Color.Red, "Lift");
			Assert.Equal(SpellType.RegularRule, Assert.Single(lift.Spells.Cast<clSpell>()).SpellType);
			spells.AddRange(lift.Spells);
			Numbered(spells);
			w.Refresh();
			using (Answer<dlgDeleteSpell>(d => d.rbDelAll.Checked = true))
				Menu(w, At(spells, Monday.AddDays(7).AddHours(7)), "CalenderToolStripMenuItem_Click");
			Assert.All(spells.Cast<clSpell>(), sp => Assert.Equal(sp.Id == 97201, sp.Status == SpellStatus.Deleted));
			Assert.Equal(0, (int)DatabaseFixture.Scalar("SELECT count(*) FROM RepeatableSpell WHERE RepeatId = 97201"));
			Assert.Equal(0, (int)DatabaseFixture.Scalar("SELECT count(*) FROM HiddenRepeatableSpells WHERE RepeatableId = 97201"));
			Assert.Empty(Week(97021, Monday));
			w.FindForm().Dispose();
		}

		[Fact]
		public void CommentOnARepeatedSpellIsKeptAndShown()
		{
			AddCompany(9705, "Kommentar AB");
			AddUser(97051, 9705, "Kim", "Kommentar");
			AddRule(97205, 9705, 97051);
			ArrayList spells = Week(97051, Monday);
			WeeklyCalendar w = ShowWeek(Monday, spells);

			using (Answer<dlgCommentToSpell>(d => d.tbComment.Text = "Ta med nycklar"))
				Menu(w, At(spells, Monday.AddHours(7)), "kommentarToolStripMenuItem_Click");

			// Kept for that day only, shown in the spell and offered when the dialog opens again.
			Assert.EndsWith("Ta med nycklar", At(Week(97051, Monday), Monday.AddHours(7)).Comment);
			Assert.DoesNotContain("Ta med nycklar", At(Week(97051, Monday), Monday.AddDays(2).AddHours(7)).Comment);
			string shown = null;
			using (Answer<dlgCommentToSpell>(d => shown = shown ?? d.tbComment.Text))
				Menu(w, At(spells, Monday.AddHours(7)), "kommentarToolStripMenuItem_Click");
			Assert.Equal("Ta med nycklar", shown);
			w.FindForm().Dispose();
		}

		[Fact]
		public void PrintPreviewDrawsTheWeek()
		{
			AddCompany(9706, "Utskrift AB");
			AddUser(97061, 9706, "Ulla", "Utskrift");
			AddSpell(97161, 9706, 97061, Monday.AddDays(1).AddHours(8), Monday.AddDays(1).AddHours(16));
			WeeklyCalendar w = ShowWeek(Monday, Week(97061, Monday));

			PrintDocument doc = FormDriver.Get<PrintDocument>(w, "printDocument1");
			PreviewPrintController preview = new PreviewPrintController();
			doc.PrintController = preview;
			PrintPreviewControl control = new PrintPreviewControl { Document = doc };
			doc.Print();

			// One page, with the spell in the employee's colour in it.
			Bitmap page = (Bitmap)preview.GetPreviewPageInfo().Single().Image;
			Color colour = Color.FromArgb(255, 10, 200, 30);
			bool drawn = false;
			for (int x = 0; x < page.Width && !drawn; x += 2)
				for (int y = 0; y < page.Height && !drawn; y += 2)
					drawn = page.GetPixel(x, y).ToArgb() == colour.ToArgb();
			Assert.True(drawn);
			control.Dispose();
			w.FindForm().Dispose();
		}

		[Fact]
		public void MonthPrintoutPutsEachDaysHeaderOverItsSpells()
		{
			AddCompany(9710, "Månad AB");
			AddUser(97101, 9710, "Mona", "Månad");
			DateTime sunday = Monday.AddDays(6);
			AddSpell(97111, 9710, 97101, sunday.AddHours(8), sunday.AddHours(16));
			MonthlyCalendar m = ShowMonth(Monday, Month(97101, Monday));

			PrintDocument doc = FormDriver.Get<PrintDocument>(m, "printDocument1");
			PreviewPrintController preview = new PreviewPrintController();
			doc.PrintController = preview;
			doc.Print();

			// The spell's column (its place on the page) has the weekend's red date over it; Monday's, right of it, not.
			Bitmap page = (Bitmap)preview.GetPreviewPageInfo().Single().Image;
			Margins mg = doc.DefaultPageSettings.Margins;
			Rectangle margins = new Rectangle(mg.Left, mg.Top, page.Width - mg.Left - mg.Right, page.Height - mg.Top - mg.Bottom);
			clSpell sp = (clSpell)m.Spell[0];
			int width = margins.Width / 32;
			Func<int, bool> red = x => Enumerable.Range(x, width).Any(px => Enumerable.Range(margins.Y, 40).Any(py =>
			{
				Color c = page.GetPixel(px, py);
				return c.R > 150 && c.G < 80;
			}));
			Assert.True(red((int)sp.Pos.X));
			Assert.False(red((int)sp.Pos.X + width));
			// The hour column's header carries no hour label (its white text).
			Assert.DoesNotContain(Enumerable.Range(margins.X, width), px => Enumerable.Range(margins.Y, 40).Any(py => page.GetPixel(px, py).B > 230));
			m.FindForm().Dispose();
		}

		[Fact]
		public void AMovedSpellOfTheMonthKeepsItsCommentThroughUndoAndRedo()
		{
			AddCompany(9712, "Ångra AB");
			AddUser(97121, 9712, "Åsa", "Ångra");
			AddSpell(97122, 9712, 97121, Monday.AddHours(8), Monday.AddHours(16));
			DatabaseFixture.Scalar("UPDATE Spells SET Comment = 'Ring först' WHERE SpellId = 97122");
			MonthlyCalendar m = ShowMonth(Monday, Month(97121, Monday));
			clSpell sp = (clSpell)m.Spell[0];
			Drag(m, sp, Point.Round(sp.Pos) + new Size(m.ClientRectangle.Width / 32, 0));
			m.undo();
			Assert.Equal("Ring först", ((clSpell)m.Spell[0]).Comment);
			m.redo();
			Assert.Equal("Ring först", ((clSpell)m.Spell[0]).Comment);
			Assert.Equal(Monday.AddDays(1), ((clSpell)m.Spell[0]).FromTime.Date);
			m.FindForm().Dispose();
		}

		// ---- Through the Company window, which feeds, saves and sums its calendars ----

		static Company OpenCompany(StartMDI mdi, int userId, DateTime day)
		{
			mdi.Show();
			Company c = (Company)mdi.MdiChildren[0];
			FormDriver.Get<DateTimePicker>(c, "picDate").Value = day;
			TreeView tree = FormDriver.Get<TreeView>(c, "CompanyList");
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(o => o.Nodes.Cast<TreeNode>()).SelectMany(co => co.Nodes.Cast<TreeNode>())
				.Single(n => ((Company.nodeinfo)n.Tag).userId == userId);
			return c;
		}

		[Fact]
		public void MovedAndDeletedSpellsAreKeptWhenSaved()
		{
			AddCompany(9703, "Flytta AB");
			AddUser(97031, 9703, "Fia", "Flytta");
			AddSpell(97131, 9703, 97031, Monday.AddHours(8), Monday.AddHours(16));
			AddSpell(97132, 9703, 97031, Monday.AddDays(3).AddHours(8), Monday.AddDays(3).AddHours(12));
			AddSpell(97133, 9703, 97031, Monday.AddDays(2).AddHours(8), Monday.AddDays(2).AddHours(12));
			AddSpell(97134, 9703, 97031, Monday.AddDays(4).AddHours(8), Monday.AddDays(4).AddHours(12));
			AddSpell(97135, 9703, 97031, Monday.AddDays(5).AddHours(8), Monday.AddDays(5).AddHours(10));
			AddSpell(97136, 9703, 97031, Monday.AddDays(2).AddHours(18), Monday.AddDays(2).AddHours(19));
			bool snap = StartMDI.settings.SnapToGrid;
			StartMDI mdi = new StartMDI();
			Company c = null;
			using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.No))
				try
				{
					c = OpenCompany(mdi, 97031, Monday);
					WeeklyCalendar w = FormDriver.Get<WeeklyCalendar>(c, "weeklyCalendar1");
					w.Refresh();
					ArrayList spells = w.Spell;

					// Week, free position: Monday's spell to Tuesday about 10:05; Thursday's deleted.
					StartMDI.settings.SnapToGrid = false;
					Drag(w, At(spells, Monday.AddHours(8)), new Point(w.ClientRectangle.Width / 8 * 2 + 10, Y(w, 10, 5)));
					Menu(w, At(spells, Monday.AddDays(3).AddHours(8)), "CalenderToolStripMenuItem_Click");
					// Friday's to the last half minute of an hour; Saturday's below the grid, into Sunday's first hour.
					float perMinute = (w.Height - 40) / 1440.0f;
					int lastHalfMinute = Enumerable.Range(40, w.Height - 40).First(y => (y - 40) / perMinute % 60 >= 59.5f);
					Drag(w, At(spells, Monday.AddDays(4).AddHours(8)), new Point(w.ClientRectangle.Width / 8 * 5 + 10, lastHalfMinute));
					Drag(w, At(spells, Monday.AddDays(5).AddHours(8)), new Point(w.ClientRectangle.Width / 8 * 6 + 10, w.Height + 2));
					FormDriver.Raise(c, "btnSaveAllSpellsInCalender_Click");
					DateTime moved = (DateTime)DatabaseFixture.Scalar("SELECT FromTime FROM Spells WHERE SpellId = 97131");
					Assert.Equal(Monday.AddDays(1), moved.Date);
					Assert.InRange(moved.TimeOfDay.TotalMinutes, 10 * 60 + 3, 10 * 60 + 7);
					Assert.Equal(moved.AddHours(8), (DateTime)DatabaseFixture.Scalar("SELECT ToTime FROM Spells WHERE SpellId = 97131"));
					Assert.Equal(0, (int)DatabaseFixture.Scalar("SELECT count(*) FROM Spells WHERE SpellId = 97132"));
					Assert.Equal(59, ((DateTime)DatabaseFixture.Scalar("SELECT FromTime FROM Spells WHERE SpellId = 97134")).Minute);
					Assert.InRange((DateTime)DatabaseFixture.Scalar("SELECT FromTime FROM Spells WHERE SpellId = 97135"), Monday.AddDays(6), Monday.AddDays(6).AddMinutes(10));

					// Day of Wednesday 12 March, snapped to the quarter: 13:05 becomes 13:00 that day.
					StartMDI.settings.SnapToGrid = true;
					FormDriver.Get<DateTimePicker>(c, "picDate").Value = Monday.AddDays(2);
					FormDriver.Raise(c, "changeToDay");
					DailyCalendar d = FormDriver.Get<DailyCalendar>(c, "dailyCalendar1");
					d.Refresh();
					Drag(d, At(d.Spell, Monday.AddDays(2).AddHours(8)), new Point(100, Y(d, 13, 5)));
					// 23:55 snaps to the next day's midnight.
					Drag(d, At(d.Spell, Monday.AddDays(2).AddHours(18)), new Point(100, Y(d, 23, 55)));
					FormDriver.Raise(c, "btnSaveAllSpellsInCalender_Click");
					Assert.Equal(Monday.AddDays(3), (DateTime)DatabaseFixture.Scalar("SELECT FromTime FROM Spells WHERE SpellId = 97136"));
					Assert.Equal(Monday.AddDays(2).AddHours(13), (DateTime)DatabaseFixture.Scalar("SELECT FromTime FROM Spells WHERE SpellId = 97133"));
					Assert.Equal(Monday.AddDays(2).AddHours(17), (DateTime)DatabaseFixture.Scalar("SELECT ToTime FROM Spells WHERE SpellId = 97133"));
					Assert.Empty(a.Shown);
				}
				finally
				{
					// The Company window keeps its view in the user's settings: back to the week.
					if (c != null) FormDriver.Raise(c, "changeToWeek");
					StartMDI.settings.SnapToGrid = snap;
					mdi.Dispose();
				}
		}

		[Fact]
		public void SpellMeterShowsThePlannedHoursOfTheWeek()
		{
			AddCompany(9704, "Mätare AB");
			AddUser(97041, 9704, "Maja", "Mätare");
			AddSpell(97141, 9704, 97041, Monday.AddHours(8), Monday.AddHours(16), "12:00", "12:30");
			AddSpell(97142, 9704, 97041, Monday.AddDays(1).AddHours(8), Monday.AddDays(1).AddHours(12));
			StartMDI mdi = new StartMDI();
			using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.No))
				try
				{
					Company c = OpenCompany(mdi, 97041, Monday);
					SpellMeter meter = FormDriver.Get<SpellMeter>(c, "spellMeter1");
					meter.Refresh();

					// 12 hours planned, 11.5 worked against 40 a week: 11.5 - 40 shown, the mark at 29 % / 2.
					Assert.Equal("12,00", FormDriver.Get<Label>(c, "tbSumTime").Text);
					Assert.Equal("11,50", FormDriver.Get<Label>(c, "tbRealTime").Text);
					Assert.Equal("0,50", FormDriver.Get<Label>(c, "tbSumBreaks").Text);
					Assert.Equal(string.Format("{0:f2}", 11.5 - 40), meter.DisplayValue);
					Assert.Equal(meter.DisplayValue, FormDriver.Get<Label>(meter, "lblProc").Text);
					Assert.Equal(14, meter.SpellLevel);
					Assert.True(meter.Visible);
					Assert.Empty(a.Shown);
				}
				finally
				{
					mdi.Dispose();
				}
		}
	}
}
