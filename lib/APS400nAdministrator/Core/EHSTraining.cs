using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// An EHS training (table EHSTraining).
	/// </summary>
	public class EHSTraining
	{
		public int Id { get; set; }
		public string Name { get; set; } = string.Empty;
		public object Tag { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
