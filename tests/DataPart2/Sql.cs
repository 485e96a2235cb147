using System;
using APS.Tests.Support;

namespace APS.Tests.DataPart2
{
	/// Seeds rows the program itself does not write (contracts, works, mail settings).
	internal static class Sql
	{
		public static object Scalar(SqlServerFixture fixture, string sql, params object[] values)
		{
			return fixture.Scalar(sql, values);
		}

		public static int Insert(SqlServerFixture fixture, string sql, params object[] values)
		{
			return Convert.ToInt32(Scalar(fixture, sql + "; select cast(SCOPE_IDENTITY() as int)", values));
		}
	}
}
