using System;
using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A kind of work done under EHS contracts (table EHSWork); it requires trainings.
	/// </summary>
	public class EHSWork
	{
		public int Id { get; set; }
		public string Name { get; set; } = string.Empty;

		// Filled by the caller from IDDatabase.EHSWork_EHSTrainingLoad_idWork.
		public List<Link> Id_EHSTrainingList { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
