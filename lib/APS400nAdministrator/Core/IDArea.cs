/*
 * Holds one area's name, abbreviation and colour strings, and builds from them the text shown in
 * combo boxes and by ToString.
 */
namespace APS400nAdministrator.Core
{
	/// <summary>
	/// An area (table Oblasti); colours as hex RRGGBB.
	/// </summary>
	public class IDArea
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Abbreviation { get; set; }
		public string ForeColor { get; set; }
		public string BackColor { get; set; }

		public string ComboBoxString
		{
			// Name "Hall" with Abbreviation "H" gives "Hall (H)"; a null or empty abbreviation
			// gives just the Name.
			get { return string.IsNullOrEmpty(Abbreviation) ? Name : string.Format("{0} ({1})", Name, Abbreviation); }
		}

		public override string ToString()
		{
			return ComboBoxString;
		}
	}
}
