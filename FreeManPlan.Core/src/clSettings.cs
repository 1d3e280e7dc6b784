/*
 * Holds the program's settings in memory and moves them to and from the Settings table, using the
 * connection string at index 1. getSettings fills the fields from the first row the SELECT
 * returns, saveSettings writes them back with one UPDATE, and IsNewVersionAvailable compares a
 * given version string with the DbVersion column. Fields keep their current values wherever a
 * column is NULL or the table has no row.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// The program's settings, kept in the single row of the Settings table. getSettings loads
	/// them, saveSettings writes them back.
	/// </summary>
	public class clSettings
	{
		/// <summary>
		/// Every string setting starts empty and every flag false, so these are the values seen
		/// when no load has filled them.
		/// </summary>
		private string clientVersion = "";
		private string company = "";
		private string customerId = "";
		private string lic = "";
		private string login = "";
		private string pwd = "";
		private int language = (int)Lang.Swedish;
		private string normalSpellTimeFrom = "";
		private string normalSpellTimeTo = "";
		private bool showNormalSpellTimeInCalendar;
		private bool showInfoBoxInCalendar;
		private bool showOnlyActiveUsers;
		private bool snapToGrid;

		public string ClientVersion
		{
			get { return this.clientVersion; }
			set { this.clientVersion = value; }
		}

		public string Company
		{
			get { return this.company; }
			set { this.company = value; }
		}

		public string CustomerId
		{
			get { return this.customerId; }
			set { this.customerId = value; }
		}

		public string Lic
		{
			get { return this.lic; }
			set { this.lic = value; }
		}

		public string Login
		{
			get { return this.login; }
			set { this.login = value; }
		}

		public string Pwd
		{
			get { return this.pwd; }
			set { this.pwd = value; }
		}

		public int Language
		{
			get { return this.language; }
			set { this.language = value; }
		}

		public string NormalSpellTimeFrom
		{
			get { return this.normalSpellTimeFrom; }
			set { this.normalSpellTimeFrom = value; }
		}

		public string NormalSpellTimeTo
		{
			get { return this.normalSpellTimeTo; }
			set { this.normalSpellTimeTo = value; }
		}

		public bool ShowNormalSpellTimeInCalendar
		{
			get { return this.showNormalSpellTimeInCalendar; }
			set { this.showNormalSpellTimeInCalendar = value; }
		}

		public bool ShowInfoBoxInCalendar
		{
			get { return this.showInfoBoxInCalendar; }
			set { this.showInfoBoxInCalendar = value; }
		}

		public bool ShowOnlyActiveUsers
		{
			get { return this.showOnlyActiveUsers; }
			set { this.showOnlyActiveUsers = value; }
		}

		public bool SnapToGrid
		{
			get { return this.snapToGrid; }
			set { this.snapToGrid = value; }
		}

		/// <summary>
		/// Loads the settings row. A NULL column keeps the default of its member.
		/// </summary>
		public void getSettings()
		{
			// Each method opens its own connection, and the using block disposes it, so no
			// connection is held between calls.
			using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()))
			{
				SqlCommand comm = new SqlCommand("SELECT * FROM Settings", conn);
				conn.Open();
				SqlDataReader dr = comm.ExecuteReader();
				// Only the first row is read. An empty table leaves every field as it was.
				if (dr.Read())
				{
					clientVersion = read(dr["ClientVersion"], clientVersion);
					company = read(dr["Company"], company);
					customerId = read(dr["CustomerId"], customerId);
					lic = read(dr["Lic"], lic);
					login = read(dr["Login"], login);
					pwd = read(dr["Pwd"], pwd);
					// Language is unboxed to int, so the column has to come back as an int; any
					// other numeric type makes the cast throw.
					language = read(dr["Language"], language);
					normalSpellTimeFrom = read(dr["NormalSpellTimeFrom"], normalSpellTimeFrom);
					normalSpellTimeTo = read(dr["NormalSpellTimeTo"], normalSpellTimeTo);
					showNormalSpellTimeInCalendar = read(dr["ShowNormalSpellTimeInCalendar"], showNormalSpellTimeInCalendar);
					showInfoBoxInCalendar = read(dr["ShowInfoBoxInCalendar"], showInfoBoxInCalendar);
					showOnlyActiveUsers = read(dr["ShowOnlyActiveUsers"], showOnlyActiveUsers);
					snapToGrid = read(dr["SnapToGrid"], snapToGrid);
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Returns defaultValue for DBNull and otherwise unboxes to T. The column's type must match
		/// T exactly, for example a bit column for bool, or the cast throws InvalidCastException.
		/// </summary>
		private static T read<T>(object value, T defaultValue)
		{
			return value == DBNull.Value ? defaultValue : (T)value;
		}

		/// <summary>
		/// Writes the settings back to their row. Returns false when the row could not be written.
		/// </summary>
		public bool saveSettings()
		{
			try
			{
				using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()))
				{
					// With no WHERE clause the UPDATE sets every row, which fits the one-row
					// table. ClientVersion is not among the written columns and keeps its stored
					// value.
					SqlCommand comm = new SqlCommand("UPDATE Settings SET Company = @company, CustomerId = @customerId, Lic = @lic, Login = @login, Pwd = @pwd, " +
						"Language = @language, NormalSpellTimeFrom = @from, NormalSpellTimeTo = @to, ShowNormalSpellTimeInCalendar = @showNormal, " +
						"ShowInfoBoxInCalendar = @showInfo, ShowOnlyActiveUsers = @onlyActive, SnapToGrid = @snap", conn);
					comm.Parameters.AddWithValue("@company", company);
					comm.Parameters.AddWithValue("@customerId", customerId);
					comm.Parameters.AddWithValue("@lic", lic);
					comm.Parameters.AddWithValue("@login", login);
					comm.Parameters.AddWithValue("@pwd", pwd);
					comm.Parameters.AddWithValue("@language", language);
					comm.Parameters.AddWithValue("@from", normalSpellTimeFrom);
					comm.Parameters.AddWithValue("@to", normalSpellTimeTo);
					comm.Parameters.AddWithValue("@showNormal", showNormalSpellTimeInCalendar);
					comm.Parameters.AddWithValue("@showInfo", showInfoBoxInCalendar);
					comm.Parameters.AddWithValue("@onlyActive", showOnlyActiveUsers);
					comm.Parameters.AddWithValue("@snap", snapToGrid);
					conn.Open();
					// True only when at least one row was changed, so an empty table gives false
					// without an exception.
					return comm.ExecuteNonQuery() > 0;
				}
			}
			catch (SqlException)
			{
				// Only SqlException becomes false. Any other exception reaches the caller.
				return false;
			}
		}

		/// <summary>
		/// True when version is newer than the database version recorded in Settings, or when
		/// none is recorded.
		/// </summary>
		public bool IsNewVersionAvailable(string version)
		{
			using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()))
			{
				SqlCommand comm = new SqlCommand("SELECT DbVersion FROM Settings", conn);
				conn.Open();
				object recorded = comm.ExecuteScalar();
				// No row (null), a NULL column and blank text all count as nothing recorded, so
				// any version is then newer.
				if (recorded == null || recorded == DBNull.Value || ((string)recorded).Trim() == "")
					return true;
				// System.Version compares part by part: "2.1" against "2.0.5" compares 2 with 2,
				// then 1 with 0, and gives true. A string that is not a version makes the
				// constructor throw.
				return new Version(version) > new Version(((string)recorded).Trim());
			}
		}
	}
}
