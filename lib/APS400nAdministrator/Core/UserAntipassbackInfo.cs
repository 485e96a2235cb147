namespace APS400nAdministrator.Core
{
	/// <summary>
	/// The anti-passback state of a person as visMonitor reports it, with its archive event.
	/// </summary>
	public class UserAntipassbackInfo
	{
		public UserAntipassbackInfo(int idPerson, long idEvent)
			: this(idPerson, idEvent, 0, 0)
		{
		}

		/// <param name="taApbEvent">1 for a time and attendance event.</param>
		public UserAntipassbackInfo(int idPerson, long idEvent, int taApbEvent, int idTaStatus)
		{
			IdPerson = idPerson;
			IdEvent = idEvent;
			IsTaApbEvent = taApbEvent != 0;
			IdTaStatus = idTaStatus;
		}

		public int IdPerson { get; private set; }
		public long IdEvent { get; private set; }
		public bool IsTaApbEvent { get; private set; }
		public int IdTaStatus { get; private set; }
		/// <summary>The archive event IdEvent names, loaded by the presence thread.</summary>
		public ArchiveEvent Event { get; set; }
	}
}
