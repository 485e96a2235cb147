/*
 * Tests the EHS part of IDDatabase against the SQL Server database from SqlServerFixture. Rows are
 * seeded with raw SQL through Sql.Insert and Sql.Scalar, then read and saved through IDDatabase's
 * EHS methods. xUnit builds a new EHSTests instance for every test, so each test opens its own
 * IDDatabase, but the fixture is shared by all tests in the class. For that reason the list checks
 * use Contains rather than exact equality. Person and Contract build the people and contracts, and
 * a member's end date decides whether a contract counts as active. EHSVersionTests lowers the
 * stored version to check that EHS calls refuse to run below 64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using Xunit;

namespace APS.Tests.DataPart2
{
	public class EHSTests : IClassFixture<SqlServerFixture>
	{
		private readonly SqlServerFixture _fixture;
		private readonly IDDatabase _db;

		public EHSTests(SqlServerFixture fixture)
		{
			_fixture = fixture;
			// Opened here and never closed, so every test starts with a connection already open.
			_db = new IDDatabase(fixture.ConnectionString, false);
			_db.Open();
		}

		/// <summary>
		/// Adds a person to folder 1 with a card expiry one year ahead and returns the new id that
		/// Sql.Insert reports.
		/// </summary>
		private int Person(string lastName)
		{
			return Sql.Insert(_fixture, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (1, @p0, N'Jan', @p1)", lastName, DateTime.Now.AddYears(1));
		}

		/// <summary>
		/// Creates a contract that started yesterday and uses folder, responsible person and route
		/// 1. Each given person becomes a member from yesterday until memberTo. A memberTo in the
		/// past ends every membership, which ContractWhoseMembersStaysEndedIsNotActive relies on.
		/// </summary>
		private int Contract(string name, DateTime memberTo, params int[] persons)
		{
			int id = Sql.Insert(_fixture, "insert into EHSContract (Nazev, Od, Id_Strom, Id_OdpovednaOsoba, Id_Trasa) values (@p0, @p1, 1, 1, 1)", name, DateTime.Now.AddDays(-1));
			// Sql.Scalar is enough here because the id of the membership row is not needed.
			foreach (int person in persons)
				Sql.Scalar(_fixture, "insert into EhsNavsteva_Osoba (Id_EHSContract, Id_Osoba, Od, Do) values (@p0, @p1, @p2, @p3)", id, person, DateTime.Now.AddDays(-1), memberTo);
			return id;
		}

		[Fact]
		public void ContractWithMembersStatusesAndWorksListed()
		{
			int a = Person("Dvořák"), b = Person("Malý");
			int contract = Contract("Oprava střechy", DateTime.Now.AddDays(10), a, b);
			// A status row with EHSStatus 1; the assertion further down expects it to load back as
			// EHSStatuses.CreatedManually.
			Sql.Scalar(_fixture, "insert into EHSContractStatus (Id_EHSContract, Id_Osoba, DatumACas, Popis, EHSStatus) values (@p0, 1, @p1, N'', 1)", contract, DateTime.Now);
			int work = Sql.Insert(_fixture, "insert into EHSWork (Nazev) values (N'Práce ve výškách')");
			int training = Sql.Insert(_fixture, "insert into EHSTraining (Nazev) values (N'Školení BOZP')");
			// These two link rows form the chain contract to work to training, which the last
			// assertions follow.
			Sql.Scalar(_fixture, "insert into EHSWork_Contract (Id_EHSWork, Id_EHSContract) values (@p0, @p1)", work, contract);
			Sql.Scalar(_fixture, "insert into EHSWork_EHSTraining (Id_EHSWork, Id_EHSTraining) values (@p0, @p1)", work, training);

			// These are the same flags that leave out the ended contract in
			// ContractWhoseMembersStaysEndedIsNotActive.
			Assert.Contains(contract, _db.EHSContractGetIdList(false, true, false));
			Assert.Equal("Oprava střechy", _db.EHSContractLoad(contract).Name);
			// Members come back as Relationships with the person in IdRight. They are sorted so
			// the check does not depend on the order of the list.
			Assert.Equal(new[] { a, b }, _db.EHSContractMemberGetIdList_idContract(false, contract).Select(r => r.IdRight).OrderBy(x => x));
			int status = _db.EHSContractStatusGetIdList_idContract(contract, false).Single();
			Assert.Equal(EHSStatuses.CreatedManually, _db.EHSContractStatusLoad(status).EHSStatus);
			// In this relationship the work is on the left side and the contract on the right.
			Relationship workOfContract = _db.EHSWork_ContractLoad_Contract(contract).Single();
			Assert.Equal(work, workOfContract.IdLeft);
			// The item returned by EHSWork_EHSTrainingLoad_idWork carries the training's id, which
			// EHSTrainingLoad then resolves to its name.
			Assert.Equal("Školení BOZP", _db.EHSTrainingLoad(_db.EHSWork_EHSTrainingLoad_idWork(work).Single().Id).Name);
		}

		[Fact]
		public void MemberIssuedCardIsSavedAndLeavingEndsTheMembership()
		{
			int a = Person("Svoboda");
			int contract = Contract("Údržba", DateTime.Now.AddDays(5), a);
			// A member is addressed by the (contract, person) pair and not by its own id.
			EHSContractMember member = _db.EHSContractMemberLoad(new Relationship(contract, a));
			member.Left = false;
			member.Entered = true;
			_db.EHSContractMemberSave(member);
			_db.EHSContractStatusSave(new EHSContractStatus() { DateTime = DateTime.Now, Id_EHSContract = contract, Id_Person = 1, EHSStatus = EHSStatuses.Started });

			Assert.True(_db.EHSContractMemberLoad(new Relationship(contract, a)).Entered);
			Assert.Contains(_db.EHSContractStatusGetIdList_idContract(contract, false), id => _db.EHSContractStatusLoad(id).EHSStatus == EHSStatuses.Started);
			// Single holds because this person belongs to just the one contract created above.
			EHSContractMember active = _db.ehsGetListEhsNavsteva_Osoba_ActiveIdOsoba(a).Single();
			active.Entered = false;
			active.Left = true;
			// Saving with Left set takes the member off the active list. The last assertion shows
			// that the membership row itself is still listed.
			_db.EHSContractMemberSave(active);
			Assert.Empty(_db.ehsGetListEhsNavsteva_Osoba_ActiveIdOsoba(a));
			Assert.Contains(_db.EHSContractMemberGetIdList(false), r => r.IdLeft == contract && r.IdRight == a);
		}

		[Fact]
		public void AppliedTrainingIsValidUntilItsDate()
		{
			int a = Person("Novotná");
			int training = Sql.Insert(_fixture, "insert into EHSTraining (Nazev) values (N'Práce s jeřábem')");
			DateTime validTo = DateTime.Now.AddDays(30);
			// Two applied trainings for the same person and training: this one is valid for 30
			// days, and the next one expired yesterday.
			EHSAppliedTraining applied = new EHSAppliedTraining() { Id_Person = a, Id_EHSTraining = training, ValidTo = validTo };
			_db.EHSAppliedTrainingSave(applied);
			EHSAppliedTraining expired = new EHSAppliedTraining() { Id_Person = a, Id_EHSTraining = training, ValidTo = DateTime.Now.AddDays(-1) };
			_db.EHSAppliedTrainingSave(expired);

			// With valid: true only the unexpired record is returned. EHSAppliedTrainingSave has
			// filled applied.Id, which the next line compares against.
			EHSAppliedTraining read = _db.EHSAppliedTrainingLoad(_db.EHSAppliedTrainingGetIdList_idPerson(deleted: false, valid: true, a).Single());
			Assert.Equal(applied.Id, read.Id);
			Assert.Equal(training, read.Id_EHSTraining);
			// Compared to within one second because the database may round the stored time.
			Assert.True(Math.Abs((read.ValidTo - validTo).TotalSeconds) < 1);
			// With valid: false both records are listed, the expired one included.
			Assert.Equal(2, _db.EHSAppliedTrainingGetIdList_idPerson(false, false, a).Count);

			_db.EHSAppliedTrainingDelete(applied.Id);
			// Once the valid record is deleted, only the expired one remains, so the valid list is
			// empty.
			Assert.Empty(_db.EHSAppliedTrainingGetIdList_idPerson(false, true, a));
		}

		[Fact]
		public void ContractWhoseMembersStaysEndedIsNotActive()
		{
			int a = Person("Černý");
			// The only membership ended yesterday, so the contract falls into the second list and
			// not the first.
			int ended = Contract("Ukončený", DateTime.Now.AddDays(-1), a);
			Assert.DoesNotContain(ended, _db.EHSContractGetIdList(false, true, false));
			Assert.Contains(ended, _db.EHSContractGetIdList(false, false, true));
		}
	}

	public class EHSVersionTests : IClassFixture<SqlServerFixture>
	{
		private readonly SqlServerFixture _fixture;

		public EHSVersionTests(SqlServerFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void EHSNeedsDatabaseVersion64()
		{
			// The version is lowered before the IDDatabase below is created and opened, so that
			// instance sees 63.
			Sql.Scalar(_fixture, "update Promenne set hodnota = 63 where Nazev = 'Verze'");
			IDDatabase db = new IDDatabase(_fixture.ConnectionString, false);
			db.Open();
			Exception e = Assert.ThrowsAny<Exception>(() => db.EHSContractGetIdList(false, true, false));
			// The refusal message must name the required version.
			Assert.Contains("64", e.Message);
			// Saving is refused as well, even for an empty member.
			Assert.ThrowsAny<Exception>(() => db.EHSContractMemberSave(new EHSContractMember()));
		}
	}
}
