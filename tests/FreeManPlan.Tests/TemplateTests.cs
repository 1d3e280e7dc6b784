/*
 * Drives the three template dialogs against the test database. SaveTemplate turns a list of
 * calendar spells into template rows, GetTemplate copies a chosen template onto another day, and
 * TemplateAdministration renames and deletes one. Each test seeds rows for its own company number,
 * works a dialog through its click handlers, then checks the Templates table directly or reloads
 * spells through clSpells. Templates are found again by name, so each name carries its company
 * number. Each dialog runs inside a FormDriver.Answer scope built with OK, and the tests assert
 * that its Shown list stays empty.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// Schedule templates: SaveAsTemplate, GetTemplate and TemplateAdministration as the
	/// calendars' and the Company window's menus open them. Companies 9600-9699, users, resources
	/// and spells from 96000.
	/// </summary>
	[Collection("Database")]
	public class TemplateTests
	{
		/// <summary>
		/// xUnit passes the shared DatabaseFixture in because of the Database collection, which
		/// also keeps these tests from running in parallel with others in it. The helpers call its
		/// static members instead of keeping the instance.
		/// </summary>
		public TemplateTests(DatabaseFixture db) { }

		/// <summary>
		/// Runs a scalar query and converts its single value to int. It serves both Count(*) checks
		/// and the Max lookup in TemplateId.
		/// </summary>
		static int Count(string sql, params object[] values) { return Convert.ToInt32(DatabaseFixture.Scalar(sql, values)); }

		/// <summary>
		/// Seeds one company and one user and one resource, all linked by comId, so spells saved
		/// under that company have an employee and a resource to belong to.
		/// </summary>
		static void AddCompany(int comId, int userId, int resId)
		{
			DatabaseFixture.Scalar("INSERT INTO Company (CompanyId,OrgId,Company,ChemeColor) VALUES (@p0,1,'Mall AB','255,1,2,3')", comId);
			DatabaseFixture.Scalar("INSERT INTO ManPlanUser (UserId,OrgId,CompanyId,WebUserId,FirstName,LastName,ChemeColor,Created,Updated) " +
				"VALUES (@p0,'1',@p1,'0','Eva','Ek','200,10,20,30',@p2,@p2)", userId, comId, DateTime.Now);
			DatabaseFixture.Scalar("Insert into Resourses (ResId,CompanyId,ResName,ResDesc,ChemeColor) values(@p0,@p1,'Kassa','','200,40,50,60')", resId, comId);
		}

		// A spell as the calendars keep it in their list.
		static clSpell Spell(int comId, int resId, int empId, DateTime from, DateTime to, SpellStatus status)
		{
			return new clSpell { ComId = comId, ResId = resId, EmpId = empId, FromTime = from, ToTime = to, Status = status, Comment = "mall" };
		}

		// The calendar's "spara som schemamall": the dialog gets the list, a name is typed, Spara clicked.
		static void SaveTemplate(string name, ArrayList spells)
		{
			using (SaveAsTemplate sat = new SaveAsTemplate())
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			{
				sat.Spell = spells;
				FormDriver.Get<TextBox>(sat, "tbName").Text = name;
				FormDriver.Raise(sat, "btnSave_Click");
				Assert.Empty(answer.Shown);
				Assert.Equal(DialogResult.OK, sat.DialogResult);
			}
		}

		// The calendar's "använd schemamall" on day: the dialog lists the templates, one is chosen, Använd clicked.
		static void UseTemplate(string name, DateTime day)
		{
			using (GetTemplate gt = new GetTemplate())
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			{
				gt.UseTemplateOnDay = day;
				// The dialog is shown before its list box is read, which raises the form's Load
				// first.
				gt.Show();
				ListBox lb = FormDriver.Get<ListBox>(gt, "lbTemplates");
				// FindStringExact returns -1 when no item has the name, and -1 as SelectedIndex
				// leaves nothing selected.
				lb.SelectedIndex = lb.FindStringExact(name);
				FormDriver.Raise(gt, "btnUse_Click");
				Assert.Empty(answer.Shown);
				Assert.Equal(DialogResult.OK, gt.DialogResult);
			}
		}

		/// <summary>
		/// Max picks the newest TemplateId when several saves share the name.
		/// </summary>
		static int TemplateId(string name) { return Count("Select Max(TemplateId) from Templates where Name = @p0", name); }

		[Fact]
		public void TwoSpellsOfADayAreSavedAsOneTemplate()
		{
			AddCompany(9600, 96000, 96000);
			DateTime day = new DateTime(2031, 4, 7);
			// The Deleted spell is included so the test can check that it is left out: only two
			// rows are expected below.
			SaveTemplate("Dag 9600", new ArrayList {
				Spell(9600, 0, 96000, day.AddHours(8), day.AddHours(12), SpellStatus.Unchanged),
				Spell(9600, 0, 96000, day.AddHours(13), day.AddHours(17.5), SpellStatus.Added),
				Spell(9600, 0, 96000, day.AddHours(18), day.AddHours(20), SpellStatus.Deleted) });

			// Two rows for one employee: the upgrade dropped the schema's key on ManPlanUserId.
			int id = TemplateId("Dag 9600");
			Assert.Equal(2, Count("Select Count(*) from Templates where TemplateId = @p0 and ComId = 9600 and ManPlanUserId = 96000 and Comment = 'mall'", id));
			// Minutes count from midnight of the spell's day: 8 h × 60 = 480 and 12 h × 60 = 720;
			// the second spell gives 13 × 60 = 780 and 17.5 × 60 = 1050.
			Assert.Equal(1, Count("Select Count(*) from Templates where TemplateId = @p0 and FromMinute = 480 and ToMinute = 720", id));
			Assert.Equal(1, Count("Select Count(*) from Templates where TemplateId = @p0 and FromMinute = 780 and ToMinute = 1050", id));
		}

		[Fact]
		public void TemplateAppliedOnAnotherDayGivesItsSpellsThere()
		{
			AddCompany(9601, 96010, 96010);
			DateTime day = new DateTime(2031, 4, 7), other = new DateTime(2031, 5, 14);
			SaveTemplate("Dag 9601", new ArrayList {
				Spell(9601, 0, 96010, day.AddHours(8), day.AddHours(12), SpellStatus.Unchanged),
				Spell(9601, 0, 96010, day.AddHours(22), day.AddHours(30), SpellStatus.Unchanged) });

			UseTemplate("Dag 9601", other);

			// As the calendar reloads the employee's day.
			ArrayList spells = new clSpells().getSpellsForUser(96010, other, other);
			// Sort puts the spells in the order the assertions index them, with the 08:00 spell
			// first and the 22:00 spell second.
			spells.Sort();
			Assert.Equal(2, spells.Count);
			Assert.Equal(other.AddHours(8), ((clSpell)spells[0]).FromTime);
			Assert.Equal(other.AddHours(12), ((clSpell)spells[0]).ToTime);
			Assert.Equal(other.AddHours(22), ((clSpell)spells[1]).FromTime);
			// The saved spell ran from 22 h to 30 h past midnight, so on the new day it ends at
			// 06:00 the next morning.
			Assert.Equal(other.AddDays(1).AddHours(6), ((clSpell)spells[1]).ToTime);
			Assert.Equal("mall", ((clSpell)spells[1]).Comment);
			// Each applied row gets its own Id.
			Assert.NotEqual(((clSpell)spells[0]).Id, ((clSpell)spells[1]).Id);
		}

		[Fact]
		public void ResourceSpellIsKeptWithNoEmployeeAndAppliedToTheResource()
		{
			AddCompany(9602, 96020, 96020);
			DateTime day = new DateTime(2031, 4, 7), other = new DateTime(2031, 5, 15);
			SaveTemplate("Resurs 9602", new ArrayList { Spell(9602, 96020, 0, day.AddHours(9), day.AddHours(11), SpellStatus.Unchanged) });
			// A resource spell has EmpId 0, and it is stored with ManPlanUserId 0 and its ResId.
			Assert.Equal(1, Count("Select Count(*) from Templates where TemplateId = @p0 and ResId = 96020 and ManPlanUserId = 0", TemplateId("Resurs 9602")));

			UseTemplate("Resurs 9602", other);

			// Read back by resource rather than by user, since the applied spell has no employee.
			clSpell sp = (clSpell)Assert.Single(new clSpells().getSpellsForResourse(96020, other, other));
			Assert.Equal(0, sp.EmpId);
			Assert.Equal(other.AddHours(9), sp.FromTime);
		}

		[Fact]
		public void TemplateIsRenamedAndDeleted()
		{
			DateTime day = new DateTime(2031, 4, 7);
			SaveTemplate("Gammal 9603", new ArrayList {
				Spell(9603, 0, 96030, day.AddHours(8), day.AddHours(12), SpellStatus.Unchanged),
				Spell(9603, 0, 96030, day.AddHours(13), day.AddHours(17), SpellStatus.Unchanged) });
			int id = TemplateId("Gammal 9603");

			using (TemplateAdministration ta = new TemplateAdministration())
			using (var answer = new FormDriver.Answer(DialogResult.OK))
			{
				ta.Show();
				ListBox lb = FormDriver.Get<ListBox>(ta, "lbTemplates");
				lb.SelectedIndex = lb.FindStringExact("Gammal 9603");
				TextBox tbName = FormDriver.Get<TextBox>(ta, "tbName");
				// Selecting a template in the list fills the name box with its name.
				Assert.Equal("Gammal 9603", tbName.Text);

				tbName.Text = "Ny 9603";
				FormDriver.Raise(ta, "btnRename_Click");
				// A rename changes every row of the template, here both spell rows, and keeps the
				// TemplateId.
				Assert.Equal(2, Count("Select Count(*) from Templates where TemplateId = @p0 and Name = 'Ny 9603'", id));
				Assert.NotEqual(-1, lb.FindStringExact("Ny 9603"));
				Assert.Equal(-1, lb.FindStringExact("Gammal 9603"));

				lb.SelectedIndex = lb.FindStringExact("Ny 9603");
				FormDriver.Raise(ta, "btnDelete_Click");
				// Deleting removes all rows with the TemplateId and drops the name from the list.
				Assert.Equal(0, Count("Select Count(*) from Templates where TemplateId = @p0", id));
				Assert.Equal(-1, lb.FindStringExact("Ny 9603"));
				Assert.Empty(answer.Shown);
			}
		}
	}
}
