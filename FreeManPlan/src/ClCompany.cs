using System;
using System.Configuration;
using System.Data.SqlClient;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Counts for the licence checks (clLic.canUserAddCom / canUserAddEmp). Errors are left to
	/// the caller, which logs and shows them, so a failed count never lets a check pass.
	/// </summary>
	public class ClCompany
	{
		public int noOfCompanies(int orgId)
		{
			return count("select Count(*) from Company where OrgId = @id", orgId);
		}

		public int noOfEmployees(int comId)
		{
			return count("select Count(*) from ManPlanUser where CompanyId = @id", comId);
		}

		private int count(string sql, int id)
		{
			SqlConnection sqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings[1].ToString());
			try
			{
				SqlCommand cmd = new SqlCommand(sql, sqlConn);
				cmd.Parameters.AddWithValue("@id", id);
				sqlConn.Open();
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			finally
			{
				sqlConn.Close();
			}
		}
	}
}
