/*
 * Drives the three panels (ucCompany, ucEmployee, ucResourses) as their Company window would. Each
 * test inserts its own rows with fixed ids and puts the panel on a shown form. It then sets
 * designer fields through FormDriver reflection, raises the panel's handlers and answers the
 * dialogs those handlers open with a FormDriver.Answer. Finally it checks the tables through
 * DatabaseFixture.Scalar. Where a panel stores a new row, the next id is read with Next before the
 * save, so the assertion knows which id the panel took.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using se.alvotix.FreeManPlan.Communicator;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The Company window's three panels, each hosted on a form of its own and used as
	/// that window uses it, behind its licence gate. Companies 9500-9599, other ids 95000+; the ids
	/// the panels give new rows (MAX + 1 over the table) are read from the table first.
	/// </summary>
	[Collection("Database")]
	public class PanelTests
	{
		/// <summary>
		/// Taking the fixture ties this class to the Database collection's fixture; the instance
		/// itself is not used, since all queries go through the static DatabaseFixture.Scalar.
		/// </summary>
		public PanelTests(DatabaseFixture db) { }

		static object Scalar(string sql, params object[] values) { return DatabaseFixture.Scalar(sql, values); }
		static int Count(string sql, params object[] values) { return Convert.ToInt32(Scalar(sql, values)); }
		/// <summary>
		/// Gives MAX + 1 over the column, or 1 when the table is empty (MAX returns DBNull). For
		/// example, a highest ResId of 41 gives 42. It must be read before the save that inserts
		/// the row, or it would already count that row.
		/// </summary>
		static int Next(string table, string id) { object max = Scalar("select MAX(" + id + ") from " + table); return max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1; }
		static T F<T>(object owner, string field) { return FormDriver.Get<T>(owner, field); }

		/// <summary>
		/// The login doubles as ManPlanPwd and the company id as ManPlanCustomerNo. The colour
		/// "255,1,2,3" is what the tests expect back as Color.FromArgb(255, 1, 2, 3).
		/// </summary>
		static void Company(int id, string login)
		{
			Scalar("Insert into Company(CompanyId,OrgId,Company,ChemeColor,WorkingHoursInAYear,ManPlanLogin,ManPlanPwd,ManPlanCustomerNo) values(@p0,1,'Bageriet','255,1,2,3','1800',@p1,@p1,@p0)", id, login);
		}

		/// <summary>
		/// IsSynchronized is true only when a web user id is given. The user is inserted active
		/// with InaccessibleCode 0 and colour "200,10,20,30", which the employee tests read back.
		/// </summary>
		static void User(int id, int comId, string mobilNo, int webUserId)
		{
			Scalar("Insert into ManPlanUser(UserId,OrgId,CompanyId,FirstName,LastName,MobilNo,ChemeColor,WorkingHoursInAWeek,WebUserId,IsSynchronized,ActiveUser,InaccessibleCode) " +
				"values(@p0,1,@p1,'Eva','Ek',@p2,'200,10,20,30','40',@p3,@p4,1,0)", id, comId, mobilNo, webUserId, webUserId != 0);
		}

		/// <summary>
		/// FromTime and ToTime are the same moment; the delete tests only check whether the row
		/// survives, not its times.
		/// </summary>
		static void Spell(int id, int comId, int resId, int empId)
		{
			Scalar("Insert into Spells(SpellId,ComId,ResId,EmpId,CustId,FromTime,ToTime) values(@p0,@p1,@p2,@p3,0,@p4,@p4)", id, comId, resId, empId, new DateTime(2030, 4, 1, 8, 0, 0));
		}

		/// <summary>Puts the panel on a form of its own, counts its SubmitClicked and shows it.</summary>
		static Form Host(Control panel, Action<Action> submitClicked, int[] submits)
		{
			// The caller's lambda subscribes the counting action to the panel's SubmitClicked. The
			// one-element array lets the test read the count after the form is gone.
			submitClicked(() => submits[0]++);
			Form form = new Form { Size = new Size(1000, 800) };
			form.Controls.Add(panel);
			// Showing the form creates the panel and raises its Load. This is why EmployeePanel
			// sets WorkingHoursInAWeek before calling Host.
			form.Show();
			return form;
		}

		static ucCompany CompanyPanel(int[] submits, out Form form)
		{
			ucCompany uc = new ucCompany();
			form = Host(uc, a => uc.SubmitClicked += () => a(), submits);
			return uc;
		}

		static ucEmployee EmployeePanel(int[] submits, out Form form)
		{
			// As the Company window's designer sets it before the panel loads.
			ucEmployee uc = new ucEmployee { WorkingHoursInAWeek = "" };
			form = Host(uc, a => uc.SubmitClicked += () => a(), submits);
			return uc;
		}

		[Fact]
		public void CompanyIsLoadedChangedAndSaved()
		{
			Company(9500, "");
			int[] submits = { 0 };
			Form form;
			ucCompany uc = CompanyPanel(submits, out form);
			using (form)
			{
				// Right after loading, and after a cancelled colour dialog, Save must still be
				// disabled: only a field edit enables it.
				uc.getCompany(9500);
				// The colour dialog closed with "Avbryt" changes nothing.
				using (new FormDriver.Answer(DialogResult.Cancel))
					FormDriver.Raise(uc, "btnPicChemeColor_Click");
				Assert.Equal("Bageriet", F<TextBox>(uc, "tbCompany").Text);
				Assert.Equal(Color.FromArgb(255, 1, 2, 3), F<Panel>(uc, "panelShowColor").BackColor);
				Assert.False(F<Button>(uc, "btnSave").Enabled);

				F<TextBox>(uc, "tbCompany").Text = "Bageriet AB";
				F<TextBox>(uc, "tbWorkingHoursInAYear").Text = "1920.5";
				Assert.True(F<Button>(uc, "btnSave").Enabled);
				FormDriver.Raise(uc, "btnSave_Click");
			}
			// Exactly one SubmitClicked for one save.
			Assert.Equal(1, submits[0]);
			Assert.Equal("Bageriet AB", Scalar("select Company from Company where CompanyId = 9500"));
			// The hours typed as "1920.5" are stored as the text "1920,5".
			Assert.Equal("1920,5", Scalar("select WorkingHoursInAYear from Company where CompanyId = 9500"));
		}

		[Fact]
		public void NewCompanyIsStoredWithTheNextIdAndDeletedWithWhatBelongsToIt()
		{
			int[] submits = { 0 };
			Form form;
			ucCompany uc = CompanyPanel(submits, out form);
			using (form)
			{
				// The argument 1 is the OrgId the new company is stored under, as the query below
				// checks.
				Assert.True(uc.newCompany(1));
				F<TextBox>(uc, "tbCompany").Text = "Nya Bageriet";
				// Read before the click, since the save inserts the company with this id.
				int id = Next("Company", "CompanyId");
				FormDriver.Raise(uc, "btnSave_Click");
				Assert.Equal(1, submits[0]);
				Assert.Equal("Nya Bageriet", Scalar("select Company from Company where CompanyId = @p0 and OrgId = 1", id));
				// A new company is stored as a cooperative of itself, and it gets one period named
				// "Standardpass".
				Assert.Equal(1, Count("select Count(*) from Cooperatives where CompanyId = @p0 and cooperativeCompanyId = @p0", id));
				Assert.Equal("Standardpass", Scalar("select Name from Period where CompanyId = @p0", id));

				// Rows in each table that hangs on the company, so the delete below has something
				// to remove in all of them.
				User(95000, id, "", 0);
				Scalar("Insert into Resourses(ResId,CompanyId,ResName,ChemeColor) values(@p0,@p1,'Ugn','255,0,0,0')", Next("Resourses", "ResId"), id);
				Scalar("Insert into TypeOfReq(TypeOfReqId,CompanyId,Description) values(@p0,@p1,'Bagare')", Next("TypeOfReq", "TypeOfReqId"), id);
				Spell(95000, id, 0, 95000);
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.Yes))
				{
					Assert.True(uc.delCompany(id));
					// The delete asks exactly one question, answered Yes by the Answer.
					Assert.Single(a.Shown);
				}
				foreach (string table in new[] { "Company", "Cooperatives", "Period", "ManPlanUser", "Resourses", "TypeOfReq" })
					Assert.Equal(0, Count("select Count(*) from " + table + " where CompanyId = @p0", id));
				Assert.Equal(0, Count("select Count(*) from Spells where ComId = @p0", id));
			}
		}

		[Fact]
		public void EmployeeIsLoadedChangedAndSavedWithInaccessibility()
		{
			Company(9510, "");
			User(95100, 9510, "0709510001", 0);
			int[] submits = { 0 };
			Form form;
			ucEmployee uc = EmployeePanel(submits, out form);
			using (form)
			{
				uc.getEmployee(9510, 95100);
				using (new FormDriver.Answer(DialogResult.Cancel))
					FormDriver.Raise(uc, "btnPicChemeColor_Click");
				Assert.Equal("Eva", F<TextBox>(uc, "tbFirstName").Text);
				Assert.Equal(Color.FromArgb(200, 10, 20, 30), F<Panel>(uc, "panelShowColor").BackColor);
				Assert.False(F<Button>(uc, "btnSave").Enabled);

				F<TextBox>(uc, "tbFirstName").Text = "Elsa";
				// Code 2 with a date range is the inaccessibility that must survive a reload.
				F<ComboBox>(uc, "cbInaccessibleCode").SelectedValue = 2;
				F<DateTimePicker>(uc, "dtFrom").Value = new DateTime(2030, 3, 1);
				F<DateTimePicker>(uc, "dtTo").Value = new DateTime(2030, 3, 10);
				FormDriver.Raise(uc, "btnSave_Click");
				// Only "at least once" is checked, since the employee save may raise SubmitClicked
				// more than once.
				Assert.NotEqual(0, submits[0]);

				// Reloading from the table proves the values were stored, not just left in the
				// fields.
				uc.getEmployee(9510, 95100);
				Assert.Equal("Elsa", uc.FirstName);
				Assert.Equal(2, uc.InaccessibleCode);
				// Only the date part is compared, since the pickers may carry a time of day.
				Assert.Equal(new DateTime(2030, 3, 1), uc.InaccessibleFrom.Date);
				Assert.Equal(new DateTime(2030, 3, 10), uc.InaccessibleTo.Date);
				Assert.Equal(2, F<ComboBox>(uc, "cbInaccessibleCode").SelectedValue);
			}
		}

		[Fact]
		public void ActiveAndAbsenceAloneEnableSave()
		{
			Company(9570, "");
			User(95700, 9570, "", 0);
			int[] submits = { 0 };
			Form form;
			ucEmployee uc = EmployeePanel(submits, out form);
			using (form)
			{
				uc.getEmployee(9570, 95700);
				// The four edits run in turn. Each iteration first asserts Save is disabled, which
				// also proves the previous save disabled it again.
				foreach (Action edit in new Action[] { () => F<CheckBox>(uc, "chkIsActive").Checked = false, () => F<ComboBox>(uc, "cbInaccessibleCode").SelectedValue = 3,
					() => F<DateTimePicker>(uc, "dtFrom").Value = new DateTime(2030, 5, 1), () => F<DateTimePicker>(uc, "dtTo").Value = new DateTime(2030, 5, 9) })
				{
					Assert.False(F<Button>(uc, "btnSave").Enabled);
					edit();
					Assert.True(F<Button>(uc, "btnSave").Enabled);
					FormDriver.Raise(uc, "btnSave_Click");
				}
			}
			// The unchecked Active box is still stored after the three later saves.
			Assert.False((bool)Scalar("select ActiveUser from ManPlanUser where UserId = 95700"));
		}

		[Fact]
		public void NewEmployeeIsSavedWithTheNextIdAndDeleted()
		{
			Company(9520, "");
			int[] submits = { 0 };
			Form form;
			ucEmployee uc = EmployeePanel(submits, out form);
			using (form)
			{
				uc.newEmployee(9520);
				F<TextBox>(uc, "tbFirstName").Text = "Nils";
				// A dot in the hours is stored with a comma, as "37,5" below shows.
				F<TextBox>(uc, "tbWorkingHoursInAWeek").Text = "37.5";
				int id = Next("ManPlanUser", "UserId");
				FormDriver.Raise(uc, "btnSave_Click");
				Assert.NotEqual(0, submits[0]);
				// After saving a new employee, the panel's EmployeeId holds the id it inserted.
				Assert.Equal(id, uc.EmployeeId);
				Assert.Equal("Nils", Scalar("select FirstName from ManPlanUser where UserId = @p0 and CompanyId = 9520", id));
				Assert.Equal("37,5", Scalar("select WorkingHoursInAWeek from ManPlanUser where UserId = @p0", id));
				// The colour a new employee gets when none is picked.
				Assert.Equal("200,255,255,0", Scalar("select ChemeColor from ManPlanUser where UserId = @p0", id));

				// A spell for the new employee, which must go with the employee on delete.
				Spell(95200, 9520, 0, id);
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.Yes))
					Assert.True(uc.delEmployee(9520, id));
				Assert.Equal(0, Count("select Count(*) from ManPlanUser where UserId = @p0", id));
				Assert.Equal(0, Count("select Count(*) from Spells where SpellId = 95200"));
			}
		}

		[Fact]
		public void CompetenceIsAddedGivenToAnEmployeeAndRemoved()
		{
			Company(9530, "");
			User(95300, 9530, "", 0);
			int[] submits = { 0 };
			Form comForm, empForm;
			// Both panels share one submit counter; only the database is checked here.
			ucCompany com = CompanyPanel(submits, out comForm);
			ucEmployee emp = EmployeePanel(submits, out empForm);
			using (comForm)
			using (empForm)
			{
				com.getCompany(9530);
				F<TextBox>(com, "tbTypeOfReq").Text = "Kock";
				FormDriver.Raise(com, "btnAddReq_Click");
				object reqId = Scalar("select TypeOfReqId from TypeOfReq where CompanyId = 9530 and Description = 'Kock'");
				Assert.NotNull(reqId);

				emp.getEmployee(9530, 95300);
				CheckedListBox reqs = F<CheckedListBox>(emp, "lbTypeOfReqToUser");
				// Company 9530 has only the competence just added, so the list holds one item.
				Assert.Single(reqs.Items);
				reqs.SetItemChecked(0, true);
				FormDriver.Raise(emp, "btnSave_Click");
				Assert.Equal(reqId, Scalar("select TypeOfReqId from UserToTypeOfReq where UserId = 95300 and CompanyId = 9530"));
				// Reloading refills the same CheckedListBox, so reqs still points at the live
				// control.
				emp.getEmployee(9530, 95300);
				Assert.True(reqs.GetItemChecked(0));

				// The competence is picked in the company list before deleting. One confirmation
				// removes it and the employees' links to it.
				F<ListBox>(com, "lbTypeOfReq").SelectedIndex = 0;
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.Yes))
				{
					FormDriver.Raise(com, "btnDelTypeOfReq_Click");
					Assert.Single(a.Shown);
				}
				Assert.Equal(0, Count("select Count(*) from TypeOfReq where CompanyId = 9530"));
				Assert.Equal(0, Count("select Count(*) from UserToTypeOfReq where CompanyId = 9530"));
			}
		}

		[Fact]
		public void StandardRulesAreAddedAndTheClickedOneIsDeletedFromTheSortedGrid()
		{
			Company(9590, "");
			User(95900, 9590, "", 0);
			int[] submits = { 0 };
			Form form;
			ucEmployee uc = EmployeePanel(submits, out form);
			using (form)
			{
				// Two companies have a period named "Dag": the rules take this company's break.
				Scalar("INSERT INTO Period (PeriodId,CompanyId,Name,FromTime,ToTime,Break1FromTime,Break1ToTime) VALUES (95901,9590,'Dag','08:00','16:00','12:00','12:30')");
				// Same name and same period shape, but another company id and another break, so a
				// rule taking 11:00 would show a lookup by name alone.
				Scalar("INSERT INTO Period (PeriodId,CompanyId,Name,FromTime,ToTime,Break1FromTime,Break1ToTime) VALUES (95902,9591,'Dag','09:00','17:00','11:00','11:15')");
				uc.getEmployee(9590, 95900);
				F<ComboBox>(uc, "cbSpells").SelectedValue = 95901;
				foreach (int hour in new[] { 7, 9 })
				{
					// The loop adds two Monday rules, 7-15 and 9-17.
					F<NumericUpDown>(uc, "fromOur").Value = hour;
					F<NumericUpDown>(uc, "toOur").Value = hour + 8;
					F<CheckBox>(uc, "rbMonday").Checked = true;
					FormDriver.Raise(uc, "btnAddStandardRule_Click");
				}
				DataGridView grid = F<DataGridView>(uc, "dgShowStandardSchemeRule");
				Assert.Equal(2, grid.Rows.Count);

				// Latest first: the delete icon of the top row takes the rule from 9.
				grid.Sort(grid.Columns["FromTime"], System.ComponentModel.ListSortDirection.Descending);
				using (new FormDriver.Answer(DialogResult.Yes))
					FormDriver.Raise(uc, "dgShowStandardSchemeRule_CellMouseClick", new DataGridViewCellMouseEventArgs(1, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
				Assert.Equal(1, Count("select Count(*) from RepeatableSpell where EmpId = 95900"));
				// The 7 o'clock rule is the one that is left, and it carries its own company's
				// break, 12:00.
				Assert.Equal(7, ((DateTime)Scalar("select FromTime from RepeatableSpell where EmpId = 95900")).Hour);
				Assert.Equal("12:00", Scalar("select Break1FromTime from RepeatableSpell where EmpId = 95900"));
			}
		}

		[Fact]
		public void WebLoginIsSentToASynchronisedEmployee()
		{
			// "manplan" is used as both ManPlanLogin and ManPlanPwd.
			Company(9540, "manplan");
			ClPlanUser webUser = new ClPlanUser { FirstName = "Eva", LastName = "Ek", MobilNo = "0709540001", TelNo = "", Email = "", Street = "", PostalCode = "", PostalAddress = "", PersonalId = "" };
			string errMsg = "";
			result res = new result();
			// exportUserToWeb fills webUser.UserId. That id goes into WebUserId, so the employee
			// is inserted as synchronised and the send button is enabled.
			Assert.True(new Messages().exportUserToWeb(9540, ref webUser, ref errMsg, ref res));
			User(95400, 9540, "0709540001", webUser.UserId);
			int[] submits = { 0 };
			Form form;
			ucEmployee uc = EmployeePanel(submits, out form);
			using (form)
			{
				uc.getEmployee(9540, 95400);
				Assert.True(F<Button>(uc, "btnSendPwd").Enabled);
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.Yes))
				{
					FormDriver.Raise(uc, "btnSendPwd_Click");
					// Two dialogs: a question answered Yes, then the result message.
					Assert.Equal(2, a.Shown.Count);
					Assert.EndsWith("Inloggningsuppgifter är skickade", a.Shown[1]);
				}
			}
			// Sending writes a tab-separated SMS line to outbox.txt in the directory named by
			// FREEMANPLAN_WEB_STATE.
			Assert.Contains("\tSMS\t0709540001\tInloggning ManPlan", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("FREEMANPLAN_WEB_STATE"), "outbox.txt")));
		}

		[Fact]
		public void ResourceIsCreatedChangedSavedAndDeleted()
		{
			Company(9550, "");
			int[] submits = { 0 };
			Form form;
			ucResourses uc = new ucResourses();
			using (form = Host(uc, a => uc.SubmitClicked += () => a(), submits))
			{
				uc.newResourses(9550);
				F<TextBox>(uc, "tbResName").Text = "Kassa 1";
				F<TextBox>(uc, "tbResDesc").Text = "Vid entrén";
				// The colour is set on the panel directly instead of through the colour dialog,
				// and is read back as uc.color.
				F<Panel>(uc, "panelShowColor").BackColor = Color.FromArgb(255, 10, 20, 30);
				int id = Next("Resourses", "ResId");
				FormDriver.Raise(uc, "btnSave_Click");
				Assert.Equal(1, submits[0]);
				// As with employees, the panel's ResId holds the inserted id.
				Assert.Equal(id, uc.ResId);

				uc.getResourse(9550, id);
				Assert.Equal("Kassa 1", uc.ResName);
				Assert.Equal("Vid entrén", uc.ResDesc);
				Assert.Equal(Color.FromArgb(255, 10, 20, 30), uc.color);
				// A fresh load leaves Save disabled until a field changes.
				Assert.False(F<Button>(uc, "btnSave").Enabled);
				F<TextBox>(uc, "tbResName").Text = "Kassa 2";
				FormDriver.Raise(uc, "btnSave_Click");
				Assert.Equal("Kassa 2", Scalar("select ResName from Resourses where ResId = @p0 and CompanyId = 9550", id));

				// A spell on the resource with no employee; it is removed together with the
				// resource.
				Spell(95500, 9550, id, 0);
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.Yes))
					Assert.True(uc.delResourses(id, 9550));
				Assert.Equal(0, Count("select Count(*) from Resourses where CompanyId = 9550"));
				Assert.Equal(0, Count("select Count(*) from Spells where SpellId = 95500"));
			}
		}

		[Fact]
		public void DeletingAResourceLeavesTheSpellsItSharedWithTheEmployeeAlone()
		{
			Company(9580, "");
			User(95800, 9580, "", 0);
			Scalar("Insert into Resourses(ResId,CompanyId,ResName,ChemeColor) values(95800,9580,'Bil','255,0,0,0')");
			Spell(95800, 9580, 95800, 95800);
			CalendarTests.AddRule(95800, 9580, 95800);
			// Points the repeatable spell 95800 at the resource, so both tables hold a row shared
			// by the resource and the employee.
			Scalar("UPDATE RepeatableSpell SET ResId = 95800 WHERE RepeatId = 95800");
			int[] submits = { 0 };
			ucResourses uc = new ucResourses();
			using (Host(uc, a => uc.SubmitClicked += () => a(), submits))
			using (new FormDriver.Answer(DialogResult.Yes))
				Assert.True(uc.delResourses(95800, 9580));
			// The shared spell survives with its ResId set to 0; the same holds for the rule
			// below.
			Assert.Equal(0, Scalar("select ResId from Spells where SpellId = 95800 and EmpId = 95800"));
			Assert.Equal(0, Scalar("select ResId from RepeatableSpell where RepeatId = 95800 and EmpId = 95800"));
		}

		[Fact]
		public void BadHoursAreRefusedWithoutSavingAndNoKeepsTheEmployee()
		{
			Company(9560, "");
			User(95600, 9560, "", 0);
			int[] submits = { 0 };
			Form form;
			ucEmployee uc = EmployeePanel(submits, out form);
			using (form)
			using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.No))
			{
				uc.getEmployee(9560, 95600);
				F<TextBox>(uc, "tbFirstName").Text = "Elsa";
				F<TextBox>(uc, "tbWorkingHoursInAWeek").Text = "många";
				// Text in the hours field makes the save fail before anything is written. The
				// reason is shown through the ErrorProvider.
				Assert.False(uc.saveEmployee());
				Assert.NotEqual("", F<ErrorProvider>(uc, "inputError").GetError(F<TextBox>(uc, "tbWorkingHoursInAWeek")));
				Assert.Equal("Eva", Scalar("select FirstName from ManPlanUser where UserId = 95600"));

				Assert.False(uc.delEmployee(9560, 95600));
				// Only the delete question was shown, so the refused save opened no dialog.
				// Answering No keeps the row.
				Assert.Single(a.Shown);
				Assert.Equal(1, Count("select Count(*) from ManPlanUser where UserId = 95600"));
			}
		}
	}
}
