/*
 * Static helper that holds DbScanner's shared constants and process-wide settings, and sends audit
 * events to an audit client. Every audit method first checks the static audit client and returns
 * true without sending anything when none is set, so auditing is optional. A client is created by
 * ConnectAuditServer or assigned through the DbAuditClient property. Document-level methods find a
 * document's GUID by scanning its fields for one named DocGUID in any case, build a localized
 * message from MessageFactory with an English fallback, and pass both to AddEvent with the source
 * "Scanner" and the current user and environment. Other members forward to RC5 and archive library
 * calls, load per-login scan source and profile settings from the registry, and read defaults from
 * a fixed machine registry key.
 */
using System;
using System.Data;
using System.Text;
using System.Configuration;
using System.Collections.Specialized;
using System.Collections.Generic;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DbCapRemote;
using DbCapCommon;
using DbAcquire;
using DbScanner.BusinessEntities;
using Document = DbScanner.BusinessEntities.Document;
using ProfileLog = DbScanner.BusinessEntities.ProfileLog;

using DbArchiveExport;
using COA.Globalization;
using System.IO;
using System.Drawing.Imaging;
using SyriRia;
using DBQuery.Common;

namespace DbScanner.Helpers
{
    /// <summary>
    /// This class gets all helper functions for DbScanner
    /// </summary>
    public static partial class DbScannerHelper
    {
        # region Constants

        public const string FirstTimeInvoked = "FirstTimeInvoked";
        public const string ApplicationName = "DbScanner";
        /// <summary>
        /// Registry paths used as setting roots; the current-user key holds per-user scanner
        /// settings and the local-machine key holds machine-wide archive settings.
        /// </summary>
        public const string OLD_HKEY_CURRENT_USER = @"HKEY_CURRENT_USER\Software\VB and VBA Program Settings\DbArchive\Main";
        public const string HKEY_CURRENT_USER = @"HKEY_CURRENT_USER\Software\ElviRa\DbScanner";
        public const string HKEY_LOCAL_MACHINE = @"HKEY_LOCAL_MACHINE\SOFTWARE\ElviRa\DbArchive\Main";
        public const string EncryptionLevel = "EncryptionLevel";
        public const string EncryptionWarning = "EncryptionWarning";
        public const string PasswordMin = "0";
        public const string ForceAdjustDocs = "ForceAdjustDocs";
        public const string MakePageDocHeader = "MakePageDocHeader";

        public const string DefaultBatchDeletedFolder = "";
        private const string DB_CS_ARCHIVE_DLL = "DbCSArchive.dll";

        #region Database Table Names

        /// <summary>
        /// Table names for the scanner's local data store, used together with the field name
        /// constants below.
        /// </summary>
        public const string BATCH_TABLE_NAME = "Batch";
        public const string DOCUMENT_TABLE_NAME = "Document";
        public const string PAGE_TABLE_NAME = "Page";
        public const string PROFILE_TABLE_NAME = "Profile";
        public const string DESTINATION_TABLE_NAME = "Destination";

        #endregion

        #region Database Field Names

        public const string PROFILE_ID_F = "ProfileId";
        public const string DESTINATION_ID_F = "DestinationId";
        public const string BATCH_ID_F = "BatchId";
        public const string DOCUMENT_ID_F = "DocumentId";
        public const string PAGE_ID_F = "PageId";
        public const string NAME_F = "Name";
        public const string STATUS_F = "Status";
        public const string SCAN_DATE_TIME_F = "ScanDateTime";
        public const string NUM_OF_DOC_F = "NumOfDoc";
        public const string NUM_OF_PAGE_F = "NumOfPage";
        public const string DESTINATIONS_F = "Destinations";
        public const string REFER_OBJECT_F = "ReferObject";

        #endregion

        /// <summary>
        /// Codes that mark which side of a sheet a page holds; a page with both sides is marked
        /// with the combined code.
        /// </summary>
        public const string FRONT_PAGE_TYPE = "F";
        public const string BACK_PAGE_TYPE = "B";
        public const string FRONT_AND_BACK_PAGE_TYPE = "F/B";
        /// <summary>
        /// Display labels for a batch or document that has just been created, and the prefix for
        /// generated document names.
        /// </summary>
        public const string NEW_BATCH = "NEW BATCH";
        public const string NEW_DOC = "NEW DOC";
        public const string PREFIX_DOC = "Doc";

