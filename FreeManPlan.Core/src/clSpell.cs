/*
 * Holds one spell: a time span with ids for company, employee, resource, customer, period and
 * requirement type, a display colour, position and size, a status and four pairs of break times as
 * strings. CompareTo makes spells sortable, and getNextSpellId reads the next id from the Spells
 * table over its own connection. Everything else is plain field storage, so setting one property
 * never changes another.
 */
using System;
using System.Drawing;
using System.Configuration;
using System.Data.SqlClient;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Ordered by FromTime through CompareTo, so a list of spells sorts by start time.
	/// </summary>
	public class clSpell : IComparable
	{
		/// <summary>
		/// Only start times are compared: a spell from 08:00 gives a negative result against one
		/// from 09:30 and sorts first, while two spells starting together return 0 whatever their
		/// end times, so a sort leaves their relative order unfixed.
		/// </summary>
		public int CompareTo(object v)
		{
			// The argument must be a clSpell; any other type makes the cast throw.
			clSpell cl = (clSpell)v;
			// Reading cl.fromTime directly works because private access in C# is granted per
			// class, not per instance.
			return this.fromTime.CompareTo(cl.fromTime);
		}

		protected DateTime sFromTime;

		private DateTime fromTime;
		private DateTime toTime;
		/// <summary>
		/// tmpId and id are separate fields with their own properties; nothing in this class copies
		/// one into the other.
		/// </summary>
		private int tmpId;
		private int id;
		private int comId;
		private int empId;
		private int resId;
		private int custId;
		private int periodId;
		private int typeOfReqId;
		/// <summary>
		/// bgColor starts as Color.Empty and fSise and fPos start at zero; nothing in this class
		/// fills them.
		/// </summary>
		private Color bgColor;
		private SizeF fSise;
		private PointF fPos;
		/// <summary>
		/// status and mpType start at the zero value of their enums until a caller sets them.
		/// </summary>
		private SpellStatus status;
		private string resName = "";
		private string spellName = "";
		private string comment = "";
		private string customer = "";
		private ManPlanType mpType;
		/// <summary>
		/// Break times are kept as strings and start empty.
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
		/// Created and Updated default to the moment the object is constructed.
		/// </summary>
		private DateTime created = DateTime.Now;
		private DateTime updated = DateTime.Now;
		private SpellType spellType = SpellType.Normal;
		private bool selected;

		public bool Selected
		{
			get { return this.selected; }
			set { this.selected = value; }
		}
		
		public DateTime Updated
		{
			get { return this.updated; }
			set { this.updated = value; }
		}

		public DateTime Created
		{
			get { return this.created; }
			set { this.created = value; }
		}

		public SpellType SpellType
		{
			get { return this.spellType; }
			set { this.spellType = value; }
		}

		public string ResourseName
		{
			get { return this.resName; }
			set { this.resName = value; }
		}

		public string Comment
		{
			get { return this.comment; }
			set { this.comment = value; }
		}

		public string Customer
		{
			get { return this.customer; }
			set { this.customer = value; }
		}

		/// <summary>
		/// The setter takes any string, including null, without checking its format.
		/// </summary>
		public string Break1FromTime
		{
			get { return this.break1FromTime; }
			set { this.break1FromTime = value; }
		}

		public string Break2FromTime
		{
			get { return this.break2FromTime; }
			set { this.break2FromTime = value; }
		}

		public string Break3FromTime
		{
			get { return this.break3FromTime; }
			set { this.break3FromTime = value; }
		}

		public string Break4FromTime
		{
			get { return this.break4FromTime; }
			set { this.break4FromTime = value; }
		}

		public string Break1ToTime
		{
			get { return this.break1ToTime; }
			set { this.break1ToTime = value; }
		}

		public string Break2ToTime
		{
			get { return this.break2ToTime; }
			set { this.break2ToTime = value; }
		}
		public string Break3ToTime
		{
			get { return this.break3ToTime; }
			set { this.break3ToTime = value; }
		}
		public string Break4ToTime
		{
			get { return this.break4ToTime; }
			set { this.break4ToTime = value; }
		}
		public SpellStatus Status
		{
			get { return this.status; }
			set { this.status = value; }
		}

		public ManPlanType MpType
		{
			get { return this.mpType; }
			set { this.mpType = value; }
		}
		public string SpellName
		{
			get { return this.spellName; }
			set { this.spellName = value; }
		}
		public PointF Pos
		{
			get { return this.fPos; }
			set { this.fPos = value; }
		}

		public SizeF Size
		{
			get { return this.fSise; }
			set { this.fSise = value; }
		}

		public int TmpId
		{
			get { return this.tmpId; }
			set { this.tmpId = value; }
		}
		

		public int Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public int ComId
		{
			get { return this.comId; }
			set { this.comId = value; }
		}
		public int ResId
		{
			get { return this.resId; }
			set { this.resId = value; }
		}
		public int CustId
		{
			get { return this.custId; }
			set { this.custId = value; }
		}
		public int PeriodId
		{
			get { return this.periodId; }
			set { this.periodId = value; }
		}
		public int TypeOfReqId
		{
			get { return this.typeOfReqId; }
			set { this.typeOfReqId = value; }
		}
		public int EmpId
		{
			get { return this.empId; }
			set { this.empId = value; }
		}
		/// <summary>
		/// Changing FromTime changes where the spell sorts, so a list sorted earlier is out of
		/// order until sorted again.
		/// </summary>
		public DateTime FromTime
		{
			get { return this.fromTime; }
			set { this.fromTime = value; }
		}
		/// <summary>
		/// ToTime starts at DateTime.MinValue, and no check keeps it after FromTime.
		/// </summary>
		public DateTime ToTime
		{
			get { return this.toTime; }
			set { this.toTime = value; }
		}
		public Color BgColor
		{
			get { return this.bgColor; }
			set { this.bgColor = value; }
		}

		/// <summary>
		/// Returns one more than the highest SpellId in Spells. On an empty table Max is NULL, the
		/// cast throws and the catch returns 1. Nothing reserves the number, so concurrent callers
		/// can receive the same id.
		/// </summary>
		public static int getNextSpellId()
		{
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			SqlCommand cm = new SqlCommand("Select Max(SpellId) + 1 from Spells", cn);
			// Open sits outside the try, so a connection failure propagates instead of yielding 1.
			cn.Open();
			int nextSpellId = 1;
			try
			{
				// For example, stored SpellIds 2 and 5 give 6, and numbers freed by deleted spells
				// are not reused.
				nextSpellId = (int)cm.ExecuteScalar();
			}
			catch (Exception ex)
			{
				nextSpellId = 1;
			}
			cn.Close();
			return nextSpellId;
		}
	}

	
}
