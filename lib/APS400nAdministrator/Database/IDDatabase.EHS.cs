using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using APS400nAdministrator.Core;

namespace APS400nAdministrator.Database
{
	/// <summary>
	/// EHS contractors: contracts, their status history, members, works, trainings and the
	/// trainings applied to persons. The tables exist from database version 64.
	/// </summary>
	public partial class IDDatabase
	{
		private const int _minEHSDatabaseVersion = 64;

		private void CheckEHSVersion()
		{
			if (Version < _minEHSDatabaseVersion)
				throw new Exception(string.Format("Database upgrade required (min. version = {0}).", _minEHSDatabaseVersion));
		}

		private List<int> ReadIds(string sql, params object[] nameValuePairs)
		{
			CheckEHSVersion();
			return RunReader(sql, r => r.GetInt32(0), nameValuePairs);
		}

		private List<Relationship> ReadRelationships(string sql, params object[] nameValuePairs)
		{
			CheckEHSVersion();
			return RunReader(sql, r => new Relationship(r.GetInt32(0), r.GetInt32(1)), nameValuePairs);
		}

		private T ReadOne<T>(string sql, Func<SqlDataReader, T> read, params object[] nameValuePairs) where T : class
		{
			CheckEHSVersion();
			List<T> list = RunReader(sql, read, nameValuePairs);
			return list.Count > 0 ? list[0] : null;
		}

		#region Contracts

		/// <summary>
		/// Ids of the contracts: deleted ones only with <paramref name="deleted"/>; contracts whose
		/// members' stays have not all ended with <paramref name="active"/>; contracts whose
		/// members' stays have all ended with <paramref name="finished"/>.
		/// </summary>
		public List<int> EHSContractGetIdList(bool deleted, bool active, bool finished)
		{
			const string open = "select M.Id_Osoba from EhsNavsteva_Osoba M where M.Id_EHSContract = C.Id and M.Smazano = 0 and M.Do >= @Ted";
			const string any = "select M.Id_Osoba from EhsNavsteva_Osoba M where M.Id_EHSContract = C.Id and M.Smazano = 0";
			return ReadIds("select C.Id from EHSContract C where (C.Smazano = 0 or @Smazano = 1) and ("
				+ "(@Aktivni = 1 and (exists (" + open + ") or not exists (" + any + "))) or "
				+ "(@Ukoncene = 1 and not exists (" + open + ") and exists (" + any + "))) order by C.Id",
				"@Smazano", deleted, "@Aktivni", active, "@Ukoncene", finished, "@Ted", DateTime.Now);
		}

		public EHSContract EHSContractLoad(int id)
		{
			return ReadOne("select Id, Nazev, Od, Id_Strom, Id_OdpovednaOsoba, Id_Trasa, Smazano from EHSContract where Id = @Id",
				r => new EHSContract()
				{
					Id = r.GetInt32(0),
					Name = ReadString(r, 1),
					From = r.GetDateTime(2),
					Id_Folder = r.GetInt32(3),
					Id_ResponsiblePerson = r.GetInt32(4),
					Id_Route = r.GetInt32(5),
					Deleted = r.GetBoolean(6)
				}, "@Id", id);
		}

		#endregion

		#region Contract statuses

		public List<int> EHSContractStatusGetIdList_idContract(int idContract, bool deleted)
		{
			return ReadIds("select Id from EHSContractStatus where Id_EHSContract = @Id_EHSContract and (Smazano = 0 or @Smazano = 1) order by DatumACas, Id",
				"@Id_EHSContract", idContract, "@Smazano", deleted);
		}

		public EHSContractStatus EHSContractStatusLoad(int id)
		{
			return ReadOne("select Id, Id_EHSContract, Id_Osoba, DatumACas, Popis, EHSStatus from EHSContractStatus where Id = @Id",
				r => new EHSContractStatus()
				{
					Id = r.GetInt32(0),
					Id_EHSContract = r.GetInt32(1),
					Id_Person = r.GetInt32(2),
					DateTime = r.GetDateTime(3),
					Description = ReadString(r, 4),
					EHSStatus = (EHSStatuses)r.GetInt32(5)
				}, "@Id", id);
		}

