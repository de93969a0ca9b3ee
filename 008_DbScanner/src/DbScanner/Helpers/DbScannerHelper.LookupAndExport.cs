/*
 * Handles a scan station's batches from image view to server export and keeps per-profile count
 * records. A selected batch, document or page is opened in a viewer, or a page is rescanned, and
 * the scanned file is copied over the page's image file. Field defaults are filled from fixed
 * tokens, and batches are read, locked, checked for empty documents and moved into export folders.
 * ExportToServer then scans those folders under a shared lock file. Most methods share the static
 * Batches and _batches lists, the profile log list m_profilesLog, the folder settings and
 * isSilentMode. The log methods call GetAllProfilesLog first and SaveProfilesLog last.
 */
#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using MessageBox = COA.Infrastructure.Common.MessageBoxEx.MessageBoxEx;
using Page = DbScanner.BusinessEntities.Page;

using DbScanner.BusinessEntities;
using DbAcquire;
using DbArchiveExport;
using DbImageViewer;
using DbAuditDLL;
using DbLoginLib;

using DBQuery;
using DBQuery.Common;
using DBQuery.BusinessLogic;
using COA.Globalization;

#endregion


namespace DbScanner.Helpers
{
    public static partial class DbScannerHelper
    {
        /// <summary>
        /// MakeCopyFile
        /// </summary>
        /// <param name="filename">string</param>
        /// <returns>string</returns>
        public static string MakeCopyFile(string filename)
        {
            // Gets the source file's extension; only the extension is kept for the copy's name.
            FileInfo filePath = new FileInfo(filename);

            string tempFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Builds the new name from the application-data folder and the current tick count. For
            // example "scan.tif" becomes that folder, a backslash, the tick number and ".tif".
            filename = tempFilePath
                            + @"\"
                            + DateTime.Now.Ticks
                            + filePath.Extension;

            // CopyTo without an overwrite flag throws if a file of that name already exists. The
            // copy's full path, not the source path, is returned.
            filePath.CopyTo(filename);

            return filename;
        }

        /// <summary>
        /// ViewImage
        /// </summary>
        /// <param name="selectedObjs">object</param>
        public static void ViewImage(object selectedObjs)
        {
            // The selection may be a Batch, a Document or a Page. Each "as" test below handles one
            // of these, and the branch that matches sets the list and the viewer mode.
            var viewImage = new frmViewBatch();

            Batch selectedBatch = (selectedObjs) as Batch;

            List<Batch> selectedBatches = new List<Batch>();
            List<Batch> tmpList = new List<Batch>();
            if (selectedBatch != null)
            {
                tmpList.Add(selectedBatch);

                // The viewer gets the list that CopyList returns. If nothing matches,
                // selectedBatches stays an empty list and the viewer's mode is not set here.
                selectedBatches = (List<Batch>)CopyList(tmpList);

                viewImage.viewImageMode = ViewImageMode.Batch;
            }

            Document selectedDocument = (selectedObjs) as Document;
            if (selectedDocument != null)
            {
                tmpList.Add(selectedDocument.ParentBatch);
                
                selectedBatches = (List<Batch>)CopyList(tmpList);

                // Keeps only documents whose Name equals the selected one, so the viewer shows the
                // single document. Documents that share the name also stay.
                selectedBatches[0].Documents.RemoveAll(item => item.Name != selectedDocument.Name);

                viewImage.viewImageMode = ViewImageMode.Document;
            }

            Page selectedPage = (selectedObjs) as Page;
            if (selectedPage != null)
            {
                // A Page is shown through its parent batch, narrowed first to its document and
                // then to the page itself.
                selectedDocument = selectedPage.ParentDocument;

                tmpList.Add(selectedDocument.ParentBatch);

                selectedBatches = (List<Batch>)CopyList(tmpList);

                selectedBatches[0].Documents.RemoveAll(item => item.Name != selectedDocument.Name);

                // Documents[0] is the selected document after the filter above. Matching is by
                // Name, as for documents.
                selectedBatches[0].Documents[0].Pages.RemoveAll(item => item.Name != selectedPage.Name);

                viewImage.viewImageMode = ViewImageMode.Page;
            }

            // The viewer is modal, so this method does not return until the form closes.
            viewImage.batches = selectedBatches;

            viewImage.ShowDialog();
        }

        /// <summary>
        /// RescanImage
        /// </summary>
        /// <param name="dbImageAcquire">acquire</param>
        /// <param name="fromMainScreen">bool</param>
        /// <param name="page">Page</param>
        /// <param name="isFront">bool</param>
        /// <param name="fileName">string</param>
        /// <param name="imv">uctlImageViewer</param>
        /// <returns>Page</returns>
        public static Page RescanImage(DbImageAcquire dbImageAcquire, bool fromMainScreen, Page page, bool isFront, string fileName,  uctlImageViewer imv)
        {
            // With no scan source chosen, the user sees an error and null is returned, so callers
            // can tell this case from a finished rescan.
            if (string.IsNullOrEmpty(ActiveScanSource))
            {
                MessageBox.ShowErrorMessage(MessageFactory.GetString("SelectScanSource"), Application.ProductName);
                
                return null;
            }

            // The three settings are copied into locals and passed to ScanImage with fixed flags
            // for a single-sided rescan.
            string outputFolder = SourceFolder;
            string activeScanSource = ActiveScanSource;
            string sourceTarget = SourceTarget;

            List<DbAcquire.Page> scannedPages = ScanImage(dbImageAcquire, outputFolder, activeScanSource, false, false, true, sourceTarget, false, false);

            // Audit runs before the count check, so it gets the list even when nothing was
            // scanned.
            AuditScanPages(true, scannedPages);

            if (scannedPages.Count > 0)
            {
                // Only the first scanned page is used; any other scanned pages are left as they
                // are.
                DbAcquire.Page scannedPage = scannedPages[0];

                FileInfo filePath = new FileInfo(scannedPage.FrontFileName);

                // Overwrites the page's existing image file with the new scan, then deletes the
                // scanned source so only the page's file remains.
                filePath.CopyTo(fileName, true);
                filePath.Delete();

                // From the main screen no viewer is refreshed. Otherwise the viewer is closed
                // first, then reopened on the same path to show the new content.
                if (!fromMainScreen)
                {
                    imv.CloseImage();
                    imv.FileName = fileName;
                    imv.RefreshImage();
                }
            }

            // The page object is returned unchanged; only the file on disk is replaced, even when
            // no pages came back.
            return page;
        }

