using System;
using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// An EHS (contractor) contract (table EHSContract).
	/// </summary>
	public class EHSContract
	{
		public int Id { get; set; }
		public string Name { get; set; } = string.Empty;
		public DateTime From { get; set; }
		public int Id_Folder { get; set; }
		public int Id_ResponsiblePerson { get; set; }
		public int Id_Route { get; set; }
		public bool Deleted { get; set; }

		// Filled by the caller, not by EHSContractLoad.
		public List<Link> Id_EHSContractStatusList { get; set; }
		public List<Link> Id_MemberList { get; set; }
		public List<Link> Id_EHSWorkList { get; set; }
		public object Tag { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
