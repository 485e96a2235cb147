using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// The readers leading into the areas (table OblastiHW).
	/// </summary>
	public class IDAreaHWRuleCollection : List<IDAreaHWRule>
	{
	}

	/// <summary>
	/// A reader (controller address, module address) leading into an area.
	/// </summary>
	public class IDAreaHWRule
	{
		public IDAreaHWRule(int idArea, int hwController, int hwReader)
		{
			IdArea = idArea;
			HWController = hwController;
			HWReader = hwReader;
		}

		public int IdArea { get; private set; }
		public int HWController { get; private set; }
		public int HWReader { get; private set; }
	}
}
