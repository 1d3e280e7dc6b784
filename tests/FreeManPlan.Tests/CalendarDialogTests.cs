/*
 * Tests drive the spell dialogs (NewSpells, RepetableSpell, ShowSpellProperties, Validation) as
 * shown forms: they fill the controls through FormDriver and raise their click handlers, then
 * check the stored rows and how the calendars draw the result. Each test first inserts its own
 * company, users, resources and rules with the helpers imported from CalendarTests. Ids lie in
 * 9700-9799 and from 97000, so tests sharing the "Database" collection do not read each other's
 * rows. Message boxes are caught by FormDriver.Answer, whose Shown list lets a test require no box
 * or exactly one.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static se.alvotix.FreeManPlan.Tests.CalendarTests;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The spell dialogs of the calendars as the Company window opens them: a new spell,
	/// a repeat rule, a spell's properties and the validation of all spells. Companies 9700-9799.
	/// </summary>
	[Collection("Database")]
	public class CalendarDialogTests
	{
		/// <summary>
		/// The fixture is not used in the body; taking it as a parameter makes xUnit supply the
		/// "Database" collection's shared fixture before any of these tests run.
		/// </summary>
		public CalendarDialogTests(DatabaseFixture db) { }

		[Fact]
		public void NewSpellsForAnEmployeeAndAResourceAreStoredAndShowInTheWeek()
		{
			AddCompany(9700, "Nytt pass AB");
			AddUser(97001, 9700, "Nils", "Nyman");
			DatabaseFixture.Scalar("INSERT INTO Resourses (ResId,CompanyId,ResName,ChemeColor) VALUES (97070,9700,'Bil 1','255,40,50,60')");
			DatabaseFixture.Scalar("INSERT INTO Customers (CustId,CompanyId,CompanyName) VALUES (97060,9700,'Kund AB')");
			DatabaseFixture.Scalar("INSERT INTO Period (PeriodId,CompanyId,Name,FromTime,ToTime,Break1FromTime,Break1ToTime) VALUES (97050,9700,'Dag','08:00','16:00','12:00','12:30')");
			// Monday is 10 March 2031, so tuesday is 11 March and thursday 13 March, both inside
			// the week that Week(…, Monday) reads.
			DateTime tuesday = Monday.AddDays(1), thursday = Monday.AddDays(3);

			// For the employee, from the period "Dag" with its break, for a customer.
			NewSpells ns = new NewSpells(new Company.nodeinfo { comId = 9700, userId = 97001, nodeType = ManPlanType.ManPlanUser }, tuesday);
			ns.Show();
			// Picking period 97050 gives the spell 08:00-16:00 and the 12:00-12:30 break; the
			// asserts after both saves check this.
			FormDriver.Get<ComboBox>(ns, "cbSpells").SelectedValue = 97050;
			FormDriver.Get<ComboBox>(ns, "dbPickCustomer").SelectedValue = 97060;
			FormDriver.Get<TextBox>(ns, "tbComment").Text = "Nycklar i receptionen";
			FormDriver.Raise(ns, "btnSave_Click");
			// A save that succeeds hides the dialog; the refusal test below checks that it stays
			// visible instead.
			Assert.False(ns.Visible);

			// For the resource, 18-22 set by hand.
			NewSpells nr = new NewSpells(new Company.nodeinfo { comId = 9700, resId = 97070, nodeType = ManPlanType.Resource }, thursday);
			nr.Show();
			FormDriver.Get<NumericUpDown>(nr, "fromOur").Value = 18;
			FormDriver.Get<NumericUpDown>(nr, "toOur").Value = 22;
			FormDriver.Raise(nr, "btnSave_Click");

			// Single also proves that the resource spell saved for the same company is not among
			// the employee's spells.
			clSpell emp = (clSpell)Week(97001, Monday).Cast<clSpell>().Single();
			Assert.Equal(new[] { tuesday.AddHours(8), tuesday.AddHours(16) }, new[] { emp.FromTime, emp.ToTime });
			Assert.Equal(new[] { "12:00", "12:30", "Kund AB", "Nycklar i receptionen" }, new[] { emp.Break1FromTime, emp.Break1ToTime, emp.Customer, emp.Comment });

			// "Ändra" on the calendar's spell (which carries its period) shows the hours set by hand, not the period's.
			emp.PeriodId = 97050;
			// These hours stand in for a spell moved to 9-17 in the calendar; the edit dialog must
			// show 9 and 17, not the period's 8 and 16.
			emp.FromTime = tuesday.AddHours(9);
			emp.ToTime = tuesday.AddHours(17);
			using (NewSpells edit = new NewSpells(emp))
			{
				edit.Show();
				Assert.Equal(new decimal[] { 9, 17 }, new[] { FormDriver.Get<NumericUpDown>(edit, "fromOur").Value, FormDriver.Get<NumericUpDown>(edit, "toOur").Value });
			}
			DateTime from = new DateTime(), to = new DateTime();
			// getDatesInWeek fills from and to through ref with the bounds of Monday's week; the
			// resource's spells are read here because Week reads only an employee's spells.
			new ClCalendarHelper().getDatesInWeek(Monday, ref from, ref to);
			ArrayList resSpells = Numbered(new clSpells().getSpellsForResourse(97070, from, to));
			clSpell res = resSpells.Cast<clSpell>().Single();
			Assert.Equal(new[] { thursday.AddHours(18), thursday.AddHours(22) }, new[] { res.FromTime, res.ToTime });
			// A spell saved for a resource has EmpId 0.
			Assert.Equal(0, res.EmpId);

			// Each shows in its day of the week, at its time.
			WeeklyCalendar w = ShowWeek(Monday, Week(97001, Monday));
			clSpell drawn = (clSpell)w.Spell[0];
			// Column divides X by one eighth of the width, where column 0 is the hour scale, so
			// Tuesday is 2 and Thursday 4.
			Assert.Equal(2, Column(w, drawn));
			// One pixel either way allows for the rounding in Y, which puts 08:00 at 40 + (height
			// - 40) / 1440 * 480.
			Assert.InRange(drawn.Pos.Y, Y(w, 8, 0) - 1, Y(w, 8, 0) + 1);
			w.Spell = resSpells;
			w.Refresh();
			Assert.Equal(4, Column(w, res));
			w.FindForm().Dispose();
		}

		[Fact]
		public void NewSpellWithoutEmployeeOrResourceIsRefused()
		{
			AddCompany(9707, "Inget pass AB");
			AddUser(97071, 9707, "Ingrid", "Ingen");
			NewSpells ns = new NewSpells(new Company.nodeinfo { comId = 9707, userId = 97071, nodeType = ManPlanType.ManPlanUser }, Monday);
			ns.Show();
			// As the test name and the refusal below show, index 0 of dbPickEmp leaves the spell
			// with no employee.
			FormDriver.Get<ComboBox>(ns, "dbPickEmp").SelectedIndex = 0;
			FormDriver.Get<NumericUpDown>(ns, "toOur").Value = 10;
			using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.OK))
			{
				FormDriver.Raise(ns, "btnSave_Click");
				// The box text is split once at ": ", and the part after it must be text 1240 in
				// the user's language, so whatever comes before the colon is not checked.
				Assert.Equal(new clCulture().getLngString(1240, StartMDI.settings.Language), a.Shown.Single().Split(new[] { ": " }, 2, StringSplitOptions.None)[1]);
			}
			// A refused save keeps the dialog open and stores nothing for the company.
			Assert.True(ns.Visible);
			Assert.Equal(0, (int)DatabaseFixture.Scalar("SELECT count(*) FROM Spells WHERE ComId = 9707"));
			ns.Dispose();
		}

		[Fact]
		public void RepeatableSpellOccursOnItsDaysInTheWeekAndTheMonth()
		{
			AddCompany(9701, "Upprepa AB");
			AddUser(97011, 9701, "Ulf", "Upprepa");

			// Mondays and Wednesdays 7-15, every week from 1 March until 26 March 2031.
			RepetableSpell rp = new RepetableSpell(new Company.nodeinfo { comId = 9701, userId = 97011, nodeType = ManPlanType.ManPlanUser });
			rp.Show();
			FormDriver.Get<NumericUpDown>(rp, "fromOur").Value = 7;
			FormDriver.Get<NumericUpDown>(rp, "toOur").Value = 15;
			FormDriver.Get<CheckBox>(rp, "rbMonday").Checked = true;
			FormDriver.Get<CheckBox>(rp, "rbWednesday").Checked = true;
			FormDriver.Get<DateTimePicker>(rp, "pickFromDate").Value = new DateTime(2031, 3, 1);
			FormDriver.Get<RadioButton>(rp, "rbStopDate").Checked = true;
			FormDriver.Get<DateTimePicker>(rp, "pickDateTo").Value = new DateTime(2031, 3, 26);
			FormDriver.Raise(rp, "btnSave_Click");
			Assert.False(rp.Visible);
			// StopRule 3 goes with a stop date, while the rule ended after a count of weeks stores
			// 2; WeekDay1 and WeekDay3 hold the Monday and Wednesday ticks.
			Assert.Equal(3, (int)DatabaseFixture.Scalar("SELECT StopRule FROM RepeatableSpell WHERE EmpId = 97011 AND WeekDay1 = 1 AND WeekDay3 = 1 AND WeekDay2 = 0"));

			WeeklyCalendar w = ShowWeek(Monday, Week(97011, Monday));
			// Columns 1 and 3 are Monday 10 and Wednesday 12 March.
			Assert.Equal(new[] { 1, 3 }, w.Spell.Cast<clSpell>().Select(sp => Column(w, sp)));
			Assert.All(w.Spell.Cast<clSpell>(), sp => Assert.Equal(SpellType.Rule, sp.SpellType));
			w.FindForm().Dispose();

			// In the month, each day column up to the stop date has its occurrence at 7.
			MonthlyCalendar m = ShowMonth(Monday, Month(97011, Monday));
			// 26 March is itself a Wednesday but is not listed, so the stop date gets no
			// occurrence; the list starts on Monday 3 March, the first ticked day after 1 March.
			Assert.Equal(new[] { 3, 5, 10, 12, 17, 19, 24 }, m.Spell.Cast<clSpell>().Select(sp => sp.FromTime.Day));
			// The month is split into 32 columns, an hour column and then days 1 to 31; with a 904
			// px width each is 28 px, and day 3 lies at 904 - 28 * 29 = 92.
			int width = m.ClientRectangle.Width / 32;
			Assert.All(m.Spell.Cast<clSpell>(), sp => Assert.Equal(new System.Drawing.PointF(m.ClientRectangle.Width - width * (32 - sp.FromTime.Day), Y(m, 7, 0)), sp.Pos));
			m.FindForm().Dispose();
		}

		[Fact]
		public void ARuleStartsOnItsFirstDayAndEndsAfterItsWeeks()
		{
			AddCompany(9709, "Lördag AB");
			AddUser(97091, 9709, "Lars", "Lördag");

			// Saturdays 7-15 from Saturday 19 December 2026, picked at 10:35, ending after one week.
			RepetableSpell rp = new RepetableSpell(new Company.nodeinfo { comId = 9709, userId = 97091, nodeType = ManPlanType.ManPlanUser });
			rp.Show();
			FormDriver.Get<NumericUpDown>(rp, "fromOur").Value = 7;
			FormDriver.Get<NumericUpDown>(rp, "toOur").Value = 15;
			FormDriver.Get<CheckBox>(rp, "rbSaturday").Checked = true;
			// The time of day in the picked date must not move the rule's first day.
			FormDriver.Get<DateTimePicker>(rp, "pickFromDate").Value = new DateTime(2026, 12, 19, 10, 35, 0);
			FormDriver.Get<RadioButton>(rp, "rbStopAfter").Checked = true;
			FormDriver.Get<TextBox>(rp, "tbStopAfterNo").Text = "1";
			FormDriver.Raise(rp, "btnSave_Click");
			// Stop after one week, as tbStopAfterNo "1" asks.
			Assert.Equal(2, (int)DatabaseFixture.Scalar("SELECT StopRule FROM RepeatableSpell WHERE EmpId = 97091"));

			// Its StopDate, 26 December at 10:35, ends it before that day, in the calendar and in the
			// company's list that Validering reads with the time of day alike.
			DateTime[] days = new clSpells().getSpellsForUser(97091, new DateTime(2026, 12, 1), new DateTime(2027, 1, 31)).Cast<clSpell>().Select(sp => sp.FromTime.Date).ToArray();
			// The range runs into January, yet only 19 December is found, so the rule ends within
			// one week.
			Assert.Equal(new[] { new DateTime(2026, 12, 19) }, days);
			// The company list is read from 10:21 on 1 December, a time of day, and must give the
			// same days as the user list.
			Assert.Equal(days, new clSpells().getSpellsForCompany(9709, new DateTime(2026, 12, 1, 10, 21, 0), new DateTime(2027, 1, 31)).Cast<clSpell>().Select(sp => sp.FromTime.Date));
		}

		[Fact]
		public void AnEditedRuleKeepsItsWeeks()
		{
			AddCompany(9711, "Ändra AB");
			AddUser(97112, 9711, "Erik", "Ändra");
			AddRule(97110, 9711, 97112);
			// The rule becomes one that stops after 2 weeks, with a stop date of 15 March and its
			// own break, so it can be checked whether saving keeps these values.
			DatabaseFixture.Scalar("UPDATE RepeatableSpell SET StopRule = 2, StopAfter = 2, StopDate = @p0, Break1FromTime = '11:00', Break1ToTime = '11:30' WHERE RepeatId = 97110", new DateTime(2031, 3, 15));

			// "Ändra" on an occurrence, then "Spara" with nothing changed.
			RepetableSpell rp = new RepetableSpell((clSpell)Week(97112, Monday)[0]);
			rp.Show();
			Assert.Equal("2", FormDriver.Get<TextBox>(rp, "tbStopAfterNo").Text);
			FormDriver.Raise(rp, "btnSave_Click");
			Assert.Equal(2, (int)DatabaseFixture.Scalar("SELECT StopAfter FROM RepeatableSpell WHERE RepeatId = 97110"));
			Assert.Equal(new DateTime(2031, 3, 15), (DateTime)DatabaseFixture.Scalar("SELECT StopDate FROM RepeatableSpell WHERE RepeatId = 97110"));
			// No period was picked again: the rule keeps its break.
			Assert.Equal(new[] { "11:00", "11:30" }, new[] { "Break1FromTime", "Break1ToTime" }.Select(b => DatabaseFixture.Scalar("SELECT " + b + " FROM RepeatableSpell WHERE RepeatId = 97110")));
		}

		[Fact]
		public void PropertiesShowTimesBreaksCustomerAndComment()
		{
			AddCompany(9708, "Egenskap AB");
			AddUser(97081, 9708, "Pia", "Egen");
			DatabaseFixture.Scalar("INSERT INTO Customers (CustId,CompanyId,CompanyName) VALUES (97068,9708,'Kund AB')");
			AddSpell(97181, 9708, 97081, Monday.AddHours(8), Monday.AddHours(16), "12:00", "12:30");
			DatabaseFixture.Scalar("UPDATE Spells SET CustId = 97068, Comment = 'Ring först' WHERE SpellId = 97181");
			WeeklyCalendar w = ShowWeek(Monday, Week(97081, Monday));

			// As Company's ShowProperies handler opens it for the selected spell.
			ShowSpellProperties props = null;
			// The calendar raises ShowProperies with the selected spell, and the dialog is built
			// from it here.
			w.ShowProperies += (s, sp) => props = new ShowSpellProperties(sp);
			Menu(w, (clSpell)w.Spell[0], "egenskaperToolStripMenuItem_Click");
			// Times show as yyyy-MM-dd HH:mm, the break as "from - to", and tbSpellName as the
			// employee's first name.
			Assert.Equal(new[] { "2031-03-10 08:00", "2031-03-10 16:00", "12:00 - 12:30", "Kund AB", "Ring först", "Pia" },
				new[] { "tbFromTime", "tbToTime", "tbBreak1", "tbCustomer", "tbComment", "tbSpellName" }.Select(l => FormDriver.Get<Label>(props, l).Text));
			props.Dispose();
			w.FindForm().Dispose();
		}

		[Fact]
		public void ValidationWarnsOfOverlappingSpellsOnly()
		{
			AddCompany(9790, "Validering AB");
			AddUser(97901, 9790, "Vera", "Överlapp");
			AddUser(97902, 9790, "Vilhelm", "Efter");
			// The spells start tomorrow because this test sets no date range, unlike the resource
			// test below.
			DateTime day = DateTime.Today.AddDays(1);
			AddSpell(97991, 9790, 97901, day.AddHours(8), day.AddHours(16), "12:00", "12:30");
			// Vera's spells overlap from 12 to 16; Vilhelm's 8-12 and 13-17 only follow each
			// other.
			AddSpell(97992, 9790, 97901, day.AddHours(12), day.AddHours(18), "15:00", "15:30");
			AddSpell(97993, 9790, 97902, day.AddHours(8), day.AddHours(12));
			AddSpell(97994, 9790, 97902, day.AddHours(13), day.AddHours(17));
			// Eight days running from the next day: the first two spells have no 24-hour rest in their week.
			AddUser(97903, 9790, "Vide", "Vila");
			// Vide gets eight days running, 8-16 each, from day + 1 to day + 8.
			for (int i = 1; i <= 8; i++)
				AddSpell(97994 + i, 9790, 97903, day.AddDays(i).AddHours(8), day.AddDays(i).AddHours(16), "12:00", "12:30");
			Validation v = new Validation();
			v.Show();
			using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.OK))
			{
				FormDriver.Raise(v, "btnStartValidate_Click");
				Assert.Empty(a.Shown);
			}
			// Column 0 of dt holds the kind of finding, and 1 is overlap. Single allows one
			// overlap row for the company, so Vilhelm's back-to-back spells raise none.
			DataRow overlap = FormDriver.Get<DataTable>(v, "dt").Rows.Cast<DataRow>().Single(r => (string)r[2] == "Validering AB" && (int)r[0] == 1);
			Assert.Equal("Vera Överlapp", overlap[6]);
			Assert.Equal("12:00", overlap[4]);
			// Two rows of kind 6, both Vide's.
			Assert.Equal(new[] { "Vide Vila", "Vide Vila" }, FormDriver.Get<DataTable>(v, "dt").Rows.Cast<DataRow>().Where(r => (string)r[2] == "Validering AB" && (int)r[0] == 6).Select(r => r[6]));
			// The grid has the company name in cell 3, while dt has it in column 2.
			Assert.Contains(FormDriver.Get<DataGridView>(v, "dgValidationResult").Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[3].Value == "Validering AB");
			v.Dispose();
		}

		[Fact]
		public void ValidationListsTheDaysOfAResourcesRule()
		{
			AddCompany(9791, "Liftregel AB");
			DatabaseFixture.Scalar("INSERT INTO Resourses (ResId,CompanyId,ResName,ChemeColor) VALUES (97971,9791,'Lift 1','255,40,50,60')");
			// Employee 0 makes a rule that belongs to no one until ResId ties it to the lift.
			AddRule(97191, 9791, 0);
			DatabaseFixture.Scalar("UPDATE RepeatableSpell SET ResId = 97971 WHERE RepeatId = 97191");
			Validation v = new Validation();
			v.Show();
			FormDriver.Get<DateTimePicker>(v, "dtPickFrom").Value = Monday;
			// The range is Monday to Sunday of the test week.
			FormDriver.Get<DateTimePicker>(v, "dtPickTo").Value = Monday.AddDays(6);
			using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.OK))
			{
				FormDriver.Raise(v, "btnStartValidate_Click");
				Assert.Empty(a.Shown);
			}
			// Its Monday and Wednesday, eight hours with no break.
			Assert.Equal(new[] { "31-03-10", "31-03-12" }, FormDriver.Get<DataTable>(v, "dt").Rows.Cast<DataRow>().Where(r => (string)r[2] == "Liftregel AB" && (int)r[0] == 3).Select(r => (string)r[3]));
			v.Dispose();
		}
	}
}