        /// <summary>
        /// RescanDuplexImage
        /// </summary>
        /// <param name="dbImageAcquire">DbImageAcquire</param>
        /// <param name="fromMainScreen">bool</param>
        /// <param name="page">Page</param>
        /// <param name="frontFileName">string</param>
        /// <param name="backFileName">string</param>
        /// <param name="imvFront">uctlImageViewer</param>
        /// <param name="imvBack">uctlImageViewer</param>
        /// <param name="duplexDefault">int</param>
        /// <returns>Page</returns>
        public static Page RescanDuplexImage(DbImageAcquire dbImageAcquire, bool fromMainScreen, Page page, string frontFileName, string backFileName, uctlImageViewer imvFront, uctlImageViewer imvBack, int duplexDefault)
        {
            // Same scan-source check as RescanImage: an error message and a null result.
            if (string.IsNullOrEmpty(ActiveScanSource))
            {
                MessageBox.ShowErrorMessage(MessageFactory.GetString("SelectScanSource"), Application.ProductName);
                
                return null;
            }

            string outputFolder = SourceFolder;
            string activeScanSource = ActiveScanSource;
            string sourceTarget = SourceTarget;

            // The modal form's valueSelected decides the flow. Value 2 asks ScanImage for both
            // sides, value 1 stores the front scan as the back image, and other values replace the
            // front image.
            frmSelectDuplex frm = new frmSelectDuplex(true, duplexDefault);

            frm.ShowDialog();

            List<DbAcquire.Page> scannedPages = ScanImage(dbImageAcquire, outputFolder, activeScanSource, frm.valueSelected == 2, false, true, sourceTarget, false, false);
            AuditScanPages(true, scannedPages);
            if (scannedPages.Count > 0)
            {
                FileInfo imgPath = new FileInfo(scannedPages[0].FrontFileName);


                // With value 1 the front scan is written to backFileName, and the page's
                // BackFileName is set.
                if (frm.valueSelected == 1)
                {
                    if (null != imvFront)
                        imvFront.CloseImage();

                    if (null != imvBack)
                        imvBack.CloseImage();

                    imgPath.CopyTo(backFileName, true);
                    // The back file name is stored without its folder, as in the duplex branch
                    // below.
                    page.ScanImage.BackFileName = Path.GetFileName(backFileName);
                    imgPath.Delete();
                }
                else
                {
                    // The front viewer is closed before its file is overwritten.
                    if (null != imvFront)
                        imvFront.CloseImage();

                    imgPath.CopyTo(frontFileName, true);
                    imgPath.Delete();
                    // Only the file name is kept on the page, not its folder.
                    page.ScanImage.FrontFileName = Path.GetFileName(frontFileName);
                }
                

                // Value 2 also takes the scanned back side when it was not discarded and has a
                // file. Otherwise backFileName is cleared, so the back viewer below gets an empty
                // name.
                if (frm.valueSelected == 2)
                {
                    //back side
                    if (!scannedPages[0].BackDiscarded && !string.IsNullOrEmpty(scannedPages[0].BackFileName))
                    {
                        if (imvBack != null)
                            imvBack.CloseImage();

                        imgPath = new FileInfo(scannedPages[0].BackFileName);
                        imgPath.CopyTo(backFileName, true);
                        imgPath.Delete();
                        page.ScanImage.BackFileName = Path.GetFileName(backFileName);
                    }
                    else
                    {
                        backFileName = "";
                    }
                }

                // For the editing screen, the front viewer is reloaded unless value 1 was chosen,
                // and the back viewer is reloaded unless value 0 was chosen.
                if (!fromMainScreen)
                {
                    if (frm.valueSelected != 1)
                    {
                        if (null != imvFront)
                            imvFront.CloseImage();

                        imvFront.FileName = frontFileName;
                        imvFront.RefreshImage();
                    }

                    if (frm.valueSelected != 0)
                    {
                        if (null != imvBack)
                            imvBack.CloseImage();

                        imvBack.FileName = backFileName;
                        imvBack.RefreshImage();
                    }
                }
            }

            return page;
        }