        #endregion

        #region DBScanner Environment Setting
        /// <summary>
        /// No. of day(s) until a Deleted Batch is removed
        /// </summary>
        public static int DaysRemoveDeletedBatch = 2;
        /// <summary>
        /// No. of day(s) until an exported Batch if removed
        /// </summary>
        public static int DaysRemoveExportedBatch = 7;

        public static int LastNumOfDocEntered = -1;
        public static int MakeThumbnailSizes = 150;
        public static bool MoveDeletedImages = true;
        /// <summary>
        /// 0 : UnCheck
        /// 1 : Check
        /// 2 : Default setting, has not yet been set
        /// </summary>
        public static int ShowTagData = 2;
        /// <summary>
        /// 0 : UnCheck
        /// 1 : Check
        /// 2 : Default setting, has not yet been set
        /// </summary>
        public static int ShowThumbnails = 2;
        /// <summary>
        /// 0 : UnCheck
        /// 1 : Check
        /// 2 : Default setting, has not yet been set
        /// </summary>
        public static int ShowFrontAndBackSide = 2;
        /// <summary>
        /// Turns on extra features to support document scanning where the first page is always
        /// a front side of a document, and the second page is always the back side of the document.
        /// default to false because this is a special case and shouldn't be the default for everyone
        /// </summary>
        public static bool ValidationStation = false;

        #endregion

        #region Database connection string
        /// <summary>
        /// User name and environment name that every audit event carries, so they should be set
        /// before any event is sent.
        /// </summary>
        public static string m_username;
        public static string m_currEnvironment;

        /// <summary>
        /// Process-wide connection state shared by all callers of this static class.
        /// </summary>
        public static Session _session;

        public static Server Server;
        public static int _serverVersionNo;
        public static int _hServer;
        public static string _serverName;
        public static int _serverPort;
        public static string _username;

        # endregion

        #region Helper Functions
        
        #region Tramsform global static lists into lists instances tied to instances of this library
        /// <summary>
        /// Global DocumentSet list.
        /// </summary>
        private static DocumentSets _globalDocumentSetList = null;
        /// <summary>
        /// Local DocumentSet list.
        /// </summary>
        private static DocumentSets _localDocumentSetList = null;
        #endregion

        /// <summary>
        /// Shared profile log created once per process.
        /// </summary>
        public static ProfilesLog m_profilesLog = new ProfilesLog();

        /// <summary>
        /// Gets the next Batch Number
        /// </summary>
        public static int iNextBatchNumber 
        { 
            // Returns the current value and then advances it, so each read hands out a new number.
            // For example, after setting it to 5, the first read gives 5 and the next gives 6.
            get { return mNextBatchNumber++; } 
            set { mNextBatchNumber = value; } 
        }

        /// <summary>
        /// Name-to-value parameter store kept for the whole process.
        /// </summary>
        private static StringDictionary Parameters;

        #region Scanner Board Server info

        /// <summary>
        /// Scanner Board Server port
        /// </summary>
        public static int DbCapturePort;

        #endregion

        public static int m_handleServer;

        /// <summary>
        /// Starts as an empty string, meaning no scan source has been chosen yet.
        /// </summary>
        public static string m_ActiveScanSource = "";

        #endregion

        # region DLL Imports

