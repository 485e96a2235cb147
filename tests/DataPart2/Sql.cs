using System;
using System.Data.SqlClient;
using APS.Tests.Support;

namespace APS.Tests.DataPart2
{
	/// Seeds rows the program itself does not write (contracts, works, mail settings).
	internal static class Sql
	{
		public static object Scalar(SqlServerFixture fixture, string sql, params object[] values)
		{
			using (SqlConnection cn = new SqlConnection(fixture.ConnectionString))
			{
				cn.Open();
				using (SqlCommand cmd = new SqlCommand(sql, cn))
				{
					for (int i = 0; i < values.Length; i++)
						cmd.Parameters.AddWithValue("@p" + i, values[i]);
					return cmd.ExecuteScalar();
				}
			}
		}

		public static int Insert(SqlServerFixture fixture, string sql, params object[] values)
		{
			return Convert.ToInt32(Scalar(fixture, sql + "; select cast(SCOPE_IDENTITY() as int)", values));
		}
	}
}
