/*
 * Drives the event window through its own handlers and checks each result in two places: the local
 * database, through DatabaseFixture.Scalar, and the web side, read back from state.json as XML.
 * Company seeds a company with two requirement types and two employees exported to the web.
 * NewEvent saves an event the way the Company window creates one, and Open reopens it the way a
 * calendar does. A dialog that a handler opens is reached through WhenShown, which has to be armed
 * before the Raise that opens it, because Raise blocks until the modal dialog closes. Each test
 * uses its own company number, so its rows never collide with another test's.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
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
	/// Events: AdminEventToBook as the Company window opens it, and the booking and sending
	/// dialogs it opens, against the web stand-in. Companies 9800-9849 (customer number = company id);
	/// a company's types of requirement are com*10+1 and +2, its employees com*10+3 and +4.
	/// </summary>
	[Collection("Database")]
	public class EventTests
	{
		/// <summary>
		/// The directory named by the FREEMANPLAN_WEB_STATE environment variable. state.json and
		/// outbox.txt are read from it after each step, so every read sees the web side as it is at
		/// that moment.
		/// </summary>
		static readonly string StateDir = Environment.GetEnvironmentVariable("FREEMANPLAN_WEB_STATE");

		/// <summary>Keeps the test configuration once Mono's first web call starts System.Web (see CommunicatorTests).</summary>
		static EventTests()
		{
			// RunClassConstructor makes CommunicatorTests' static constructor run now, before this
			// class's first test. The runtime runs a static constructor at most once per
			// AppDomain, however many classes ask for it.
			RuntimeHelpers.RunClassConstructor(typeof(CommunicatorTests).TypeHandle);
		}

		/// <summary>
		/// Taking DatabaseFixture makes xUnit build the shared fixture first, so the database is
		/// upgraded and the settings are loaded before any test here runs. The instance itself is
		/// not kept.
		/// </summary>
		public EventTests(DatabaseFixture db) { }

		/// <summary>A company on the web with two types of requirement and two synchronised employees.</summary>
		static void Company(int com, string login = "manplan")
		{
			// The company id is bound once as @p0 and used as both CompanyId and
			// ManPlanCustomerNo. login fills ManPlanLogin; an empty one gives a company without
			// web access.
			DatabaseFixture.Scalar("Insert into Company(CompanyId,Company,ManPlanLogin,ManPlanPwd,ManPlanCustomerNo) values(@p0,'Test',@p1,'manplan',@p0)", com, login);
			result res = new result();
			for (int i = 1; i <= 2; i++)
			{
				// The requirement types get ids com*10+1 and com*10+2 with WebTypeOfReqId 0, so
				// for com 9801 they are 98011 and 98012, and neither is known on the web yet.
				DatabaseFixture.Scalar("Insert into TypeOfReq(TypeOfReqId,CompanyId,Description,WebTypeOfReqId) values(@p0,@p1,@p2,0)", com * 10 + i, com, i == 1 ? "Värd" : "Kock");
				// The mobile number is "07" + company + "00" + i; for com 9801 and i = 1 that is
				// 079801001. The outbox checks build the same string.
				ClPlanUser user = new ClPlanUser { FirstName = "Anna" + i, LastName = "Ek", MobilNo = "07" + com + "00" + i, TelNo = "", Email = "", Street = "", PostalCode = "", PostalAddress = "", PersonalId = "" };
				string errMsg = "";
				// The employee is exported only when the company has a login. Whatever user.UserId
				// holds after the ref call is what the next insert stores as WebUserId.
				if (login != "") Assert.True(new Messages().exportUserToWeb(com, ref user, ref errMsg, ref res));
				DatabaseFixture.Scalar("Insert into ManPlanUser(UserId,CompanyId,FirstName,LastName,MobilNo,WebUserId,IsSynchronized,ActiveUser,ChemeColor) values(@p0,@p1,@p2,'Ek',@p3,@p4,1,1,'255,0,0,255')",
					com * 10 + 2 + i, com, user.FirstName, user.MobilNo, user.UserId);
			}
		}

		/// <summary>A new event with two requirements, made and saved as from the Company window's "new event".</summary>
		static int NewEvent(int com, string name)
		{
			// Built from a company node and a day, as the Company window's "new event" does it.
			// The using disposes the form even when an assertion fails.
			using (AdminEventToBook d = new AdminEventToBook(new Company.nodeinfo { comId = com }, new DateTime(2030, 9, 2)))
			{
				d.Show();
				FormDriver.Get<TextBox>(d, "tbName").Text = name;
				for (int i = 1; i <= 2; i++)
				{
					// Each pass adds a requirement row and then picks a type in cbNeed for the row
					// just added, so the two calls must stay in this order. The loop ends with
					// types com*10+1 and com*10+2.
					FormDriver.Raise(d, "btnAddNeed_Click");
					FormDriver.Get<ComboBox>(d, "cbNeed").SelectedValue = com * 10 + i;
				}
				FormDriver.Raise(d, "btnSave_Click");
				// A successful save is expected to dispose the form; a validation message would
				// leave the form open and fail here.
				Assert.True(d.IsDisposed);
			}
			// The event is found by company and name. The name is unique because each test puts
			// its company number into it.
			return Convert.ToInt32(DatabaseFixture.Scalar("Select EventId from Event where CompanyId = @p0 and Name = @p1", com, name));
		}

		/// <summary>The event as opened from a calendar, its first requirement selected.</summary>
		static AdminEventToBook Open(int com, int eventId)
		{
			AdminEventToBook d = new AdminEventToBook(new clSpell { Id = eventId, ComId = com });
			d.Show();
			return d;
		}

		static int FirstReqId(AdminEventToBook d)
		{
			// Reads ReqId from the DataRowView behind dgReq's current row, which is the first
			// requirement right after Open.
			return Convert.ToInt32(((DataRowView)FormDriver.Get<DataGridView>(d, "dgReq").CurrentRow.DataBoundItem)["ReqId"]);
		}

		/// <summary>Once a modal dialog that <paramref name="which"/> picks is shown, it gets <paramref name="act"/> (once).</summary>
		internal static void WhenShown(Func<Form, bool> which, Action<Form> act)
		{
			// A Windows Forms timer ticks on the UI thread's message loop, and that loop keeps
			// running inside ShowDialog. The check therefore runs while the handler that opened
			// the dialog is still blocked.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// Only a visible modal form that which accepts is taken. Until one appears, the
				// tick returns and polls again 50 ms later.
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && which(x));
				if (f == null) return;
				// The timer is disposed before act runs, so it fires at most once, even if act
				// opens further modal loops in which the timer would otherwise tick again.
				timer.Dispose();
				act(f);
			};
			timer.Start();
		}

		/// <summary>In the booking dialog, lists the company's available staff (its two employees) and ticks them.</summary>
		static void TickEmployees(Form f)
		{
			// Choosing all available employees fills dgEmployees, and then every row's Selected
			// cell is ticked. For these companies that means both seeded employees.
			FormDriver.Get<RadioButton>(f, "rbAllAvailableEmp").Checked = true;
			foreach (DataGridViewRow row in FormDriver.Get<DataGridView>(f, "dgEmployees").Rows)
				row.Cells["Selected"].Value = true;
		}

		/// <summary>Books the company's two employees for the selected requirement through "Boka personal".</summary>
		static void Book(AdminEventToBook d)
		{
			// Armed before the Raise below, because btnBookEmp_Click does not return until the
			// booking dialog it shows has closed.
			WhenShown(f => f is GetEmployeesForEvent, f =>
			{
				TickEmployees(f);
				FormDriver.Raise(f, "btnBookEmp_Click");
			});
			FormDriver.Raise(d, "btnBookEmp_Click");
		}

		static XElement WebReq(int webReqId)
		{
			// JsonReaderWriterFactory turns the JSON into XML: properties become elements and
			// array entries become child elements, so the (int) cast parses each ReqId's text.
			// FirstOrDefault returns null when no requirement has that id, which the delete test
			// relies on.
			using (XmlDictionaryReader r = JsonReaderWriterFactory.CreateJsonReader(File.ReadAllBytes(Path.Combine(StateDir, "state.json")), XmlDictionaryReaderQuotas.Max))
				return XElement.Load(r).Element("Requirements").Elements().FirstOrDefault(e => (int)e.Element("ReqId") == webReqId);
		}

		static int WebReqId(int reqId)
		{
			return Convert.ToInt32(DatabaseFixture.Scalar("Select WebReqId from Requirement where ReqId = @p0", reqId));
		}

		static int WebUserId(int userId)
		{
			return Convert.ToInt32(DatabaseFixture.Scalar("Select WebUserId from ManPlanUser where UserId = @p0", userId));
		}

		[Fact]
		public void AnEventWithTwoRequirementsIsStoredAndPublished()
		{
			const int com = 9801;
			Company(com);
			int ev = NewEvent(com, "Mässa 9801");
			for (int type = com * 10 + 1; type <= com * 10 + 2; type++)
			{
				// Each type's WebReqId is taken from its local Requirement row and then looked up
				// in the web state, which ties the two sides together.
				XElement web = WebReq(Convert.ToInt32(DatabaseFixture.Scalar("Select WebReqId from Requirement where EventId = @p0 and TypeOfReqId = @p1", ev, type)));
				Assert.Equal("Mässa 9801", (string)web.Element("EventName"));
				// WebTypeOfReqId was seeded as 0. After the save, the local value must equal the
				// web's TypeOfReqId, and the next line checks that it is no longer 0.
				Assert.Equal(DatabaseFixture.Scalar("Select WebTypeOfReqId from TypeOfReq where TypeOfReqId = @p0", type), (int)web.Element("TypeOfReqId"));
				Assert.NotEqual(0, (int)web.Element("TypeOfReqId"));
				// 8:00 on the chosen day is the start time a new requirement is expected to get.
				Assert.Equal(new DateTime(2030, 9, 2, 8, 0, 0), DateTime.Parse((string)web.Element("FromTime")));
			}
		}

		[Fact]
		public void ARequirementsNumberAndTimesAreChangedAndPublished()
		{
			const int com = 9802;
			Company(com);
			int ev = NewEvent(com, "Mässa 9802");
			int req;
			using (AdminEventToBook d = Open(com, ev))
			{
				req = FirstReqId(d);
				DataGridViewRow row = FormDriver.Get<DataGridView>(d, "dgReq").CurrentRow;
				// The cells are edited on the current row, the first requirement, so req names the
				// row whose changes are checked below.
				row.Cells["NoOfReq"].Value = 3;
				row.Cells["FromTime"].Value = new DateTime(2030, 9, 2, 10, 0, 0);
				row.Cells["ToTime"].Value = new DateTime(2030, 9, 2, 14, 0, 0);
				FormDriver.Raise(d, "btnSave_Click");
			}
			// Both sides are checked: locally 3 wanted and an end at 14:00, and on the web the
			// same number and a start at 10:00.
			Assert.Equal(3, Convert.ToInt32(DatabaseFixture.Scalar("Select NoOfReq from Requirement where ReqId = @p0", req)));
			Assert.Equal(new DateTime(2030, 9, 2, 14, 0, 0), DatabaseFixture.Scalar("Select ToTime from Requirement where ReqId = @p0", req));
			XElement web = WebReq(WebReqId(req));
			Assert.Equal(3, (int)web.Element("NoOfReq"));
			Assert.Equal(new DateTime(2030, 9, 2, 10, 0, 0), DateTime.Parse((string)web.Element("FromTime")));
		}

		[Fact]
		public void TwoEmployeesAreBookedForARequirement()
		{
			const int com = 9803;
			Company(com);
			using (AdminEventToBook d = Open(com, NewEvent(com, "Mässa 9803")))
			{
				int req = FirstReqId(d);
				Book(d);
				// Two rows in UserToRequirement, and a NoOfBooked of 2 in the grid, show that the
				// window was refreshed after the booking dialog closed.
				Assert.Equal(2, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from UserToRequirement where ReqId = @p0", req)));
				Assert.Equal(2, Convert.ToInt32(FormDriver.Get<DataGridView>(d, "dgReq").CurrentRow.Cells["NoOfBooked"].Value));
				// The web's Booked list is sorted before it is compared. The expected array lists
				// the first employee's web id first, so that id must be the lower of the two.
				Assert.Equal(new[] { WebUserId(com * 10 + 3), WebUserId(com * 10 + 4) }, WebReq(WebReqId(req)).Element("Booked").Elements().Select(e => (int)e).OrderBy(i => i));
			}
		}

		[Fact]
		public void EmployeesAreSentARequestAndOnceBookedAConfirmation()
		{
			const int com = 9804;
			Company(com);
			using (AdminEventToBook d = Open(com, NewEvent(com, "Mässa 9804")))
			{
				// This first pass through the booking dialog only sends requests. The Answer
				// inside gives Yes to every modal form that is open when its timer ticks, the
				// booking dialog included.
				WhenShown(f => f is GetEmployeesForEvent, f =>
				{
					TickEmployees(f);
					using (new FormDriver.Answer(DialogResult.Yes))
						FormDriver.Raise(f, "btnSendRequest_Click");
				});
				FormDriver.Raise(d, "btnBookEmp_Click");
				// Then the employees are booked, and SendToAll leaves the send dialog as it opens.
				// The outbox check below expects that default to send confirmations.
				Book(d);
				SendToAll(d, f => { });
			}
			// outbox.txt holds tab-separated lines. Each employee's mobile number must appear with
			// the request text and also with the confirmation text.
			string outbox = File.ReadAllText(Path.Combine(StateDir, "outbox.txt"));
			foreach (string mobile in new[] { "07" + com + "001", "07" + com + "002" })
			{
				Assert.Contains("\t" + mobile + "\tFörfrågan om arbete: Mässa 9804 2030-09-02 08:00-17:00", outbox);
				Assert.Contains("\t" + mobile + "\tBekräftelse: du är bokad på Mässa 9804", outbox);
			}
		}

		/// <summary>Opens the event's send dialog, lets choose set it, ticks every employee and sends.</summary>
		static void SendToAll(AdminEventToBook d, Action<Form> choose)
		{
			// choose runs first, so it can switch the mode or fill in text before every employee
			// row is ticked and btnSendMsg_Click sends.
			WhenShown(f => f is SendMsgOrConfirmation, f =>
			{
				choose(f);
				foreach (DataGridViewRow row in FormDriver.Get<DataGridView>(f, "dgEmployees").Rows)
					row.Cells["Selected"].Value = true;
				FormDriver.Raise(f, "btnSendMsg_Click");
			});
			FormDriver.Raise(d, "btnSendMsg_Click");
		}

		[Fact]
		public void ATypedMessageIsSentToTheTickedEmployees()
		{
			const int com = 9809;
			Company(com);
			using (AdminEventToBook d = Open(com, NewEvent(com, "Mässa 9809")))
			{
				Book(d);
				SendToAll(d, f =>
				{
					// Switching to a typed message and filling tbMsg replaces the default
					// confirmation. The company number in the text makes the outbox line unique to
					// this test.
					FormDriver.Get<RadioButton>(f, "rbSendMsg").Checked = true;
					FormDriver.Get<TextBox>(f, "tbMsg").Text = "Samling kl 7 (9809)";
				});
			}
			string outbox = File.ReadAllText(Path.Combine(StateDir, "outbox.txt"));
			foreach (string mobile in new[] { "07" + com + "001", "07" + com + "002" })
				Assert.Contains("\tSMS\t" + mobile + "\tSamling kl 7 (9809)", outbox);
		}

		[Fact]
		public void ThePrintShowsTheEventAndItsBookedStaff()
		{
			const int com = 9805;
			Company(com);
			DataTable shown = null;
			using (AdminEventToBook d = Open(com, NewEvent(com, "Mässa 9805")))
			{
				Book(d);
				// The report viewer form is recognised by its first control. That control's first
				// child is taken as a tab control whose first page holds a grid bound to the
				// printed data.
				WhenShown(f => f.Controls.Count > 0 && f.Controls[0] is CrystalDecisions.Windows.Forms.CrystalReportViewer, f =>
				{
					shown = (DataTable)((DataGridView)((TabControl)f.Controls[0].Controls[0]).TabPages[0].Controls[0]).DataSource;
					// Closing the viewer ends its modal loop, so btnPrint_Click can return. shown
					// is checked only after the window has been disposed.
					f.Close();
				});
				FormDriver.Raise(d, "btnPrint_Click");
			}
			Assert.Equal(new[] { "Anna1", "Anna2" }, shown.Rows.Cast<DataRow>().Select(r => (string)r["FirstName"]).OrderBy(n => n));
			Assert.All(shown.Rows.Cast<DataRow>(), r => Assert.Equal("Mässa 9805", r["Name"]));
		}

		[Fact]
		public void DeletingTheEventRemovesItsRequirementsAndBookingsHereAndOnTheWeb()
		{
			const int com = 9806;
			Company(com);
			int ev = NewEvent(com, "Mässa 9806");
			int webReqId;
			using (AdminEventToBook d = Open(com, ev))
			{
				// The web id is read before deleting, because the local Requirement row that holds
				// it is removed.
				webReqId = WebReqId(FirstReqId(d));
				Book(d);
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.Yes))
				{
					FormDriver.Raise(d, "btnDelete_Click");
					// Exactly one modal dialog, the delete confirmation, is shown and answered
					// Yes. After that the window is expected to close itself.
					Assert.Single(a.Shown);
				}
				Assert.True(d.IsDisposed);
			}
			foreach (string table in new[] { "Event", "Requirement", "UserToRequirement" })
				Assert.Equal(0, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from " + table + " where EventId = @p0", ev)));
			// The web requirement must be gone too; WebReq returns null when no entry matches.
			Assert.Null(WebReq(webReqId));
		}

		[Fact]
		public void ReversedTimesAreRefusedAndNothingIsStored()
		{
			const int com = 9807;
			Company(com);
			using (AdminEventToBook d = new AdminEventToBook(new Company.nodeinfo { comId = com }, new DateTime(2030, 9, 2)))
			{
				d.Show();
				// The from time is moved to 18:00, which the test treats as later than the form's
				// to time.
				FormDriver.Get<DateTimePicker>(d, "dtpFrom").Value = new DateTime(2030, 9, 2, 18, 0, 0);
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.OK))
				{
					FormDriver.Raise(d, "btnSave_Click");
					// Exactly one message is answered OK, and the form stays open, so nothing was
					// written to the Event table.
					Assert.Single(a.Shown);
				}
				Assert.False(d.IsDisposed);
			}
			Assert.Equal(0, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from Event where CompanyId = @p0", com)));
		}

		[Fact]
		public void WithoutWebLoginTheEventIsStoredAndItsRequirementsQueuedWithANotice()
		{
			const int com = 9808;
			// An empty login skips the web export of the two employees.
			Company(com, "");
			using (AdminEventToBook d = new AdminEventToBook(new Company.nodeinfo { comId = com }, new DateTime(2030, 9, 2)))
			{
				d.Show();
				FormDriver.Get<TextBox>(d, "tbName").Text = "Mässa 9808";
				// Only one requirement is added, which is why exactly one local row and one queued
				// row are expected below.
				FormDriver.Raise(d, "btnAddNeed_Click");
				using (FormDriver.Answer a = new FormDriver.Answer(DialogResult.OK))
				{
					FormDriver.Raise(d, "btnSave_Click");
					// Answer records caption + ": " + text, so EndsWith checks that the message
					// text is language string 1354 in the current language.
					Assert.EndsWith(": " + new clCulture().getLngString(1354, StartMDI.settings.Language), a.Shown.Single());
				}
			}
			// The requirement is kept locally with WebReqId 0, and a WsPool row with WsFunction
			// 10, whose param13 holds the event name, is queued.
			Assert.Equal(1, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from Requirement where CompanyId = @p0 and WebReqId = 0", com)));
			Assert.Equal(1, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from WsPool where WsFunction = 10 and param13 = 'Mässa 9808'")));
		}
	}
}