        // shell32's SHGetFolderPath answered by .NET (a CSIDL is the Environment.SpecialFolder of the same number);
        // Mono has no common documents folder, so there the user's documents folder stands in for it.
        private static int SHGetFolderPath(
            IntPtr hwndOwner,
            int nFolder, IntPtr hToken,
            uint dwFlags, [Out] StringBuilder pszPath)
        {
            // The folder number is cast straight to Environment.SpecialFolder, so callers must
            // pass a number that enum defines.
            string path = Environment.GetFolderPath((Environment.SpecialFolder)nFolder);
            // When the requested folder path is empty, the user's documents folder is appended
            // instead, so pszPath always gets a path and the method always returns 0.
            pszPath.Append(path.Length > 0 ? path : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            return 0;
        }

        // The RC5.dll and DbCSArchive.dll functions are answered by the managed stand-ins in stubs/RC5 and stubs/DbArchive.
        private static int RC5Create(string passPhrase, int bufLen) { return RC5.RC5Api.RC5Create(passPhrase, bufLen); }

        private static int RC5Destroy(int rc5) { return RC5.RC5Api.RC5Destroy(rc5); }

        private static int RC5CreateTestPattern(int rc5, string fileName) { return RC5.RC5Api.RC5CreateTestPattern(rc5, fileName); }

        private static int RC5VerifyTestPattern(int rc5, string fileName) { return RC5.RC5Api.RC5VerifyTestPattern(rc5, fileName); }

        private static int RC5EncryptFile(int rc5, string inpFile, string outFile) { return RC5.RC5Api.RC5EncryptFile(rc5, inpFile, outFile); }

        private static int RC5DecryptFile(int rc5, string inpFile, string outFile) { return RC5.RC5Api.RC5DecryptFile(rc5, inpFile, outFile); }

        /// <summary>
        /// Forwards a field validity test to DBCSArchiveLib, which writes its text into buf.
        /// </summary>
        unsafe private static int _TestFieldValidEx(int rfs, int n, string fieldValue,
            int useDisplayNames, StringBuilder buf) { return DBCSArchiveLib.TestFieldValidEx(rfs, n, fieldValue, useDisplayNames, buf); }

        /// <summary>
        /// This and the following wrappers pass their arguments straight to DBCSArchiveLib and
        /// return its result unchanged.
        /// </summary>
        unsafe public static int GetCachedDocumentTypeN(int n) { return DBCSArchiveLib.GetCachedDocumentTypeN(n); }

        unsafe public static int DbCSGetDocumentTypeName(int typeHandle, StringBuilder buffer, int bufferLen) { return DBCSArchiveLib.DbCSGetDocumentTypeName(typeHandle, buffer, bufferLen); }

        unsafe public static int DbCSLookup(int connection, string resultFileName, string tagBuffer, int cmd) { return DBCSArchiveLib.DbCSLookup(connection, resultFileName, tagBuffer, cmd); }

        unsafe public static int DbCSHasServerDefFile(int connection, string tableName) { return DBCSArchiveLib.DbCSHasServerDefFile(connection, tableName); }

        #endregion

        #region Auditing
        public static DbAuditDLL.AuditClient DbAuditClient
        {
            get
            {
                // Every read through this property sets the client's connect timeout to 5 before
                // returning it; a null client is returned as is.
                if (mDbAuditClient!=null)
                    mDbAuditClient.AuditConnectTimeout = 5;
                return mDbAuditClient;
            }
            set
            {
                mDbAuditClient = value;
            }
        }

        public static bool ConnectAuditServer()
        {
            // With no audit server name configured, no client is made and false is returned, so
            // the audit methods stay disabled.
            if (string.IsNullOrEmpty(DbAuditServer))
                return false;
            // Assigning through the property replaces any previous client; port and server come
            // from static settings.
            DbAuditClient = new DbAuditDLL.AuditClient(
                DbAuditServer,
                DbAuditPort,
                0
                );
            if (DbAuditClient != null)
                return true;
            else
                return false;
        }

        public static bool AuditMessage(DbAuditDLL.AuditClient.ActionTypes at, string msg, string docGUID, string payload)
        {
            // This and the other audit methods read the backing field directly, so reading them
            // does not touch the timeout set by the property getter.
            if (mDbAuditClient == null)
                return true;
            // Arguments are passed to AddEvent in a fixed order: message type, time, source, user,
            // computer, action, sub-type, app data, environment, message, document GUID and
            // payload.
            return mDbAuditClient.AddEvent(
                global::DbAuditServer.MessageType.Info,
                DateTime.Now,
                "Scanner",
                m_username,
                null, // computer
                at,
                null,
                null,
                m_currEnvironment,
                msg,
                docGUID,
                payload);
        }
        /// <summary>
        /// Same event as the overload above, sent without a payload.
        /// </summary>
        public static bool AuditMessage(DbAuditDLL.AuditClient.ActionTypes at, string msg, string docGUID)
        {
            if (mDbAuditClient == null)
                return true;
            return mDbAuditClient.AddEvent(
                global::DbAuditServer.MessageType.Info,
                DateTime.Now,
                "Scanner",
                m_username,
                null, // computer
                at,
                null,
                null,
                m_currEnvironment,
                msg,
                docGUID,
                null);
        }
        /// <summary>
        /// Like the first overload, but also fills the sub-type slot.
        /// </summary>
        public static bool AuditMessage(DbAuditDLL.AuditClient.ActionTypes at, string subType, string msg, string docGUID, string payload)
        {
            if (mDbAuditClient == null)
                return true;
            return mDbAuditClient.AddEvent(
                global::DbAuditServer.MessageType.Info,
                DateTime.Now,
                "Scanner",
                m_username,
                null, // computer
                at,
                subType,
                null,
                m_currEnvironment,
                msg,
                docGUID,
                payload);
        }
        /// <summary>
        /// Shortcut that records a plain user action.
        /// </summary>
        public static bool AuditMessage(string msg, string docGUID)
        {
            return DbScannerHelper.AuditMessage(
                DbAuditDLL.AuditClient.ActionTypes.UserAction,
                msg,
                docGUID);
        }
        /// <summary>
        /// The action chosen by the caller is recorded, while the payload slot is always sent as
        /// null.
        /// </summary>
        public static bool AuditPreEvent(string msg, string docGUID, DbAuditDLL.AuditClient.ActionTypes action, string payload)
        {
            if (mDbAuditClient == null)
                return true;
            return mDbAuditClient.AddEvent(
                global::DbAuditServer.MessageType.Info,
                DateTime.Now,
                "Scanner",
                m_username,
                null, // computer
                action,
                null,
                null,
                m_currEnvironment,
                msg,
                docGUID,
                null);
        }
        /// <summary>
        /// Records the outcome event with no sub-action; the payload slot is sent as null.
        /// </summary>
        public static bool AuditPostEvent(string msg, string docGUID, DbAuditDLL.AuditClient.ActionTypes action, string payload)
        {
            if (mDbAuditClient == null)
                return true;
            return mDbAuditClient.AddEvent(
                global::DbAuditServer.MessageType.Info,
                DateTime.Now,
                "Scanner",
                m_username,
                null, // computer
                action,
                null,
                null,
                m_currEnvironment,
                msg,
                docGUID,
                null);
        }
        /// <summary>
        /// Passes subAction into the sub-type slot, which the export result methods use for
        /// "ToCapture" or "ToArchive".
        /// </summary>
        public static bool AuditPostEvent(string msg, string docGUID, DbAuditDLL.AuditClient.ActionTypes action, string subAction, string payload)
        {
            if (mDbAuditClient == null)
                return true;
            return mDbAuditClient.AddEvent(
                global::DbAuditServer.MessageType.Info,
                DateTime.Now,
                "Scanner",
                m_username,
                null, // computer
                action,
                subAction,
                null, // app data
                m_currEnvironment,
                msg,
                docGUID,
                null);
        }
        public static bool AuditDocumentExportAttempt(DocExportInfo di)
        {
	        // Returns true whether or not a client exists; no event is sent.
	        if (mDbAuditClient == null )
		        return true;

            return true;
        }

        public static bool AuditDocumentExportResult(DbAuditDLL.AuditClient.ActionTypes at, string subAction, DocExportInfo di, string msg)
        {
	        if (mDbAuditClient == null )
		        return true;
            // A null export info counts as failure only while auditing is active; with no client
            // the method has already returned true.
            if (di == null)
                return false;
            // Only the first tag named DocGUID in any case is used, and its result is returned at
            // once. If no such tag exists, nothing is logged and true is returned.
            for (int i=0;i<di.Tags.Tags.Count;i++)
            {
                if (di.Tags.Tags[i].Name.Equals("DocGUID",StringComparison.InvariantCultureIgnoreCase))
                {
                    return DbScannerHelper.AuditPostEvent(
                        msg,
                        di.Tags.Tags[i].Value,
                        at,
                        subAction,
                        null
                        );
                }
            }
            return true;
        }

        public static bool AuditDocumentExportSuccess(DocExportInfo di)
        {
            // di is read for the message before any null test, so callers must pass a non-null
            // value here.
            String msg = String.Format((MessageFactory.GetString("AUDIT_DOC_EXPORT_SUCCESS",
                "Exported document {0} in batch {1}")),
                di.DocumentName, di.Batch);

            // Ordinal, case-sensitive match: only the exact text "DbCapture" gives the "ToCapture"
            // sub-action; any other server type, null included, is logged as "ToArchive".
            if (di.ServerType == "DbCapture")
            {
                return DbScannerHelper.AuditDocumentExportResult(
                    DbAuditDLL.AuditClient.ActionTypes.ExportSuccess,
                    "ToCapture",
                    di,
                    msg);
            }
            else
            {
                return DbScannerHelper.AuditDocumentExportResult(
                    DbAuditDLL.AuditClient.ActionTypes.ExportSuccess,
                    "ToArchive",
                    di,
                    msg);
            }
        }

        public static bool AuditDocumentExportFailure(DocExportInfo di)
        {
	        // Mirrors AuditDocumentExportSuccess, with the failure action and message.
	        String msg = String.Format( (MessageFactory.GetString("AUDIT_DOC_EXPORT_FAILURE",
                        "Failed to export document {0} in batch {1}")),
                        di.DocumentName, di.Batch);

            if (di.ServerType == "DbCapture")
            {
                return DbScannerHelper.AuditDocumentExportResult(
                    DbAuditDLL.AuditClient.ActionTypes.ExportFailure,
                    "ToCapture",
                    di,
                    msg);
            }
            else
            {
                return DbScannerHelper.AuditDocumentExportResult(
                    DbAuditDLL.AuditClient.ActionTypes.ExportFailure,
                    "ToArchive",
                    di,
                    msg);
            }
        }
        /// <summary>
        /// Returns the first DocGUID field's default value. It returns an empty string when
        /// auditing is off, when d is null, or when no field matches.
        /// </summary>
        public static string FindAuditGUID(Document d)
        {
	        if (mDbAuditClient == null )
		        return "";
            if (d == null)
                return "";
            for (int i=0;i<d.DestinationFields.Count;i++)
            {
                if (d.DestinationFields[i].FieldName.Equals("DocGUID",StringComparison.InvariantCultureIgnoreCase))
                {
                    return d.DestinationFields[i].DefaultValue;
                }
            }
            return "";
        }
        /// <summary>
        /// Sends the event only for the first DocGUID field found. A document with no such field
        /// sends nothing and still returns true.
        /// </summary>
        public static bool AuditDocumentMessage(
            DbAuditDLL.AuditClient.ActionTypes at, 
            Document d,
            string msg)
        {
	        if (mDbAuditClient == null )
		        return true;
            if (d == null)
                return false;
            for (int i=0;i<d.DestinationFields.Count;i++)
            {
                if (d.DestinationFields[i].FieldName.Equals("DocGUID",StringComparison.InvariantCultureIgnoreCase))
                {
                    return DbScannerHelper.AuditMessage(
                        at,
                        msg,
                        d.DestinationFields[i].DefaultValue
                        );
                }
            }
            return true;
        }
        /// <summary>
        /// Records the message as a user action.
        /// </summary>
        public static bool AuditDocumentMessage(
            Document d,
            string msg)
        {
            return AuditDocumentMessage(
                    DbAuditDLL.AuditClient.ActionTypes.UserAction,
                    d,
                    msg);
        }
        public static bool AuditDocumentValidation(Batch b, Document d)
        {
            // The null checks come before the message is built because both names are read.
            if (d == null || b == null)
                return false;
            String msg = String.Format((MessageFactory.GetString("AUDIT_DOC_VALIDATION",
                    "Document {0} in batch {1} has been marked as valid")),
                    d.Name, b.Name);
            return DbScannerHelper.AuditDocumentMessage(d, msg);
        }
        
        /// <summary>
        /// d.ParentBatch is read without a null test, so the document must belong to a batch.
        /// </summary>
        public static bool AuditDocumentRename(Document d, string oldName)
        {
            if (d == null )
                return false;
            DbScanner.BusinessEntities.Batch b = d.ParentBatch;
            String msg = String.Format( (MessageFactory.GetString("AUDIT_DOC_RENAME",
                    "Document {0} in batch {1} has been renamed to {2}")),
                    oldName, b.Name, d.Name);
            return AuditDocumentMessage(d, msg);
        }
        
        /// <summary>
        /// Recorded as a Deletion action instead of the default user action.
        /// </summary>
        public static bool AuditDocumentDelete(Document d)
        {
            if (d == null)
                return false;
            DbScanner.BusinessEntities.Batch b = d.ParentBatch;
            String msg = String.Format((MessageFactory.GetString("AUDIT_DOC_DELETE",
                    "Document {0} in batch {1} has been deleted")),
                    d.Name, b.Name);
            return AuditDocumentMessage(DbAuditDLL.AuditClient.ActionTypes.Deletion,
                d, msg);
        }
        
        public static bool AuditDocumentAppend(Document d)
        {
            if (d == null)
                return false;
            DbScanner.BusinessEntities.Batch b = d.ParentBatch;
            String msg = String.Format((MessageFactory.GetString("AUDIT_DOC_APPEND",
                    "Appending page to document {0} in batch {1}")),
                    d.Name, b.Name);
            return AuditDocumentMessage(d, msg);
        }
        
        /// <summary>
        /// The page must have a parent document, and that document must have a parent batch, since
        /// both names are read.
        /// </summary>
        public static bool AuditPageDelete(DbScanner.BusinessEntities.Page p)
        {
        	if (p == null)
                return false;
            DbScanner.BusinessEntities.Document d = p.ParentDocument;
            DbScanner.BusinessEntities.Batch b = d.ParentBatch;
            String msg = String.Format((MessageFactory.GetString("AUDIT_DOC_PAGE_DELETE",
                    "Document {0} in batch {1} has had page {2} deleted")),
                    d.Name, b.Name, p.Name);
            return AuditDocumentMessage(d, msg);
        }
        
        /// <summary>
        /// Logs two events: a Deletion on the relegated document and a Relegate on the document
        /// that receives it.
        /// </summary>
        public static bool AuditRelegateDocument(Document docToRelegate, Document destDoc)
        {
            String msg;
            string srcGUID = "";
	        if (mDbAuditClient == null )
		        return true;
	        if (docToRelegate == null || destDoc == null)
		        return false;

            // The loop does not stop at the first match, so each DocGUID field sends its own
            // Deletion event and srcGUID keeps the last match. The batch named in this message is
            // taken from destDoc.
            for (int i = 0; i < docToRelegate.DestinationFields.Count; i++)
            {
                if (docToRelegate.DestinationFields[i].FieldName.Equals("DocGUID", StringComparison.InvariantCultureIgnoreCase))
                {
                    srcGUID = docToRelegate.DestinationFields[i].DefaultValue;
                    msg = String.Format((MessageFactory.GetString("AUDIT_DOC_RELEGATE_SRC",
                            "Document {0} in batch {1} will be deleted due to being relegated")),
                            docToRelegate.Name, destDoc.ParentBatch.Name);
                    AuditMessage(
                       DbAuditDLL.AuditClient.ActionTypes.Deletion,
                       msg,
                       srcGUID);
                }
            }
            // Only the first DocGUID on the destination is used, and its result is returned. If
            // the source had no DocGUID, srcGUID stays empty and the message shows "{}"; with a
            // source GUID of abc it shows "{abc}".
            for (int i=0;i<destDoc.DestinationFields.Count;i++)
            {
                if (destDoc.DestinationFields[i].FieldName.Equals("DocGUID",StringComparison.InvariantCultureIgnoreCase))
                {
                    msg = String.Format((MessageFactory.GetString("AUDIT_DOC_RELEGATE_DEST",
                            "Document {0} {3} relegated to {1} in batch {2}")),
                            docToRelegate.Name, destDoc.Name, destDoc.ParentBatch.Name, "{" + srcGUID + "}");
                    return AuditMessage(
                       DbAuditDLL.AuditClient.ActionTypes.Relegate,
                       msg,
                       destDoc.DestinationFields[i].DefaultValue);
                }
            }
            return true;
        }
        
        /// <summary>
        /// Logs up to three events: a Relegate on the old document, then a Create and a
        /// Modification on the new one. p is only checked for null.
        /// </summary>
        public static bool AuditPromoteToDocument(DbScanner.BusinessEntities.Page p, Document oldDoc, Document newDoc)
        {
            String msg;
            string srcGUID = "";
            string destGUID = "";
            if (mDbAuditClient == null)
                return true;
            if (p == null || oldDoc == null || newDoc == null)
                return false;
            // This runs first so the new document's GUID is known for the old document's payload;
            // with no break, the last matching field wins.
            for (int i = 0; i < newDoc.DestinationFields.Count; i++)
            {
                if (newDoc.DestinationFields[i].FieldName.Equals("DocGUID", StringComparison.InvariantCultureIgnoreCase))
                {
                    destGUID = newDoc.DestinationFields[i].DefaultValue;
                }
            }
            for (int i = 0; i < oldDoc.DestinationFields.Count; i++)
            {
                if (oldDoc.DestinationFields[i].FieldName.Equals("DocGUID", StringComparison.InvariantCultureIgnoreCase))
                {
                    srcGUID = oldDoc.DestinationFields[i].DefaultValue;
                    msg = String.Format((MessageFactory.GetString("AUDIT_DOC_PROMOTE_SRC",
                            "Document {0} in batch {1} had pages removed to create document {2}")),
                            oldDoc.Name, oldDoc.ParentBatch.Name, newDoc.Name);
                    // Payload links the old document's event to the new document, for example
                    // "<DestGUID>abc</DestGUID>".
                    string payload = "<DestGUID>" + destGUID + "</DestGUID>";
                    AuditMessage(
                       DbAuditDLL.AuditClient.ActionTypes.Relegate,
                       msg,
                       srcGUID,
                       payload);
                }
            }
            for (int i = 0; i < newDoc.DestinationFields.Count; i++)
            {
                if (newDoc.DestinationFields[i].FieldName.Equals("DocGUID", StringComparison.InvariantCultureIgnoreCase))
                {
                    msg = String.Format((MessageFactory.GetString("AUDIT_DOC_PROMOTE_DEST",
                            "Created document {0} from part of document {1} {3} in batch {2}")),
                            newDoc.Name, oldDoc.Name, oldDoc.ParentBatch.Name, "{" + srcGUID + "}");
                    // The Create event's result is ignored; only the Modification event that
                    // follows decides the return value.
                    AuditMessage(
                       DbAuditDLL.AuditClient.ActionTypes.Create,
                       msg,
                       newDoc.DestinationFields[i].DefaultValue);
                    // Payload points back to the source, for example "<SrcGUID>xyz</SrcGUID>".
                    string payload = "<SrcGUID>" + srcGUID + "</SrcGUID>";
                    return AuditMessage(
                       DbAuditDLL.AuditClient.ActionTypes.Modification,
                       msg,
                       newDoc.DestinationFields[i].DefaultValue,
                       payload);
                }
            }
            return true;
        }
        
        public static bool AuditDocumentInvalidate(Batch b, Document d)
        {
            if (d == null || b == null)
                return false;
            String msg = String.Format((MessageFactory.GetString("AUDIT_DOC_INVALIDATE",
                    "Document {0} in batch {1} has had its valid status removed")),
                    d.Name, b.Name);
            return DbScannerHelper.AuditDocumentMessage(d, msg);
        }
        
        public static bool AuditBatchMoveToExport(DbScanner.BusinessEntities.Batch b)
        {
	        if (mDbAuditClient == null )
		        return true;
            if (b == null)
                return false;
	        // Sent with sub-type "MoveToExport" and no document GUID or payload. Its result is
	        // ignored, and true is always returned once the batch is non-null.
	        DbScannerHelper.AuditMessage(DbAuditDLL.AuditClient.ActionTypes.ActivityStart, "MoveToExport", "Moving batch " + b.Name + " to export area",null,null);
	        return true;
        }
        
        public static bool AuditScanPages(bool rescan, System.Collections.Generic.List<DbAcquire.Page> pages)
        {
            String actionText;
            string pagePayload = "";
            int frontPages = 0;
            int backPages = 0;
            int frontDiscarded = 0;
            int backDiscarded = 0;
            // An empty list returns true before the null test, so only a null list, with auditing
            // on, returns false.
            if (mDbAuditClient == null || (pages != null && pages.Count==0) )
                return true;
            if (pages == null)
                return false;
            foreach (DbAcquire.Page p in pages)
            {
                // A discarded side is counted as discarded even if it has a file name; a side is
                // counted as scanned only if it is not discarded and its file name is non-empty. A
                // page with neither adds to no side count.
                if (p.FrontDiscarded)
                    frontDiscarded++;
                else if (!String.IsNullOrEmpty(p.FrontFileName))
                    frontPages++;
                if (p.BackDiscarded)
                    backDiscarded++;
                else if (!String.IsNullOrEmpty(p.BackFileName))
                    backPages++;
            }
            // For example, 3 pages, each with a kept front and a discarded back, on a first scan
            // give Count 3, FrontCount 3, BackCount 0, FrontDiscarded 0, BackDiscarded 3 and
            // Rescan 0.
            pagePayload = "<ScanPages>" +
                "<Count>" + pages.Count + "</Count>" +
                "<FrontCount>" + frontPages + "</FrontCount>" +
                "<BackCount>" + backPages + "</BackCount>" +
                "<FrontDiscarded>" + frontDiscarded + "</FrontDiscarded>" +
                "<BackDiscarded>" + backDiscarded + "</BackDiscarded>" +
                "<Rescan>" + ((rescan)?1:0) + "</Rescan>" +
                "</ScanPages>";
            if (rescan)
                actionText = "Rescanned " + pages.Count + " page(s)";
            else
                actionText = "Scanned " + pages.Count + " page(s)";
            // Scan events carry no document GUID because the pages are not yet tied to a document.
            return mDbAuditClient.AddEvent(
                global::DbAuditServer.MessageType.Info,
                DateTime.Now,
                "Scanner",
                m_username,
                null, // computer
                DbAuditDLL.AuditClient.ActionTypes.Scan,
                null,
                null,
                m_currEnvironment,
                actionText,
                null,
                pagePayload);
        }
        #endregion

        /// <summary>
        /// Reads the two scan profile and source slots and the defaults under keys prefixed with
        /// the login name; for login "op1", slot 1 uses "op1_ScanProfile1" and "op1_ScanSource1".
        /// </summary>
        public static void LoadCurUserSourceProfileSettings(string loginName)
        {
            ScanProfile1 = RegEdit.GetSetting(DbScannerSetting, loginName + "_ScanProfile1", "");
            ScanSource1 = RegEdit.GetSetting(DbScannerSetting, loginName + "_ScanSource1", "");
            ScanProfile2 = RegEdit.GetSetting(DbScannerSetting, loginName + "_ScanProfile2", "");
            ScanSource2 = RegEdit.GetSetting(DbScannerSetting, loginName + "_ScanSource2", "");
            DefaultScanProfile = RegEdit.GetSetting(DbScannerSetting, loginName + "_DefaultScanProfile", "");
            DefaultScanSource = RegEdit.GetSetting(DbScannerSetting, loginName + "_DefaultScanSource", "");
            // Only when both the profile and the source of a slot are empty does it fall back to
            // the unprefixed machine-wide keys. The default profile and default source have no
            // such fallback.
            if (ScanProfile1 == "" && ScanSource1 == "")
            {
                ScanProfile1 = RegEdit.GetSetting(DbScannerSetting, "ScanProfile1", "");
                ScanSource1 = RegEdit.GetSetting(DbScannerSetting, "ScanSource1", "");
            }
            if (ScanProfile2 == "" && ScanSource2 == "")
            {
                ScanProfile2 = RegEdit.GetSetting(DbScannerSetting, "ScanProfile2", "");
                ScanSource2 = RegEdit.GetSetting(DbScannerSetting, "ScanSource2", "");
            }

        }
        /// <summary>
        /// GetDefaultValue used to be an overload.  Recognize that if a default value has been set in the registry, registry values are always treated as strings.
        /// This may yield surprising results.
        /// </summary>
        public static string GetDefaultValue(string valueName, string baseDefault)
        {
            // Both overloads read the same fixed machine-wide key and return baseDefault when the
            // value is absent.
            return RegEdit.GetSetting(@"HKEY_LOCAL_MACHINE\SOFTWARE\ElviRa\DbScanner", valueName, baseDefault);
        }
        /// <summary>
        /// Same lookup as the string overload, typed as an integer.
        /// </summary>
        public static int GetDefaultValue(string valueName, int baseDefault)
        {
            return RegEdit.GetSetting(@"HKEY_LOCAL_MACHINE\SOFTWARE\ElviRa\DbScanner", valueName, baseDefault);
        }

    }
}
