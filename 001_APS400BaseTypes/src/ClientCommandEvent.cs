namespace APS400.BaseTypes
{
	/// <summary>
	/// Represents an event of the command execution. For use in the virtual systems.
	/// </summary>	
	public delegate void ClientCommandEvent(
		object sender,
		byte[] command,
		long commandId,
		bool priority);
}
