/*
 * Tracks one card movement, inward or outward, tied to a command id given at construction. Status
 * and PermissionStatus are set from outside as the movement goes on, starting at None and Unknown.
 */
using System;
namespace APS400.DeviceInterface
{
    public class CardMovement
    {
        public enum Directions
        {
            In,
            Out
        };

        public enum Statuses
        {
            None,
            WaitingForCard,
            MovingToRFPosition,
            MovingToHoldingPosition,
            MovingToBin
        };

        private Directions _direction;
        public Directions Direction
        {
            get { return _direction; }
        }

        private long _commandId;
        public long CommandId
        {
            get { return _commandId; }
        }

        private Statuses _status;
        public Statuses Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private DateTime? _cardRead;
        public DateTime? CardRead
        {
            get { return _cardRead; }
        }

        private ulong? _cardId;
        public ulong? CardId
        {
            get { return _cardId; }
            set 
            { 
                // Any assignment, null included, also stamps CardRead with the current local time,
                // so CardRead shows when the id was last set.
                _cardId = value; 
                _cardRead = DateTime.Now;
            }
        }

        private PermissionStatuses _permissionStatus = PermissionStatuses.Unknown;
        public PermissionStatuses PermissionStatus
        {
            get { return _permissionStatus; }
            set { _permissionStatus = value; }
        }

        private DateTime? _cardMovedToRFPosition;

        /// <summary>
        /// Set only from outside; nothing here fills it in automatically, unlike CardRead.
        /// </summary>
        public DateTime? CardMovedToRFPosition
        {
            get { return _cardMovedToRFPosition; }
            set { _cardMovedToRFPosition = value;} 
        }
        
        private static int WaitForCardDelay = 500;

        /// <summary>
        /// Direction and command id can only be set here. Both timestamps and the card id start
        /// null.
        /// </summary>
        public CardMovement(long commandId, Directions direction)
        {
            _commandId = commandId;
            _direction = direction;
        }
    }
}
