namespace APS400.LogFile
{
	/// <summary>
	/// Level of a log item; the log file writes it in front of each line.
	/// </summary>
	public enum EventLevel
	{
		All,
		Debug,
		DebugMessage,
		Information,
		LongInfo,
		Message,
		FreeText,
		Warning,
		Error,
		Exception,
		UnexpectedError
	}
}
