/*
 * Holds one print request: the device, site and module identifiers, card id bytes and key code
 * given at creation, the creation time, and print commands assigned later through Commands.
 * Everything except Commands is read-only after construction.
 */
using System;
using IPrintServices;

namespace APS400.DeviceInterface
{
    public class PrintRequest
    {
        // Delegates
        public delegate void PrintRequestEventHandler(object sender, PrintRequest r);


        // Variables
        private Device _device;
        private byte _siteId;
        private byte _moduleId;
        private byte[] _cardId = new byte[8];
        private byte _keyCode;
        /// <summary>
        /// Taken when the request object is created, not when it is printed.
        /// </summary>
        private DateTime _dateTime = DateTime.Now;
        private IPrintServices.PrintCommands _commands;
        
        // Properties
        public Device Device
        {
            get { return _device; }
        }
        public byte SiteId
        {
            get { return _siteId; }
        }
        public byte ModuleId
        {
            get { return _moduleId; }
        }
        // only BD7 card length (8 bytes)
        public string CardString
        {
            // Builds hex text with the last array byte first: {0x01, 0x02} gives "0201", eight
            // bytes give 16 digits, and a null card id makes the loop throw.
            get {
                string tmp = String.Empty;
                foreach (byte b in _cardId)
                {
                    tmp = b.ToString("X2") + tmp;
                }
                return tmp; 
            }
        }
        public byte KeyCode
        {
            get { return _keyCode; }
        }
        public DateTime DateTime
        {
            get { return _dateTime; }
        }
        
        public PrintCommands Commands
        {
            get { return _commands; }
            set { _commands = value; }
        }

        
        public PrintRequest(Device device, byte siteId, byte moduleId, byte[] cardId, byte keyCode)
        {
            _device = device;
            _siteId = siteId;
            _moduleId = moduleId;
            _cardId = cardId;
            _keyCode = keyCode;
        }
    }
}
