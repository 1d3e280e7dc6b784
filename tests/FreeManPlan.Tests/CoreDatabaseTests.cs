/*
 * Runs the core library's database classes against the shared upgraded database: each test seeds
 * rows directly with DatabaseFixture.Scalar, whose @p0, @p1, ... are bound in the order of the
 * values, then calls the library and checks what it reads back or writes. The collection runs its
 * tests one at a time on one database that is not reset between them, so each test keeps to its
 * own company and row ids. The Add helpers repeat the inserts the program itself makes, and the
 * calendar helper supplies the week and month bounds the library is queried with.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// The core library's database jobs as the program calls them. Companies 9100-9199,
	/// users, resources, spells, events and requirements from 91000.
	/// </summary>
	[Collection("Database")]
	public class CoreDatabaseTests
	{
		/// <summary>
		/// Shared through the "Database" collection; its constructor has already run the upgrade
		/// and loaded the settings before any test here runs.
		/// </summary>
		readonly DatabaseFixture db;
		/// <summary>
		/// Week and month bounds come from the program's own helper, so the ranges match those the
		/// calendars query with.
		/// </summary>
		readonly ClCalendarHelper cal = new ClCalendarHelper();

		public CoreDatabaseTests(DatabaseFixture db) { this.db = db; }

		/// <summary>
		/// Casts straight to int, which fits SELECT Count(*); a query that returns no row or NULL
		/// would throw here.
		/// </summary>
		static int Count(string sql, params object[] values) { return (int)DatabaseFixture.Scalar(sql, values); }

		static void AddCompany(int id, string name, object licens)
		{
			// A C# null must be passed as DBNull.Value to store SQL NULL, since ADO.NET does not
			// send a parameter whose value is null; the licence tests below rely on NULL versus 1.
			DatabaseFixture.Scalar("INSERT INTO Company (CompanyId,OrgId,Company,ChemeColor,Licens) VALUES (@p0,1,@p1,'255,1,2,3',@p2)", id, name, licens ?? DBNull.Value);
		}

		// As ucEmployee stores a new employee (WebUserId '0'), with a name and colour.
		static void AddUser(int id, int comId, string first, string last)
		{
			// Created and Updated both take @p4. The colour text '200,10,20,30' is what later
			// assertions expect back as Color.FromArgb(200, 10, 20, 30) on this user's spells.
			DatabaseFixture.Scalar("INSERT INTO ManPlanUser (UserId,OrgId,CompanyId,WebUserId,FirstName,LastName,ChemeColor,Created,Updated) " +
				"VALUES (@p0,'1',@p1,'0',@p2,@p3,'200,10,20,30',@p4,@p4)", id, comId, first, last, DateTime.Now);
		}

		// The statement Company.WeekDragDrop.cs saves a spell with (ids sent as text, as there).
		static void AddSpell(int id, int comId, int resId, int empId, DateTime from, DateTime to)
		{
			// Ids go in as strings and the break times as empty strings; @p6 fills both Created
			// and Updated.
			DatabaseFixture.Scalar("Insert into Spells(SpellId,ComId,ResId,EmpId,PeriodId,TypeOfReqId,CustId,FromTime,ToTime,Break1FromTime,Break2FromTime,Break3FromTime,Break4FromTime,Break1ToTime,Break2ToTime,Break3ToTime,Break4ToTime,Created,Updated) " +
				"values(@p0,@p1,@p2,@p3,'0','0','0',@p4,@p5,'','','','','','','','',@p6,@p6)", "" + id, "" + comId, "" + resId, "" + empId, from, to, DateTime.Now);
		}

		[Fact]
		public void UpgradeAddsColumnsAndTablesAndStampsTheVersionOnce()
		{
			// True means the fixture's updateDB call upgraded the fresh database.
			Assert.True(db.Upgraded);
			Assert.Equal(1, Count("SELECT Count(*) FROM syscolumns WHERE id = object_id('ManPlanUser') AND name = 'WebUserId'"));
			Assert.Equal(1, Count("SELECT Count(*) FROM syscolumns WHERE id = object_id('Requirement') AND name = 'WebReqId'"));
			Assert.Equal(1, Count("SELECT Count(*) FROM syscolumns WHERE id = object_id('Event') AND name = 'EventId'"));
			Assert.Equal(1, Count("SELECT count(*) FROM sysobjects WHERE id = OBJECT_ID('getNextUserId')"));
			// After the upgrade, Templates must have no key constraints at all.
			Assert.Equal(0, Count("SELECT Count(*) FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE TABLE_NAME = 'Templates'"));
			Assert.Equal(DatabaseFixture.Version, DatabaseFixture.Scalar("SELECT DbVersion FROM Settings"));

			// A second call at the version already stamped must report that nothing was upgraded,
			// while ClientVersion still holds that version.
			Assert.False(new clDbHandler().updateDB(DatabaseFixture.Version));
			Assert.Equal(DatabaseFixture.Version, DatabaseFixture.Scalar("SELECT ClientVersion FROM Settings"));
		}

		[Fact]
		public void SpellsLoadForEmployeeResourceAndCompanyWithinTheWeek()
		{
			AddCompany(9100, "Spell AB", null);
			AddUser(91000, 9100, "Anna", "Berg");
			DatabaseFixture.Scalar("Insert into Resourses (ResId,CompanyId,ResName,ResDesc,ChemeColor) values(91000,9100,'Kassa','','200,40,50,60')");
			AddSpell(91000, 9100, 0, 91000, new DateTime(2030, 3, 5, 8, 0, 0), new DateTime(2030, 3, 5, 16, 0, 0));
			AddSpell(91001, 9100, 91000, 0, new DateTime(2030, 3, 6, 9, 0, 0), new DateTime(2030, 3, 6, 12, 0, 0));
			AddSpell(91002, 9100, 0, 91000, new DateTime(2030, 3, 12, 8, 0, 0), new DateTime(2030, 3, 12, 16, 0, 0));
			// Left by an employee who is gone, without a resource.
			AddSpell(91003, 9100, 0, 91009, new DateTime(2030, 3, 7, 8, 0, 0), new DateTime(2030, 3, 7, 16, 0, 0));
			DateTime from = new DateTime(), to = new DateTime();
			// 6 March 2030 is a Wednesday, so the range is the week starting Monday 4 March; the
			// spell on 12 March falls in the next week and is left out.
			cal.getDatesInWeek(new DateTime(2030, 3, 6), ref from, ref to);
			clSpells spells = new clSpells();

			clSpell emp = (clSpell)Assert.Single(spells.getSpellsForUser(91000, from, to));
			Assert.Equal(91000, emp.Id);
			Assert.Equal(new DateTime(2030, 3, 5, 16, 0, 0), emp.ToTime);
			Assert.Equal(ManPlanType.ManPlanUser, emp.MpType);
			// An employee's spell takes its colour and name from the user row, not from the spell.
			Assert.Equal(Color.FromArgb(200, 10, 20, 30), emp.BgColor);

			// The spell with ResId 91000 and EmpId 0 is the only one for the resource; resource
			// spells are named after the resource.
			clSpell res = (clSpell)Assert.Single(spells.getSpellsForResourse(91000, from, to));
			Assert.Equal(91001, res.Id);
			Assert.Equal("Kassa", res.SpellName);
			Assert.Equal(ManPlanType.Resource, res.MpType);
			Assert.Equal(Color.FromArgb(200, 40, 50, 60), res.BgColor);

			// The company has the employee's spell and the resource's.
			Assert.Equal(new[] { "91000 Anna Berg", "91001 Kassa" }, spells.getSpellsForCompany(9100, from, to).Cast<clSpell>().Select(sp => sp.Id + " " + sp.SpellName));
		}

		/// <summary>
		/// Mondays (WeekDay1) and Wednesdays (WeekDay3) every week, 08:00-16:00, from 1 January
		/// 2030.
		/// </summary>
		[Fact]
		public void RepeatableSpellSpreadsOverWeekAndMonthWithoutHiddenDayAndWithDayComment()
		{
			AddCompany(9101, "Regel AB", null);
			AddUser(91001, 9101, "Bo", "Ek");
			clRepSpell rule = new clRepSpell();
			rule.ComId = 9101;
			rule.EmpId = 91001;
			rule.FromTime = new DateTime(2030, 1, 1, 8, 0, 0);
			rule.ToTime = new DateTime(2030, 1, 1, 16, 0, 0);
			rule.WeekDay1 = true;
			rule.WeekDay3 = true;
			rule.RepeatEveryNoWeek = 1;
			rule.StartFromDate = new DateTime(2030, 1, 1);
			rule.StopRule = 1;
			rule.StopAfter = 10;
			rule.EndDate = rule.StartFromDate.AddDays(70);
			rule.Comment = "Kassa";
			// The saved rule gets a RepeatId, which the spells read later carry as their Id.
			Assert.True(rule.SaveSpell(true, 0));

			DateTime from = new DateTime(), to = new DateTime();
			cal.getDatesInWeek(new DateTime(2030, 3, 6), ref from, ref to);
			clRepSpell week = new clRepSpell();
			// The week of 6 March holds Monday 4 and Wednesday 6, so two spells; the name and
			// colour passed in are applied to them.
			Assert.Equal(2, week.getRepeatableSpellsForEmp(91001, 9101, from, to, Color.Red, "Bo"));
			clSpell monday = (clSpell)week.Spells[0], wednesday = (clSpell)week.Spells[1];
			Assert.Equal(new DateTime(2030, 3, 4, 8, 0, 0), monday.FromTime);
			Assert.Equal(new DateTime(2030, 3, 6, 16, 0, 0), wednesday.ToTime);
			Assert.Equal(rule.RepeatId, wednesday.Id);
			Assert.Equal("Bo", wednesday.SpellName);

			// Hides only that one date of the rule; the comment is saved for Wednesday alone.
			week.delRepSpellForThisDay(monday);
			week.saveComment(wednesday, "Sjuk");
			cal.getDatesInMonth(new DateTime(2030, 3, 6), ref from, ref to);
			clRepSpell month = new clRepSpell();
			// March has eight Mondays and Wednesdays (4, 6, 11, 13, 18, 20, 25, 27); with the 4th
			// hidden, seven remain.
			Assert.Equal(7, month.getRepeatableSpellsForCompany(9101, from, to));
			ArrayList days = month.Spells;
			Assert.DoesNotContain(days.Cast<clSpell>(), s => s.FromTime.Date == new DateTime(2030, 3, 4));
			// The day's comment is added after the rule's comment with a space: "Kassa" + "Sjuk"
			// gives "Kassa Sjuk".
			Assert.Equal("Kassa Sjuk", days.Cast<clSpell>().Single(s => s.FromTime.Date == new DateTime(2030, 3, 6)).Comment);
			// Without a colour argument, the company view takes the employee's colour from the
			// user row.
			Assert.Equal(Color.FromArgb(200, 10, 20, 30), ((clSpell)days[0]).BgColor);
		}

		[Fact]
		public void RuleShiftsKeepTheirRulesCompanyAndANightShiftEndsTheMorningAfter()
		{
			AddCompany(9106, "Natt AB", null);
			AddCompany(9107, "Grann AB", null);
			AddUser(91061, 9106, "Nils", "Natt");
			// The bus belongs to 9106, while Nils's rule below is saved under 9107.
			DatabaseFixture.Scalar("INSERT INTO Resourses (ResId,CompanyId,ResName,ChemeColor) VALUES (91062,9106,'Buss','255,40,50,60')");
			// Every Wednesday: the bus 22:00-06:00 in its company, and Nils 08:00-16:00 for the other company.
			foreach (var r in new[] { new { Com = 9106, Res = 91062, Emp = 0, From = 22, To = 6 }, new { Com = 9107, Res = 0, Emp = 91061, From = 8, To = 16 } })
			{
				// A ToTime hour below the FromTime hour (22 to 6) is the night-shift case.
				clRepSpell rule = new clRepSpell { ComId = r.Com, ResId = r.Res, EmpId = r.Emp, WeekDay3 = true, RepeatEveryNoWeek = 1, StopRule = 1, StopAfter = 10, Comment = "" };
				rule.FromTime = new DateTime(2030, 1, 1, r.From, 0, 0);
				rule.ToTime = new DateTime(2030, 1, 1, r.To, 0, 0);
				rule.StartFromDate = new DateTime(2030, 1, 1);
				rule.EndDate = rule.StartFromDate.AddDays(70);
				Assert.True(rule.SaveSpell(true, 0));
			}

			DateTime from = new DateTime(), to = new DateTime();
			cal.getDatesInWeek(new DateTime(2030, 3, 6), ref from, ref to);
			clRepSpell bus = new clRepSpell();
			bus.getRepeatableSpellsForRes(91062, from, to, Color.Red, "Buss");
			// Both calls append to the same Spells list, so the bus shift shows up twice, once by
			// resource and once through its company.
			bus.getRepeatableSpellsForResGroup(9106, from, to, Color.Red, "Buss");
			Assert.Equal(2, bus.Spells.Count);
			// Each copy runs from 22:00 on Tuesday 5 March to 06:00 on Wednesday 6 March.
			Assert.All(bus.Spells.Cast<clSpell>(), sp => Assert.Equal(new[] { new DateTime(2030, 3, 5, 22, 0, 0), new DateTime(2030, 3, 6, 6, 0, 0) }, new[] { sp.FromTime, sp.ToTime }));

			clRepSpell nils = new clRepSpell();
			nils.getRepeatableSpellsForEmp(91061, 9106, from, to, Color.Red, "Nils");
			// Loaded for the employee with 9106 given, the spell still carries its rule's company,
			// 9107.
			Assert.Equal(9107, Assert.Single(nils.Spells.Cast<clSpell>()).ComId);
		}

		[Fact]
		public void EventAndRequirementAreReadUpdatedAndDeletedWithBookings()
		{
			AddCompany(9102, "Event AB", null);
			// Takes the library's next id but never below 91000, so the rows stay in this test's
			// range.
			int eventId = Math.Max(clEvent.getNextEventId(), 91000);
			DatabaseFixture.Scalar("Insert into Event(EventId,CompanyId,Name,FromTime,ToTime,Project,CustomerId,Description,EventColor,Created,Updated) " +
				"values(@p0,9102,'Bröllop',@p1,@p2,'P1',0,'Middag','255,0,128,255',@p3,@p3)",
				eventId, new DateTime(2030, 6, 1, 15, 0, 0), new DateTime(2030, 6, 1, 23, 0, 0), DateTime.Now);
			DatabaseFixture.Scalar("Insert into TypeOfReq(TypeOfReqId,CompanyId,Description,WebTypeOfReqId) values(91000,9102,'Kock',7)");
			int reqId = Math.Max(clReq.getNextReqId(), 91000);
			DatabaseFixture.Scalar("Insert into Requirement(ReqId,CompanyId,TypeOfReqId,Created,EventId,NoOfReq,NoOfBooked,Description,FromTime,ToTime,Updated,WebReqId) " +
				"values(@p0,9102,91000,@p1,@p2,2,0,'',@p3,@p4,@p1,0)",
				reqId, DateTime.Now, eventId, new DateTime(2030, 6, 1, 14, 0, 0), new DateTime(2030, 6, 1, 22, 0, 0));
			DatabaseFixture.Scalar("Insert into UserToRequirement(ReqId,UserId,EventId) Values(@p0,91002,@p1)", reqId, eventId);
			DatabaseFixture.Scalar("Insert into EventLog(EventTime,ReqId,CompanyId,ManPlanUserId,EventId,Event) values(@p0,@p1,9102,91002,@p2,'Bokad')", DateTime.Now, reqId, eventId);
			// The next id is one above the highest one stored, which is now this test's row.
			Assert.Equal(eventId + 1, clEvent.getNextEventId());
			Assert.Equal(reqId + 1, clReq.getNextReqId());

			clEvent ev = new clEvent();
			Assert.True(ev.getEventInfo(eventId));
			Assert.Equal("Bröllop", ev.EventName);
			Assert.Equal(9102, ev.ComId);
			Assert.Equal(new DateTime(2030, 6, 1, 15, 0, 0), ev.FromTime);
			// EventColor text '255,0,128,255' is read as ARGB.
			Assert.Equal(Color.FromArgb(255, 0, 128, 255), ev.BgColor);

			clReq req = new clReq();
			Assert.True(req.getReqInfo(reqId));
			Assert.Equal(eventId, req.EventId);
			Assert.Equal(2, req.NoOfReq);
			// Comes from the TypeOfReq row's WebTypeOfReqId, not from the requirement.
			Assert.Equal(7, req.WebTypeOfReqId);
			Assert.Equal(new DateTime(2030, 6, 1, 14, 0, 0), req.FromTime);
			req.NoOfReq = 3;
			req.NoOfBooked = 1;
			req.Description = "Två kockar";
			// Reread through a fresh instance, so the values checked come from the database and
			// not from the object.
			Assert.True(req.updateReq());
			clReq again = new clReq();
			again.getReqInfo(reqId);
			Assert.Equal(3, again.NoOfReq);
			Assert.Equal(1, again.NoOfBooked);
			Assert.Equal("Två kockar", again.Description);

			// Deleting the event also removes the requirement, booking and log rows tied to it by
			// EventId.
			Assert.True(ev.delEvent(eventId));
			Assert.Equal(0, Count("SELECT Count(*) FROM Event WHERE EventId = @p0", eventId));
			Assert.Equal(0, Count("SELECT Count(*) FROM Requirement WHERE EventId = @p0", eventId));
			Assert.Equal(0, Count("SELECT Count(*) FROM UserToRequirement WHERE EventId = @p0", eventId));
			Assert.Equal(0, Count("SELECT Count(*) FROM EventLog WHERE EventId = @p0", eventId));
		}

		[Fact]
		public void UserIsCreatedWithinLicenceUpdatedLoadedLoggedInAndDeleted()
		{
			// Licens 1 lets the company have one user.
			AddCompany(9103, "Användare AB", 1);
			ClPlanUser user = new ClPlanUser();
			user.clear();
			user.FirstName = "Cecilia";
			user.LastName = "Lund";
			user.CompanyId = 9103;
			user.ActiveUser = true;
			// ErrorMsg is passed as the assertion's message, so a failure shows the library's
			// reason.
			Assert.True(user.saveUser(true), user.ErrorMsg);
			int id = user.UserId;

			ClPlanUser overLicence = new ClPlanUser();
			overLicence.clear();
			overLicence.CompanyId = 9103;
			// The second new user is over the licence: saving fails, the error mentions "licens"
			// and no row is added.
			Assert.False(overLicence.saveUser(true));
			Assert.Contains("licens", overLicence.ErrorMsg);
			Assert.Equal(1, Count("SELECT Count(*) FROM ManPlanUser WHERE CompanyId = 9103"));

			user.Street = "Storgatan 1";
			user.HourSallary = 150.5;
			// false updates the existing user instead of inserting one.
			Assert.True(user.saveUser(false), user.ErrorMsg);
			DatabaseFixture.Scalar("Insert into TypeOfReq(TypeOfReqId,CompanyId,Description) values(91003,9103,'Servering')");
			DatabaseFixture.Scalar("Insert into UserToTypeOfReq(UserId,CompanyId,TypeOfReqId) values(@p0,9103,91003)", id);

			ClPlanUser loaded = new ClPlanUser();
			Assert.True(loaded.getUser(id), loaded.ErrorMsg);
			Assert.Equal("Cecilia", loaded.FirstName);
			Assert.Equal("Storgatan 1", loaded.Street);
			Assert.Equal(150.5, loaded.HourSallary);
			Assert.Equal("Användare AB", loaded.Company);
			Assert.True(loaded.ActiveUser);
			// Categories lists the user's type descriptions, each followed by "<BR>".
			Assert.Equal("Servering<BR>", loaded.Categories);

			loaded.Login = "cecilia91";
			loaded.Password = "hemligt";
			Assert.True(loaded.changeLogin(), loaded.ErrorMsg);
			ClPlanUser login = new ClPlanUser();
			login.Alias = "cecilia91";
			login.Password = "hemligt";
			// The same connection string entry Scalar uses; checkIfValidUser is given its own
			// connection.
			string cs = ConfigurationManager.ConnectionStrings[1].ToString();
			Assert.True(login.checkIfValidUser(new SqlConnection(cs)), login.ErrorMsg);
			login.Password = "fel";
			Assert.False(login.checkIfValidUser(new SqlConnection(cs)));

			Assert.True(loaded.deleteUser(id), loaded.ErrorMsg);
			Assert.Equal(0, Count("SELECT Count(*) FROM ManPlanUser WHERE UserId = @p0", id));
		}

		// Faults the jobs rest on.

		[Fact]
		public void NullLicenceCountIsNoLimitAndTheNewUsersNullWebUserIdLoads()
		{
			// A NULL Licens lets a second user be saved though one already exists.
			AddCompany(9104, "Obegränsat AB", null);
			AddUser(91004, 9104, "Dan", "Ås");
			ClPlanUser user = new ClPlanUser();
			user.clear();
			user.FirstName = "Eva";
			user.CompanyId = 9104;
			Assert.True(user.saveUser(true), user.ErrorMsg);
			// saveUser leaves WebUserId NULL, unlike AddUser, which writes '0'.
			Assert.Null(DatabaseFixture.Scalar("SELECT WebUserId FROM ManPlanUser WHERE UserId = @p0", user.UserId) as int?);

			ClPlanUser loaded = new ClPlanUser();
			Assert.True(loaded.getUser(user.UserId), loaded.ErrorMsg);
			Assert.Equal("Eva", loaded.FirstName);
			// A NULL WebUserId loads as 0.
			Assert.Equal(0, loaded.WebUserId);
		}

		[Fact]
		public void RequirementOfALocalTypeNotYetOnTheWebHasWebTypeZero()
		{
			// ucCompany stores a type without WebTypeOfReqId; it stays NULL until sent to the web.
			DatabaseFixture.Scalar("Insert into TypeOfReq(TypeOfReqId,CompanyId,Description) values(91005,9105,'Vakt')");
			// Same floor at 91000 as in the event test; no Company row for 9105 is inserted.
			int reqId = Math.Max(clReq.getNextReqId(), 91000);
			DatabaseFixture.Scalar("Insert into Requirement(ReqId,CompanyId,TypeOfReqId,Created,EventId,NoOfReq,NoOfBooked,Description,FromTime,ToTime,Updated,WebReqId) " +
				"values(@p0,9105,91005,@p1,0,1,0,'',@p1,@p1,@p1,0)", reqId, DateTime.Now);
			clReq req = new clReq();
			Assert.True(req.getReqInfo(reqId));
			// The type's WebTypeOfReqId is NULL, and it is read as 0.
			Assert.Equal(0, req.WebTypeOfReqId);
		}
	}
}
