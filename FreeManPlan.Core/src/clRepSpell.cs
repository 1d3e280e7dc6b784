/*
 * Stores one repeatable shift rule in the RepeatableSpell table and turns stored rules into dated
 * clSpell occurrences for a date window, grouped by company, resource group, resource or employee.
 * Every method opens its own SqlConnection from the connection string at index 1 and runs plain
 * parameterised SQL. Per-day exceptions live in HiddenRepeatableSpells: a row of kind '1' hides
 * one occurrence, and a row of kind '2' carries a comment for it. The generators reuse the
 * instance's week-day, regular and time fields as scratch for each row and append their results to
 * Spells, so one instance carries state from call to call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Collections;
using System.Configuration;
using System.Management;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Nothing here resets an instance between calls, so the same object can hold a rule loaded by
	/// getRule and then have its week-day fields overwritten by a generator; use separate instances
	/// when both are needed at once.
	/// </summary>
	public class clRepSpell
	{
        
        
        /// <summary>
        /// Key of the rule. getRule fills it, and an insert through SaveSpell sets it to the new
        /// id; an update goes by SaveSpell's id argument and never reads this field.
        /// </summary>
        private int repeatId;
        private int spellId;
        private int comId;
        private int empId;
        private int resId;
        /// <summary>
        /// A NULL CustId column is read back as 0 in getRule and in every generator, so 0 stands
        /// for "no customer" on the way in and on the way out.
        /// </summary>
        private int custId;
        /// <summary>
        /// The generators use only the hour and minute of the stored FromTime and ToTime; the date
        /// part of these values never reaches an occurrence.
        /// </summary>
        private DateTime fromTime;
        private DateTime toTime;
        /// <summary>
        /// Generation compares only the date part of this value, so a start stored with a time of
        /// day still counts from the start of that day.
        /// </summary>
        private DateTime startFromDate;
        private DateTime endDate;
        private Color bgColor;
        private SizeF fSise;
        private PointF fPos;
        private SpellStatus status;
        private string spellName;
        private ManPlanType mpType;
        /// <summary>
        /// Round-trips through the RepeatEvery column in getRule and SaveSpell.
        /// </summary>
        private int repeatEvery;
        /// <summary>
        /// Period in weeks for the generators: 1 gives every week, 2 every other week and so on,
        /// counted from the start week. A value of 0 or less yields no occurrences, while
        /// getStandardSpellsForEmp treats 0 as "do not divide".
        /// </summary>
        private int repeatEveryNoWeek;
        
        /// <summary>
        /// The generators pair weekDay1 with Monday, weekDay2 with Tuesday and so on up to weekDay7
        /// with Sunday.
        /// </summary>
        private bool weekDay1;
        private bool weekDay2;
        private bool weekDay3;
        private bool weekDay4;
        private bool weekDay5;
        private bool weekDay6;
        private bool weekDay7;
        /// <summary>
        /// Break times are kept as free text and copied through unchanged; the empty default and
        /// the "?? """ in addRuleParameters keep a null from reaching the database.
        /// </summary>
        private string break1FromTime = "";
        private string break2FromTime = "";
        private string break3FromTime = "";
        private string break4FromTime = "";
        private string break1ToTime = "";
        private string break2ToTime = "";
        private string break3ToTime = "";
        private string break4ToTime = "";
        /// <summary>
        /// Ending mode: 1 has no end, 2 ends StopAfter weeks after the start, 3 ends at StopDate.
        /// The generators test StopDate for both 2 and 3, and getStandardSpellsForEmp computes rule
        /// 2's end as start plus StopAfter times seven days.
        /// </summary>
        private int stopRule = 1;
        /// <summary>
        /// Number of weeks used only when StopRule is 2; for example StopAfter 4 gives an end 28
        /// days after StartFromDate in getStandardSpellsForEmp.
        /// </summary>
        private int stopAfter;
        private string comment = "";
        /// <summary>
        /// Written to the Regular bit column; getStandardSpellsForEmp selects only rows where it is
        /// set.
        /// </summary>
        private bool regular = false;

        public bool Regular
        {
            get{return regular;}
            set{regular = value;}
        }
        public string Comment
        {
            get{return comment;}
            set{comment = value;}
        }
        public int StopRule
        {
            get{return stopRule;}
            set{stopRule = value;}
        }
        /// <summary>
        /// Output list of every generator, which only ever adds to it; assigning a new ArrayList
        /// through Spells empties it before the next call.
        /// </summary>
        private ArrayList spells = new ArrayList();
        public ArrayList Spells
        {
            get{return spells;}
            set{spells = value;}
        }
        public PointF Pos
        {
            get{return fPos;}
            set{fPos = value;}
        }
		public SizeF Sise
		{
			get{return fSise;}
			set{fSise = value;}
		}
		public Color BgColor
		{
			get{return bgColor;}
			set{bgColor = value;}
		}
		public int RepeatEvery
		{
			get{return repeatEvery;}
			set{repeatEvery = value;}
		}
		public int RepeatEveryNoWeek
		{
			get{return repeatEveryNoWeek;}
			set{repeatEveryNoWeek = value;}
		}
		public int SpellId
		{
			get{return spellId;}
			set{spellId = value;}
		}

		public int StopAfter
		{
			get{return stopAfter;}
			set{stopAfter = value;}
        }
		public DateTime StartFromDate
		{
			get{return startFromDate;}
			set{startFromDate = value;}
		}
		public DateTime EndDate
		{
			get{return endDate;}
			set{endDate = value;}
    }
		public bool WeekDay1
		{
			get{return weekDay1;}
			set{weekDay1 = value;}
		}
		public bool WeekDay2
		{
			get{return weekDay2;}
			set{weekDay2 = value;}
		}
		public bool WeekDay3
		{
			get{return weekDay3;}
			set{weekDay3 = value;}
		}
		public bool WeekDay4
		{
			get{return weekDay4;}
			set{weekDay4 = value;}
		}
		public bool WeekDay5
		{
			get{return weekDay5;}
			set{weekDay5 = value;}
		}
		public bool WeekDay6
		{
			get{return weekDay6;}
			set{weekDay6 = value;}
		}
		public bool WeekDay7
		{
			get{return weekDay7;}
			set{weekDay7 = value;}
		}
		public string Break1FromTime
		{
			get{return break1FromTime;}
			set{break1FromTime = value;}
		}
		public string Break2FromTime
		{
			get{return break2FromTime;}
			set{break2FromTime = value;}
		}
		public string Break3FromTime
		{
			get{return break3FromTime;}
			set{break3FromTime = value;}
		}
		public string Break4FromTime
		{
			get{return break4FromTime;}
			set{break4FromTime = value;}
		}
		public string Break1ToTime
		{
			get{return break1ToTime;}
			set{break1ToTime = value;}
		}
		public string Break2ToTime
		{
			get{return break2ToTime;}
			set{break2ToTime = value;}
		}
		public string Break3ToTime
		{
			get{return break3ToTime;}
			set{break3ToTime = value;}
		}
		public string Break4ToTime
		{
			get{return break4ToTime;}
			set{break4ToTime = value;}
		}
        public int RepeatId
        {
            get { return repeatId; }
            set { repeatId = value; }

        }
        public int ComId 
        {
            get { return comId; }
            set { comId = value; }
        }
        
        public int ResId
        {
            get { return resId; }
            set { resId = value; }
        }
        public int EmpId
        {
            get { return empId; }
            set { empId = value; }
        }
        public int CustId
        {
            get { return custId; }
            set { custId = value; }
        }
        public DateTime FromTime 
        { 
            get { return fromTime; }
            set { fromTime = value; }
        }
        public DateTime ToTime
        {
            get { return toTime;  }
            set { toTime = value; }
        }
        

        /// <summary>
        /// Supplies the week numbers that the four generators compare against the rule's start
        /// week.
        /// </summary>
        ClCalendarHelper cal = new ClCalendarHelper();
        /// <summary>
        /// Loads one rule into this instance. It always returns true, even when no row matches, and
        /// in that case the fields keep their previous values. When more than one row matches, the
        /// last one wins.
        /// </summary>
        public bool getRule(int RuleId)
        {

            // Fill opens the closed connection and closes it again, so no explicit Open is needed
            // for this query.
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select * from RepeatableSpell where RepeatId = @repeatid", myCon);
            myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = RuleId;
            DataSet dsCompany = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCmd);
            myAdapter.Fill(dsCompany, "rules");
            foreach (DataRow r in dsCompany.Tables["rules"].Rows)
			{
                this.repeatId = RuleId;
                // The direct int casts need ComId, EmpId and ResId to be non-null; only CustId has
                // a NULL branch, which maps to 0.
                comId = (int)r["ComId"];
                this.empId = (int)r["EmpId"];
                this.resId = (int)r["ResId"];
                if (r["CustId"] != System.DBNull.Value)
                {
                    this.custId = (int)r["CustId"];
                }
                else
                {
                    this.custId = 0;
                }
                // Unlike the generators, this keeps the full stored FromTime and ToTime, date part
                // included.
                FromTime = (DateTime)r["FromTime"];
                ToTime = (DateTime)r["ToTime"];
                startFromDate = (DateTime)r["StartFromDate"];
                endDate = (DateTime)r["StopDate"];
                break1FromTime = r["Break1FromTime"].ToString();
                break2FromTime = r["Break2FromTime"].ToString();
                break3FromTime = r["Break3FromTime"].ToString();
                break4FromTime = r["Break4FromTime"].ToString();
                break1ToTime = r["Break1ToTime"].ToString();
                break2ToTime = r["Break2ToTime"].ToString();
                break3ToTime = r["Break3ToTime"].ToString();
                break4ToTime = r["Break4ToTime"].ToString();
                this.repeatEvery = (int)r["RepeatEvery"];
                this.repeatEveryNoWeek = (int)r["RepeatEveryNoWeek"];
                this.comment = r["Comment"].ToString();
                // A bit column's ToString gives "True" or "False", and a NULL gives an empty
                // string, so a NULL week day loads as false.
                if (r["WeekDay1"].ToString() == "True")
                {
                    weekDay1 = true;
                }
                else
                {
                    weekDay1 = false;
                }
                if (r["WeekDay2"].ToString() == "True")
                {
                    weekDay2 = true;
                }
                else
                {
                    weekDay2 = false;
                }
                if (r["WeekDay3"].ToString() == "True")
                {
                    weekDay3 = true;
                }
                else
                {
                    weekDay3 = false;
                }
                if (r["WeekDay4"].ToString() == "True")
                {
                    weekDay4 = true;
                }
                else
                {
                    weekDay4 = false;
                }
                if (r["WeekDay5"].ToString() == "True")
                {
                    weekDay5 = true;
                }
                else
                {
                    weekDay5 = false;
                }
                if (r["WeekDay6"].ToString() == "True")
                {
                    weekDay6 = true;
                }
                else
                {
                    weekDay6 = false;
                }
                if (r["WeekDay7"].ToString() == "True")
                {
                    weekDay7 = true;
                }
                else
                {
                    weekDay7 = false;
                }
                if (r["Regular"].ToString() == "True")
                {
                    this.regular = true;
                }
                else
                {
                    this.regular = false;
                }
                // StopAfter keeps whatever the row holds, even when StopRule is not 2 and the
                // value plays no part.
                this.StopRule = (int)r["StopRule"];
                this.stopAfter = (int)r["StopAfter"];
            }
            return true; 
        }
        /// <summary>
        /// Removes the rule and then every HiddenRepeatableSpells row that points to it, hide
        /// markers and comments alike, over one open connection.
        /// </summary>
        public bool delRepSpell(int repeatId)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Delete from RepeatableSpell where RepeatId = @repeatid", myCon);
            myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = repeatId;
            myCon.Open();
            myCmd.ExecuteNonQuery();
            // The same command object runs the second delete, so the @repeatid parameter added
            // above still binds to the new text.
            myCmd.CommandText = "Delete from HiddenRepeatableSpells where RepeatableId = @repeatid";
            myCmd.ExecuteNonQuery();
            myCon.Close();
            // The result is true whatever number of rows was removed, including none.
            return true; 
        }

        /// <summary>
        /// Ends the rule at this occurrence. StopRule becomes 3 and StopDate becomes the
        /// occurrence's day. The generators compare with a strict less-than, so this occurrence
        /// and every later one disappear. sp.Id must hold the RepeatId.
        /// </summary>
        public bool endRepSpellFromThisDay(clSpell sp)
        {
            // The stop day is the date of sp.FromTime, the same value the generators put into each
            // occurrence they build.
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Update RepeatableSpell set StopDate = @stopdate,StopRule = '3' where RepeatId = @repeatid", myCon);
            myCmd.Parameters.Add("@stopdate", SqlDbType.DateTime).Value = sp.FromTime.Date;
            myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = sp.Id;
            myCon.Open();
            myCmd.ExecuteNonQuery();
            myCon.Close();
            return true;
        }
        public bool delRepSpellForThisDay(clSpell sp)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            // Removes any comment row for that day first, so the day is left with only the hide
            // marker inserted next.
            SqlCommand myCmd = new SqlCommand("Delete from HiddenRepeatableSpells where HideRepetableId = '2' and RepeatableId = @repeatid and RepeatableSpellDate = @spelldate", myCon);
            myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = sp.Id;
            // Matching on sp.FromTime.Date lines up with isExceptionForThisDay, which the
            // generators call with the FromTime of the occurrence they build, so the marker
            // written here is the one that lookup finds.
            myCmd.Parameters.Add("@spelldate", SqlDbType.DateTime).Value = sp.FromTime.Date;
            myCon.Open();
            myCmd.ExecuteNonQuery();
            // Calling this twice for one day adds a second kind-1 row; isExceptionForThisDay
            // counts rows and treats any count above zero alike, so the day stays hidden.
            myCmd.CommandText = "Insert into HiddenRepeatableSpells (HideRepetableId,RepeatableId,RepeatableSpellDate) Values('1',@repeatid,@FromTime)";
            // The day is passed as a yyyy-MM-dd string under a DateTime parameter type; @repeatid
            // and @spelldate from the delete stay on the command and @repeatid is reused by the
            // insert.
            myCmd.Parameters.Add("@FromTime", SqlDbType.DateTime).Value = sp.FromTime.ToString("yyyy-MM-dd");
            myCmd.ExecuteNonQuery();
            myCon.Close();
            return true; 
        }
        /// <summary>
        /// Replaces the day's comment: the old kind-2 row is deleted and a new one inserted, while
        /// any kind-1 hide row for the day is left as it is.
        /// </summary>
        public bool saveComment(clSpell sp, string comment)
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Delete from HiddenRepeatableSpells where HideRepetableId = '2' and RepeatableId = @repeatid and RepeatableSpellDate = @spelldate", myCon);
            myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = sp.Id;
            myCmd.Parameters.Add("@spelldate", SqlDbType.DateTime).Value = sp.FromTime.Date;
            myCon.Open();
            myCmd.ExecuteNonQuery();
            myCmd.CommandText = "Insert into HiddenRepeatableSpells (HideRepetableId,RepeatableId,RepeatableSpellDate,Comment) Values('2',@repeatid,@FromTime,@comment)";
            myCmd.Parameters.Add("@FromTime", SqlDbType.DateTime).Value =sp.FromTime.ToString("yyyy-MM-dd");
            // A null comment is stored as an empty string, which CheckForMessageForThisRepSpell
            // then returns as "".
            myCmd.Parameters.Add("@comment", SqlDbType.NVarChar).Value = comment ?? "";
            myCmd.ExecuteNonQuery();
            myCon.Close();
            return true;
        }
        /// <summary>
        /// Produces the next RepeatId as the largest stored one plus one. With rows 3 and 7 present
        /// it returns 8; with an empty table Max gives NULL, ExecuteScalar returns DBNull, the int
        /// cast throws and the catch yields 1.
        /// </summary>
        private static int getNextSpellId()
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select Max(RepeatId) + 1 from RepeatableSpell", myCon);
            myCon.Open();
            int nextId = 1;
            try
            {
                // The catch takes any exception from the query or the cast, so every failure here
                // also ends in 1.
                nextId = (int)myCmd.ExecuteScalar();
            }
            catch
            {
                nextId = 1;
            }
            myCon.Close();
            return nextId;
        }
        /// <summary>
        /// Adds the parameters that the insert and update statements in SaveSpell share; the names
        /// must match the placeholders in both SQL texts. The time-of-shift, id and audit
        /// parameters are added by SaveSpell because their names differ between the two statements.
        /// </summary>
        private void addRuleParameters(SqlCommand myCmd)
        {
            myCmd.Parameters.Add("@spellid", SqlDbType.Int).Value = this.spellId;
            myCmd.Parameters.Add("@comid", SqlDbType.Int).Value = this.comId;
            myCmd.Parameters.Add("@resid", SqlDbType.Int).Value = this.resId;
            myCmd.Parameters.Add("@empid", SqlDbType.Int).Value = this.empId;
            myCmd.Parameters.Add("@custid", SqlDbType.Int).Value = this.custId;
            // Each break text and the comment fall back to an empty string, so these NVarChar
            // parameters never receive null.
            myCmd.Parameters.Add("@break1from", SqlDbType.NVarChar).Value = this.break1FromTime ?? "";
            myCmd.Parameters.Add("@break1to", SqlDbType.NVarChar).Value = this.Break1ToTime ?? "";
            myCmd.Parameters.Add("@break2from", SqlDbType.NVarChar).Value = this.break2FromTime ?? "";
            myCmd.Parameters.Add("@break2to", SqlDbType.NVarChar).Value = this.break2ToTime ?? "";
            myCmd.Parameters.Add("@break3from", SqlDbType.NVarChar).Value = this.break3FromTime ?? "";
            myCmd.Parameters.Add("@break3to", SqlDbType.NVarChar).Value = this.break3ToTime ?? "";
            myCmd.Parameters.Add("@break4from", SqlDbType.NVarChar).Value = this.break4FromTime ?? "";
            myCmd.Parameters.Add("@break4to", SqlDbType.NVarChar).Value = this.break4ToTime ?? "";
            myCmd.Parameters.Add("@repeatevery", SqlDbType.Int).Value = this.repeatEvery;
            myCmd.Parameters.Add("@repeateverynoweek", SqlDbType.Int).Value = this.repeatEveryNoWeek;
            myCmd.Parameters.Add("@weekday1", SqlDbType.Bit).Value = this.weekDay1;
            myCmd.Parameters.Add("@weekday2", SqlDbType.Bit).Value = this.weekDay2;
            myCmd.Parameters.Add("@weekday3", SqlDbType.Bit).Value = this.weekDay3;
            myCmd.Parameters.Add("@weekday4", SqlDbType.Bit).Value = this.weekDay4;
            myCmd.Parameters.Add("@weekday5", SqlDbType.Bit).Value = this.weekDay5;
            myCmd.Parameters.Add("@weekday6", SqlDbType.Bit).Value = this.weekDay6;
            myCmd.Parameters.Add("@weekday7", SqlDbType.Bit).Value = this.weekDay7;
            myCmd.Parameters.Add("@regular", SqlDbType.Bit).Value = this.regular;
            myCmd.Parameters.Add("@startfromdate", SqlDbType.DateTime).Value = this.startFromDate;
            myCmd.Parameters.Add("@stoprule", SqlDbType.Int).Value = this.stopRule;
            myCmd.Parameters.Add("@stopafter", SqlDbType.Int).Value = this.stopAfter;
            myCmd.Parameters.Add("@stopdate", SqlDbType.DateTime).Value = this.endDate;
            myCmd.Parameters.Add("@comment", SqlDbType.NVarChar).Value = this.comment ?? "";
        }
        /// <summary>
        /// With newSpell true, inserts a row under a fresh id from getNextSpellId and writes that
        /// id back to repeatId so the caller can read RepeatId; with newSpell false, updates the
        /// row whose RepeatId equals id. Both branches set Created and Updated to the current time.
        /// </summary>
        public bool SaveSpell(bool newSpell,int id)
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("", myCon);
            
            myCon.Open();
            if (newSpell)
            {
                // getNextSpellId opens a second connection of its own while myCon is already open.
                int nextId = getNextSpellId();
                this.repeatId = nextId;
                myCmd.CommandText = "Insert into RepeatableSpell (RepeatId,SpellId,ComId,ResId,EmpId,CustId,FromTime,ToTime," +
                    "Break1FromTime,Break1ToTime,Break2FromTime,Break2ToTime,Break3FromTime,Break3ToTime,Break4FromTime,Break4ToTime,RepeatEvery,RepeatEveryNoWeek," +
                    "WeekDay1,WeekDay2,WeekDay3,WeekDay4,WeekDay5,WeekDay6,WeekDay7,Regular,StartFromDate,StopRule,StopAfter,StopDate,Comment,Created,Updated) " +
                    "values(@repeatid,@spellid,@comid,@resid,@empid,@custid,@datefrom,@dateto " +
                    ",@break1from,@break1to,@break2from,@break2to,@break3from,@break3to," +
                    "@break4from,@break4to,@repeatevery,@repeateverynoweek," +
                    "@weekday1,@weekday2,@weekday3,@weekday4,@weekday5,@weekday6," +
                    "@weekday7,@regular,@startfromdate,@stoprule,@stopafter,@stopdate,@comment,@created,@updated)";
                // @repeatid is added first and the shared parameters after it; the order does not
                // matter to SqlClient, which binds by name.
                myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = this.repeatId;
                addRuleParameters(myCmd);
                myCmd.Parameters.Add("@datefrom", SqlDbType.DateTime).Value = this.fromTime;
                myCmd.Parameters.Add("@dateto", SqlDbType.DateTime).Value = this.toTime;
                myCmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                myCmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                // The method returns true without checking how many rows the statement touched.
                myCmd.ExecuteNonQuery();
                myCmd.Parameters.Clear();

            }
            else
            {
                myCmd.CommandText = "Update RepeatableSpell set SpellId = @spellid,ComId = @comid,ResId = @resid" + 
                    ",EmpId = @empid,CustId = @custid,FromTime = @fromtime ,ToTime = @totime ," +
                    "Break1FromTime=@break1from,Break1ToTime=@break1to,Break2FromTime = @break2from" +
                    ",Break2ToTime = @break2to,Break3FromTime = @break3from,Break3ToTime = @break3to" +
                    ",Break4FromTime = @break4from,Break4ToTime = @break4to,RepeatEvery =@repeatevery" + 
                    ",RepeatEveryNoWeek =@repeateverynoweek" +
                    ",WeekDay1 = @weekday1,WeekDay2= @weekday2,WeekDay3 = @weekday3" +
                    ",WeekDay4 = @weekday4,WeekDay5 = @weekday5,WeekDay6 = @weekday6" +
                    ",WeekDay7 = @weekday7,Regular = @regular" +
                    ",StartFromDate = @startfromdate,StopRule = @stoprule,StopAfter = @stopafter" +
                    ",StopDate = @stopdate,Comment = @comment" +  
                    ",Created = @created ,Updated = @updated where RepeatId = @id";
                // In this branch the row key comes from the id argument under @id, not from the
                // repeatId field.
                addRuleParameters(myCmd);
                myCmd.Parameters.Add("@id", SqlDbType.Int).Value = id;
                myCmd.Parameters.Add("@fromtime", SqlDbType.DateTime).Value = this.fromTime;
                myCmd.Parameters.Add("@totime", SqlDbType.DateTime).Value = this.toTime;
                myCmd.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now;
                myCmd.Parameters.Add("@updated", SqlDbType.DateTime).Value = DateTime.Now;
                myCmd.ExecuteNonQuery();
                myCmd.Parameters.Clear();

            }
            myCon.Close();
            return true; 
        }

        /// <summary>
        /// Count(*) always returns one row, so the int cast has a value even when the employee has
        /// no rules; the result is true exactly when antal is above zero.
        /// </summary>
        public bool isRuleForUser(int EmpId)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select Count(*) from RepeatableSpell where EmpId = @empid", myCon);
            myCmd.Parameters.Add("@empid", SqlDbType.Int).Value = EmpId;
            myCon.Open();
            int antal = 0;
            
                antal = (int)myCmd.ExecuteScalar();
            
            myCon.Close();

            if (antal > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same count-and-compare pattern as isRuleForUser, keyed on ComId.
        /// </summary>
        public bool isRuleForCompany(int ComId)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select Count(*) from RepeatableSpell where ComId = @comid", myCon);
            myCmd.Parameters.Add("@comid", SqlDbType.Int).Value = ComId;
            myCon.Open();

            int antal = 0;

            antal = (int)myCmd.ExecuteScalar();

            myCon.Close();

            if (antal > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Counts the company's rules that name a resource; a ResId of 0 or NULL fails the "&gt; 0"
        /// test and is not counted.
        /// </summary>
        public bool isRuleForResGroup(int ComId)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select Count(*) from RepeatableSpell where ComId = @comid and ResId > 0", myCon);
            myCmd.Parameters.Add("@comid", SqlDbType.Int).Value = ComId;
            myCon.Open();

            int antal = 0;

            antal = (int)myCmd.ExecuteScalar();

            myCon.Close();

            if (antal > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same count-and-compare pattern, keyed on ResId.
        /// </summary>
        public bool isRuleForRes(int ResId)
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select Count(*) from RepeatableSpell where ResId = @resid", myCon);
            myCmd.Parameters.Add("@resid", SqlDbType.Int).Value = ResId;
            myCon.Open();

            int antal = 0;

            antal = (int)myCmd.ExecuteScalar();

            myCon.Close();

            if (antal > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Expands every rule of the company into occurrences between from and to and adds them to
        /// Spells. The query has no ResId filter, so rules of any resource are included. Each entry
        /// gets EmpId 0, the caller's name and color, and the ResId property of this instance,
        /// since the method takes no ResId parameter.
        /// </summary>
        public int getRepeatableSpellsForResGroup(int ComId, DateTime from, DateTime to, Color color,string ResName)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select * from RepeatableSpell where ComId = @comid", myCon);
            myCmd.Parameters.Add("@comid", SqlDbType.Int).Value = ComId;
            DataSet dsRules = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCmd);
            myAdapter.Fill(dsRules, "rules");
            // myDate walks the window for one rule and is put back to from after each row, so
            // every rule scans the whole window.
            DateTime myDate = from;

            foreach (DataRow r in dsRules.Tables["rules"].Rows)
			{
                // These assignments overwrite the instance's fields; after this call, values once
                // loaded by getRule are replaced by those of the last row read.
                this.fromTime = (DateTime)r["FromTime"];
                this.toTime = (DateTime)r["ToTime"];
                if (r["WeekDay1"].ToString() == "True")
                {
                    weekDay1 = true;
                }
                else
                {
                    weekDay1 = false;
                }
                if (r["WeekDay2"].ToString() == "True")
                {
                    weekDay2 = true;
                }
                else
                {
                    weekDay2 = false;
                }
                if (r["WeekDay3"].ToString() == "True")
                {
                    weekDay3 = true;
                }
                else
                {
                    weekDay3 = false;
                }
                if (r["WeekDay4"].ToString() == "True")
                {
                    weekDay4 = true;
                }
                else
                {
                    weekDay4 = false;
                }
                if (r["WeekDay5"].ToString() == "True")
                {
                    weekDay5 = true;
                }
                else
                {
                    weekDay5 = false;
                }
                if (r["WeekDay6"].ToString() == "True")
                {
                    weekDay6 = true;
                }
                else
                {
                    weekDay6 = false;
                }
                if (r["WeekDay7"].ToString() == "True")
                {
                    weekDay7 = true;
                }
                else
                {
                    weekDay7 = false;
                }
                if (r["Regular"].ToString() == "True")
                {
                    this.regular = true;
                }
                else
                {
                    this.regular = false;
                }
                // These locals shadow the repeatEveryNoWeek and stopRule fields, so the fields
                // themselves stay as they were.
                int repeatEveryNoWeek = Convert.ToInt32(r["RepeatEveryNoWeek"]);
                int repeatEachDay = Convert.ToInt32(r["RepeatEvery"]);
                int stopRule = Convert.ToInt32(r["StopRule"]);

                // The cast needs StopDate to be non-null even for StopRule 1, where its value is
                // never compared.
                DateTime stopDate = (DateTime)r["StopDate"];
                DateTime startDate = (DateTime)r["StartFromDate"];


                // myDate keeps the time of day of from, so the last day is included only if that
                // time is not later than to's. For example, from a Monday at 08:00 to a Sunday at
                // 07:00 covers Monday to Saturday.
                while (myDate <= to)
                {
                    if (repeatEveryNoWeek > 0)
                    {
                        // With a start in week 10 and a value of 2, week 14 gives a difference of
                        // 4 and remainder 0, so it qualifies; week 13 gives 3 and remainder 1, so
                        // its days are skipped.
                        int firstWeek = cal.GetWeekOfYear(startDate);
                        int thisWeek = cal.GetWeekOfYear(myDate);
                        decimal isThisAValidWeek = decimal.Remainder(thisWeek - firstWeek, repeatEveryNoWeek);

                        // The start day counts whatever time of day StartFromDate holds.
                        if (isThisAValidWeek == 0 && myDate >= startDate.Date)
                        {
                            // Stop rules 2 and 3 end before the day of StopDate (for rule 2 the
                            // start plus its weeks). Any other StopRule value than 1 to 3
                            // produces no shifts.
                            if (stopRule == 1 || ((stopRule == 2 || stopRule == 3) && myDate < stopDate.Date))
                            {
                                // A day passes only if it is a selected weekday, after both the
                                // week and stop tests have passed.
                                if ((weekDay1 && myDate.DayOfWeek == DayOfWeek.Monday) || (weekDay2 && myDate.DayOfWeek == DayOfWeek.Tuesday) || (weekDay3 && myDate.DayOfWeek == DayOfWeek.Wednesday) || (weekDay4 && myDate.DayOfWeek == DayOfWeek.Thursday) || (weekDay5 && myDate.DayOfWeek == DayOfWeek.Friday) || (weekDay6 && myDate.DayOfWeek == DayOfWeek.Saturday) || (weekDay7 && myDate.DayOfWeek == DayOfWeek.Sunday))
                                {
                                    
                                    DateTime from1 = (DateTime)r["FromTime"];
                                    DateTime to1 = (DateTime)r["ToTime"];
                                    // The seconds come from the method's from and to arguments,
                                    // not from the rule's times. Only the hour and minute are
                                    // taken from the stored FromTime and ToTime. A rule that
                                    // crosses midnight starts the day before, as in the others.
                                    DateTime myFrom = new DateTime(myDate.Year, myDate.Month, myDate.Day, from1.Hour, from1.Minute, from.Second);
                                    DateTime myTo = new DateTime(myDate.Year, myDate.Month, myDate.Day, to1.Hour, to1.Minute, to.Second);
                                    if (myFrom > myTo)
                                    {
                                        myFrom = myFrom.AddDays(-1);
                                    }

                                    // Each passing day becomes a new clSpell in status Unchanged
                                    // with type ManPlanUser.
                                    clSpell sr = new clSpell();
                                    sr.FromTime = myFrom;
                                    sr.ToTime = myTo;
                                    sr.EmpId = 0;
                                    if (r["CustId"] != System.DBNull.Value)
                                    {
                                        sr.CustId = Convert.ToInt32(r["CustId"]);
                                    }
                                    else
                                    {
                                        sr.CustId = 0;
                                    }
                                    // Id carries the RepeatId, which is the sp.Id that
                                    // endRepSpellFromThisDay, delRepSpellForThisDay and
                                    // saveComment read back.
                                    sr.Id = (int)r["RepeatId"];
                                    sr.MpType = ManPlanType.ManPlanUser;
                                    sr.Status = SpellStatus.Unchanged;
                                    sr.ComId = (int)r["ComId"];
                                    sr.ResId = ResId;
                                    sr.SpellName = ResName;
                                    // When Regular is NULL neither branch runs and SpellType keeps
                                    // the value clSpell starts with.
                                    if (r["Regular"] != System.DBNull.Value)
                                    {
                                        bool booRegular = System.Convert.ToBoolean(r["Regular"]);
                                        if (booRegular)
                                        {
                                            sr.SpellType = SpellType.RegularRule;
                                        }
                                        else
                                        {
                                            sr.SpellType = SpellType.Rule;
                                        }
                                    }
                                    
                                    sr.Comment = "";
                                    
                                    

                                    sr.Break1FromTime = r["Break1FromTime"].ToString();
                                    sr.Break2FromTime = r["Break2FromTime"].ToString();
                                    sr.Break3FromTime = r["Break3FromTime"].ToString();
                                    sr.Break4FromTime = r["Break4FromTime"].ToString();
                                    sr.Break1ToTime = r["Break1ToTime"].ToString();
                                    sr.Break2ToTime = r["Break2ToTime"].ToString();
                                    sr.Break3ToTime = r["Break3ToTime"].ToString();
                                    sr.Break4ToTime = r["Break4ToTime"].ToString();
                                    sr.Comment = r["Comment"].ToString();
                                    // The stored comment and the day's kind-2 message are joined
                                    // with a space; for example "Opening" and "Late start" give
                                    // "Opening Late start", and two empty parts give a single
                                    // space.
                                    sr.Comment = sr.Comment + " " + this.CheckForMessageForThisRepSpell(sr.Id, sr.FromTime);
                                    sr.BgColor = Color.FromArgb(127, 127, 127, 127);
                                    // The second assignment wins, so every entry ends with the
                                    // caller's color.
                                    sr.BgColor = color;
                                    // Each occurrence costs two more queries, one for its message
                                    // and one here, and a kind-1 row for its date keeps it out of
                                    // Spells.
                                    if (!this.isExceptionForThisDay(sr.Id, sr.FromTime))
                                    {
                                        this.Spells.Add(sr);
                                    }

                                }
                            }
                        }
                    }
                    myDate = myDate.AddDays(1);
                }
                
                // Resetting here means the next rule starts again from the first day of the
                // window.
                myDate = from;



            }

            // The count is the size of Spells after these additions, so it includes entries left
            // from earlier calls on the same instance.
            return Spells.Count; 
        }

        /// <summary>
        /// Works like getRepeatableSpellsForResGroup but selects only rules whose ResId equals the
        /// ResId argument, and stamps that argument on each entry.
        /// </summary>
        public int getRepeatableSpellsForRes(int ResId,DateTime from, DateTime to,Color color,string ResName)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select * from RepeatableSpell where ResId = @resid", myCon);
            myCmd.Parameters.Add("@resid", SqlDbType.Int).Value = ResId;
            DataSet dsRules = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCmd);
            myAdapter.Fill(dsRules, "rules");
            DateTime myDate = from;

            foreach (DataRow r in dsRules.Tables["rules"].Rows)
			{
                // As in the other generators, the row's week days and times replace the instance's
                // fields.
                this.fromTime = (DateTime)r["FromTime"];
                this.toTime = (DateTime)r["ToTime"];
                if (r["WeekDay1"].ToString() == "True")
                {
                    weekDay1 = true;
                }
                else
                {
                    weekDay1 = false;
                }
                if (r["WeekDay2"].ToString() == "True")
                {
                    weekDay2 = true;
                }
                else
                {
                    weekDay2 = false;
                }
                if (r["WeekDay3"].ToString() == "True")
                {
                    weekDay3 = true;
                }
                else
                {
                    weekDay3 = false;
                }
                if (r["WeekDay4"].ToString() == "True")
                {
                    weekDay4 = true;
                }
                else
                {
                    weekDay4 = false;
                }
                if (r["WeekDay5"].ToString() == "True")
                {
                    weekDay5 = true;
                }
                else
                {
                    weekDay5 = false;
                }
                if (r["WeekDay6"].ToString() == "True")
                {
                    weekDay6 = true;
                }
                else
                {
                    weekDay6 = false;
                }
                if (r["WeekDay7"].ToString() == "True")
                {
                    weekDay7 = true;
                }
                else
                {
                    weekDay7 = false;
                }
                if (r["Regular"].ToString() == "True")
                {
                    this.regular = true;
                }
                else
                {
                    this.regular = false;
                }
                // repeatEachDay is read here and does not reach the tests below; the period that
                // matters is repeatEveryNoWeek.
                int repeatEveryNoWeek = Convert.ToInt32(r["RepeatEveryNoWeek"]);
                int repeatEachDay = Convert.ToInt32(r["RepeatEvery"]);
                int stopRule = Convert.ToInt32(r["StopRule"]);

                DateTime stopDate = (DateTime)r["StopDate"];
                DateTime startDate = (DateTime)r["StartFromDate"];


                // The inner loop visits each day once per rule, so a window of 7 days and 3 rules
                // runs 21 iterations before any early test can cut one short.
                while (myDate <= to)
                {
                    if (repeatEveryNoWeek > 0)
                    {
                        // The start week is computed again on every day; only thisWeek changes
                        // within one rule.
                        int firstWeek = cal.GetWeekOfYear(startDate);
                        int thisWeek = cal.GetWeekOfYear(myDate);
                        decimal isThisAValidWeek = decimal.Remainder(thisWeek - firstWeek, repeatEveryNoWeek);

                        // The day qualifies only when the week remainder is zero and myDate is
                        // on or after the day of StartFromDate. A week before the start week gives
                        // a negative difference, and its remainder is zero only for whole multiples
                        // of the period, so the date comparison is what shuts out earlier weeks.
                        if (isThisAValidWeek == 0 && myDate >= startDate.Date)
                        {
                            if (stopRule == 1 || ((stopRule == 2 || stopRule == 3) && myDate < stopDate.Date))
                            {
                                // Selected days are matched against DayOfWeek, so the rule's
                                // weekday flags fully decide which days of a valid week produce a
                                // shift.
                                if ((weekDay1 && myDate.DayOfWeek == DayOfWeek.Monday) || (weekDay2 && myDate.DayOfWeek == DayOfWeek.Tuesday) || (weekDay3 && myDate.DayOfWeek == DayOfWeek.Wednesday) || (weekDay4 && myDate.DayOfWeek == DayOfWeek.Thursday) || (weekDay5 && myDate.DayOfWeek == DayOfWeek.Friday) || (weekDay6 && myDate.DayOfWeek == DayOfWeek.Saturday) || (weekDay7 && myDate.DayOfWeek == DayOfWeek.Sunday))
                                {
                                    
                                    DateTime from1 = (DateTime)r["FromTime"];
                                    DateTime to1 = (DateTime)r["ToTime"];
                                    // As in the other generators, the seconds come from the query
                                    // window's from and to values. The hour and minute come from
                                    // the rule, and a shift that crosses midnight starts the day before.
                                    DateTime myFrom = new DateTime(myDate.Year, myDate.Month, myDate.Day,from1.Hour,from1.Minute,from.Second);
                                    DateTime myTo = new DateTime(myDate.Year, myDate.Month, myDate.Day, to1.Hour, to1.Minute, to.Second);
                                    if (myFrom > myTo)
                                    {
                                        myFrom = myFrom.AddDays(-1);
                                    }

                                    // EmpId stays 0 on these entries; only the resource, company
                                    // and customer come from the rule.
                                    clSpell sr = new clSpell();
                                    sr.FromTime = myFrom;
                                    sr.ToTime = myTo;
                                    sr.EmpId = 0;
                                    if (r["CustId"] != System.DBNull.Value)
                                    {
                                        sr.CustId = Convert.ToInt32(r["CustId"]);
                                    }
                                    else
                                    {
                                        sr.CustId = 0;
                                    }
                                    // Id is the RepeatId, the key that later per-day actions use
                                    // to find this rule.
                                    sr.Id = (int)r["RepeatId"];
                                    sr.MpType = ManPlanType.ManPlanUser;
                                    sr.Status = SpellStatus.Unchanged;
                                    sr.ComId = (int)r["ComId"];
                                    // Here ResId is the method's argument, which equals the row's
                                    // ResId because of the WHERE clause.
                                    sr.ResId = ResId;
                                    sr.SpellName = ResName;
                                    if (r["Regular"] != System.DBNull.Value)
                                    {
                                        bool booRegular = System.Convert.ToBoolean(r["Regular"]);
                                        if (booRegular)
                                        {
                                            sr.SpellType = SpellType.RegularRule;
                                        }
                                        else
                                        {
                                            sr.SpellType = SpellType.Rule;
                                        }
                                    }
                                    
                                    sr.Comment = "";
                                    
                                    

                                    sr.Break1FromTime = r["Break1FromTime"].ToString();
                                    sr.Break2FromTime = r["Break2FromTime"].ToString();
                                    sr.Break3FromTime = r["Break3FromTime"].ToString();
                                    sr.Break4FromTime = r["Break4FromTime"].ToString();
                                    sr.Break1ToTime = r["Break1ToTime"].ToString();
                                    sr.Break2ToTime = r["Break2ToTime"].ToString();
                                    sr.Break3ToTime = r["Break3ToTime"].ToString();
                                    sr.Break4ToTime = r["Break4ToTime"].ToString();
                                    sr.Comment = r["Comment"].ToString();
                                    // A day without a kind-2 row adds an empty message, so the
                                    // comment ends with a trailing space.
                                    sr.Comment = sr.Comment + " " + this.CheckForMessageForThisRepSpell(sr.Id, sr.FromTime);
                                    sr.BgColor = Color.FromArgb(127, 127, 127, 127);
                                    sr.BgColor = color;
                                    // A hidden day is skipped after the entry is built, so its
                                    // message has already been queried.
                                    if (!this.isExceptionForThisDay(sr.Id, sr.FromTime))
                                    {
                                        this.Spells.Add(sr);
                                    }

                                }
                            }
                        }
                    }
                    myDate = myDate.AddDays(1);
                }
                
                myDate = from;

                
            }

            // As in the other generators, the return value counts every entry in Spells, not just
            // those added by this call.
            return Spells.Count; 

        }
        /// <summary>
        /// Expands all rules of one employee, of whatever company, between from and to. The query
        /// joins customer and resource names, which are copied to each entry along with EmpId and
        /// the caller's empName and color.
        /// </summary>
        public int getRepeatableSpellsForEmp(int EmpId, int ComId, DateTime from, DateTime to,Color color,string empName)
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            // Both joins are LEFT OUTER, so a rule with no matching customer or resource still
            // comes back, with CompanyName and ResName as NULL.
            string strSql = @"SELECT Resourses.ResName, Customers.CompanyName, RepeatableSpell.RepeatId, RepeatableSpell.SpellId, RepeatableSpell.ComId, 
                     RepeatableSpell.ResId, RepeatableSpell.EmpId, RepeatableSpell.CustId, RepeatableSpell.FromTime, RepeatableSpell.ToTime, 
                      RepeatableSpell.Break1FromTime, RepeatableSpell.Break1ToTime, RepeatableSpell.Break2FromTime, RepeatableSpell.Break2ToTime, 
                      RepeatableSpell.Break3FromTime, RepeatableSpell.Break3ToTime, RepeatableSpell.Break4FromTime, RepeatableSpell.Break4ToTime,  
                      RepeatableSpell.RepeatEvery, RepeatableSpell.RepeatEveryNoWeek, RepeatableSpell.WeekDay1, RepeatableSpell.WeekDay2,
                      RepeatableSpell.WeekDay3, RepeatableSpell.WeekDay4, RepeatableSpell.WeekDay5, RepeatableSpell.WeekDay6, RepeatableSpell.WeekDay7, 
                      RepeatableSpell.Regular,RepeatableSpell.StartFromDate, RepeatableSpell.StopRule, RepeatableSpell.StopAfter, RepeatableSpell.StopDate, RepeatableSpell.Created, 
                      RepeatableSpell.Updated, RepeatableSpell.Comment FROM RepeatableSpell LEFT OUTER JOIN 
                      Customers ON RepeatableSpell.CustId = Customers.CustId LEFT OUTER JOIN 
                      Resourses ON RepeatableSpell.ResId = Resourses.ResId " +
                      " where RepeatableSpell.EmpId = @empid";
            
            SqlCommand myCmd = new SqlCommand(strSql, myCon);
            // ComId is not bound; only the employee selects the rows.
            myCmd.Parameters.Add("@empid", SqlDbType.Int).Value = EmpId;
            
            DataSet dsRules = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCmd);
            myAdapter.Fill(dsRules, "rules");
            DateTime myDate = from;

            foreach (DataRow r in dsRules.Tables["rules"].Rows)
			{
                // The loaded row overwrites the instance's week-day, regular and time fields, the
                // same shared scratch the other generators use.
                this.fromTime = (DateTime)r["FromTime"];
                this.toTime = (DateTime)r["ToTime"];
                if (r["WeekDay1"].ToString() == "True")
                {
                    weekDay1 = true;
                }
                else
                {
                    weekDay1 = false;
                }
                if (r["WeekDay2"].ToString() == "True")
                {
                    weekDay2 = true;
                }
                else
                {
                    weekDay2 = false;
                }
                if (r["WeekDay3"].ToString() == "True")
                {
                    weekDay3 = true;
                }
                else
                {
                    weekDay3 = false;
                }
                if (r["WeekDay4"].ToString() == "True")
                {
                    weekDay4 = true;
                }
                else
                {
                    weekDay4 = false;
                }
                if (r["WeekDay5"].ToString() == "True")
                {
                    weekDay5 = true;
                }
                else
                {
                    weekDay5 = false;
                }
                if (r["WeekDay6"].ToString() == "True")
                {
                    weekDay6 = true;
                }
                else
                {
                    weekDay6 = false;
                }
                if (r["WeekDay7"].ToString() == "True")
                {
                    weekDay7 = true;
                }
                else
                {
                    weekDay7 = false;
                }
                if (r["Regular"].ToString() == "True")
                {
                    this.regular = true;
                }
                else
                {
                    this.regular = false;
                }
                // Only the week period and stop rule take part in the tests; repeatEachDay is read
                // and not used afterwards.
                int repeatEveryNoWeek = Convert.ToInt32(r["RepeatEveryNoWeek"]);
                int repeatEachDay = Convert.ToInt32(r["RepeatEvery"]);
                int stopRule = Convert.ToInt32(r["StopRule"]);

                DateTime stopDate = (DateTime)r["StopDate"];
                DateTime startDate = (DateTime)r["StartFromDate"];


                // myDate carries the time of day of from throughout, which matters for the
                // comparison against to on the last day.
                while (myDate <= to)
                {
                    if (repeatEveryNoWeek > 0)
                    {
                        int firstWeek = cal.GetWeekOfYear(startDate);
                        int thisWeek = cal.GetWeekOfYear(myDate);
                        decimal isThisAValidWeek = decimal.Remainder(thisWeek - firstWeek, repeatEveryNoWeek);

                        // The remainder is zero when this week lies a whole number of repeat
                        // periods after the start week. For example, with a start in week 5, a
                        // current week of 8 and a value of 3, the difference is 3 and the
                        // remainder is 0, so the day qualifies from the day of StartFromDate on.
                        if (isThisAValidWeek == 0 && myDate >= startDate.Date)
                        {
                            // Stop rules 2 and 3 end before the day of StopDate, which holds
                            // rule 2's end too.
                            if (stopRule == 1 || ((stopRule == 2 || stopRule == 3) && myDate < stopDate.Date))
                            {

                                // For example, a rule with only weekDay1 and weekDay5 set yields
                                // the Mondays and Fridays of each valid week.
                                if ((weekDay1 && myDate.DayOfWeek == DayOfWeek.Monday) || (weekDay2 && myDate.DayOfWeek == DayOfWeek.Tuesday) || (weekDay3 && myDate.DayOfWeek == DayOfWeek.Wednesday) || (weekDay4 && myDate.DayOfWeek == DayOfWeek.Thursday) || (weekDay5 && myDate.DayOfWeek == DayOfWeek.Friday) || (weekDay6 && myDate.DayOfWeek == DayOfWeek.Saturday) || (weekDay7 && myDate.DayOfWeek == DayOfWeek.Sunday))
                                {
                                    
                                    DateTime from1 = (DateTime)r["FromTime"];
                                    DateTime to1 = (DateTime)r["ToTime"];
                                    // A rule from 22:00 to 06:00 on day D first gives D 22:00 and
                                    // D 06:00; since the start is later, it is moved to the day
                                    // before, giving a shift from 22:00 the previous day to 06:00
                                    // on D.
                                    DateTime myFrom = new DateTime(myDate.Year, myDate.Month, myDate.Day,from1.Hour,from1.Minute,from.Second);
                                    DateTime myTo = new DateTime(myDate.Year, myDate.Month, myDate.Day, to1.Hour, to1.Minute, to.Second);
                                    if (myFrom > myTo)
                                    {
                                        myFrom = myFrom.AddDays(-1);
                                    }
                                    clSpell sr = new clSpell();
                                    sr.FromTime = myFrom;
                                    sr.ToTime = myTo;
                                    // Unlike the company and resource generators, entries here
                                    // carry the employee's own id.
                                    sr.EmpId = EmpId;
                                    sr.Id = (int)r["RepeatId"];
                                    sr.MpType = ManPlanType.ManPlanUser;
                                    sr.Status = SpellStatus.Unchanged;
                                    // ComId comes from the row: the query selects by employee
                                    // only, so a rule of another company keeps its own.
                                    sr.ComId = (int)r["ComId"];
                                    // Convert.ToInt32 is used for ResId while RepeatId and ComId
                                    // use a direct cast.
                                    sr.ResId = Convert.ToInt32(r["ResId"]);
                                    if (r["CustId"] != System.DBNull.Value)
                                    {
                                        sr.CustId = Convert.ToInt32(r["CustId"]);
                                    }
                                    else
                                    {
                                        sr.CustId = 0;
                                    }
                                    if (r["Regular"] != System.DBNull.Value)
                                    {
                                        bool booRegular = System.Convert.ToBoolean(r["Regular"]);
                                        if (booRegular)
                                        {
                                            sr.SpellType = SpellType.RegularRule;
                                        }
                                        else
                                        {
                                            sr.SpellType = SpellType.Rule;
                                        }
                                    }
                                    // A NULL from the outer joins turns into an empty string
                                    // through ToString.
                                    sr.Customer = r["CompanyName"].ToString();
                                    sr.ResourseName = r["ResName"].ToString();
                                    sr.SpellName = empName;
                                    // This assignment comes after the Regular branch, so every
                                    // entry built here carries SpellType.Rule whatever Regular
                                    // holds.
                                    sr.SpellType = SpellType.Rule;
                                    sr.Comment = "";
                                    
                                    

                                    sr.Break1FromTime = r["Break1FromTime"].ToString();
                                    sr.Break2FromTime = r["Break2FromTime"].ToString();
                                    sr.Break3FromTime = r["Break3FromTime"].ToString();
                                    sr.Break4FromTime = r["Break4FromTime"].ToString();
                                    sr.Break1ToTime = r["Break1ToTime"].ToString();
                                    sr.Break2ToTime = r["Break2ToTime"].ToString();
                                    sr.Break3ToTime = r["Break3ToTime"].ToString();
                                    sr.Break4ToTime = r["Break4ToTime"].ToString();
                                    sr.Comment = r["Comment"].ToString();
                                    // The message lookup uses the occurrence's FromTime, so an
                                    // overnight shift that was moved back a day looks up the
                                    // earlier date.
                                    sr.Comment = sr.Comment + " " + this.CheckForMessageForThisRepSpell(sr.Id, sr.FromTime);
                                    sr.BgColor = Color.FromArgb(127, 127, 127, 127);
                                    sr.BgColor = color;
                                    // The same FromTime date is used for the hide lookup, matching
                                    // the date that delRepSpellForThisDay writes.
                                    if (!this.isExceptionForThisDay(sr.Id, sr.FromTime))
                                    {
                                        this.Spells.Add(sr);
                                    }
                                    
                                }
                            }
                        }
                    }
                    myDate = myDate.AddDays(1);
                }
                
                // The reset lets each rule start from the first day of the window again.
                myDate = from;

                
            }

            // The count includes entries from earlier calls on this instance, since Spells is
            // never emptied here.
            return Spells.Count; 

        }

        /// <summary>
        /// Builds a summary table of the employee's regular rules within one company, one row per
        /// rule: times as HH:mm, weekly hours, period, the seven day flags and start and stop dates
        /// as yy-MM-dd text. The from and to arguments do not enter the query or the rows.
        /// </summary>
        public DataTable getStandardSpellsForEmp(int EmpId,int ComId,DateTime from, DateTime to)
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            // Only rows with Regular set are returned, which is the flag SaveSpell writes from the
            // regular field.
            string strSql = "Select * from RepeatableSpell where Regular = '1' and EmpId = @empid and ComId = @comid";
            SqlCommand myCmd = new SqlCommand(strSql, myCon);
            myCmd.Parameters.Add("@empid", SqlDbType.Int).Value = EmpId;
            myCmd.Parameters.Add("@comid", SqlDbType.Int).Value = ComId;

            DataSet dsRules = new DataSet();

            SqlDataAdapter myAdapter = new SqlDataAdapter(myCmd);
            myAdapter.Fill(dsRules, "rules");
            
            
            // Columns are added in the order that newRow[0] to newRow[13] below rely on; moving
            // one shifts all later indexes.
            DataTable repStandardRule = new DataTable("repStandardRule");

            DataColumn repRuleid = new DataColumn("RepeatId", System.Type.GetType("System.Int32"));
            DataColumn repFromTime = new DataColumn("FromTime", System.Type.GetType("System.String"));
            DataColumn repToTime = new DataColumn("ToTime", System.Type.GetType("System.String"));
            // SumTotal is a text column; the hours computed below are stored in it as text.
            DataColumn repHourPerWeek = new DataColumn("SumTotal", System.Type.GetType("System.String"));
            DataColumn repRepeatEveryNoWeek = new DataColumn("RepeatEveryNoWeek", System.Type.GetType("System.Int32"));
            DataColumn repWeekDay1 = new DataColumn("WeekDay1", System.Type.GetType("System.Boolean"));
            DataColumn repWeekDay2 = new DataColumn("WeekDay2", System.Type.GetType("System.Boolean"));
            DataColumn repWeekDay3 = new DataColumn("WeekDay3", System.Type.GetType("System.Boolean"));
            DataColumn repWeekDay4 = new DataColumn("WeekDay4", System.Type.GetType("System.Boolean"));
            DataColumn repWeekDay5 = new DataColumn("WeekDay5", System.Type.GetType("System.Boolean"));
            DataColumn repWeekDay6 = new DataColumn("WeekDay6", System.Type.GetType("System.Boolean"));
            DataColumn repWeekDay7 = new DataColumn("WeekDay7", System.Type.GetType("System.Boolean"));
            DataColumn repStartFromDate = new DataColumn("StartFromDate", System.Type.GetType("System.String"));
            DataColumn repStopDate = new DataColumn("StopDate", System.Type.GetType("System.String"));

            repStandardRule.Columns.Add(repRuleid);
            repStandardRule.Columns.Add(repFromTime);
            repStandardRule.Columns.Add(repToTime);
            repStandardRule.Columns.Add(repHourPerWeek);
            repStandardRule.Columns.Add(repRepeatEveryNoWeek);
            repStandardRule.Columns.Add(repWeekDay1);
            repStandardRule.Columns.Add(repWeekDay2);
            repStandardRule.Columns.Add(repWeekDay3);
            repStandardRule.Columns.Add(repWeekDay4);
            repStandardRule.Columns.Add(repWeekDay5);
            repStandardRule.Columns.Add(repWeekDay6);
            repStandardRule.Columns.Add(repWeekDay7);
            repStandardRule.Columns.Add(repStartFromDate);
            repStandardRule.Columns.Add(repStopDate);


            // stopRule and StopAfter are declared outside the loop but set afresh from each row
            // before use.
            int stopRule = 0;
            int StopAfter = 0;
            
            
            // Each rule produces exactly one summary row, whatever its week days or stop rule.
            foreach (DataRow r in dsRules.Tables["rules"].Rows)
            {
                
                DataRow newRow = repStandardRule.NewRow();
                newRow[0] = (int)r["RepeatId"];
                DateTime frDate = new DateTime();
                DateTime toDate = new DateTime();
                frDate = (DateTime)r["FromTime"];
                toDate = (DateTime)r["ToTime"];
                // Only the hour and minute are shown, matching the parts the generators use.
                newRow[1] = frDate.ToString("HH:mm");
                newRow[2] = toDate.ToString("HH:mm");
                newRow[4] = (int)r["RepeatEveryNoWeek"];
                TimeSpan totalTime = new TimeSpan();
                // The direct bool casts need the weekday columns to be non-null, unlike getRule,
                // which reads NULL as false.
                newRow[5] = (bool)r["WeekDay1"];
                if ((bool)newRow[5])
                {
                    // Each selected day adds one shift length, so 08:00 to 16:00 on five days
                    // totals 40 hours.
                    totalTime = totalTime.Add(toDate.Subtract(frDate));
                }
                newRow[6] = (bool)r["WeekDay2"];
                if ((bool)newRow[6])
                {
                    totalTime = totalTime.Add(toDate.Subtract(frDate));
                }
                newRow[7] = (bool)r["WeekDay3"];
                if ((bool)newRow[7])
                {
                    totalTime = totalTime.Add(toDate.Subtract(frDate));
                }
                newRow[8] = (bool)r["WeekDay4"];
                if ((bool)newRow[8])
                {
                    totalTime = totalTime.Add(toDate.Subtract(frDate));
                }
                newRow[9] = (bool)r["WeekDay5"];
                if ((bool)newRow[9])
                {
                    totalTime = totalTime.Add(toDate.Subtract(frDate));
                }
                newRow[10] = (bool)r["WeekDay6"];
                if ((bool)newRow[10])
                {
                    totalTime = totalTime.Add(toDate.Subtract(frDate));
                }
                newRow[11] = (bool)r["WeekDay7"];
                if ((bool)newRow[11])
                {
                    totalTime = totalTime.Add(toDate.Subtract(frDate));
                }
                
                // A period above 0 turns the total into an average per calendar week: 40 hours
                // every second week gives 20, and 7:30 to 16:00 on three days every week gives
                // 25.5. A period of 0 keeps the full total.
                if (newRow[4].ToString() != "" && newRow[4].ToString() != "0")
                {
                    newRow[3] = totalTime.TotalHours / Convert.ToInt32(newRow[4]);
                }
                else
                {
                    newRow[3] = totalTime.TotalHours;
                }
                
                // Start and stop dates are shown as yy-MM-dd text, not as DateTime values.
                newRow[12] = Convert.ToDateTime(r["StartFromDate"]).ToString("yy-MM-dd");
                stopRule = Convert.ToInt32(r["StopRule"]);
                StopAfter = Convert.ToInt32(r["StopAfter"]);
                // Rule 1 has no end and shows an empty stop date.
                if (stopRule == 1)
                {
                    newRow[13] = "";
                }
                if (stopRule == 2)
                {
                    DateTime stopDate = new DateTime();
                    // Rule 2's end is computed from the start, not read from StopDate; StopAfter 4
                    // puts it 28 days after StartFromDate.
                    stopDate = Convert.ToDateTime(r["StartFromDate"]).AddDays(StopAfter * 7);
                    newRow[13] = stopDate.ToString("yy-MM-dd");
                }
                // Rule 3 shows the stored StopDate; any StopRule outside 1 to 3 leaves column 13
                // as DBNull.
                if (stopRule == 3)
                {
                    newRow[13] = Convert.ToDateTime(r["StopDate"]).ToString("yy-MM-dd");
                }
                repStandardRule.Rows.Add(newRow);
                
            
            }
            // The table is detached from any DataSet and is returned even when no rule matched,
            // with its columns and no rows.
            return repStandardRule;
        }

        /// <summary>
        /// True when at least one kind-1 row exists for the rule on the date part of fromDate; the
        /// generators use it to drop that day's occurrence.
        /// </summary>
        private bool isExceptionForThisDay(int repId,DateTime fromDate)
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select Count(*) from HiddenRepeatableSpells where HideRepetableId = '1' and RepeatableId = @repeatid and RepeatableSpellDate = @spelldate", myCon);
            myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = repId;
            // Only the date part is compared, so any time on the hidden day matches a marker
            // written as that day's date.
            myCmd.Parameters.Add("@spelldate", SqlDbType.DateTime).Value = fromDate.Date;
            myCon.Open();
            int cnt = 0;
               cnt = (int)myCmd.ExecuteScalar();

            myCon.Close();
            if (cnt > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the kind-2 comment for the rule on the date part of fromDate, or an empty string
        /// when there is none.
        /// </summary>
        public string CheckForMessageForThisRepSpell(int repId, DateTime fromDate)
        {
            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select Comment from HiddenRepeatableSpells where HideRepetableId = '2' and RepeatableId = @repeatid and RepeatableSpellDate = @spelldate", myCon);
            myCmd.Parameters.Add("@repeatid", SqlDbType.Int).Value = repId;
            myCmd.Parameters.Add("@spelldate", SqlDbType.DateTime).Value = fromDate.Date;
            DataSet dsComment = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCmd);
            myAdapter.Fill(dsComment, "messages");
            string strComment = "";
            // With several kind-2 rows for one day, the last one read wins; saveComment deletes
            // before it inserts, so through that path there is at most one.
            foreach(DataRow r in dsComment.Tables["messages"].Rows)
            {
                strComment = r["Comment"].ToString();
            }
            return strComment;
        }


        /// <summary>
        /// Expands every rule of the company into occurrences between from and to. Unlike the other
        /// generators, each entry's color and name come from the employee's ManPlanUser row, looked
        /// up once per occurrence.
        /// </summary>
        public int getRepeatableSpellsForCompany(int ComId,DateTime from,DateTime to)
        {

            SqlConnection myCon = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
            SqlCommand myCmd = new SqlCommand("Select * from RepeatableSpell where ComId = @comid", myCon);
            myCmd.Parameters.Add("@comid", SqlDbType.Int).Value = ComId;
            DataSet dsRules = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCmd);
            myAdapter.Fill(dsRules, "rules");
            DateTime myDate = from;

            foreach (DataRow r in dsRules.Tables["rules"].Rows)
			{
                // The row overwrites the instance's shared week-day, regular and time fields, as
                // in the other generators.
                this.fromTime = (DateTime)r["FromTime"];
                this.toTime = (DateTime)r["ToTime"];
                if (r["WeekDay1"].ToString() == "True")
                {
                    weekDay1 = true;
                }
                else
                {
                    weekDay1 = false;
                }
                if (r["WeekDay2"].ToString() == "True")
                {
                    weekDay2 = true;
                }
                else
                {
                    weekDay2 = false;
                }
                if (r["WeekDay3"].ToString() == "True")
                {
                    weekDay3 = true;
                }
                else
                {
                    weekDay3 = false;
                }
                if (r["WeekDay4"].ToString() == "True")
                {
                    weekDay4 = true;
                }
                else
                {
                    weekDay4 = false;
                }
                if (r["WeekDay5"].ToString() == "True")
                {
                    weekDay5 = true;
                }
                else
                {
                    weekDay5 = false;
                }
                if (r["WeekDay6"].ToString() == "True")
                {
                    weekDay6 = true;
                }
                else
                {
                    weekDay6 = false;
                }
                if (r["WeekDay7"].ToString() == "True")
                {
                    weekDay7 = true;
                }
                else
                {
                    weekDay7 = false;
                }
                if (r["Regular"].ToString() == "True")
                {
                    this.regular = true;
                }
                else
                {
                    this.regular = false;
                }
                // repeatEveryNoWeek and stopRule here are locals that shadow the fields of the
                // same names.
                int repeatEveryNoWeek = Convert.ToInt32(r["RepeatEveryNoWeek"]);
                int repeatEachDay = Convert.ToInt32(r["RepeatEvery"]);
                int stopRule = Convert.ToInt32(r["StopRule"]);

                DateTime stopDate = (DateTime)r["StopDate"];
                DateTime startDate = (DateTime)r["StartFromDate"];


                // Every rule walks the same window from from to to, and myDate is reset to from
                // after each row.
                while (myDate <= to)
                {
                    if (repeatEveryNoWeek > 0)
                    {
                        int firstWeek = cal.GetWeekOfYear(startDate);
                        int thisWeek = cal.GetWeekOfYear(myDate);
                        // decimal.Remainder takes the sign of the difference, so a week before the
                        // start week leaves a negative remainder unless the gap is a whole
                        // multiple of the period; the date test after it excludes those weeks.
                        decimal isThisAValidWeek = decimal.Remainder(thisWeek - firstWeek, repeatEveryNoWeek);

                        // Both tests must hold: a week a whole number of periods after the start
                        // week, and a day on or after the start day.
                        if (isThisAValidWeek == 0 && myDate >= startDate.Date)
                        {
                            // Rule 1 has no end; rules 2 and 3 stop before the day of StopDate,
                            // and values outside 1 to 3 never yield a shift.
                            if (stopRule == 1 || ((stopRule == 2 || stopRule == 3) && myDate < stopDate.Date))
                            {

                                // Monday to Sunday are matched against weekDay1 to weekDay7 in
                                // turn.
                                if ((weekDay1 && myDate.DayOfWeek == DayOfWeek.Monday) || (weekDay2 && myDate.DayOfWeek == DayOfWeek.Tuesday) || (weekDay3 && myDate.DayOfWeek == DayOfWeek.Wednesday) || (weekDay4 && myDate.DayOfWeek == DayOfWeek.Thursday) || (weekDay5 && myDate.DayOfWeek == DayOfWeek.Friday) || (weekDay6 && myDate.DayOfWeek == DayOfWeek.Saturday) || (weekDay7 && myDate.DayOfWeek == DayOfWeek.Sunday))
                                {
                                    
                                    DateTime from1 = (DateTime)r["FromTime"];
                                    DateTime to1 = (DateTime)r["ToTime"];
                                    // The seconds of from and to are carried into the shift times
                                    // along with the rule's hour and minute, the same construction
                                    // the other generators use.
                                    DateTime myFrom = new DateTime(myDate.Year, myDate.Month, myDate.Day, from1.Hour, from1.Minute, from.Second); ;
                                    DateTime myTo = new DateTime(myDate.Year, myDate.Month, myDate.Day, to1.Hour, to1.Minute, to.Second);
                                    if (myFrom > myTo)
                                    {
                                        myFrom = myFrom.AddDays(-1);
                                    }
                                    clSpell sr = new clSpell();
                                    sr.FromTime = myFrom;
                                    sr.ToTime = myTo;
                                    // EmpId comes from the row and is also the key for the
                                    // ManPlanUser lookup further down.
                                    sr.EmpId = System.Convert.ToInt32(r["EmpId"]);
                                    sr.Id = (int)r["RepeatId"];
                                    sr.MpType = ManPlanType.ManPlanUser;
                                    sr.Status = SpellStatus.Unchanged;
                                    // ComId is the argument, which equals the row's ComId because
                                    // of the WHERE clause.
                                    sr.ComId = ComId;
                                    sr.ResId = 0;
                                    sr.ResId = Convert.ToInt32(r["ResId"]);
                                    if (r["CustId"] != System.DBNull.Value)
                                    {
                                        sr.CustId = Convert.ToInt32(r["CustId"]);
                                    }
                                    else
                                    {
                                        sr.CustId = 0;
                                    }
                                    if (r["Regular"] != System.DBNull.Value)
                                    {
                                        bool booRegular = System.Convert.ToBoolean(r["Regular"]);
                                        if (booRegular)
                                        {
                                            sr.SpellType = SpellType.RegularRule;
                                        }
                                        else
                                        {
                                            sr.SpellType = SpellType.Rule;
                                        }
                                    }
                                    // This overrides the Regular branch above, so every company
                                    // entry is typed Rule.
                                    sr.SpellType = SpellType.Rule;
                                    sr.Comment = "";
                                    
                                    

                                    sr.Break1FromTime = r["Break1FromTime"].ToString();
                                    sr.Break2FromTime = r["Break2FromTime"].ToString();
                                    sr.Break3FromTime = r["Break3FromTime"].ToString();
                                    sr.Break4FromTime = r["Break4FromTime"].ToString();
                                    sr.Break1ToTime = r["Break1ToTime"].ToString();
                                    sr.Break2ToTime = r["Break2ToTime"].ToString();
                                    sr.Break3ToTime = r["Break3ToTime"].ToString();
                                    sr.Break4ToTime = r["Break4ToTime"].ToString();
                                    sr.Comment = r["Comment"].ToString();
                                    sr.Comment = sr.Comment + " " + this.CheckForMessageForThisRepSpell(sr.Id, sr.FromTime);
                                    // myAdapter's SelectCommand is myCmd, so changing its text and
                                    // parameters here makes the next Fill run the user query
                                    // instead of the rules query. The rules table was filled
                                    // already, so the loop over its rows is unaffected.
                                    myCmd.CommandText = "Select * from ManPlanUser where UserId = @userid";
                                    myCmd.Parameters.Clear();
                                    myCmd.Parameters.Add("@userid", SqlDbType.Int).Value = sr.EmpId;
                                    // Clearing the table before each Fill keeps rows of an earlier
                                    // employee from remaining in UserInfo.
                                    if (dsRules.Tables.Contains("UserInfo"))
                                    {
                                        dsRules.Tables["UserInfo"].Clear();
                                    }
                                    // Fill opens and closes the connection itself, as it does for
                                    // the first query.
                                    myAdapter.Fill(dsRules, "UserInfo");
                                    foreach (DataRow dr in dsRules.Tables["UserInfo"].Rows)
                                    {
                                        string[] UserColor;
                                        // An empty ChemeColor falls back to resColor, so one of
                                        // the two has to hold a comma-separated color.
                                        string strColor = dr["ChemeColor"].ToString();
                                        if (strColor == "") strColor = dr["resColor"].ToString();
                                        UserColor = strColor.Split(new char[] { ',' });
                                        // The text needs four comma-separated integers in alpha,
                                        // red, green, blue order, each from 0 to 255; for example
                                        // "255,200,100,50" gives an opaque color. With several
                                        // user rows the last sets the color and name; with none,
                                        // both keep clSpell's defaults.
                                        sr.BgColor = Color.FromArgb(Convert.ToInt32(UserColor[0]), Convert.ToInt32(UserColor[1]), Convert.ToInt32(UserColor[2]), Convert.ToInt32(UserColor[3]));
                                        sr.SpellName = dr["FirstName"].ToString();
                                    }
                                    // The hide check runs after the user lookup, so a hidden day
                                    // still costs the message and user queries.
                                    if (!this.isExceptionForThisDay(sr.Id, sr.FromTime))
                                    {
                                        this.Spells.Add(sr);
                                    }

                                }
                            }
                        }
                    }
                    myDate = myDate.AddDays(1);
                }
                
                myDate = from;

            }

            // As in every generator, the count covers all of Spells, including entries added by
            // earlier calls on this instance.
            return Spells.Count; 
        }
	}
}
