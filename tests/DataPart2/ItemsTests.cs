/*
 * Checks that IDDatabase.SaveProstredek refuses to save a stale copy of an item that another copy
 * has already assigned to a person.
 */
using System;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using Xunit;

namespace APS.Tests.DataPart2
{
	public class ItemsTests : IClassFixture<SqlServerFixture>
	{
		private readonly SqlServerFixture _fixture;
		private readonly IDDatabase _db;

		public ItemsTests(SqlServerFixture fixture)
		{
			_fixture = fixture;
			_db = new IDDatabase(fixture.ConnectionString, false);
			_db.Open();
		}

		/// <summary>
		/// Inserts a fresh type on every call. SaveProstredek fills the new item's Id, which the
		/// test uses to find it again.
		/// </summary>
		private IDProstredek NewItem(string name)
		{
			int type = Sql.Insert(_fixture, "insert into TypyProstredku (Nazev) values (@p0)", "Notebook");
			IDProstredek item = new IDProstredek() { Nazev = name, Popis = "s nabíječkou", Id_TypProstredku = type };
			_db.SaveProstredek(item);
			return item;
		}

		[Fact]
		public void ItemLentToSomeoneElseIsNotLentAgain()
		{
			IDProstredek item = NewItem("NB-02");
			// A second, separate copy of the same item, read before the first copy is assigned to
			// anyone.
			IDProstredek atDesk2 = _db.GetProstredkyByOsobaId(0).Find(x => x.Id == item.Id);
			item.Id_Osoba = 8;
			_db.SaveProstredek(item);

			atDesk2.Id_Osoba = 9;
			// The stale copy's save throws, and the earlier assignment to person 8 remains in
			// place.
			Assert.Throws<InvalidOperationException>(() => _db.SaveProstredek(atDesk2));
			Assert.Contains(_db.GetProstredkyByOsobaId(8), x => x.Id == item.Id);
		}
	}
}
