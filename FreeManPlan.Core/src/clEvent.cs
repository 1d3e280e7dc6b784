/*
 * Holds one event in memory and moves it between this object and the Event table. Properties carry
 * the time span, company, customer and project, a colour, a drawing position and size, and four
 * pairs of break times kept as strings. getEventInfo fills most fields from one row but leaves the
 * break times, status, plan type, resource and customer names, position and size for callers to
 * set. Every database method builds its own connection from the second configured connection
 * string, so the methods share nothing but this object's fields and need no call order.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// An event with its time span, customer, project, colour and break times. It is loaded from
	/// the Event table and can be deleted together with its dependent rows.
	/// </summary>
	public class clEvent
	{
		/// <summary>
		/// FromTime and ToTime start at DateTime.MinValue, and nothing here checks that FromTime
		/// comes before ToTime.
		/// </summary>
		private DateTime fromTime;
		private DateTime toTime;
		private int eventId;
		private int comId;
		private int custId;
		private Color bgColor;
		private SizeF fSise;
		private PointF fPos;
		private SpellStatus status;
		private string resName = "";
		/// <summary>
		/// eventName and project start null, unlike the string fields given an empty default.
		/// getEventInfo stores the column's ToString, so a database NULL there becomes an empty
		/// string.
		/// </summary>
		private string eventName;
		private string description = "";
		private string customer = "";
		private ManPlanType mpType;
		private string break1FromTime = "";
		private string break2FromTime = "";
		private string break3FromTime = "";
		private string break4FromTime = "";
		private string break1ToTime = "";
		private string break2ToTime = "";
		private string break3ToTime = "";
		private string break4ToTime = "";
		private string project;
		/// <summary>
		/// Both stamps take the moment of construction and are overwritten by getEventInfo with the
		/// stored values.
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

		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		public string Customer
		{
			get { return this.customer; }
			set { this.customer = value; }
		}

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
		public string EventName
		{
			get { return this.eventName; }
			set { this.eventName = value; }
		}
		public string Project
		{
			get { return this.project; }
			set { this.project = value; }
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

		public int EventId
		{
			get { return this.eventId; }
			set { this.eventId = value; }
		}

		public int ComId
		{
			get { return this.comId; }
			set { this.comId = value; }
		}
		public int CustId
		{
			get { return this.custId; }
			set { this.custId = value; }
		}
		public DateTime FromTime
		{
			get { return this.fromTime; }
			set { this.fromTime = value; }
		}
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
		/// Returns one more than the highest EventId in Event. An empty table gives NULL, which
		/// makes the cast throw, so 1 is returned. The id is not reserved.
		/// </summary>
		public static int getNextEventId()
		{
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			SqlCommand cm = new SqlCommand("Select Max(EventId) + 1 from Event", cn);
			// Open sits outside the try, so a connection failure reaches the caller instead of
			// yielding 1.
			cn.Open();
			int nextEventId = 1;
			try
			{
				// For example, stored ids 4 and 9 give 10, and a number freed by a deleted event
				// is not handed out again.
				nextEventId = (int)cm.ExecuteScalar();
			}
			catch (Exception ex)
			{
				nextEventId = 1;
			}
			cn.Close();
			return nextEventId;
		}

		/// <summary>
		/// Fills this object from the Event row with the given EventId. If no row matches, the
		/// fields keep their current values and true is still returned.
		/// </summary>
		public bool getEventInfo(int EventId)
		{
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			SqlCommand cm = new SqlCommand("Select * from Event where EventId = @EventId", cn);
			cm.Parameters.AddWithValue("@EventId", EventId);
			DataSet ds = new DataSet();
			SqlDataAdapter adp = new SqlDataAdapter(cm);
			// The adapter opens the closed connection itself and closes it after filling, which is
			// why no Open call appears here.
			adp.Fill(ds, "Event");
			// If several rows matched, the fields would end with the last row's values.
			foreach (DataRow dr in ds.Tables["Event"].Rows)
			{
				this.eventId = (int)dr["EventId"];
				this.comId = (int)dr["CompanyId"];
				this.eventName = dr["Name"].ToString();
				this.FromTime = (DateTime)dr["FromTime"];
				this.toTime = (DateTime)dr["ToTime"];
				this.project = dr["Project"].ToString();
				// A NULL in CustomerId, CompanyId or a date column makes its cast throw partway
				// through the row, leaving the fields assigned before it already changed.
				this.custId = (int)dr["CustomerId"];
				this.description = dr["Description"].ToString();
				// EventColor is stored as four comma-separated integers in the order
				// Color.FromArgb takes them: alpha, red, green, blue. For example "255,0,128,255"
				// gives opaque colour R0 G128 B255. Fewer than four parts, or a non-number,
				// throws.
				string color = dr["EventColor"].ToString();
				string[] str = color.Split(',');
				this.bgColor = Color.FromArgb(Convert.ToInt32(str[0]), Convert.ToInt32(str[1]), Convert.ToInt32(str[2]), Convert.ToInt32(str[3]));
				this.created = (DateTime)dr["Created"];
				this.updated = (DateTime)dr["Updated"];
			}
			return true;
		}

		/// <summary>
		/// Deletes an event and the rows tied to it in one transaction: UserToRequirement,
		/// Requirement, the Event row and its EventLog entries, all matched on the same EventId. It
		/// returns true once committed; on any failure every delete is rolled back and the
		/// exception is rethrown, so false is never returned.
		/// </summary>
		public bool delEvent(int eventId)
		{
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			SqlCommand cm = new SqlCommand("", cn);
			// The one @EventId parameter is added once and serves all four statements, since only
			// CommandText changes between them.
			cm.Parameters.AddWithValue("@EventId", eventId);
			cn.Open();
			try
			{
				SqlTransaction tr = cn.BeginTransaction();
				cm.Transaction = tr;
				try
				{
					// Rows that name the event go before the Event row itself; if any statement
					// fails, those already run are undone by the rollback below.
					cm.CommandText = "Delete from UserToRequirement where EventId = @EventId";
					cm.ExecuteNonQuery();
					cm.CommandText = "Delete from Requirement where EventId = @EventId";
					cm.ExecuteNonQuery();
					cm.CommandText = "Delete from Event where EventId = @EventId";
					cm.ExecuteNonQuery();
					cm.CommandText = "Delete from EventLog where EventId = @EventId";
					cm.ExecuteNonQuery();
					tr.Commit();
				}
				catch
				{
					tr.Rollback();
					throw;
				}
			}
			finally
			{
				// Runs whether the deletes commit or fail, so the connection is closed before any
				// exception reaches the caller.
				cn.Close();
			}
			
			return true;
		}
	}
}
