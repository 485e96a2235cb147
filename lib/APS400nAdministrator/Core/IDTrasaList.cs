using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	public class IDTrasaList : List<IDTrasa>
	{
		/// <summary>
		/// The route with this id, or null.
		/// </summary>
		public IDTrasa ContainsTrasaId(int id)
		{
			return Find(t => t.Id == id);
		}
	}
}
