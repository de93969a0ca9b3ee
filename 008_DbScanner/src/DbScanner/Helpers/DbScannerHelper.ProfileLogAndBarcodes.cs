/*
 * Manages a lock on the batch being worked on, checks field values through the document-type
 * functions, keeps a profiles error log as XML plus plain-text summaries, changes the status of
 * scanned batches and documents, and reads separator barcodes. WorkOnBatch and StopWorkOnBatch
 * share the static workingBatchLock, and switching to a new batch unlocks the previous one first,
 * so this class holds one batch at a time. The log methods share m_profilesLog: GetAllProfilesLog
 * or ReadProfilesLog must fill it before GetProfileLogByBatch or SaveProfilesLog use it, and each
 * save writes the whole list back over the file from GetDataErrorPath. Batch counts and status
 * changes find batches by name in the shared _batches list and write them back through Batch.Write
 * and UpdateBatches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using COA.Infrastructure.Common.MessageBoxEx;
using COA.Globalization;
using Infragistics.Win.UltraWinGrid;
using DbScanner.BusinessEntities;


namespace DbScanner.Helpers
{
    public static partial class DbScannerHelper
    {
        /// <summary>
        /// Returns true when the current session holds the lock for batchID, either from before or
        /// newly created. CurrentSessionOwnsLock returns 0 when another owner is reported, 1 when
        /// this session holds it, and any other value counts as failure. The ref variables below
        /// receive the machine, session and process id of the reported owner, which go into the
        /// message shown to the user.
        /// </summary>
        public static bool WorkOnBatch(string batchID, string msg, bool showError)
        {
            bool flag;
            string lockMachine = "";
            string lockSession = "";
            int lockProcessId=0;
            string snResult = "";
            string lockDetailInfor = "";
            int ret;
            // An empty batchID on the shared lock means nothing is locked yet, so the code goes
            // straight to locking the requested batch.
            if (!String.IsNullOrEmpty(workingBatchLock.batchID))
            {
                // The batch ids are compared with CurrentCultureIgnoreCase, so ids that differ
                // only in letter case count as the same batch and the lock is not taken again.
                if (workingBatchLock.batchID.Equals(batchID, StringComparison.CurrentCultureIgnoreCase))
                {
                    // asking whether current session owns the lock of current batch 
                    ret = workingBatchLock.CurrentSessionOwnsLock(ref lockMachine, ref lockSession, ref lockProcessId, ref snResult);
                    if (ret==0)
                    {
                        // The lock's file name and batch id are cleared before returning false, so
                        // a later StopWorkOnBatch sees no locked batch and does not call Unlock.
                        workingBatchLock.FileName = "";
                        workingBatchLock.batchID = "";
                        lockDetailInfor = String.Format(MessageFactory.GetString("Lock_Details"), lockMachine, lockSession, lockProcessId);
                        lockDetailInfor = MessageFactory.GetString("Batch_Open_Error") + Environment.NewLine + lockDetailInfor;
                        if (showError)
                            MessageBoxEx.ShowInformationMessage(lockDetailInfor);
                        return false;
                    }
                    else if (ret == 1) // current session owns lock
                        return true;
                    else   // current session does not own lock (issue)
                        return false;
                }
                else
                {
                    // unlock previous working batch
                    workingBatchLock.Unlock();
                }
            }
            // lock current working batch

            // set lock batch id and property

            if (!workingBatchLock.SetLockBatchId(DbScannerHelper.DbScannerSetting, batchID))
                return false;
            
            // at this point, we should have a valid lock, contract with CreateLockFile
            flag = workingBatchLock.CreateLockFile(msg);
            if (flag)
                return true;

            // always asking whether current session owns the lock . this time it must be unsuccessful due to lock file creation failed
            ret = workingBatchLock.CurrentSessionOwnsLock(ref lockMachine, ref lockSession, ref lockProcessId, ref snResult);
            if (ret == 0)
            {
                // In this path the lock fields are cleared only when showError is true. With
                // showError false, batchID stays set on the lock.
                if (showError)
                {
                    workingBatchLock.FileName = "";
                    workingBatchLock.batchID = "";
                    lockDetailInfor = String.Format(MessageFactory.GetString("Lock_Details"), lockMachine, lockSession, lockProcessId);
                    lockDetailInfor = MessageFactory.GetString("Batch_Open_Error") + Environment.NewLine + lockDetailInfor;
                    MessageBoxEx.ShowInformationMessage(lockDetailInfor);
                }
            }
            return false;
        }

        /// <summary>
        /// Same as the three-argument overload, with the lock details shown to the user on failure.
        /// </summary>
        public static bool WorkOnBatch(string batchID, string msg)
        {
            return WorkOnBatch(batchID, msg, true);
        }

        /// <summary>
        /// Returns true when no batch is locked. Otherwise it returns whatever Unlock reports.
        /// </summary>
        public static bool StopWorkOnBatch()
        {
            // no batch locked , quit
            if (String.IsNullOrEmpty(workingBatchLock.batchID))
                return true;
            // unlock previous working batch
            return workingBatchLock.Unlock();
        }

        /// <summary>
        /// Tests document type field validity
        /// </summary>
        /// <param name="value">Value to validate.</param>
        /// <param name="position">Zero-based field position in document type field list.</param>
        /// <param name="docTypeName">Document type name.</param>
        /// <returns>Empty string if value is valid. Error message if value is invalid.</returns>
        public static string ValidateCurrentCell(string value, int position, string docTypeName)
        {
            // RfsFromName returns 0 when no document type has this name, so the check then runs
            // against handle 0.
            int rfs = RfsFromName(docTypeName);
            // Passing true selects internal field names (flag 0 in TestFieldValidEx). The result
            // is empty when the value passes, otherwise it is the localized error text.
            return TestFieldValidExNew(rfs, position, value, true);
        }

        /// <summary>
        /// Goes through the session's document types in list order, gets the cached handle for each
        /// Position, and returns the first handle whose name equals dn exactly, letter case
        /// included. It returns 0 when nothing matches, including when the list is empty.
        /// </summary>
        public static int RfsFromName(string dn)
        {
            int rfs = -1;
            for (int i = 0; i < _session.DocumentTypes.DocumentTypeList.Count; i++)
            {
                rfs = GetCachedDocumentTypeN(_session.DocumentTypes.DocumentTypeList[i].Position);
                if (GetDocumentTypeName(rfs) == dn)
                {
                    return rfs;
                }
            }
            return 0;
        }

        #region Private & Public Methods

        /// <summary>
        /// Wraps _TestFieldValidEx. A result above zero means the value is valid and the buffer is
        /// left as it is. On zero or below, the buffer's text is rebuilt with each message part
        /// localized, and the same error code is returned.
        /// </summary>
        private static int TestFieldValidEx(int rfs, int n, string fieldValue, int useDisplayNames, StringBuilder buf)
        {
            // Call the function and obtain error code in ret
            int ret = _TestFieldValidEx(rfs, n, fieldValue, useDisplayNames, buf);

            // If success, return ret
            if (ret > 0)
            {
                return ret;
            }

            // Build localized error message
            string errorMessage = buf.ToString().Replace("\r", "");
            string[] outMessageArray = errorMessage.Split('\n');
            int countOutmessageArray = outMessageArray.Length;
            string errorInfo = "";
            string dialogErrorInfo = "";
            errorMessage = "";
            for (int i = 0; i < countOutmessageArray; i++)
            {
                // The first line is kept as it is, as the heading of the message.
                if (i == 0)
                {
                    errorMessage = outMessageArray[i];
                    continue;
                }

                // keys and values 
                int index = outMessageArray[i].IndexOf(':');
                if (index >= 0)
                {
                    errorInfo = outMessageArray[i].Substring(0, index);

                    dialogErrorInfo = outMessageArray[i].Substring(index + 1);
                    //If still can't get localized message - return English message
                    if (dialogErrorInfo.StartsWith("Value is not valid UTF-8"))
                    {
                        dialogErrorInfo = MessageFactory.GetString("CVF_Value is not valid UTF-8", "Value is not valid UTF-8") + dialogErrorInfo.Substring(24);
                    }
                    else
                    {
                        // Other messages are looked up as "CVF_" followed by the full message
                        // text. The English text is used when no localized entry exists.
                        dialogErrorInfo = MessageFactory.GetString("CVF_" + dialogErrorInfo, dialogErrorInfo);
                    }
                    errorMessage += ("\r\n" + errorInfo + ":" + dialogErrorInfo);
                }
                //Handle multi-line errors
                else
                {
                    errorMessage += ("\r\n" + outMessageArray[i]);
                }
            }
            // The caller's buffer is emptied and refilled, so the caller reads the localized text
            // from the same StringBuilder it passed in.
            buf.Remove(0, buf.Length).Append(errorMessage);
            return ret;
        }

        public static string GetDocumentTypeName(int typeHandle)
        {
            // Names are read into a 128-character buffer whose capacity is passed as the limit.
            StringBuilder buffer = new StringBuilder(128);
            int len = 0;
            len = DbCSGetDocumentTypeName(typeHandle, buffer, buffer.Capacity);
            // A length of zero or below is treated as no name, and an empty string is returned.
            if (len > 0)
            {
                return buffer.ToString();
            }
            return String.Empty;
        }

        public static string TestFieldValidExNew(int rfs, int n, string fieldValue, bool useInternalNames)
        {
            // A 4096-character buffer holds the multi-line error text, so it can later be rebuilt
            // and localized.
            StringBuilder buffer = new StringBuilder(4096);
            int ret = 0;
            if (useInternalNames)
            {
                // true selects flag 0 (internal names), false selects flag 1 (display names).
                ret = TestFieldValidEx(rfs, n, fieldValue, 0, buffer);
            }
            else
            {
                ret = TestFieldValidEx(rfs, n, fieldValue, 1, buffer);
            }
            if (ret > 0)
            {
                return String.Empty;
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Builds barcodes from the file name, not from the image. The extension is removed, the
        /// name is split on '-', and the second part is split on '&amp;'. For example, "scan-ZZ
        /// A&amp;XX B.tif" gives the barcodes "ZZ A" and "XX B". Parts after the second '-' are
        /// ignored.
        /// </summary>
        public static List<DbAcquire.Barcode> GetBatch(string name)
        {
            FileInfo file = new FileInfo(name);
            // Replace removes the extension text wherever it appears in the name, not only at the
            // end.
            string[] rg = file.Name.Replace(file.Extension, "").Split('-');
            List<DbAcquire.Barcode> listBarcode = new List<DbAcquire.Barcode>();
            // A name without '-' gives an empty list.
            if (rg.Length < 2)
                return listBarcode;
            rg = rg[1].Split('&');
            foreach (string s in rg)
            {
                DbAcquire.Barcode barcode = new DbAcquire.Barcode();
                barcode.Value = s;
                // Each barcode made here gets the fixed Type "4".
                barcode.Type = "4";
                listBarcode.Add(barcode);
            }
            return listBarcode;
        }

        /// <summary>
        /// Returns the path of batchchecking.xml in the batch directory, or in the application
        /// startup folder when GetBatchDir fails. The directory is created when missing, and so is
        /// a file with an empty Profiles root, so callers can always load it.
        /// </summary>
        public static string GetDataErrorPath()
        {
            string fileName = "batchchecking.xml";
            //if the batch directory is not existed, load from the Application directory

            string path = "";
            if (!GetBatchDir(ref path))
                path = System.Windows.Forms.Application.StartupPath;
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // The path is joined with "/" rather than Path.Combine, and Windows accepts either
            // separator.
            string uri = path + "/" + fileName;
            if (!File.Exists(uri))
            {
                XElement element = new XElement("Profiles");
                element.Save(uri);
            }
            return uri;
        }

        /// <summary>
        /// Replaces m_profilesLog with the contents of the log file. If loading or deserializing
        /// throws, m_profilesLog stays as the empty ProfilesLog created first, and the exception
        /// goes to the caller.
        /// </summary>
        public static void ReadProfilesLog()
        {
            m_profilesLog = new ProfilesLog();
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, no external resources named in the document are
            // fetched while loading.
            doc.XmlResolver = null;
            string sPath = DbScannerHelper.GetDataErrorPath();
            doc.Load(sPath);

            //convert xmldoc to string
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            doc.WriteTo(xw);
            string xmlString = sw.ToString();

            m_profilesLog = (ProfilesLog)DbScannerHelper.DeserializeObject(xmlString, typeof(ProfilesLog));
        }

        /// <summary>
        /// Returns the error that stopped the log file being read, or an empty string once it was
        /// read, so that a caller does not save an empty log over it.
        /// </summary>
        public static string GetAllProfilesLog()
        {
            // read tells a failure while reading apart from a failure while computing totals. Only
            // a read failure is returned, so later errors are logged but still report success.
            bool read = false;
            string readError = "";
            try
            {
                m_profilesLog = new ProfilesLog();
                ReadProfilesLog();
                read = true;
                int actBatch = 0, actDoc = 0, actPage = 0;
                foreach (ProfileLog profileLog in m_profilesLog)
                {
                    // The counters are reset for each profile because GetTotalBatch adds to them
                    // instead of overwriting them.
                    actBatch = 0; actDoc = 0; actPage = 0;
                    // they are passed by reference
                    GetTotalBatch(profileLog.InvalidBatches, ref actBatch, ref actDoc, ref actPage);
                    profileLog.ActBatch = actBatch;
                    profileLog.ActDoc = actDoc;
                    profileLog.ActPage = actPage;
                }
            }
            catch (Exception e)
            {
                AppendErrorText("GetAllProfilesLog(): " + e.Message);
                if (!read)
                    readError = e.Message;
            }
            return readError;
        }

        /// <summary>
        /// Searches the already loaded m_profilesLog for the first profile that lists batchName
        /// among its invalid batches, refreshes its actual totals, and returns that same object. It
        /// returns null when no profile matches. The file is not read again here.
        /// </summary>
        public static ProfileLog GetProfileLogByBatch(string batchName)
        {
            int actBatch = 0, actDoc = 0, actPage = 0;
            InvalidBatch invalidBatch;
            foreach (ProfileLog profileLog in m_profilesLog)
            {
                invalidBatch = profileLog.InvalidBatches.Find(item => (item.Name == batchName));
                if (invalidBatch != null)
                {
                    actBatch = 0; actDoc = 0; actPage = 0;
                    // they are passed by reference
                    GetTotalBatch(profileLog.InvalidBatches, ref actBatch, ref actDoc, ref actPage);
                    profileLog.ActBatch = actBatch;
                    profileLog.ActDoc = actDoc;
                    profileLog.ActPage = actPage;
                    return profileLog;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds to the three counters for each invalid batch that still exists by name in _batches:
        /// one batch, its document count, and the page count of each document. Batches no longer
        /// loaded are skipped. For example, one batch found with 3 documents of 2 pages each adds
        /// 1, 3 and 6. On an exception the error is logged and the totals so far are kept.
        /// </summary>
        public static void GetTotalBatch(List<InvalidBatch> invBatches, ref int actBatch, ref int actDoc, ref int actPage)
        {
            try
            {
                Batch item;
                foreach (InvalidBatch invBatch in invBatches)
                {
                    item = _batches.Find(delegate(Batch itemI)
                    {
                        return itemI.Name == invBatch.Name;
                    });
                    if (item != null)
                    {
                        actBatch++;
                        actDoc += item.Documents.Count;
                        foreach (Document doc in item.Documents)
                        {
                            actPage += doc.Pages.Count;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppendErrorText("GetTotalBatch(): " + e.Message);
            }
        }


        /// <summary>
        /// Saves the log in three steps: the entry with the same Id is replaced, profiles left with
        /// no invalid batches are dropped, then the text summary and the XML file are written. Any
        /// exception is caught, and its message goes into errMsg and the error log.
        /// </summary>
        public static void SaveProfilesLog(ProfileLog profileLog, ref string errMsg)
        {
            try
            {
                int index = m_profilesLog.FindIndex(item => (item.Id == profileLog.Id));
                // update profilesLog
                if (index >= 0)
                {
                    m_profilesLog[index] = profileLog;
                }
                // Remove profilesLog without invalid batch
                m_profilesLog.RemoveAll(item => (item.InvalidBatches.Count == 0));

                //serialize object
                string x = SerializeObject(m_profilesLog, typeof(ProfilesLog)).Trim();

                if (profileLog != null)
                {
                    SaveLog(profileLog, "");
                }

                //load data to xmldoc and save
                XmlDocument doc = new XmlDocument();
                // The text is loaded into an XmlDocument before saving, so text that is not
                // well-formed XML throws here and the file is left unchanged.
                doc.LoadXml(x);
                string rootPath = DbScannerHelper.GetDataErrorPath();
                doc.Save(rootPath);
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                AppendErrorText("SaveProfilesLog(): " + e.Message);
            }
        }

        /// <summary>
        /// Writes a plain-text summary for one profile into a "log" folder under the batch
        /// directory. When no batch directory is found it returns without writing. An empty
        /// pfileName makes the name from the scan date (pattern MMddyyyyhhmmss) followed by the
        /// profile name and ".log".
        /// </summary>
        public static void SaveLog(ProfileLog profileLog, string pfileName)
        {
            try
            {
                string path = "";
                
                if (!GetBatchDir(ref path))
                    return;
                ScanProfiles scanProfiles = LoadScanProfiles(false);
                // If no profile matches ProfileId, using scanProfile for the file name throws, and
                // the catch below logs the error.
                ScanProfile scanProfile = scanProfiles.GetProfileById(profileLog.ProfileId);
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(path, "log"));
                if (!Directory.Exists(dirInfo.FullName))
                    dirInfo.Create();
                string fullpathLogfile = "";
                if (pfileName != "")
                    fullpathLogfile = pfileName;
                else
                    fullpathLogfile = Path.Combine(dirInfo.FullName, String.Format("{0:MMddyyyyhhmmss}", UIFactory.GetCorrectValue("date", profileLog.ScanDateTime)) + scanProfile.ProfileName + ".log");
                string space = "     ";
                // An existing file with this name is left untouched, so a summary is written once
                // per file name.
                if (!File.Exists(fullpathLogfile))
                {
                    using (StreamWriter sw = new StreamWriter(fullpathLogfile))
                    {
                        sw.WriteLine("------------------" + MessageFactory.GetString("TotalSummary") + "------------------");
                        sw.WriteLine(space + MessageFactory.GetString("NumOfBatchesInScan") + ": " + profileLog.ActBatch);
                        sw.WriteLine(space + MessageFactory.GetString("NumOfDocumentsInScan") + ": " + profileLog.ActDoc);
                        sw.WriteLine(space + MessageFactory.GetString("NumOfPagesInScan") + ": " + profileLog.ActPage);
                        sw.WriteLine(space + MessageFactory.GetString("NumOfSidesStored") + ": " + profileLog.PageSide);
                        sw.WriteLine(space + MessageFactory.GetString("NumOfDiscardedPages") + ": " + profileLog.DiscardedPage);

                        sw.WriteLine("------------------" + MessageFactory.GetString("BatchSummary") + "------------------");

                        Batch item;
                        int n;
                        // Invalid batches that are no longer in _batches get no line in the batch
                        // summary.
                        foreach (InvalidBatch invBatch in profileLog.InvalidBatches)
                        {
                            item = _batches.Find(delegate(Batch itemI) 
                                {
                                    return itemI.Name == invBatch.Name;
                                });
                            if (item != null)
                            {
                                sw.WriteLine(space + item.Name + ": " + item.Documents.Count + " " + MessageFactory.GetString("TreeView_Documents"));
                                foreach (Document doc in item.Documents)
                                {
                                    n = 0;
                                    foreach (Page page in doc.Pages)
                                    {
                                        // Sides are added up across the document's pages. A page's
                                        // Sides value can be more than one, so this count can
                                        // differ from the page count printed before it.
                                        n += page.Sides;
                                    }
                                    sw.WriteLine(space + space + doc.Name + ": " + doc.Pages.Count + " " + MessageFactory.GetString("TreeView_Pages") + ": " + n + " " + MessageFactory.GetString("Sides"));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppendErrorText("SaveLog(): " + e.Message);
            }
        }

        /// <summary>
        /// Removes at most one profile: the first one listing any of the given batch names. Then
        /// the whole list is saved to the log file. Only XmlException is caught into errMsg, so
        /// errors from serializing or from other I/O go to the caller.
        /// </summary>
        public static void RemoveErrors(ref ProfilesLog profilesLog,List<string> lstInvalidBatch, ref string errMsg)
        {
            bool flg_break = false;
            ProfileLog it_profileLog = null;
            foreach (ProfileLog profileLog in profilesLog)
            {
                // The flag stops both loops at the first match, so other profiles that also list
                // these batches stay in the log.
                if (flg_break) break;
                foreach (InvalidBatch invalidBatch in profileLog.InvalidBatches)
                {
                    if (flg_break) break;
                    if (lstInvalidBatch.Contains(invalidBatch.Name))
                    {
                        flg_break = true;
                        it_profileLog = profileLog;
                    }
                }
            }
            // remove profileLog
            if (it_profileLog != null)
                profilesLog.Remove(it_profileLog);
            //Save after deleting
            //serialize object
            string x = SerializeObject(profilesLog, typeof(ProfilesLog)).Trim();
            //load data to xmldoc and save
            XmlDocument doc;
            try
            {
                doc = new XmlDocument();
                doc.LoadXml(x);
                string rootPath = DbScannerHelper.GetDataErrorPath();
                doc.Save(rootPath);
            }
            catch (XmlException e)
            {
                errMsg = e.Message;
            }
        }

        /// <summary>
        /// Reloads the log from disk, writes the expected counts into the first profile that lists
        /// any of the given batches, and saves the whole log. If the reload failed it returns the
        /// read error without saving, so an empty log is not written over the file.
        /// </summary>
        public static void UpdateProfilesLog(List<string> lstInvalidBatch, ExpectedBatch expectedBatch, ref string errMsg)
        {
            // Get current ProfilesLog
            bool flg_break = false;
            string readError = GetAllProfilesLog();
            if (readError != "")
            {
                errMsg = readError;
                return;
            }

            try
            {
                // update ProfilesLog with expectedBatch
                foreach (ProfileLog profileLog in m_profilesLog)
                {
                    if (flg_break) break;
                    foreach (InvalidBatch invalidBatch in profileLog.InvalidBatches)
                    {
                        if (flg_break) break;
                        if (lstInvalidBatch.Contains(invalidBatch.Name))
                        {
                            // Profiles after the first match are not changed, even if they list
                            // other batches from lstInvalidBatch.
                            flg_break = true; // so that we don't update another profileLog can't find an invalid batch
                            profileLog.ExpBatch = expectedBatch.NumOfBatch;
                            profileLog.ExpDoc = expectedBatch.NumOfDocument;
                            profileLog.ExpPage = expectedBatch.NumOfPage;
                        }
                    }
                }
                //serialize object
                string x = SerializeObject(m_profilesLog, typeof(ProfilesLog)).Trim();
                //load data to xmldoc and save
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(x);
                string rootPath = DbScannerHelper.GetDataErrorPath();
                doc.Save(rootPath);
            }
            catch (XmlException e)
            {
                errMsg = e.Message;
                AppendErrorText("UpdateProfilesLog(): " + e.Message);
            }
        }

        /// <summary>
        /// Sets batchState on each named batch found in _batches, writes it to disk, and refreshes
        /// the shared list with UpdateBatches only when the write left errMsg empty. Names not
        /// found are skipped. An empty list returns at once with errMsg cleared.
        /// </summary>
        public static void UpdateBatchesStatus(List<string> lstBatches, BatchState batchState, ref string errMsg)
        {
            errMsg = "";
            if (lstBatches.Count == 0) return;
            string path = "";
            if (!GetBatchDir(ref path))
            {
                errMsg = MessageFactory.GetString("InvalidFolder") + " " + path;
                return;
            }
            Batch batch;
            //update batch
            foreach (string batchName in lstBatches)
            {
                batch = _batches.Find(delegate(Batch itemI)
                {
                    return itemI.Name == batchName;
                });
                if (batch != null)
                {
                    batch.State = batchState;
                    // Only the Validated state touches documents. Other states change just the
                    // batch state before it is written.
                    if (batch.State == BatchState.Validated)
                    {
                        batch.ScanImage.FrontImageOk = true;
                        batch.ScanImage.BackImageOk = true;
                        foreach (Document document in batch.Documents)
                        {
                            // Save to Audit here
                            if (document.lDocVerified != (int)StatusCode.VERIFIED_SUCCESS)
                            {
                                AuditDocumentValidation(batch, document);
                            }

                            document.lDocVerified = (int)StatusCode.VERIFIED_SUCCESS;
                            bool flg = false;
                            // The image-ok flag depends on which action started validation.
                            // "tbiValidate" sets it. "tbiExecuteLookup" sets it only when the
                            // profile's TagValidation is Auto. Any other action, or Both or
                            // another tag setting, leaves it false.
                            if (ValidateAction == "tbiExecuteLookup")
                            {
                                if (batch.Profile.TagValidation == TagValidationType.Auto)
                                    flg = true;
                                else if (batch.Profile.TagValidation == TagValidationType.Both)
                                    flg = false;
                            }
                            else if (ValidateAction == "tbiValidate")
                            {
                                flg = true;
                            }
                            document.ScanImage.FrontImageOk = flg;
                            document.ScanImage.BackImageOk = flg;
                            foreach (Page page in document.Pages)
                            {
                                page.ScanImage.FrontImageOk = flg;
                                page.ScanImage.BackImageOk = flg;
                            }
                        }
                    }
                    // The batch is saved to a file named after the batch inside its own Path
                    // folder.
                    batch.Write(Path.Combine(batch.Path, batch.Name), ref errMsg);
                    if (errMsg == "")
                    {
                        //update batches
                        UpdateBatches(batch);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the status of one document both on the matching copy in _batches and on the passed
        /// object, so callers holding either see the change. Batch and document are matched by
        /// name. An empty name returns at once with errMsg cleared. Any exception puts its message
        /// into errMsg.
        /// </summary>
        public static void UpdateDocumentStatus(Batch batch, Document document, StatusCode statusCode, ref string errMsg)
        {
            try
            {
                errMsg = "";
                if (batch.Name == "" || document.Name == "") return;
                string path = "";
                if (!GetBatchDir(ref path))
                {
                    errMsg = MessageFactory.GetString("InvalidFolder") + " " + path;
                    return;
                }
                
                Batch itemBatch;
                Document itemDoc;

                itemBatch = _batches.Find(delegate(Batch itemI)
                {
                    return itemI.Name == batch.Name;
                });
                if (itemBatch != null)
                {
                    itemBatch.ScanImage.FrontImageOk = true;
                    itemBatch.ScanImage.BackImageOk = true;
                    itemDoc = itemBatch.Documents.Find(delegate(Document itemD)
                    {
                        return itemD.Name == document.Name;
                    });
                    if (itemDoc != null)
                    {
                        // Save audit data here
                        if (statusCode == StatusCode.VERIFIED_SUCCESS && itemDoc.lDocVerified != (int)StatusCode.VERIFIED_SUCCESS)
                        {
                            AuditDocumentValidation(itemBatch, document);
                        }
                        else if (statusCode != StatusCode.VERIFIED_SUCCESS && itemDoc.lDocVerified == (int)StatusCode.VERIFIED_SUCCESS)
                        {
                            AuditDocumentInvalidate(itemBatch, document);
                        }
                        
                        itemDoc.lDocVerified = (int)statusCode;
                        document.lDocVerified = (int)statusCode;
                        bool flg = false;
                        // The image-ok flag follows the same action and TagValidation rules as in
                        // UpdateBatchesStatus.
                        if (ValidateAction == "tbiExecuteLookup")
                        {
                            if (itemBatch.Profile.TagValidation == TagValidationType.Auto)
                                flg = true;
                            else if (itemBatch.Profile.TagValidation == TagValidationType.Both)
                                flg = false;
                        }
                        else if (ValidateAction == "tbiValidate")
                        {
                            flg = true;
                        }
                        itemDoc.ScanImage.FrontImageOk = flg;
                        itemDoc.ScanImage.BackImageOk = flg;

                        document.ScanImage.FrontImageOk = flg;
                        document.ScanImage.BackImageOk = flg;
                        foreach (Page page in itemDoc.Pages)
                        {
                            page.ScanImage.FrontImageOk = flg;
                            page.ScanImage.BackImageOk = flg;
                        }

                        foreach (Page page in document.Pages)
                        {
                            page.ScanImage.FrontImageOk = flg;
                            page.ScanImage.BackImageOk = flg;
                        }
                            
                    }
                    // The batch is marked Validated on both copies only when no document's Status
                    // differs from VERIFIED_SUCCESS. This runs even when the named document was
                    // not found.
                    itemDoc = itemBatch.Documents.Find(item => (item.Status != (int)StatusCode.VERIFIED_SUCCESS));
                    if (itemDoc == null)
                    {
                        // for session validation
                        itemBatch.State = BatchState.Validated;
                        batch.State = BatchState.Validated;
                        
                    }
                    // The batch is written and UpdateBatches is called, even when the named
                    // document was not found.
                    itemBatch.Write(itemBatch.Path + "\\" + itemBatch.Name, ref errMsg);
                    if (errMsg == "")
                    {
                        //update batches
                        UpdateBatches(itemBatch);
                    }
                }
            }
            catch(Exception e)
            {
                errMsg = e.Message;
            }
        }

        /// <summary>
        /// Reads the barcodes found on a page and fills the matching ref outputs. Barcodes are
        /// handled in list order, so a later barcode overwrites values set by an earlier one, and
        /// outputs with no matching barcode keep the caller's values. Each barcode's Value is
        /// changed in place.
        /// </summary>
        public static void ProcessBarcode(List<DbAcquire.Barcode> barcodes,
             ref string batchSeparator, ref string batchName,
            ref string docName, ref string documentSeparator, ref string[] fieldValue, ref int discard, bool detectUnknownBarcode)
        {
            string tmp = "";
            int i;
            foreach (DbAcquire.Barcode b in barcodes)
            {
                i = 0;
                while (i < b.Value.Length)
                {
                    // Control characters 0x01 to 0x1F are removed. NUL (0x00) is kept. The index
                    // advances only when nothing was removed, so characters that move into
                    // position i are checked too.
                    if (b.Value[i] < 0x20 && b.Value[i] > 0x00)
                    {
                        b.Value = b.Value.Remove(i, 1);
                    }
                    else
                    {
                        i++;
                    }
                }

                // A value like "$A$B" loses its first '$' and is split into the fields "A" and
                // "B". "$$x" does not match, because the second '$' is at index 1, so it falls
                // through to the checks below.
                if (b.Value.StartsWith("$") && b.Value.IndexOf('$', 1) > 1)
                {
                    fieldValue = b.Value.Remove(0, 1).Split('$');
                }
                else // PP stands for "page partition". This is the new user defined format
                    if (b.Value.StartsWith("PP ", StringComparison.CurrentCultureIgnoreCase))
                        ;
                    else
                        if (b.Value.StartsWith("DISCARD"))
                        {
                            // The first character is dropped and the rest is split on '%', and the
                            // part after the first '%' is read as the discard count. For example,
                            // "DISCARD%3" gives 3. int.Parse throws when that part is missing or
                            // not a number, and the exception reaches the caller.
                            tmp = b.Value.Remove(0, 1);
                            string[] disvalue = tmp.Split('%');
                            discard = int.Parse(disvalue[1]);
                        }
                        else if (b.Value.Contains(' '))
                        {
                            // Only the text before the first space is the code, and all text after
                            // it is the name. For example, "ZZ Batch 1" gives code "ZZ" and name
                            // "Batch 1".
                            string bar = b.Value.Substring(0, b.Value.IndexOf(' '));
                            string name = b.Value.Substring(b.Value.IndexOf(' ') + 1);
                            if (bar == "ZZ")
                            {
                                batchSeparator = bar;
                                // A code followed by nothing, such as "ZZ ", sets the separator
                                // but keeps the current name.
                                if (name.Length > 0)
                                {
                                    batchName = name;
                                }
                            }
                            else if (bar == "XX")
                            {
                                documentSeparator = bar;
                                if (name.Length > 0)
                                {
                                    docName = name;
                                }
                            }
                            else if (bar == "YY")
                            {
                                documentSeparator = bar;
                            }
                            else if (detectUnknownBarcode)
                            {
                                documentSeparator = b.Value;
                                docName = b.Value;
                            }
                        }
                        else if (detectUnknownBarcode)
                        {
                            documentSeparator = b.Value;
                            docName = b.Value;
                        }
            }
        }

        /// <summary>
        /// Returns batchName when free, otherwise the first of batchName_1, batchName_2 and so on
        /// not in use, with exact, case-sensitive matches. For example, if "Scan" and "Scan_1"
        /// exist, it returns "Scan_2". It searches a BinaryFormatter copy of Batches, not the live
        /// list.
        /// </summary>
        public static string GetUniqueBatchName(string batchName)
        {
            List<Batch> list = (List<Batch>)CopyList(Batches);
            string temp;
            Batch batch;
            bool flg = false;
            int i = 0;
            do
            {
                temp = batchName;
                if (i > 0)
                {
                    temp = batchName + "_" + i;
                }

                batch = list.Find(delegate(Batch itemI)
                {
                    return itemI.Name == temp;
                });
                if (batch != null)
                {
                    i++;
                }
                else
                {
                    flg = true;
                }
            } while (flg == false);
            return temp;
        }

        /// <summary>
        /// Finds a free name in the same way within batch.Documents: docName, then docName_1,
        /// docName_2 and so on.
        /// </summary>
        public static string GetUniqueDocumentName(Batch batch, string docName, string docPrefix, ScanMode scanMode)
        {
            bool flg = false;
            int count = 0;
            string temp;
            Document doc;
            do
            {
                temp = docName;
                if (count > 0)
                {
                    temp = docName + "_" + count;
                }
                doc = batch.Documents.Find(delegate(Document itemD)
                {
                    return itemD.Name == temp;
                });
                if (doc != null)
                {
                    count++;
                }
                else
                {
                    flg = true;
                }
            } while (flg == false);
            return temp;
        }

        /// <summary>
        /// Returns one more than the largest number found in the pages' front file names, taken
        /// between the first two characters and "F.". For example, "xx0012F.tif" gives 12, so the
        /// result is 13. Names that do not fit this pattern are skipped, and a batch with no
        /// numbered pages gives 1.
        /// </summary>
        public static int GetNextPageName(Batch batch)
        {
            int max = 0;
            string s;
            foreach (Document d in batch.Documents)
            {
                foreach (Page p in d.Pages)
                {
                    if (!string.IsNullOrEmpty(p.ScanImage.FrontFileName))
                    {
                        try
                        {
                            s = p.ScanImage.FrontFileName.Substring(2);
                            s = s.Substring(0, s.IndexOf("F."));
                            if (max < int.Parse(s))
                            {
                                max = int.Parse(s);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            max++;
            return max;
        }

        /// <summary>
        /// A simpler barcode reader that splits each value on spaces and only sets the separators
        /// and the document name. Every barcode that is not ZZ, XX or YY resets documentSeparator
        /// to "unknown" or "", so only the last barcode's type counts.
        /// </summary>
        public static void ProcessBarcode1(List<DbAcquire.Barcode> barcodes,
            ref string batchSeparator,
            ref string docName, ref string documentSeparator, bool detectUnknownBarcode)
        {
            string[] rg;
            foreach (DbAcquire.Barcode b in barcodes)
            {
                rg = b.Value.Split(' ');
                // String.Split always returns at least one element, so this test always passes.
                if (rg.Length > 0)
                {
                    if (rg[0] == "ZZ")
                    {
                        batchSeparator = rg[0];
                    }
                    else if (rg[0] == "XX")
                    {
                        // An "XX" barcode with no space leaves docName as it was.
                        if (rg.Length > 1)
                            docName = rg[1];
                        documentSeparator = rg[0];
                    }
                    else if (rg[0] == "YY")
                    {
                        documentSeparator = rg[0];
                    }
                    else
                    {
                        if (detectUnknownBarcode)
                        {
                            documentSeparator = "unknown";
                        }
                        else
                        {
                            documentSeparator = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The batch id column is the primary key, so adding a second row with the same id throws a
        /// ConstraintException.
        /// </summary>
        public static DataTable CreateBatchCheckingTable()
        {
            DataTable batchTable = new DataTable(BATCH_TABLE_NAME);
            batchTable.Columns.Add(BATCH_ID_F, typeof(string));
            batchTable.Columns.Add(NAME_F, typeof(string));
            batchTable.Columns.Add(STATUS_F, typeof(int));
            batchTable.Columns.Add("Expected", typeof(string));
            batchTable.Columns.Add("Actual", typeof(string));
            batchTable.PrimaryKey = new DataColumn[] { batchTable.Columns[BATCH_ID_F] };
            return batchTable;
        }

        /// <summary>
        /// This table sets no primary key, so duplicate document ids are accepted.
        /// </summary>
        public static DataTable CreateDocumentCheckingTable()
        {
            DataTable documentTable = new DataTable(DOCUMENT_TABLE_NAME)
            {
                Columns = { { DOCUMENT_ID_F, typeof(string) }, { BATCH_ID_F, typeof(string) }, { NAME_F, typeof(string) }, { STATUS_F, typeof(string) } }
            };
            return documentTable;
        }

        /// <summary>
        /// Makes a deep copy by round-tripping through BinaryFormatter. Every object reached from
        /// source must be marked serializable, or Serialize throws.
        /// </summary>
        public static object CopyObject(Object source)
        {
            MemoryStream ms = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Serialize(ms, source);
            ms.Position = 0;
            Object destination = (Object)bf.Deserialize(ms);
            return destination;
        }

        /// <summary>
        /// Deep-copies a whole list through CopyObject, so changes to the copy do not touch the
        /// original or its items.
        /// </summary>
        public static object CopyList(Object source)
        {
            return CopyObject(source);
        }

        #endregion
        #region bitmap
        /// <summary>
        /// Treats the text before the first tab as a day/month/year date in en-GB format and
        /// rewrites it as a short date in the current culture. The other tab-separated fields are
        /// kept. If parsing fails, the input is returned unchanged.
        /// </summary>
        public static String ConvertUKToLocalDate(String s)
        {
            try
            {
                String[] rg = s.Split('\t');
                DateTime t = DateTime.Parse(rg[0], CultureInfo.GetCultureInfo("en-gb"));
                rg[0] = t.ToShortDateString();
                return String.Join("\t", rg);
            }
            catch
            {

            }
            return s;
        }
        public static String ConvertLocalToUKDate(String s)
        {
            try
            {
                // Parses with the current culture and writes day/month/year without zero padding.
                // Text that does not parse is returned unchanged.
                DateTime t = DateTime.Parse(s);
                return String.Format("{0}/{1}/{2}", t.Day, t.Month, t.Year);
            }
            catch
            {

            }
            return s;
        }
        /// <summary>
        /// Passes all options on to ImageAcquire and returns its page list as it is.
        /// </summary>
        public static List<DbAcquire.Page> ScanImage(DbAcquire.DbImageAcquire dbImageAcquire, string sourcesFolder, string sourceName, Boolean duplexByDefault, Boolean lookForBarcode, Boolean singlePage, string targetFolder, Boolean colorPermitted, Boolean configure)
        {
            List<DbAcquire.Page> list = dbImageAcquire.ImageAcquire(sourcesFolder, sourceName, duplexByDefault, lookForBarcode, singlePage, targetFolder, colorPermitted, configure);
            return list;
        }
        #endregion
    }    
}
