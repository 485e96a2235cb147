namespace APS400nAdministrator.Core
{
	/// <summary>
	/// An access group of a controller (table Skupiny).
	/// </summary>
	public class IDAccessGroup
	{
		public int Id { get; set; }
		public string Name { get; set; }
		/// <summary>Address of the controller the group belongs to.</summary>
		public int HWController { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
