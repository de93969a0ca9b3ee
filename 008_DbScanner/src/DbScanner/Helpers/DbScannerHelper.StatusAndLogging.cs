using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DbAuditDLL;

using System.Xml.Linq;
using DbCapRemote;
using SyriRia;
using DBQuery.BusinessEntity;
using DbScanner.Properties;
using DBQuery.BusinessLogic;
using DbScanner.BusinessEntities;
using DbArchiveExport;
using Infragistics.Win.UltraWinGrid;
using DbAcquire;
using DbCapCommon;

namespace DbScanner.Helpers
{
    /// <summary>
    /// <p>A helper class to DbScanner which provides with various static methods to Process export and fetch or operate on DbScanner related attributes.</p>
    /// </summary>

    public static partial class DbScannerHelper
    {
        #region Fields

        public static string BatchDeletedFolder = "BatchDeletedFolder";

        public static string BatchExportToDbArchiveFolder = "BatchExportToDbArchiveFolder";

        public static string BatchExportToDbCaptureFolder = "BatchExportToDbCaptureFolder";

        public static string BatchExportedToDbArchiveFolder = "BatchExportedToDbArchiveFolder";

        public static string BatchExportedToDbCaptureFolder = "BatchExportedToDbCaptureFolder";

        public static string DeferredExportFolder = "";

        public static string BatchPrefix = "BatchPrefix";

        public static string BatchScanningFolder = "BatchScanningFolder";

        public static int DbArchivePort = 31417;

        public static string DbArchiveServer = "DbArchiveServer";

        public static string DbCaptureServer = "DbCaptureServer";
        
        public static string DbAuditServer = "";
        
        public static int DbAuditPort = 0;

        public static string DefaultFileImportFolder = "DefaultFileImportFolder";

        public static string DefaultScanProfile = "DefaultScanProfile";

        public static string DefaultScanSource = "DefaultScanSource";

        public static bool EnableRC5Encryption = false;

        public static string ScanProfile1 = "";

        public static string ScanProfile2 = "";

        public static string ScanSource1 = "";

        public static string ScanSource2 = "";

        public static frmProgress progressBar = null;

        /// <summary>
        /// <p>It is internally used to calculate next batch number for a batch.</p>
        /// </summary>
        private static int mNextBatchNumber = 0;

        public static int MakeGroupBy = 0;

        /// <summary>
        /// <p>Used for writing audit movement of DbScanner.</p>
        /// </summary>
        private static DbAuditDLL.AuditClient mDbAuditClient = null;

        public static int NextBatchNumber = 0;

        public static string ProductVersion = "";

        public static string DbScannerSetting = "HKEY_CURRENT_USER\\Software\\Version One\\DbScanner";

        public static string ShowScanProfileOnStartup = "false";

        public static string DefaultSource = "DefaultSource";

        public static string DbScannerLog = "DbScanner.log";

        public static string ErrorLog = "error.log";

        
        public static DbLoginLib.Session m_dblilogon = new DbLoginLib.Session();
        static DBQuery.DataAccess.ServerDAC _serverBC = new DBQuery.DataAccess.ServerDAC();
        static DBQuery.DataAccess.SessionDAC _sessionBC = new DBQuery.DataAccess.SessionDAC();


        static DBQuery.BusinessLogic.DocumentTypeBC _documentTypeBC = new DBQuery.BusinessLogic.DocumentTypeBC();

        /// <summary>
        /// <p>It is to record whether DbScanner is connected to the server DbArchive or not</p>
        /// </summary>
        public static bool isConnectDbArchive = false;

        /// <summary>
        /// <p>It is to fetch the admin level for the current logged in user</p>
        /// </summary>
        public static int m_userAdminLevel = 0;

        static string m_server = "localhost";

        static int m_port = 31450;

        static DbCapCommon.wcfClientService m_wcfconnection = null;
        public static DbCapCommon.Profiles m_profiles = new DbCapCommon.Profiles();

        public static object m_remoteClient = null;

        public static object m_filetransfer = null;
        static DbCapRemote.DbCapClassFactoryDef m_dbcapClassFactory = null;

        static int m_serverVersion = 0;
        static int m_clientVersion = 100;
        static int m_dbliversion = 2;
        static string m_licenseNumber = "";
        static string m_companyName = "";
        static bool m_lineLevelEnabled = false;
        static int m_permissions = 0;

        /// <summary>
        /// <p>If its true, then a connection with the DbCapture is also there else it is not there.</p>
        /// </summary>
        public static bool isConnectDbCapture = true;

        public static string ValidateAction = "";

        public static bool m_CanAccessDbCapture = true;

