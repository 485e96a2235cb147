/*
 * Reads card template files through GTDatabase. Two templates are inserted into Soubory, one of
 * them flagged Smazano = 1, and both the listing and the single read must skip that flagged one.
 */
using System;
using System.Text;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APSAdministrator.GT.Database;
using Xunit;

namespace APS.Tests.DataPart2
{
	public class GTDatabaseTests : IClassFixture<SqlServerFixture>
	{
		private readonly SqlServerFixture _fixture;

		public GTDatabaseTests(SqlServerFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void CardTemplatesListedAndReadButNotDeletedOnes()
		{
			byte[] xml = Encoding.UTF8.GetBytes("<CardTemplate><Canvas/></CardTemplate>");
			int visitor = Sql.Insert(_fixture, "insert into Soubory (Nazev, Typ, Data) values (N'Návštěva', 1, @p0)", xml);
			int old = Sql.Insert(_fixture, "insert into Soubory (Nazev, Typ, Data, Smazano) values (N'Stará', 1, @p0, 1)", xml);
			GTDatabase gt = new GTDatabase(_fixture.ConnectionString, new GTGuard());
			// The guard to act as is loaded and set before any file is read.
			gt.loggedInGtGuard = gt.GetGuard(1);

			Assert.Equal(1, gt.loggedInGtGuard.Id);
			// A template named Karta already exists in the database besides the one inserted here,
			// and the deleted one is absent.
			Assert.Equal(new[] { "Karta", "Návštěva" }, gt.GetFiles(IDFile.FileTypes.CardTemplate, false).ConvertAll(f => f.Name));
			Assert.Equal(xml, gt.GetFile(visitor).Data);
			// A deleted file reads as null rather than throwing.
			Assert.Null(gt.GetFile(old));
		}
	}
}