        /// <summary>
        /// BuildDefaultValue
        /// </summary>
        /// <param name="destinationFields">List<DestinationField></param>
        /// <param name="batchName">string</param>
        /// <param name="docName">string</param>
        /// <param name="fullFileName">string</param>
        /// <returns>List<DestinationField></returns>
        public static List<DestinationField> BuildDefaultValue(List<DestinationField> destinationFields, string batchName, string docName, string fullFileName)
        {
            // Builds a new list of new field objects from the profile's fields. Defaults are
            // resolved on the new objects and the input list is not changed.
            List<DestinationField> st = new List<DestinationField>();

            foreach (DestinationField field in destinationFields)
            {
                DestinationField tmp = new DestinationField();
                tmp.BatchHeader = field.BatchHeader;
                tmp.DataPropagation = field.DataPropagation;
                tmp.DefaultValue = field.DefaultValue;
                tmp.DisableOnViewScreen = field.DisableOnViewScreen;
                tmp.DisplayName = field.DisplayName;
                tmp.DocumentHeader = field.DocumentHeader;
                tmp.FieldLogMsg = field.FieldLogMsg;
                tmp.FieldlStatus = field.FieldlStatus;
                tmp.FieldName = field.FieldName;
                tmp.InputType = field.InputType;
                // ItemList is assigned directly, so each new field refers to the same list object
                // as its source field.
                tmp.ItemList = field.ItemList;
                tmp.PassedServerLookup = field.PassedServerLookup;

                // Any field named DocGUID, in any case, gets a fresh GUID as its default on each
                // call, before the token checks below.
                if (tmp.FieldName.Equals("DocGUID",
                                        System.StringComparison.InvariantCultureIgnoreCase))
                {
                    tmp.DefaultValue = Guid.NewGuid().ToString();
                }

                // Tokens are matched exactly and case-sensitively, and the first match wins. For
                // example "##FILENAME##" with "C:\in\a.tif" gives "a.tif", and "##FULLFILENAME##"
                // keeps the whole path. A default that is no token takes the batch name if
                // BatchHeader is set, else the document name if DocumentHeader is set, else stays
                // as it is.
                if (tmp.DefaultValue == "##DATE##")
                    tmp.DefaultValue = DateTime.Now.ToShortDateString();

                else if (tmp.DefaultValue == "##DATEEXT1##")
                    tmp.DefaultValue = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();

                else if (tmp.DefaultValue == "##TIME##")
                    tmp.DefaultValue = DateTime.Now.ToShortTimeString();

                else if (tmp.DefaultValue == "##USER##")
                    tmp.DefaultValue = m_dblilogon.GetUserName();

                else if (tmp.DefaultValue == "##BATCHNAME##")
                    tmp.DefaultValue = batchName;

                else if (tmp.DefaultValue == "##FILENAME##")
                    tmp.DefaultValue = Path.GetFileName(fullFileName);

                else if (tmp.DefaultValue == "##FULLFILENAME##")
                    tmp.DefaultValue = fullFileName;

                else if (tmp.DefaultValue == "##ENV##")
                    tmp.DefaultValue = m_currEnvironment;

                else if (tmp.BatchHeader)
                    tmp.DefaultValue = batchName;

                else if (tmp.DocumentHeader)
                    tmp.DefaultValue = docName;


                st.Add(tmp);
            }

            return st;
        }

        /// <summary>
        /// ReadBatch
        /// </summary>
        /// <param name="batch">Batch</param>
        /// <param name="batchErr">string</param>
        /// <returns>bool</returns>
        public static bool ReadBatch(ref Batch batch, ref string batchErr)
        {
            // The batch's full path is its folder joined with its name.
            string batchFullPath = Path.Combine(batch.Path, batch.Name);

            // If the batch cannot be read, it is deleted with the read-error message and false is
            // returned.
            if (!batch.Get(batchFullPath, false, ref batchErr))
            {
                batch.Delete(MessageFactory.GetString("Batch_Read_Error"));
                return false;
            }

            // The lock file is found by the batch name under the scanner settings.
            LockFile lf = new LockFile();
            lf.SetLockBatchId(DbScannerSetting, batch.Name);

            String sessionUserName = "";
            String sessionHostName = "";
            String sessionAction = "";
            int sessionPid = 0;

            // A result of 0 marks the batch as locked and fills LockData as
            // "user,host,pid,action", for example "ann,PC1,4120,Scan". The method returns true
            // whether or not a lock was found.
            if (lf.CurrentSessionOwnsLock(ref sessionUserName, ref sessionHostName, ref sessionPid, ref sessionAction) == 0)
            {
                batch.Locked = true;
                batch.LockData = sessionUserName + "," + sessionHostName + "," + sessionPid + "," + sessionAction;
            }
            return true;
        }

        /// <summary>
        /// DbCSLookup
        /// </summary>
        /// <param name="connection">int</param>
        /// <param name="fileName">ref string</param>
        /// <param name="tag">string</param>
        /// <returns>bool</returns>
        public static bool DbCSLookup(int connection, ref string fileName, string tag)
        {
            // Calls the four-argument overload with 5 as its last argument. Any negative result
            // means failure. fileName is passed by value to that overload, so it comes back
            // unchanged.
            int ret = DbCSLookup(connection, fileName, tag, 5);

            if (ret < 0)
            {
                
                return false;
            }

            return true;
        }

