/*
 * Opens the Company window's message and web forms directly and checks each action on both sides:
 * local rows through DatabaseFixture.Scalar, and the web side's state.json and outbox.txt under
 * FREEMANPLAN_WEB_STATE. Company seeds a company with a web login whose customer number equals its
 * id. Employee inserts local staff, and WebOnlyUser creates a user that exists only on the web.
 * The synchronisation tests run their steps in order on one open form, each step starting from
 * what the step before left.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using se.alvotix.FreeManPlan.Communicator;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The Company window's messages and web menu: SendMsg, showMessages, ShowSpellsForPeriod
	/// and SynchronizeManPlanUser, opened as the Company window opens them, against the web stand-in.
	/// Companies 9850-9899 (customer number = company id), employees com*10+n.
	/// </summary>
	[Collection("Database")]
	public class MessageFormTests
	{
		static readonly string StateDir = Environment.GetEnvironmentVariable("FREEMANPLAN_WEB_STATE");

		/// <summary>Keeps the test configuration once Mono's first web call starts System.Web (see CommunicatorTests).</summary>
		static MessageFormTests()
		{
			// Makes CommunicatorTests' static constructor run before this class's first test; the
			// runtime runs it at most once per AppDomain.
			RuntimeHelpers.RunClassConstructor(typeof(CommunicatorTests).TypeHandle);
		}

		/// <summary>
		/// Requesting the fixture makes xUnit upgrade the database and load the settings before
		/// these tests run.
		/// </summary>
		public MessageFormTests(DatabaseFixture db) { }

		static void Company(int com)
		{
			DatabaseFixture.Scalar("Insert into Company(CompanyId,Company,ManPlanLogin,ManPlanPwd,ManPlanCustomerNo) values(@p0,'Test','manplan','manplan',@p0)", com);
		}

		static void Employee(int userId, int com, string firstName, string mobilNo, int webUserId = 0)
		{
			// IsSynchronized is bound to webUserId != 0, so an employee is marked synchronised
			// exactly when a web id is given. The other contact columns are left empty.
			DatabaseFixture.Scalar("Insert into ManPlanUser(UserId,CompanyId,FirstName,LastName,MobilNo,TelNo,Email,Street,PostalCode,PostalAddress,PersonalId,WebUserId,IsSynchronized,ActiveUser,ChemeColor) " +
				"values(@p0,@p1,@p2,'Ek',@p3,'','','','','','',@p4,@p5,1,'255,0,0,255')", userId, com, firstName, mobilNo, webUserId, webUserId != 0);
		}

		/// <summary>A user of the company on the web only; gives back the web user id.</summary>
		static int WebOnlyUser(int com, string firstName)
		{
			// Exported with the web export call but never inserted locally. Whatever user.UserId
			// holds after the ref call is returned as the web id.
			ClPlanUser user = new ClPlanUser { FirstName = firstName, LastName = "Webb", MobilNo = "0701", TelNo = "", Email = "", Street = "", PostalCode = "", PostalAddress = "", PersonalId = "" };
			string errMsg = "";
			result res = new result();
			Assert.True(new Messages().exportUserToWeb(com, ref user, ref errMsg, ref res));
			return user.UserId;
		}

		static XElement WebState()
		{
			using (XmlDictionaryReader r = JsonReaderWriterFactory.CreateJsonReader(File.ReadAllBytes(Path.Combine(StateDir, "state.json")), XmlDictionaryReaderQuotas.Max))
				return XElement.Load(r);
		}

		static object Column(string column, int userId)
		{
			// The column name is spliced into the SQL text and only the user id is bound; the
			// callers pass fixed column names.
			return DatabaseFixture.Scalar("Select " + column + " from ManPlanUser where UserId = @p0", userId);
		}

		[Fact]
		public void AnSmsGoesToTheTickedEmployeesWithAMobileNumberAndIsCounted()
		{
			const int com = 9851;
			Company(com);
			Employee(98511, com, "Anna", "0709851001");
			Employee(98512, com, "Bo", "0709851002");
			Employee(98513, com, "Cilla", "0709851003");
			Employee(98514, com, "Dan", "");
			using (SendMsg d = new SendMsg(new Company.nodeinfo { comId = com }))
			{
				d.Show();
				CheckedListBox to = FormDriver.Get<CheckedListBox>(d, "chklbSendTo");
				// The employee without a mobile number is left out, so the list has 3 entries.
				Assert.Equal(3, to.Items.Count);
				for (int i = 0; i < 3; i++) to.SetItemChecked(i, true);
				// Cilla's number is taken away after the list was shown: she is skipped.
				DatabaseFixture.Scalar("Update ManPlanUser set MobilNo = '' where UserId = 98513");
				FormDriver.Get<TextBox>(d, "tbMsg").Text = "Personalmöte 9851";
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.OK))
				{
					FormDriver.Raise(d, "btnSend_Click");
					// The confirmation carries the number of messages sent: 2 here, three ticked
					// minus the one whose number was cleared.
					Assert.Contains(" 2 ", a.Shown.Single());
				}
			}
			string[] sent = File.ReadAllLines(Path.Combine(StateDir, "outbox.txt")).Where(l => l.EndsWith("\tPersonalmöte 9851")).ToArray();
			// Field 2 of each tab-separated outbox line is the mobile number. Only lines ending
			// with this test's text are taken, in file order.
			Assert.Equal(new[] { "0709851001", "0709851002" }, sent.Select(l => l.Split('\t')[2]));
		}

		[Fact]
		public void AnAnswerFromTheWebIsListedAndStored()
		{
			const int com = 9852;
			Company(com);
			result res = new result();
			Assert.True(new Messages().sendMessage(com, "0709852001", "Kan du jobba på lördag?", ref res));
			// A request to the web side's answer endpoint records the reply "Ja" for that mobile
			// number, as an employee's answer would.
			new WebClient().DownloadString("http://127.0.0.1:8089/answer?mobileNo=0709852001&answer=Ja");
			// showMessages is shown as an MDI child, so a bare MDI container is created to host
			// it.
			using (Form mdi = new Form { IsMdiContainer = true })
			using (showMessages d = new showMessages { ObjId = com, MdiParent = mdi })
			{
				mdi.Show();
				d.Show();
				// Exactly one message row is expected for this company: the one sent above, with
				// its answer filled in.
				DataRow row = ((DataTable)FormDriver.Get<DataGridView>(d, "dgvMessages").DataSource).Rows.Cast<DataRow>().Single();
				Assert.Equal("0709852001", row["Mobilnummer"]);
				Assert.Equal("Ja", row["Svar"]);
			}
			// By the time the form has loaded and closed, the answer must also be stored in the
			// local Messages table.
			Assert.Equal("Ja", DatabaseFixture.Scalar("Select Answer from Messages where MobileNo = '0709852001'"));
		}

		[Fact]
		public void AWeeksSpellsArePublishedAndPublishingAgainReplacesThem()
		{
			const int com = 9853, user = 98531;
			Company(com);
			int webUserId = WebOnlyUser(com, "Eva");
			Employee(user, com, "Eva", "0709853001", webUserId);
			// The spells fall on days 10, 14 and 18 of the month (10 + day*4), so the period 10–16
			// chosen below holds only the first two, 98530 and 98531.
			for (int day = 0; day < 3; day++)
				DatabaseFixture.Scalar("Insert into Spells(SpellId,ComId,ResId,EmpId,CustId,FromTime,ToTime,Comment,Created,Updated) values(@p0,@p1,0,@p2,0,@p3,@p4,'',@p3,@p3)",
					98530 + day, com, user, new DateTime(2030, 6, 10 + day * 4, 8, 0, 0), new DateTime(2030, 6, 10 + day * 4, 16, 0, 0));
			// Reads back the sorted spell ids that the web holds for this customer and employee,
			// as they are when the function is called.
			Func<int[]> published = () => WebState().Element("Spells").Elements().Where(e => (string)e.Element("Customer") == "9853" && (int)e.Element("TmpId") == webUserId)
				.Select(e => (int)e.Element("SpellId")).OrderBy(i => i).ToArray();
			using (ShowSpellsForPeriod d = new ShowSpellsForPeriod { ObjId = user })
			{
				// ShowSpellForEmp is called before Show, so the form opens for the employee in
				// ObjId.
				d.ShowSpellForEmp();
				d.Show();
				FormDriver.Get<DateTimePicker>(d, "dtpFrom").Value = new DateTime(2030, 6, 10);
				FormDriver.Get<DateTimePicker>(d, "dtpTo").Value = new DateTime(2030, 6, 16);
				FormDriver.Raise(d, "btnShow_Click");
				Assert.Equal(2, FormDriver.Get<ListView>(d, "lvSpells").Items.Count);
				using (new FormDriver.Answer(DialogResult.OK))
					FormDriver.Raise(d, "btnPublish_Click");
				Assert.Equal(new[] { 98530, 98531 }, published());

				// One spell is deleted locally and the same period is published again. Only 98531
				// may be left on the web, so a publish replaces the period instead of adding to
				// it.
				DatabaseFixture.Scalar("Delete from Spells where SpellId = 98530");
				FormDriver.Raise(d, "btnShow_Click");
				using (new FormDriver.Answer(DialogResult.OK))
					FormDriver.Raise(d, "btnPublish_Click");
				Assert.Equal(new[] { 98531 }, published());
			}
		}

		[Fact]
		public void AnEmployeesScheduleForAPeriodIsPrinted()
		{
			const int com = 9854, user = 98541;
			Company(com);
			Employee(user, com, "Eva", "0709854001");
			// Sixty daily spells starting on the first of a month all fall inside the period
			// below, which runs to the end of the next month (62 days).
			for (int day = 0; day < 60; day++)
				DatabaseFixture.Scalar("Insert into Spells(SpellId,ComId,ResId,EmpId,CustId,FromTime,ToTime,Comment,Created,Updated) values(@p0,@p1,0,@p2,0,@p3,@p4,'Kassa',@p3,@p3)",
					98540 + day, com, user, new DateTime(2030, 7, 1, 8, 0, 0).AddDays(day), new DateTime(2030, 7, 1, 16, 0, 0).AddDays(day));
			using (ShowSpellsForPeriod d = new ShowSpellsForPeriod { ObjId = user })
			{
				d.ShowSpellForEmp();
				d.Show();
				FormDriver.Get<DateTimePicker>(d, "dtpFrom").Value = new DateTime(2030, 7, 1);
				FormDriver.Get<DateTimePicker>(d, "dtpTo").Value = new DateTime(2030, 8, 31);
				FormDriver.Raise(d, "btnShow_Click");
				int pages = 0;
				// Counting PrintPage calls shows whether the schedule runs over more than one
				// page.
				FormDriver.Get<PrintDocument>(d, "printDocument1").PrintPage += delegate { pages++; };
				// The print dialog is answered OK and the document goes to the printer (a message box instead is closed too).
				EventTests.WhenShown(f => true, f => f.DialogResult = DialogResult.OK);
				FormDriver.Raise(d, "btnPrint_Click");
				Assert.True(pages > 1);
				// printIndex is expected to end at 60, one step for each spell printed.
				Assert.Equal(60, FormDriver.Get<int>(d, "printIndex"));
			}
		}

		[Fact]
		public void EmployeesAreExportedImportedMarkedAndUnmarkedAsSynchronised()
		{
			const int com = 9855, local = 98551;
			Company(com);
			Employee(local, com, "Lisa", "0709855001");
			int webOnly = WebOnlyUser(com, "Wilma");
			using (SynchronizeManPlanUser d = new SynchronizeManPlanUser { CompanyId = com })
			{
				d.Show();
				ListBox client = FormDriver.Get<ListBox>(d, "lbClientUsers"), web = FormDriver.Get<ListBox>(d, "lbWebUsers");
				// Publishing the selected local employee gives it a web id, which is then read
				// back from its row.
				client.SelectedValue = local;
				FormDriver.Raise(d, "btnPublishUser_Click");
				int webLocal = Convert.ToInt32(Column("WebUserId", local));
				// Finds a web user by id in state.json and reads its Synced flag; Single fails if
				// the id is missing or appears twice.
				Func<int, bool> synced = id => (bool)WebState().Element("Users").Elements().Single(e => (int)e.Element("UserId") == id).Element("Synced");
				Assert.True(synced(webLocal));
				Assert.True((bool)Column("IsSynchronized", local));

				// Importing the web-only user must create a local row linked to its web id, marked
				// synchronised both locally and on the web.
				web.SelectedValue = webOnly;
				FormDriver.Raise(d, "btnImportFromWeb_Click");
				Assert.Equal("Wilma", DatabaseFixture.Scalar("Select FirstName from ManPlanUser where CompanyId = @p0 and WebUserId = @p1 and IsSynchronized = 1", com, webOnly));
				Assert.True(synced(webOnly));

				// With the local employee and its web counterpart both selected, cancelling
				// unmarks both sides, and adding the sync afterwards links the same web id again.
				client.SelectedValue = local;
				web.SelectedValue = webLocal;
				FormDriver.Raise(d, "btnCancelSync_Click");
				Assert.False((bool)Column("IsSynchronized", local));
				Assert.False(synced(webLocal));

				client.SelectedValue = local;
				web.SelectedValue = webLocal;
				FormDriver.Raise(d, "btnAddSync_Click");
				Assert.Equal(webLocal, Convert.ToInt32(Column("WebUserId", local)));
				Assert.True((bool)Column("IsSynchronized", local));
				Assert.True(synced(webLocal));
			}
		}

		[Fact]
		public void AnImportBeyondTheLicenceIsRefusedAndTheWebUserStaysUnsynchronised()
		{
			const int com = 9856;
			Company(com);
			// A licence of 1, with one local employee already present, leaves no room for an
			// import.
			DatabaseFixture.Scalar("Update Company set Licens = 1 where CompanyId = @p0", com);
			Employee(98561, com, "Lisa", "0709856001");
			int webOnly = WebOnlyUser(com, "Wilma");
			using (SynchronizeManPlanUser d = new SynchronizeManPlanUser { CompanyId = com })
			{
				d.Show();
				FormDriver.Get<ListBox>(d, "lbWebUsers").SelectedValue = webOnly;
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.OK))
				{
					FormDriver.Raise(d, "btnImportFromWeb_Click");
					// The single message, answered OK, must mention the licence. Afterwards the
					// company still has one employee, and the web user stays unsynchronised.
					Assert.Contains("licens", a.Shown.Single());
				}
			}
			Assert.Equal(1, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from ManPlanUser where CompanyId = @p0", com)));
			Assert.False((bool)WebState().Element("Users").Elements().Single(e => (int)e.Element("UserId") == webOnly).Element("Synced"));
		}
	}
}