        /// <summary>
        /// <p>Used to store the attributes Username, Password, Email, AdminLevel which are fetched after the user is successfully validated by the DbLogin.</p>
        /// </summary>
        public static string userXML = "";

        /// <summary>
        /// <p>These are the batch lock file attributes. In case of DbScanner it is stored as C:\DbFileRoom\BatchScanning\account.lck</p>
        /// </summary>
        public static DbScanner.BusinessEntities.LockFile workingBatchLock = new DbScanner.BusinessEntities.LockFile();

        /// <summary>
        /// <p>It is a list of the items in the tool bar.</p>
        /// </summary>
        public static List<OneClickToolbar> oneClickToolbars = new List<OneClickToolbar>();

        /// <summary>
        /// <p>Internally used to check whether DbScanner is in silent mode or not</p>
        /// </summary>
        public static bool isSilentMode = false;

        /// <summary>
        /// <p>It is the folder where the silent mode batches will be searched for.</p>
        /// </summary>
        public static string silentModeBatchDir = "";

        private static List<DbScanner.BusinessEntities.Batch> _batches = new List<DbScanner.BusinessEntities.Batch>();
        private static List<DbScanner.BusinessEntities.ScanProfile> _scanProfiles = new List<DbScanner.BusinessEntities.ScanProfile>();
        #endregion

        #region Methods
        /// <summary>
        /// Works out the state a batch moves to once its current step is done, using the order of
        /// the enabled one-click toolbar items.
        /// </summary>
        public static BatchState GetNextStatus(BatchState currentState)
        {
            int curIndex = -1;

            // Only these four states map to a toolbar step; any other state leaves curIndex at -1
            // and is returned as is.
            switch(currentState)
            {
                case BatchState.Unchecked: //BatchState.Unchecked OR BatchState.Created	
                    curIndex = oneClickToolbars.FindIndex(delegate(OneClickToolbar item) { return item.Name == "tbiScanImage"; });
                    break;
                case BatchState.Reviewed:
                    curIndex = oneClickToolbars.FindIndex(delegate(OneClickToolbar item) { return item.Name == "tbiImageReview"; });
                    break;
                case BatchState.Checked:
                    curIndex = oneClickToolbars.FindIndex(delegate(OneClickToolbar item) { return item.Name == "tbiAdjustDocumentPageCount"; });
                    break;
                case BatchState.Validated:
                    curIndex = oneClickToolbars.FindIndex(delegate(OneClickToolbar item) { return item.Name == "tbiTagValidation"; });
                    break;
            }

            // Choose the next status accroding to the toolbars which are enabled.
            if(curIndex > -1 && curIndex + 1 < oneClickToolbars.Count)
            {
                // Reads the toolbar right after the current step, unless the current step is the
                // last toolbar.
                OneClickToolbar nextToolbar = oneClickToolbars[curIndex+1];
                // Only when export directly follows the current step does the batch jump to
                // Validated; otherwise the state is returned unchanged.
                if(nextToolbar.Name == "tbiExport")
                    return BatchState.Validated;
            }

            // We can't find the next status, and invoker should be changed its status.
            return currentState;
        }

        /// <summary>
        /// Gives the state a batch returns to when it is rolled back one step, based on the steps
        /// its profile requires.
        /// </summary>
        public static BatchState GetPreStatus(DbScanner.BusinessEntities.Batch b)
        {
            BatchState curState = b.State;
            switch(curState)
            {
                // Rolls back to the nearest earlier step that the profile enables: review, then
                // page-count check, then Unchecked.
                case BatchState.Validated:
                    if(b.Profile.ImageReviewRequired)
                        return BatchState.Reviewed;
                    else if(b.Profile.PageCountChecking)
                        return BatchState.Checked;
                    else return BatchState.Unchecked;
                // From Reviewed the only earlier optional step is page-count checking.
                case BatchState.Reviewed:
                    if(b.Profile.PageCountChecking)
                        return BatchState.Checked;
                    else return BatchState.Unchecked;
                // Every other state, Checked and Unchecked included, falls back to Unchecked.
                default:
                    return BatchState.Unchecked;
            }
        }

