namespace APS400nAdministrator.Core
{
	/// <summary>
	/// An access group of a route (table TrasySkupiny).
	/// </summary>
	public class IDTrasaSkupina
	{
		public IDTrasaSkupina(int idSkupina)
		{
			IDSkupina = idSkupina;
		}

		public int IDSkupina { get; private set; }
	}
}
