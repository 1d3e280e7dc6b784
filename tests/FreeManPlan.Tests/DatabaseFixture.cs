using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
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

		/// <summary>
		/// In the test's AppDomain, Mono's first web service call starts System.Web's HttpRuntime, which swaps
		/// the configuration for the web one (machine web.config, without this App.config, so ConnectionStrings[1]
		/// is no longer ours). The program, a plain exe, keeps its own; so start HttpRuntime here and put a
		/// fresh client configuration back.
		/// </summary>
		static DatabaseFixture()
		{
			RuntimeHelpers.RunClassConstructor(Type.GetType("System.Web.HttpRuntime, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", true).TypeHandle);
			typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null,
				new[] { Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true) });
		}

		public DatabaseFixture()
		{
			CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("sv-SE");
			Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
			Upgraded = new clDbHandler().updateDB(Version);
			StartMDI.settings.getSettings();
			// The calendars load their icons from the program's folder, which under the tests is
			// the test host's: they are put there as they are shipped beside FreeManPlan.exe.
			foreach (string ico in new[] { "res.ico", "User.ico", "Repeat.ico", "bound.ico", "Event.ico" })
				if (!File.Exists(Path.Combine(Application.StartupPath, ico)))
					File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ico), Path.Combine(Application.StartupPath, ico));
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
