/*
 * These tests open the Company window through StartMDI and drive it like a user. They set
 * controls, and they raise private handlers by name with FormDriver.Raise. F reads private fields,
 * and S runs SQL through DatabaseFixture.Scalar. Database rows are the ground truth, checked after
 * each action. Dialogs come up inside FormDriver.Answer scopes, whose Shown list the tests check.
 * Company 9900 is seeded once per test run and then shared, so tests add their own spells on
 * different dates. Tests that close the window change the saved FormSettings, so they call Forget
 * in finally to give the next Open a first-run state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The Company window as the program opens it at start inside StartMDI, driven as a
	/// user drives it: the tree, node selection, the drop handlers, save and the dialogs its menus
	/// open. Companies 9900-9999; the spells lie in 2031.
	/// </summary>
	[Collection("Database")]
	public class CompanyWindowTests
	{
		/// <summary>
		/// Com is the company, Anna the active employee, Ivar the inactive one, Bil a resource and
		/// Mass an event.
		/// </summary>
		const int Com = 9900, Anna = 9901, Ivar = 9902, Bil = 9903, Mass = 9906;
		/// <summary>
		/// 5 March 2031 is a Wednesday, and the week tests count columns from it.
		/// </summary>
		static readonly DateTime Wednesday = new DateTime(2031, 3, 5);
		/// <summary>
		/// xUnit builds a new instance for each test, so this static flag keeps the seeding inserts
		/// from running twice.
		/// </summary>
		static bool seeded;

		public CompanyWindowTests(DatabaseFixture db)
		{
			if (seeded) return;
			seeded = true;
			// The company sits under organisation 1, which is the node the new-company test
			// selects.
			S("Insert into Company(CompanyId,OrgId,Company,ChemeColor,WorkingHoursInAYear,ManPlanCustomerNo) values(@p0,1,'Testbolaget','255,200,200,255','1800',0)", Com);
			Employee(Anna, Com, "Anna", "Aktiv", 1);
			// ActiveUser 0 makes Ivar the employee that the active-only tree filter hides.
			Employee(Ivar, Com, "Ivar", "Inaktiv", 0);
			S("Insert into Resourses(ResId,CompanyId,ResName,ResDesc,ChemeColor) values(@p0,@p1,'Bil 1','Volvo','255,150,150,250')", Bil, Com);
			S("Insert into Period(PeriodId,CompanyId,Name,FromTime,ToTime,Break1FromTime,Break1ToTime,Break2FromTime,Break2ToTime,Break3FromTime,Break3ToTime,Break4FromTime,Break4ToTime,ShortName)"
				+ " values(9904,@p0,'Dag','08:00','16:30','12:00','12:30','','','','','','','D')", Com);
			S("Insert into Event(EventId,CompanyId,Name,FromTime,ToTime,Project,CustomerId,Description,EventColor,Created,Updated) values(@p0,@p1,'Mässa',@p2,@p3,'',0,'','255,255,255,0',@p2,@p2)",
				Mass, Com, Wednesday.AddHours(9), Wednesday.AddHours(15));
		}

		static void Employee(int id, int com, string first, string last, int active)
		{
			// The last value, @p5, sets ActiveUser. Created and Updated take the current time.
			S("Insert into ManPlanUser(UserId,OrgId,CompanyId,FirstName,LastName,PersonalId,Street,PostalAddress,PostalCode,TelNo,MobilNo,Email,PersonalDesc,Login,Pwd,NrOfLogins,HourSallary,ShareEmp,ChemeColor,Created,Updated,WorkingHoursInAWeek,WebUserId,IsSynchronized,InaccessibleCode,ActiveUser)"
				+ " values(@p0,1,@p1,@p2,@p3,'','','','','','','','','','',0,0,0,'255,120,200,120',@p4,@p4,'40',0,0,0,@p5)", id, com, first, last, DateTime.Now, active);
		}

		/// <summary>Puts the window's saved state back to that of a first run.</summary>
		static void Forget()
		{
			// Dates before 1900 are not used, so 1 January 1900 serves as the first-run selected
			// date.
			FormSettings f = new FormSettings { SelectedDate = new DateTime(1900, 1, 1), CalenderPeriodView = CalenderPeriod.Week, CalendarViewType = CalendarView.Calendar };
			f.DragAndDropSpellType = DragAndDropType.Exact;
			f.FilterCalendarView = FilterType.Spell;
			f.FormSize = new Size(900, 650);
			f.FormLocation = Point.Empty;
			// Saving persists these values, and the next Open reads them.
			f.Save();
		}

		static object S(string sql, params object[] values) { return DatabaseFixture.Scalar(sql, values); }
		static T F<T>(object form, string name) { return FormDriver.Get<T>(form, name); }

		/// <summary>The program's start: StartMDI opens the Company window when it loads.</summary>
		static Company Open(out StartMDI mdi)
		{
			// Show runs the MDI window's Load, and DoEvents lets it finish. Single throws unless
			// exactly one Company child was opened.
			mdi = new StartMDI();
			mdi.Show();
			Application.DoEvents();
			return mdi.MdiChildren.OfType<Company>().Single();
		}

		/// <summary>
		/// The walk is depth-first, parent before children, so Node can search the whole tree.
		/// </summary>
		static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			foreach (TreeNode n in nodes)
			{
				yield return n;
				foreach (TreeNode m in All(n.Nodes)) yield return m;
			}
		}

		static TreeNode Node(Company c, ManPlanType type, int id)
		{
			return All(F<TreeView>(c, "CompanyList").Nodes).FirstOrDefault(n =>
			{
				Company.nodeinfo i = (Company.nodeinfo)n.Tag;
				// The id is compared field by field according to the node type. ResourceGroup and
				// Company nodes both match on comId, so Select(ResourceGroup, Com) finds the group
				// under the company.
				return i.nodeType == type && id == (type == ManPlanType.ManPlanUser ? i.userId : type == ManPlanType.Resource ? i.resId : type == ManPlanType.Organisation ? i.orgId : i.comId);
			});
		}

		/// <summary>Clicks a node and the date picker, as a user picks them.</summary>
		static void Select(Company c, ManPlanType type, int id, DateTime? date = null)
		{
			// Setting SelectedNode and Value fires the same change events as a click. DoEvents
			// lets the work they post run before the test reads the result.
			F<TreeView>(c, "CompanyList").SelectedNode = Node(c, type, id);
			if (date != null) F<DateTimePicker>(c, "picDate").Value = date.Value;
			Application.DoEvents();
		}

		static List<clSpell> Spells(Company c, string calendar)
		{
			object cal = F<object>(c, calendar);
			// The calendar's Spell property is an ArrayList, read through reflection.
			return ((System.Collections.ArrayList)cal.GetType().GetProperty("Spell").GetValue(cal)).Cast<clSpell>().ToList();
		}

		/// <summary>Drops the dragged node on the calendar at the given point of it.</summary>
		static void Drop(Company c, string calendar, int x, int y)
		{
			Point p = F<Control>(c, calendar).PointToScreen(new Point(x, y));
			// The event carries screen coordinates and no data object, so the tests select the
			// node to drop before calling Drop.
			FormDriver.Raise(c, calendar + "_DragDrop", new DragEventArgs(null, 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.Move));
		}

		static object Spell(int com, int emp, int res, DateTime from)
		{
			return S("Select ToTime from Spells where ComId = @p0 and EmpId = @p1 and ResId = @p2 and FromTime = @p3", com, emp, res, from);
		}

		static string Lang(int nr) { return new clCulture().getLngString(nr, StartMDI.settings.Language); }

		/// <summary>A spell of eight hours made beside the window; its id is the next free one.</summary>
		static int AddSpell(int emp, DateTime from)
		{
			// The id is the highest existing one plus one, so with a maximum of 41 the new spell
			// gets 42. ResId 0 makes it an employee spell.
			int id = Convert.ToInt32(S("Select coalesce(max(SpellId), 0) + 1 from Spells"));
			S("Insert into Spells(SpellId,ComId,ResId,EmpId,CustId,FromTime,ToTime,Break1FromTime,Break1ToTime,Break2FromTime,Break2ToTime,Break3FromTime,Break3ToTime,Break4FromTime,Break4ToTime,Comment,Created,Updated,PeriodId,TypeOfReqId)"
				+ " values(@p0,@p1,0,@p2,0,@p3,@p4,'','','','','','','','','',@p3,@p3,0,0)", id, Com, emp, from, from.AddHours(8));
			return id;
		}

		/// <summary>Moves a spell one day on in the week calendar with the mouse, as a user drags it.</summary>
		static void MoveADayOn(Company c, int id)
		{
			Control week = F<Control>(c, "weeklyCalendar1");
			// Refresh and DoEvents repaint the week, so sp.Pos holds the spell's drawn position.
			week.Refresh();
			Application.DoEvents();
			clSpell sp = Spells(c, "weeklyCalendar1").Single(s => s.Id == id);
			// The press lands 5 pixels inside the spell, and the release lands one day column to
			// the right. A column is an eighth of the width, so 800 pixels give 100.
			Point from = Point.Round(sp.Pos) + new Size(5, 5), to = from + new Size(week.Width / 8, 0);
			// Down, move and up are raised in that order, as a real drag sends them.
			FormDriver.Raise(week, "WeeklyCalendar_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
			FormDriver.Raise(week, "WeeklyCalendar_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
			FormDriver.Raise(week, "WeeklyCalendar_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
		}

		[Fact]
		public void TheTreeShowsCompaniesEmployeesAndResourcesAndIsRebuilt()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			{
				// As the upgrade does for employees that were there before it; rows put in by other
				// tests without ActiveUser would stop the tree.
				S("Update ManPlanUser set ActiveUser = 1 where ActiveUser is null");
				// The setting is global, so it is saved here and put back after the second
				// rebuild.
				bool onlyActive = StartMDI.settings.ShowOnlyActiveUsers;
				StartMDI.settings.ShowOnlyActiveUsers = false;
				FormDriver.Raise(c, "uppdateraToolStripMenuItem_Click");
				TreeNode company = Node(c, ManPlanType.Company, Com);
				Assert.Equal(ManPlanType.Organisation, ((Company.nodeinfo)company.Parent.Tag).nodeType);
				// The children come in the order employees then Resurser, and the number after
				// each colon is the node's image index.
				Assert.Equal(new[] { "Anna Aktiv:1", "Ivar Inaktiv:6", "Resurser:4" }, company.Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + n.ImageIndex));
				Assert.Equal(3, Node(c, ManPlanType.Resource, Bil).ImageIndex);

				StartMDI.settings.ShowOnlyActiveUsers = true;
				// A resource added behind the window appears only after the tree is rebuilt.
				S("Insert into Resourses(ResId,CompanyId,ResName,ResDesc,ChemeColor) values(9905,@p0,'Bil 2','','255,1,2,3')", Com);
				FormDriver.Raise(c, "uppdateraToolStripMenuItem_Click");
				StartMDI.settings.ShowOnlyActiveUsers = onlyActive;
				Assert.Null(Node(c, ManPlanType.ManPlanUser, Ivar));
				Assert.Equal("Bil 2", Node(c, ManPlanType.Resource, 9905).Text);
				// The extra resource is removed so other tests see only Bil 1.
				S("Delete from Resourses where ResId = 9905");
			}
		}

		[Fact]
		public void AnEmployeeShowsItsPanelAndTheWeeksSpellsInCalendarGridAndSums()
		{
			int id = AddSpell(Anna, Wednesday.AddHours(7));
			// The spell runs 07:00 to 16:00 with a 30-minute break. That gives 9,00 hours in all,
			// 0,50 of breaks and 8,50 worked, written with a decimal comma.
			S("Update Spells set ToTime = @p0, Break1FromTime = '12:00', Break1ToTime = '12:30' where SpellId = @p1", Wednesday.AddHours(16), id);
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			{
				Select(c, ManPlanType.ManPlanUser, Anna, Wednesday);
				Assert.True(F<Control>(c, "weeklyCalendar1").Visible);
				Assert.Contains(F<ListView>(c, "PropertyListView").Items.Cast<ListViewItem>(), i => i.SubItems.Count > 1 && i.SubItems[1].Text == "Anna");
				Assert.Equal(new[] { id }, Spells(c, "weeklyCalendar1").Select(s => s.Id));
				Assert.Equal(1, F<DataGridView>(c, "dgShowSpells").Rows.Count);
				Assert.Equal(new[] { "9,00", "0,50", "8,50" }, new[] { "tbSumTime", "tbSumBreaks", "tbRealTime" }.Select(n => F<Label>(c, n).Text));

				// The properties view hides the calendar, and changeToCalendar brings it back.
				FormDriver.Raise(c, "changeToProperties");
				Assert.True(F<Control>(c, "ucEmployee1").Visible);
				Assert.False(F<Control>(c, "weeklyCalendar1").Visible);
				FormDriver.Raise(c, "changeToCalendar");
				Assert.True(F<Control>(c, "weeklyCalendar1").Visible);
			}
		}

		[Fact]
		public void DayWeekAndMonthAreShownAndMovedByTheArrowsTheDateAndTheWeekNumber()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			{
				DateTimePicker date = F<DateTimePicker>(c, "picDate");
				Select(c, ManPlanType.ManPlanUser, Anna, Wednesday);
				FormDriver.Raise(c, "changeToDay");
				Assert.True(F<Control>(c, "dailyCalendar1").Visible);
				// In the day view, forward moves one day, from 5 to 6 March.
				FormDriver.Raise(c, "navigateForward");
				Assert.Equal(Wednesday.AddDays(1), date.Value.Date);
				FormDriver.Raise(c, "changeToMonth");
				Assert.True(F<Control>(c, "monthlyCalendar1").Visible);
				// In the month view, backwards moves one month, from 6 March to 6 February.
				FormDriver.Raise(c, "navigateBackwards");
				Assert.Equal(new DateTime(2031, 2, 6), date.Value.Date);
				FormDriver.Raise(c, "changeToWeek");
				Assert.True(F<Control>(c, "weeklyCalendar1").Visible);
				// In the week view, forward moves seven days, from 6 to 13 February.
				FormDriver.Raise(c, "navigateForward");
				Assert.Equal(new DateTime(2031, 2, 13), date.Value.Date);
				NumericUpDown week = F<NumericUpDown>(c, "WeekNo");
				week.Focus();
				// Lowering the week number moves both the picker and the calendar back a week, to
				// 6 February.
				week.Value -= 1;
				Assert.Equal(new DateTime(2031, 2, 6), date.Value.Date);
				Assert.Equal(new DateTime(2031, 2, 6), F<WeeklyCalendar>(c, "weeklyCalendar1").ActiveDate.Date);
			}
		}

		[Fact]
		public void TheWeekArrowsCrossTheYearsTurn()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			{
				DateTimePicker date = F<DateTimePicker>(c, "picDate");
				// 28 December 2026 shows week 53, and forward lands on Monday 4 January 2027.
				Select(c, ManPlanType.ManPlanUser, Anna, new DateTime(2026, 12, 28));
				FormDriver.Raise(c, "changeToWeek");
				Assert.Equal(53, F<NumericUpDown>(c, "WeekNo").Value);
				FormDriver.Raise(c, "navigateForward");
				Assert.Equal(new DateTime(2027, 1, 4), F<WeeklyCalendar>(c, "weeklyCalendar1").ActiveDate.Date);
				// For 1 January 2027 the window shows week 1. Backwards then goes seven days, to
				// 25 December, and shows week 52.
				date.Value = new DateTime(2027, 1, 1);
				Assert.Equal(1, F<NumericUpDown>(c, "WeekNo").Value);
				FormDriver.Raise(c, "navigateBackwards");
				Assert.Equal(new DateTime(2026, 12, 25), F<WeeklyCalendar>(c, "weeklyCalendar1").ActiveDate.Date);
				Assert.Equal(52, F<NumericUpDown>(c, "WeekNo").Value);
			}
		}

		[Fact]
		public void TheEventFilterShowsTheCompanysEventsInsteadOfSpells()
		{
			int id = AddSpell(Ivar, Wednesday.AddDays(1).AddHours(8));
			// The car's own spell, and one left by an employee who is gone.
			int car = AddSpell(0, Wednesday.AddDays(2).AddHours(8));
			S("Update Spells set ResId = @p0 where SpellId = @p1", Bil, car);
			// Employee 9909 does not exist, and the assert below checks that its spell brings up
			// no dialog.
			AddSpell(9909, Wednesday.AddDays(2).AddHours(12));
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			using (var a = new FormDriver.Answer(DialogResult.OK))
			{
				Select(c, ManPlanType.Company, Com, Wednesday);
				Assert.Contains(Spells(c, "weeklyCalendar1"), s => s.Id == id && s.SpellType == SpellType.Normal);
				Assert.Equal("Bil 1", Spells(c, "weeklyCalendar1").Single(s => s.Id == car).SpellName);
				Assert.Empty(a.Shown);
				FormDriver.Raise(c, "changeToEvent");
				Assert.Equal(new[] { "Mässa" }, Spells(c, "weeklyCalendar1").Select(s => s.SpellName));
				// The event filter also writes its status text into the MDI window.
				Assert.Equal(Lang(1309), mdi.tbStatus4.Text);
				FormDriver.Raise(c, "changeToSpell");
				Assert.Contains(Spells(c, "weeklyCalendar1"), s => s.Id == id);
			}
		}

		[Fact]
		public void NewCompanyAndEmployeeAreRefusedByTheLicenceAndANewResourceIsOpened()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			using (var a = new FormDriver.Answer(DialogResult.OK))
			{
				Select(c, ManPlanType.Organisation, 1);
				FormDriver.Raise(c, "newComToolStripMenuItem_Click");
				Select(c, ManPlanType.Company, Com);
				FormDriver.Raise(c, "newEmpToolStripMenuItem_Click");
				// Both refusals are expected in order: the new company from the licence text, then
				// the new employee.
				Assert.Equal(new[] { ": Licensen tillåter inte att du skapar fler företag\n Kontakta ManPlan om du vill utöka din licens", "Meddelande: " + Lang(1217) }, a.Shown);
				Assert.False(F<Control>(c, "ucCompany1").Visible || F<Control>(c, "ucEmployee1").Visible);

				Select(c, ManPlanType.ResourceGroup, Com);
				FormDriver.Raise(c, "NewResToolStripMenuItem_Click");
				Assert.True(F<Control>(c, "ucResourses1").Visible);
				// While a new resource is being edited, the date picker is disabled.
				Assert.False(F<DateTimePicker>(c, "picDate").Enabled);
			}
		}

		[Fact]
		public void AResourceAnEmployeeAndACompanyAreDeletedAfterTheQuestion()
		{
			S("Insert into Company(CompanyId,OrgId,Company,ChemeColor,WorkingHoursInAYear,ManPlanCustomerNo) values(9910,1,'Raderas AB','255,1,2,3','1800',0)");
			Employee(9911, 9910, "Rut", "Raderas", 1);
			S("Insert into Resourses(ResId,CompanyId,ResName,ResDesc,ChemeColor) values(9912,9910,'Släp','','255,1,2,3')");
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			using (var a = new FormDriver.Answer(DialogResult.Yes))
			{
				// Each entry holds a node type, an id and the table-and-key part of the check
				// query. The resource and the employee go before their company.
				foreach (object[] n in new[] { new object[] { ManPlanType.Resource, 9912, "Resourses where ResId" }, new object[] { ManPlanType.ManPlanUser, 9911, "ManPlanUser where UserId" }, new object[] { ManPlanType.Company, 9910, "Company where CompanyId" } })
				{
					int asked = a.Shown.Count;
					Select(c, (ManPlanType)n[0], (int)n[1]);
					FormDriver.Raise(c, "DelToolStripMenuItem_Click");
					// Each delete asks exactly one question, ending in "?", and the Yes answer
					// removes the node and the row.
					Assert.Equal(asked + 1, a.Shown.Count);
					Assert.EndsWith("?", a.Shown.Last());
					Assert.Null(Node(c, (ManPlanType)n[0], (int)n[1]));
					Assert.Equal(0, S("Select count(*) from " + n[2] + " = @p0", n[1]));
				}
			}
		}

		[Fact]
		public void DroppingAnEmployeeOrAResourceOnTheWeekPlacesASpellExactlyOrFloatingAndTheSumsFollow()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			using (var a = new FormDriver.Answer(DialogResult.OK))
			{
				Control week = F<Control>(c, "weeklyCalendar1");
				// A day column is an eighth of the width, and the days start in column 1, on
				// Monday.
				int col = week.Width / 8;
				Select(c, ManPlanType.ManPlanUser, Anna, Wednesday.AddDays(7));
				FormDriver.Raise(c, "changeToExactPos");
				// The week of 12 March starts on Monday 10 March, so column 4 is Thursday the
				// 13th. Exact mode ignores the height and places the 08:00 to 16:30 period with
				// its 12:00 break.
				Drop(c, "weeklyCalendar1", col * 4 + col / 2, 60);
				Assert.Equal(new DateTime(2031, 3, 13, 16, 30, 0), Spell(Com, Anna, 0, new DateTime(2031, 3, 13, 8, 0, 0)));
				Assert.Equal("12:00", S("Select Break1FromTime from Spells where EmpId = @p0 and FromTime = @p1", Anna, new DateTime(2031, 3, 13, 8, 0, 0)));

				FormDriver.Raise(c, "changeToFlotingPos");
				// Floating mode reads the time from the height. The calendar starts 40 pixels down
				// and has (Height - 40) / 1440 pixels per minute, so 602 minutes gives 10:02. The
				// spell is saved at 10:00 on Friday the 14th and keeps its 8.5 hours.
				Drop(c, "weeklyCalendar1", col * 5 + col / 2, 40 + (int)((week.Height - 40) / 1440f * 602));
				Assert.Equal(new DateTime(2031, 3, 14, 18, 30, 0), Spell(Com, Anna, 0, new DateTime(2031, 3, 14, 10, 0, 0)));
				// Two spells of 8.5 hours each give 17,00 hours in all, 1,00 of breaks and 16,00
				// worked.
				Assert.Equal(new[] { "17,00", "1,00", "16,00" }, new[] { "tbSumTime", "tbSumBreaks", "tbRealTime" }.Select(n => F<Label>(c, n).Text));

				Select(c, ManPlanType.Resource, Bil);
				FormDriver.Raise(c, "changeToExactPos");
				// Column 1 is Monday 10 March, and this spell belongs to the resource.
				Drop(c, "weeklyCalendar1", col + col / 2, 60);
				Assert.Equal(new DateTime(2031, 3, 10, 16, 30, 0), Spell(Com, 0, Bil, new DateTime(2031, 3, 10, 8, 0, 0)));
				// With the resource selected, the sums and grid count only its own spell.
				Assert.Equal("8,50", F<Label>(c, "tbSumTime").Text);
				Assert.Equal(1, F<DataGridView>(c, "dgShowSpells").Rows.Count);
				Assert.Empty(a.Shown);
			}
		}

		[Fact]
		public void DroppingOnADayOrAMonthAndInsertOnANodePlaceTheSpellOnThatDay()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			using (var a = new FormDriver.Answer(DialogResult.OK))
			{
				DateTime day = new DateTime(2031, 4, 8);
				Select(c, ManPlanType.ManPlanUser, Anna, day);
				FormDriver.Raise(c, "changeToExactPos");
				FormDriver.Raise(c, "changeToDay");
				Control daily = F<Control>(c, "dailyCalendar1");
				// In day view, any point in the body gives the exact period's 08:00 start on the
				// selected day.
				Drop(c, "dailyCalendar1", daily.Width / 4, 60);
				Assert.NotNull(Spell(Com, Anna, 0, day.AddHours(8)));

				FormDriver.Raise(c, "changeToMonth");
				Control month = F<Control>(c, "monthlyCalendar1");
				int w = month.Width / 31;
				// This point, in the month's 31-column layout, is expected to give 3 April.
				Drop(c, "monthlyCalendar1", month.Width - w * 28 + w / 2, 60);
				Assert.NotNull(Spell(Com, Anna, 0, new DateTime(2031, 4, 3, 8, 0, 0)));

				FormDriver.Raise(c, "changeToWeek");
				Control week = F<Control>(c, "weeklyCalendar1");
				// Insert on the tree places a spell under the mouse cursor. Column 7 of the week
				// that holds 8 April is Sunday the 13th.
				Cursor.Position = week.PointToScreen(new Point(week.Width / 8 * 7 + 5, 60));
				FormDriver.Raise(c, "CompanyList_KeyDown", new KeyEventArgs(Keys.Insert));
				Assert.NotNull(Spell(Com, Anna, 0, new DateTime(2031, 4, 13, 8, 0, 0)));
				Assert.Contains(Spells(c, "weeklyCalendar1"), s => s.FromTime == new DateTime(2031, 4, 13, 8, 0, 0));
				Assert.Empty(a.Shown);
			}
		}

		[Fact]
		public void AMovedSpellIsUndoneRedoneSavedWhenLeavingTheNodeAndClosingAsksFirst()
		{
			DateTime monday = new DateTime(2031, 5, 5);
			int id = AddSpell(Anna, monday.AddHours(8));
			// The comment lets the test check that undo and redo keep the spell's other fields.
			S("Update Spells set Comment = 'Ring först' where SpellId = @p0", id);
			StartMDI mdi;
			Company c = Open(out mdi);
			try
			{
				using (mdi)
				{
					using (var a = new FormDriver.Answer(DialogResult.Yes))
					{
						Select(c, ManPlanType.ManPlanUser, Anna, monday);
						MoveADayOn(c, id);
						Func<DateTime> day = () => Spells(c, "weeklyCalendar1").Single(s => s.Id == id).FromTime.Date;
						Assert.Equal(monday.AddDays(1), day());
						Func<string> comment = () => Spells(c, "weeklyCalendar1").Single(s => s.Id == id).Comment;
						FormDriver.Raise(c, "btnUndo_Click");
						Assert.Equal(monday, day());
						Assert.Equal("Ring först", comment());
						FormDriver.Raise(c, "btnRedo_Click");
						Assert.Equal(monday.AddDays(1), day());
						Assert.Equal("Ring först", comment());
						// Leaving the node with an unsaved move asks question 1148. Yes saves the
						// move, which the database check then shows.
						Select(c, ManPlanType.Resource, Bil);
						Assert.Equal(new[] { "Meddelande: " + Lang(1148) }, a.Shown);
					}
					Assert.Equal(monday.AddDays(1), ((DateTime)S("Select FromTime from Spells where SpellId = @p0", id)).Date);
					using (var a = new FormDriver.Answer(DialogResult.No))
					{
						Select(c, ManPlanType.ManPlanUser, Anna);
						MoveADayOn(c, id);
						// Closing asks the same question, and No leaves the database at the
						// Tuesday saved before.
						c.Close();
						Assert.Equal(new[] { "Meddelande: " + Lang(1148) }, a.Shown);
					}
					Assert.Equal(monday.AddDays(1), ((DateTime)S("Select FromTime from Spells where SpellId = @p0", id)).Date);
				}
			}
			finally
			{
				// Closing saved the window's settings, so they are reset for the tests that
				// follow.
				Forget();
			}
		}

		[Fact]
		public void TheMenusAndToolBarsOpenTheirDialogsForTheNodeAndTheCalendarReloads()
		{
			DateTime day = new DateTime(2031, 6, 4);
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
			using (var a = new FormDriver.Answer(DialogResult.Cancel))
			{
				Select(c, ManPlanType.ManPlanUser, Anna, day);
				// A spell added while the dialog is open must show up once the dialog closes and
				// the calendar reloads.
				int id = AddSpell(Anna, day.AddHours(6));
				FormDriver.Raise(c, "openNewSpellDlg");
				Assert.Contains(Spells(c, "weeklyCalendar1"), s => s.Id == id);
				id = AddSpell(Anna, day.AddDays(1).AddHours(6));
				FormDriver.Raise(c, "openNewRepeatableDlg");
				Assert.Contains(Spells(c, "weeklyCalendar1"), s => s.Id == id);
				foreach (string handler in new[] { "printSchema_Click", "skickaSMSToolStripMenuItem_Click", "btnPrintAllSpellsInCalender_Click", "sparaSomChemamallToolStripMenuItem_Click", "validateScheme" })
					FormDriver.Raise(c, handler);

				Select(c, ManPlanType.Company, Com, Wednesday);
				// The new-event button stays disabled until the event filter is on.
				Assert.False(F<ToolStripButton>(c, "newEvent").Enabled);
				FormDriver.Raise(c, "changeToEvent");
				clSpell mass = Spells(c, "weeklyCalendar1").Single(s => s.Id == Mass);
				S("Update Event set Name = 'Stor mässa' where EventId = @p0", Mass);
				// The private change handler is called directly with the event as a spell, and it
				// reloads the renamed event.
				c.GetType().GetMethod("weeklyCalendar1_ChangeEvent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, new object[] { c, mass });
				Assert.Equal("Stor mässa", Spells(c, "weeklyCalendar1").Single(s => s.Id == Mass).SpellName);
				FormDriver.Raise(c, "changeToSpell");
				FormDriver.Raise(c, "syncaAnvändareMedWebbenToolStripMenuItem_Click");
				FormDriver.Raise(c, "meddelandenToolStripMenuItem_Click");
				// The messages window opens for the selected company.
				Assert.Equal(Com, mdi.MdiChildren.OfType<showMessages>().Single().ObjId);
				Assert.Single(mdi.MdiChildren.OfType<Validation>());
				Assert.Equal(new[] { "Skapa / Ändra pass", "Återkommande arbetspass", "Schema för Anna Aktiv", "Skicka SMS", "Print", "Administrera schemamallar", "Event",
					"Synkronisera användare mellan klient och planweb.example" }, a.Shown.Select(t => t.TrimEnd(' ', ':')));
			}
		}

		[Fact]
		public void TheWindowRemembersItsSizeDateAndViewsBetweenRuns()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			try
			{
				using (mdi)
				{
					Select(c, ManPlanType.ManPlanUser, Anna, new DateTime(2031, 7, 9));
					FormDriver.Raise(c, "changeToMonth");
					FormDriver.Raise(c, "changeToFlotingPos");
					FormDriver.Raise(c, "changeToProperties");
					// This size, the date and the active views are written when the window closes.
					c.Size = new Size(850, 600);
					c.Close();
				}
				c = Open(out mdi);
				using (mdi)
				{
					Assert.Equal(new DateTime(2031, 7, 9), F<DateTimePicker>(c, "picDate").Value.Date);
					Assert.Equal(new Size(850, 600), c.Size);
					// After reopening, the buttons of the remembered month, floating and
					// properties views are disabled, because those views are already active.
					Assert.False(F<ToolStripButton>(c, "showMonth").Enabled || F<ToolStripButton>(c, "floatingPos").Enabled || F<ToolStripButton>(c, "ShowProperties").Enabled);
					Assert.Equal(new[] { Lang(1111), Lang(1056) }, new[] { mdi.tbStatus2.Text, mdi.tbStatus3.Text });
				}
			}
			finally
			{
				Forget();
			}
		}

		[Fact]
		public void TheNewerVersionOnTheWebServiceShowsTheNewVersionLink()
		{
			StartMDI mdi;
			Company c = Open(out mdi);
			using (mdi)
				Assert.True(F<LinkLabel>(c, "lblNewVersion").Visible);
		}
	}
}
