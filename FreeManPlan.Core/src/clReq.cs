/*
 * Holds one Requirement row as plain properties and moves it to and from SQL Server through the
 * second configured connection string. getNextReqId proposes an id, getReqInfo loads a row and
 * then looks up the web type id of its type in TypeOfReq, and updateReq writes back the editable
 * columns. Each method opens and closes its own connection, so no connection is shared between
 * calls.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace se.alvotix.FreeManPlan
{
	public class clReq
	{
		private int reqId;
		private int companyId;
		private DateTime fromTime;
		private DateTime toTime;
		private int typeOfReqId;
		private int periodId;
		private int noOfReq;
		private int noOfBooked;
		private DateTime created;
		private DateTime updated;
		private int comId;
		private int eventId;
		private string description;
		private int webTypeOfReqId;
		private int webReqId;

		public int WebReqId
		{
			get { return webReqId; }
			set { webReqId = value; }
		}

		public int WebTypeOfReqId
		{
			get { return webTypeOfReqId; }
			set { webTypeOfReqId = value; }
		}
		

		public string Description
		{
			get { return description; }
			set { description = value; }
		}
		

		public int EventId
		{
			get { return eventId; }
			set { eventId = value; }
		}
		

		public int ComId
		{
			get { return comId; }
			set { comId = value; }
		}
        

		public int TypeOfReqId
		{
			get { return typeOfReqId; }
			set { typeOfReqId = value; }
		}
        

		public int PeriodId
		{
			get { return periodId; }
			set { periodId = value; }
		}
        

		public int NoOfReq
		{
			get { return noOfReq; }
			set { noOfReq = value; }
		}
        

		public int NoOfBooked
		{
			get { return noOfBooked; }
			set { noOfBooked = value; }
		}
        

		public int ReqId
		{
			get { return reqId; }
			set { reqId = value; }
		}
		

		public int CompanyId
		{
			get { return companyId; }
			set { companyId = value; }
		}
		

		public DateTime FromTime
		{
			get { return fromTime; }
			set { fromTime = value; }
		}
		

		public DateTime ToTime
		{
			get { return toTime; }
			set { toTime = value; }
		}

		public DateTime Created
		{
			get { return created; }
			set { created = value; }
		}

		public DateTime Updated
		{
			get { return updated; }
			set { updated = value; }
		}

		public static int getNextReqId()
		{
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			// Proposes the next id as one above the current maximum; for example, a maximum of 41
			// gives 42.
			SqlCommand cm = new SqlCommand("Select Max(ReqId) + 1 from Requirement", cn);
			cn.Open();
			int nextReqId = 1;
			try
			{
				nextReqId = (int)cm.ExecuteScalar();
			}
			catch (Exception ex)
			{
				// On an empty table Max is NULL, so the scalar is DBNull, the int cast throws and
				// the id falls back to 1.
				nextReqId = 1;
			}
			cn.Close();
			return nextReqId;
		}

		public bool getReqInfo(int ReqId)
		{
			// Set before the query, so reqId keeps the requested value even when no row is found
			// and the other fields stay as they were.
			this.reqId = ReqId;
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			SqlCommand cm = new SqlCommand("Select * from Requirement where ReqId = @ReqId", cn);
			cm.Parameters.AddWithValue("@ReqId", ReqId);
			DataSet ds = new DataSet();
			SqlDataAdapter adp = new SqlDataAdapter(cm);
			// Fill opens and closes the connection itself, which leaves it closed for the explicit
			// Open below; the table is named Event although it holds Requirement rows.
			adp.Fill(ds, "Event");
			// companyId, periodId and comId are not loaded from the row.
			foreach (DataRow dr in ds.Tables["Event"].Rows)
			{
				this.eventId = (int)dr["EventId"];
				this.typeOfReqId = (int)dr["TypeOfReqId"];
				this.noOfReq = (int)dr["NoOfReq"];
				this.noOfBooked = (int)dr["NoOfBooked"];
				this.FromTime = (DateTime)dr["FromTime"];
				this.toTime = (DateTime)dr["ToTime"];
				this.description = dr["Description"].ToString();
				this.created = (DateTime)dr["Created"];
				this.updated = (DateTime)dr["Updated"];
				this.webReqId = (int)dr["WebReqId"];
			}
			cm.CommandText = "Select WebTypeOfReqId from TypeOfReq where TypeOfReqId = @TypeOfReqId";
			// Clearing drops @ReqId so the second query carries only the type parameter;
			// typeOfReqId is still 0 here if no row was found.
			cm.Parameters.Clear();
			cm.Parameters.AddWithValue("@TypeOfReqId", this.typeOfReqId);
			cm.Connection.Open();
			// A missing row (null) or a type not yet sent to the web (NULL) gives 0.
			object web = cm.ExecuteScalar();
			this.webTypeOfReqId = web == DBNull.Value ? 0 : Convert.ToInt32(web);
			cm.Connection.Close();
			// Returns true whether or not a Requirement row existed.
			return true;
		}

		public bool updateReq()
		{
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			SqlCommand cm = new SqlCommand("", cn);
			// Only these five columns change, keyed by ReqId; times, type and event stay as
			// stored.
			cm.CommandText = "Update Requirement set NoOfReq = @NoOfReq, Updated = @Updated, Description = @Description, noOfBooked = @NoOfBooked, webReqId = @WebReqId where ReqId = @ReqId";
			cm.Parameters.AddWithValue("@NoOfReq", noOfReq);
			// The database gets the current time, but this object's updated field is not
			// refreshed.
			cm.Parameters.AddWithValue("@Updated", DateTime.Now);
			cm.Parameters.AddWithValue("@Description", this.Description ?? "");
			cm.Parameters.AddWithValue("@NoOfBooked", this.noOfBooked);
			cm.Parameters.AddWithValue("@WebReqId", this.webReqId);
			cm.Parameters.AddWithValue("@ReqId", ReqId);
			cm.Connection.Open();
			cm.ExecuteNonQuery();
			cm.Connection.Close();
			// Returns true even when no row matched ReqId.
			return true;
		}
	}
}
