/*
 * Gives a list of IDCard its own type name, adding no members to List.
 */
using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	public class IDCardCollection : List<IDCard>
	{
	}
}