		/// <summary>
		/// Adds the status to the contract's history (Id 0, Id is set afterwards) or updates it.
		/// </summary>
		public void EHSContractStatusSave(EHSContractStatus status)
		{
			CheckEHSVersion();
			object[] values = new object[] { "@Id", status.Id, "@Id_EHSContract", status.Id_EHSContract, "@Id_Osoba", status.Id_Person,
				"@DatumACas", status.DateTime, "@Popis", status.Description, "@EHSStatus", (int)status.EHSStatus };
			if (status.Id == 0)
				status.Id = RunInsert("insert into EHSContractStatus (Id_EHSContract, Id_Osoba, DatumACas, Popis, EHSStatus, Smazano) values (@Id_EHSContract, @Id_Osoba, @DatumACas, @Popis, @EHSStatus, 0)", values);
			else
				RunNonQuery("update EHSContractStatus set Id_EHSContract = @Id_EHSContract, Id_Osoba = @Id_Osoba, DatumACas = @DatumACas, Popis = @Popis, EHSStatus = @EHSStatus where Id = @Id", values);
		}

		#endregion

		#region Contract members

		private const string _memberColumns = "Id_EHSContract, Id_Osoba, Od, Do, Vstoupil, Odesel, Smazano";

		private static EHSContractMember ReadContractMember(SqlDataReader r)
		{
			return new EHSContractMember()
			{
				Id_EHSContract = r.GetInt32(0),
				Id_Person = r.GetInt32(1),
				From = r.GetDateTime(2),
				To = r.GetDateTime(3),
				Entered = r.GetBoolean(4),
				Left = r.GetBoolean(5),
				Deleted = r.GetBoolean(6)
			};
		}

		/// <summary>
		/// Every membership as (IdLeft = contract, IdRight = person).
		/// </summary>
		public List<Relationship> EHSContractMemberGetIdList(bool deleted)
		{
			return ReadRelationships("select Id_EHSContract, Id_Osoba from EhsNavsteva_Osoba where Smazano = 0 or @Smazano = 1 order by Id_EHSContract, Id_Osoba",
				"@Smazano", deleted);
		}

		/// <summary>
		/// The members of a contract as (IdLeft = contract, IdRight = person).
		/// </summary>
		public List<Relationship> EHSContractMemberGetIdList_idContract(bool deleted, int idContract)
		{
			return ReadRelationships("select Id_EHSContract, Id_Osoba from EhsNavsteva_Osoba where Id_EHSContract = @Id_EHSContract and (Smazano = 0 or @Smazano = 1) order by Id_Osoba",
				"@Id_EHSContract", idContract, "@Smazano", deleted);
		}

		/// <summary>
		/// The membership (IdLeft = contract, IdRight = person); null when there is none.
		/// </summary>
		public EHSContractMember EHSContractMemberLoad(Relationship relationship)
		{
			return ReadOne("select " + _memberColumns + " from EhsNavsteva_Osoba where Id_EHSContract = @Id_EHSContract and Id_Osoba = @Id_Osoba",
				ReadContractMember, "@Id_EHSContract", relationship.IdLeft, "@Id_Osoba", relationship.IdRight);
		}

		/// <summary>
		/// Stores the membership under its contract and person.
		/// </summary>
		public void EHSContractMemberSave(EHSContractMember member)
		{
			CheckEHSVersion();
			object[] values = new object[] { "@Id_EHSContract", member.Id_EHSContract, "@Id_Osoba", member.Id_Person, "@Od", member.From, "@Do", member.To,
				"@Vstoupil", member.Entered, "@Odesel", member.Left, "@Smazano", member.Deleted };
			if (RunNonQuery("update EhsNavsteva_Osoba set Od = @Od, Do = @Do, Vstoupil = @Vstoupil, Odesel = @Odesel, Smazano = @Smazano where Id_EHSContract = @Id_EHSContract and Id_Osoba = @Id_Osoba", values) == 0)
				RunNonQuery("insert into EhsNavsteva_Osoba (" + _memberColumns + ") values (@Id_EHSContract, @Id_Osoba, @Od, @Do, @Vstoupil, @Odesel, @Smazano)", values);
		}

		/// <summary>
		/// The person's active memberships: not deleted and not yet left.
		/// </summary>
		public List<EHSContractMember> ehsGetListEhsNavsteva_Osoba_ActiveIdOsoba(int idOsoba)
		{
			CheckEHSVersion();
			return RunReader("select " + _memberColumns + " from EhsNavsteva_Osoba where Id_Osoba = @Id_Osoba and Smazano = 0 and Odesel = 0 order by Id_EHSContract",
				ReadContractMember, "@Id_Osoba", idOsoba);
		}

		#endregion

		#region Works and trainings

		/// <summary>
		/// The works of a contract as (IdLeft = work, IdRight = contract).
		/// </summary>
		public List<Relationship> EHSWork_ContractLoad_Contract(int idContract)
		{
			return ReadRelationships("select Id_EHSWork, Id_EHSContract from EHSWork_Contract where Id_EHSContract = @Id_EHSContract order by Id_EHSWork",
				"@Id_EHSContract", idContract);
		}