        /// <summary>
        /// <p>Returns Scanning folder if the folder exists else returns false.</p>
        /// </summary>
        ///
        /// <param name="batchDir">Scanning folder</param>
        public static bool GetBatchDir(ref string batchDir)
        {
            // The ref output is always set to the configured folder (in silent mode the -b folder
            // when given), even when false is returned, so callers can still report the path.
            batchDir = isSilentMode && silentModeBatchDir != "" ? silentModeBatchDir : DbScannerHelper.BatchScanningFolder;

            if(string.IsNullOrEmpty(batchDir) || !Directory.Exists(batchDir))
                return false;

                return true;
        }
        /// <summary>
        /// <p>Returns the profile name from the profile display name.</p>
        /// </summary>
        ///
        /// <param name="displayName">profile displayname</param>
        public static string GetProfileNameByDisplayName(string displayName)
        {
            // Takes the first profile whose display name matches; returns an empty string when
            // none does, and callers must treat that as "not found".
            for (int i =0;i < m_profiles.Count;i++)
            {
                if(m_profiles.GetProfileDisplayName(i) == displayName)
                    return m_profiles.GetProfileName(i);
            }

            // Empty string, not null, signals no match.
            return "";
        }

        /// <summary>
        /// <p>Processes the batches to be exported and converts them to .blob files which will be then exported to DbCapture or DbArchive</p>
        /// </summary>
        /// <remarks>It is asynchronous in nature</remarks>
        ///
        /// <param name="list">List of DocExportInfo class objects</param>
        /// <param name="listDoc">DocExportManager class object</param>
        /// <param name="gvExportList">UltraGrid displaying the list of batches to be exported along with necessary details</param>
        /// <param name="log">Log file object to record the events/ messages triggered during export process.</param>
        public static void ProcessExport(List<DocExportInfo> list, DocExportManager listDoc, UltraGrid gvExportList, Log log)
        {
            // Requires a non-empty list; list[0] throws on an empty one. The batch name is passed
            // by ref to the archive build, which may change it, for example when a batch is split.
            string batch = list[0].Batch;
            bool splitted = false;
            string message = "";

            ReadProfilesLog();
            DbScanner.BusinessEntities.ProfileLog pLog = null;

            List<string> currParent = new List<string>();

            for (int i =0; i < list.Count; i++)
            {
                DirectoryInfo info = new DirectoryInfo(list[i].Folder);

                if(list[i].ServerType == "DbCapture")
                {
                    // Each document gets its own Log beside its batch folder, replacing the log
                    // passed in; the export log file name depends on the target server type.
                    log = new Log(Path.Combine(info.Parent.FullName, "DbCaptureExport.log"));
                    AuditDocumentExportAttempt(list[i]);

                    listDoc.ProcessDocument(list[i], list[i].Batch, info, log);

                    if (list[i].Status == "OK")
                        AuditDocumentExportSuccess(list[i]);
                    else
                        AuditDocumentExportFailure(list[i]);
                }
                else
                {
                    log = new Log(Path.Combine(info.Parent.FullName, "DbArchiveExport.log"));
                    AuditDocumentExportAttempt(list[i]);

                    listDoc.BuildToDbcsblobItem(list[i], ref batch, ref splitted, log);

                    if (list[i].Status == "OK")
                        AuditDocumentExportSuccess(list[i]);
                    else
                        AuditDocumentExportFailure(list[i]);
                }

                //Recalculates the profile count after the document is exported.
                if (list[i].Status == "OK")
                {
                    // A batch with several exported documents is listed once, so the invalid-batch
                    // cleanup below runs at most once per batch.
                    if (!currParent.Contains(list[i].Batch))
                        currParent.Add(list[i].Batch); // To make sure a batch is removed only once

                    pLog = m_profilesLog.GetByBatchName(new List<string>() { list[i].Batch });
                    if (pLog != null)
                    {
                        // Each successful document lowers the profile's active counts by one
                        // document and by its own pages and sides; the exported counts are then
                        // set equal to the active counts, not decremented separately.
                        pLog.ActDoc = pLog.ActDoc - 1;
                        pLog.ActPage = pLog.ActPage - list[i].Pages;
                        pLog.PageSide = pLog.PageSide - list[i].Sides;
                        pLog.ExpDoc = pLog.ActDoc;
                        pLog.ExpPage = pLog.ActPage;
                    }
                }
                #region UI Refresh

                // In silent mode the grid is never touched, so gvExportList may be unused there.
                if (!isSilentMode)
                {
                    // Update the list of batches yet to be exported.
                    gvExportList.DataBind();

                    // scroll the export grid lines.
                    gvExportList.ActiveRowScrollRegion.ScrollRowIntoView(gvExportList.Rows[i]);

                    // repaint the UI
                    gvExportList.Refresh();
                }
                #endregion
            }

            #region Profile Log 

            // Runs after all documents are processed, so a batch is removed from the profile's
            // invalid list only after every document in it has been handled.
            foreach (string b in currParent)
            {
                pLog = m_profilesLog.GetByBatchName(new List<string>() { b });
                if (pLog != null )
                {
                    List<DbScanner.BusinessEntities.InvalidBatch> ilist = pLog.InvalidBatches;
                    DbScanner.BusinessEntities.InvalidBatch found = ilist.Find(delegate(DbScanner.BusinessEntities.InvalidBatch item) { return item.Name == b; });
                    if (found != null)
                    {
                        pLog.InvalidBatches.Remove(found);
                        // The batch count drops only when the batch was found in the invalid list,
                        // so a batch absent from that list leaves ActBatch unchanged.
                        pLog.ActBatch = pLog.ActBatch - 1;
                        pLog.ExpBatch = pLog.ActBatch;
                    }

                    // The profile log is saved even when no invalid batch was removed, so the
                    // per-document count changes above are persisted.
                    DbScannerHelper.SaveProfilesLog(pLog, ref message);
                }
            }
            #endregion

            // Called once after all documents, after the profile log is saved.
            listDoc.ClienUpLast(list);
        }

