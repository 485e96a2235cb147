namespace APS400nAdministrator.Core
{
	/// <summary>
	/// An attendant workplace (table PracovisteObsluhy).
	/// </summary>
	public class IDAttendantWorkplace
	{
		public IDAttendantWorkplace(int id, string name, string description, int idArea)
		{
			Id = id;
			Name = name;
			Description = description;
			IdArea = idArea;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
		public string Description { get; private set; }
		/// <summary>The workplace's own area (PracovisteObsluhy.ID_Oblast), 0 for none.</summary>
		public int IdArea { get; private set; }

		public string ComboBoxString
		{
			get { return Name; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
