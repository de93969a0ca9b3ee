/*
 * Runs validation and image review for the main form, driven by the current selection in
 * m_SelectedObjects and m_SelectedObject, which can hold batches, documents or pages.
 * IsSelectionSameType and GetBatchListFromSelection check a selection and reduce it to the batches
 * that own it. ValidateImages then locks those batches and pre-marks documents of profiles without
 * tag validation. It lets frmAutoValidate and frmViewBatch run, writes Validated status back by
 * batch name, and auto-exports, unlocking before export. ImageReview dispatches to ValidateImages
 * or ViewImage, then replaces the selection with the affected batches, looked up again by name in
 * DbScannerHelper.Batches; AdjustDocumentPageCount and oldImageReview hand lstSelectedBatch to
 * modal dialogs in a similar way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinDock;
using Microsoft.VisualBasic;

using COA.Globalization;

using DbScanner.BusinessEntities;

using DbImageViewer;

using DbScanner.Helpers;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {
        /// <summary>
        /// Opens the page-count dialog modally. It passes ViewEnteredValues through a Hashtable,
        /// along with the form's expected and actual batch fields, the tool name and the list
        /// CopyList returns for lstSelectedBatch. The tree display is refreshed only when the
        /// dialog returns OK.
        /// </summary>
        public void AdjustDocumentPageCount(string toolName, string ViewEnteredValues)
        {
            frmPageCountChecking tmpForm;

            Hashtable h = new Hashtable();
            h["ViewEnteredValues"] = ViewEnteredValues;
            tmpForm = new frmPageCountChecking(h);

            this.AssignRunningForm(tmpForm);
            tmpForm.expectedBatch = expectedBatch;
            tmpForm.actualBatch = actualBatch;
            tmpForm.ToolbarName = toolName;

            // Outside one-click scan mode, and with ViewEnteredValues equal to "1",
            // lstSelectedBatch is replaced by a new list holding the batch that owns
            // m_SelectedObject: the batch itself, a document's parent batch, or a page's
            // document's parent batch. In every other case the existing lstSelectedBatch is passed
            // on as it is.
            if (this.scanMode != DbScanner.Helpers.ScanMode.OneClick && ViewEnteredValues == "1")
            {
                this.lstSelectedBatch = new List<DbScanner.BusinessEntities.Batch>();
                DbScanner.BusinessEntities.Batch tmpbatch = m_SelectedObject as Batch;
                if (tmpbatch != null)
                {
                   this.lstSelectedBatch.Add(tmpbatch);
                }
                DbScanner.BusinessEntities.Document tmpdoc = m_SelectedObject as Document;
                if (tmpdoc != null)
                {
                    this.lstSelectedBatch.Add(tmpdoc.ParentBatch);
                }
                DbScanner.BusinessEntities.Page tmppg = m_SelectedObject as Page;
                if (tmppg != null)
                {
                    this.lstSelectedBatch.Add(tmppg.ParentDocument.ParentBatch);
                }
            }
            tmpForm.lstSelectedBatch = (List<DbScanner.BusinessEntities.Batch>)DbScanner.Helpers.DbScannerHelper.CopyList(this.lstSelectedBatch);
            tmpForm.scanMode = this.scanMode;
            if (tmpForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateTreeViewLayoutDisplay();
            }
        }

        /// <summary>
        /// Reports whether the selection is of one kind: all batches, all documents or all pages,
        /// with pages counted as documents when treatPagesAsDocuments is true. For batches it also
        /// requires every batch to share one Profile.ProfileId. A null selection gives false and a
        /// single item gives true. An empty non-null list falls through to true because no kind
        /// flag gets set.
        /// </summary>
        public bool IsSelectionSameType(bool treatPagesAsDocuments)
        {
            // These act as flags, not counts: each is set to 1 when at least one object of that
            // kind is seen, so their sum is the number of distinct kinds present.
            int iCount, dCount, pCount;
            iCount = dCount = pCount = 0;
            string profileId = "";

            if (m_SelectedObjects == null)
            {
                // This will execute if there exists no selection.
                return false;
            }
            else if (m_SelectedObjects.Count == 1)
            {
                // This will execute if there's a single selection.
                // Checking this case allows a small optimization.
                return true;
            }
            else
            {
                foreach (object tmpobject in m_SelectedObjects)
                {
                    BusinessEntities.Batch tmpbatch = tmpobject as BusinessEntities.Batch;
                    BusinessEntities.Document tmpdoc = tmpobject as BusinessEntities.Document;
                    BusinessEntities.Page tmppage = tmpobject as BusinessEntities.Page;
                    if (tmpbatch != null) iCount = 1;
                    if (tmpdoc != null) dCount = 1;
                    if (tmppage != null) pCount = 1;
                }
                // Example: two pages and one document give dCount 1 and pCount 1. With
                // treatPagesAsDocuments the pages fold into the document kind, the sum becomes 1
                // and the selection passes. Without it the sum is 2 and the method returns false.
                if (treatPagesAsDocuments && pCount > 0)
                {
                    dCount = 1;
                    pCount = 0;
                }
                if (iCount + dCount + pCount > 1)
                {
                    return false;
                }
                // At this point, I know we have either batches, or documents, or pages
                if (iCount == 0)
                {
                    return true;
                }
                // Only batch-only selections reach this loop. profileId starts empty, so the first
                // batch just records its ProfileId and each later one must match it; for profiles
                // A, A, B the third batch makes the method return false.
                foreach (object tmpobject in m_SelectedObjects)
                {
                    BusinessEntities.Batch tmpbatch = tmpobject as BusinessEntities.Batch;
                    if (tmpbatch == null)
                    {
                        continue;
                    }
                    if (profileId != "" && tmpbatch.Profile.ProfileId != profileId)
                    {
                        return false;
                    }
                    profileId = tmpbatch.Profile.ProfileId;
                }
            }
            return true;
        }

        /// <summary>
        /// Default overload used by the review and validation actions; pages are treated as
        /// documents, so a mix of pages and documents counts as one kind.
        /// </summary>
        public bool IsSelectionSameType()
        {
            return this.IsSelectionSameType(true);
        }

        /// <summary>
        /// True only when every selected object is a Batch; a null selection gives false, while an
        /// empty list gives true because the loop has nothing to reject.
        /// </summary>
        public bool IsSelectionBatchOnly()
        {
            if (m_SelectedObjects == null)
            {
                return false;
            }
            foreach (object tmpobject in m_SelectedObjects)
            {
                BusinessEntities.Batch tmpbatch = tmpobject as BusinessEntities.Batch;
                if (tmpbatch == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets lDocVerified from 0 to 3 when the owning batch's profile has TagValidation None.
        /// This covers each selected document, each selected page's parent document, and every
        /// document of each selected batch. Any other lDocVerified value, and documents of profiles
        /// with tag validation, are left unchanged. ValidateImages calls this after locking the
        /// batches and before frmAutoValidate is created.
        /// </summary>
        public void PreValidateSelectedDocuments()
        {
            if (m_SelectedObjects == null || m_SelectedObjects.Count < 1)
            {
                return;
            }
            // This code presumes a same typed selection (batches, or
            // documents, or pages; all fine), and that the documents and
            // pages have no pending change (this code is called before the
            // validate call, when everything is in a consistent state).
            BusinessEntities.Document tmpdoc;
            BusinessEntities.Batch tmpbatch;

            foreach (object tmpobject in m_SelectedObjects)
            {
                BusinessEntities.Batch tmpbatch2 = tmpobject as BusinessEntities.Batch;
                BusinessEntities.Document tmpdoc2 = tmpobject as BusinessEntities.Document;
                BusinessEntities.Page tmppage = tmpobject as BusinessEntities.Page;
                // Pages resolve to their parent document, so several pages of one document reach
                // the same document; this is harmless because only the value 0 is changed.
                if (tmppage != null || tmpdoc2 != null)
                {
                    if (tmppage != null)
                        tmpdoc = tmppage.ParentDocument;
                    else
                        tmpdoc = tmpdoc2;
                    tmpbatch = tmpdoc.ParentBatch;
                    if (tmpbatch.Profile.TagValidation == DbScanner.Helpers.TagValidationType.None)
                    {
                        if (tmpdoc.lDocVerified == 0)
                        {
                            tmpdoc.lDocVerified = 3;
                        }
                    }
                }
                else if (tmpbatch2 != null)
                {
                    if (tmpbatch2.Profile.TagValidation == DbScanner.Helpers.TagValidationType.None)
                    {
                        // A selected batch is handled as a whole: all of its documents are
                        // considered, not only ones selected elsewhere.
                        foreach (BusinessEntities.Document doc in tmpbatch2.Documents)
                        {
                            if (doc.lDocVerified == 0)
                            {
                                doc.lDocVerified = 3;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets batches from the first selected object only, so a same-typed selection is assumed.
        /// All selected batches are returned, and each distinct parent batch for documents or pages.
        /// </summary>
        public List<BusinessEntities.Batch> GetBatchListFromSelection()
        {
            List<BusinessEntities.Batch> batches = new List<BusinessEntities.Batch>();
            if (this.m_SelectedObjects == null || this.m_SelectedObjects.Count < 1)
            {
                return batches;
            }
            // The type of the first object decides which branch runs, so the result is only
            // meaningful after IsSelectionSameType has passed.
            BusinessEntities.Batch tmpbatch0 = this.m_SelectedObjects[0] as BusinessEntities.Batch;
            BusinessEntities.Document tmpdoc0 = this.m_SelectedObjects[0] as BusinessEntities.Document;
            BusinessEntities.Page tmppage0 = this.m_SelectedObjects[0] as BusinessEntities.Page;
            if (tmpbatch0 != null)
            {
                // Every element is cast to Batch here, so this branch expects the whole selection
                // to be batches.
                foreach (BusinessEntities.Batch batch in this.m_SelectedObjects)
                {
                    batches.Add(batch);
                }
            }
            if (tmpdoc0 != null || tmppage0 != null)
            {
                foreach (object tmpobject in this.m_SelectedObjects)
                {
                    BusinessEntities.Document tmpdoc = tmpobject as BusinessEntities.Document;
                    BusinessEntities.Page tmppage = tmpobject as BusinessEntities.Page;
                    // Documents map to their parent batch and pages to their document's parent
                    // batch. The IndexOf check keeps a batch reached through several documents or
                    // pages from being added twice, so batches appear in order of first
                    // appearance.
                    BusinessEntities.Batch parent = tmpdoc != null ? tmpdoc.ParentBatch
                        : (tmppage != null ? tmppage.ParentDocument.ParentBatch : null);
                    if (parent != null && batches.IndexOf(parent) < 0)
                    {
                        batches.Add(parent);
                    }
                }
            }
            return batches;
        }

        /// <summary>
        /// Validates the selected batches, documents or pages. Work is split by profile: batches
        /// with TagValidation None are marked Validated directly, and the others are trimmed to the
        /// documents still needing review and shown in frmViewBatch. Afterwards every touched batch
        /// is found again by name and set Validated when all its documents have lDocVerified 1.
        /// Then it is auto-exported if its profile asks for it. The cancel path, the missing
        /// profile id path and the normal end each unlock the batches.
        /// </summary>
        public void ValidateImages()
        {
            if (this.gridMain.Rows.Count < 1)
            {
                return;
            }
            if (!this.IsSelectionSameType())
            {
                return;
            }

            List<BusinessEntities.Batch> _batches = this.GetBatchListFromSelection();
            // A failed lock ends the method before anything is changed or unlocked.
            if (!DbScanner.Helpers.DbScannerHelper.LockBatches(_batches, MessageFactory.GetString("IR_Mode_View", "View")))
            {
                return;
            }
            // Runs before frmAutoValidate receives the selection, so the changed lDocVerified
            // values are already in place when the dialog and the loop below read them.
            this.PreValidateSelectedDocuments();
            frmAutoValidate tmpform = new frmAutoValidate();
            tmpform.initialObjects = this.m_SelectedObjects;
            // ShowDialog runs only when NeedAutoValidate returns true. Cancelling it unlocks the
            // batches, refreshes the display and abandons validation; a false result or any other
            // dialog result continues.
            if (tmpform.NeedAutoValidate() &&
                tmpform.ShowDialog() == DialogResult.Cancel)
            {
                DbScanner.Helpers.DbScannerHelper.UnlockBatches(_batches);
                this.UpdateTreeViewLayoutDisplay();
                this.PopulateScanWizard();
                return;
            }

            // configvalidatebatches collects unvalidated batches whose profile has TagValidation
            // None, and these get their status set directly. validateBatches collects
            // tag-validated batches for frmViewBatch. validatedBatchList holds the distinct names
            // of every batch the selection touches and drives the lookups after the dialog.
            List<BusinessEntities.Batch> configvalidatebatches = new List<Batch>();
            List<BusinessEntities.Batch> validateBatches = new List<Batch>();
            List<string> validatedBatchList = new List<string>();

            // The RemoveAll filter below matches documents against tmplist, so trimming follows
            // the selection as it stood when this list was taken.
            List<object> tmplist = (List<object>)DbScanner.Helpers.DbScannerHelper.CopyList(this.m_SelectedObjects);
            BusinessEntities.Batch __selectedBatch = null;
            // Ends up reflecting the kind of the last object processed, which for a same-type
            // selection is the kind of the whole selection.
            DbScanner.Helpers.ViewImageMode tmpViewImageMode = DbScanner.Helpers.ViewImageMode.Batch;

            foreach (object tmpobject in tmplist)
            {
                BusinessEntities.Batch tmpbatch = tmpobject as BusinessEntities.Batch;
                BusinessEntities.Document tmpdoc = tmpobject as BusinessEntities.Document;
                BusinessEntities.Page tmppage = tmpobject as BusinessEntities.Page;
                if (tmppage != null || tmpdoc != null)
                {
                    BusinessEntities.Document tmpdoc2;
                    if (tmppage != null)
                    {
                        tmpViewImageMode = DbScanner.Helpers.ViewImageMode.Page;
                        tmpdoc2 = tmppage.ParentDocument;
                    }
                    else
                    {
                        tmpdoc2 = tmpdoc;
                        tmpViewImageMode = DbScanner.Helpers.ViewImageMode.Document;
                    }
                    if (validatedBatchList.IndexOf(tmpdoc2.ParentBatch.Name) < 0)
                    {
                        validatedBatchList.Add(tmpdoc2.ParentBatch.Name);
                    }
                    // Holds the last parent batch seen, or a selected batch whose trimming left
                    // nothing; it is only read by the message check after the loop.
                    __selectedBatch = tmpdoc2.ParentBatch;
                    // A document is skipped when its batch is already Validated, when it already
                    // has lDocVerified 1, or when its DestinationType is Indeterminate.
                    if ((tmpdoc2.ParentBatch.State != BatchState.Validated) &&
                        (tmpdoc2.lDocVerified != 1) && 
                        (tmpdoc2.DestinationType != DestinationType.Indeterminate))
                    {
                        if (tmpdoc2.ParentBatch.Profile.TagValidation == TagValidationType.None)
                        {
                            if (configvalidatebatches.IndexOf(tmpdoc2.ParentBatch) < 0)
                            {
                                configvalidatebatches.Add(tmpdoc2.ParentBatch);
                            }
                        }
                        else
                        {
                            // Adds each batch once and trims it so only the selected documents
                            // (or parents of selected pages) of that batch that are not verified or
                            // indeterminate stay.
                            BusinessEntities.Batch parentBatch = tmpdoc2.ParentBatch;
                            // The trim runs only the first time a batch is met, because its filter
                            // already covers every selected item of that batch. A document is kept
                            // only if its name matches a selected document of this batch, or the
                            // parent document of a selected page of this batch. For example,
                            // selecting one page of D2 in a batch with D1, D2 and D3 leaves only
                            // D2, unless D2 is verified or indeterminate.
                            if (validateBatches.IndexOf(parentBatch) < 0)
                            {
                                validateBatches.Add(parentBatch);
                                parentBatch.Documents.RemoveAll(item => item.lDocVerified == 1
                                    || item.DestinationType == DestinationType.Indeterminate
                                    || !tmplist.Exists(o =>
                                    (o is BusinessEntities.Document
                                        && ((BusinessEntities.Document)o).ParentBatch == parentBatch
                                        && ((BusinessEntities.Document)o).Name == item.Name)
                                    || (o is BusinessEntities.Page
                                        && ((BusinessEntities.Page)o).ParentDocument.ParentBatch == parentBatch
                                        && ((BusinessEntities.Page)o).ParentDocument.Name == item.Name)));
                            }
                        }
                    }
                }
                else if (tmpbatch != null)
                {
                    // A selected batch is reviewed as a whole: every document with lDocVerified 1
                    // or an Indeterminate destination is dropped from its Documents list in place.
                    tmpViewImageMode = DbScanner.Helpers.ViewImageMode.Batch;
                    if (validatedBatchList.IndexOf(tmpbatch.Name) < 0)
                    {
                        validatedBatchList.Add(tmpbatch.Name);
                    }
                    if (tmpbatch.State != BatchState.Validated)
                    {
                        if (tmpbatch.Profile.TagValidation == TagValidationType.None)
                        {
                            if (configvalidatebatches.IndexOf(tmpbatch) < 0)
                            {
                                configvalidatebatches.Add(tmpbatch);
                            }
                        }
                        else
                        {
                            validateBatches.Add(tmpbatch);
                            tmpbatch = validateBatches[validateBatches.Count - 1];
                            // Don't need documents already validated.
                            tmpbatch.Documents.RemoveAll(item => item.lDocVerified == 1);
                            tmpbatch.Documents.RemoveAll(item => item.DestinationType == DestinationType.Indeterminate);

                            // If there's nothing to validate, then don't.
                            if (tmpbatch.Documents.Count < 1)
                            {
                                // A batch left empty is not shown in the review; it is remembered
                                // in __selectedBatch for the message check after the loop.
                                __selectedBatch = tmpbatch;
                                validateBatches.Remove(tmpbatch);
                            }
                        }
                    }
                }
            }

            // Tag-validated batches are reviewed in one modal frmViewBatch with IsValidated set,
            // the form's profile list, scan mode and toolbar callbacks. An exception from the
            // dialog is shown in a message box instead of ending the method.
            if (validateBatches.Count > 0)
            {
                frmViewBatch tmpform3 = new frmViewBatch();
                tmpform3.mainForm = this;
                tmpform3.m_runningEvn = this.m_runningEvn;
                tmpform3.IsValidated = true;
                tmpform3.viewImageMode = tmpViewImageMode;
                tmpform3.batches = validateBatches;
                // Runs before the dialog opens: one batch without a ProfileId cancels the whole
                // review. The method unlocks the batches and returns, skipping the status, export
                // and display steps below.
                foreach (BusinessEntities.Batch tmpbatch in validateBatches)
                {
                    if (string.IsNullOrEmpty(tmpbatch.Profile.ProfileId))
                    {
                        MessageBox.Show("No profile id on batch " + tmpbatch.Name);
                        DbScanner.Helpers.DbScannerHelper.UnlockBatches(_batches);
                        return;
                    }
                }
                tmpform3.m_ProfileList = this.m_ProfileList;
                this.AssignRunningForm(tmpform3);
                tmpform3.ToolbarName = "tbiTagValidation";
                tmpform3.scanMode = this.scanMode;
                tmpform3.setScanWizardToolbarStatus
                    += new DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus(this.SetScanWizardToolbarStatus);
                tmpform3.UpdateScanProfileValue
                    += new DbScanner.Helpers.Ultils.UpdateScanProfileValue(this.UpdateScanProfileValue);
                tmpform3.parentIA = this.dbImageAcquire1;
                try
                {
                    tmpform3.ShowDialog(this);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                // Each reviewed batch goes through SanityCheckDocuments and is dropped from
                // validateBatches if no documents remain, which changes what gets reselected at
                // the end.
                SanityCheckBatches(validateBatches);
            }
            else if (configvalidatebatches.Count == 0 && validatedBatchList.Count == 1
                && __selectedBatch != null
                && __selectedBatch.Profile.Destination == DestinationType.Indeterminate)
            {
                // Reached only when nothing went to review, no batch had TagValidation None,
                // exactly one batch name was touched, and that batch's profile destination is
                // Indeterminate.
                MessageBox.Show(MessageFactory.GetString("frmMain.ValidateIndeterminate", "There is nothing to validate, all documents are valid or indeterminate"), Application.ProductName);
            }

            // Batches whose profile has TagValidation None are set to Validated by name, each name
            // once; this call reports errors through the errMsg member, not a local.
            if (configvalidatebatches.Count > 0)
            {
                List<string> list = new List<string>();
                foreach (Batch tmpbatch in configvalidatebatches)
                {
                    if (list.IndexOf(tmpbatch.Name) < 0)
                    {
                        list.Add(tmpbatch.Name);
                    }
                }
                DbScanner.Helpers.DbScannerHelper.UpdateBatchesStatus(list, BatchState.Validated, ref errMsg);
            }

            List<Batch> tmplistExport = new List<Batch>();
            List<string> tmplistUpdateStatus = new List<string>();
            // Each touched batch is looked up again by name in DbScannerHelper.Batches, so the
            // status checks below use the entries held there.
            foreach (string tmpstring in validatedBatchList)
            {
                BusinessEntities.Batch tmpbatch = DbScanner.Helpers.DbScannerHelper.Batches.Find(item => item.Name == tmpstring);

                if (tmpbatch != null && tmpbatch.State != BatchState.Validated)
                {
                    // Check if this batch is ready for validate.
                    // 0 : Not verified ; 1 : Verified.
                    BusinessEntities.Document tmpdoc = tmpbatch.Documents.Find(item => item.lDocVerified != 1);
                    // A batch qualifies only when no document has an lDocVerified other than 1; a
                    // document still at 0 or at 3 keeps the batch from being marked here.
                    if (tmpdoc == null)
                    {
                        tmplistUpdateStatus.Add(tmpbatch.Name);
                    }
                }
            }

            if (tmplistUpdateStatus.Count > 0)
            {
                string errorMsg = "";
                DbScanner.Helpers.DbScannerHelper.UpdateBatchesStatus(tmplistUpdateStatus, BatchState.Validated, ref errorMsg);
            }

            // Reads State from the Batches entries after the status update; only batches whose
            // profile has AutoExport and which read as Validated here are exported.
            foreach (string tmpstr in validatedBatchList)
            {
                BusinessEntities.Batch tmpbatch = DbScanner.Helpers.DbScannerHelper.Batches.Find(item => item.Name == tmpstr);
                if (tmpbatch != null
                    && tmpbatch.Profile.AutoExport
                    && tmpbatch.State == BatchState.Validated)
                {
                    tmplistExport.Add(tmpbatch);
                }
            }

            // Unlocking happens before Export and before the display refresh, so both run with the
            // batches unlocked.
            DbScanner.Helpers.DbScannerHelper.UnlockBatches(_batches);

            if (tmplistExport.Count > 0)
            {
                this.Export(tmplistExport);
            }

            if (this.lstSelectedBatch != null)
            {
                this.lstSelectedBatch.Clear();
            }
            this.UpdateTreeViewLayoutDisplay();
            this.PopulateScanWizard();

            if (validateBatches.Count > 0)
            {
                // The first batch still in validateBatches after the sanity check becomes
                // m_SelectedObject, found by name in DbScannerHelper.Batches; if every batch was
                // removed, m_SelectedObject is left unchanged.
                this.m_SelectedObject = DbScanner.Helpers.DbScannerHelper.Batches.Find(item => item.Name == validateBatches[0].Name);
            }
        }

        private void SanityCheckBatches(List<BusinessEntities.Batch> bl)
        {
            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // batch into the current slot. With [A, B] where A ends empty, A is removed and B is
            // then checked at index 0.
            int index = 0;
            while (index < bl.Count)
            {
                DbScanner.Helpers.DbScannerHelper.SanityCheckDocuments(bl[index].Documents);
                if (bl[index].Documents.Count == 0)
                {
                    bl.RemoveAt(index);
                }
                else
                {
                    ++index;
                }
            }
        }

        /// <summary>
        /// Runs a review tool on the selection: the tag validation tool goes to ValidateImages, and
        /// any other tool opens ViewImage on the first selected object only. Before dispatch it
        /// records the distinct names of the batches owning the selection. Afterwards it refills
        /// m_SelectedObjects with those batches, found by name in DbScannerHelper.Batches, and
        /// makes the first one m_SelectedObject, or null when none were found.
        /// </summary>
        public void ImageReview(string toolName, bool IsValidated)
        {
            // Rows is checked for null before Count is read; the later guards also stop on an
            // empty selection, an empty grid or a mixed selection.
            if (this.gridMain.Rows == null)
            {
                return;
            }
            if (this.m_SelectedObjects == null
                || this.m_SelectedObjects.Count < 1)
            {
                return;
            }
            if (this.gridMain.Rows.Count < 1)
            {
                return;
            }
            if (!this.IsSelectionSameType())
            {
                return;
            }

            // Names are collected before dispatch, while the selection still holds its documents
            // and pages. Objects of any other type are skipped, and each name is kept once, in
            // selection order.
            List<string> list = new List<string>();
            foreach (object tmpobject in this.m_SelectedObjects)
            {
                BusinessEntities.Batch tmpbatch;
                BusinessEntities.Batch batch = tmpobject as BusinessEntities.Batch;
                BusinessEntities.Document tmpdoc = tmpobject as BusinessEntities.Document;
                BusinessEntities.Page tmppage = tmpobject as BusinessEntities.Page;
                if (tmppage != null)
                {
                    tmpbatch = tmppage.ParentDocument.ParentBatch;
                }
                else if (tmpdoc != null)
                {
                    tmpbatch = tmpdoc.ParentBatch;
                }
                else if (batch != null)
                {
                    tmpbatch = batch;
                }
                else
                {
                    continue;
                }
                if (list.IndexOf(tmpbatch.Name) < 0)
                {
                    list.Add(tmpbatch.Name);
                }
            }

            if (toolName == "tbiTagValidation")
            {
                this.ValidateImages();
            }
            else
            {
                this.ViewImage(this.m_SelectedObjects[0], toolName);
            }

            if (this.m_SelectedObjects != null)
            {
                this.m_SelectedObjects.Clear();
            }
            // A name that no longer matches any entry in DbScannerHelper.Batches is simply dropped
            // from the new selection.
            foreach (string tmpstring in list)
            {
                BusinessEntities.Batch tmpbatch = DbScanner.Helpers.DbScannerHelper.Batches.Find(item => item.Name == tmpstring);
                if (tmpbatch != null)
                {
                    this.m_SelectedObjects.Add(tmpbatch);
                }
            }
            if (this.m_SelectedObjects == null
                || this.m_SelectedObjects.Count < 1)
            {
                this.m_SelectedObject = null;
            }
            else
            {
                this.m_SelectedObject = this.m_SelectedObjects[0];
            }
        }
        
        /// <summary>
        /// Review path driven by lstSelectedBatch. When that list is empty it is built from the
        /// selection; a modal frmViewBatch then shows it with the given IsValidated flag.
        /// Afterwards, validated batches with AutoExport are exported, and the first remaining
        /// batch is reselected by name.
        /// </summary>
        private void oldImageReview(string toolName, bool IsValidated)
        {
            frmViewBatch f_ViewBatch = new frmViewBatch();
            f_ViewBatch.IsValidated = IsValidated;
            f_ViewBatch.viewImageMode = DbScanner.Helpers.ViewImageMode.Batch;

            // Building the list reshapes the entities. The first selected document clears its
            // parent batch's Documents. The first selected page instead clears its document's
            // Pages and its batch's Documents, then re-adds that document. Each selected document
            // or page is then added back, so the first parent holds only selected items.
            if (this.lstSelectedBatch.Count == 0)
            {
                lstSelectedBatch = new List<DbScanner.BusinessEntities.Batch>();
                bool blbatchadded = false;
                List<object> tmplistselectedobjects = (List<object>)DbScanner.Helpers.DbScannerHelper.CopyList(this.m_SelectedObjects);
                foreach (object tmpobject in tmplistselectedobjects)
                {
                    BusinessEntities.Batch tmpbatch;
                    tmpbatch = tmpobject as BusinessEntities.Batch;
                    if (tmpbatch != null)
                    {
                        this.lstSelectedBatch.Add(tmpbatch);
                        continue;
                    }

                    BusinessEntities.Document tmpdoc
                        = tmpobject as BusinessEntities.Document;
                    if (tmpdoc != null)
                    {
                        // blbatchadded is one flag for the whole loop, so only the first document
                        // or page met triggers clearing; parents reached later keep their existing
                        // children and gain the selected ones.
                        if (blbatchadded == false)
                        {
                            tmpdoc.ParentBatch.Documents.Clear();
                            blbatchadded = true;
                        }
                        tmpbatch = tmpdoc.ParentBatch;
                        tmpbatch.Documents.Add(tmpdoc);
                    }

                    BusinessEntities.Page tmppage
                        = tmpobject as BusinessEntities.Page;
                    if (tmppage != null)
                    {
                        if (blbatchadded == false)
                        {
                            tmppage.ParentDocument.Pages.Clear();
                            tmppage.ParentDocument.ParentBatch.Documents.Clear();
                            tmppage.ParentDocument.ParentBatch.Documents.Add(
                                tmppage.ParentDocument);

                            blbatchadded = true;
                        }
                        tmppage.ParentDocument.Pages.Add(tmppage);
                        tmpbatch = tmppage.ParentDocument.ParentBatch;
                    }
                    // Each document or page adds its parent batch again, so lstSelectedBatch can
                    // hold the same batch several times.
                    this.lstSelectedBatch.Add(tmpbatch);
                }
            }

            List<DbScanner.BusinessEntities.Batch> validateBatches = new List<Batch>();
            
            validateBatches = (List<Batch>)DbScanner.Helpers.DbScannerHelper.CopyList(this.lstSelectedBatch);

            f_ViewBatch.batches = validateBatches;
            this.AssignRunningForm(f_ViewBatch);
            f_ViewBatch.ToolbarName = toolName;
            f_ViewBatch.scanMode = this.scanMode;
            f_ViewBatch.setScanWizardToolbarStatus += new DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus(this.SetScanWizardToolbarStatus);
            f_ViewBatch.UpdateScanProfileValue += new DbScanner.Helpers.Ultils.UpdateScanProfileValue(this.UpdateScanProfileValue);
            f_ViewBatch.parentIA = this.dbImageAcquire1;
            
            f_ViewBatch.ShowDialog(this);

            List<DbScanner.BusinessEntities.Batch> tmplistExport = new List<Batch>();

            // ToArray gives a snapshot to iterate, which allows exported batches to be removed
            // from validateBatches inside the loop; what remains decides the reselection below.
            foreach (DbScanner.BusinessEntities.Batch tmpbatch in validateBatches.ToArray())
            {                
                if ((bool)tmpbatch.Profile.AutoExport == true
                    && (DbScanner.Helpers.BatchState)tmpbatch.State == BatchState.Validated)
                {
                    tmplistExport.Add(tmpbatch);
                    validateBatches.Remove(tmpbatch);
                }
            }

            if (tmplistExport.Count > 0)
            {
                Export(tmplistExport);
            }

            if (this.lstSelectedBatch != null)
            {
                this.lstSelectedBatch.Clear();
            }
            this.UpdateTreeViewLayoutDisplay();
            this.PopulateScanWizard();

            if (validateBatches.Count > 0)
            {
                this.m_SelectedObject = DbScanner.Helpers.DbScannerHelper.Batches.Find(item => item.Name == validateBatches[0].Name);
            }
        }
    }
}