        #region DbScaner log Section
        /// <summary>
        /// <p>To fetch the error message for a particular field.</p>
        /// </summary>
        /// <param name="s">Error message togetherwith the indexes.</param>
        /// <param name="fieldName">Name of the field</param>
        public static String FormatError(String s, String fieldName)
        {
            // Only text after the first line break is kept, and then only what follows its first
            // colon; a message without a line break keeps all of its text.
            int i = s.IndexOf("\r\n");
            if (!i.Equals(-1))
            {
                // Substring(i) keeps the line break itself, so the colon search covers the rest of
                // the message.
                s = s.Substring(i);
                int j = s.IndexOf(":");
                if (!j.Equals(-1))
                {
                    s = s.Substring(j + 1);
                }
            }

            // Every remaining colon gets the field name put in front of it, e.g. "x:y" with field
            // "Name" becomes "xName: y".
            s = s.Replace(":", fieldName + ": ");
            return s;
        }
        /// <summary>
        /// <p>To write the system log.</p>
        /// </summary>
        /// <param name="filePath">Path where the log will be stored</param>
        /// <param name="strmsg">Message that will be written in the log</param>
        /// <param name="id">Id</param>
        /// <param name="type">Type serverity</param>
        public static void WriteSystemEvent(string filePath, string strmsg, int id, int type)

        {
            // Windows event log entries are written only when the debug registry value is 1; the
            // text log is always written.
            int regKeyDebugObj = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbCaptureExport\\Settings", "debug", (int)0);

            if (regKeyDebugObj == 1)
                DbCapCommon.EventViewer.WriteWindowsEvent(strmsg, "DbCapture", id, type);

            WriteLogFile(filePath, strmsg, type);

        }

        /// <summary>
        /// <p>To write the logs in theredirected foler provided by the user.</p>
        /// </summary>
        /// <param name="filePath">Path where the log will be stored</param>
        /// <param name="msg">Message that will be written in the log</param>
        /// <param name="type">Type serverity</param>
        public static void WriteLogFile(string filePath, string msg, int type)
        {

            if (!string.IsNullOrEmpty(filePath))
            {
                // The file is created outside the try, so a failure to create it throws to the
                // caller, while write failures below are swallowed.
                if (!File.Exists(filePath))//If the file is not there then create one
                {
                    FileStream fsCreateLogFile = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    fsCreateLogFile.Close();
                }
                try//Create the log file and write the start up message
                {
                    string strType = string.Empty;
                    // The values match System.Diagnostics.EventLogEntryType: 1 Error, 2 Warning, 4
                    // Information; any other type leaves the entry type blank.
                    switch (type)
                    {
                        case (int)1://System.Diagnostics.EventLogEntryType.Error:
                            strType = "Error";
                            break;
                        case (int)4:// System.Diagnostics.EventLogEntryType.Information:
                            strType = "Information";
                            break;
                        case (int)2:// System.Diagnostics.EventLogEntryType.Warning:
                            strType = "Warning";
                            break;
                    }
                    // Opens in append mode so earlier entries are kept; each entry starts with a
                    // blank line and ends with a line of asterisks.
                    StreamWriter swWriteToLogFile = new StreamWriter(filePath, true);
                    swWriteToLogFile.WriteLine();
                    swWriteToLogFile.WriteLine("Date/Time     : " + System.DateTime.Now.ToString());
                    swWriteToLogFile.WriteLine("Log Entry Type: " + strType);
                    swWriteToLogFile.WriteLine("Message       : " + msg);
                    swWriteToLogFile.WriteLine("**********************************************************************");
                    swWriteToLogFile.Flush();
                    swWriteToLogFile.Close();
                }
                catch
                {
                }
            }
        }
        #endregion

        #endregion Methods
    }
}
