/*
 * Handlers for the main form's batch, document and page commands. Most of the "GetLock" methods
 * follow one pattern. They read the current selection from m_SelectedObject and stop if
 * auto-validation is running or the selection is the wrong type. They then turn on the wait cursor
 * and pass SafeToEditBatch and WorkOnBatch. Next they record an editing event, call a private
 * worker that changes the in-memory entities, save with WriteBatch and refresh the tree view.
 * Several commands check BatchLockedByCurrentUser again after the change and, if the lock is gone,
 * show a warning and reload the batches instead of writing. Cut and paste share the m_CutPage
 * field between two separate commands.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using COA.Infrastructure.Common.MessageBoxEx;
using COA.Globalization;
using DbScanner.Helpers;
using DbScanner.BusinessEntities;
using SyriRia;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {
        #region Encrypt/Decrypt Batch

        /// <summary>
        /// Encrypts the batch.
        /// </summary>
        private bool EncryptBatch()
        {
            // The as-cast gives null when anything other than a Batch is selected, and the command
            // then does nothing and returns false.
            Batch selectedBatch = m_SelectedObject as Batch;
            if (bAutoValidateInProgress || selectedBatch == null)
            {
                return false;
            }

            // The level comes from a machine-wide registry value, with 0 passed as the default
            // argument, and is handed unchanged to the helper.
            int encryptionLevel = RegEdit.GetSetting(@"HKEY_LOCAL_MACHINE\SOFTWARE\ElviRa\DbArchive\Main", @"EncryptionLevel", 0);

            // The localized format string gets the batch name inserted and is passed to the helper
            // as the message for this batch.
            String encryptionMessage = String.Format(MessageFactory.GetString(@"Secure_Batch"), selectedBatch.Name);

            bool writeLockFailed = false;
            string errText = string.Empty;
            // Thumbnail data is cleared before the helper runs and refilled afterwards with the
            // current view mode, whether encryption succeeded or not.
            ClearThumbnailImagesData();
            // The result is an integer code. A positive value is success. Zero is a failure with
            // no message. A negative value shows errText, which the helper fills through the ref
            // parameter.
            int encrypt = DbScannerHelper.EncryptBatchProcess(selectedBatch, encryptionMessage, encryptionLevel, ref writeLockFailed, ref errText);
            UpdateToolbarControls();

            FillThumbnailImagesData(m_ViewMode);

            // The active grid row is collapsed after the refill, so its children are not shown
            // expanded.
            if (gridMain.ActiveRow != null)
            {
                gridMain.ActiveRow.Expanded = false;
            }

            // Worked cases: 1 returns true, 0 returns false silently, and -3 shows errText and
            // returns false.
            if (encrypt <= 0)
            {
                if (encrypt < 0)
                {
                    MessageBoxEx.ShowErrorMessage(errText, "DbScanner");
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Decrypts the batch.
        /// </summary>
        private bool DecryptBatch()
        {
            Batch selectedBatch = m_SelectedObject as Batch;
            if (bAutoValidateInProgress || selectedBatch == null)
            {
                return false;
            }

            ClearThumbnailImagesData();
            string errText = string.Empty;
            // Only errText is passed by ref here. Decryption takes no level or message, unlike
            // EncryptBatchProcess.
            int decrypt = DbScannerHelper.DecryptBatchProcess(selectedBatch,  ref errText);
            UpdateToolbarControls();

            FillThumbnailImagesData(m_ViewMode);

            if (decrypt <= 0)
            {
                // Only exactly -1 shows the error text. Any other value at or below zero, such as
                // -2 or 0, returns false with no message.
                if (decrypt == -1)
                {
                    MessageBoxEx.ShowErrorMessage(errText, "DbScanner");
                }
                return false;
            }

            return true;
        }
        #endregion Encrypt/Decrypt Batch

        #region Document Actions

        /// <summary>
        /// Adds a page by scanning into the selected document. A selected Page also works, through
        /// its parent document.
        /// </summary>
        private void DocumentAddPageGetLock()
        {
            Document doc = m_SelectedObject as Document;
            // A pattern match replaces the document with the page's parent whenever the selection
            // is a Page, so both kinds of selection end up at one document.
            if (m_SelectedObject is Page page)
            {
                doc = page.ParentDocument;
            }            

            if (bAutoValidateInProgress || doc == null)
            {
                return;
            }

            // Check here if our batch is regina encrypted
            bool bShowWaitCursor = false;
            // The helper reports through the ref flag. When the flag comes back true the command
            // stops before the wait cursor is enabled, so no cursor reset is needed on this path.
            DbScannerHelper.PreviousBatchEncryptionCheck(false, doc.ParentBatch, ref bShowWaitCursor);
            if (bShowWaitCursor)
            {
                return;
            }

            // A false result from the current-batch encryption check also ends the command before
            // any lock is taken.
            if (!DbScannerHelper.CurrentBatchEncryptionCheck(doc.ParentBatch))
            {
                return;
            }
            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Document_Add_Page");
            if (DbScannerHelper.SafeToEditBatch(doc.ParentBatch, title))
            {
                if (DbScannerHelper.WorkOnBatch(doc.ParentBatch.Name, title))
                {
                    // The editing event is recorded before the scan starts, once the batch has
                    // been claimed for work.
                    DbScannerHelper.BatchRecordEditingEvent(doc.ParentBatch.Name, title);
                    if (DocumentAddPage(doc))
                    {
                        // The lock is checked again because the scan may take long enough for the
                        // batch to be taken by another user. Only a batch still locked by this
                        // user is written.
                        if (DbScannerHelper.BatchLockedByCurrentUser(doc.ParentBatch.Name))
                        {
                            DbScannerHelper.WriteBatch(doc.ParentBatch);
                            UpdateTreeViewLayoutDisplay();
                        }
                        else
                        {
                            // When the lock was lost, the change is not written. The user is
                            // warned and the batch list is reloaded.
                            MessageBoxEx.ShowErrorMessage(MessageFactory.GetString(@"Batch_LostData_Warning"), MessageFactory.GetString(@"Add_Page"));
                            RefreshScanBatches(false);
                        }
                    }
                }
            }

            // Reached on every path that enabled the wait cursor, including a refused safety check
            // or a failed work claim.
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Add page to selected document
        /// </summary>
        /// <param name="document">selected document</param>
        private bool DocumentAddPage(Document document)
        {
            // The form's scan mode and scan profile fields are set to append mode and this
            // document's batch profile before ScanImage is called.
            this.scanMode = ScanMode.AppendToPage;
            this.m_scanProfile = document.ParentBatch.Profile;
            ScanImage();

            return false;
        }

        /// <summary>
        /// Renames the document get lock.
        /// </summary>
        private void RenameDocumentGetLock()
        {
            Document doc = m_SelectedObject as Document;
            if (bAutoValidateInProgress || doc == null)
            {
                return;
            }

            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Rename_Document");

            // The name is captured before the dialog can change it, because the audit record needs
            // both the old and the new name.
            string oldDocName = doc.Name;
            // and get lock
            if (DbScannerHelper.SafeToEditBatch(doc.ParentBatch, title))
            {
                if (DbScannerHelper.WorkOnBatch(doc.ParentBatch.Name, title))
                {
                    LockFile fileLock = new LockFile();
                    // RenameDocument changes doc.Name only when it returns true. The audit, the
                    // editing event and the write happen only in that case.
                    if (RenameDocument(doc))
                    {
                        DbScannerHelper.AuditDocumentRename(doc, oldDocName);
                        DbScannerHelper.BatchRecordEditingEvent(doc.ParentBatch.Name, title);
                        // The tree view is refreshed only when the batch file was written
                        // successfully.
                        if (DbScannerHelper.WriteBatch(doc.ParentBatch))
                        {
                            UpdateTreeViewLayoutDisplay();
                        }
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Rename the document
        /// </summary>
        /// <param name="document">selected document</param>
        private bool RenameDocument(Document document)
        {
            // The same input box instance is shown again on each pass of the loop, so an error set
            // by SetError appears in the next display.
            frmInputBox input = new frmInputBox(MessageFactory.GetString(@"Rename_Document"), MessageFactory.GetString(@"Document_Enter_New_Name"));
            // The box starts with the current name so the user edits it rather than typing from
            // scratch.
            input.UpdatedValue = document.Name;
            bool complete = false;
            do
            {
                DialogResult result = input.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string value = input.UpdatedValue;
                    // An empty value, or one equal to the current name ignoring case, leaves the
                    // loop and returns false. For example, renaming "Invoice" to "INVOICE" counts
                    // as no change.
                    if (string.IsNullOrEmpty(value) || value.ToUpper() == document.Name.ToUpper())
                    {                        
                        break;
                    }
                    else if (DbScannerHelper.DocumentExists(document.ParentBatch.Documents, value))
                    {
                        // A name already used by another document in the same batch keeps the
                        // dialog open with an error, and the loop shows it again.
                        input.SetError(string.Format(MessageFactory.GetString(@"Document_Rename_ExistedName_Error"), value));
                    }
                    else if (!DbScannerHelper.BatchLockedByCurrentUser(document.ParentBatch.Name))
                    {
                        // If this user no longer holds the batch lock, the name is not applied and
                        // the dialog shows the lost-data warning instead.
                        input.SetError(MessageFactory.GetString(@"Batch_LostData_Warning"));
                    }
                    else
                    {
                        // Only this branch changes the entity, after the empty, duplicate and lock
                        // checks have all passed.
                        document.Name = input.UpdatedValue;
                        return true;
                    }
                }
                else
                {
                    // Any result other than OK, such as Cancel or closing the box, ends the loop
                    // with no change.
                    complete = true;
                }
            } while (!complete);

            return false;
        }

        /// <summary>
        /// Deletes the document get lock.
        /// </summary>
        private void DeleteDocumentGetLock()
        {
            // Deletion of a Document. The helper takes the lock and does the work, so no title or
            // SafeToEditBatch step appears here.
            Document doc = m_SelectedObject as Document;
            if (bAutoValidateInProgress || doc == null)
            {
                return;
            }

            WaitCursorEnabled(true);

            // and get lock
            if (DbScannerHelper.DeleteDocumentGetLock(doc))
            {
                // After a successful delete the single and multiple selections are cleared, so
                // later commands cannot act on the removed document.
                m_SelectedObject = null;
                if (m_SelectedObjects != null)
                {
                    m_SelectedObjects.Clear();
                }

                UpdateTreeViewLayoutDisplay();
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Sets how many pages the selected document should expect, using the usual lock-and-write
        /// sequence.
        /// </summary>
        private void AdjustNumberOfPagesGetLock()
        {
            Document doc = m_SelectedObject as Document;
            if (bAutoValidateInProgress || doc == null)
            {
                return;
            }

            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Adjust_Number_Of_Pages");

            if (DbScannerHelper.SafeToEditBatch(doc.ParentBatch, title))
            {
                if (DbScannerHelper.WorkOnBatch(doc.ParentBatch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(doc.ParentBatch.Name, title);

                    // AdjustNumberOfPages returns nothing. The lock check and write below
                    // therefore run even when the user cancelled the input box.
                    AdjustNumberOfPages(doc);

                    // The lock may have been lost while the dialog was open. If so, the batch is
                    // not written and the list is reloaded.
                    if (DbScannerHelper.BatchLockedByCurrentUser(doc.ParentBatch.Name))
                    {
                        DbScannerHelper.WriteBatch(doc.ParentBatch);
                        UpdateTreeViewLayoutDisplay();
                    }
                    else
                    {
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString(@"Batch_LostData_Warning"), MessageFactory.GetString(@"Adjust_Number_Of_Pages"));
                        RefreshScanBatches(false);
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        private void AdjustNumberOfPages(Document document)
        {
            // The loop ends on a successfully parsed value or on any non-OK dialog result.
            bool complete = false;

            // create frmInputBox window
            var input = new frmInputBox(MessageFactory.GetString(@"Adjust_Number_Of_Pages"),MessageFactory.GetString(@"Adjust_Number_Of_Pages_Enter_Number"))
                {UpdatedValue = "0"};

            do
            {
                // show frmInputBox window
                DialogResult result = input.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // byte.Parse accepts only 0 through 255. For example, "12" sets 12 expected
                    // pages, while "300", "-1" and "abc" throw and show Invalid_Value without
                    // leaving the loop.
                    byte value = 0;
                    try
                    {
                        value = byte.Parse(input.UpdatedValue);
                        // The count is stored on the document only after the parse succeeds, so a
                        // bad entry leaves PagesToExpect unchanged.
                        document.PagesToExpect = value;

                        complete = true;
                    }
                    catch
                    {
                        input.SetError(MessageFactory.GetString(@"Invalid_Value"));
                    }
                }
                else
                {
                    complete = true;
                }
            } while (!complete);

            // The box is closed explicitly once the loop ends, because it was shown repeatedly
            // with ShowDialog.
            input.Close();
        }

        #region RELEGATE PAGE 

        /// <summary>
        /// Merges the selected document into the one shown just before it in the grid, under the
        /// batch lock.
        /// </summary>
        private void RelegatePageToPreviousDocumentGetLock()
        {
            Document doc = m_SelectedObject as Document;

            if (bAutoValidateInProgress || doc == null)
            {
                return;
            }
            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Relegate_Page_To_Previous_Document");

            // and get lock
            if (DbScannerHelper.SafeToEditBatch(doc.ParentBatch, title))
            {
                if (DbScannerHelper.WorkOnBatch(doc.ParentBatch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(doc.ParentBatch.Name, title);
                    // The batch is written and the tree refreshed only when a previous document
                    // was found and the merge was done.
                    if (RelegatePageToPreviousDocument(doc))
                    {
                        DbScannerHelper.WriteBatch(doc.ParentBatch);
                        UpdateTreeViewLayoutDisplay();
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// relegate page
        /// </summary>
        /// <param name="document">selected document</param>
        private bool RelegatePageToPreviousDocument(Document document)
        {
            Document previousDoc = null;
            // The previous document is found from the grid layout, not the entity model, using the
            // active row's index among its siblings.
            int index = gridMain.ActiveRow.Index;
            if (index > 0)
            {
                // The sibling row at index - 1 in the parent's first child band is used. For
                // example, an active row at index 3 takes its "ReferObject" column value from row
                // 2.
                var previousSide = gridMain.ActiveRow.ParentRow.ChildBands[0].Rows[index - 1].ListObject as DataRowView;
                previousDoc = previousSide[@"ReferObject"] as Document;
            }

            // Index 0, or a row whose ReferObject is not a Document, leaves previousDoc null and
            // the method returns false.
            if (previousDoc != null)
            {
                // The audit entry is written before RelegateDoc runs, while both documents still
                // hold their original state.
                DbScannerHelper.AuditRelegateDocument(document, previousDoc);
                document.RelegateDoc(previousDoc);

                // The selection moves to the previous document so that the refresh after the write
                // points at it.
                m_SelectedObject = previousDoc;

                return true;
            }

            return false;
        }

        #endregion Relegate Page To Previous Document

        #region Convert To Document

        /// <summary>
        /// Converts the page to a new document
        /// </summary>
        private void ConvertToDocumentGetLock()
        {
            // Splits the selected page into a new document starting at that page.
            Page page = m_SelectedObject as Page;
            if (bAutoValidateInProgress || page == null)
            {
                return;
            }

            // The first page of a document cannot be promoted. The error is shown before the wait
            // cursor is enabled, so this return needs no cursor reset.
            if (page.ParentDocument.Pages.IndexOf(page) == 0)
            {
                MessageBoxEx.ShowErrorMessage(
                    MessageFactory.GetString(@"ERR_ALREADY_FIRST_PAGE_DOC", @"This is already the first page of a document"));
                return;
            }

            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Convert_To_Document");

            // and get lock
            Batch batch = page.ParentDocument.ParentBatch;

            if (DbScannerHelper.SafeToEditBatch(batch, title))
            {
                if (DbScannerHelper.WorkOnBatch(batch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(batch.Name, title);
                    if (ConvertToDocument(page))
                    {
                        // The lock is checked again after the in-memory conversion. A lost lock
                        // gives the warning and a reload instead of a write.
                        if (DbScannerHelper.BatchLockedByCurrentUser(batch.Name))
                        {
                            if (DbScannerHelper.WriteBatch(batch))
                            {
                                UpdateTreeViewLayoutDisplay();

                                //Expands the newly created parent doc
                                if (this.gridMain.Selected.Rows.Count == 1)
                                {
                                    // This runs only when exactly one row is selected after the
                                    // refresh.
                                    this.gridMain.Selected.Rows[0].ExpandAll();
                                }
                            }
                        }
                        else
                        {
                            MessageBoxEx.ShowErrorMessage(MessageFactory.GetString(@"Batch_LostData_Warning"), MessageFactory.GetString(@"Convert_To_Document"));
                            RefreshScanBatches(false);
                        }
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Converts the selected page to a new document.
        /// </summary>
        /// <param name="page">selected page</param>
        private bool ConvertToDocument(Page page)
        {
            // The original parent is kept for the audit record, which names both the old and the
            // new document.
            Document oldDoc = page.ParentDocument;
            // PromoteToDocument receives an empty name string. A null result is treated as failure
            // and nothing is audited or logged.
            Document doc = DbScannerHelper.PromoteToDocument(page, string.Empty);
            if (doc != null)
            {
                DbScannerHelper.AuditPromoteToDocument(page, oldDoc, doc);
                DbScannerHelper.UpdateLogBatch(doc.ParentBatch.Name);

                // Selecting the new document makes the following tree refresh and row expansion
                // act on it.
                m_SelectedObject = doc;

                return true;
            }

            return false;
        }

        #endregion Convert To Document

        #region Convert To BatchHeader

        /// <summary>
        /// Converts the page to a new batch
        /// </summary>
        private void ConvertToBatchHeaderGetLock()
        {
            // Splits the selected page into a new batch of its own.
            Page page = m_SelectedObject as Page;
            if (bAutoValidateInProgress || page == null)
            {
                return;
            }

            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Convert_To_Batch");

            // and get lock
            Batch batch = page.ParentDocument.ParentBatch;

            // Only the very first page of the batch is refused, meaning the first page of the
            // first document. The first page of the second document, for example, is allowed.
            if (batch.Documents.IndexOf(page.ParentDocument) == 0 &&
                   page.ParentDocument.Pages.IndexOf(page) == 0)
            {
                MessageBoxEx.ShowErrorMessage(
                    MessageFactory.GetString(@"ERR_ALREADY_FIRST_PAGE_DOC", @"This is already the first page of a document"));
                // The wait cursor was already on at this point, so it is turned off before this
                // early return.
                WaitCursorEnabled(false);
                return;
            } 

            if (DbScannerHelper.SafeToEditBatch(batch, title))
            {
                if (DbScannerHelper.WorkOnBatch(batch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(batch.Name, title);
                    if (ConvertToBatchHeader(page))
                    {
                        if (DbScannerHelper.BatchLockedByCurrentUser(batch.Name))
                        {
                            if (DbScannerHelper.WriteBatch(batch))
                            {
                                UpdateTreeViewLayoutDisplay();
                            }
                        }
                        else
                        {
                            MessageBoxEx.ShowErrorMessage(MessageFactory.GetString(@"Batch_LostData_Warning"), MessageFactory.GetString(@"Convert_To_Batch"));
                            RefreshScanBatches(false);
                        }
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Converts the selected page to a new batch.
        /// </summary>
        /// <param name="page">selected page</param>
        private bool ConvertToBatchHeader(Page page)
        {
            // A copy of the page's data is taken before promotion. It is used afterwards to find
            // the source batch whose log must be updated.
            object copyParentDoc = DbScannerHelper.CopyList(page);

            // The new batch is written to storage before it is added to the Batches list. If
            // PromoteToBatch returns null or the write fails, nothing is added and false is
            // returned.
            Batch btch = DbScannerHelper.PromoteToBatch(page, string.Empty);
            if (btch != null &&  DbScannerHelper.WriteBatch(btch))
            {

                // The new batch becomes the selection so that the refresh in the caller shows it.
                m_SelectedObject = btch;
                DbScannerHelper.Batches.Add(btch);
                // Both logs are updated: first the new batch's, then, when the copy is a Page, the
                // log of the batch the page came from.
                DbScannerHelper.UpdateLogBatch(btch.Name);

                if (copyParentDoc is Page parentPage)
                {
                    DbScannerHelper.UpdateLogBatch(parentPage.ParentDocument.ParentBatch.Name);
                }

                return true;
            }

            return false;
        }
        #endregion Convert To BatchHeader

        #region Delete Side

        private void DeleteSideGetLock()
        {
            // Deletes one side (front or back image) of the selected page, under the batch lock.
            Page page = m_SelectedObject as Page;
            if (bAutoValidateInProgress || page == null)
            {
                return;
            }

            // The batch and parent document are captured before deletion, so the selection can
            // move to the document after the write.
            Batch batch = page.ParentDocument.ParentBatch;
            Document oldDoc = page.ParentDocument;

            // Check here if our batch is regina encrypted
            bool bShowWaitCursor = false;
            // The same encryption checks as page adding are done, again before the wait cursor is
            // enabled.
            DbScannerHelper.PreviousBatchEncryptionCheck(false, batch, ref bShowWaitCursor);
            if (bShowWaitCursor)
            {
                return;
            }

            if (!DbScannerHelper.CurrentBatchEncryptionCheck(batch))
            {
                return;
            }
            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Delete_Operation");
            if (DbScannerHelper.SafeToEditBatch(batch, title))
            {
                if (DbScannerHelper.WorkOnBatch(batch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(batch.Name, title);
                    // The batch is written only if the user confirmed the deletion in DeleteSide.
                    if (DeleteSide(page, true))
                    {
                        if (DbScannerHelper.WriteBatch(batch))
                        {
                            // After a successful write the parent document becomes the selection
                            // and the multi-selection is cleared.
                            m_SelectedObject = oldDoc;
                            if (m_SelectedObjects != null)
                            {
                                m_SelectedObjects.Clear();
                            }
                            UpdateTreeViewLayoutDisplay();
                        }
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Deletes the side.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="removeFiles">if set to <c>true</c> [remove files].</param>
        private bool DeleteSide(Page page, bool removeFiles)
        {
            // A Yes/No confirmation comes first. Any answer other than Yes leaves the page
            // unchanged and returns false.
            DialogResult result = MessageBox.Show(MessageFactory.GetString(@"Side_Delete_Confirm"), MessageFactory.GetString(@"Delete_Side"), MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Asterisk);

            if (result == DialogResult.Yes)
            {
                // The side is identified by the active grid row's Name column. A non-empty
                // thumbnailName replaces it when a thumbnail was chosen.
                string sideType = ((gridMain.ActiveRow.ListObject as DataRowView)[@"Name"]).ToString();
                if (!string.IsNullOrEmpty(thumbnailName))
                {
                    sideType = thumbnailName;
                }

                // A name ending in "F" marks the front side. The back file name moves into the
                // front slot and the back is emptied, so the remaining side becomes the front. Any
                // other name only empties the back file name.
                if (sideType.EndsWith(@"F"))
                {
                    page.ScanImage.FrontFileName = page.ScanImage.BackFileName;
                    page.ScanImage.BackFileName = string.Empty;
                }
                else
                {
                    page.ScanImage.BackFileName = string.Empty;
                }

                return true;
            }

            return false;
        }

        #endregion Delete Side

        #region Change Document

        /// <summary>
        /// Changed to a new table.
        /// </summary>
        /// <param name="doc">document</param>
        private void ChangeDocumentDestination(Document doc, string newTable, bool saveChanges)
        {
            // Builds the destination field list for a new table and, when saveChanges is true,
            // applies it under the batch lock.
            if (doc == null)
                return;

            // Only documents whose batch profile has an Indeterminate destination can have their
            // table changed. For any other profile the call returns without change.
            if (doc.ParentBatch.Profile.Destination != DestinationType.Indeterminate)
            {
                //Cannot change destination table if batch profile is not indeterminate.
                return;
            }

            // With no table name supplied, the user is asked for one. Cancelling, or confirming
            // with no table chosen, ends the call.
            if (String.IsNullOrEmpty(newTable))
            {
                frmSelectTable selectTable = new frmSelectTable();
                if (selectTable.ShowDialog() != DialogResult.OK || String.IsNullOrEmpty(selectTable.tableName))
                {
                    return;
                }
                newTable = selectTable.tableName;
            }

            List<DestinationField> fields = new List<DestinationField>();
            DBQuery.BusinessEntity.DocumentType documentType = DbScannerHelper.BuildDocumentTypeField(newTable);

            // Hidden fields of the new document type are skipped. Each visible field becomes a
            // DestinationField with its name and display name.
            foreach (DBQuery.BusinessEntity.Field field in documentType.Fields)
            {
                if (!field.IsHidden)
                {
                    DestinationField df = new DestinationField
                    {
                        FieldName = field.FieldName,
                        DisplayName = field.FieldDisplayName
                    };

                    // A default value is carried over only from an existing field with the same
                    // FieldName. For example, a default on "Amount" survives when the new table
                    // also has an "Amount" field, and fields missing from the new table are
                    // dropped.
                    if (doc.DestinationFields.Find(item => item.FieldName == field.FieldName) is DestinationField existingField)
                    {
                        df.DefaultValue = existingField.DefaultValue;
                    }

                    fields.Add(df);
                }
            }

            if (saveChanges)
            {
                // The wait cursor and the lock are used only on the saving path.
                WaitCursorEnabled(true);
                string title = MessageFactory.GetString(@"Change_Table", @"Change Table");

                // and get lock
                if (DbScannerHelper.SafeToEditBatch(doc.ParentBatch, title) &&
                        DbScannerHelper.WorkOnBatch(doc.ParentBatch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(doc.ParentBatch.Name, title);
                    // The old fields, name and type are saved so the document can be restored if
                    // the write fails.
                    List<DestinationField> oldFields = doc.DestinationFields;
                    String oldDestName = doc.DestinationName;
                    DestinationType oldDestType = doc.DestinationType;

                    doc.DestinationFields = fields;
                    // Whatever the previous type, the document's destination becomes DbArchive,
                    // named after the built document type.
                    doc.DestinationType = DestinationType.DbArchive;
                    doc.DestinationName = documentType.DocumentTypeName;

                    // On a successful write the method refreshes, turns off the cursor and returns
                    // early, skipping the failure message below.
                    if (DbScannerHelper.WriteBatch(doc.ParentBatch))
                    {
                        UpdateTreeViewLayoutDisplay();
                        WaitCursorEnabled(false);
                        return;
                    }

                    // A failed write puts all three destination values back, so the in-memory
                    // document matches what is stored.
                    doc.DestinationFields = oldFields;
                    doc.DestinationType = oldDestType;
                    doc.DestinationName = oldDestName;
                }

                // Shown both when the safety check or work claim fails and when the write fails
                // after the change.
                MessageBox.Show(MessageFactory.GetString(@"Failed_Change_Table"));
                WaitCursorEnabled(false);
            }
        }

        /// <summary>
        /// Changes the destination.
        /// </summary>
        private void ChangeDestination()
        {
            // With no multi-selection, the single selected object is wrapped in a new list, which
            // is also stored in m_SelectedObjects.
            if (m_SelectedObjects == null || m_SelectedObjects.Count < 1)
            {
                if (m_SelectedObject == null)
                {
                    return;
                }

                m_SelectedObjects = new List<object> {m_SelectedObject};
            }
            List<Document> docs = new List<Document>();
            // A selected Batch adds all of its documents and a selected Document adds itself.
            // Pages and other objects add nothing.
            foreach (Object selObj in m_SelectedObjects)
            {
                Batch batch = selObj as Batch;
                Document document = selObj as Document;
                if (batch != null)
                {
                    docs.AddRange(batch.Documents);
                }
                if (document != null)
                {
                    docs.Add(document);
                }
            }

            // If the selection contains no documents, no table dialog is shown.
            if (docs.Count < 1)
            {
                return;
            }

            // One table is chosen for all collected documents.
            frmSelectTable selectTable = new frmSelectTable();
            if (selectTable.ShowDialog() != DialogResult.OK || String.IsNullOrEmpty(selectTable.tableName))
            {
                return;
            }
            // Each document is changed and written through its own lock sequence. Because the
            // table name is not empty, no further prompt appears, and documents whose profile is
            // not Indeterminate are skipped inside.
            foreach (Document doc in docs)
                ChangeDocumentDestination(doc, selectTable.tableName, true);
        }

        #endregion Change Document

        #region Delete Page

        private void DeletePageGetLock()
        {
            // Page deletion. The helper takes the lock and does the work, so this method handles
            // only the display afterwards.
            Page page = m_SelectedObject as Page;

            if (bAutoValidateInProgress || page == null)
            {
                return;
            }

            if (DbScannerHelper.DeletePageGetLock(page))
            {
                // On success the thumbnails and both selections are cleared, because the deleted
                // page may have been on display.
                ClearThumbnailImagesData();
                m_SelectedObject = null;
                if (m_SelectedObjects != null)
                {
                    m_SelectedObjects.Clear();
                }

                UpdateTreeViewLayoutDisplay();
            }
            else
            {                                
                // When deletion did not happen, the thumbnail view is refilled with the current
                // view mode.
                FillThumbnailImagesData(m_ViewMode);
            }
        }

        #endregion Delete Page

        #region Cut Page

        /// <summary>
        /// Gets the lock and Cuts the page.
        /// </summary>
        private void CutPageGetLock()
        {
            Page page = m_SelectedObject as Page;
            if (bAutoValidateInProgress || page == null)
            {
                return;
            }

            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Cut_Operation");

            // and get lock
            Batch batch = page.ParentDocument.ParentBatch;
            if (DbScannerHelper.SafeToEditBatch(batch, title))
            {
                if (DbScannerHelper.WorkOnBatch(batch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(batch.Name, title);
                    // The page is removed in memory first and the batch is written after. The tree
                    // is refreshed only if the write succeeded.
                    CutPage(page);
                    if (DbScannerHelper.WriteBatch(batch))
                    {
                        UpdateTreeViewLayoutDisplay();
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Cuts the selected page.
        /// </summary>
        /// <param name="page">selected page</param>
        private void CutPage(Page page)
        {
            // just perform the database portion
            m_CutPage = page;
            // Only one cut page is kept at a time, so a second cut replaces the first in
            // m_CutPage. The page's image files are not touched here.
            page.ParentDocument.Pages.Remove(page);
        }

        #endregion Cut Page

        #region Paste Page

        /// <summary>
        /// Gets the lock on the page and Pastes the Page.
        /// </summary>
        private void PastePageGetLock()
        {
            Page page = m_SelectedObject as Page;
            Document doc = m_SelectedObject as Document;

            // Pasting needs a selected Page or Document and a page waiting in m_CutPage.
            if (bAutoValidateInProgress || (page == null && doc == null) || m_CutPage == null)
            {
                return;
            }

            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"Paste_Operation");

            // A selected Document is the paste target. For a selected Page, its parent document is
            // the target.
            Document selectedDoc = doc == null ? page.ParentDocument : doc;
            if (selectedDoc == null)
            {
                return;
            }

            // and get lock
            if (DbScannerHelper.SafeToEditBatch(selectedDoc.ParentBatch, title))
            {
                if (DbScannerHelper.WorkOnBatch(selectedDoc.ParentBatch.Name, title))
                {
                    DbScannerHelper.BatchRecordEditingEvent(selectedDoc.ParentBatch.Name, title);
                    if (PastePage(selectedDoc))
                    {
                        if (DbScannerHelper.WriteBatch(selectedDoc.ParentBatch))
                        {
                            // After a successful write the target document becomes the selection
                            // for the refresh.
                            m_SelectedObject = selectedDoc;
                            UpdateTreeViewLayoutDisplay();
                        }
                    }
                }
            }

            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Pastes the page.
        /// </summary>
        /// <param name="document">selected document</param>
        private bool PastePage(Document document)
        {
            // The cut page still refers to its old document, because cutting only removed it from
            // the Pages list. That old batch's path is where its images are moved from.
            string sourcePath = m_CutPage.ParentDocument.ParentBatch.Path;
            string destinationPath = document.ParentBatch.Path;
            // The image files are moved first. The page is re-parented only when the move
            // succeeds, and otherwise the page stays in m_CutPage.
            if (DbScannerHelper.MoveImages(m_CutPage.ScanImage, sourcePath, destinationPath))
            {
                // perform the actual changes
                m_CutPage.ParentDocument = document;
                // Both OCR flags are reset, marking the front and back of the moved page as not
                // processed.
                m_CutPage.OCRFrontProcessed = false;
                m_CutPage.OCRBackProcessed = false;
                document.Pages.Add(m_CutPage);
                // Clearing m_CutPage lets a cut page be pasted only once.
                m_CutPage = null;

                return true;
            }

            return false;
        }

        #endregion Paste Page
        #endregion Document Actions

        private void ViewImageGetLock()
        {
            // Works with a selected Batch, Document or Page, turning each into the batch whose
            // images are viewed.
            Batch batch = null;

            batch = m_SelectedObject as Batch;
            if (batch == null)
            {
                Page page = m_SelectedObject as Page;
                Document doc = m_SelectedObject as Document;
                // The auto-validation check applies only when the selection is not a Batch.
                if (bAutoValidateInProgress || (page == null && doc == null))
                {
                    return;
                }

                if (doc != null)
                {
                    batch = doc.ParentBatch;
                }
                else if (page != null)
                {
                    batch = page.ParentDocument.ParentBatch;
                }
            }

            // Check here if our batch is regina encrypted
            bool bShowWaitCursor = false;
            // The same encryption checks as editing are run before the wait cursor is enabled.
            DbScannerHelper.PreviousBatchEncryptionCheck(false, batch, ref bShowWaitCursor);
            if (bShowWaitCursor)
            {
                return;
            }

            if (!DbScannerHelper.CurrentBatchEncryptionCheck(batch))
            {
                return;
            }
            WaitCursorEnabled(true);

            string title = MessageFactory.GetString(@"ContextMenu_ViewImage");
            // and get lock
            if (DbScannerHelper.SafeToEditBatch(batch, title))
            {
                ViewImage(m_SelectedObject);
            }

            WaitCursorEnabled(false);
        }
        
        /// <summary>
        /// Passes the selection on to the two-argument overload with the toolbar key
        /// "tbiViewImage".
        /// </summary>
        private void ViewImage(object selectedObjs)
        {
            ViewImage(selectedObjs, @"tbiViewImage");
        }
    }
}
