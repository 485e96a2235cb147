using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A training a person has passed, valid until ValidTo (table EHSAppliedTraining).
	/// </summary>
	public class EHSAppliedTraining
	{
		public int Id { get; set; }
		public int Id_Person { get; set; }
		public int Id_EHSTraining { get; set; }
		public DateTime ValidTo { get; set; }
		public bool Deleted { get; set; }
	}
}
