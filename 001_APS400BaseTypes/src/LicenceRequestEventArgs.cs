/*
 * Carries a licence query for one system and device to event handlers. The identifying values are
 * fixed at construction, and only RequestResult can be changed, so a handler can write back its
 * answer.
 */
using System;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Represents an event to request a licence to perform some check.
	/// </summary>	
	public class LicenceRequestEventArgs : EventArgs
	{
		int _deviceID;
		int _systemID;
		LicenceRequestType _requestType;
		LicenceRequestResult _requestResult;

		public int DeviceID
		{
			get {return _deviceID;}
		}

		public int SystemID
		{
			get {return _systemID;}
		}

		public LicenceRequestType RequestType
		{
			get {return _requestType;}
		}

		public LicenceRequestResult RequestResult
		{
			get
			{
				// Stays None until a handler sets it.
				return _requestResult;
			}
			set
			{
				_requestResult = value;
			}
		}

		public LicenceRequestEventArgs(int systemID, int deviceID, LicenceRequestType requestType) : base()
		{
			_systemID = systemID;
			_deviceID = deviceID;
			_requestType = requestType;
		}
	}
}
