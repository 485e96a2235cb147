namespace APS400nAdministrator.Core
{
	/// <summary>
	/// System-wide card settings (Promenne rows of the same names).
	/// </summary>
	public class IDSystemProperties
	{
		/// <summary>Number of significant bits of a card code.</summary>
		public int CardLength { get; set; }
		public int APSKeyIndexResident { get; set; }
		public int APSKeyIndexHotel { get; set; }
		public int APSKeyIndexVisitor { get; set; }
		public int APSKeyIndexSpecial { get; set; }
		public bool UseCardExpiration { get; set; }
	}
}
