using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	public class IDModuleDefinitionCollection : List<IDModuleDefinition>
	{
		/// <summary>
		/// The module of this controller with this address, or null.
		/// </summary>
		public IDModuleDefinition ContainsModule(int idSystem, int idModule)
		{
			return Find(m => m.HWController == idSystem && m.HWAddress == idModule);
		}
	}
}
