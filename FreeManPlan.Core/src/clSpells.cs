/*
 * Loads planning entries for a date window from a SQL Server database and turns each row into a
 * clSpell that carries times, ids, names, a planning type and a background colour, returned in an
 * ArrayList. The four public methods each scope the load differently: a whole company, a company's
 * resource shifts, one resource, or one employee. Each method builds one command with shared date
 * parameters and fills a named DataSet table per query. Stored shifts come first, then repeating
 * shifts from clRepSpell when it reports a rule; company and user loads add event staffing rows,
 * and company loads also add whole events. Colours are stored as comma separated alpha, red, green
 * and blue text and parsed per row, and any database, cast or parse error is rethrown to the
 * caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Drawing;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// Holds no state between calls: each method creates its own connection, command, adapter and
    /// result list, so calls do not affect each other.
    /// </summary>
    public class clSpells
    {
        /// <summary>
        /// Returns the entries of company ComId that fall in the days from through to. Stored
        /// shifts come first, sorted by start, then repeating shifts, event staffing rows and whole
        /// events, and TmpId numbers the entries in that order.
        /// </summary>
        public ArrayList getSpellsForCompany(int ComId, DateTime from, DateTime to)
        {
            // One DataSet receives each query's table under its own name; it is cleared only where
            // noted, so earlier tables stay in it until then.
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable dtEmp = new DataTable();
            ArrayList rv = new ArrayList();
            ArrayList spellsForReps = new ArrayList();
            
            try
            {

                // Uses the connection string at index 1 of the configured list, so the order of
                // entries in configuration decides which database is read. The adapter's Fill
                // opens a closed connection for the query and closes it again, so no explicit Open
                // is needed.
                SqlConnection cnn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                // One command and one adapter serve every query in this method; only CommandText
                // changes between fills, and the parameters added below stay attached for every
                // query.
                SqlCommand cmd = new SqlCommand("", cnn);
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                // Only the calendar date of from and to is used, so a from of Monday 14:30 still
                // starts the window at Monday 00:00.
                cmd.Parameters.Add("@FromStart", SqlDbType.DateTime).Value = from.Date;
                cmd.Parameters.Add("@ToStart", SqlDbType.DateTime).Value = to.Date;
                // The window ends at 23:59 of the last day, so a shift starting in its final
                // minute (after 23:59:00) is not matched by the start test.
                cmd.Parameters.Add("@ToEnd", SqlDbType.DateTime).Value = to.Date.AddHours(23).AddMinutes(59);
                cmd.Parameters.Add("@ComId", SqlDbType.Int).Value = ComId;

                rv.Clear();
                spellsForReps.Clear();

                // A stored shift matches when it starts inside the window, or when it ends on or
                // after the start of the last day and starts no later than its 23:59. For a Monday
                // to Wednesday call, a shift from Sunday 22:00 to Thursday 02:00 matches by the
                // second test, while one from Sunday 22:00 to Monday 06:00 matches neither test.
                // The last filter keeps shifts with EmpId 0 and shifts whose employee is a user of
                // the same company.
                string sqlstr = "SELECT Spells.FromTime, Spells.ToTime, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId, Spells.Comment, Spells.Break1FromTime, "
                        + " Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime, Spells.Break1ToTime, "
                        + " Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime, ManPlanUser.FirstName,ManPlanUser.LastName, ManPlanUser.ChemeColor, Resourses.ResName, "
                        + " Resourses.ChemeColor AS ResColor, Spells.CustId, Customers.CompanyName "
                        + " FROM Spells LEFT OUTER JOIN "
                        + " ManPlanUser ON ManPlanUser.CompanyId = Spells.ComId AND ManPlanUser.UserId = Spells.EmpId LEFT OUTER JOIN "
                        + " Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN "
                        + " Resourses ON Spells.ResId = Resourses.ResId "
                        + " where ((fromtime >= @FromStart and fromtime <= @ToEnd) or "
                        + " (ToTime >= @ToStart and FromTime <= @ToEnd)) and ComId = @ComId and (Spells.EmpId = 0 or ManPlanUser.UserId is not null) order by Spells.FromTime";


                cmd.CommandText = sqlstr;
                ds.Clear();
                // Fill creates the Res table and returns the number of rows it added; with zero
                // rows the loop is skipped and rv stays empty at this point.
                int iCntRows = da.Fill(ds, "Res");
                int cnt = 0;
                if (iCntRows > 0)
                {
                    foreach (DataRow row in ds.Tables["Res"].Rows)
                    {

                        clSpell spell = new clSpell();

                        // cnt runs through the whole method, so three stored shifts get TmpId 0, 1
                        // and 2, and the next entry added after them gets 3.
                        spell.TmpId = cnt++;
                        // Times, ids and stamps are cast directly, so a NULL in any of these
                        // columns throws InvalidCastException, which reaches the caller.
                        spell.FromTime = (DateTime)row["FromTime"];
                        spell.ToTime = (DateTime)row["ToTime"];
                        spell.ComId = (int)row["ComId"];
                        spell.ResId = (int)row["ResId"];
                        spell.EmpId = (int)row["EmpId"];
                        spell.CustId = (int)row["CustId"];
                        spell.Status = SpellStatus.Unchanged;
                        // ToString turns a NULL comment, or a customer name missing because of the
                        // outer join, into an empty string.
                        spell.Comment = row["Comment"].ToString();
                        spell.Customer = row["CompanyName"].ToString();

                        // Break times are kept as text, and NULL breaks become empty strings.
                        spell.Break1FromTime = row["Break1FromTime"].ToString();
                        spell.Break2FromTime = row["Break2FromTime"].ToString();
                        spell.Break3FromTime = row["Break3FromTime"].ToString();
                        spell.Break4FromTime = row["Break4FromTime"].ToString();
                        spell.Break1ToTime = row["Break1ToTime"].ToString();
                        spell.Break2ToTime = row["Break2ToTime"].ToString();
                        spell.Break3ToTime = row["Break3ToTime"].ToString();
                        spell.Break4ToTime = row["Break4ToTime"].ToString();
                        spell.Created = (DateTime)row["Created"];
                        spell.Updated = (DateTime)row["Updated"];

                       
                        // A shift with both a resource and an employee is shown under the resource
                        // name, with the employee kept as ResourseName; a shift with neither keeps
                        // the default MpType and no name.
                        if (spell.ResId > 0 && spell.EmpId > 0)
                        {
                            spell.MpType = ManPlanType.Bound;
                            spell.ResourseName = row["FirstName"].ToString().Trim() + " " + row["LastName"].ToString().Trim();
                            spell.SpellName = row["ResName"].ToString().Trim();
                        }
                        else if (spell.ResId > 0 && spell.EmpId == 0)
                        {
                            spell.MpType = ManPlanType.Resource;
                            spell.SpellName = row["ResName"].ToString().Trim();
                        }
                        else if (spell.ResId == 0 && spell.EmpId > 0)
                        {
                            spell.MpType = ManPlanType.ManPlanUser;
                            spell.SpellName = row["FirstName"].ToString().Trim() + " " + row["LastName"].ToString().Trim();
                        }
                        string[] bgColor;

                        // ChemeColor is NULL when the shift has no employee, because the user join
                        // then finds no row. Such shifts therefore end up with the resource
                        // colour.
                        string strColor = row["ChemeColor"].ToString();

                        // The user's colour wins; the resource colour is used only when the user
                        // colour is empty.
                        if (strColor == "")
                            strColor = row["resColor"].ToString();

                        // The colour string must hold four comma separated integers, read in order
                        // as alpha, red, green, blue; for example "255,200,100,50" gives alpha
                        // 255, red 200, green 100, blue 50. Fewer parts or non-numeric text throw,
                        // and the catch below passes the error on to the caller.
                        bgColor = strColor.Split(',');

                        // Color.FromArgb also throws when any part lies outside 0 to 255, for
                        // example with "300,0,0,0".
                        spell.BgColor = Color.FromArgb(Convert.ToInt32(bgColor[0]), Convert.ToInt32(bgColor[1]),
                            Convert.ToInt32(bgColor[2]), Convert.ToInt32(bgColor[3]));


                        // Id carries the stored shift key, while TmpId only numbers the entries
                        // within this result.
                        spell.Id = (int)row["SpellId"];
                        rv.Add(spell);
                        spellsForReps.Add(spell);
                    }
                }

                clRepSpell rs = new clRepSpell();
                // Repeating shifts are added only when the company has a rule, after the stored
                // shifts, so the list keeps stored shifts first.
                if (rs.isRuleForCompany(ComId))
                {
                    rs.getRepeatableSpellsForCompany(ComId, from, to);
                    // Each item in rs.Spells is cast to clSpell, so an item of any other type
                    // throws InvalidCastException. rs.Spells is read only after the fetch call
                    // above has run.
                    foreach (object spells in rs.Spells)
                    {

                        clSpell spell = new clSpell();

                        // TmpId is set on a new object that is then replaced by the repeating
                        // shift, so the repeating shift keeps whatever TmpId it already had; only
                        // cnt advances.
                        spell.TmpId = cnt++;
                        spell = (clSpell)spells;

                        rv.Add(spell);
                        spellsForReps.Add(spell);

                    }

                }
            

                // Event staffing rows come from users assigned to event requirements; the window
                // test applies to the requirement times, not the event times.
                cmd.CommandText = "SELECT Requirement.FromTime, Requirement.ToTime, Event.CompanyId, UserToRequirement.UserId, UserToRequirement.EventId, Customers.CompanyName, "
+ " Event.CustomerId AS CustId, Event.Description, Event.Created, Event.Updated, ManPlanUser.FirstName, ManPlanUser.LastName, "
+ " ManPlanUser.ChemeColor "
+ " FROM Customers RIGHT OUTER JOIN "
+ " Event INNER JOIN "
+ " ManPlanUser AS ManPlanUser INNER JOIN "
+ " UserToRequirement ON ManPlanUser.UserId = UserToRequirement.UserId INNER JOIN "
+ " Requirement ON UserToRequirement.ReqId = Requirement.ReqId ON Event.EventId = Requirement.EventId ON "
+ " Customers.CustId = Event.CustomerId "
+ " where ((Requirement.fromtime >= @FromStart and Requirement.fromtime <= @ToEnd) or "
+ " (Requirement.ToTime >= @ToStart and Requirement.FromTime <= @ToEnd)) and Event.CompanyId = @ComId";

                // ds is not cleared here, so the "Res" table stays in the set; the rows are read
                // from the separate "EventSpells" table.
                iCntRows = da.Fill(ds, "EventSpells");
                if (iCntRows > 0)
                {
                    // Every staffing row needs a user, an assignment, a requirement and its event,
                    // while the customer is optional. A user assigned to two requirements of one
                    // event gives two rows that share the same event id.
                    foreach (DataRow row in ds.Tables["EventSpells"].Rows)
                    {

                        clSpell spell = new clSpell();
                        spell.TmpId = cnt++;
                        spell.FromTime = (DateTime)row["FromTime"];
                        spell.ToTime = (DateTime)row["ToTime"];
                        // ComId comes from the event and EmpId from the assigned user, whatever
                        // the user's own company.
                        spell.ComId = (int)row["CompanyId"];
                        // For event staffing the event id is stored in ResId and in Id, so these
                        // values are event ids, not resource or shift ids.
                        spell.ResId = (int)row["EventId"];
                        spell.EmpId = (int)row["UserId"];
                        spell.CustId = (int)row["CustId"];
                        spell.Status = SpellStatus.Unchanged;
                        spell.Comment = row["Description"].ToString();
                        spell.Customer = row["CompanyName"].ToString();
                        spell.Created = (DateTime)row["Created"];
                        spell.Updated = (DateTime)row["Updated"];

                        spell.SpellType = SpellType.Event;
                        spell.MpType = ManPlanType.ManPlanUser;
                        // Every staffing row is typed as a user entry and named by the assigned
                        // person's full name, with each part trimmed.
                        spell.SpellName = row["FirstName"].ToString().Trim() + " " + row["LastName"].ToString().Trim();


                        string[] bgColor;

                        string strColor = row["ChemeColor"].ToString();

                        // No fallback colour here: an empty user colour leaves the default
                        // background colour.
                        bgColor = strColor.Split(',');

                        if (strColor != "")
                            spell.BgColor = Color.FromArgb(Convert.ToInt32(bgColor[0]), Convert.ToInt32(bgColor[1]),
                                Convert.ToInt32(bgColor[2]), Convert.ToInt32(bgColor[3]));


                        spell.Id = (int)row["EventId"];
                        rv.Add(spell);
                        spellsForReps.Add(spell);
                    }
                }

                clEvent e = new clEvent();
                // Whole events are matched by their own start and end with the same window rule as
                // shifts. The left join keeps events that have no customer, and their CompanyName
                // then reads as an empty string.
                cmd.CommandText = "SELECT Event.EventId, Event.CompanyId,Event.EventColor, Event.Name, Event.FromTime, Event.ToTime, Event.Project, Event.CustomerId, Event.Description, Event.Created, "
                + " Event.Updated, Customers.CompanyName "
                + " FROM Event LEFT OUTER JOIN "
                + " Customers ON Event.CustomerId = Customers.CustId "
                + " where ((fromtime >= @FromStart and fromtime <= @ToEnd) or "
                  + " (ToTime >= @ToStart and FromTime <= @ToEnd)) and Event.CompanyId = @ComId";

                // Clearing empties all tables in the set before filling the event table, so
                // "EventSpells" rows are already copied into rv at this point.
                ds.Clear();

                iCntRows = da.Fill(ds, "Event");

                if (iCntRows > 0)
                {
                    foreach (DataRow row in ds.Tables["Event"].Rows)
                    {

                        clSpell spell = new clSpell();

                        // The counter carries on from the staffing rows, so whole events get the
                        // highest TmpId values in the result.
                        spell.TmpId = cnt++;
                        spell.FromTime = (DateTime)row["FromTime"];
                        spell.ToTime = (DateTime)row["ToTime"];
                        spell.ComId = (int)row["CompanyId"];
                        spell.CustId = (int)row["CustomerId"];
                        spell.Status = SpellStatus.Unchanged;
                        spell.Comment = row["Description"].ToString();
                        spell.Customer = row["CompanyName"].ToString();
                        spell.Created = (DateTime)row["Created"];
                        spell.Updated = (DateTime)row["Updated"];

                        spell.SpellType = SpellType.Event;
                        // Events are named by their own Name, untrimmed, and ResId and EmpId are
                        // not set on these entries.
                        spell.SpellName = row["Name"].ToString();
                        // Whole events are added as company level entries alongside the staffing
                        // rows for the same events.
                        spell.MpType = ManPlanType.Company;

                        // EventColor uses the same four part alpha, red, green and blue text as
                        // the user colours.
                        string strColor = row["EventColor"].ToString();

                        // An event without its own colour gets alpha 255 and red, green and blue
                        // 255, 255, 0.
                        if (strColor == "")
                            strColor = "255,255,255,0";


                        string[] bgColor;

                        bgColor = strColor.Split(',');

                        spell.BgColor = Color.FromArgb(Convert.ToInt32(bgColor[0]), Convert.ToInt32(bgColor[1]),
                            Convert.ToInt32(bgColor[2]), Convert.ToInt32(bgColor[3]));


                        spell.Id = (int)row["EventId"];
                        rv.Add(spell);
                        spellsForReps.Add(spell);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrowing without an argument passes on the original exception with its stack
                // trace, and no partial list is returned.
                throw;
            }

            // rv holds stored shifts, repeating shifts, staffing rows and whole events, in that
            // order. It is empty when nothing matched and the company has no rule.
            return rv;
        }

        /// <summary>
        /// Loads all resource bound shifts of a company, then the company's repeating resource
        /// group shifts.
        /// </summary>
        public ArrayList getSpellsForResourseGroup(int ComId, DateTime from, DateTime to)
        {

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable dtEmp = new DataTable();
            ArrayList rv = new ArrayList();
            string resGroupName = "";
            ArrayList spellsForReps = new ArrayList();

            try
            {
                // Uses the same connection string and date parameters as the company load, and
                // only @ComId scopes the rows.
                SqlConnection cnn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand cmd = new SqlCommand("", cnn);
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                cmd.Parameters.Add("@FromStart", SqlDbType.DateTime).Value = from.Date;
                cmd.Parameters.Add("@ToStart", SqlDbType.DateTime).Value = to.Date;
                cmd.Parameters.Add("@ToEnd", SqlDbType.DateTime).Value = to.Date.AddHours(23).AddMinutes(59);
                cmd.Parameters.Add("@ComId", SqlDbType.Int).Value = ComId;

                rv.Clear();
                spellsForReps.Clear();

                // Keeps only the company's shifts that have a resource, using the same window
                // rule. The user join here matches on EmpId alone, not on company, and with no
                // ORDER BY the rows come in whatever order the database returns.
                string sqlstr = "SELECT Resourses.ResName, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId, Spells.FromTime, Spells.ToTime, Spells.Comment, "
      
                        + "  Spells.Break1FromTime,Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime, "
                        + "  Spells.Break1ToTime, Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime, ManPlanUser.FirstName, ManPlanUser.LastName, "
                        + " ManPlanUser.ChemeColor, Resourses.ChemeColor AS ResColor, Spells.CustId, Customers.CompanyName "
                        + " FROM Spells LEFT OUTER JOIN "
                        + " Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN "
                        + " Resourses ON Spells.ResId = Resourses.ResId LEFT OUTER JOIN "
                        + " ManPlanUser ON Spells.EmpId = ManPlanUser.UserId "
                        + " where ((fromtime >= @FromStart and fromtime <= @ToEnd) or "
                        + " (ToTime >= @ToStart and FromTime <= @ToEnd)) and Spells.ComId = @ComId"
                        + " and Spells.ResId > 0";



                cmd.CommandText = sqlstr;
                ds.Clear();
                int iCntRows = da.Fill(ds, "Res");
                int cnt = 0;
                if (iCntRows > 0)
                {
                    foreach (DataRow row in ds.Tables["Res"].Rows)
                    {

                        clSpell spell = new clSpell();

                        spell.TmpId = cnt++;   // To be able to delete all rows in view
                        // With an employee, the entry is still named by the resource and the
                        // person's full name goes into ResourseName; without one, only the
                        // resource name is set.
                        if ((int)row["EmpId"] > 0)
                        {
                            spell.ResourseName = row["FirstName"].ToString().Trim() + " " + row["LastName"].ToString().Trim();
                            spell.SpellName = row["ResName"].ToString().Trim();

                        }
                        else
                        {
                            spell.SpellName = row["ResName"].ToString().Trim();
                        }

                        // After the loop this holds the name of the last row read, which is passed
                        // on to the repeating shift lookup; it stays empty when no rows were
                        // found.
                        resGroupName = spell.SpellName;
                        spell.FromTime = (DateTime)row["FromTime"];
                        spell.ToTime = (DateTime)row["ToTime"];

                        spell.Status = SpellStatus.Unchanged;
                        spell.ComId = (int)row["ComId"];
                        spell.ResId = (int)row["ResId"];
                        spell.EmpId = (int)row["EmpId"];
                        spell.CustId = (int)row["CustId"];

                        spell.Created = (DateTime)row["Created"];
                        spell.Updated = (DateTime)row["Updated"];

                        // Rows here always have ResId above zero, so an entry is Bound when it has
                        // an employee and Resource otherwise.
                        if (spell.ResId > 0 && spell.EmpId > 0)
                            spell.MpType = ManPlanType.Bound;
                        else if (spell.ResId > 0 && spell.EmpId == 0)
                            spell.MpType = ManPlanType.Resource;
                        else if (spell.ResId == 0 && spell.EmpId > 0)
                            spell.MpType = ManPlanType.ManPlanUser;

                        spell.Comment = row["Comment"].ToString();
                        spell.Customer = row["CompanyName"].ToString();
                        spell.Break1FromTime = row["Break1FromTime"].ToString();
                        spell.Break2FromTime = row["Break2FromTime"].ToString();
                        spell.Break3FromTime = row["Break3FromTime"].ToString();
                        spell.Break4FromTime = row["Break4FromTime"].ToString();
                        spell.Break1ToTime = row["Break1ToTime"].ToString();
                        spell.Break2ToTime = row["Break2ToTime"].ToString();
                        spell.Break3ToTime = row["Break3ToTime"].ToString();
                        spell.Break4ToTime = row["Break4ToTime"].ToString();


                        string[] bgColor;

                        // The user colour is NULL for rows without an employee, so these take the
                        // resource colour; when both colours are empty, the parse below throws.
                        string strColor = row["ChemeColor"].ToString();

                        if (strColor == "")
                            strColor = row["resColor"].ToString();
                        
                        bgColor = strColor.Split(',');

                        // Parsed the same way as in the company load, so a colour with fewer than
                        // four parts or with non-numeric text throws.
                        spell.BgColor = Color.FromArgb(Convert.ToInt32(bgColor[0]), Convert.ToInt32(bgColor[1]),
                            Convert.ToInt32(bgColor[2]), Convert.ToInt32(bgColor[3]));


                        spell.Id = (int)row["SpellId"];
                        rv.Add(spell);
                        spellsForReps.Add(spell);
                    }
                }

                clRepSpell rs = new clRepSpell();
                // The counter restarts at zero, so repeating shifts here are numbered
                // independently of the stored shifts.
                cnt = 0;
                // The rule check and the fetch both use the company id; the last resource name
                // read and Color.Empty are passed along with the window.
                if (rs.isRuleForResGroup(ComId))
                {
                    rs.getRepeatableSpellsForResGroup(ComId,from, to, Color.Empty, resGroupName);
                    foreach (object spells in rs.Spells)
                    {

                        clSpell spell = new clSpell();

                        spell.TmpId = cnt++;
                        spell = (clSpell)spells;
                         
                        rv.Add(spell);
                        spellsForReps.Add(spell);

                    }
              
                }
    
            }
            catch (Exception)
            {
                throw;
            }

            // Returns the stored resource shifts followed by the repeating ones, with TmpId
            // restarting at 0 for the second group.
            return rv;

        }

        /// <summary>
        /// Loads the shifts of one resource, then that resource's repeating shifts.
        /// </summary>
        public ArrayList getSpellsForResourse(int ResId, DateTime from, DateTime to)
        {

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable dtEmp = new DataTable();
            ArrayList rv = new ArrayList();
            string resGroupName = "";
            ArrayList spellsForReps = new ArrayList();

            try
            {
                SqlConnection cnn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand cmd = new SqlCommand("", cnn);
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                cmd.Parameters.Add("@FromStart", SqlDbType.DateTime).Value = from.Date;
                cmd.Parameters.Add("@ToStart", SqlDbType.DateTime).Value = to.Date;
                cmd.Parameters.Add("@ToEnd", SqlDbType.DateTime).Value = to.Date.AddHours(23).AddMinutes(59);
                // Only @ResId scopes this load, so the resource's shifts come back whatever ComId
                // the rows carry.
                cmd.Parameters.Add("@ResId", SqlDbType.Int).Value = ResId;

                rv.Clear();
                spellsForReps.Clear();

                // Uses the same columns and joins as the resource group query, but filters by one
                // resource id instead of the company, with no ORDER BY.
                string sqlstr = "SELECT Resourses.ResName, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId, Spells.FromTime, Spells.ToTime, Spells.Comment, "

                        + "  Spells.Break1FromTime,Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime, "
                        + "  Spells.Break1ToTime, Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime, ManPlanUser.FirstName, ManPlanUser.LastName, "
                        + " ManPlanUser.ChemeColor, Resourses.ChemeColor AS ResColor, Spells.CustId, Customers.CompanyName "
                        + " FROM Spells LEFT OUTER JOIN "
                        + " Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN "
                        + " Resourses ON Spells.ResId = Resourses.ResId LEFT OUTER JOIN "
                        + " ManPlanUser ON Spells.EmpId = ManPlanUser.UserId "
                        + " where ((fromtime >= @FromStart and fromtime <= @ToEnd) or "
                        + " (ToTime >= @ToStart and FromTime <= @ToEnd)) and Spells.ResId = @ResId";



                cmd.CommandText = sqlstr;
                ds.Clear();
                int iCntRows = da.Fill(ds, "Res");
                int cnt = 0;
                if (iCntRows > 0)
                {
                    foreach (DataRow row in ds.Tables["Res"].Rows)
                    {

                        clSpell spell = new clSpell();

                        spell.TmpId = cnt++;   // To be able to delete all rows in view
                        if ((int)row["EmpId"] > 0)
                        {
                            spell.ResourseName = row["FirstName"].ToString().Trim() + " " + row["LastName"].ToString().Trim();
                            spell.SpellName = row["ResName"].ToString().Trim();

                        }
                        else
                        {
                            spell.SpellName = row["ResName"].ToString().Trim();
                        }

                        // Every row has the same resource, so this ends as that resource's name,
                        // or stays empty when no shift was found. It is then passed to the
                        // repeating shift fetch.
                        resGroupName = spell.SpellName;
                        spell.FromTime = (DateTime)row["FromTime"];
                        spell.ToTime = (DateTime)row["ToTime"];

                        spell.Status = SpellStatus.Unchanged;
                        spell.ComId = (int)row["ComId"];
                        spell.ResId = (int)row["ResId"];
                        spell.EmpId = (int)row["EmpId"];
                        spell.CustId = (int)row["CustId"];

                        spell.Created = (DateTime)row["Created"];
                        spell.Updated = (DateTime)row["Updated"];

                        // Rows match @ResId, so for a positive ResId an entry is Bound or Resource
                        // depending on whether EmpId is above zero.
                        if (spell.ResId > 0 && spell.EmpId > 0)
                            spell.MpType = ManPlanType.Bound;
                        else if (spell.ResId > 0 && spell.EmpId == 0)
                            spell.MpType = ManPlanType.Resource;
                        else if (spell.ResId == 0 && spell.EmpId > 0)
                            spell.MpType = ManPlanType.ManPlanUser;

                        spell.Comment = row["Comment"].ToString();
                        spell.Customer = row["CompanyName"].ToString();
                        spell.Break1FromTime = row["Break1FromTime"].ToString();
                        spell.Break2FromTime = row["Break2FromTime"].ToString();
                        spell.Break3FromTime = row["Break3FromTime"].ToString();
                        spell.Break4FromTime = row["Break4FromTime"].ToString();
                        spell.Break1ToTime = row["Break1ToTime"].ToString();
                        spell.Break2ToTime = row["Break2ToTime"].ToString();
                        spell.Break3ToTime = row["Break3ToTime"].ToString();
                        spell.Break4ToTime = row["Break4ToTime"].ToString();


                        string[] bgColor;

                        string strColor = row["ChemeColor"].ToString();

                        if (strColor == "")
                            strColor = row["resColor"].ToString();

                        bgColor = strColor.Split(',');

                        spell.BgColor = Color.FromArgb(Convert.ToInt32(bgColor[0]), Convert.ToInt32(bgColor[1]),
                            Convert.ToInt32(bgColor[2]), Convert.ToInt32(bgColor[3]));


                        spell.Id = (int)row["SpellId"];
                        rv.Add(spell);
                        spellsForReps.Add(spell);
                    }
                }

                clRepSpell rs = new clRepSpell();
                cnt = 0;
                // Repeating shifts are checked and fetched by the resource id, with the numbering
                // started at 0 again just above.
                if (rs.isRuleForRes(ResId))
                {
                    rs.getRepeatableSpellsForRes(ResId,from, to, Color.Empty, resGroupName);
                    foreach (object spells in rs.Spells)
                    {

                        clSpell spell = new clSpell();

                        spell.TmpId = cnt++;
                        spell = (clSpell)spells;

                        rv.Add(spell);
                        spellsForReps.Add(spell);

                    }

                }

            }
            catch (Exception)
            {
                throw;
            }
            return rv;

        }

        /// <summary>
        /// Loads one employee's shifts, repeating shifts and event staffing. No TmpId is set in
        /// this method.
        /// </summary>
        public ArrayList getSpellsForUser(int UserId, DateTime from, DateTime to)
        {

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataTable dtEmp = new DataTable();
            ArrayList rv = new ArrayList();
            string empName = "";
            int comId = 0;
            ArrayList spellsForReps = new ArrayList();

            try
            {
                SqlConnection cnn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
                SqlCommand cmd = new SqlCommand("", cnn);
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                cmd.Parameters.Add("@FromStart", SqlDbType.DateTime).Value = from.Date;
                cmd.Parameters.Add("@ToStart", SqlDbType.DateTime).Value = to.Date;
                cmd.Parameters.Add("@ToEnd", SqlDbType.DateTime).Value = to.Date.AddHours(23).AddMinutes(59);
                // @UserId scopes the shift query, the user lookup and the staffing query below.
                cmd.Parameters.Add("@UserId", SqlDbType.Int).Value = UserId;

                rv.Clear();
                spellsForReps.Clear();

                // ManPlanUser is the outer side, but the window test on the shift times drops
                // users without a matching shift. Every row here is therefore a shift of this user
                // within the user's own company.
                string sqlstr = "SELECT Spells.FromTime, Spells.ToTime, Spells.SpellId, Spells.ComId, Spells.ResId, Spells.EmpId, Spells.Comment, Spells.Break1FromTime, "
                        + " Spells.Created,Spells.Updated, Spells.Break2FromTime, Spells.Break3FromTime, Spells.Break4FromTime, Spells.Break1ToTime, "
                        + " Spells.Break2ToTime, Spells.Break3ToTime, Spells.Break4ToTime, ManPlanUser.FirstName, ManPlanUser.ChemeColor,ManPlanUser.Email, Resourses.ResName, "
                        + " Resourses.ChemeColor AS ResColor, Spells.CustId, Customers.CompanyName "
                        + " FROM ManPlanUser LEFT OUTER JOIN "
                        + " Spells ON ManPlanUser.CompanyId = Spells.ComId AND ManPlanUser.UserId = Spells.EmpId LEFT OUTER JOIN "
                        + " Customers ON Spells.CustId = Customers.CustId LEFT OUTER JOIN "
                        + " Resourses ON Spells.ResId = Resourses.ResId "
                        + " where ((fromtime >= @FromStart and fromtime <= @ToEnd) or "
                        + " (ToTime >= @ToStart and FromTime <= @ToEnd)) and EmpId = @UserId";



                cmd.CommandText = sqlstr;
                ds.Clear();
                int iCntRows = da.Fill(ds, "Res");
                if (iCntRows > 0)
                {
                    foreach (DataRow row in ds.Tables["Res"].Rows)
                    {

                        clSpell spell = new clSpell();

                        // Stored shifts are named by the first name alone, while the staffing rows
                        // below use the full name.
                        spell.SpellName = row["FirstName"].ToString().Trim();
                        spell.FromTime = (DateTime)row["FromTime"];
                        spell.ToTime = (DateTime)row["ToTime"];

                        spell.Status = SpellStatus.Unchanged;
                        spell.ComId = (int)row["ComId"];
                        // ResId is 0 for a shift without a resource, which makes it a ManPlanUser
                        // entry; with a resource it becomes Bound.
                        spell.ResId = (int)row["ResId"];
                        spell.EmpId = (int)row["EmpId"];
                        spell.CustId = (int)row["CustId"];

                        spell.Created = (DateTime)row["Created"];
                        spell.Updated = (DateTime)row["Updated"];

                        if (spell.ResId > 0 && spell.EmpId > 0)
                            spell.MpType = ManPlanType.Bound;
                        else if (spell.ResId > 0 && spell.EmpId == 0)
                            spell.MpType = ManPlanType.Resource;
                        else if (spell.ResId == 0 && spell.EmpId > 0)
                            spell.MpType = ManPlanType.ManPlanUser;

                        spell.Comment = row["Comment"].ToString();
                        spell.Customer = row["CompanyName"].ToString();
                        spell.Break1FromTime = row["Break1FromTime"].ToString();
                        spell.Break2FromTime = row["Break2FromTime"].ToString();
                        spell.Break3FromTime = row["Break3FromTime"].ToString();
                        spell.Break4FromTime = row["Break4FromTime"].ToString();
                        spell.Break1ToTime = row["Break1ToTime"].ToString();
                        spell.Break2ToTime = row["Break2ToTime"].ToString();
                        spell.Break3ToTime = row["Break3ToTime"].ToString();
                        spell.Break4ToTime = row["Break4ToTime"].ToString();

                        // A missing resource comes back as DBNull, not null, so this test always
                        // takes the first branch and ToString gives an empty string.
                        if (row["ResName"] != null)
                            spell.ResourseName = row["ResName"].ToString();
                        else
                            spell.ResourseName = "";

 
                        string[] bgColor;

                        // The colour of the matched user is used first, and the resource colour is
                        // the fallback when it is empty.
                        string strColor = row["ChemeColor"].ToString();

                        if (strColor=="")
                            strColor = row["resColor"].ToString();
                        
                        bgColor = strColor.Split(',');

                        spell.BgColor = Color.FromArgb(Convert.ToInt32(bgColor[0]), Convert.ToInt32(bgColor[1]),
                            Convert.ToInt32(bgColor[2]), Convert.ToInt32(bgColor[3]));



                        spell.Id = (int)row["SpellId"];
                        rv.Add(spell);
                        spellsForReps.Add(spell);
                    }
                }

                // ds is not cleared before, so the stored shift table stays and this fills a
                // separate "emp" table; comId and empName come from the last matching user row and
                // stay 0 and empty if the user is not found.
                cmd.CommandText = "Select FirstName,LastName,Email,CompanyId,WebUserId from ManPlanUser where UserId = @UserId";
                da.Fill(ds, "emp");
                foreach (DataRow row in ds.Tables["emp"].Rows)
                {
                    empName = row["FirstName"].ToString().Trim();
                    string empLastName = row["LastName"].ToString().Trim();
                    string email = row["Email"].ToString().Trim();
                    comId = (int)row["CompanyId"];
                    int WebId = (int)row["WebUserId"];

                }


                clRepSpell rs = new clRepSpell();
                if (rs.isRuleForUser(UserId))
                {
                    // The company id read above is passed with the user id; the repeating shifts
                    // get black as the passed colour and the first name only.
                    rs.getRepeatableSpellsForEmp(UserId,comId, from, to, Color.Black,empName);
                    foreach (object spells in rs.Spells)
                    {

                        // Repeating shifts are added as they are returned, without TmpId
                        // numbering.
                        clSpell spell = (clSpell)spells;

                        rv.Add(spell);
                        spellsForReps.Add(spell);

                    }
                }

                // This is the same staffing query as in the company load, limited to this user's
                // assignments through UserToRequirement.UserId, with the window tested on the
                // requirement times.
                cmd.CommandText = "SELECT Requirement.FromTime, Requirement.ToTime, Event.CompanyId, UserToRequirement.UserId, UserToRequirement.EventId, Customers.CompanyName, "
+ " Event.CustomerId AS CustId, Event.Description, Event.Created, Event.Updated, ManPlanUser.FirstName, ManPlanUser.LastName, "
+ " ManPlanUser.ChemeColor "
+ " FROM Customers RIGHT OUTER JOIN "
+ " Event INNER JOIN "
+ " ManPlanUser AS ManPlanUser INNER JOIN "
+ " UserToRequirement ON ManPlanUser.UserId = UserToRequirement.UserId INNER JOIN "
+ " Requirement ON UserToRequirement.ReqId = Requirement.ReqId ON Event.EventId = Requirement.EventId ON "
+ " Customers.CustId = Event.CustomerId "
+ " where ((Requirement.fromtime >= @FromStart and Requirement.fromtime <= @ToEnd) or "
+ " (Requirement.ToTime >= @ToStart and Requirement.FromTime <= @ToEnd)) and UserToRequirement.UserId = @UserId";

                // This reuses the same parameters, filtering staffing rows by @UserId.
                iCntRows = da.Fill(ds, "EventSpells");
                if (iCntRows > 0)
                {
                    foreach (DataRow row in ds.Tables["EventSpells"].Rows)
                    {

                        clSpell spell = new clSpell();

                        // Staffing rows here get the event id as ResId and Id, as in the company
                        // load, and no TmpId.
                        spell.FromTime = (DateTime)row["FromTime"];
                        spell.ToTime = (DateTime)row["ToTime"];
                        spell.ComId = (int)row["CompanyId"];
                        spell.ResId = (int)row["EventId"];
                        spell.EmpId = (int)row["UserId"];
                        spell.CustId = (int)row["CustId"];
                        spell.Status = SpellStatus.Unchanged;
                        spell.Comment = row["Description"].ToString();
                        spell.Customer = row["CompanyName"].ToString();
                        spell.Created = (DateTime)row["Created"];
                        spell.Updated = (DateTime)row["Updated"];

                        spell.SpellType = SpellType.Event;
                        spell.MpType = ManPlanType.ManPlanUser;
                        spell.SpellName = row["FirstName"].ToString().Trim() + " " + row["LastName"].ToString().Trim();


                        string[] bgColor;

                        string strColor = row["ChemeColor"].ToString();

                        // An empty user colour splits into a single empty part, so the conversion
                        // throws and the error reaches the caller.
                        bgColor = strColor.Split(',');

                        spell.BgColor = Color.FromArgb(Convert.ToInt32(bgColor[0]), Convert.ToInt32(bgColor[1]),
                            Convert.ToInt32(bgColor[2]), Convert.ToInt32(bgColor[3]));


                        // Event staffing rows are added to rv only, not to spellsForReps.
                        spell.Id = (int)row["EventId"];
                        rv.Add(spell);

                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            // Returns stored shifts, then repeating shifts, then staffing rows; there is no sort
            // within or across these groups.
            return rv;

        }
    }


}
