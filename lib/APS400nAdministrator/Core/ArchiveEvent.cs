using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// One row of the event archive (table Archiv) with the text of its person.
	/// </summary>
	public class ArchiveEvent
	{
		public ArchiveEvent(long id, DateTime eventDateTime, int controllerAddress, int moduleAddress, int eventID, int id_Person, string personText)
		{
			Id = id;
			EventDateTime = eventDateTime;
			ControllerAddress = controllerAddress;
			ModuleAddress = moduleAddress;
			EventID = eventID;
			Id_Person = id_Person;
			PersonText = personText;
		}

		public long Id { get; private set; }
		public DateTime EventDateTime { get; private set; }
		public int ControllerAddress { get; private set; }
		public int ModuleAddress { get; private set; }
		public int EventID { get; private set; }
		public int Id_Person { get; private set; }
		public string PersonText { get; private set; }
		/// <summary>Set from the anti-passback row: a time and attendance event.</summary>
		public bool IsTaApbEvent { get; set; }
		/// <summary>Set from the anti-passback row: the time and attendance status.</summary>
		public int IdTaStatus { get; set; }
	}
}
