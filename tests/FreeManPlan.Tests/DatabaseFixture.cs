using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	/// <summary>
	/// Shared by every test that needs the database: tests/run.sh starts the SQL Server stand-in on
	/// a fresh database, and this upgrades it once to the program's version, as the program does
	/// at its start, and loads the program's settings. The tests of the collection run one at a time.
	/// </summary>
	public class DatabaseFixture
	{
		public const string Version = "2.0.0";
		public readonly bool Upgraded;

		public DatabaseFixture()
		{
			CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("sv-SE");
			Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
			Upgraded = new clDbHandler().updateDB(Version);
			StartMDI.settings.getSettings();
		}

		/// <summary>Runs SQL with @p0, @p1, ... bound to the values and returns the first column of the first row.</summary>
		public static object Scalar(string sql, params object[] values)
		{
			using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString()))
			{
				SqlCommand comm = new SqlCommand(sql, conn);
				for (int i = 0; i < values.Length; i++)
					comm.Parameters.AddWithValue("@p" + i, values[i]);
				conn.Open();
				return comm.ExecuteScalar();
			}
		}
	}

	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
	{
	}
}