		public EHSWork EHSWorkLoad(int id)
		{
			return ReadOne("select Id, Nazev from EHSWork where Id = @Id",
				r => new EHSWork() { Id = r.GetInt32(0), Name = ReadString(r, 1) }, "@Id", id);
		}

		/// <summary>
		/// The trainings a work requires, as links to the training ids.
		/// </summary>
		public List<Link> EHSWork_EHSTrainingLoad_idWork(int idWork)
		{
			CheckEHSVersion();
			return RunReader("select Id_EHSTraining from EHSWork_EHSTraining where Id_EHSWork = @Id_EHSWork order by Id_EHSTraining",
				r => new Link(r.GetInt32(0)), "@Id_EHSWork", idWork);
		}

		public List<int> EHSTrainingGetIdList(bool deleted)
		{
			return ReadIds("select Id from EHSTraining where Smazano = 0 or @Smazano = 1 order by Nazev", "@Smazano", deleted);
		}

		public EHSTraining EHSTrainingLoad(int id)
		{
			return ReadOne("select Id, Nazev from EHSTraining where Id = @Id",
				r => new EHSTraining() { Id = r.GetInt32(0), Name = ReadString(r, 1) }, "@Id", id);
		}

		#endregion

		#region Applied trainings

		/// <summary>
		/// Ids of the trainings applied to a person: deleted ones only with
		/// <paramref name="deleted"/>; with <paramref name="valid"/> only those valid now.
		/// </summary>
		public List<int> EHSAppliedTrainingGetIdList_idPerson(bool deleted, bool valid, int idPerson)
		{
			return ReadIds("select Id from EHSAppliedTraining where Id_Osoba = @Id_Osoba and (Smazano = 0 or @Smazano = 1) and (@Platne = 0 or PlatnostDo >= @Ted) order by Id",
				"@Id_Osoba", idPerson, "@Smazano", deleted, "@Platne", valid, "@Ted", DateTime.Now);
		}

		public EHSAppliedTraining EHSAppliedTrainingLoad(int id)
		{
			return ReadOne("select Id, Id_Osoba, Id_EHSTraining, PlatnostDo, Smazano from EHSAppliedTraining where Id = @Id",
				r => new EHSAppliedTraining()
				{
					Id = r.GetInt32(0),
					Id_Person = r.GetInt32(1),
					Id_EHSTraining = r.GetInt32(2),
					ValidTo = r.GetDateTime(3),
					Deleted = r.GetBoolean(4)
				}, "@Id", id);
		}

		/// <summary>
		/// Inserts the applied training (Id 0, Id is set afterwards) or updates it.
		/// </summary>
		public void EHSAppliedTrainingSave(EHSAppliedTraining applied)
		{
			CheckEHSVersion();
			object[] values = new object[] { "@Id", applied.Id, "@Id_Osoba", applied.Id_Person, "@Id_EHSTraining", applied.Id_EHSTraining,
				"@PlatnostDo", applied.ValidTo, "@Smazano", applied.Deleted };
			if (applied.Id == 0)
				applied.Id = RunInsert("insert into EHSAppliedTraining (Id_Osoba, Id_EHSTraining, PlatnostDo, Smazano) values (@Id_Osoba, @Id_EHSTraining, @PlatnostDo, @Smazano)", values);
			else
				RunNonQuery("update EHSAppliedTraining set Id_Osoba = @Id_Osoba, Id_EHSTraining = @Id_EHSTraining, PlatnostDo = @PlatnostDo, Smazano = @Smazano where Id = @Id", values);
		}

		/// <summary>
		/// Marks the applied training deleted.
		/// </summary>
		public void EHSAppliedTrainingDelete(int id)
		{
			CheckEHSVersion();
			RunNonQuery("update EHSAppliedTraining set Smazano = 1 where Id = @Id", "@Id", id);
		}

		#endregion

		/// <summary>
		/// The attendant workplaces a contract is allowed at, as (IdLeft = contract,
		/// IdRight = workplace); none means every workplace.
		/// </summary>
		public List<Relationship> IDAttendantWorkplace_EHSContractLoad_Workplace(int idContract)
		{
			return ReadRelationships("select Id_EHSContract, Id_PracovisteObsluhy from IDAttendantWorkplace_EHSContract where Id_EHSContract = @Id_EHSContract order by Id_PracovisteObsluhy",
				"@Id_EHSContract", idContract);
		}
	}
}
