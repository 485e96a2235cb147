/*
 * Drives a card device that issues cards from a stacker, reads them in an RF position and either
 * hands them out or captures them to a bin, all over a shared communication line. The line driver
 * calls GetPacket for the next frame to send and SetPacket with each parsed reply, and SetCommand
 * turns external control frames into queued device commands. These three share the _commands
 * queue, which is guarded by locking the list, and the DeviceCRT571Status object. ServerTimerTick
 * and SetCardFromStatus drive a card-movement state machine by queuing further move commands.
 * Until the first reply arrives only initialization frames are sent; after that, queued commands
 * take precedence over alternating status polls.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using APS400.BaseTypes;
using APS400.LogFile;

using APSAdministrator.DeviceStatus;

using AdminDeviceStatus = APSAdministrator.DeviceStatus.DeviceStatus;

namespace APS400.DeviceInterface
{
	/// <summary>
	/// Every Status access below is cast to DeviceCRT571Status, which works because the constructor
	/// installs an instance of that type.
	/// </summary>
	public class DeviceCRT571:Device
	{
		/// <summary>
		/// SetCommand compares this with byte 2 of an incoming control frame to decide whether the
		/// frame is addressed to this device. It is also passed into every raised Event.
		/// </summary>
		private byte _systemID;
		private bool _bypass;		
		/// <summary>
		/// This is sent as the parameter byte of the 0x30 initialization frame, both while
		/// disconnected and after a read-without-RF-position timeout. It stays CaptureToBin unless
		/// the configuration names another defined value.
		/// </summary>
		private CRT571InitializationType _initializationType = CRT571InitializationType.CaptureToBin;
		/// <summary>
		/// When true, the input-gate command queued after each initialization reply carries 0x30
		/// (enable). When false it carries 0x31 (disable).
		/// </summary>
		private bool _enableInputGate;
		/// <summary>
		/// _readerSystemID, _readerModuleID and _readerKeyCode filter which reader reports
		/// SetCardFromStatus accepts. A key code of -1 accepts any key code.
		/// </summary>
		private int _readerSystemID;
		private int _readerModuleID;
		private int _readerKeyCode = -1;
		/// <summary>
		/// Given in seconds. ServerTimerTick captures a card left in the holding position for
		/// longer than this. A value of 0 or less turns that timer off.
		/// </summary>
		private int _maxHoldingPositionTime = 30;
		/// <summary>
		/// Given in milliseconds. This is how long a card may stay in the RF position waiting for a
		/// read before ServerTimerTick moves it on.
		/// </summary>
		private int _maxRFCardTimeout = 1500;
		/// <summary>
		/// Given in milliseconds. This is how long a card read may wait for the card to reach the
		/// RF position before ServerTimerTick resets the device. Nothing in LoadConfigurationNode
		/// overrides it.
		/// </summary>
		private int _maxWaitForRFPositionTime = 1500;

		/// <summary>
		/// SetPacket copies this into the status object on every reply.
		/// </summary>
		private AdminDeviceStatus.Directions _direction = AdminDeviceStatus.Directions.Undefined;

		/// <summary>
		/// Set once an initialization reply carrying device information has been parsed.
		/// </summary>
		private bool _deviceInfoRead;
		/// <summary>
		/// This stays false until the first reply is received, and Error sets it back to false.
		/// While it is false, GetPacket produces only initialization frames.
		/// </summary>
		private bool _connected;

		/// <summary>
		/// Holds the time the last packet was handed out. MinValue means the first GetPacket call
		/// passes the pacing check at once.
		/// </summary>
		private DateTime _lastTxTime = DateTime.MinValue;
		/// <summary>
		/// This is the current pacing interval in milliseconds. GetPacket switches it between
		/// _commandsCommDelay and _pollingCommDelay depending on what it just sent.
		/// </summary>
		private int _commDelay = 300;
		private int _commandsCommDelay = 300;
		private int _pollingCommDelay = 300;
		/// <summary>
		/// Index of the next status poll. It cycles 0, 1, 0, … over _statusCommands.
		/// </summary>
		private byte _statusCommandsPointer = 0;

		/// <summary>
		/// The polls sent in turn whenever the command queue is empty.
		/// </summary>
		private CRT571Command[] _statusCommands = 
		{
			new CRT571Command(0x31, 0x30),		//Device status
			new CRT571Command(0x31, 0x31)		//Sensors status
		};

		/// <summary>
		/// FIFO of outgoing packets. SetCommand, SetPacket, ServerTimerTick and the Process methods
		/// append to it, and retries are inserted at the front. Each access locks the list itself.
		/// </summary>
		private List<Packet> _commands = new List<Packet>();

	    /// <summary>
	    /// Start of the holding-position timer. Null means no timer is running. ServerTimerTick
	    /// captures the card when it expires.
	    /// </summary>
	    private DateTime? _cardMovedToHoldingPosition;
		/// <summary>
		/// The card transaction in progress, or null if there is none. It is created by an
		/// IssueCard command, by the card reaching the RF position, or by a card read that arrives
		/// first.
		/// </summary>
		private CardMovement _cardMovement;

		/// <summary>
		/// Counts consecutive response timeouts. Every reply resets it to 0, and GetDeviceStatus
		/// compares it with _maxCommLostEvents.
		/// </summary>
		private int _commLostCounter;
		private int _maxCommLostEvents = 5;

        // ReSharper disable once ConvertPropertyToExpressionBody
        public byte SystemID
        {
            get
            {
                return _systemID;
            }
            set
            {
                _systemID = value;
            }
        }

	    public bool Bypass => _bypass;

	    public CRT571InitializationType InitializationType => _initializationType;

	    public bool EnableInputGate => _enableInputGate;

	    public int ReaderSystemID => _readerSystemID;

	    public int ReaderModuleID => _readerModuleID;

	    public int ReaderKeyCode => _readerKeyCode;

	    public int MaxHoldingPositionTime => _maxHoldingPositionTime;

	    public int MaxRFCardTimeout => _maxRFCardTimeout;

	    public int MaxWaitForRFPositionTime => _maxWaitForRFPositionTime;

	    // ReSharper disable once ConvertPropertyToExpressionBody
        public AdminDeviceStatus.Directions Direction
		{
			get
			{
				return _direction;
			}

			set
			{
				_direction = value;
			}
		}

		/// <summary>
		/// Reads the count under the same lock used by the writers of _commands.
		/// </summary>
		public int CommandsCount
		{
			get
			{
				int cnt = 0;
				lock (_commands)
				{
					cnt = _commands.Count;
				}
				return cnt;
			} 
		}

		/// <summary>
		/// Values of 1 or less are ignored silently and the previous limit stays in place.
		/// </summary>
		public int MaxCommLostEvents
		{
			get
			{
				return _maxCommLostEvents;
			}
			set
			{
				if (value > 1)
				{
					_maxCommLostEvents = value;
				}
			}
		}

		/// <summary>
		/// Replaces the base status object with the type-specific one that the rest of the class
		/// casts to.
		/// </summary>
		public DeviceCRT571(APS400LogFile logFile)
		: base(logFile)
		{
			Status = new DeviceCRT571Status();
		}
		
		/// <summary>
		/// LineID is mandatory and a missing one throws. Every other attribute is optional.
		/// Booleans and enum names that cannot be parsed leave the current default. Enum.IsDefined
		/// with a string matches defined names only and is case-sensitive, so a numeric value such
		/// as "1" is not accepted. Int32.TryParse writes 0 into its out field on failure, so a
		/// present but unparsable integer attribute sets that field to 0. For example,
		/// ReaderKeyCode="x" gives 0 and not -1.
		/// </summary>
		public override int LoadConfigurationNode(XmlNode cfg)
		{
			try
			{
				_lineID = 0;

				if (cfg.Attributes["LineID"] != null)
				{
					_lineID = Byte.Parse(cfg.Attributes["LineID"].Value);
				}
				else
				{
					throw new Exception("Attribute \"LineID\" not found.");
				}

				if (cfg.Attributes["SystemID"] != null)
				{
					_systemID = Byte.Parse(cfg.Attributes["SystemID"].Value);
				}

				bool bypass = false;
				// The local bypass is reused below as the out target for EnableInputGate.
				if ((cfg.Attributes["Bypass"] != null) && (Boolean.TryParse(cfg.Attributes["Bypass"].Value, out bypass)))
				{
					_bypass = bypass;
				}

				if ((cfg.Attributes["InitializationType"] != null) && (Enum.IsDefined(typeof(CRT571InitializationType), cfg.Attributes["InitializationType"].Value)))
				{
					_initializationType = (CRT571InitializationType)Enum.Parse(typeof(CRT571InitializationType), cfg.Attributes["InitializationType"].Value);
				}
				
				if ((cfg.Attributes["EnableInputGate"] != null) && (Boolean.TryParse(cfg.Attributes["EnableInputGate"].Value, out bypass)))
				{
					_enableInputGate = bypass;
				}

				if (cfg.Attributes["ReaderSystemID"] != null)
				{   //It will set default values if value cannot be parsed by int.TryParse() function.
					Int32.TryParse(cfg.Attributes["ReaderSystemID"].Value, out _readerSystemID);
				}

				if (cfg.Attributes["ReaderModuleID"] != null)
				{   //It will set default values if value cannot be parsed by int.TryParse() function.
					Int32.TryParse(cfg.Attributes["ReaderModuleID"].Value, out _readerModuleID);
				}

				if (cfg.Attributes["ReaderKeyCode"] != null)
				{
					Int32.TryParse(cfg.Attributes["ReaderKeyCode"].Value, out _readerKeyCode);
				}

				if (cfg.Attributes["MaxHoldingPositionTime"] != null)
				{
					Int32.TryParse(cfg.Attributes["MaxHoldingPositionTime"].Value, out _maxHoldingPositionTime);
				}

                if ((cfg.Attributes["Direction"] != null) && (Enum.IsDefined(typeof(AdminDeviceStatus.Directions), cfg.Attributes["Direction"].Value)))
                {
                    _direction = (AdminDeviceStatus.Directions)Enum.Parse(typeof(AdminDeviceStatus.Directions), cfg.Attributes["Direction"].Value);
                }

				if (cfg.Attributes["MaxRFCardTimeout"] != null)
				{
					Int32.TryParse(cfg.Attributes["MaxRFCardTimeout"].Value, out _maxRFCardTimeout);
				}

				if (_bypass)
				{
					_logFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format("{0} - communication bypassed", ToString())));
				}
				
				// The base loader runs last, and its return value becomes this method's result.
				return base.LoadConfigurationNode(cfg);
			}
			catch
			{
				throw;
			}
		}
		
		/// <summary>
		/// The format indexes do not follow the argument order; for example {7} is ExecutionTimeout
		/// and {11} is _maxRFCardTimeout. A key code of -1 is shown as "all".
		/// </summary>
		public override string GetDescription()
		{
            return string.Format("CRT-571, HWAddress = {0}, bound on LineID = {1}, SystemID = {2}, ExecutionTimeout = {7}, MaxRFCardTimeout = {11}, InitializationType = {5}, InputGateEnabled = {6}, MaxHoldingPositionTime = {8}, Direction = {10}, ReaderSystemID = {3}, ReaderModuleID = {4}, ReaderKeyCode = {9}",
                HWAddress, LineID, SystemID, ReaderSystemID, ReaderModuleID, InitializationType.ToString(), EnableInputGate.ToString(), ExecutionTimeout.ToString(), MaxHoldingPositionTime.ToString(), _readerKeyCode==-1 ? "all" : _readerKeyCode.ToString(), _direction.ToString(), _maxRFCardTimeout);
		}
		
		/// <summary>
		/// Returns null while the pacing interval has not elapsed, so the caller must tolerate
		/// null. For example, with _commDelay 300 and the last send at t=0 ms, a call at t=200 ms
		/// returns null and a call at t=301 ms returns a packet.
		/// </summary>
		public override Packet GetPacket(PacketType packetType)
		{
			Packet p = null;

			// If the clock has moved backwards, the stamp is pulled back to now so the pacing
			// check cannot stall until the old future time.
			if (_lastTxTime > DateTime.Now)
			{
				_lastTxTime = DateTime.Now;
			}

			if (DateTime.Now > _lastTxTime.AddMilliseconds(_commDelay))
			{
				// This early return skips the _lastTxTime update at the end of the method.
				if (!_connected)   //If connection is not established call connection command and return it
				{
					return new PacketCRT571(this, _hwAddress, 0x30, (byte)_initializationType, null);
				}

				// Queued commands are sent before any status poll. The head of the queue is
				// removed under the lock.
				if (_commands.Count > 0)
				{
					lock (_commands)
					{
						p = _commands[0];
						_commands.RemoveAt(0);
					}
					_commDelay = _commandsCommDelay;
				}
				else
				{
					_commDelay = _pollingCommDelay;
					// Sends the poll at the pointer and then advances it modulo the table length.
					// With two entries, the pointer goes 0→1 and then 1→2%2=0.
					p = new PacketCRT571(this, HWAddress, _statusCommands[_statusCommandsPointer].Command, _statusCommands[_statusCommandsPointer].Parameter, null);
					_statusCommandsPointer ++;
					_statusCommandsPointer = (byte)(_statusCommandsPointer % _statusCommands.Length);
				}
				_lastTxTime = DateTime.Now;
			}

			return p;
		}

		/// <summary>
		/// Handles one parsed reply. It marks the link alive, applies the three status bytes,
		/// handles the reply type (poll, initialization, gate or move), reports the result for
		/// commands that carry an id, and raises DeviceStatusChanged once at the end if anything
		/// flagged Status.Changed.
		/// </summary>
		public override void SetPacket(Packet packet)
		{
			// Cleared first so that the check at the end reflects only changes made while handling
			// this reply.
			Status.Changed = false;

			// Any reply, whether OK or error, counts as live communication and clears the timeout
			// streak.
			_commLostCounter = 0;

			// The first reply after a disconnect raises event 0x00 and switches pacing to the
			// commands interval.
			if (!_connected)
			{
				_connected = true;
				
				Event(new Event(this, SystemID, HWAddress, 0x00, null, DateTime.Now, 0));

				if (!_deviceInfoRead)
				{
					lock (_commands)
					{
					}
					_commDelay = _commandsCommDelay;
				}
			}
			
            Status.CommunicationStatus = AdminDeviceStatus.CommunicationStatuses.Communication;
            ((DeviceCRT571Status)Status).Direction = Direction;
			
            string eventText = string.Empty;		
			PacketCRT571 p = (PacketCRT571)packet;

			
			// In an OK reply, RxData[0] is the card position, RxData[1] the stacker state and
			// RxData[2] the bin state. Any further bytes depend on the reply type.
			if (p.ResponseStatus == PacketCRT571.ResponseStatuses.OK)
			{
				eventText = string.Format("command executed successfully (CommandId = {0}", packet.CommandId);
				
				if (p.RxData.Length >= 3)
				{
					//Device status

					bool statusChanged = false;

					//Card position
					switch (p.RxData[0])
					{
						// Each case acts only on a transition from a different position, so
						// repeated polls do not raise the same event again.
						case 0x30:  //Card not exists 
                            if (((DeviceCRT571Status)Status).CardPosition != DeviceCRT571Status.CardPositions.NoCard)
							{
                                ((DeviceCRT571Status)Status).CardPosition = DeviceCRT571Status.CardPositions.NoCard;
                                ((DeviceCRT571Status)Status).Issuing = false;
								statusChanged = true;
								Event(new Event(this, SystemID, HWAddress, 0x96, null, DateTime.Now, 0));
								// With no card present, the holding timer stops and any card
								// transaction is dropped.
								_cardMovedToHoldingPosition = null;

								if (_cardMovement != null)
								{
									lock (_cardMovement)
									{
										_cardMovement = null;
									}
									LogFile.Add(new APS400LogItem(EventLevel.Debug, this, "********************************"));
								}
							}
							break;

						case 0x31: //Card in holding position
                            if (((DeviceCRT571Status)Status).CardPosition != DeviceCRT571Status.CardPositions.CardInHoldingPosition)
							{
                                ((DeviceCRT571Status)Status).CardPosition = DeviceCRT571Status.CardPositions.CardInHoldingPosition;
								statusChanged = true;
								Event(new Event(this, SystemID, HWAddress, 0x97, null, DateTime.Now, 0));

								// The holding timer starts only if none is running, so a start
								// time already set by a move reply is kept.
								if (_cardMovedToHoldingPosition == null)
								{
									_cardMovedToHoldingPosition = DateTime.Now;
								}
							}
							break;

						case 0x32:	//Card in RF position
                            if (((DeviceCRT571Status)Status).CardPosition != DeviceCRT571Status.CardPositions.CardInRFPosition)
							{
                                ((DeviceCRT571Status)Status).CardPosition = DeviceCRT571Status.CardPositions.CardInRFPosition;
								statusChanged = true;
								Event(new Event(this, SystemID, HWAddress, 0x98, null, DateTime.Now, 0));

								_cardMovedToHoldingPosition = null;
								
								// With no transaction, one is opened as inbound and waiting for a
								// read. With an existing one, the RF arrival is timestamped and
								// the card is processed at once if a read already came in. For
								// example, a read that arrives before the card reaches RF creates
								// the movement in SetCardFromStatus, and this branch then calls
								// ProcessInsertedCard.
								if (_cardMovement == null)
								{
									_cardMovement = new CardMovement(0, CardMovement.Directions.In);
									_cardMovement.CardMovedToRFPosition = DateTime.Now;
									_cardMovement.Status = CardMovement.Statuses.WaitingForCard;
								}
								else
								{
									_cardMovement.CardMovedToRFPosition = DateTime.Now;

									if (_cardMovement.CardId == null)
									{
										_cardMovement.Status = CardMovement.Statuses.WaitingForCard;
									}
									else if (_cardMovement.Direction == CardMovement.Directions.In)
									{
										ProcessInsertedCard();
									}
									else
									{
										ProcessIssuedCard();
									}
								}
							}
							break;
						
						default:
							LogFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - unknown device status (0x{1})", ToString(), p.RxData[0].ToString("X2"))));
							break;
					}

					//Stacker status
					switch (p.RxData[1])
					{
                        case 0x30:   //Stacker empty
                            if (((DeviceCRT571Status)Status).StackerStatus != DeviceCRT571Status.StackerStatuses.Empty)
                            {
                                ((DeviceCRT571Status)Status).StackerStatus = DeviceCRT571Status.StackerStatuses.Empty;
                                statusChanged = true;
                                Event(new Event(this, SystemID, HWAddress, 0x99, null, DateTime.Now, 0));
                            }
						break;

                        case 0x31:  //Stacker low
                            if (((DeviceCRT571Status)Status).StackerStatus != DeviceCRT571Status.StackerStatuses.MinimumOnCard)
                            {
                                ((DeviceCRT571Status)Status).StackerStatus = DeviceCRT571Status.StackerStatuses.MinimumOnCard;
                                statusChanged = true;
                                Event(new Event(this, SystemID, HWAddress, 0x9A, null, DateTime.Now, 0));
                            }
						break;

                        case 0x32:  //Stacker full
                            if (((DeviceCRT571Status)Status).StackerStatus != DeviceCRT571Status.StackerStatuses.Full)
                            {
                                ((DeviceCRT571Status)Status).StackerStatus = DeviceCRT571Status.StackerStatuses.Full;
                                statusChanged = true;
                                Event(new Event(this, SystemID, HWAddress, 0x9B, null, DateTime.Now, 0));
                            }
						break;
						
						// An unknown stacker byte sets the status to Undefined even when it was
						// already known.
						default:
                            ((DeviceCRT571Status)Status).StackerStatus = DeviceCRT571Status.StackerStatuses.Undefined;
							LogFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - unknown stacker status (0x{1})", ToString(), p.RxData[1].ToString("X2"))));
							break;
					}

					//Bin status	
					switch (p.RxData[2])
					{
                        case 0x30:  //Bin not full
                            if (((DeviceCRT571Status)Status).BinStatus != DeviceCRT571Status.BinStatuses.NotFull)
                            {
                                ((DeviceCRT571Status)Status).BinStatus = DeviceCRT571Status.BinStatuses.NotFull;
                                statusChanged = true;
                                Event(new Event(this, SystemID, HWAddress, 0x9D, null, DateTime.Now, 0));
                            }
						break;

                        case 0x31:  //Bin full
                            if (((DeviceCRT571Status)Status).BinStatus != DeviceCRT571Status.BinStatuses.Full)
                            {
                                ((DeviceCRT571Status)Status).BinStatus = DeviceCRT571Status.BinStatuses.Full;
                                statusChanged = true;
                                Event(new Event(this, SystemID, HWAddress, 0x9C, null, DateTime.Now, 0));
                            }
						break;
						
						default:
							LogFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - unknown bin status (0x{1})", ToString(), p.RxData[2].ToString("X2"))));
							break;
					}

					if (statusChanged)
					{
                        LogFile.Add(new APS400LogItem(EventLevel.Debug, this, string.Format("{0} - device status changed to: CardPosition = {1}, Stacker = {2}, Bin = {3}", ToString(), ((DeviceCRT571Status)Status).CardPosition.ToString(), ((DeviceCRT571Status)Status).StackerStatus.ToString(), ((DeviceCRT571Status)Status).BinStatus.ToString())));
					}

					// Shared by the branches below to choose a Warning instead of an Information
					// log level.
					bool parseErrorFound = false;
					//Respond type
					switch (p.RxType)
					{
                        case 0x31:  //Get status
							switch (p.RxParameter)
							{
                                case 0x30:  //Device status
									break;

                                case 0x31:  //Sensor status
									bool sensorsChanged = false;
									// Parses min(RxData.Length - 3, SensorStatus.Length) sensor
									// bytes. For example, 12 data bytes and 8 known sensors give
									// min(9, 8) = 8.
									int sensorsCount = p.RxData.Length - 3 < ((DeviceCRT571Status)Status).SensorStatus.Length ? p.RxData.Length - 3 : ((DeviceCRT571Status)Status).SensorStatus.Length;

									for (int i = 0; i < sensorsCount; i++)
									{
										switch (p.RxData[i + 3])
										{
											case 0x30:
												if (((DeviceCRT571Status)Status).SensorStatus[i] != AdminDeviceStatus.LogicalIOStatuses.Inactive)
												{
													((DeviceCRT571Status)Status).SetSensorStatus(i, AdminDeviceStatus.LogicalIOStatuses.Inactive);
													sensorsChanged = true;
												}
												break;

											case 0x31:
												if (((DeviceCRT571Status)Status).SensorStatus[i] != AdminDeviceStatus.LogicalIOStatuses.Active)
												{
													((DeviceCRT571Status)Status).SetSensorStatus(i, AdminDeviceStatus.LogicalIOStatuses.Active);
													sensorsChanged = true;
												}
												break;

											default:
												_logFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - unknown sensor status (index = {1}, value = 0x{2})", ToString(), i, p.RxData[i + 3].ToString("X2"))));
												break;
										}
									}

									if (sensorsChanged)
									{
										string sensorsText = "sensors status changed to: ";
										for (int i = 0; i < sensorsCount; i++)
										{
											// This builds text such as "#01: Active, #02:
											// Inactive". The separator is left out after the last
											// entry.
											sensorsText += string.Format("#{0}: {1}{2}", (i + 1).ToString("00"), ((DeviceCRT571Status)Status).SensorStatus[i].ToString(), (i < sensorsCount - 1 ? ", " : string.Empty));
										}
										_logFile.Add(new APS400LogItem(EventLevel.Debug, this, string.Format("{0} - {1}", ToString(), sensorsText)));
									}
									break;
							}
							break;

                        case 0x30:  //Initialization
										
							// Only an initialization reply that carries device information (the
							// ASCII bytes after the three status bytes) is processed.
							if (p.RxData.Length > 3)
							{
								string deviceInformation  = System.Text.Encoding.ASCII.GetString(p.RxData, 3, p.RxData.Length-3);
								string textFormat = "CM = \"Initialize\", PM = \"{0}\"";
								parseErrorFound = false;
								_deviceInfoRead = true;

								// After each initialization the input-gate command is queued, so
								// the gate follows the configured setting again.
								lock (_commands)
								{
									_commands.Add(new PacketCRT571(this, _hwAddress, 0x33, (_enableInputGate ? (byte)0x30 : (byte)0x31), null));
								}

								switch (p.RxParameter)
								{
                                    // Parameters that leave the card in the holding position start
                                    // the holding timer, and most others clear it.
                                    case 0x30:  //Move to card holding position
										textFormat = string.Format(textFormat, "MoveToCardHoldingPosition");
										_cardMovedToHoldingPosition = DateTime.Now;
										Event(new Event(this, SystemID, HWAddress, 0x9E, null, DateTime.Now, 0));
										break;

                                    case 0x31:  //Capture to bin
										textFormat = string.Format(textFormat, "CaptureToBin" );
										_cardMovedToHoldingPosition = null;
										Event(new Event(this, SystemID, HWAddress, 0x9F, null, DateTime.Now, 0));
										break;

									case 0x32:  //No action
										textFormat = string.Format(textFormat, "NoAction");
										_cardMovedToHoldingPosition = null;
										Event(new Event(this, SystemID, HWAddress, 0xA0, null, DateTime.Now, 0));
										break;

									case 0x34:	//Move to card holding position, retract counter will work
										textFormat = string.Format(textFormat, "MoveToCardHoldingPosition, RetractCounterWillWork");
										_cardMovedToHoldingPosition = DateTime.Now;
										Event(new Event(this, SystemID, HWAddress, 0xA1, null, DateTime.Now, 0));
										break;

									case 0x35:  //Capture to bin, retract counter will work
										textFormat = string.Format(textFormat, "CaptureToBin, RetractCounterWillWork" );
										Event(new Event(this, SystemID, HWAddress, 0xA2, null, DateTime.Now, 0));
										break;

									case 0x37:  //No action, retract counter will work
										textFormat = string.Format(textFormat, "NoAction, RetractCounterWillWork");
										_cardMovedToHoldingPosition = null;
										Event(new Event(this, SystemID, HWAddress, 0xA3, null, DateTime.Now, 0));
										break;

									default:
										parseErrorFound = true;
										textFormat = string.Format(textFormat, string.Format("Unknown (0x{0})", p.RxParameter.ToString("X2")));
										break;
								}
								
								LogFile.Add(new APS400LogItem(parseErrorFound ? EventLevel.Warning : EventLevel.Information, this, string.Format("{0} - command executed (CommandId = {1}, {2}, device information = {3})", ToString(), p.CommandId, textFormat, deviceInformation)));
							}
							break;

						// The echoed parameter updates InputGateStatus. An unknown value leaves
						// the gate status as it was.
						case 0x33:  //Input gate

							string textInputGate = "CM = \"InputGate\", PM = \"{0}\"";
							parseErrorFound = false;
							
							switch (p.RxParameter)
							{
								case 0x30:  //Enable
									textInputGate = string.Format(textInputGate, "Enabled");
									Event(new Event(this, SystemID, HWAddress, 0xA4, null, DateTime.Now, 0));
                                    ((DeviceCRT571Status)Status).InputGateStatus = AdminDeviceStatus.FeatureStatuses.Enabled;
									break;
								
								case 0x31:  //Diasble
									textInputGate = string.Format(textInputGate, "Disabled");
									Event(new Event(this, SystemID, HWAddress, 0xA5, null, DateTime.Now, 0));
                                    ((DeviceCRT571Status)Status).InputGateStatus = AdminDeviceStatus.FeatureStatuses.Disabled;
									break;

								default:
									// The unknown case replaces the whole text, including the
									// CM/PM prefix.
									textInputGate = string.Format("Unknown (0x{0})", p.RxParameter.ToString("X2"));
									parseErrorFound = true;
									break;
							}

							LogFile.Add(new APS400LogItem(parseErrorFound ? EventLevel.Warning : EventLevel.Information, this, string.Format("{0} - command executed (CommandId = {1}, {2})", ToString(), p.CommandId, textInputGate)));
							break;


						// A reply that reports a move to the holding position starts the holding
						// timer. The other move replies clear it.
						case 0x32:	//Card move
							string textMove = "CM = \"CardMove\", PM = \"{0}\"";
							
							switch (p.RxParameter)  
							{
                                case 0x30:  //Card holding position
									textMove = string.Format(textMove, "CardHoldingPos");
									_cardMovedToHoldingPosition = DateTime.Now;
									Event(new Event(this, SystemID, HWAddress, 0xA6, null, DateTime.Now, 0));
									break;

								case 0x31:  //IC card position
									textMove = string.Format(textMove, "ICCardPos");
									_cardMovedToHoldingPosition = null;
									Event(new Event(this, SystemID, HWAddress, 0xA7, null, DateTime.Now, 0));
									break;

								case 0x32:	//RF card position
									textMove = string.Format(textMove, "RFCardPos");
									_cardMovedToHoldingPosition = null;
									Event(new Event(this, SystemID, HWAddress, 0xA8, null, DateTime.Now, 0));
									break;

								case 0x33:  //Capture to bin
									textMove = string.Format(textMove, "CaptureToBin" );
									_cardMovedToHoldingPosition = null;
									Event(new Event(this, SystemID, HWAddress, 0xA9, null, DateTime.Now, 0));
									break;

                                case 0x39:  //Gate
									textMove = string.Format(textMove, "Gate" );
									_cardMovedToHoldingPosition = null;
									Event(new Event(this, SystemID, HWAddress, 0xAA, null, DateTime.Now, 0));
									break;

								default:
									textMove = string.Format("Unknown (0x{0})", p.RxParameter.ToString("X2"));
									_cardMovedToHoldingPosition = null;
									parseErrorFound = true;
									break;
							}

							LogFile.Add(new APS400LogItem(parseErrorFound ? EventLevel.Warning : EventLevel.Information, this, string.Format("{0} - command executed (CommandId = {1}, {2})", ToString(), p.CommandId, textMove)));
							break;

						default:
							LogFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format("{0} - unsupported command (CommandId = {1}, CM = 0x{2}, PM = 0x{3})", ToString(), packet.CommandId, p.RxType.ToString("X2"), p.RxParameter.ToString("X2"))));
							break;
					}	//switch (p.RxType)
				}	//if (p.RxData.Length >= 3)
				else
				{
					LogFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - invalid response (CommandId = {1}, data length = \"{2}\" bytes).", ToString(), p.CommandId, p.RxData.Length)));
				}
				// Only positive command ids are reported to the database. In this branch 0x02 is
				// written, and the device error code is then set to 0xFF.
				if (p.CommandId > 0)
				{
					UpdateDatabaseControlCommandStatus(p.CommandId, 0x02);
				}
			
                ((DeviceCRT571Status)Status).ErrorCode = 0xFF;
			}	//if (p.ResponseStatus == PacketCRT571.ResponseStatuses.OK)
			else if (p.ResponseStatus == PacketCRT571.ResponseStatuses.Error)
			{
				// The error code is sent as two ASCII hex digits. For example, the bytes for "B0"
				// parse to 0xB0 = 176.
				int? ErrorCode = null;
				if (p.RxData.Length >= 2)
				{
					string s = System.Text.Encoding.ASCII.GetString(p.RxData, 0, 2);
					ErrorCode = Int32.Parse(s, System.Globalization.NumberStyles.HexNumber);

					if (ErrorCode is int)
					{
                        ((DeviceCRT571Status)Status).ErrorCode = (int)ErrorCode;
					}

                    string sErrorCodeInfo = DeviceCRT571Status.GetErrorDescription((int)ErrorCode);
					LogFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - command execution failed (CommandId = {1}, ErrorCode = 0x{2}, Description = \"{3}\")", ToString(), p.CommandId, ((int)ErrorCode).ToString("X2"), sErrorCodeInfo)));
					// The event carries the code as its last argument when it fits in a byte, and
					// 0xFF otherwise.
					Event(new Event(this, SystemID, HWAddress, 0xAB, null, DateTime.Now, (ErrorCode is int && ErrorCode <= 255) ? (byte)ErrorCode : (byte)0xFF));
					
					// The listed codes are only logged and reported, with no retry. 0xB0 goes to
					// Error, which disconnects. Any other code is retried until the packet's
					// Attempt exceeds 2, and then goes to Error as well.
					switch (ErrorCode)
					{
						case 0x0:   //Insertion timeout error
						case 0x1:   //Card blocking error
						case 0x2:   //Send count error
                        case 0x3:  //Mechanical error
                        case 0xA0:  //Card has been already stored
                        case 0xA1:  //Card has not been issued 
						{
							//Unrecoverable error, delete command
						}
						break;

                        case 0xB0:  //Illegal command
                            {
                                Error(p);
                            }
                            break;

						default:
						{
							// For example, a failed packet with Attempt 1 is requeued with Attempt
							// 2, and one with Attempt 3 goes to Error.
							if (packet.Attempt <= 2)
							{
								// The retry is rebuilt from the reply's type and parameter and
								// keeps the CommandId. It is inserted at the front so the next
								// GetPacket sends it first.
								PacketCRT571 all = new PacketCRT571(this, HWAddress, p.RxType, p.RxParameter, null);
								all.Attempt = p.Attempt + 1;
								all.CommandId = p.CommandId;
								lock (_commands)
								{
									_commands.Insert(0, all);
								}
							}
							else
							{
								Error(p);
							}
						}
						break;
					}
				}
				else
				{
					LogFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - command execution failed (CommandId = {1}, response does not contain error code - 2 bytes required).", ToString(), p.CommandId)));
				}

				// The failure is reported with -2 and the parsed error code. The code is null when
				// the reply had fewer than two data bytes.
				if (p.CommandId > 0)
				{
					UpdateDatabaseControlCommandStatus(p.CommandId, -2, ErrorCode);
				}
			}
			else
			{
				LogFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - unknown response status (CommandID = {1},  ResponseStatus = \"0x{2}\")", ToString(), p.CommandId, ((byte)p.ResponseStatus).ToString("X2"))));
				if (p.CommandId > 0)
				{
					UpdateDatabaseControlCommandStatus(p.CommandId, -2, null);
				}
			}

			// Raises one notification for all changes made while handling this reply.
			if (Status.Changed)
			{
				DeviceStatusChanged();
			}
		}

		/// <summary>
		/// Expected frame layout: [0]=0x00, [1]=0xD0, [2]=system ID, [3]=hardware address, [4]=CM,
		/// [5]=PM. The method returns true whenever the address matches, even if it then rejects
		/// the command. A frame needs more than 4 bytes to be matched and more than 5 bytes to be
		/// executed.
		/// </summary>
		public override bool SetCommand(byte[] command, int attempt, long commandId, bool priority)
		{
			bool found = false;

			if ((command[0] == 0x00) && (command[1] == 0xD0) && (command.Length > 4))
			{
				if ((command[2] == _systemID) && (command[3] == _hwAddress))
				{
					found = true;

					if (command.Length > 5)
					{
						byte CM = command[4];
						byte PM = command[5];
						string CmDescription = string.Empty;
						string PmDescription = string.Empty;
						string ErrorMessage = string.Empty;

						bool error = false;

						switch (CM)
						{
							// IssueCard is refused while a transaction is running, when the
							// stacker is empty, or when a card is already present. Otherwise it
							// opens an outbound movement and is rewritten into a card move to the
							// RF position (0x32/0x32). The incoming PM is ignored.
							case 0x20:	//Issue card
								CmDescription="IssueCard";

								if (_cardMovement != null)
								{
									error = true;
									ErrorMessage = "cannot issue card, another issuing procedure in progress";
									Event(new Event(this, SystemID, HWAddress, 0xF0, null, DateTime.Now, 0));
								}
								else if (((DeviceCRT571Status)Status).StackerStatus == DeviceCRT571Status.StackerStatuses.Empty)
								{
									error = true;
									ErrorMessage = "cannot issue card, stacker is empty";
									Event(new Event(this, SystemID, HWAddress, 0xF1, null, DateTime.Now, 0));
								}
								else if (((DeviceCRT571Status)Status).CardPosition == DeviceCRT571Status.CardPositions.NoCard)
								{
									_cardMovement = new CardMovement(commandId, CardMovement.Directions.Out);
									CM = 0x32;
									PM = 0x32;
									Event(new Event(this, SystemID, HWAddress, 0xE6, null, DateTime.Now, 0));
									((DeviceCRT571Status)Status).Issuing = true;
								}
								else
								{
									error = true;
									ErrorMessage = string.Format("cannot issue card, another card in position \"{0}\"", ((DeviceCRT571Status)Status).CardPosition.ToString());
									// The event's last argument is the current card position cast
									// to a byte.
									Event(new Event(this, SystemID, HWAddress, 0xF2, null, DateTime.Now, (byte)((DeviceCRT571Status)Status).CardPosition));
								}
								break;

							case 0x30:	//Card initialization
								CmDescription="Initialize";

								switch (PM)
								{
									case 0x30:
										PmDescription="MoveToCardHoldingPosition";
										break;

									case 0x31:
										PmDescription="CaptureToBin";
										break;

									case 0x32:
										PmDescription="NoAction";
										break;

									case 0x34:
										PmDescription="MoveToCardHoldingPosition_Retract";
										break;

									case 0x35:
										PmDescription="CaptureToBin_Retract";
										break;

									case 0x37:
										PmDescription="NoAction_Retract";
										break;

									default:
										PmDescription = string.Format("Unknown_Parameter (0x{0})",PM.ToString("X2"));
										error=true;
										break;
								}
								break;

							case 0x31:	//Status request
								CmDescription="StatusRequest";

								switch (PM)
								{
									case 0x30:
										PmDescription="DeviceStatus";
										break;

									case 0x31:
										PmDescription="SensorStatus";
										break;

									default:
										PmDescription = string.Format("Unknown_Parameter (0x{0})",PM.ToString("X2"));
										error = true;
										break;
								}
								break;

							case 0x32:	//Card move
								CmDescription="CardMove";

								switch (PM)
								{
									case 0x30:
										PmDescription="HoldingPos";
										break;

									case 0x31:
										PmDescription="ICCardPos";
										break;

									case 0x32:
										PmDescription="RFCardPos";
										break;

									case 0x33:
										PmDescription="CaptureToBin";
										break;

									case 0x39:
										PmDescription="Gate";
										break;

									default:
										PmDescription = string.Format("Unknown_Parameter (0x{0})",PM.ToString("X2"));
										error=true;
										break;
								}
								break;

							case 0x33:	//Input gate
								CmDescription="InputGate";

								switch (PM)
								{
									case 0x30:
										PmDescription="Enable";
										break;

									case 0x31:
										PmDescription="Diasable";
										break;

									default:
										PmDescription = string.Format("Unknown_Parameter (0x{0})",PM.ToString("X2"));
										error=true;
										break;
								}
								break;

							default:
								error = true;
								CmDescription =string.Format("Unknown_Command (0x{0})",CM.ToString("X2"));
								PmDescription =string.Format("Parameter (0x{0})",PM.ToString("X2"));
								break;
						}

						// A rejected command is reported with -2 straight away. An accepted one is
						// queued and reported with 0x02 before the device runs it, and SetPacket
						// reports its outcome again when the reply arrives.
						if (error)
						{
							if (string.IsNullOrEmpty(ErrorMessage))
							{
								_logFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format("{0} - invalid command (CommandId = {1}, CM = \"{2}\", PM = \"{3}\")", ToString(), commandId, CmDescription, PmDescription)));
							}
							else
							{
								_logFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format("{0} - cannot proceed command (CommandId = {1}, CM = \"{2}\", PM = \"{3}\", message = \"{4}\")", ToString(), commandId, CmDescription, PmDescription, ErrorMessage)));
							}
							UpdateDatabaseControlCommandStatus(commandId, -2);
						}
						else
						{
							_logFile.Add(new APS400LogItem(EventLevel.Information, this, string.Format("{0} - command received (CommandId = {1}, CM = \"{2}\", PM = \"{3}\")", ToString(), commandId, CmDescription, PmDescription)));
							PacketCRT571 p = new PacketCRT571(this, HWAddress, CM, PM, null);
							p.CommandId = commandId;
							lock (_commands)
							{
								_commands.Add(p);
							}
							UpdateDatabaseControlCommandStatus(commandId, 0x02);
						}
					}
					else
					{
						// A frame addressed here that has no PM byte is only logged, but found
						// still returns true.
						_logFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - invalid command for CRT-571 (CommandId = {1}, Length = {2})", ToString(), commandId, command.Length)));
					}
				}

				if (Status.Changed)
				{
					DeviceStatusChanged();
				}
			}

			return found;
		}

		/// <summary>
		/// For example, with _maxCommLostEvents = 5, four consecutive timeouts still report
		/// Connected and the fifth reports Problems.
		/// </summary>
		public override DeviceStatus GetDeviceStatus()
		{
			DeviceStatus deviceStatus;

			if (!_connected)
			{
				deviceStatus = DeviceStatus.Disconnected;
			}
			else if (_commLostCounter < _maxCommLostEvents)
			{
				deviceStatus = DeviceStatus.Connected;
			}
			else
			{
				deviceStatus = DeviceStatus.Problems;
			}

			return deviceStatus;
		}

		/// <summary>
		/// The counter grows with each unanswered packet until SetPacket resets it. GetDeviceStatus
		/// uses the counter.
		/// </summary>
		public override void Timeout(Packet packet)
		{
			base.Timeout(packet);

			_commLostCounter++;

			_logFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("{0} - response timed out, packet 0x{1}, attempt: {2}", ToString(), packet.TxType.ToString("X2"), packet.Attempt)));
		}

		/// <summary>
		/// Clearing _connected makes GetPacket go back to sending initialization frames.
		/// </summary>
		public override void Error(Packet packet)
		{     		
			_connected = false;
			base.Error(packet);
		}

		/// <summary>
		/// Reports from any reader other than the configured system/module, or with a different key
		/// code (unless -1), are ignored. With no transaction, an inbound one is opened holding the
		/// id, and the RF-position status processes it later. A transaction waiting for a card is
		/// processed now according to its direction. In any other state the read is dropped.
		/// </summary>
		public override void SetCardFromStatus(int systemID, int moduleId, ulong uid, byte keyCode, PermissionStatuses permissionStatus)
		{
			if ((systemID == _readerSystemID) && (moduleId == _readerModuleID))
			{
				if ((_readerKeyCode == -1) || (_readerKeyCode == keyCode))
				{
					_logFile.Add(new APS400LogItem(EventLevel.Debug, this, string.Format("Card read ({0}, {2}, {1})", uid.ToString("X16"), permissionStatus.ToString(), keyCode.ToString())));

					if (_cardMovement == null)
					{
						_cardMovement = new CardMovement(0, CardMovement.Directions.In);
						_cardMovement.CardId = uid;
						_cardMovement.PermissionStatus = permissionStatus;
					}
					else if (_cardMovement.Status == CardMovement.Statuses.WaitingForCard)
					{
						_cardMovement.CardId = uid;
						_cardMovement.PermissionStatus = permissionStatus;
						
						if (_cardMovement.Direction == CardMovement.Directions.In)
						{
							ProcessInsertedCard();
						}
						else
						{
							ProcessIssuedCard();
						}
					}
				}
			}    
		}

		public override void Disconnected()
		{
			base.Disconnected();

			// Any card transaction in progress is dropped before the 0xFF event is raised.
			_cardMovement = null;
			var ev = new Event(this, SystemID, HWAddress, 0xFF, null, DateTime.Now, 0);
			Event(ev);
		}

		public override bool IsCardEvent(Event e)
		{
			return false;
		}

		/// <summary>
		/// Runs three timers. The holding timer captures a card left too long. A read that sees no
		/// RF arrival in time triggers a reinitialization. An RF-position card with no read in time
		/// is sent to holding (inbound) or to the bin (outbound).
		/// </summary>
		public override void ServerTimerTick()
		{
			if ((_cardMovedToHoldingPosition != null) && (_maxHoldingPositionTime > 0))
			{
				if (DateTime.Now > _cardMovedToHoldingPosition.Value.AddSeconds(_maxHoldingPositionTime))
				{
					// Restamping instead of clearing repeats the capture every
					// MaxHoldingPositionTime seconds while the card remains. For example, with 30
					// s, a card reaching holding at t=0 triggers at about t=30 s and again at
					// about t=60 s.
					_cardMovedToHoldingPosition = DateTime.Now;
					_logFile.Add(new APS400LogItem(EventLevel.Debug, this, string.Format("{0} - card in holding position timed out.", ToString())));
					var ev = new Event(this, SystemID, HWAddress, 0xFE, null,  DateTime.Now, 0);
					Event(ev);
					// Queues a card move to capture to bin (0x32/0x33). If a card id is known, its
					// data is updated with a value of 1.
					PacketCRT571 all = new PacketCRT571(this, HWAddress, 0x32, 0x33, null);

					lock (_commands)
					{
						_commands.Add(all);
					}

					if (_cardMovement != null)
					{
						if (_cardMovement.CardId != null)
						{
							CardData cld = new CardData(_cardMovement.CardId.Value, DateTime.Now, 1);
							UpdateCrtCardData(cld);			
						}
					}
				}
			}

			// The read-without-RF-position check resets the transaction, queues an initialization
			// frame and returns, so the RF check below is skipped on that tick.
			if (_cardMovement != null)
			{
				if (_cardMovement.CardMovedToRFPosition == null)
				{
					if (_cardMovement.CardRead != null)
					{
						if (DateTime.Now > _cardMovement.CardRead.Value.AddMilliseconds(MaxWaitForRFPositionTime))
						{
							_cardMovement = null;
							_logFile.Add(new APS400LogItem(EventLevel.Debug, this, string.Format("{0} - card read waiting for RF position timed out, reset.", ToString())));
							var ev = new Event(this, SystemID, HWAddress, 0xFB, null, DateTime.Now, 0);
							Event(ev);

							PacketCRT571 all = new PacketCRT571(this, HWAddress, 0x30, (byte)_initializationType, null);
							
							lock (_commands)
							{
								_commands.Add(all);
							}
							
							return; 
						}
					}
				}

				// Timeout on RF card
				if (_cardMovement.CardMovedToRFPosition != null && _cardMovement.Status == CardMovement.Statuses.WaitingForCard)
				{
					lock (_cardMovement)
					{
						if (DateTime.Now > _cardMovement.CardMovedToRFPosition.Value.AddMilliseconds(MaxRFCardTimeout))
						{
							if (_cardMovement.Direction == CardMovement.Directions.In)
							{
								_cardMovement.Status = CardMovement.Statuses.MovingToHoldingPosition;

								_logFile.Add(new APS400LogItem(EventLevel.Debug, this, string.Format("{0} - card in RF position timed out, returning to holding position.", ToString())));
								var ev1 = new Event(this, SystemID, HWAddress, 0xFC, null,  DateTime.Now, 0);
								Event(ev1);
								PacketCRT571 all1 = new PacketCRT571(this, HWAddress, 0x32, 0x30, null);
								lock (_commands)
								{
									_commands.Add(all1);
								}
							}
							else
							{
								_cardMovement.Status = CardMovement.Statuses.MovingToBin;

								_logFile.Add(new APS400LogItem(EventLevel.Debug, this, string.Format("{0} - card in RF position timed out, returning to bin.", ToString())));
								var ev1 = new Event(this, SystemID, HWAddress, 0xFD, null, DateTime.Now, 0);
								Event(ev1);
								PacketCRT571 all1 = new PacketCRT571(this, HWAddress, 0x32, 0x33, null);
								lock (_commands)
								{
									_commands.Add(all1);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Callers must ensure _cardMovement is not null. A valid inbound card is moved to the bin
		/// (0x32/0x33), and any other permission sends it back to the holding position (0x32/0x30).
		/// </summary>
		private void ProcessInsertedCard()
		{
			LogFile.Add(new APS400LogItem(EventLevel.Debug, this, "PROCESS INSERTED CARD"));

			if (_cardMovement.PermissionStatus == PermissionStatuses.Valid)
			{
				PacketCRT571 all = null;

				lock (_cardMovement)
				{
					_cardMovement.Status = CardMovement.Statuses.MovingToBin;
				}

				all = new PacketCRT571(this, HWAddress, 0x32, 0x33, null);

				lock (_commands)
				{
					_commands.Add(all);
				}
			}
			else
			{
				PacketCRT571 all = null;

				lock (_cardMovement)
				{
					_cardMovement.Status = CardMovement.Statuses.MovingToHoldingPosition;
				}

				all = new PacketCRT571(this, HWAddress, 0x32, 0x30, null);

				lock (_commands)
				{
					_commands.Add(all);
				}	
			}	
		}

		/// <summary>
		/// This is the reverse of ProcessInsertedCard. A valid issued card goes to the holding
		/// position for hand-out, and any other permission sends it to the bin. _cardMovement must
		/// not be null.
		/// </summary>
		private void ProcessIssuedCard()
		{
			LogFile.Add(new APS400LogItem(EventLevel.Debug, this, "PROCESS ISSUED CARD"));

			if (_cardMovement.PermissionStatus == PermissionStatuses.Valid)
			{
				PacketCRT571 all = null;

				lock (_cardMovement)
				{
					_cardMovement.Status = CardMovement.Statuses.MovingToHoldingPosition;
				}

				all = new PacketCRT571(this, HWAddress, 0x32, 0x30, null);

				lock (_commands)
				{
					_commands.Add(all);
				}
			}
			else
			{
				PacketCRT571 all = null;

				lock (_cardMovement)
				{
					_cardMovement.Status = CardMovement.Statuses.MovingToBin;
				}

				all = new PacketCRT571(this, HWAddress, 0x32, 0x33, null);

				lock (_commands)
				{
					_commands.Add(all);
				}
			}
		}

		public override void LogLicenseInfo()
		{

		}

        public virtual void ReadLicenses()
        {

        }

		/// <summary>
		/// An immutable command/parameter byte pair used for the polling table.
		/// </summary>
		private class CRT571Command
		{
			private byte _command;
			private byte _parameter;

			public byte Command
			{
				get
				{
					return _command;
				}
			}

			public byte Parameter
			{
				get
				{
					return _parameter;
				}
			}

			public CRT571Command(byte command, byte parameter)
			{
				_command = command;
				_parameter = parameter;
			}
		}
	}
}
