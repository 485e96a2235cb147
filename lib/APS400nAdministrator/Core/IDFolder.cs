namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A folder of the person tree (table Strom).
	/// </summary>
	public class IDFolder
	{
		public int Id { get; set; }
		/// <summary>The parent folder's id, 0 for a top folder.</summary>
		public int ParentId { get; set; }
		public string Name { get; set; }
		public string CompanyName { get; set; }
		/// <summary>APS Key card group: 0 resident, 1 hotel, 2 visitor, 3 special.</summary>
		public int APSKeyCardGroup { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
