using System.Collections.Generic;

namespace IPrintServices
{
	/// <summary>
	/// What a print service answers to a print request: the commands a reader's printer is sent,
	/// one byte array each, in order.
	/// </summary>
	public class PrintCommands
	{
		private List<byte[]> _commands = new List<byte[]>();

		public List<byte[]> Commands
		{
			get { return _commands; }
		}
	}
}
