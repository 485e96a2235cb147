using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A reference to a record by its id, with the loaded record (or other data) in Tag.
	/// </summary>
	public class Link
	{
		public Link()
		{
		}

		public Link(int id)
		{
			Id = id;
		}

		public int Id { get; set; }
		public object Tag { get; set; }
	}
}
