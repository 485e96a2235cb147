/*
 * Carries one status report: the system and module numbers it belongs to and its raw bytes.
 */
namespace APS400.BaseTypes
{
    public class DeviceStatusData
    {
        int _systemId;
        int _moduleId;
        byte[] _data = new byte[0];

        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public int SystemId
        {
            get { return _systemId; }
            set { _systemId = value; }
        }

        public int ModuleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        /// <summary>
        /// Keeps the caller's array reference rather than a copy, replacing the empty default,
        /// possibly with null.
        /// </summary>
        public DeviceStatusData(int systemId, int moduleId, byte[] data)
        {
            _systemId = systemId;
            _moduleId = moduleId;
            _data = data;
        }
    }
}
