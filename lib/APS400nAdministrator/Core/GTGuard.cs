using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// The guard (operator) on whose behalf GTDatabase works: a person of table Osoby.
	/// </summary>
	public class GTGuard
	{
		public int Id { get; set; }
		public string Name { get; set; } = string.Empty;

		public override string ToString()
		{
			return Name;
		}
	}
}
