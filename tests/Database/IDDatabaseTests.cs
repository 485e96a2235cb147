/*
 * Tests IDDatabase against the fixture's database: visitors and cards, presence, Promenne
 * variables, the licence check, routes, exit rules, workplaces and spare cards. Each test instance
 * builds IDDatabase with an empty connection string and sets ConnectionString before Open. Rows
 * that the APS server would write are put in with raw SQL through Exec, which hands the statement
 * and values to the fixture's Scalar. Everything else goes through IDDatabase and is loaded back,
 * so each test checks what a save actually wrote. APSKeyCardTests uses no database and compares
 * the data written on a card with the data a person's card should hold.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using TF.Llt;
using Xunit;

namespace APS.Tests.Database
{
	public class IDDatabaseTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;
		readonly IDDatabase _db;

		public IDDatabaseTests(SqlServerFixture sql)
		{
			_sql = sql;
			_db = new IDDatabase("", false);
			// The connection string can be given after construction, as long as it is set before
			// Open.
			_db.ConnectionString = sql.ConnectionString;
			_db.Open();
		}

		void Exec(string sql, params object[] values)
		{
			_sql.Scalar(sql, values);
		}

		/// <summary>
		/// Creates a visitor in the folder named by the Navstevy_Slozka variable, with a card valid
		/// until tomorrow. SaveIDPerson assigns p.Id.
		/// </summary>
		IDPerson NewVisitor(string family)
		{
			IDPerson p = new IDPerson(_db.LoadIDStromItem(_db.ReadPromennaValue("Navstevy_Slozka")))
			{
				Family = family, Name = "Jiří", Workplace = family + " s.r.o.", EMail = family.ToLower() + "@firma.cz", Telephone = "+420 601 " + family.Length, CardExp = DateTime.Today.AddDays(1)
			};
			_db.SaveIDPerson(p);
			return p;
		}

		[Fact]
		public void VisitorIsIssuedACardAndMarkedPresent()
		{
			IDPerson p = NewVisitor("Dvořák");
			Assert.True(p.Id > 0);
			IDCard card = new IDCard() { Code = new IDCardCode(0xA1B2C3D4UL), Visitors = true, OneShot = false, Text = "V1" };
			// The card is saved once unassigned and then again with the person, so both the insert
			// and the update path run.
			_db.SaveIDCard(card);
			card.IDPerson = p.Id;
			_db.SaveIDCard(card);
			// Puts the visitor in area 1, which GetPresentPersonAreaIdNoRightsSolving reads back.
			_db.SavePresence(p.Id, 1);
			_db.SaveNavstevaIntoArchiv(p.Id, card.Id, card.Code, 3, 1, 0, "1 - Trasa - pozn.");

			Assert.Equal(1, _db.GetPresentPersonAreaIdNoRightsSolving(p.Id));
			IDPerson opened = new IDPerson() { Id = p.Id };
			Assert.True(_db.LoadIDPerson(opened));
			Assert.Equal(_db.ReadPromennaValue("Navstevy_Slozka"), opened.ParentFolder.Id);
			Assert.Equal(2, opened.ParentFolder.APSKeyCardGroup);
			// Codes are looked up as 16 hex digits, so 0xA1B2C3D4 is searched as 00000000A1B2C3D4.
			Assert.Equal(p.Id, _db.FindCardCode("00000000A1B2C3D4").IDPerson);
		}

		[Fact]
		public void FindVisitorSkipsResidentsAndDeletedVisitors()
		{
			// Two people share the surname prefix Smazan: a deleted visitor and a resident in
			// folder 1.
			IDPerson deleted = NewVisitor("Smazaný");
			deleted.Deleted = true;
			_db.SaveIDPerson(deleted);
			IDPerson resident = new IDPerson(_db.LoadIDStromItem(1)) { Family = "Smazanýrezident" };
			_db.SaveIDPerson(resident);
			// The filter is a raw SQL fragment on alias O with its own parameter, and it finds
			// neither person: one is deleted and the other is not a visitor.
			Assert.Empty(_db.FindVisitor("(O.[Prijmeni] like @Hodnota)", new List<SqlParameter>() { new SqlParameter("@Hodnota", "Smazan%") }));
			// The general person search returns only the resident and leaves out the deleted
			// visitor.
			Assert.Equal(new List<int>() { resident.Id }, _db.FindIdPersonList("Smazan", "", "", "", "", "", "", "", "", "", "", ' ', false));
		}

		[Fact]
		public void SpareCardIsAssignedAndReleasedThroughTheServerQueue()
		{
			IDPerson resident = new IDPerson(_db.LoadIDStromItem(1)) { Family = "Novák" };
			_db.SaveIDPerson(resident);
			IDCard spare = new IDCard() { Code = new IDCardCode(0x5555UL), Visitors = true, Text = "N1" };
			_db.SaveIDCard(spare);
			// A card saved with Visitors set and no person appears among the unassigned spare
			// passes.
			Assert.Contains(_db.LoadUnassignedCardsWithFlag(IDCard.enStatusFlags.SparePass), c => c.Id == spare.Id);

			spare.IDPerson = resident.Id;
			_db.SaveIDCard(spare);
			Assert.DoesNotContain(_db.LoadUnassignedCardsWithFlag(2), c => c.Id == spare.Id);
			Assert.Equal(resident.Id, _db.GetAssignedSpareCards()[spare.Id]);

			// ReleaseCard does not free the card itself; it queues a command and returns its key.
			// The command's status stays 0 until the server processes it.
			decimal key = _db.ReleaseCard(spare.Id);
			Assert.Equal(0, _db.GetCommandStatus(key));
			// The APS server's part: it frees the card and marks the command done.
			Exec("update Karty set ID_Osoba = NULL where IDKarta = @p0; update Prikazy set Stav = 1 where IDPrikaz = @p1", spare.Id, key);
			Assert.True(_db.GetCommandStatus(key) > 0);
			// Only after the server's update does the card drop out of the assigned spare cards.
			Assert.False(_db.GetAssignedSpareCards().ContainsKey(spare.Id));
		}

		[Fact]
		public void VariablesAreReadAndSavedWithoutRegardToCase()
		{
			// The database holds version 85, which the licence test below depends on.
			Assert.Equal(85, _db.ReadPromennaValue("Verze"));
			Assert.Equal(-1, _db.ReadPromennaValue("Navstevy_OblastPR", -1));
			// Without a default, a missing variable throws instead of returning a value.
			Assert.Throws<KeyNotFoundException>(() => _db.ReadPromennaValue("Navstevy_Nic"));
			Assert.Equal(IDDatabase.SystemCombination.APS, _db.GetSystemCombination());
			_db.SavePromennaValue("SystemCombination", (int)IDDatabase.SystemCombination.Combination2);
			Assert.Equal(IDDatabase.SystemCombination.APS, _db.GetSystemCombination());   // a setting does not waive the licence check
			_db.SavePromennaValue("SystemCombination", (int)IDDatabase.SystemCombination.Combination3);
			Assert.Equal(IDDatabase.SystemCombination.Combination3, _db.GetSystemCombination());

			_db.SavePromennaValue("Navstevy_PR_Key", 7);
			// Variable names are matched regardless of case on both read and save, so the save
			// with upper case updates the same row.
			Assert.Equal(7, _db.ReadPromennaValue("Navstevy_PR_KEY", 0));
			_db.SavePromennaValue("NAVSTEVY_PR_KEY", 8);
			Assert.Equal(8, _db.ReadPromennaValue("Navstevy_PR_Key"));
		}

		[Fact]
		public void LltResultChecksVersionsAndRefusesTheLicence()
		{
			// With the stored database version 85, a second argument of 54 is sufficient and 86 is
			// not. The APS server version only passes once APSServer reports Verze 85 and a fresh
			// Odezva, and the licences never pass here.
			LltResult r = _db.GetAPSLltResult(16, 54);
			Assert.True(r.DBVersionSufficient);
			Assert.False(r.APSServerVersionSufficient);
			Assert.False(r.LicensesSufficient);

			Exec("update APSServer set Verze = 85, Odezva = getdate()");
			Assert.True(_db.GetAPSLltResult(16, 54).APSServerVersionSufficient);
			r = _db.GetAPSLltResult(32, 86);
			Assert.False(r.DBVersionSufficient);
			Assert.False(r.APSServerVersionSufficient);
			Assert.False(r.LicensesSufficient);
		}

		[Fact]
		public void MissingRowsGiveNull()
		{
			// Ids that do not exist give null, or false from LoadIDPerson, rather than an
			// exception.
			Assert.Null(_db.GetIDPerson(999999));
			Assert.Null(_db.LoadIDStromItem(999999));
			Assert.Null(_db.FindCardCode("FFFFFFFFFFFFFFFF"));
			Assert.Null(_db.LoadIDAttendanceWorkplace(999999, false));
			Assert.Null(_db.GetArchiveEvent(999999L));
			Assert.False(_db.LoadIDPerson(new IDPerson() { Id = 999999 }));
		}

		[Fact]
		public void LeavingClearsPresence()
		{
			IDPerson p = NewVisitor("Odchod");
			_db.SavePresence(p.Id, 2);
			// Area -1 clears the presence, which then reads back as area 0.
			_db.SavePresence(p.Id, -1);
			Assert.Equal(0, _db.GetPresentPersonAreaIdNoRightsSolving(p.Id));
		}

		[Fact]
		public void RouteGroupsAndExitRulesRoundTrip()
		{
			IDTrasa t = new IDTrasa() { Name = "Sklad", Order = 2 };
			t.Groups.Add(new IDTrasaSkupina(4));
			t.Groups.Add(new IDTrasaSkupina(5));
			// The route's groups are saved together with the route and loaded back in the same
			// order.
			_db.SaveIDTrasa(t);
			Assert.Equal(new[] { 4, 5 }, _db.LoadIDTrasaList(false).ContainsTrasaId(t.Id).Groups.Select(g => g.IDSkupina));
			// Deleting only flags the route: it disappears from the list without deleted routes
			// but is still in the list with them.
			_db.DeleteIDTrasa(t);
			Assert.Null(_db.LoadIDTrasaList(false).ContainsTrasaId(t.Id));
			Assert.NotNull(_db.LoadIDTrasaList(true).ContainsTrasaId(t.Id));

			EventRuleArg rule = new EventRuleArg(1, 2, -1);
			_db.SaveVISExitEventRule(rule);
			// Saving the same rule twice still leaves a single stored rule.
			_db.SaveVISExitEventRule(rule);
			EventRuleArg loaded = Assert.Single(_db.LoadVISExitEventRules());
			Assert.Equal(0, loaded.CompareTo(rule));
			// A freshly loaded rule equals the saved one and is not marked Changed.
			Assert.False(loaded.Changed);
			_db.DeleteVISExitEventRuleArg(loaded);
			Assert.Empty(_db.LoadVISExitEventRules());
		}
			[Fact]
		public void WorkplaceOffersItsAreasAndRoutes()
		{
			Exec("insert into PracovisteObsluhy (Nazev) values (N'Recepce')");
			IDAttendantWorkplace wp = _db.LoadIDAttendanceWorkplaceList(false).Single(w => w.Name == "Recepce");
			IDTrasa mine = new IDTrasa() { Name = "Recepce-trasa" }, other = new IDTrasa() { Name = "Jina" };
			_db.SaveIDTrasa(mine);
			_db.SaveIDTrasa(other);
			// Links area 5 and only the first route to the workplace.
			Exec("insert into PracovisteObsluhyOblasti (ID_PracovisteObsluhy, ID_Oblast) values (@p0, 5); "
				+ "insert into PracovisteObsluhyTrasy (ID_PracovisteObsluhy, ID_Trasa) values (@p0, @p1)", wp.Id, mine.Id);

			Assert.Equal(new List<int>() { 5 }, _db.GetAttendantWorkplaceAreaIds(wp.Id));
			Assert.Equal(new[] { mine.Id }, _db.LoadIDTrasaList(wp, false).Select(t => t.Id));
			// With no workplace, every route is offered, including the one not linked to it.
			Assert.NotNull(_db.LoadIDTrasaList(null, false).ContainsTrasaId(other.Id));
		}

		[Fact]
		public void SpareCardsOfEhsContractorsAreLeftOut()
		{
			// Builds the folder tree EHS under folder 1, with Firma under EHS. The collection is
			// reloaded after each insert so the new folder can be found in it.
			Exec("insert into Strom (ID_Rodic, Nazev, APSKeyCardGroup) values (1, N'EHS', 0)");
			IDFolderCollection folders = _db.LoadIDStromCollection();
			int root = folders.Single(f => f.Name == "EHS").Id;
			Exec("insert into Strom (ID_Rodic, Nazev, APSKeyCardGroup) values (@p0, N'Firma', 0)", root);
			folders = _db.LoadIDStromCollection();
			IDPerson contractor = new IDPerson(folders.Single(f => f.Name == "Firma")) { Family = "Dodavatel" };
			_db.SaveIDPerson(contractor);
			IDCard card = new IDCard() { Code = new IDCardCode(0x7777UL), Visitors = true, IDPerson = contractor.Id };
			_db.SaveIDCard(card);

			Assert.True(_db.GetAssignedSpareCards().ContainsKey(card.Id));
			// The overload with folders and a root leaves out spare cards of people in folders
			// below that root; the plain call still includes them.
			Assert.False(_db.GetAssignedSpareCards(folders, root).ContainsKey(card.Id));
		}
	}

	public class APSKeyCardTests
	{
		[Fact]
		public void StatusFollowsTheDataOnTheCard()
		{
			IDPerson person = new IDPerson() { Id = 7, CardExp = new DateTime(2030, 1, 2) };
			IDControllerCollection controllers = new IDControllerCollection() { new IDController() { HWAddress = 1, Flags = 2 }, new IDController() { HWAddress = 2, Flags = 2 } };
			IDCard card = new IDCard();
			// The expected card content for person 7 with two controllers, from which the four
			// statuses below are derived.
			byte[] planned = card.GetAPSKeyCardData(true, person, null, controllers, 3).PlainData;

			// A card with no stored key data yet gives InvalidPlainText.
			Assert.Equal(IDCard.APSKeyCardActualStatus.InvalidPlainText, card.GetAPSKeyCardActualStatus(1, 2, 3, 4, planned, person));
			card.APSKeyData = planned;
			Assert.Equal(IDCard.APSKeyCardActualStatus.Ok, card.GetAPSKeyCardActualStatus(1, 2, 3, 4, planned, person));
			// One byte short of the expected data gives SectorsMissing.
			card.APSKeyData = planned.Take(planned.Length - 1).ToArray();
			Assert.Equal(IDCard.APSKeyCardActualStatus.SectorsMissing, card.GetAPSKeyCardActualStatus(1, 2, 3, 4, planned, person));
			// Data built with true for a different person reads as Visitor, and data built with
			// false for the same person reads as Personal.
			card.APSKeyData = card.GetAPSKeyCardData(true, new IDPerson() { Id = 8 }, null, controllers, 3).PlainData;
			Assert.Equal(IDCard.APSKeyCardActualStatus.Visitor, card.GetAPSKeyCardActualStatus(1, 2, 3, 4, planned, person));
			card.APSKeyData = card.GetAPSKeyCardData(false, person, null, controllers, 3).PlainData;
			Assert.Equal(IDCard.APSKeyCardActualStatus.Personal, card.GetAPSKeyCardActualStatus(1, 2, 3, 4, planned, person));
		}
	}
}
