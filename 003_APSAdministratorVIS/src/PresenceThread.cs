/*
 * Polls a SQL Server database on a background thread and turns each snapshot into events: presence
 * per person, departures, server clock, APS server online or offline state and antipassback
 * entries. Open starts WorkingThreadLoop, which runs the visMonitor stored procedure about every
 * 500 ms. It reads the result sets in a fixed order and compares them with the previous poll kept
 * in _statuses and _apbInfo. A nonzero IdAttendantWorkplace limits the results to the areas
 * assigned to it, reloaded every 5 s. Close sets a flag that the loop checks between polls, then
 * clears the saved snapshots. Every event is raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using APS400nAdministrator.Core;
namespace APSAdministrator.VIS
{
    public delegate void PresenceStatusChangedEnventHandler(object sender, PresenceStatus status, IDTrasaList paths);
    public delegate void ServerDateTimeReadEventHandler(object sender, DateTime serverDateTime);
    public class PresenceThread
    {        
        /// <summary>
        /// Raised for each polled person whose status is marked Changed, together with the
        /// IDTrasaList loaded in the same poll.
        /// </summary>
        public event PresenceStatusChangedEnventHandler PresenceStatusChanged;
        /// <summary>
        /// Raised once for each person present in the previous poll but absent from the current
        /// one.
        /// </summary>
        public event PresenceStatusChangedEnventHandler VisitorLeft;
        /// <summary>
        /// Raised when any exception other than a thread abort escapes a poll, including one thrown
        /// by an event handler, because the handlers run inside the same try block.
        /// </summary>
        public event EventHandler SqlConnectionFailed;
        public event ServerDateTimeReadEventHandler ServerDateTimeRead;
        /// <summary>
        /// This event and APSServerOffline are chosen from the third visMonitor result set; neither
        /// fires when that result set is missing.
        /// </summary>
        public event EventHandler APSServerOnline;
        public event EventHandler APSServerOffline;
        public event ApbStatusChangedEventHandler ApbStatusChanged;
        System.Threading.Thread _workingThread;
        /// <summary>
        /// _close asks the loop to stop; the loop sets _closed after its last pass so Close can
        /// tell that it ended without aborting it.
        /// </summary>
        bool _close,
            _closed;
        string _conectionString = string.Empty;
        /// <summary>
        /// Time of the next allowed poll; it starts at construction time, so the first pass polls
        /// at once.
        /// </summary>
        DateTime _nextDBRequest = DateTime.Now;
        int _dbRequestInterval = 500;
        /// <summary>
        /// LocalConfigurationChanged resets this to now to force a reload of the assigned areas and
        /// the database version.
        /// </summary>
        DateTime _nextAssignedAreasRequest = DateTime.Now;
        int _dbAssignedAreasRequestInterval = 5000;
        /// <summary>
        /// Largest absolute value from the third result set that still counts as online: 1 or -1 is
        /// online, 2 is offline.
        /// </summary>
        int _maxDifference = 1;
        /// <summary>
        /// Makes only the first pause after Open 1 ms instead of 50 ms.
        /// </summary>
        bool _firstRead = true;
        /// <summary>
        /// Stays 0 until the version query returns a row, which selects the oldest column layout
        /// when reading visMonitor.
        /// </summary>
        int _databaseVersion;
        /// <summary>
        /// Presence from the previous poll, keyed by IdPerson; used to detect changes and
        /// departures.
        /// </summary>
        Dictionary<int, PresenceStatus> _statuses = new Dictionary<int, PresenceStatus>();
        /// <summary>
        /// Antipassback entries from the previous poll, keyed by the first column; used to reuse
        /// archive events that were already loaded.
        /// </summary>
        Dictionary<int, UserAntipassbackInfo> _apbInfo = new Dictionary<int, UserAntipassbackInfo>();
        APS400nAdministrator.Database.IDDatabase _database;
        /// <summary>
        /// Milliseconds Close waits for the loop to end before it aborts the thread.
        /// </summary>
        int _workingThreadCloseMaxWaitTime = 1000;
        int _idAttendantWorkplace;
        /// <summary>
        /// Null means no filtering by area; it is set to null whenever IdAttendantWorkplace is 0.
        /// </summary>
        List<int> assignedAreaIDs;
        public int IdAttendantWorkplace
        {
            get { return _idAttendantWorkplace; }
            set { _idAttendantWorkplace = value; }
        }
        public PresenceThread(string connectionString,APS400nAdministrator.Database.IDDatabase database)
        {            
            this._conectionString = connectionString;
            this._database = database;
        }
        /// <summary>
        /// The next poll then reloads the assigned areas and the version, but that poll still waits
        /// for _nextDBRequest, up to 500 ms.
        /// </summary>
        public void LocalConfigurationChanged() {
            _nextAssignedAreasRequest = DateTime.Now;
        }
        /// <summary>
        /// otevře working thread
        /// </summary>
        public void Open()
        {
            // Resetting both flags lets a closed instance be reopened with a new thread.
            _firstRead = true;
            _close = false;
            _closed = false;
            _workingThread = new System.Threading.Thread(this.WorkingThreadLoop);
            _workingThread.Name = "APSAdministrator.VIS.WorkingThread";
            _workingThread.Start();
        }
        /// <summary>
        /// zavře working thread
        /// </summary>
        public void Close()
        {
            // The loop sees this flag only after its current poll ends, so a poll in progress
            // completes first. Close then checks every 30 ms for up to 1000 ms.
            _close = true;
            DateTime l = DateTime.Now.AddMilliseconds(_workingThreadCloseMaxWaitTime);
            
            while(DateTime.Now < l)
            {
                System.Threading.Thread.Sleep(30);
                if (_closed) break;
            }            
            if (!_closed)
            {                 
                try
                {
                    if (_workingThread != null)
                    {
                       // If the abort lands inside a poll, the handler in the loop resets it, and
                       // the loop then exits on _close.
                       _workingThread.Abort();
                    }
                    _workingThread = null;
                }
                catch (Exception ex)
                {
                }
            }

            // Because the snapshots are cleared, after a reopen every person is compared against
            // nothing and no VisitorLeft fires for people seen earlier.
            _statuses.Clear();
            _apbInfo.Clear();
        }
        /// <summary>
        /// working thread
        /// </summary>
        public void WorkingThreadLoop()
        {
            // Runs until _close is seen. The loop sleeps 50 ms between checks, so _nextDBRequest
            // sets the real poll rate of about 500 ms.
            while (_workingThread.IsAlive)
            {
                if (DateTime.Now >= _nextDBRequest)
                {
                    // The next poll is scheduled from the start of this one, so a poll that takes
                    // longer than 500 ms is followed by the next one right away.
                    _nextDBRequest = DateTime.Now.AddMilliseconds(_dbRequestInterval);

                    try
                    {
                        // Loaded on every poll before the connection opens; a failure here is
                        // reported through SqlConnectionFailed like any SQL error.
                        IDTrasaList paths = _database.LoadIDTrasaList(false);
                        using (SqlConnection cnn = new SqlConnection(_conectionString))
                        {
                            // One command object is reused for every query below, so its text,
                            // type and parameters are reset before each use.
                            SqlCommand cmd = cnn.CreateCommand();
                            cnn.Open();
                            cmd.CommandType = CommandType.StoredProcedure;
                            
                            // Due at construction, after LocalConfigurationChanged, or 5 s after
                            // the last reload. When IdAttendantWorkplace is 0 the time is not
                            // advanced, so this block and the version query run on every poll.
                            if (DateTime.Now > _nextAssignedAreasRequest) { 
                                if (IdAttendantWorkplace == 0)
                                {
                                    assignedAreaIDs = null;
                                }
                                else
                                {
                                    // The list is cleared rather than set to null, so an empty
                                    // result from the procedure hides every area.
                                    if (assignedAreaIDs == null)
                                        assignedAreaIDs = new List<int>();
                                    else
                                        assignedAreaIDs.Clear();

                                    _nextAssignedAreasRequest = DateTime.Now.AddMilliseconds(_dbAssignedAreasRequestInterval);
                                    cmd.CommandText = "GetIDOblast_PracovisteObsluhy";
                                    cmd.Parameters.AddWithValue("@IDPracovisteObsluhy", IdAttendantWorkplace);

                                    SqlDataReader readerAssignedAreaIDs = cmd.ExecuteReader();

                                    while (readerAssignedAreaIDs.Read()) {
                                        assignedAreaIDs.Add(readerAssignedAreaIDs.GetInt32(0));
                                    }
                                    // A SqlConnection allows only one open reader unless the
                                    // connection string enables MARS. The parameters are cleared
                                    // so the later commands do not send @IDPracovisteObsluhy.
                                    readerAssignedAreaIDs.Close();
                                    cmd.Parameters.Clear();
                                }

                                // The version chooses the column layouts read below; when the
                                // query returns no row, the previous value stays.
                                cmd.CommandText = "select hodnota from Promenne where Nazev = 'Verze'";
                                cmd.CommandType = CommandType.Text;
                                SqlDataReader readerDatabaseVersion = cmd.ExecuteReader();
                                if (readerDatabaseVersion.Read()) { 
                                    _databaseVersion = readerDatabaseVersion.GetInt32(0);
                                }
                                readerDatabaseVersion.Close();

                            }

                            // Result sets are read in this order: server time, presence rows,
                            // server state, antipassback rows.
                            cmd.CommandText = "visMonitor";
                            cmd.CommandType = CommandType.StoredProcedure;
                            SqlDataReader reader = cmd.ExecuteReader();
                            
                            if (reader.Read())
                            {
                                DateTime serverDateTime = default(DateTime);
                                serverDateTime = reader.GetDateTime(0);
                                if (ServerDateTimeRead != null) { 
                                    ServerDateTimeRead(this, serverDateTime);
                                }
                            }

                            // Second result set; rows that share an IdPerson are merged into one
                            // status.
                            reader.NextResult();
                            Dictionary<int, PresenceStatus> statuses = new Dictionary<int, PresenceStatus>();
                            while (reader.Read())
                            {
                                // A row whose column 3 is null starts the person with 0 cards
                                // instead of 1. Each later row for the same person adds one card,
                                // whatever its column 3 holds.
                                int bCards = 1;
                                if (reader.IsDBNull(3))
                                {
                                    bCards = 0;
                                }

                                int idArea = reader.GetInt32(1);

                                if (assignedAreaIDs == null || assignedAreaIDs.Contains(idArea))
                                {
                                    PresenceStatus s;
                                    
                                    // Version 64 and later also reads column 5; version 58 and
                                    // later reads the nullable column 4; older versions pass null
                                    // in its place.
                                    if (_databaseVersion >= 64)
                                    {
                                        if (reader.IsDBNull(4))
                                        {
                                            s = new PresenceStatus(idArea, reader.GetInt32(0), reader.GetDateTime(2), bCards, null, reader.GetInt32(5));
                                        }
                                        else
                                        {
                                            s = new PresenceStatus(idArea, reader.GetInt32(0), reader.GetDateTime(2), bCards, reader.GetInt32(4), reader.GetInt32(5));
                                        }
                                    }
                                    else if (_databaseVersion >= 58)
                                    {
                                        if (reader.IsDBNull(4))
                                        {
                                            s = new PresenceStatus(idArea, reader.GetInt32(0), reader.GetDateTime(2), bCards, null);
                                        }
                                        else
                                        {
                                            s = new PresenceStatus(idArea, reader.GetInt32(0), reader.GetDateTime(2), bCards, reader.GetInt32(4));
                                        }
                                    }
                                    else 
                                    { 
                                        s = new PresenceStatus(idArea, reader.GetInt32(0), reader.GetDateTime(2), bCards, null);
                                    }


                                    // The first row for a person keeps its area and time; later
                                    // rows only increment CardsCount.
                                    if (statuses.ContainsKey(s.IdPerson))
                                    {
                                        statuses[s.IdPerson].CardsCount++;
                                    }
                                    else
                                    {
                                        statuses.Add(s.IdPerson, s);
                                    }
                                }
                            }

                            // An empty third result set counts as offline; a missing one fires
                            // neither event.
                            if (reader.NextResult())
                            {
                                if (reader.Read())
                                {
                                    if (Math.Abs(reader.GetInt32(0)) > _maxDifference)
                                    {
                                        if (APSServerOffline != null)
                                        {
                                            APSServerOffline(this, EventArgs.Empty);
                                        }

                                    }
                                    else if (APSServerOnline != null)
                                    {
                                        APSServerOnline(this, EventArgs.Empty);
                                    }

                                }
                                else { 
                                    if (APSServerOffline != null)
                                    {
                                        APSServerOffline(this, EventArgs.Empty);
                                    }
                                }
                            }

                            Dictionary<int, APS400nAdministrator.Core.UserAntipassbackInfo> curAPBInfo = new Dictionary<int, APS400nAdministrator.Core.UserAntipassbackInfo>();

                            // Version 85 and later adds columns 2 and 3. A repeated first column
                            // makes Add throw, which ends the poll through SqlConnectionFailed.
                            if (reader.NextResult())
                            {
                                while (reader.Read())
                                {
                                    if (_databaseVersion >= 85)
                                    {
                                        curAPBInfo.Add(reader.GetInt32(0), new APS400nAdministrator.Core.UserAntipassbackInfo(reader.GetInt32(0), reader.GetInt64(1), reader.GetInt32(2), reader.GetInt32(3)));
                                    }
                                    else
                                    {
                                        curAPBInfo.Add(reader.GetInt32(0), new APS400nAdministrator.Core.UserAntipassbackInfo(reader.GetInt32(0), reader.GetInt64(1)));
                                    }
                                }
                            }

                            // All reading finishes before any event fires, so the handlers run
                            // after the connection is closed.
                            reader.Close();
                            cnn.Close();

                            // A person seen before gets Changed from Equals with the old status
                            // and is removed from _statuses. A new person keeps the Changed value
                            // set by its constructor.
                            foreach (KeyValuePair<int, PresenceStatus> kv in statuses)
                            {
                                if (_statuses.ContainsKey(kv.Key))
                                {
                                    PresenceStatus s = _statuses[kv.Value.IdPerson];
                                    kv.Value.Changed = !s.Equals(kv.Value);
                                    _statuses.Remove(s.IdPerson);
                                }
                                if (kv.Value.Changed)
                                {
                                    if (PresenceStatusChanged != null) { 
                                        PresenceStatusChanged(this, kv.Value, paths);
                                    }
                                }
                            }

                            // The entries left in _statuses are people absent from this poll. The
                            // swap below drops them even when no handler is attached.
                            if (VisitorLeft != null) { 
                                foreach (KeyValuePair<int, PresenceStatus> kv in _statuses)
                                {
                                    VisitorLeft(this, kv.Value, paths);
                                }
                            }
                            _statuses = statuses;

                            //APB
                            foreach (KeyValuePair<int, APS400nAdministrator.Core.UserAntipassbackInfo> kv in curAPBInfo)
                            {
                                // Reuses the archive event loaded in the last poll when the
                                // IdEvent under the same key is unchanged; a different IdEvent
                                // forces a reload.
                                if (_apbInfo.ContainsKey(kv.Key))
                                {
                                    if (kv.Value.IdEvent == _apbInfo[kv.Key].IdEvent)
                                    {
                                        kv.Value.Event = _apbInfo[kv.Key].Event;
                                    }
                                    else
                                    {
                                        kv.Value.Event = null;
                                    }
                                }
                            }

                            foreach (KeyValuePair<int, APS400nAdministrator.Core.UserAntipassbackInfo> kv in curAPBInfo)
                            {
                                // Loads each missing event. IsTaApbEvent and IdTaStatus are copied
                                // only onto freshly loaded events.
                                if (kv.Value.Event == null)
                                {
                                    kv.Value.Event = _database.GetArchiveEvent(kv.Value.IdEvent);
                                    kv.Value.Event.IsTaApbEvent = kv.Value.IsTaApbEvent;
                                    kv.Value.Event.IdTaStatus = kv.Value.IdTaStatus;
                                }
                            }

                            IDAreaHWRuleCollection ahwrCol = null;

                            // The hardware rule table is needed only when there are entries to
                            // filter and a workplace limits the areas.
                            if (curAPBInfo.Count > 0 && assignedAreaIDs != null)
                            {
                                ahwrCol = _database.LoadIDAreaHWRuleCollection();
                            }
                            
                            // zpracuj data z databaze
                            List<APS400nAdministrator.Core.UserAntipassbackInfo> apbInfo2 = (from x in curAPBInfo
                                                                                       select x.Value
                                                    ).OrderByDescending(x => x.Event.EventDateTime)
                                                    .ThenBy(x => x.Event.PersonText).ToList();
                            
                            if (ahwrCol != null)
                            {
                                for (int i = 0; i < apbInfo2.Count; i++)
                                {
                                    // TA antipassback entries are never filtered. Any other entry
                                    // stays only if some rule matches its controller and reader
                                    // addresses and that rule's area is assigned.
                                    if (!apbInfo2[i].IsTaApbEvent)
                                    {
                                        bool bFound = false;
                                        for (int j = 0; j < ahwrCol.Count; j++)
                                        {
                                            if (apbInfo2[i].Event.ControllerAddress == ahwrCol[j].HWController && apbInfo2[i].Event.ModuleAddress == ahwrCol[j].HWReader && assignedAreaIDs.Contains(ahwrCol[j].IdArea))
                                            {
                                                bFound = true;
                                                break;
                                            }
                                        }

                                        if (!bFound)
                                        {
                                            // Decrementing i keeps the next element, which has
                                            // shifted into position i, from being skipped.
                                            apbInfo2.RemoveAt(i);
                                            i--;
                                        }
                                    }
                                }
                            }

                            // Raised on every successful poll with the full filtered list, not
                            // only when the list changed.
                            if (ApbStatusChanged != null) { 
                                ApbStatusChanged(this, apbInfo2);
                            }

                            // The unfiltered set is kept, so filtered-out entries still reuse
                            // their loaded events in the next poll.
                            _apbInfo = curAPBInfo;
                            
                            
                        }
                    }
                    catch (System.Threading.ThreadAbortException ex)
                    {
                        // Cancels the abort from Close so the loop can reach the _close check and
                        // set _closed.
                        System.Threading.Thread.ResetAbort();
                        
                    }
                    catch (Exception ex)
                    {
                        // The previous snapshots stay in place, so the next successful poll is
                        // compared with the last good one.
                        if (SqlConnectionFailed!=null)
                            SqlConnectionFailed(this,EventArgs.Empty);
                    }
                }

                // Checked after the poll, so a poll that has started always finishes before the
                // loop ends.
                if (_close) { 
                    break;
                }

                if (_firstRead)
                {
                    _firstRead = false;
                    System.Threading.Thread.Sleep(1);
                }
                else
                {
                    System.Threading.Thread.Sleep(50);
                }

                
            }

            // Lets Close stop waiting without aborting the thread.
            _closed = true;
            
        }
       

    }
}
