/*
 * These tests drive the Communicator's Authenticate and Messages classes against a running web
 * service. They seed rows with DatabaseFixture.Scalar and check the effects in two places: the
 * service's state.json, read as XML, and outbox.txt, a growing text log of sent SMS lines. Each
 * test uses its own company id, so rows left in the shared database do not collide. The offline
 * test points the service URL at a closed port, expects the failed calls to land in WsPool,
 * restores the URL in a finally block, and then replays the pool with flushWsPool. Within a test,
 * a requirement must be published, which fills in its WebReqId, before users are booked on it.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Xml.Linq;
using se.alvotix.FreeManPlan.Communicator;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The Communicator against the web stand-in (tests/run.sh starts it with login manplan/manplan,
	/// version 2.1.0, state in $FREEMANPLAN_WEB_STATE). Companies 9200-9299, other ids 92000+; each
	/// company's ManPlan customer number is its company id.
	/// </summary>
	[Collection("Database")]
	public class CommunicatorTests
	{
		/// <summary>
		/// The appSettings key whose value ServiceUrl rewrites. The same key is read back to
		/// restore the URL afterwards.
		/// </summary>
		const string UrlKey = "se.alvotix.FreeManPlan.Communicator.localhost.ManPlanWS12";
		/// <summary>
		/// If the variable is unset, this is null, and Path.Combine in Outbox and WebState throws
		/// ArgumentNullException.
		/// </summary>
		static readonly string StateDir = Environment.GetEnvironmentVariable("FREEMANPLAN_WEB_STATE");

		/// <summary>
		/// The parameter only lets xUnit inject the shared fixture; the constructor keeps nothing.
		/// </summary>
		public CommunicatorTests(DatabaseFixture db) { }

		static void Company(int id, string login, string pwd)
		{
			// The company id is bound once, as @p0, and used twice. Passing empty login and
			// password gives a company without web access.
			DatabaseFixture.Scalar("Insert into Company(CompanyId,Company,ManPlanLogin,ManPlanPwd,ManPlanCustomerNo) values(@p0,'Test',@p1,@p2,@p0)", id, login, pwd);
		}

		static void Event(int comId, int eventId)
		{
			// Every event lies on 2 May 2030 from 08:00 to 17:00. Created and Updated take the
			// start time.
			DatabaseFixture.Scalar("Insert into Event(EventId,CompanyId,Name,FromTime,ToTime,Project,CustomerId,Description,EventColor,Created,Updated) " +
				"values(@p0,@p1,'Mässa',@p2,@p3,'',0,'Monter','255,0,0,0',@p2,@p2)", eventId, comId, new DateTime(2030, 5, 2, 8, 0, 0), new DateTime(2030, 5, 2, 17, 0, 0));
		}

		static void Requirement(int comId, int eventId, int reqId, int typeOfReqId, int webReqId)
		{
			// The requirement asks for 2 people, has 0 booked and runs 08:00 to 12:00. A webReqId
			// of 0 marks it as not yet published; an Insert through editRequirementOnWeb writes
			// the real id back.
			DatabaseFixture.Scalar("Insert into Requirement(ReqId,CompanyId,TypeOfReqId,Created,EventId,NoOfReq,NoOfBooked,Description,FromTime,ToTime,Updated,WebReqId) " +
				"values(@p0,@p1,@p2,@p3,@p4,2,0,'Värdar',@p3,@p5,@p3,@p6)", reqId, comId, typeOfReqId, new DateTime(2030, 5, 2, 8, 0, 0), eventId, new DateTime(2030, 5, 2, 12, 0, 0), webReqId);
		}

		static void LocalUser(int comId, int userId, string mobilNo, int webUserId)
		{
			// The user starts unsynchronised and active. A webUserId of 0 leaves the user with no
			// web counterpart, which is how user2 starts in the queue test.
			DatabaseFixture.Scalar("Insert into ManPlanUser(UserId,CompanyId,FirstName,LastName,MobilNo,WebUserId,IsSynchronized,ActiveUser) values(@p0,@p1,'Eva','Ek',@p2,@p3,0,1)", userId, comId, mobilNo, webUserId);
		}

		/// <summary>Exports a new employee to the web as SynchronizeManPlanUser does and gives back the web user id.</summary>
		static int WebUser(Messages msg, int comId, string mobilNo)
		{
			// Every text field is set to an empty string rather than left null before the user is
			// exported.
			ClPlanUser user = new ClPlanUser { FirstName = "Eva", LastName = "Ek", MobilNo = mobilNo, TelNo = "", Email = "", Street = "", PostalCode = "", PostalAddress = "", PersonalId = "" };
			string errMsg = "";
			result res = new result();
			// The user goes by ref, and the export writes the new web id into user.UserId, which
			// the method returns.
			Assert.True(msg.exportUserToWeb(comId, ref user, ref errMsg, ref res));
			return user.UserId;
		}

		static string Outbox()
		{
			string path = Path.Combine(StateDir, "outbox.txt");
			// A missing outbox reads as empty, so a Contains check fails with a message instead of
			// throwing. The file only grows, so tests look for substrings.
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		static XElement WebState()
		{
			// The JSON reader maps objects to elements named by their keys and array entries to
			// child elements. That is why the callers walk Elements() without naming the items.
			// Max quotas lift the reader's size limits.
			using (XmlDictionaryReader r = JsonReaderWriterFactory.CreateJsonReader(File.ReadAllBytes(Path.Combine(StateDir, "state.json")), XmlDictionaryReaderQuotas.Max))
				return XElement.Load(r);
		}

		static XElement WebReq(int webReqId)
		{
			// This returns null once the web side has removed the requirement, which is what the
			// deletion checks assert.
			return WebState().Element("Requirements").Elements().FirstOrDefault(e => (int)e.Element("ReqId") == webReqId);
		}

		/// <summary>Points the program's service URL (Mono reads appSettings afresh for every new proxy) at the given address.</summary>
		static void ServiceUrl(string url)
		{
			// The running configuration is reached through the non-public configSystem field and
			// Configuration property.
			object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			System.Configuration.Configuration config = (System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system);
			// The change lives in memory only, because the configuration is never saved to its
			// file. If the key were missing, the indexer would return null and this line would
			// throw.
			config.AppSettings.Settings[UrlKey].Value = url;
		}

		[Fact]
		public void ConnectionLoginVersionAndRegistration()
		{
			Authenticate auth = new Authenticate();
			Assert.True(auth.checkConnection());
			// Spaces around the login still give a successful login.
			Assert.True(auth.PingManPlan(" manplan ", "manplan", "9201"));
			Assert.Equal("Inloggning korrect", auth.Msg);
			// A wrong password returns false and sets a different message.
			Assert.False(auth.PingManPlan("manplan", "fel", "9201"));
			Assert.NotEqual("Inloggning korrect", auth.Msg);

			// A client reporting 2.0.0 is told the service's latest version.
			Assert.Equal("2.1.0", auth.getLatestClientVersion("1234", "2.0.0"));
			// An empty string means the registration was accepted.
			Assert.Equal("", auth.RegNewCustomer("manplan", "manplan", "Eva", "Ek", "Test AB", "Gatan 1", "12345", "Staden", "eva@test.se", "0701"));
		}

		[Fact]
		public void SendMessagePutsTheSmsInTheOutbox()
		{
			Company(9202, "manplan", "manplan");
			result res = new result();
			// Outbox lines are tab-separated, with the kind SMS before the number and the text.
			Assert.True(new Messages().sendMessage(9202, "0709202001", "Möte kl 9 (9202)", ref res));
			Assert.Contains("\tSMS\t0709202001\tMöte kl 9 (9202)", Outbox());
		}

		[Fact]
		public void RequirementFromPublishingToAnswerConfirmationAndDeletion()
		{
			const int com = 9203, ev = 92031, req = 92032, type = 92033, user = 92034;
			const string mobile = "0709203001";
			Company(com, "manplan", "manplan");
			// WebTypeOfReqId 0 means the requirement type has not been published yet.
			DatabaseFixture.Scalar("Insert into TypeOfReq(TypeOfReqId,CompanyId,Description,WebTypeOfReqId) values(@p0,@p1,'Värd',0)", type, com);
			Event(com, ev);
			Requirement(com, ev, req, type, 0);
			Messages msg = new Messages();
			result res = new result();
			// The web user is created first, so the local employee can carry its web id.
			LocalUser(com, user, mobile, WebUser(msg, com, mobile));

			// The Insert publishes the requirement and stores WebReqId locally. The web state is
			// then looked up by that id.
			Assert.True(msg.editRequirementOnWeb(com, ev, req, ref res, Communicator.localhost.UpdateType.Insert));
			int webReqId = Convert.ToInt32(DatabaseFixture.Scalar("Select WebReqId from Requirement where ReqId = @p0", req));
			Assert.Equal("Mässa", (string)WebReq(webReqId).Element("EventName"));
			// The change is made locally only, and the Update call must carry it to the web.
			DatabaseFixture.Scalar("Update Requirement set NoOfReq = 3 where ReqId = @p0", req);
			Assert.True(msg.editRequirementOnWeb(com, ev, req, ref res, Communicator.localhost.UpdateType.Update));
			Assert.Equal(3, (int)WebReq(webReqId).Element("NoOfReq"));

			// Booking uses local ids, and the web requirement gains one Booked entry.
			Assert.True(msg.addUserToReq(com, user, req, ref res));
			Assert.Single(WebReq(webReqId).Element("Booked").Elements());
			Assert.True(msg.sendRequestForWork(com, user, req, ref res));
			Assert.Contains("\tSMS\t" + mobile + "\tFörfrågan om arbete: Mässa", Outbox());
			// A phone reply is simulated by calling the service's answer endpoint directly with
			// "Ja".
			new WebClient().DownloadString("http://127.0.0.1:8089/answer?mobileNo=" + mobile + "&answer=Ja");

			// Answers are fetched by the web requirement id, not the local one.
			DataSet yes = msg.getAllRequstForWork(com, webReqId, ref res);
			Assert.True(res.retStatus);
			Assert.Single(yes.Tables[0].Rows);
			// Today's messages are pulled into the local Messages table, where the answer row has
			// MessageType 3.
			Assert.True(msg.getMessage(com, DateTime.Today, DateTime.Today.AddDays(1), ref res));
			Assert.Equal("Ja", DatabaseFixture.Scalar("Select Answer from Messages where MobileNo = @p0 and CompanyId = @p1 and MessageType = 3", mobile, com));

			Assert.True(msg.sendConfirmationToWork(com, user, req, ref res));
			Assert.Contains("\tSMS\t" + mobile + "\tBekräftelse: du är bokad på Mässa", Outbox());
			// Deleting the event removes its published requirement from the web.
			Assert.True(msg.delEvent(com, ev, ref res));
			Assert.Null(WebReq(webReqId));
		}

		[Fact]
		public void WebUsersAreExportedSyncedListedImportedAndSentTheirLogin()
		{
			const int com = 9204;
			Company(com, "manplan", "manplan");
			Messages msg = new Messages();
			result res = new result();
			int webUserId = WebUser(msg, com, "0709204001");
			Assert.NotEqual(0, webUserId);

			Assert.True(msg.regUserSync(com, webUserId, 1, ref res));
			DataRow row = msg.getManPlanUsers(com, ref res).Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal(webUserId, Convert.ToInt32(row["UserId"]));
			Assert.True((bool)row["IsSynchronized"]);

			ClPlanUser user = new ClPlanUser { UserId = webUserId };
			string errMsg = "";
			Assert.True(msg.importUserFromWeb(com, ref user, ref errMsg, ref res));
			Assert.Equal("Ek", user.LastName);
			Assert.Equal("0709204001", user.MobilNo);

			Assert.True(msg.sendLoginToUser(com, webUserId, ref res));
			Assert.Contains("\tSMS\t0709204001\tInloggning ManPlan", Outbox());
		}

		[Fact]
		public void SpellsArePublishedAndDeletedForAPeriod()
		{
			const int com = 9205;
			Company(com, "manplan", "manplan");
			Messages msg = new Messages();
			result res = new result();
			for (int i = 0; i < 2; i++)
			{
				clSpell sp = new clSpell { Id = 92050 + i, ComId = com, TmpId = 1, ResourseName = "Kassa 9205", FromTime = new DateTime(2030, 6, 3 + i, 8, 0, 0), ToTime = new DateTime(2030, 6, 3 + i, 16, 0, 0),
					Break1FromTime = "12:00", Break1ToTime = "12:30", Break2FromTime = "", Break2ToTime = "", Break3FromTime = "", Break3ToTime = "", Break4FromTime = "", Break4ToTime = "", Comment = "", Customer = "" };
				Assert.True(msg.publishSpell(sp, ref res));
			}
			Func<int> published = () => WebState().Element("Spells").Elements().Count(e => (string)e.Element("Customer") == "9205");
			Assert.Equal(2, published());

			Assert.True(msg.delSpellsForPeriod(new DateTime(2030, 6, 1), new DateTime(2030, 6, 30, 23, 59, 0), com, 1, ref res));
			Assert.Equal(0, published());
		}

		[Fact]
		public void CallsMadeWhileTheServiceIsOutOfReachAreQueuedAndReplayed()
		{
			const int com = 9206, evA = 92061, reqA = 92062, evB = 92063, reqB = 92064, user = 92065, user2 = 92066;
			const string mobile = "0709206001";
			Company(com, "manplan", "manplan");
			Event(com, evA);
			Event(com, evB);
			Messages msg = new Messages();
			// Only the first user has a web id; user2 has 0 until the queued export is replayed.
			LocalUser(com, user, mobile, WebUser(msg, com, mobile));
			LocalUser(com, user2, "0709206002", 0);
			Requirement(com, evA, reqA, 0, 0);
			Requirement(com, evB, reqB, 0, 0);
			result res = new result();
			// reqA is published while the service is reachable, so the delEvent queued later has a
			// web requirement to remove.
			Assert.True(msg.editRequirementOnWeb(com, evA, reqA, ref res, Communicator.localhost.UpdateType.Insert));
			int webReqA = Convert.ToInt32(DatabaseFixture.Scalar("Select WebReqId from Requirement where ReqId = @p0", reqA));

			string url = ConfigurationManager.AppSettings[UrlKey];
			// Nothing listens on port 1, so every call fails to connect.
			ServiceUrl("http://127.0.0.1:1/ManPlanWS12.asmx");
			try
			{
				// This Messages is built after the URL change, so its calls go to the closed port.
				Messages offline = new Messages();
				ClPlanUser newUser = new ClPlanUser { UserId = user2, FirstName = "Per", LastName = "Al", MobilNo = "0709206002", TelNo = "", Email = "", Street = "", PostalCode = "", PostalAddress = "", PersonalId = "" };
				string errMsg = "";
				// Each failing call returns false and leaves a code for its operation in res.res.
				// For sendMessage, res.err is also Varning.
				Assert.False(offline.sendMessage(com, mobile, "Kö-test 9206", ref res));
				Assert.Equal(1358, res.res);
				Assert.Equal(ErrorType.Varning, res.err);
				Assert.False(offline.addUserToReq(com, user, reqA, ref res));
				Assert.Equal(1359, res.res);
				Assert.False(offline.sendRequestForWork(com, user, reqA, ref res));
				Assert.Equal(1357, res.res);
				Assert.False(offline.sendConfirmationToWork(com, user, reqA, ref res));
				Assert.Equal(1355, res.res);
				Assert.False(offline.editRequirementOnWeb(com, evB, reqB, ref res, Communicator.localhost.UpdateType.Insert));
				Assert.Equal(1354, res.res);
				// user2 has no web id yet, so the export has to be queued as well.
				Assert.False(offline.exportUserToWeb(com, ref newUser, ref errMsg, ref res));
				Assert.Equal(1361, res.res);
				Assert.False(offline.delEvent(com, evA, ref res));
				Assert.Equal(1356, res.res);
			}
			finally
			{
				// The URL is restored in finally, so later tests reach the service even if an
				// assert above fails.
				ServiceUrl(url);
			}
			// Each of the seven failed calls must leave one WsPool row, found through param3
			// holding the company id as text.
			Assert.Equal(7, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from WsPool where param3 = '9206'")));

			string before = Outbox();
			// flushWsPool replays the queue, and the following count asserts that the table is
			// then empty.
			Assert.True(new Messages().flushWsPool());
			Assert.Equal(0, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from WsPool")));
			// Only the text added during the replay is searched, because the outbox keeps earlier
			// tests' lines.
			string sent = Outbox().Substring(before.Length);
			Assert.Contains("\t" + mobile + "\tKö-test 9206", sent);
			Assert.Contains("\t" + mobile + "\tFörfrågan om arbete", sent);
			Assert.Contains("\t" + mobile + "\tBekräftelse", sent);
			// The replayed delEvent removed reqA.
			Assert.Null(WebReq(webReqA));
			// The replayed Insert gave reqB a web id.
			int webReqB = Convert.ToInt32(DatabaseFixture.Scalar("Select WebReqId from Requirement where ReqId = @p0", reqB));
			Assert.Equal("Mässa", (string)WebReq(webReqB).Element("EventName"));
			int webUser2 = Convert.ToInt32(DatabaseFixture.Scalar("Select WebUserId from ManPlanUser where UserId = @p0", user2));
			// The replayed export gave user2 a web id and marked the web user Synced.
			Assert.Contains(WebState().Element("Users").Elements(), e => (int)e.Element("UserId") == webUser2 && (string)e.Element("LastName") == "Al" && (bool)e.Element("Synced"));
		}

		[Fact]
		public void ACompanyWithoutWebLoginGetsNoServiceCalls()
		{
			const int com = 9207;
			// With no web login, each call below must fail before any service call.
			Company(com, "", "");
			Messages msg = new Messages();
			result res = new result();
			msg.getAllRequstForWork(com, 1, ref res);
			Assert.False(res.retStatus);
			// getAllRequstForWork reports failure through res, with code 1215.
			Assert.Equal(1215, res.res);
			Assert.False(msg.getMessage(com, DateTime.Today, DateTime.Today, ref res));
			// A spell with only ComId set is enough for the login check to refuse it.
			Assert.False(msg.publishSpell(new clSpell { ComId = com }, ref res));
			Assert.False(msg.sendLoginToUser(com, 1, ref res));
		}

		[Fact]
		public void AnUnknownRequirementIsReportedAndNotQueued()
		{
			const int com = 9208;
			Company(com, "manplan", "manplan");
			Messages msg = new Messages();
			result res = new result();
			// Neither the user nor the requirement exists. The error is an Exception with code 0,
			// and unlike unreachable-service failures, nothing is queued.
			Assert.False(msg.addUserToReq(com, 92081, 92089, ref res));
			Assert.Equal(ErrorType.Exception, res.err);
			Assert.Equal(0, res.res);
			Assert.Equal(0, Convert.ToInt32(DatabaseFixture.Scalar("Select Count(*) from WsPool where param3 = '9208'")));

			// A requirement that was never published: the web refuses each call, and the caller is told so.
			Requirement(com, 0, 92082, 0, 0);
			LocalUser(com, 92083, "0709208003", WebUser(msg, com, "0709208003"));
			Assert.False(msg.addUserToReq(com, 92083, 92082, ref res));
			Assert.False(msg.sendRequestForWork(com, 92083, 92082, ref res));
			Assert.False(msg.sendConfirmationToWork(com, 92083, 92082, ref res));

			// A requirement the web does not know gives no answers.
			DataSet ds = msg.getAllRequstForWork(com, 92089, ref res);
			Assert.Empty(ds.Tables);
		}
	}
}
