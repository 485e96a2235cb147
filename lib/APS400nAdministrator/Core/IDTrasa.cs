using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A route: a named set of access groups a visitor gets (table Trasy).
	/// </summary>
	public class IDTrasa
	{
		public IDTrasa()
		{
			Name = string.Empty;
			Groups = new List<IDTrasaSkupina>();
		}

		public int Id { get; set; }
		public string Name { get; set; }
		public int Order { get; set; }
		public bool IsDisabled { get; set; }
		public List<IDTrasaSkupina> Groups { get; private set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
