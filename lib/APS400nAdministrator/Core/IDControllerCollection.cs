using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	public class IDControllerCollection : List<IDController>
	{
		/// <summary>
		/// The controller with this address, or null.
		/// </summary>
		public IDController ContainsControllerWithHWAddress(int idSystem)
		{
			return Find(c => c.HWAddress == idSystem);
		}
	}
}
