/*
 * Handles batch and document maintenance for the scanning client: deleting a document under a
 * batch lock, pruning old folders from the deleted and exported areas, coordinating edits through
 * a shared events file and per-batch lock files, and encrypting or decrypting batch images with a
 * passphrase. A delete first offers to secure the batch that was current before, decrypts the
 * target batch if needed, then checks the events file before it locks, records the edit and writes
 * the batch. The batch encrypt and decrypt flows each take a temporary lock through
 * BatchLockedForSecurityOp and open an RC5 session from the passphrase. They then write or verify
 * a '.rc5' pattern file named after the batch and swap each front and back image with a
 * '~'-prefixed encrypted copy. BatchEncrypted tests only whether that '.rc5' file exists. These
 * methods read and overwrite shared static state: GbEventID, gbCurrentBatchName, gbPassPhrase and
 * gbPassNote.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Web;
using System.Configuration;
using Config = System.Configuration;

using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using SyriRia;

using BusinessEntities = DbScanner.BusinessEntities;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DbImageViewer;

namespace DbScanner.Helpers
{
    /// <summary>
    /// Functionality shared across tabs
    /// </summary>
    public static partial class DbScannerHelper
    {
        #region Public Methods

        /// <summary>
        /// Delete the document, gets the lock on the batch
        /// </summary>
        /// <param name="selectedDocument">The selected document.</param>
        /// <param name="imvFront">The imv front.</param>
        /// <param name="imvBack">The imv back.</param>
        public static bool DeleteDocumentGetLock(BusinessEntities.Document selectedDocument, uctlImageViewer imvFront, uctlImageViewer imvBack)
        {
            // A null selection deletes nothing and reports false.
            if (selectedDocument == null)
                return false;

            // The parent batch is the unit that is encryption-checked, locked, recorded and
            // rewritten, not the document alone.
            BusinessEntities.Batch tempBatch = selectedDocument.ParentBatch;

            // When this is the batch's only document, the whole batch is deleted through
            // DeleteBatchGetLock instead. The document delete is audited here because
            // DeleteScanDocument, which audits on the normal path, is not reached.
            if (tempBatch.Documents.Count == 1)
            {
                DbScannerHelper.AuditDocumentDelete(selectedDocument);
                return DeleteBatchGetLock(tempBatch, imvFront, imvBack);
            }

            // bForce is false, so the previously current batch is offered for encryption only if
            // it differs from this one. bCancel comes back true if the user cancelled that
            // encryption dialog, and the delete then stops whatever the encryption level.
            bool bCancel = false;
            PreviousBatchEncryptionCheck(false, tempBatch, ref bCancel);

            if (bCancel == true)
                return false;

            // If this batch is encrypted, the user must decrypt it here first; a failed or
            // abandoned decryption ends the delete. On success the batch becomes
            // gbCurrentBatchName.
            if (!CurrentBatchEncryptionCheck(tempBatch))
                return false;

            // The same localized operation text is passed to the events check, the lock step and
            // the events record, so all of them describe the edit the same way.
            string msg = MessageFactory.GetString("Delete_Operation");

            // SafeToEditBatch refuses when the stored event id is invalid or the events file shows
            // the batch was changed by another session since SetEventID.
            if (SafeToEditBatch(tempBatch, msg))
            {

                // A false result from WorkOnBatch ends the delete before anything is recorded or
                // removed.
                if (WorkOnBatch(tempBatch.Name, msg) == false)
                    return false;

                // The edit is recorded in the events file before the document is removed; the
                // returned flag is not checked.
                BatchRecordEditingEvent(tempBatch.Name, msg);

                // removeFiles is true here. The call still returns false when the user answers No
                // to the confirmation, and then nothing is written.
                if (DeleteScanDocument(selectedDocument, true, imvFront, imvBack))
                {
                    // If the batch write fails, UpdateLogBatch is skipped, but true is still
                    // returned because the document has already been deleted.
                    if (WriteBatch(tempBatch))
                    {
                        UpdateLogBatch(tempBatch.Name);
                    }
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Delete the document, gets the lock on the batch
        /// </summary>
        /// <param name="selectedDocument">The selected document.</param>
        public static bool DeleteDocumentGetLock(BusinessEntities.Document selectedDocument)
        {
            // This overload passes no image viewers, so DeleteScanDocument skips closing any
            // displayed image.
            return DeleteDocumentGetLock(selectedDocument, null, null);
        }
        /// <summary>
        /// Deletes the scan document process.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="removeFiles">if set to <c>true</c> [remove files].</param>
        /// <param name="imvFront">The imv front.</param>
        /// <param name="imvBack">The imv back.</param>
        public static bool DeleteScanDocument(BusinessEntities.Document document, bool removeFiles, uctlImageViewer imvFront, uctlImageViewer imvBack)
        {
            DialogResult result;

            // A document with no pages is deleted without asking; only documents with pages get
            // the Yes/No confirmation.
            if (document.Pages.Count > 0)
            {
                result = MessageBox.Show(MessageFactory.GetString("Document_Delete_Confirm"),
                    MessageFactory.GetString("Delete_Document"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            }
            else
            {
                result = DialogResult.Yes;
            }
            if (result == DialogResult.Yes)
            {
                // Each viewer's image is closed before Delete touches the image files; a null
                // viewer is simply skipped.
                if (imvFront != null)
                    imvFront.CloseImage();
                if (imvBack != null)
                    imvBack.CloseImage();
                // The MoveDeletedImages setting is converted to a bool and passed as Delete's
                // second argument alongside removeFiles.
                bool bMove = Convert.ToBoolean(MoveDeletedImages);
                document.Delete(removeFiles, bMove);
                // The audit entry is written only after Delete has run, and only on the Yes path.
                DbScannerHelper.AuditDocumentDelete(document);
                return true;
            }

            return false;
        }

        public static void RemoveDeletedBatches()
        {
            try
            {
                // Without a configured and existing deleted-batch folder there is nothing to
                // prune.
                string strPath = BatchDeletedFolder;
                if (String.IsNullOrEmpty(strPath) || !System.IO.Directory.Exists(strPath))
                    return;

                DirectoryInfo directory = null;
                // A day count of zero or less turns pruning off entirely (see the check below).
                int iDays = DaysRemoveDeletedBatch;

                string[] strFolders = System.IO.Directory.GetDirectories(strPath);

                if (strFolders != null && strFolders.Length > 0 && iDays > 0)
                {
                    foreach (string strFolder in strFolders)
                    {
                        directory = new DirectoryInfo(strFolder);
                        // A folder's age comes from its own LastWriteTime. With iDays = 30, a
                        // folder last written 31 days ago is deleted recursively, while one
                        // written 29 days ago is kept.
                        if ((DateTime.Now.Subtract(directory.LastWriteTime)) > TimeSpan.FromDays(iDays))
                        {
                            directory.Delete(true);
                        }
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Uses the same age rule as RemoveDeletedBatches, applied to the folder of batches
        /// exported to the archive, with DaysRemoveExportedBatch as the limit.
        /// </summary>
        public static void RemoveDbArchiveExportedBatches()
        {
            try
            {
                string strPath = BatchExportedToDbArchiveFolder;
                if (String.IsNullOrEmpty(strPath) || !System.IO.Directory.Exists(strPath))
                    return;

                DirectoryInfo directory = null;
                int iDays = DaysRemoveExportedBatch;

                string[] strFolders = System.IO.Directory.GetDirectories(strPath);

                if (strFolders != null && strFolders.Length > 0 && iDays > 0)
                {
                    foreach (string strFolder in strFolders)
                    {
                        directory = new DirectoryInfo(strFolder);
                        // Any exception, such as a locked file inside a folder, is swallowed by
                        // the empty catch. It ends the loop, so the remaining folders wait for a
                        // later call.
                        if ((DateTime.Now.Subtract(directory.LastWriteTime)) > TimeSpan.FromDays(iDays))
                        {
                            directory.Delete(true);
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Uses the same pruning rule again for the folder of batches exported to capture. It
        /// shares DaysRemoveExportedBatch with the archive variant, so both areas age out together.
        /// </summary>
        public static void RemoveDbCaptureExportedBatches()
        {
            try
            {
                string strPath = BatchExportedToDbCaptureFolder;
                if (String.IsNullOrEmpty(strPath) || !System.IO.Directory.Exists(strPath))
                    return;

                DirectoryInfo directory = null;
                int iDays = DaysRemoveExportedBatch;

                string[] strFolders = System.IO.Directory.GetDirectories(strPath);

                if (strFolders != null && strFolders.Length > 0 && iDays > 0)
                {
                    foreach (string strFolder in strFolders)
                    {
                        directory = new DirectoryInfo(strFolder);
                        if ((DateTime.Now.Subtract(directory.LastWriteTime)) > TimeSpan.FromDays(iDays))
                        {
                            directory.Delete(true);
                        }
                    }
                }
            }
            catch
            {
            }

        }
        
        /// <summary>
        /// Stores the events file's current event id in GbEventID. SafeToEditBatch later compares
        /// against this baseline, so SetEventID has to run before any edit check.
        /// </summary>
        public static void SetEventID()
        {
            BusinessEntities.EventsFile objFile = new BusinessEntities.EventsFile();
            objFile.LoadEventsFile( DbScannerSetting );
            // A negative id stored here makes every later SafeToEditBatch call fail with the
            // log-file error.
            GbEventID = objFile.GetCurrentEventID();

        }

        /// <summary>
        /// Decides whether a batch may be edited by checking whether another session has logged
        /// events for it since GbEventID was taken. Every refusal also shows a message to the user.
        /// </summary>
        public static bool SafeToEditBatch(BusinessEntities.Batch batch, string strMsg)
        {
            // A negative baseline means the events file could not be read when SetEventID ran, so
            // no edit is allowed.
            if (GbEventID < 0)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Log_File_Access_Format_Error"), ApplicationName);
                return false;
            }

            // The events file is reloaded on every call so that records added by other sessions
            // since the last check are seen.
            BusinessEntities.EventsFile file = new BusinessEntities.EventsFile();

            file.LoadEventsFile(DbScannerSetting);

            // When the loaded events file has no file name, the comparison is skipped and the edit
            // is allowed.
            if (String.IsNullOrEmpty(file.FileName) == false)
            {
                int iEventsUpdated = -1;
                // The result is negative on a read or format error and 1 when the batch was
                // updated elsewhere. Any other non-negative value lets the edit go ahead.
                iEventsUpdated = file.EventsUpdatedElsewhere(GbEventID, batch.Id);
                if (iEventsUpdated < 0)
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Log_File_Access_Format_Error"), ApplicationName);
                    return false;
                }
                else if (iEventsUpdated == 1)
                {
                    // If another session holds the lock, BatchLocked shows the owner's details
                    // itself; otherwise the generic 'batch has changed' message is shown. Either
                    // way the edit is refused.
                    if (BatchLocked(batch.Id, strMsg) == false)
                    {
                        MessageBoxEx.ShowErrorMessage(String.Format(MessageFactory.GetString("Batch_Has_Changed"),
                            batch.Name), ApplicationName);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Lock the passed in batch for editing
        /// </summary>
        /// <param name="batch">The batch to lock.</param>
        /// <param name="strMsg">The string MSG.</param>
        public static bool LockBatch(BusinessEntities.Batch batch, string strMsg)
        {
            // Takes an exclusive lock for a batch, optionally claiming one that already exists.
            // Returns true once this session holds the lock.
            if (batch == null)
                return false;

            // This first lock object only probes for an existing lock under the batch name; a
            // second object creates the new lock.
            BusinessEntities.LockFile lockFile = new BusinessEntities.LockFile();

            if (!lockFile.IntentToLockBatchId(DbScannerSetting, batch.Name))
                return false;

            // When a lock already exists, the user may claim it. Answering Yes deletes the
            // existing lock file; answering No leaves it and gives up.
            if (lockFile.IsPresent())
            {
                DialogResult result = MessageBox.Show(MessageFactory.GetString("Batch_Claim_Full_Lock_Confirm"), 
                    string.Format(MessageFactory.GetString("Batch_Name"), batch.Name),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                if (result == DialogResult.Yes)
                {
                    lockFile.DeleteLockFile();
                }
                else
                {
                    return false;
                }
            }
            
            BusinessEntities.LockFile newLockFile = new BusinessEntities.LockFile();

            if (!newLockFile.SetLockBatchId(DbScannerSetting, batch.Name))
                return false;

            // CreateLockFile failing does not always mean failure. CurrentSessionOwnsLock returns
            // 1 when this session already owns the lock, and that case falls through to true.
            if (!newLockFile.CreateLockFile(strMsg))
            {
                string errMsg = "";
                string owningUser = "";
                string owningWorkstation = "";
                string version = ""; 
                int owningProcessId = 0;
                int iRet = 0;

                iRet = newLockFile.CurrentSessionOwnsLock(ref owningUser, ref owningWorkstation, ref owningProcessId, ref version);

                // A result of 0 means another session owns the lock, and its user, workstation and
                // process id are shown. A result of -1 is an access error. Any other value not
                // above 0 shows an empty message.
                if (iRet <= 0)
                {
                    if (iRet == 0)
                    {
                        string theDetails = String.Format(MessageFactory.GetString("Lock_Details"), owningUser,
                          owningWorkstation, owningProcessId);

                        errMsg = MessageFactory.GetString("Batch_Open_Error") + Environment.NewLine;
                        errMsg += theDetails;
                    }
                    else if (iRet == -1)
                    {
                        errMsg = MessageFactory.GetString("Batch_Access_Error");
                    }
                    MessageBoxEx.ShowErrorMessage(errMsg, ApplicationName);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// When the encryption warning is enabled, offers to encrypt the batch that was current
        /// before. The result reaches the caller only through bCancel.
        /// </summary>
        public static void PreviousBatchEncryptionCheck(bool bForce, BusinessEntities.Batch b, ref bool bCancel)
        {
            // A zero EncryptionWarning registry value turns this whole check off.
            int lWarning = RegEdit.GetSetting(HKEY_LOCAL_MACHINE, EncryptionWarning, 0);

            if (lWarning == 0)
                return;

            // The encryption level read here is handed to the encryption dialog and compared with
            // the mandatory level below.
            int lEncLevel = RegEdit.GetSetting(HKEY_LOCAL_MACHINE, EncryptionLevel, 0);
            bool bDo = false;

            // If this is the first batch checked out of many, then, well
            // and if this is the current batch then encrypt it
            BusinessEntities.Batch prevBatch = gbCurrentBatchName;
            
            if (prevBatch != null)
            {
                // With bForce the previous batch is always offered. Otherwise it is offered only
                // when another batch is now being opened. Names are compared case-insensitively,
                // so "batch1" and "BATCH1" are the same batch.
                if (bForce == true)
                    bDo = true;
                else if (b.Name.ToUpper() != prevBatch.Name.ToUpper())
                    bDo = true;

                // A previous batch that already has its '.rc5' file is not offered again.
                if (bDo == true && !BatchEncrypted(prevBatch))
                {
                    string strErrMsg = string.Empty;
                    string strPrevMsg = String.Format(MessageFactory.GetString("Secure_Previous_Batch"), prevBatch.Name);
                    
                    // EncryptBatchProcess returns 1 when the batch was encrypted, 0 when nothing
                    // was done or the user cancelled, and -2 when the security lock could not be
                    // taken.
                    int iResult = EncryptBatchProcess(prevBatch, strPrevMsg, lEncLevel, ref bCancel, ref strErrMsg);
                    if (iResult <= 0)
                    {
                        // Only negative results show strErrMsg here. bCancel keeps whatever the
                        // dialog set, and DeleteDocumentGetLock stops on it at any level.
                        if (iResult < 0)
                            MessageBoxEx.ShowInformationMessage(strErrMsg, ApplicationName);
                        if (lEncLevel == (int)ENC_LEV.Mandatory && bCancel == true)
                            return;
                    }
                }
            }
        }

        /// <param name="b">The batch that is being checked out or checked in</param>
        public static bool CurrentBatchEncryptionCheck(BusinessEntities.Batch b)
        {
            // Decrypts the given batch if it has a '.rc5' file, then makes it the current batch.
            // Returns false if decryption did not complete.
            if (BatchEncrypted(b))
            {
                string strErrMsg = string.Empty;
                // DecryptBatchProcess returns 1 after a successful decryption, 0 when the user
                // closed the dialog, and -1 when the security lock failed with a message in
                // strErrMsg.
                int iRetVal = DecryptBatchProcess(b, ref strErrMsg);
                if (iRetVal <= 0)
                {
                    if (iRetVal == -1)
                    {
                        MessageBoxEx.ShowInformationMessage(strErrMsg, ApplicationName);
                    }
                    // Both 0 and -1 leave the batch encrypted and not current, so the caller must
                    // stop.
                    return false;
                }
            }
            // This is now the current batch and nothing is checked out
            gbCurrentBatchName = b;
            // gbCurrentBatchName is updated only here, after the batch is known to be decrypted; a
            // later PreviousBatchEncryptionCheck reads it.
            return true;
        }

        public static bool BatchLockedByCurrentUser(string batchName)
        {
            BusinessEntities.LockFile lockFile = new BusinessEntities.LockFile();

            // The result of SetLockBatchId is not checked; a failed setup shows up in the
            // ownership result.
            lockFile.SetLockBatchId(DbScannerSetting, batchName);

            string owningUser = "";
            string owningWorkstation = "";
            string version = "";
            int owningProcessId = 0;
            int iRet = lockFile.CurrentSessionOwnsLock(ref owningUser, ref owningWorkstation, ref owningProcessId, ref version);

            // Only a result of 1 means this session owns the lock. 0 (another owner) and -1
            // (access error) both count as not owned.
            if (iRet == 1)
            {
                return true;
            }

            return false;
        }

        public static bool BatchRecordEditingEvent(string batchId, string msg)
        {
            bool bRet = false;

            BusinessEntities.EventsFile file = new BusinessEntities.EventsFile();

            file.LoadEventsFile(DbScannerSetting);

            // Appends an edit record for the batch to the events file. DeleteDocumentGetLock
            // passes the batch name as batchId.
            bRet = file.AddRecord(batchId, msg);

            return bRet;
        }

        public static bool BatchExists(string batchName)
        {
            // Searches the loaded _batches list, comparing names case-insensitively through
            // ToUpper, so 'B1' matches 'b1'.
            foreach (BusinessEntities.Batch batch in _batches)
            {
                if (batch.Name.ToUpper() == batchName.ToUpper())
                    return true;
            }

           return false;
        }

        /// <summary>
        /// Reports whether another session holds the batch lock. If so it shows the owner's
        /// details, captioned with strBatchMsg.
        /// </summary>
        public static bool BatchLocked(string strBatchID, string strBatchMsg)
        {

            BusinessEntities.LockFile lockFile = new BusinessEntities.LockFile();
            lockFile.SetLockBatchId(DbScannerSetting, strBatchID);

            string owningUser = "";
            string owningWorkstation = "";
            int owningProcessId = 0;
            string version = "";
            int iRet = lockFile.CurrentSessionOwnsLock(ref owningUser, ref owningWorkstation, ref owningProcessId, ref version);

            // Only 0 (owned elsewhere) returns true. 1 (owned here) and -1 (access error) return
            // false without a message.
            if (iRet == 0)
            {

                string theDetails = String.Format(MessageFactory.GetString("Lock_Details"), owningUser,
                    owningWorkstation, owningProcessId);

                string errMsg = MessageFactory.GetString("Batch_Open_Error") + Environment.NewLine;
                errMsg += theDetails;
                MessageBoxEx.ShowErrorMessage(errMsg, strBatchMsg);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries to create the batch lock for an encryption or decryption step and returns true
        /// when this call created it. lockFile is passed by ref so the caller can delete the same
        /// lock afterwards.
        /// </summary>
        public static bool BatchLockedForSecurityOp(BusinessEntities.Batch batch, ref BusinessEntities.LockFile lockFile, ref string errMsg)
        {
            // User must still have lock file laying around
            lockFile.SetLockBatchId( DbScannerSetting , batch.Name );

            // An empty lock file name sets the error text, but the method still goes on to try
            // creating the lock.
            if (String.IsNullOrEmpty( lockFile.FileName))
            {
                errMsg = MessageFactory.GetString("Batch_LockFile_UnexpectedError");
            }

            string msgStr = string.Format(MessageFactory.GetString("Encrypting_Batch"), batch.Name);

            // If the lock already exists, errMsg is filled in according to who owns it, and false
            // is returned.
            if (lockFile.CreateLockFile(msgStr) == false)
            {
                // Batch already locked, get some details
                string owningUser = "";
                string owningWorkstation = "";
                string version = "";
                int owningProcessId = 0;
                int iRet = 0;

                iRet = lockFile.CurrentSessionOwnsLock(ref owningUser, ref owningWorkstation, ref owningProcessId, ref version);

                // 0 gives the other owner's details and -1 gives an access error.
                if (iRet <= 0)
                {
                    if (iRet == 0)
                    {
                        string theDetails = String.Format(MessageFactory.GetString("Lock_Details"), owningUser,
                            owningWorkstation, owningProcessId);

                        errMsg = MessageFactory.GetString("Batch_Open_Error") + Environment.NewLine;
                        errMsg += theDetails;
                    }
                    else if (iRet == -1)
                    {
                        errMsg = MessageFactory.GetString("Batch_Access_Error");
                    }
                }
                else
                {
                    // A positive result means this session already holds the lock, for example
                    // because the batch is open here. That is still refused, since the security
                    // step needs a lock it created itself.
                    errMsg = MessageFactory.GetString("Batch_Currently_Opened_Warning");
                }
                return false;
            }

            return true;
        }
        public static bool BatchEncrypted(BusinessEntities.Batch batch)
        {
            if (batch != null)
            {
                // The pattern file is named after the batch inside its folder: Path 'C:\Scan' and
                // Name 'B1' give 'C:\Scan\B1.rc5'. A null batch counts as not encrypted.
                string strPath = Path.Combine(batch.Path, batch.Name) + ".rc5";
                if (File.Exists(strPath))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Encrypts each listed batch that is not yet encrypted, reusing one dialog. Once the user
        /// ticks ApplyToAll, the last passphrase is applied to the remaining batches without
        /// asking.
        /// </summary>
        public static bool EncryptBatches(List<BusinessEntities.Batch> batches, 
            int lEncLevel, ref bool bCancel)
        {
            bool bApplyToAll = false;
            string strPassPhrase = string.Empty;
            string strPassNote = string.Empty;
            string strErrMsg = string.Empty;
            string strNoteName = string.Empty;

            frmEncrypt objFrmEncrypt = new frmEncrypt( strPassPhrase, lEncLevel, true );

            foreach (BusinessEntities.Batch batch in batches)
            {
                // Batches that already have a '.rc5' file are skipped.
                if (!BatchEncrypted(batch))
                {
                    strErrMsg = string.Empty;

                    BusinessEntities.LockFile lockFile = new BusinessEntities.LockFile();

                    // A batch whose security lock cannot be taken is skipped silently; its error
                    // text is discarded.
                    if (BatchLockedForSecurityOp(batch, ref lockFile, ref strErrMsg))
                    {
                        // In apply-to-all mode, strPassPhrase holds the passphrase accepted for an
                        // earlier batch.
                        if (bApplyToAll == true)
                        {
                            if (EncryptBatch(batch, strPassPhrase, ref strErrMsg) == false)
                            {
                                MessageBoxEx.ShowErrorMessage(strErrMsg, ApplicationName);
                                lockFile.DeleteLockFile();
                                objFrmEncrypt.Close();
                                return false;
                            }

                            // The note sits next to the pattern file, e.g. 'C:\Scan\B1_note.txt'.
                            strNoteName = Path.Combine(batch.Path, batch.Name) + "_note.txt";

                            if (String.IsNullOrEmpty(objFrmEncrypt.PassNote) == false)
                            {
                                if (WriteNote(strNoteName, strPassNote, ref strErrMsg) == false)
                                {
                                    MessageBoxEx.ShowErrorMessage(strErrMsg, ApplicationName);
                                    lockFile.DeleteLockFile();
                                    objFrmEncrypt.Close();
                                    return false;
                                }
                            }
                            lockFile.DeleteLockFile();
                            continue;
                        }
                        else
                        {
                            // Before the dialog runs, strPassPhrase briefly holds the dialog
                            // caption; it is replaced by the real passphrase after OK.
                            strPassPhrase = string.Format( MessageFactory.GetString("Secure_Batches_ScanningArea"), batch.Name );
                            objFrmEncrypt.Text = strPassPhrase;
                            // The note field is prefilled with the current user name.
                            objFrmEncrypt.PassNote = _username;

                            bool bSuccess = false;

                            // OK either encrypts the batch or returns false on failure. Cancel
                            // sets bCancel and returns. Any other result leaves bSuccess false,
                            // ends the loop and skips this batch.
                            do
                            {
                                DialogResult result = objFrmEncrypt.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                    if (EncryptBatch(batch, objFrmEncrypt.PassPhrase, ref strErrMsg) == false)
                                    {
                                        MessageBoxEx.ShowErrorMessage(strErrMsg, ApplicationName);
                                        lockFile.DeleteLockFile();
                                        objFrmEncrypt.Close();
                                        return false;
                                    }
                                    strPassPhrase = objFrmEncrypt.PassPhrase;
                                    strPassNote = objFrmEncrypt.PassNote;
                                    bSuccess = true;
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    bCancel = true;
                                    lockFile.DeleteLockFile();
                                    objFrmEncrypt.Close();
                                    return false;
                                }
                                else
                                    break;
                            } while (!bSuccess);
                            strNoteName = Path.Combine(batch.Path, batch.Name) + "_note.txt";

                            if (bSuccess)
                            {
                                // ApplyToAll is read only while it is still false; once set, later
                                // batches skip the dialog.
                                if (bApplyToAll == false)
                                    bApplyToAll = objFrmEncrypt.ApplyToAll;

                                // The accepted passphrase and note become the shared values for
                                // later use.
                                gbPassPhrase = strPassPhrase;
                                gbPassNote = strPassNote;

                                if (!string.IsNullOrEmpty(objFrmEncrypt.PassNote))
	                            {
		                            if (WriteNote(strNoteName, strPassNote, ref strErrMsg) == false)
		                            {
			                            MessageBoxEx.ShowErrorMessage(strErrMsg, ApplicationName);
			                            lockFile.DeleteLockFile();
			                            objFrmEncrypt.Close();
			                            return false;
		                            }
	                            }
                            }
                        }
                        // The lock is released after each batch, whether or not it was encrypted.
                        lockFile.DeleteLockFile();
                    }
                }
            }

            objFrmEncrypt.Close();
            return true;
        }

        /// <summary>
        /// Encrypts the images in each subfolder of strPath, treating each subfolder as a batch
        /// named after the folder. No lock files are used, and a missing strPath returns true.
        /// </summary>
        public static bool EncryptFolders(string strPath, int lEncLevel, ref bool bCancel, ref string errMsg)
        {
            string[] strHolders = null;
            List<String> theImagesToEncrypt = null;
            
            bool bApplyToAll = false;
            string strPassPhrase = string.Empty;
            string strPassNote = string.Empty;
            string strNoteName = string.Empty;

            frmEncrypt objFrmEncrypt = new frmEncrypt(strPassPhrase, lEncLevel, true);

            string strFilePath = string.Empty;

            DirectoryInfo directory = null;

            if (Directory.Exists(strPath))
            {
                strHolders = Directory.GetDirectories(strPath);
                if (strHolders != null && strHolders.Length > 0)
                {
                    foreach (string strHolder in strHolders)
                    {
                        directory = new DirectoryInfo(strHolder);
                        // Each folder's pattern file is named after the folder, e.g.
                        // 'Out\B1\B1.rc5'. Its presence marks the folder as already encrypted.
                        strFilePath = Path.Combine(strHolder, directory.Name) + ".rc5";
                        if (!File.Exists(strFilePath))
                        {
                            // A folder with no images to encrypt is skipped without prompting.
                            theImagesToEncrypt = GetFileToEncrypt(directory, ref errMsg);
                            if (theImagesToEncrypt != null && theImagesToEncrypt.Count > 0)
                            {
                                if (bApplyToAll == true)
                                {
                                    if (EncryptCollectionImages(theImagesToEncrypt, strFilePath, strPassPhrase, ref errMsg) == false)
                                    {
                                        MessageBoxEx.ShowErrorMessage(errMsg, ApplicationName);
                                        objFrmEncrypt.Close();
                                        return false;
                                    }

                                    strNoteName = Path.Combine(strHolder, directory.Name) + "_note.txt";

                                    if (String.IsNullOrEmpty(objFrmEncrypt.PassNote) == false)
                                    {
                                        if (WriteNote(strNoteName, strPassNote, ref errMsg) == false)
                                        {
                                            MessageBoxEx.ShowErrorMessage(errMsg, ApplicationName);
                                            objFrmEncrypt.Close();
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    // The dialog caption names the folder being secured;
                                    // strPassPhrase is replaced after OK.
                                    strPassPhrase = String.Format(MessageFactory.GetString("Secure_Batches_ExportArea"), directory.Name);
                                    objFrmEncrypt.Text = strPassPhrase;
                                    objFrmEncrypt.PassNote = _username;

                                    bool bSuccess = false;

                                    // As in EncryptBatches, OK encrypts or returns false, Cancel
                                    // sets bCancel and returns, and any other result skips this
                                    // folder.
                                    do
                                    {
                                        DialogResult result = objFrmEncrypt.ShowDialog();
                                        if (result == DialogResult.OK)
                                        {
                                            if (EncryptCollectionImages(theImagesToEncrypt, strFilePath, objFrmEncrypt.PassPhrase, ref errMsg) == false)
                                            {
                                                MessageBoxEx.ShowErrorMessage(errMsg, ApplicationName);
                                                objFrmEncrypt.Close();
                                                return false;
                                            }
                                            strPassPhrase = objFrmEncrypt.PassPhrase;
                                            strPassNote = objFrmEncrypt.PassNote;
                                            bSuccess = true;
                                        }
                                        else if (result == DialogResult.Cancel)
                                        {
                                            bCancel = true;
                                            objFrmEncrypt.Close();
                                            return false;
                                        }
                                        else
                                            break;
                                    } while (!bSuccess);

                                    strNoteName = Path.Combine(strHolder, directory.Name) + "_note.txt";

                                    if (bSuccess)
                                    {
                                        // ApplyToAll is taken after the first success so that
                                        // later folders reuse strPassPhrase without the dialog.
                                        if (bApplyToAll == false)
                                            bApplyToAll = objFrmEncrypt.ApplyToAll;

                                        gbPassPhrase = strPassPhrase;
                                        gbPassNote = strPassNote;

                                        if (!string.IsNullOrEmpty(objFrmEncrypt.PassNote))
                                        {
                                            if (WriteNote(strNoteName, strPassNote, ref errMsg) == false)
                                            {
                                                MessageBoxEx.ShowErrorMessage(errMsg, ApplicationName);
                                                objFrmEncrypt.Close();
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Prompts for a passphrase and encrypts one batch. Returns 1 on success, 0 when nothing
        /// was done, and -2 when the security lock could not be taken.
        /// </summary>
        public static int EncryptBatchProcess(BusinessEntities.Batch batch, string strCaption, int lEncLevel, ref bool bCancel, ref string strErrMsg)
        {
            if (batch == null)
                return 0;

            // An already encrypted batch gives an informational message and 0.
            if (BatchEncrypted(batch))
            {
                MessageBoxEx.ShowInformationMessage(MessageFactory.GetString("Batch_Encrypted"), ApplicationName);
                return 0;
            }

            BusinessEntities.LockFile lockFile = new BusinessEntities.LockFile();

            // The lock error is shown here, so callers receiving -2 need not show it again.
            if (!BatchLockedForSecurityOp(batch, ref lockFile, ref strErrMsg))
            {
                MessageBoxEx.ShowErrorMessage(strErrMsg, ApplicationName);
                // 0 = no encryption done, but it was ok
                // -1 = some error passed back, info and not being able to process
                // -2 = batch containning this batch is already open, but might not
                //      be loaded yet in the batch tree. Don't continue
                return -2;
            }

            // The formatted caption is passed to the dialog's constructor.
            string strPassPhrase = string.Format(MessageFactory.GetString("Secure_Batch"), batch.Name);

            frmEncrypt objFrmEncrypt = new frmEncrypt(strPassPhrase, lEncLevel, false);

            objFrmEncrypt.PassNote = _username;
            bool bSuccess = false;

            // If encryption fails after OK, the error is shown and the dialog opens again for
            // another attempt. Cancel sets bCancel, and any other result just stops.
            do
            {
                DialogResult result = objFrmEncrypt.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (EncryptBatch(batch, objFrmEncrypt.PassPhrase, ref strErrMsg))
                    {
                        bSuccess = true;
                    }
                    else
                    {
                        MessageBoxEx.ShowErrorMessage(strErrMsg, ApplicationName);
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    bCancel = true;
                    break;
                }
                else
                    break;
            } while (!bSuccess);

            string strNoteName = Path.Combine(batch.Path, batch.Name) + "_note.txt";

            objFrmEncrypt.Close();

            // A failure to write the note is reported but still counts as success.
            if (bSuccess)
            {
                // The shared passphrase and note are updated only after a successful encryption.
                gbPassPhrase = objFrmEncrypt.PassPhrase;
                gbPassNote = objFrmEncrypt.PassNote;

                if (!string.IsNullOrEmpty(objFrmEncrypt.PassNote))
	            {
		            if (WriteNote(strNoteName, objFrmEncrypt.PassNote, ref strErrMsg) == false)
		            {
			            MessageBoxEx.ShowErrorMessage(strErrMsg, ApplicationName);
		            }
	            }
                // The lock is released on both the success and the no-op path.
                lockFile.DeleteLockFile();
                return 1;
            }

            lockFile.DeleteLockFile();

            return 0;
        }

        /// <summary>
        /// Prompts for the passphrase and decrypts one batch. Returns 1 on success, 0 when there
        /// was nothing to do or the user closed the dialog, and -1 when the security lock failed.
        /// </summary>
        public static int DecryptBatchProcess(BusinessEntities.Batch batch, ref string strErrMsg)
        {
            // Ask for the password to decrypt
            if (batch == null)
                return 0;

            // A batch without a '.rc5' file gives an informational message and 0.
            if (!BatchEncrypted(batch))
            {
                MessageBoxEx.ShowInformationMessage(MessageFactory.GetString("Batch_Decrypted"), ApplicationName);
                return 0;
            }

            BusinessEntities.LockFile lockFile = new BusinessEntities.LockFile();

            // Can I get lock to do this security? If not, can't go on.
            if (!BatchLockedForSecurityOp(batch, ref lockFile, ref strErrMsg))
            {
                // BatchLockedForSecurityOp has filled strErrMsg, and CurrentBatchEncryptionCheck
                // shows it for -1.
                return -1;
            }

            frmDecrypt objFrmDecrypt = new frmDecrypt(batch);

            string strRawName = Path.Combine(batch.Path, batch.Name) + ".rc5";
            string strNoteName = Path.Combine(batch.Path, batch.Name) + "_note.txt";

            string strNoteText = string.Empty;

            // A missing or unreadable note only produces a warning; decryption still goes ahead
            // without a note in the dialog.
            if (ReadNote( strNoteName, ref strNoteText, ref strErrMsg) == false)
            {
                MessageBoxEx.ShowWarningMessage(strErrMsg, ApplicationName);
            }
            else {
                objFrmDecrypt.Note = strNoteText;
            }

            bool bSuccess = false;

            // A wrong passphrase keeps the dialog open with an error. The error is the text from
            // DecryptBatch or, if that is empty, a prompt for the correct passphrase. Any non-OK
            // result ends the loop.
            do
            {
                DialogResult result = objFrmDecrypt.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (DecryptBatch(batch, objFrmDecrypt.PassPhrase, ref strErrMsg))
                    {
                        bSuccess = true;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strErrMsg))
                        {
                            objFrmDecrypt.SetError(strErrMsg);
                        }
                        else
                        {
                            objFrmDecrypt.SetError(MessageFactory.GetString("Batch_Encrypt_Correct_Pass_Phrase"));
                        }

                    }
                }
                else
                    break;
            } while (!bSuccess);

            objFrmDecrypt.Close();

            // Without success the lock is released and the images and pattern file stay encrypted.
            if (!bSuccess)
            {
                lockFile.DeleteLockFile();
                return 0;
            }

            // After a successful decryption the pattern file and note are removed, so
            // BatchEncrypted now reports false.
            if (File.Exists(strRawName))
            {
                File.Delete(strRawName);
            }

            if (File.Exists(strNoteName))
            {
                File.Delete(strNoteName);
            }

            lockFile.DeleteLockFile();

            return 1;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Decrypts the batch.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="password">The password.</param>
        /// <param name="errMsg">The err MSG.</param>
        private static bool DecryptBatch(BusinessEntities.Batch batch, string password, ref string errMsg)
        {
            // The batch's pattern file is used to check the passphrase before any image is
            // touched.
            string strRawName = Path.Combine(batch.Path, batch.Name) + ".rc5";

            // hRC5 = as passed back from RC5CreateSession()
            int hRC5 = CreateRC5Session(password, ref errMsg);
            // A zero handle means the session could not be created; errMsg comes from
            // CreateRC5Session.
            if (hRC5 == 0)
                return false;

            // A result of 0 means the passphrase does not match the pattern file or could not be
            // checked. DecryptBatchProcess supplies a default message if errMsg stays empty.
            int iRetVal = VerifyRC5Password(hRC5, strRawName, ref errMsg);
            if (iRetVal == 0)
                return false;  // Will pick up Error Messages in the calling routing

            // Decryption stops at the first failing image; images already handled stay decrypted.
            if (!DecryptBatchDocsImages(batch, hRC5, ref errMsg))
                return false;

            TerminateRC5Session(hRC5);
            return true;
        }

        /// <summary>
        /// Encrypts the batch.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="password">The password.</param>
        /// <param name="errMsg">The err MSG.</param>
        private static bool EncryptBatch(BusinessEntities.Batch batch, string password, ref string errMsg)
        {
            // contains the session info.
            string strRawName = Path.Combine(batch.Path, batch.Name) + ".rc5";

            // hRC5 = as passed back from RC5CreateSession()
            int hRC5 = CreateRC5Session(password, ref errMsg);
            if (hRC5 == 0)
                return false;

            // Writes the pattern file for this passphrase. From this point BatchEncrypted reports
            // the batch as encrypted, even before the images are processed.
            int iRetVal = CreateRC5PasswordPattern(hRC5, strRawName, ref errMsg);
            if (iRetVal == 0)
                return false;  // Will pick up Error Messages in the calling routing

            // Each document's scan image and page images are encrypted in order, stopping at the
            // first failure.
            if (!EncryptBatchDocsImages(batch, hRC5, ref errMsg))
                return false;

            TerminateRC5Session(hRC5);
            return true;
        }

        /// <summary>
        /// Encrypts the collection mages.
        /// </summary>
        /// <param name="fileNames">The file names.</param>
        /// <param name="passFile">The pass file.</param>
        /// <param name="password">The password.</param>
        /// <param name="errMsg">The err MSG.</param>
        private static bool EncryptCollectionImages(List<string> fileNames, string passFile, string password, ref string errMsg)
        {
            // Create a password key file
            // contains the session info.
            // hRC5 = as passed back from RC5CreateSession()
            int hRC5 = CreateRC5Session(password, ref errMsg);
            if (hRC5 == 0)
                return false;

            // passFile becomes the folder's pattern file, checked later by BatchEncrypted-style
            // tests on that path.
            int iRetVal = CreateRC5PasswordPattern(hRC5, passFile, ref errMsg);
            if (iRetVal == 0)
                return false;  // Will pick up Error Messages in the calling routing
            string strEncName = string.Empty;
            string strFileName = string.Empty;

            // Names that no longer exist are skipped without error.
            foreach (var strFront in fileNames)
            {
                if (File.Exists(strFront))
                {
                    strFileName = strFront;
                    // The encrypted copy goes beside the original with a '~' prefix, e.g.
                    // 'Out\B1\p1.tif' becomes 'Out\B1\~p1.tif'.
                    strEncName = Path.Combine(Path.GetDirectoryName(strFront), "~" +
                        Path.GetFileName(strFront));
                    iRetVal = RC5EncryptFile(hRC5, strFileName, strEncName);
                    if (iRetVal == 0)
                    {
                        errMsg = MessageFactory.GetString("Encrypt_File_Fail");
                        return false;
                    }
                    // The plain file is deleted only after its encrypted copy was written
                    // successfully.
                    File.Delete(strFileName);
                }
            }

            TerminateRC5Session(hRC5);
            return true;
        }

        /// <summary>
        /// When decrypting need to decrypt the images as well.
        /// </summary>
        private static bool DecryptBatchDocsImages(BusinessEntities.Batch batch, int hRC5, ref string errMsg)
        {
            // For each document, the document's own scan image is handled before its pages. The
            // folder comes from the document's parent batch.
            foreach (BusinessEntities.Document document in batch.Documents)
            {
                if (DecryptScanImage(document.ParentBatch.Path, document.ScanImage, hRC5, ref errMsg) == false)
                    return false;

                if (DecryptDocPagesImages(document, hRC5, ref errMsg) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mirrors DecryptBatchDocsImages in the encrypt direction, with the same order and the
        /// same stop at the first failure.
        /// </summary>
        private static bool EncryptBatchDocsImages(BusinessEntities.Batch batch, int hRC5, ref string errMsg)
        {
            foreach (BusinessEntities.Document document in batch.Documents)
            {
                if (EncryptScanImage(document.ParentBatch.Path, document.ScanImage, hRC5, ref errMsg) == false)
                    return false;

                if (EncryptDocPagesImages(document, hRC5, ref errMsg) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Page images live in the same batch folder as the document image.
        /// </summary>
        private static bool DecryptDocPagesImages(BusinessEntities.Document doc, int hRC5, ref string errMsg)
        {
            foreach (BusinessEntities.Page page in doc.Pages)
            {
                if (DecryptScanImage(doc.ParentBatch.Path, page.ScanImage, hRC5, ref errMsg) == false)
                    return false;
            }
            return true;
        }

        private static bool EncryptDocPagesImages(BusinessEntities.Document doc, int hRC5, ref string errMsg)
        {
            foreach (BusinessEntities.Page page in doc.Pages)
            {
                if (EncryptScanImage(doc.ParentBatch.Path, page.ScanImage, hRC5, ref errMsg) == false)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Start the process of decrypting images in the batch
        /// </summary>
        private static bool DecryptScanImage(string pathName, BusinessEntities.ScanImage si, int hRC5, ref string errMsg)
        {
            // A null scan image counts as a failure, which aborts the whole batch decryption.
            if (si == null)
                return false;
            try
            {
                // The encrypted name is the front file name with '~' in front, in the batch
                // folder.
                string strEncName = Path.Combine(pathName, "~" + si.FrontFileName);
                string strDecName = Path.Combine(pathName, si.FrontFileName ?? string.Empty);

                int iRetVal = 0;

                // Only encrypted copies that exist are processed, so files that are already plain
                // are skipped.
                if (File.Exists(strEncName))
                {
                    iRetVal = RC5DecryptFile(hRC5, strEncName, strDecName);
                    if (iRetVal == 0)
                    {
                        errMsg = MessageFactory.GetString("Decrypt_File_Fail");
                        return false;
                    }
                    // The '~' copy is removed only after the plain file was restored.
                    File.Delete(strEncName);
                }

                // The back side is optional; an empty BackFileName means a one-sided image.
                if (!string.IsNullOrEmpty(si.BackFileName))
                {
                    strEncName = Path.Combine(pathName, "~" + si.BackFileName);
                    strDecName = Path.Combine(pathName, si.BackFileName);
                    if (File.Exists(strEncName))
                    {
                        iRetVal = RC5DecryptFile(hRC5, strEncName, strDecName);
                        if (iRetVal == 0)
                        {
                            errMsg = MessageFactory.GetString("Decrypt_File_Fail");
                            return false;
                        }
                        File.Delete(strEncName);
                    }
                }
                return true;
            }
            catch
            {
                // Any exception during the file work is turned into the generic decrypt failure
                // message.
                errMsg = MessageFactory.GetString("Decrypt_File_Fail");
                return false;
            }
        }

        private static bool EncryptScanImage(string pathName, BusinessEntities.ScanImage si, int hRC5, ref string errMsg)
        {
            if (si == null)
                return false;
            try
            {

                string strEncName = Path.Combine(pathName, "~" + si.FrontFileName);
                string strDecName = Path.Combine(pathName, si.FrontFileName ?? string.Empty);
                int iRetVal = 0;

                // Mirrors DecryptScanImage. The plain file is encrypted to its '~' name and then
                // deleted, and missing plain files are skipped.
                if (File.Exists(strDecName))
                {
                    iRetVal = RC5EncryptFile(hRC5, strDecName, strEncName);
                    if (iRetVal == 0)
                    {
                        errMsg = MessageFactory.GetString("Encrypt_File_Fail");
                        return false;
                    }
                    File.Delete(strDecName);
                }

                if (!string.IsNullOrEmpty(si.BackFileName))
                {
                    strEncName = Path.Combine(pathName, "~" + si.BackFileName);
                    strDecName = Path.Combine(pathName, si.BackFileName);
                    if (File.Exists(strDecName))
                    {
                        iRetVal = RC5EncryptFile(hRC5, strDecName, strEncName);
                        if (iRetVal == 0)
                        {
                            errMsg = MessageFactory.GetString("Encrypt_File_Fail");
                            return false;
                        }
                        File.Delete(strDecName);
                    }
                }
                return true;
            }
            catch
            {
                // Any exception is turned into the generic encrypt failure message.
                errMsg = MessageFactory.GetString("Encrypt_File_Fail");
                return false;
            }
        }

        /// <summary>
        /// Encrypts the file.
        /// </summary>
        /// <param name="hRC5">The h RC 5.</param>
        /// <param name="rawName">Name of the raw.</param>
        /// <param name="encryptName">Name of the encrypt.</param>
        /// <param name="errMsg">The err MSG.</param>
        private static bool EncryptFile(int hRC5, string rawName, string encryptName, ref string errMsg)
        {
            // An existing target is removed first, so the encrypted output always starts from an
            // empty file.
            if (File.Exists(encryptName))
            {
                File.Delete(encryptName);
            }

            int iRetVal = RC5EncryptFile(hRC5, rawName, encryptName);
            if (iRetVal == 0)
            {
                errMsg = MessageFactory.GetString("Encrypt_File_Fail");
                return false;
            }

            // The raw file is deleted only after encryption reported success.
            File.Delete(rawName);
            return true;
        }

        #endregion
    }

}
