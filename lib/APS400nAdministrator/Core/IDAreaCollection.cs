/*
 * Gives a list of IDArea its own type name, adding no members to List.
 */
using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	public class IDAreaCollection : List<IDArea>
	{
	}
}
