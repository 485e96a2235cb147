using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// One row of a table joining two records: IdLeft and IdRight are the ids of the two sides.
	/// </summary>
	public class Relationship
	{
		public Relationship(int idLeft, int idRight)
		{
			IdLeft = idLeft;
			IdRight = idRight;
		}

		public int IdLeft { get; private set; }
		public int IdRight { get; private set; }
	}
}
