/*
 * Builds a company with spells, a weekly rule and an event booking, then checks what ReportViewer
 * shows for a period. Report opens the window, picks the company and dates, and clicks the show
 * button twice: once grouped by employee, once by resource. After each click it reads the rows of
 * the viewer's data tab as "name|resource|from" strings. An Answer with OK stays active the whole
 * time, and Report asserts that no dialog opened. The remaining tests isolate two of the rules:
 * how a weekly rule is spread over a period, and that a period with nothing in it gives no rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The report window: a company's spells, rules and event bookings for a period, as
	/// the viewer shows them. Companies 9400-9499, users, resources, spells and events from 94000.
	/// </summary>
	[Collection("Database")]
	public class ReportTests
	{
		/// <summary>
		/// Takes the Database collection's fixture but uses only its static Scalar.
		/// </summary>
		public ReportTests(DatabaseFixture db) { }

		static void AddCompanyAndUser(int comId, int userId)
		{
			// The company is named "Rapport " plus its id, and the user is Anna Berg.
			DatabaseFixture.Scalar("INSERT INTO Company (CompanyId,OrgId,Company,ChemeColor) VALUES (@p0,1,@p1,'255,1,2,3')", comId, "Rapport " + comId);
			DatabaseFixture.Scalar("INSERT INTO ManPlanUser (UserId,OrgId,CompanyId,WebUserId,FirstName,LastName,ChemeColor,Created,Updated) " +
				"VALUES (@p0,'1',@p1,'0','Anna','Berg','200,10,20,30',@p2,@p2)", userId, comId, DateTime.Now);
		}

		// The statement Company.WeekDragDrop.cs saves a spell with.
		static void AddSpell(int id, int comId, int resId, int empId, DateTime from, DateTime to)
		{
			DatabaseFixture.Scalar("Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) " +
				"values(@p0,@p1,@p2,@p3,'0','0','0',@p4,@p5,'','','','','','','','',@p6,@p6)", id, comId, resId, empId, from, to, DateTime.Now);
		}

		// A rule as RepetableSpell saves it: every Monday 8-16 from 2031-01-01, without end.
		static void AddMondayRule(int comId, int userId)
		{
			// SaveSpell(true, 0) must report success, or the test fails here, before any report is
			// drawn.
			clRepSpell rule = new clRepSpell();
			rule.ComId = comId;
			rule.EmpId = userId;
			rule.FromTime = new DateTime(2031, 1, 1, 8, 0, 0);
			rule.ToTime = new DateTime(2031, 1, 1, 16, 0, 0);
			rule.WeekDay1 = true;
			rule.RepeatEveryNoWeek = 1;
			rule.StartFromDate = new DateTime(2031, 1, 1);
			rule.StopRule = 1;
			rule.EndDate = rule.StartFromDate;
			Assert.True(rule.SaveSpell(true, 0));
		}

		/// <summary>
		/// Opens the report window, picks the company and the period (the pickers keep the time of
		/// day the window opened with), clicks "Visa rapport" once per grouping and returns the rows
		/// the viewer shows, as "name|resource|from".
		/// </summary>
		static string[][] Report(int comId, DateTime from, DateTime to)
		{
			using (ReportViewer form = new ReportViewer())
			using (FormDriver.Answer answer = new FormDriver.Answer(DialogResult.OK))
			{
				form.Show();
				ListView companies = FormDriver.Get<ListView>(form, "lvCompanies");
				// Single throws unless exactly one company item has the id as its Tag.
				companies.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == comId.ToString()).Selected = true;
				DateTimePicker pickFrom = FormDriver.Get<DateTimePicker>(form, "dateTimePickerFrom");
				DateTimePicker pickTo = FormDriver.Get<DateTimePicker>(form, "dateTimePickerTo");
				// Both pickers take dateTimePickerTo's time of day, read before it is changed.
				pickFrom.Value = from.Date + pickTo.Value.TimeOfDay;
				pickTo.Value = to.Date + pickTo.Value.TimeOfDay;
				string[][] groupings = new string[2][];
				for (int g = 0; g < 2; g++)
				{
					// Pass 0 groups by employee, pass 1 by resource.
					FormDriver.Get<RadioButton>(form, g == 0 ? "rbGroupOnEmp" : "rbGroupOnRes").Checked = true;
					FormDriver.Raise(form, "button1_Click");
					CrystalReportViewer viewer = FormDriver.Get<CrystalReportViewer>(form, "crystalReportViewer1");
					// The viewer's first control is a tab control. The rows come from the
					// DataTable behind the grid on the "getSpellsForPeriodList" tab.
					TabPage page = ((TabControl)viewer.Controls[0]).TabPages.Cast<TabPage>().Single(p => p.Text == "getSpellsForPeriodList");
					DataTable table = (DataTable)((DataGridView)page.Controls[0]).DataSource;
					// For example, spell 94000 in pass 0 gives "Anna|Kassa|03-04 08:00".
					groupings[g] = table.Rows.Cast<DataRow>().Select(r => r["Employee"] + "|" + r["ResName"] + "|" + ((DateTime)r["FromTime"]).ToString("MM-dd HH:mm")).ToArray();
				}
				Assert.Empty(answer.Shown);
				return groupings;
			}
		}

		[Fact]
		public void ReportShowsSpellsRulesAndBookingsOfThePeriodByEmployeeAndByResource()
		{
			AddCompanyAndUser(9400, 94000);
			DatabaseFixture.Scalar("Insert into Resourses (ResId,CompanyId,ResName,ResDesc,ChemeColor) values(94000,9400,'Kassa','','200,40,50,60')");
			AddSpell(94000, 9400, 94000, 94000, new DateTime(2031, 3, 4, 8, 0, 0), new DateTime(2031, 3, 4, 16, 0, 0));
			AddSpell(94001, 9400, 0, 94000, new DateTime(2031, 3, 5, 8, 0, 0), new DateTime(2031, 3, 5, 12, 0, 0));
			AddSpell(94002, 9400, 94000, 0, new DateTime(2031, 3, 6, 9, 0, 0), new DateTime(2031, 3, 6, 12, 0, 0));
			AddSpell(94003, 9400, 0, 94000, new DateTime(2031, 3, 20, 8, 0, 0), new DateTime(2031, 3, 20, 16, 0, 0));
			// Left by an employee who is gone, without a resource: not reported.
			AddSpell(94004, 9400, 0, 94009, new DateTime(2031, 3, 5, 13, 0, 0), new DateTime(2031, 3, 5, 16, 0, 0));
			AddMondayRule(9400, 94000);
			// An event with a requirement that Anna is booked on, as AdminEventToBook and
			// GetEmployeesForEvent store them.
			int eventId = Math.Max(clEvent.getNextEventId(), 94000), reqId = Math.Max(clReq.getNextReqId(), 94000);
			DatabaseFixture.Scalar("Insert into Event(EventId,CompanyId,Name,FromTime,ToTime,Project,CustomerId,Description,EventColor,Created,Updated) " +
				"values(@p0,9400,'Mässa',@p1,@p1,'',0,'Monter','255,0,128,255',@p1,@p1)", eventId, new DateTime(2031, 3, 7));
			DatabaseFixture.Scalar("Insert into Requirement(ReqId,CompanyId,TypeOfReqId,Created,EventId,NoOfReq,NoOfBooked,Description,FromTime,ToTime,Updated,WebReqId) " +
				"values(@p0,9400,0,@p1,@p2,1,1,'',@p3,@p4,@p1,0)", reqId, DateTime.Now, eventId, new DateTime(2031, 3, 7, 14, 0, 0), new DateTime(2031, 3, 7, 22, 0, 0));
			DatabaseFixture.Scalar("Insert into UserToRequirement(ReqId,UserId,EventId) Values(@p0,94000,@p1)", reqId, eventId);

			// The period is Monday 3 March to Sunday 16 March 2031. Spell 94003 on 20 March falls
			// outside it.
			string[][] report = Report(9400, new DateTime(2031, 3, 3), new DateTime(2031, 3, 16));
			// The rule gives the two Mondays in the period; the booking shows the full name "Anna
			// Berg".
			string[] rulesAndEvent = { "Anna||03-03 08:00", "Anna||03-10 08:00", "Anna Berg||03-07 14:00" };
			// Spell 94002 has no employee and appears only when grouped by resource; 94001 has no
			// resource and appears only when grouped by employee. In the resource grouping the
			// first two fields swap for spells, while rule and booking rows read the same in both.
			Assert.Equal(new[] { "Anna|Kassa|03-04 08:00", "Anna||03-05 08:00" }.Concat(rulesAndEvent), report[0]);
			Assert.Equal(new[] { "Kassa|Anna|03-04 08:00", "Kassa||03-06 09:00" }.Concat(rulesAndEvent), report[1]);
		}

		// The rules the report rests on.

		[Fact]
		public void RuleIsSpreadOverEveryMatchingDayOfThePeriodFirstAndLastDayIncluded()
		{
			AddCompanyAndUser(9401, 94001);
			AddMondayRule(9401, 94001);
			string[][] report = Report(9401, new DateTime(2031, 3, 31), new DateTime(2031, 4, 14));
			// 31 March, 7 April and 14 April 2031 are Mondays, and the first and last days of the
			// period both count.
			Assert.Equal(new[] { "Anna||03-31 08:00", "Anna||04-07 08:00", "Anna||04-14 08:00" }, report[0]);
			// With no resource anywhere, both groupings give the same rows.
			Assert.Equal(report[0], report[1]);
		}

		[Fact]
		public void PeriodWithNothingInItGivesAnEmptyReport()
		{
			AddCompanyAndUser(9402, 94002);
			AddMondayRule(9402, 94002);
			AddSpell(94020, 9402, 0, 94002, new DateTime(2031, 1, 6, 8, 0, 0), new DateTime(2031, 1, 6, 16, 0, 0));
			// December 2030 lies before the rule's start (2031-01-01) and before the spell
			// (2031-01-06), so neither grouping has rows.
			string[][] report = Report(9402, new DateTime(2030, 12, 1), new DateTime(2030, 12, 31));
			Assert.Empty(report[0]);
			Assert.Empty(report[1]);

			// Without a company chosen the button does nothing.
			using (ReportViewer form = new ReportViewer())
			{
				form.Show();
				FormDriver.Get<ListView>(form, "lvCompanies").SelectedItems.Clear();
				// With no company selected, the click must not throw.
				FormDriver.Raise(form, "button1_Click");
			}
		}
	}
}
