/*
 * Keeps a shared append-only text log, access.log in the configured batches directory, with one
 * comma-separated line per event: event ID, user, machine, process ID, operation and batch ID.
 * LoadEventsFile must run first, because it resolves the path and records this session's user,
 * machine and process; without a path every public method returns its failure value. AddRecord
 * reads the last line to number the next event, GetCurrentEventID returns that last ID, and
 * EventsUpdatedElsewhere scans backward for newer events on the same batch written by another
 * session. All three refill the same parallel lists through GetMostRecentRecordsToCondition.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DbScanner.Helpers;
using System.Windows.Forms;
using System.Diagnostics;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;

namespace DbScanner.BusinessEntities
{
    public class EventsFile
    {
        //Functions NOT meant for parallel execution
        //AddRecord
        //EventsUpdatedElsewhere
        //GetCurrentEventID
        //LoadEventsFile

        #region Variable declaration
        private string _fileName;

        /// <summary>
        /// Parallel lists: index i in each list belongs to the same parsed line, and SaveEvent
        /// keeps them in step. They are cleared on every scan, so they only describe the latest
        /// query.
        /// </summary>
        private List<string> _colUserNames = new List<string>();
        private List<string> _colMachines = new List<string>();
        private List<int> _colEventIDs = new List<int>();
        private List<int> _colProcessIDs = new List<int>();
        private List<string> _colOperations = new List<string>();
        private List<string> _colBatchIDs = new List<string>();

        /// <summary>
        /// Identity of this session, set by LoadEventsFile; EventIDConditional compares lines
        /// against it so this process's own events are not saved.
        /// </summary>
        private string _locUserName;
        private string _locMachineName;
        private int _locProcessId;
        #endregion

        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// If the batch directory lookup fails, _fileName keeps its previous value, which is null
        /// on a fresh instance, so later calls fail early.
        /// </summary>
        public void LoadEventsFile(string lRegArea)
        {            
            SetFileName(lRegArea);
            SetLocalEnvVars();
            ResetCollections();
        }

        /// <summary>
        /// Returns Last Event ID if success, zero for an empty file and -1 if fail
        /// </summary>
        /// <returns></returns>
        public int GetCurrentEventID()
        {
            if (string.IsNullOrEmpty(_fileName))
                return -1;

            int lLastEventID = 0;
            // Maps the scan result: an unparsable last line (0) gives -1, an exception (-1) gives
            // 0, and a newly created or empty file gives 0 through the empty-list case.
            int lRetVal = GetMostRecentRecordsToCondition(_fileName, true, 0, "");
            if (lRetVal == 0)
            {
                //failure
                lLastEventID = -1;
            }
            else if (lRetVal == -1)
            {
                lLastEventID = 0;
            }
            else if (_colEventIDs.Count == 0)
            { 
                //empty file
                lLastEventID = 0;
            }
            else
            {
                lLastEventID = _colEventIDs[0];
            }

            return lLastEventID;
        }

        #region WF Sync functions


        /// <summary>
        /// Returns 1 if there are newer eventids that meets criteria, 0 if there are none and a negative value if failed
        /// </summary>
        /// <param name="lEventID"></param>
        /// <returns></returns>
        public int EventsUpdatedElsewhere(int lEventID, string strBatchID)
        {
            if (string.IsNullOrEmpty(_fileName))
                return -1;

            // Event 0 means the caller knows no event yet, so nothing is reported as newer;
            // negative IDs are rejected with -3.
            if (lEventID == 0)
                return 0;

            if (lEventID < 0)
                return -3;

            int lUpdatedSinceCurrentEvent = 0;
            // Maps the backward scan: an exception (-1) gives -1; an unparsable line or reaching
            // an older ID before lEventID (0) gives -2; otherwise 1 if a matching line was saved,
            // else 0. Example: the caller is at 10 and the file ends with 10, 11, 12, where 12
            // came from another machine on this batch; 12 and 11 continue, 10 stops the scan, one
            // event is saved, and the result is 1.
            int lRetVal = GetMostRecentRecordsToCondition(_fileName, false, lEventID, strBatchID);
            if (lRetVal == -1)
            {
                //failure
                lUpdatedSinceCurrentEvent = -1;
            }
            else if (lRetVal == 0)
            {
                lUpdatedSinceCurrentEvent = -2;
            }
            else if (_colEventIDs.Count == 0)
            {
                lUpdatedSinceCurrentEvent = 0;
            }
            else
            {
                lUpdatedSinceCurrentEvent = 1;
            }

            return lUpdatedSinceCurrentEvent;
        }

        public bool AddRecord(string batchId, string operation)
        {
            if (string.IsNullOrEmpty(_fileName))
                return false;

            string userName = string.Empty;
            string machineName = string.Empty;
            int processId = 0;
            // The identity is read fresh here instead of from the fields captured by
            // LoadEventsFile.
            GetCurrentSessionStatus(ref  userName, ref  machineName, ref  processId);

            int lLastEventID = 0;
            // Only the last line is read. An unparsable last line (0) or an I/O exception (-1)
            // aborts without writing.
            int lRetVal = GetMostRecentRecordsToCondition(_fileName, true, 0, "");
            if (lRetVal == 0 || lRetVal == -1)
            {
                //failure
                return false;
            }
            else if (_colEventIDs.Count == 0)
            {
                // An empty file starts numbering at 1. For example, if
                // the last line is "41,...", the new line gets 42.
                lLastEventID = 1;             
            }
            else
            {
                lLastEventID = _colEventIDs[0];
                lLastEventID++;
            }

            // The layout matches ParseEventData, with the batch ID last so that a batch ID
            // containing commas is rejoined on read. A comma in any earlier field would shift the
            // parsed columns.
            string strData = lLastEventID + "," + userName + "," + machineName + "," +
                processId + "," + operation + "," + batchId;

            // AppendData discards write errors, so true means a write was attempted, not
            // confirmed.
            AppendData(_fileName, strData);
            return true;
        }

        #endregion

        private void SetFileName(string lRegArea)
        {
            string eventfilePath = "";
            DbScannerHelper.DbScannerSetting = lRegArea;
            // DbScannerSetting is static on DbScannerHelper, so this assignment also changes it
            // for any other code that reads it.
            if (!DbScannerHelper.GetBatchDir(ref eventfilePath))
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batches_Directory_Not_Configure"),
                                              MessageFactory.GetString("Create_Lock_File"));
                return;
            }            
            _fileName = Path.Combine(eventfilePath, "access.log");
        }

        private void SetLocalEnvVars()
        {
            _locUserName = DbScannerHelper._username;
            _locMachineName = Environment.MachineName;
            _locProcessId = Process.GetCurrentProcess().Id;
        }

        private void ResetCollections()
        {
            _colUserNames = new List<string>();
            _colMachines = new List<string>();
            _colEventIDs = new List<int>();
            _colProcessIDs = new List<int>();
            _colOperations = new List<string>();
            _colBatchIDs = new List<string>();
        }

        /// <summary>
        /// Returns 1 on success; 0 when a line cannot be parsed, or when an event older than
        /// lEventID is met before lEventID itself; and -1 on any exception, after clearing the
        /// lists again. The lists are reset first so that results never mix across calls.
        /// </summary>
        private int GetMostRecentRecordsToCondition(string fileName, bool bLastEventOnly, int lEventID, string batchId)
        {
            int lRetVal = 0;
            ResetCollections();

            try
            {
                if (!File.Exists(_fileName))
                {
                    // A missing log is created empty and its handle is closed at once; this counts
                    // as success with no events.
                    File.Create(_fileName).Close();
                }
                else
                {
                    string[] aFileData = File.ReadAllLines(fileName);
                    if (aFileData != null && aFileData.Length > 0)
                    {
                        if (bLastEventOnly)
                        {
                            //just pick up the last record
                            string strExtraction = aFileData[aFileData.Length - 1];
                            // In last-only mode lEventID and batchId are ignored, because only the
                            // final line is needed for numbering.
                            if (!RecordEvent(strExtraction))
                                return 0;
                        }
                        else
                        {
                            int lConditionCheck = -1;
                            //have to retrieve newer Events only
                            for (int i = (aFileData.Length - 1); i >= 0; i--)
                            {
                                lConditionCheck = EventIDConditional(aFileData[i], lEventID, batchId);
                                if (lConditionCheck > 0)
                                    continue;
                                else if (lConditionCheck == -1)
                                    return 0;
                                else if (lConditionCheck == 0)
                                    break;
                            }
                        }                        
                    }
                }
                lRetVal = 1;
            }
            catch
            {
                ResetCollections();
                lRetVal = -1;
            }

            return lRetVal;
        }

        /// <summary>
        /// Classifies one line against the caller's event: 1 if newer (the scan continues), 0 if
        /// equal (the scan stops), -1 if older or unparsable (the scan fails). A newer line is
        /// saved only when a different user, machine or process wrote it for the same batch,
        /// comparing text case-insensitively through ToUpper.
        /// </summary>
        private int EventIDConditional(string strExtraction, int lEventIDCurProcess, string strBatchIDCurProcess)
        {
            int lEventID = 0;
            string strUserName = string.Empty;
            string strMachine = string.Empty;
            int lProcessId = 0;
            string strOperation = string.Empty;
            string strBatchID = string.Empty;

            bool bParseResult = ParseEventData(strExtraction, ref  lEventID,
                ref strUserName, ref strMachine, ref  lProcessId, ref strOperation, ref strBatchID);

            int lRetVal = -1;

            if (!bParseResult)
            {
                lRetVal = -1;
            }
            else if (lEventID > lEventIDCurProcess)
            {
                if ((_locUserName.ToUpper() != strUserName.ToUpper()) ||
                    (_locMachineName.ToUpper() != strMachine.ToUpper()) ||
                    (_locProcessId != lProcessId))
                {
                    //only save if Event was caused by another machine, process
                    if (strBatchIDCurProcess.ToUpper() == strBatchID.ToUpper())
                        SaveEvent(lEventID, strUserName, strMachine, lProcessId, strOperation, strBatchID);
                }
                lRetVal = 1;
            }
            else if (lEventID < lEventIDCurProcess)
            {
                //Exit Check
                lRetVal = -1;
            }
            else if (lEventID == lEventIDCurProcess)
            {
                lRetVal = 0;
            }

            return lRetVal;
        }

        private bool RecordEvent(string eventData)
        {
            int lEventID = 0;
            string strUserName = string.Empty;
            string strMachine = string.Empty;
            int lProcessId = 0;
            string strOperation = string.Empty;
            string strBatchID = string.Empty;
            if (ParseEventData(eventData, ref  lEventID,
                ref strUserName, ref strMachine, ref  lProcessId, ref strOperation, ref strBatchID))
            {
                SaveEvent(lEventID, strUserName, strMachine, lProcessId, strOperation, strBatchID);
                return true;
            }

            return false;
        }

        private bool ParseEventData(string strLockData, ref int lEventID, ref string strUserName, ref string strMachine,
          ref int lProcessId, ref string strOperation, ref string strBatchID)
        {
            string[] aLockInfo = strLockData.Split(',');

            // A line with fewer than six fields is rejected; an empty line splits into one element
            // and fails here.
            if (aLockInfo == null || aLockInfo.Length < 6)
                return false;

            // A failed TryParse leaves 0 instead of rejecting the line, so a non-numeric ID reads
            // as event 0.
            Int32.TryParse(aLockInfo[0], out lEventID);
            strUserName = aLockInfo[1];
            strMachine = aLockInfo[2];
            Int32.TryParse(aLockInfo[3], out lProcessId);
            strOperation = aLockInfo[4];

            if (aLockInfo.Length == 6)
            {
                strBatchID = aLockInfo[5];
            }
            else
            {
                // Fields from index 5 onward are joined back with commas, so "7,u,m,42,Open,A,B"
                // yields batch ID "A,B".
                for (int i = 5; i < aLockInfo.Length; i++)
                {
                    if (i == 5)
                        strBatchID = aLockInfo[i];
                    else
                        strBatchID = strBatchID + "," + aLockInfo[i];
                }
            }           

            return true;
        }

        private void SaveEvent(int lEventID, string strUserName, string strMachine, int lProcessId, string strOperation, string strBatchID)
        {
            // All six lists grow together, so one index always refers to one event.
            _colEventIDs.Add(lEventID);
            _colUserNames.Add(strUserName);
            _colMachines.Add(strMachine);
            _colProcessIDs.Add(lProcessId);
            _colOperations.Add(strOperation);
            _colBatchIDs.Add(strBatchID);
        }

        private void AppendData(string fileName, string fileData)
        {
            try
            {
                // Each call opens the file, appends one line and closes it, and any exception is
                // discarded.
                StreamWriter swData = File.AppendText(fileName);
                swData.WriteLine(fileData);
                swData.Close();
            }
            catch
            {
            }
        }

        private void GetCurrentSessionStatus(ref string userName, ref string machineName, ref int processId)
        {
            userName = DbScannerHelper._username;
            machineName = Environment.MachineName;
            processId = Process.GetCurrentProcess().Id;
        }
    }
}