        /// <summary>
        /// ArchiveDefExists
        /// </summary>
        /// <param name="connection">int</param>
        /// <param name="tableName">string</param>
        /// <returns>bool</returns>
        public static bool ArchiveDefExists(int connection, string tableName)
        {
            // Only a positive result counts as the definition existing; zero and negative results
            // both give false.
            int ret = DbCSHasServerDefFile(connection, tableName);

            if (ret > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// PassServerForLookup
        /// </summary>
        /// <param name="scanProfile">ScanProfile</param>
        /// <param name="fieldName">string</param>
        /// <returns>bool</returns>
        public static bool PassServerForLookup(ScanProfile scanProfile, string fieldName)
        {
            // Find the field in the ScanProfile.

            DestinationField df = scanProfile.Tables[0].Fields.Find(
                              item => item.FieldName == fieldName);

            // A missing field gives false, the same as a field not marked PassedServerLookup.
            if (null != df && df.PassedServerLookup)
                return true;
            
            return false;
        }

        /// <summary>
        /// UpdateBatches
        /// </summary>
        /// <param name="originalBatch">Batch</param>
        public static void UpdateBatches(Batch originalBatch)
        {
            // The index found in Batches is also used for _batches, so both lists must hold the
            // batches in the same order.
            int index = Batches.FindIndex(
                              item => item.Name == originalBatch.Name);

            if (index >= 0)
            {
                // Documents with no pages are dropped first. A batch left with no documents is
                // removed from both lists, and otherwise the new object replaces the old one in
                // both.
                SanityCheckDocuments(originalBatch.Documents);
                if (originalBatch.Documents.Count == 0)
                {
                    Batches.RemoveAt(index);
                    _batches.RemoveAt(index);
                }
                else
                {
                    Batches[index] = originalBatch;
                    _batches[index] = originalBatch;
                }
            }
        }

        /// <summary>
        /// SanityCheckDocuments
        /// </summary>
        /// <param name="dl">List<Document></param>
        public static void SanityCheckDocuments(List<Document> dl)
        {
            // A null list is ignored.
            int i = 0;
            if (dl == null)
                return;

            // The index grows only when nothing is removed, so back-to-back empty documents are
            // all caught. For example, page counts [0,0,2] become [2] after two removals at index
            // 0.
            while (i < dl.Count)
            {
                if (dl[i].Pages.Count == 0)
                {
                    dl.RemoveAt(i);
                }
                else
                    i++;
            }
        }

        /// <summary>
        /// ExportBatches
        /// </summary>
        /// <param name="batch">Batch</param>
        /// <returns>bool</returns>
        public static bool ExportBatches(Batch batch)
        {
            bool retVal;

            string lockFileDir = "";

            // The batch is locked only if it is safe to edit. If it is not safe, or the lock
            // fails, the method returns false without exporting.
            bool safeToEdit = SafeToEditBatch(batch, lockFileDir);
            // The && means LockBatch is never called when the batch is not safe to edit.
            bool batchIsLocked = safeToEdit && LockBatch(batch, lockFileDir);
            
            if (! safeToEdit || ! batchIsLocked)
            {
                return false;
            }

            // The editing event is recorded only after the lock is held. It uses the same empty
            // lock directory as the safety check and the lock.
            BatchRecordEditingEvent(batch.Name, lockFileDir);


            // Export fields are stamped before LogExport, so the log entry carries this date, time
            // and user.
            batch.ExportDate = string.Format("{0:dd/MM/yyyy}", System.DateTime.Now);
            batch.ExportTime = string.Format("{0:hh:mm:ss}", System.DateTime.Now);
            batch.ExportUser = m_dblilogon.GetUserName();

            batch.LogExport();

            string exportDir;

            // Deferred export comes first and wins over the destination type. Otherwise DbCapture
            // batches go to the capture folder and all others to the archive folder.
            if (batch.Profile.DeferredExport)
            {
                exportDir = DeferredExportFolder;
            }
            else if (batch.Profile.Destination == DestinationType.DbCapture)
            {
                exportDir = BatchExportToDbCaptureFolder;
            }
            else
            {
                exportDir = BatchExportToDbArchiveFolder;
            }

            // The move to export is audited only when Export reports success; its result is
            // returned.
            retVal = batch.Export(exportDir);

            if (retVal)
                AuditBatchMoveToExport(batch);

            return retVal;
        }

        /// <summary>
        /// AppendText
        /// </summary>
        /// <param name="fileName">string</param>
        /// <param name="data">string</param>
        public static void AppendText(string fileName, string data)
        {
            StreamWriter stream;

            using (stream = new StreamWriter(fileName, true))
            {
                // An empty string writes nothing, but the file is still opened in append mode and
                // so is created if missing.
                if (data != "")
                    stream.WriteLine(data);

                stream.Dispose();
                stream.Close();
            }
        }
        
        /// <summary>
        /// AppendErrorText
        /// </summary>
        /// <param name="data">string</param>
        public static void AppendErrorText(string data)
        {
            string batchDestination = "";
            // When the batch folder cannot be found, the message is dropped.
            if (!GetBatchDir(ref batchDestination))
                return ;

            string errLogFolder = Path.Combine(batchDestination, ErrorLog);
            StreamWriter stream;

            try
            {
                // The log sits in the batch folder under the ErrorLog name. If it cannot be
                // opened, the message is dropped.
                stream = new StreamWriter(errLogFolder, true);
            }
            catch 
            { 
                // do not give warning - just return
                return;
            }

            using (stream)
            {
                // Each entry gets a 24-hour day-month-year timestamp, and CRLF pairs are removed
                // so it stays on one line. For example "a\r\nb" is written as "[...]: ab".
                if (data != "")
                    stream.WriteLine("[" + string.Format("{0:dd-MM-yyyy HH:mm:ss}", System.DateTime.Now) + "]: " +
                                    data.Replace("\r\n", ""));

                stream.Dispose();
                stream.Close();
            }
        }

        /// <summary>
        /// DeletePage
        /// </summary>
        /// <param name="pg">Page</param>
        public static void DeletePage(Page pg)
        {
            // The batch, document and page are found by Name in _batches, not by reference. The
            // passed page only supplies the names.
            Batch currBatch = _batches.Find(item => item.Name == pg.ParentDocument.ParentBatch.Name);

            if (currBatch != null)
            {
                Document currDoc = currBatch.Documents.Find(item => item.Name == pg.ParentDocument.Name);

                if (currDoc != null)
                {
                    // Every page of that name in the document is removed, and the passed page is
                    // audited as deleted. If the batch or document is not found, nothing is
                    // removed or audited.
                    currDoc.Pages.RemoveAll(item => item.Name == pg.Name);
                    AuditPageDelete( pg );
                }
            }
        }

        /// <summary>
        /// GetDbCaptureDataType
        /// </summary>
        /// <param name="name">string</param>
        /// <param name="profileCapture">ProfileData</param>
        /// <returns>int</returns>
        public static int GetDbCaptureDataType(string name, DbCapAdmin.ProfileData profileCapture)
        {
            // Returns the type of the first field whose name matches exactly, or 0 when none does.
            foreach (DbCapAdmin.FieldData fd in profileCapture.Fields)
            {
                if (name == fd.Name)
                    return fd.DataType;
            }

            return 0;
        }

        /// <summary>
        /// GetNextItem
        /// </summary>
        /// <param name="processedToolbarName">string</param>
        /// <returns>string</returns>
        public static string GetNextItem(string processedToolbarName)
        {
            // The toolbar is looked up by name. An unknown name, or the last toolbar, returns an
            // empty string.
            int indexName = oneClickToolbars.FindIndex(item => item.Name == processedToolbarName);
            // For example, with toolbars A, B and C, "B" gives "C", while "C" or an unknown name
            // gives "".
            if (indexName >= 0 && indexName + 1 < oneClickToolbars.Count)
            {
                return oneClickToolbars[indexName + 1].Name;
            }

            return "";
        }

        /// <summary>
        /// oldExportToServer
        /// </summary>
        /// <returns>List<DocExportInfo></returns>
        public static List<DocExportInfo> oldExportToServer(List<Batch> batches, string exportFrom)
        {
            // create the DocExportManager; this will manage the export process
            DocExportManager _manager = new DocExportManager();

            // create a logger for use by the DocExportManager
            Log _log = new Log(Path.Combine(exportFrom, "DbArchiveExport.log"));

            // log the start time of the export process
            _log.LogTime();

            // ExportInfo is a list of the folders and profiles associated with them
            List<DocExportInfo> exportInfo = new List<DocExportInfo>();

            // scan the export folders building a list of profiles and folders
            if (!string.IsNullOrEmpty(BatchExportToDbArchiveFolder))
            {
                
                // Each ScanExportDirectory call gets the list built so far and its result replaces
                // exportInfo, so the archive and capture folders add to one list.
                exportInfo = _manager.ScanExportDirectory(exportInfo,
                                                          batches,
                                                          BatchExportToDbArchiveFolder,
                                                          _log,false);
            }
            if (!string.IsNullOrEmpty(BatchExportToDbCaptureFolder))
            {
                // The capture folder is skipped when it equals the archive folder, ignoring case,
                // so one folder is not scanned twice.
                if (string.IsNullOrEmpty(BatchExportToDbArchiveFolder) ||
                    !BatchExportToDbArchiveFolder.Equals(BatchExportToDbCaptureFolder,
                                                          StringComparison.CurrentCultureIgnoreCase))
                {    
                    exportInfo = _manager.ScanExportDirectory(exportInfo,
                                                              batches,
                                                              BatchExportToDbCaptureFolder,
                                                              _log,false);
                }
            }

            // Nothing is shown or processed when the scan found nothing. Otherwise the progress
            // form or ProcessExport works from exportInfo.
            if ((null != exportInfo) && (exportInfo.Count > 0))
            {
                if (!isSilentMode)
                {
                    // show the progres screen
                    frmExportForm frm = new frmExportForm();
                    frm.list = exportInfo;
                    frm.ShowDialog();
                }
                else
                {
                    ProcessExport(exportInfo, _manager, null, _log);
                }
            }
            return exportInfo;
        }
        public static List<DocExportInfo> ExportToServer(List<Batch> batches, string exportFrom, bool exportDeferred)
        { 
            // create the DocExportManager; this will manage the export process
            DocExportManager _manager = new DocExportManager();

            // create a logger for use by the DocExportManager
            Log _log = new Log(Path.Combine(exportFrom, "DbArchiveExport.log"));

            // log the start time of the export process
            _log.LogTime(); 

            // ExportInfo is a list of the folders and profiles associated with them
            List<DocExportInfo> exportInfo = new List<DocExportInfo>();

            // check if __EXPORTING__ lockfile exists. if so then do not
            // begin new export
            LockFile exportLck = new LockFile();
            // A lock file under the fixed id "__EXPORTING__" guards against exports running at the
            // same time. Its presence stops this export with an empty result.
            exportLck.SetLockBatchId(DbScannerSetting, "__EXPORTING__");
            if (exportLck.IsPresent())
            {
                String sessionUserName = "";
                String sessionHostName = "";
                String sessionAction = "";
                int sessionPid = 0;
                String msg = "";
                msg =MessageFactory.GetString(  "Batch_Export_locked", 
                                                "Exporting is already in progress on the scanstation below");
                msg += Environment.NewLine;

                // Any result but -1 adds the lock owner's user, machine and PID to the message. -1
                // adds "???" instead.
                if (exportLck.CurrentSessionOwnsLock(ref sessionUserName, 
                                                    ref sessionHostName, 
                                                    ref sessionPid,
                                                    ref sessionAction) != -1)
                {
                    msg += string.Format("User: {0}, Machine: {1}, PID: {2}", 
                                            sessionUserName,
                                            sessionHostName,
                                         sessionPid);
                }
                else
                {
                    msg += "???";
                }

                // In silent mode the message is not shown, but the empty list is still returned.
                if (!isSilentMode)
                    MessageBox.ShowInformationMessage(msg);

                return exportInfo;
            }

            // The lock is taken with the "__EXPORT__" action. If it cannot be created, the export
            // does not start and an empty list is returned.
            if (!exportLck.CreateLockFile("__EXPORT__"))
            {
                if (!isSilentMode)
                    MessageBox.ShowErrorMessage(MessageFactory.GetString(   "Batch_Export_Fail_LC", 
                                                                            "Error during creation of export lock file"));

                return exportInfo;
            }

            // Everything after the lock is taken runs in this try, so the finally deletes the lock
            // file even if scanning or exporting throws.
            try
            {
            // scan the export folders building a list of profiles and folders

            bool logOnly = false;
            if (!string.IsNullOrEmpty(BatchExportToDbArchiveFolder))
            {
                exportInfo = _manager.ScanExportDirectory(exportInfo,
                                                          batches,
                                                          BatchExportToDbArchiveFolder,
                                                          _log, logOnly);
            }
            if (!string.IsNullOrEmpty(BatchExportToDbCaptureFolder))
            {
                if (string.IsNullOrEmpty(BatchExportToDbArchiveFolder) ||
                    !BatchExportToDbArchiveFolder.Equals(BatchExportToDbCaptureFolder,
                                                         StringComparison.CurrentCultureIgnoreCase))
                {   
                    exportInfo = _manager.ScanExportDirectory(exportInfo,
                                                              batches,
                                                              BatchExportToDbCaptureFolder,
                                                              _log, logOnly);
                }
            }

            // The deferred folder is scanned only on request. Batches exported with a deferred
            // profile are held there until then.
            if (exportDeferred)
            {
                if (!string.IsNullOrEmpty(DeferredExportFolder))
                {
            
                    exportInfo = _manager.ScanExportDirectory(exportInfo,
                                                              batches,
                                                              DeferredExportFolder,
                                                              _log, logOnly);
                }
            }
            
            // As in oldExportToServer, silent mode runs the export directly with no progress form.
            if ((null != exportInfo) && (exportInfo.Count > 0))
            {
                // The begin-export audit is written only when there is something to export.
                AuditMessage(AuditClient.ActionTypes.ExportBatches, "BeginExport", "Beginning export process", null, null);

                if (!isSilentMode)
                {
                    // show the progres screen
                    frmExportForm frm = new frmExportForm();
                    frm.list = exportInfo;
                    frm.ShowDialog();
                }
                else
                    ProcessExport(exportInfo, _manager, null, _log);
            }


            }
            finally
            {
                // remove export lockfile
                exportLck.DeleteLockFile();
            }

            return exportInfo;
        }
        /// <summary>
        /// Runs the export without the deferred folder.
        /// </summary>
        public static List<DocExportInfo> ExportToServer(List<Batch> batches, string exportFrom)
        {
            return ExportToServer(batches, exportFrom, false);
        }
        
        /// <summary>
        /// CopyAll
        /// </summary>
        /// <param name="source">DirectoryInfo</param>
        /// <param name="target">DirectoryInfo</param>
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            // Same folder paths, ignoring case, return at once so a folder is never copied onto
            // itself.
            if (source.FullName.ToLower() == target.FullName.ToLower())
            {
                return;
            }

            // Check if the target directory exists, if not, create it.
            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                // Existing files in the target are overwritten.
                fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // Each subfolder is created under the target and filled by recursion, so the whole
                // tree is copied.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        /// <summary>
        /// WriteLogBatch
        /// </summary>
        /// <param name="listBatch">Hashtable</param>
        /// <param name="actualBatch">ExpectedBatch</param>
        /// <param name="expectedBatch">ExpectedBatch</param>
        /// <param name="actPageSides">int</param>
        public static void WriteLogBatch(Hashtable listBatch, ExpectedBatch actualBatch,
                                          ExpectedBatch expectedBatch, int actPageSides, int actDiscardPageSides)
        {
            // With no batches, nothing is counted and the log is not changed.
            if (listBatch.Count == 0)
                return;

            // A log that cannot be read is not saved over, so the stored entries are kept.
            bool logRead = GetAllProfilesLog() == "";
            // Counts start at the number of batches with zero documents and pages. A batch with no
            // log entry adds its documents and pages. For example, two such batches with 3
            // documents and 5 pages, and 2 documents and 4 pages, give 2, 5 and 9.
            actualBatch.NumOfBatch = listBatch.Count;
            actualBatch.NumOfDocument = 0;
            actualBatch.NumOfPage = 0;

            InvalidBatch invBatch = new InvalidBatch();
            List<InvalidBatch> invBatchs = new List<InvalidBatch>();

            ProfileLog objProfileLog = null;
            ScanProfile objScanProfile = new ScanProfile();
            string errorMsg = "";

            foreach (object key in listBatch.Keys)
            {
                Batch batch = (Batch)listBatch[key];

                invBatch = new InvalidBatch();
                invBatch.Name = batch.Name;
                invBatchs.Add(invBatch);

                // A batch that already has a log entry replaces the actual and expected counts
                // with that entry's stored values. The last such batch in the loop decides, and
                // objProfileLog keeps that entry.
                objProfileLog = GetProfileLogByBatch(batch.Name);
                if (objProfileLog != null)
                {
                    actualBatch.NumOfBatch = objProfileLog.ActBatch;
                    actualBatch.NumOfDocument = objProfileLog.ActDoc;
                    actualBatch.NumOfPage = objProfileLog.ActPage;

                    expectedBatch.NumOfBatch = objProfileLog.ExpBatch;
                    expectedBatch.NumOfDocument = objProfileLog.ExpDoc;
                    expectedBatch.NumOfPage = objProfileLog.ExpPage;
                }
                else
                {
                    actualBatch.NumOfDocument += batch.Documents.Count;
                    foreach (Document doc in batch.Documents)
                    {
                        actualBatch.NumOfPage += doc.Pages.Count;
                    }
                }

                // The profile of the last batch in the loop is used for the new log record and for
                // the PageCountChecking test.
                objScanProfile = FindProfile(batch.ProfileName);
            }

            ProfileLog profileLog = new ProfileLog(objScanProfile.ProfileId);
            profileLog.ActBatch = actualBatch.NumOfBatch;
            profileLog.ActDoc = actualBatch.NumOfDocument;
            profileLog.ActPage = actualBatch.NumOfPage;

            // With page-count checking, any gap between actual and expected counts marks every
            // batch in the table Invalid. Without it, the expected counts are set to the actual
            // ones, so they always match.
            if (objScanProfile.PageCountChecking)
            {
                if ((actualBatch.NumOfBatch != expectedBatch.NumOfBatch)
                   || (actualBatch.NumOfDocument != expectedBatch.NumOfDocument)
                   || (actualBatch.NumOfPage != expectedBatch.NumOfPage))
                {
                    foreach (object key in listBatch.Keys)
                    {
                        Batch batch = (Batch)listBatch[key];

                        batch.State = BatchState.Invalid;
                    }
                }

                profileLog.ExpBatch = expectedBatch.NumOfBatch;
                profileLog.ExpDoc = expectedBatch.NumOfDocument;
                profileLog.ExpPage = expectedBatch.NumOfPage;
            }
            else
            {
                profileLog.ExpBatch = actualBatch.NumOfBatch;
                profileLog.ExpDoc = actualBatch.NumOfDocument;
                profileLog.ExpPage = actualBatch.NumOfPage;
            }

            // An existing log entry keeps its Id, its page sides and its batch list. Its discarded
            // count grows by actDiscardPageSides.
            if (objProfileLog != null)
            {
                profileLog.Id = objProfileLog.Id;
                profileLog.PageSide = objProfileLog.PageSide;
                profileLog.InvalidBatches = objProfileLog.InvalidBatches;

                profileLog.DiscardedPage = objProfileLog.DiscardedPage + actDiscardPageSides;

                List<string> batchNames = new List<string>();
                foreach (InvalidBatch ivdBatch in objProfileLog.InvalidBatches)
                {
                    batchNames.Add(ivdBatch.Name);
                }


                // The stored batch names get Invalid on any count gap, or Checked when counts
                // match and checking is on. When they match and checking is off, their state is
                // not changed.
                if ((profileLog.ActBatch != profileLog.ExpBatch)
                   || (profileLog.ActDoc != profileLog.ExpDoc)
                   || (profileLog.ActPage != profileLog.ExpPage))
                {
                    UpdateBatchesStatus(batchNames, BatchState.Invalid, ref errorMsg);
                }
                else if (objScanProfile.PageCountChecking)
                {
                    UpdateBatchesStatus(batchNames, BatchState.Checked, ref errorMsg);
                }

            }
            else
            {
                // A new record lists every batch in the table and takes the page-side and
                // discarded counts as passed. It is added to the in-memory log list whether or not
                // it is saved below.
                profileLog.InvalidBatches = invBatchs;
                profileLog.PageSide = actPageSides;
                profileLog.DiscardedPage = actDiscardPageSides;
                m_profilesLog.Add(profileLog);
            }
            if (logRead)
                SaveProfilesLog(profileLog, ref errorMsg);

        }

        /// <summary>
        /// ByteArrayToString
        /// </summary>
        /// <param name="characters">byte[]</param>
        /// <returns>string</returns>
        private static string ByteArrayToString(byte[] characters)
        {
            // Each byte becomes one char with the same numeric value, with no text decoding. So a
            // byte of 0xE9 gives the char U+00E9.
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < characters.Length; i++)
            {
                builder.Append((char)characters[i]);
            }

            return builder.ToString();
        }


        /// <summary>
        /// GetLookupResultsFromFile
        /// </summary>
        /// <param name="filename">string</param>
        /// <returns>string</returns>
        public static string GetLookupResultsFromFile(string filename)
        {
            // A missing file and any read error both give null, so callers check for null only.
            if (!File.Exists(filename))
                return null;

            try
            {
                string dodgyString = ByteArrayToString(File.ReadAllBytes(filename));
                return dodgyString;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// GetLookupResultsFromFileAsArray
        /// </summary>
        /// <param name="filename">string</param>
        /// <returns>string[]</returns>
        public static string[] GetLookupResultsFromFileAsArray(string filename)
        {
            string content = GetLookupResultsFromFile(filename);

            if (content == null)
                return null;

            // CRLF is turned into LF before splitting, so lines end the same either way. For
            // example "a\r\nb\n" gives "a", "b" and a final empty string.
            return content.Replace("\r\n", "\n").Split('\n');
        }

        /// <summary>
        /// UpdateLogBatch
        /// </summary>
        /// <param name="batchName">string</param>
        public static void UpdateLogBatch(string batchName)
        {
            // Loads the stored profile log first so that GetProfileLogByBatch below searches
            // current entries. Its result is not checked here.
            GetAllProfilesLog();
            try
            {
                ProfileLog logBatch = null;
                ScanProfile scanProfile = new ScanProfile();

                int actBatch = 0;
                int actDoc = 0;
                int actPage = 0;
                int pageSide = 0;

                List<string> batchNames = new List<string>();
                string result = "";

                // If the batch already belongs to a log entry, that entry is recounted from every
                // batch it lists. Otherwise a new entry is made for this batch alone.
                logBatch = GetProfileLogByBatch(batchName);
                List<InvalidBatch> listInBat = new List<InvalidBatch>();
                if (logBatch != null)
                {
                    // Batches still in _batches add to the counts. A page side counts when its
                    // file name is not empty, so a page with front and back files adds 2. Listed
                    // batches no longer loaded are collected for removal.
                    foreach (InvalidBatch invBatch in logBatch.InvalidBatches)
                    {
                        Batch batch = _batches.Find(item => item.Name == invBatch.Name);
                        if (batch != null)
                        {
                            actBatch++;
                            actDoc += batch.Documents.Count;

                            foreach (Document document in batch.Documents)
                            {
                                actPage += document.Pages.Count;
                                foreach (Page page in document.Pages)
                                {
                                    if (page.ScanImage.FrontFileName != null && page.ScanImage.FrontFileName != "")
                                        pageSide++;

                                    if (page.ScanImage.BackFileName != null && page.ScanImage.BackFileName != "")
                                        pageSide++;
                                }
                            }

                            scanProfile = batch.Profile;
                            batchNames.Add(batch.Name);
                        }
                        else
                            listInBat.Add(invBatch); 
                    }
                    logBatch.ActBatch = actBatch;
                    logBatch.ActDoc = actDoc;
                    logBatch.ActPage = actPage;
                    logBatch.PageSide = pageSide;
                    // Stale batches are removed only after the loop, because the list cannot be
                    // changed while the foreach walks it.
                    foreach (InvalidBatch invBatch in listInBat)
                    {
                        logBatch.InvalidBatches.Remove(invBatch);
                    }
                    
                    BatchState result1;
                    // With checking on, a count gap gives Invalid, and matching counts give
                    // Checked. With checking off, the expected counts are set to the actual ones
                    // and the state is Unchecked.
                    if (scanProfile.PageCountChecking)
                    {
                        if ((logBatch.ActBatch  != logBatch.ExpBatch)
                           || (logBatch.ActDoc != logBatch.ExpDoc)
                           || (logBatch.ActPage != logBatch.ExpPage))
                        {
                            result1 = BatchState.Invalid;
                            
                        }
                        else
                        {
                            logBatch.ExpBatch = logBatch.ActBatch;
                            logBatch.ExpDoc = logBatch.ActDoc;
                            logBatch.ExpPage = logBatch.ActPage;
                            result1 = BatchState.Checked;
                            
                        }

                    }
                    else
                    {
                        logBatch.ExpBatch = logBatch.ActBatch;
                        logBatch.ExpDoc = logBatch.ActDoc;
                        logBatch.ExpPage = logBatch.ActPage;
                        result1 = BatchState.Unchecked;
                    }
                    
                    // The state goes to every batch that was found, and the entry is then saved.
                    // Any messages from both calls collect in result.
                    UpdateBatchesStatus(batchNames, result1, ref result);
                    SaveProfilesLog(logBatch, ref result);                    
                }
                else
                {
                    // A batch not in _batches gets no new entry, and nothing changes.
                    Batch batch1a = _batches.Find(item => item.Name == batchName);
                    if (batch1a != null)
                    {
                        logBatch = new ProfileLog(batch1a.Profile.ProfileId);
                        actBatch++;
                        actDoc += batch1a.Documents.Count;

                        foreach (Document document in batch1a.Documents)
                        {
                            actPage += document.Pages.Count;
                            foreach (Page page in document.Pages)
                            {
                                if (page.ScanImage.FrontFileName != null && page.ScanImage.FrontFileName != "")
                                    pageSide++;

                                if (page.ScanImage.BackFileName != null && page.ScanImage.BackFileName != "")
                                    pageSide++;
                            }
                        }

                        scanProfile = batch1a.Profile;
                        batchNames.Add(batch1a.Name);

                        logBatch.ActBatch = actBatch;
                        logBatch.ActDoc = actDoc;
                        logBatch.ActPage = actPage;
                        logBatch.PageSide = pageSide;

                        // these should be set to match so that its
                        // not really invalid
                        logBatch.ExpBatch = logBatch.ActBatch;
                        logBatch.ExpDoc = logBatch.ActDoc;
                        logBatch.ExpPage = logBatch.ActPage;

                        // The new entry lists only this batch, starts Unchecked and is added to
                        // the in-memory log before it is saved.
                        InvalidBatch invBatch = new InvalidBatch();
                        invBatch.Name = batch1a.Name;
                        logBatch.InvalidBatches.Add(invBatch);
                        BatchState result1 = BatchState.Unchecked;
                        m_profilesLog.Add(logBatch);

                        UpdateBatchesStatus(batchNames, result1, ref result);
                        SaveProfilesLog(logBatch, ref result);
                    }
                    
                }
                
            }
            catch (Exception ex)
            {
                // Any error is written to the batch error log with the method name in front, and
                // is not thrown on to the caller.
                AppendErrorText("UpdateLogBatch(): " + ex.Message);
            }
        }
    }
}
