/*
 * Carries a text command ending in CRLF and a reply of CRLF-separated lines that ends with OK or
 * an ERROR line. The constructor builds the ASCII command once from an optional user code, the
 * request name and decimal argument values, and GetTxBytes sends those bytes unchanged. CheckRxBuf
 * decodes the whole buffer again on each received chunk, keeps the lines in ResponseLines and
 * finishes the packet only when the last line is a recognised end line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace APS400.DeviceInterface
{
    public class PacketTextJA121 : Packet
    {
        public enum ResponseStatuses
        {
            Unknown,
            OK,
            ERROR_UNKNOWN_COMMAND,
            ERROR_NO_ACCESS,
            ERROR_INVALID_VALUE,
            ERROR_UNKNOWN_ERROR_CODE,
        }

        /// <summary>
        /// Member names are sent literally as the command word through ToString, so renaming one
        /// changes what is sent; the numeric value only becomes TxType.
        /// </summary>
        public enum RequestTypes
        {
            VER,
            HELP,

            SET,
            SETP,
            UNSET,

            PGON,
            PGOFF,

            STATE,
            PGSTATE,

            FLAGS,
            PRFSTATE,
            HFLAGS,
            HCONFIRM,
            HPGSTATE,

            SWA,
            TEST,
            TESTOFF,
            PRFDISBL,
            STATESET,

            NONE = 0xff,
        }

        private ResponseStatuses _responseStatus;
        private RequestTypes _requestType = RequestTypes.NONE;
        private byte[] _arguments;
        private List<String> _responseLines = new List<String>();
        private static string[] LineSeparators = new string[] { "\r\n" };

        /// <summary>
        /// True only for SET, SETP, UNSET, PGON and PGOFF.
        /// </summary>
        public static bool UserCodeRequired(RequestTypes requestType)
            => requestType == RequestTypes.SET 
            || requestType == RequestTypes.SETP 
            || requestType == RequestTypes.UNSET
            || requestType == RequestTypes.PGON
            || requestType == RequestTypes.PGOFF
            ;

        public ResponseStatuses ResponseStatus
        {
            get { return _responseStatus; }
            set { _responseStatus = value; }
        }

        public RequestTypes RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }
        public List<String> ResponseLines
        {
            get { return _responseLines; }
        }

        public PacketTextJA121(Device sender, byte moduleID, RequestTypes requestType, string userCode, byte[] arguments) : base(sender)
        {
            _requestType = requestType;
            // NONE gives a TxType of 0xff; the other members count from 0 in declaration order.
            _txType = (byte)_requestType;
            _address = moduleID;

            // A null or empty user code is left out together with its separating space.
            var strUserCode = string.IsNullOrEmpty(userCode) ? "" : userCode + " ";

            var command = strUserCode + _requestType.ToString();
            _arguments = arguments;
            if (arguments != null)
            {
                foreach (var aByte in _arguments)
                {
                    // Each byte is written as a decimal number after a space: user code "1234",
                    // STATE and arguments {1, 20} give "1234 STATE 1 20" followed by CRLF.
                    command += " " + aByte;
                }
            }
            command += "\r\n";

            _txData = Encoding.ASCII.GetBytes(command);
        }

        /// <summary>
        /// Gets the packet as a complete sequence of bytes.
        /// </summary>
        /// <returns>Complete packet in bytes.</returns>
        public override byte[] GetTxBytes()
        {
            base.GetTxBytes();
            return _txData;
        }

        /// <summary>
        /// Checks whether the packet is fully received and valid.
        /// </summary>
        /// <returns>Packet status.</returns>
        public override PacketStatus CheckRxBuf()
        {
            try
            {
                if (_rxBuf.Length != 0)
                {
                    if (TxData == null)
                        System.Diagnostics.Debug.WriteLine("TxData is null");


                    var str = Encoding.ASCII.GetString(_rxBuf);
                    // Splitting on CRLF with empty entries removed means a blank line never
                    // becomes the last line.
                    _responseLines = str
                        .Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries)
                        .ToList(); 

                    if (_responseLines.Count > 0)
                    {
                        // "ERROR:" must be tested before plain "ERROR", which also matches it.
                        // Error replies still set Status to OK because the exchange is over; the
                        // outcome is kept in ResponseStatus.
                        if (_responseLines[_responseLines.Count - 1].Contains("ERROR:"))
                        {
                            if (_responseLines[_responseLines.Count - 1].Contains("NO_ACCESS"))
                                _responseStatus = ResponseStatuses.ERROR_NO_ACCESS;
                            else if (_responseLines[_responseLines.Count - 1].Contains("INVALID_VALUE"))
                                _responseStatus = ResponseStatuses.ERROR_INVALID_VALUE;
                            else
                                _responseStatus = ResponseStatuses.ERROR_UNKNOWN_ERROR_CODE;
                            Status = PacketStatus.OK;
                        }
                        else if (_responseLines[_responseLines.Count - 1].Contains("ERROR"))
                        {
                            _responseStatus = ResponseStatuses.ERROR_UNKNOWN_COMMAND;
                            Status = PacketStatus.OK;
                        }
                        else if (_responseLines[_responseLines.Count - 1] == "OK")
                        {
                            // A last line of exactly OK ends the packet even before its CRLF
                            // arrives; any other last line leaves Status unchanged, so more bytes
                            // are awaited.
                            _responseStatus = ResponseStatuses.OK;
                            Status = PacketStatus.OK;
                        }
                    }
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("RxBuf is empty");
                }

                return Status;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Packet data in original protocol format (in bytes).
        /// </summary>
        public override byte[] GetTxCommandAsBytes()
        {
            // Returns only the argument bytes, without the command text, or an empty array when
            // there are none.
            if (_arguments != null)
            {
                return _arguments;
            }
            return new byte[0];
        }

    }
}
