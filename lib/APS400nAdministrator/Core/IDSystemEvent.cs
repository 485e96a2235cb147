using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// An event a module reports (table SystemoveUdalosti).
	/// </summary>
	public class IDSystemEvent
	{
		public IDSystemEvent(int eventID, string description)
		{
			EventID = eventID;
			Description = description;
		}

		public int EventID { get; private set; }
		public string Description { get; private set; }
	}

	/// <summary>
	/// The events of a module.
	/// </summary>
	public class IDSystemEventCollection : List<IDSystemEvent>
	{
		/// <summary>
		/// The event with this id, or null.
		/// </summary>
		public IDSystemEvent ContainsSystemEventID(int eventID)
		{
			return Find(e => e.EventID == eventID);
		}
	}
}
