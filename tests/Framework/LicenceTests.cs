using APS.Tests.Support;
using APS400nAdministrator.Database;
using TF.Llt;
using Xunit;

namespace APS.Tests.Framework
{
	public class LicenceTests : IClassFixture<SqlServerFixture>
	{
		readonly IDDatabase _db;

		public LicenceTests(SqlServerFixture fixture)
		{
			_db = new IDDatabase(fixture.ConnectionString, false);
			_db.Open();
		}

		[Theory]
		[InlineData(16)]
		[InlineData(32)]
		public void LicenceVerificationRefuses(int appMask)
		{
			LltResult result = _db.GetAPSLltResult(appMask, 54);
			Assert.True(result.DBVersionSufficient);
			Assert.False(result.LicensesSufficient);
		}
	}
}
