/*
 * Turns one scanner run into batches on disk. ScanImage picks the scan source and checks for a
 * profile, then acquires the pages. It walks each page and uses its barcodes, the scan mode and
 * the profile to decide when to start a new batch or document. It copies each page's front and
 * back image into the batch folder under generated names and builds the Batch/Document/Page tree.
 * At the end it writes every batch it touched and selects the first one. CreateNewBatch builds,
 * folders and locks a fresh batch. Both rely on form fields such as m_scanProfile, scanMode,
 * expectedBatch, actualBatch and docSetDetail, which ScanImage also updates as it goes.
 */
using System;
using System.Reflection.Emit;
using System.Configuration.Assemblies;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Security;
using System.Web;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDock;
using COA.Infrastructure.Common.MessageBoxEx;
using COA.Globalization;
using DBQuery.BusinessLogic;

using DBQuery.BusinessEntity;
using DbAcquire;


using DbCapRemote;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using SkinSoft.VisualStyler;

namespace DbScanner
{
	#region MainForm

	public partial class frmMain : DbScanner.BaseForm
	{
        #region Tool barMmethod
        
        /// <summary>
        /// Sets which scan wizard tools are shown and enabled for the given profile, and does
        /// nothing when the profile is null. Visibility follows profile flags. The default tag,
        /// image review, page count and undo tools start disabled, so later steps must enable them.
        /// The scan properties tool is hidden but left enabled.
        /// </summary>
        protected void PopulateScanWizardToolbar(ScanProfile scanProfile)
        {
            if (scanProfile != null)
            {
                this.tbmMainToolbar.Tools["tbiScanProperties"].SharedProps.Visible = false;
                this.tbmMainToolbar.Tools["tbiScanProperties"].SharedProps.Enabled = true;

                //===>DefaultTag button
                this.tbmMainToolbar.Tools["tbiDefaultTagSetting"].SharedProps.Visible = scanProfile.ReviewTagBeforeScan;
                // Shown only for profiles that review tags before scanning, yet still disabled at
                // this point.
                this.tbmMainToolbar.Tools["tbiDefaultTagSetting"].SharedProps.Enabled = false;

                // Hidden on a validation station, so scanning can't be started from the toolbar
                // there.
                this.tbmMainToolbar.Tools["tbiScanImage"].SharedProps.Visible = !DbScannerHelper.ValidationStation;
                this.tbmMainToolbar.Tools["tbiScanImage"].SharedProps.Enabled = true;
                // These tools are reached through the scan wizard toolbar's own Tools collection
                // rather than the manager-wide collection used above.
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiImageReview"].SharedProps.Visible = scanProfile.ImageReviewRequired;
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiImageReview"].SharedProps.Enabled = false;
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiAdjustDocumentPageCount"].SharedProps.Visible = scanProfile.PageCountChecking;
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiAdjustDocumentPageCount"].SharedProps.Enabled = false;
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Visible = true;
                // Always shown, while AllowTagValidation decides whether it can be clicked.
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled = AllowTagValidation();
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Visible = true;
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = true;
                // Deferred export only appears when IsExportDeferredFolderValid returns true, and
                // is then enabled at once.
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Visible = IsExportDeferredFolderValid();
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = true;
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiUndo"].SharedProps.Visible = true;
                this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiUndo"].SharedProps.Enabled = false;
            }
        }
        /// <summary>
        /// Blanks DisplayName on every destination field of the batch's DbArchive documents and
        /// leaves documents with any other destination untouched. A null batch is ignored.
        /// ScanImage calls this on the selected batch after writing.
        /// </summary>
        private void ClearFieldDisplayNames(Batch b)
        {
            if (b == null) return;
            foreach (DbScanner.BusinessEntities.Document doc in b.Documents)
            {
                if (doc.DestinationType == DestinationType.DbArchive)
                {
                    foreach (DestinationField df in doc.DestinationFields)
                    {
                        df.DisplayName = null;
                    }
                }
            }
        }
        /// <summary>
        /// Writes two audit entries, Create and then LoadTag, for a new document, keyed by the
        /// default value of its DocGUID field. The name is matched case-insensitively with
        /// invariant culture. Only the first matching field is used, and a document without one is
        /// not audited. It returns silently when the batch, the document or the audit client is
        /// missing.
        /// </summary>
        private void AuditDocumentCreation(Batch b, DbScanner.BusinessEntities.Document d)
        {
            if (b == null || d == null || DbScannerHelper.DbAuditClient == null)
                return;
            for (int i = 0; i < d.DestinationFields.Count; i++)
            {
                if (d.DestinationFields[i].FieldName.Equals("DocGUID", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Localized text with an English fallback; {0} is the document name and {1}
                    // the batch name, e.g. "Created document Doc1 in batch ODC 12".
                    string description = string.Format(
                        MessageFactory.GetString("AUDIT_DOC_CREATE", "Created document {0} in batch {1}"),
                        d.Name, b.Name);
                    DbScannerHelper.AuditMessage(DbAuditDLL.AuditClient.ActionTypes.Create, description, d.DestinationFields[i].DefaultValue);
                    DbScannerHelper.AuditMessage(DbAuditDLL.AuditClient.ActionTypes.LoadTag, description, d.DestinationFields[i].DefaultValue);
                    break;
                }
            }
        }
        #endregion
        #region Scan
        /// <summary>
        /// Runs a whole scan and returns true once the batches are written. It returns false on a
        /// missing source or profile, an empty acquisition, a failed batch lock, or any exception
        /// while processing.
        /// </summary>
        protected bool ScanImage()
		{
            Infragistics.Win.UltraWinToolbars.StateButtonTool activeScanSource1Tool = this.tbmMainToolbar.Tools["tbiActiveScanSource1"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool activeScanSource2Tool = this.tbmMainToolbar.Tools["tbiActiveScanSource2"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;

            string m_scanSource = "";
            // A source set in the helper overrides the toolbar. Only when it is empty do the two
            // state buttons decide, and the first checked one wins.
            if (string.IsNullOrEmpty(DbScannerHelper.ActiveScanSource))
            {
                if (activeScanSource1Tool.Checked)
                    m_scanSource = m_activeScanSource1;
                else if (activeScanSource2Tool.Checked)
                    m_scanSource = m_activeScanSource2;

                // Neither button is checked, so the scan is refused before any hardware is
                // touched.
                if (m_scanSource == "")
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("SelectScanSource"), Application.ProductName);
                    return false;
                }
            }
            else
                m_scanSource = DbScannerHelper.ActiveScanSource;

            // The profile is checked after the source, so a missing source is reported first.
            if (m_scanProfile == null)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("SelectScanProfile"), Application.ProductName);
                return false;
            }
			
			string sourceFolder = DbScannerHelper.SourceFolder;
			string sourceTarget = DbScannerHelper.SourceTarget;

			bool overWritePage = false;
			bool lookForBarcode = m_scanProfile.LookForBarcode;
            // Appending to a page overwrites it and turns off barcode lookup, so appended pages
            // never trigger batch or document separation.
            if (scanMode == ScanMode.AppendToPage)
            {
                overWritePage = true;
                lookForBarcode = false;
            }

            bool forceBlankPage = false;
            bool duplexScan = m_scanProfile.DuplexByDefault;
            // The duplex dialog only appears for profiles that default to duplex. A selection
            // value of 1 means duplex, and any other value scans single-sided.
            if (duplexScan) {
                frmSelectDuplex duplexForm = new frmSelectDuplex(false, 1);
                duplexForm.ShowDialog(this);
                duplexScan = (duplexForm.valueSelected == 1);
            }

			List<DbAcquire.Page> pages = DbScannerHelper.ScanImage(dbImageAcquire1, sourceFolder, m_scanSource, duplexScan,
                lookForBarcode, overWritePage, sourceTarget, true, forceBlankPage);
            // Nothing was acquired, so the method returns before the wait cursor or the progress
            // form appear.
            if (pages == null || pages.Count == 0)
            {
                return false;
            }
            // The scanned pages are audited before any page is filed into a batch.
            DbScannerHelper.AuditScanPages(false, pages);

            // From here on, every return path turns the wait cursor back off.
            WaitCursorEnabled(true);
			
            // Determine where to place the processed batch files.
            string batchPath = "";
            if (DbScannerHelper.GetBatchDir(ref batchPath) == false)
            {
                batchPath = Application.StartupPath;
            }
			
            // Determine the batch prefix - they are user-defined.
            string batchPrefix = DbScannerHelper.BatchPrefix;
            if (batchPrefix == "")
            {
                batchPrefix = "ODC";
            }

			int nextBatchNumber = DbScannerHelper.NextBatchNumber;

			// Page file names come from this counter, e.g. pg1F, pg1B, pg2F. It resets to 1 for
			// each new batch and continues from GetNextPageName when appending.
			int pageNumber = 1;

			string pagePrefix = "pg";
			string frontFileName = "";
			string backFileName = "";
			int idocNum = 1;
			// Documents with no barcode name get this prefix plus idocNum, e.g. Doc1, Doc2.
			string docPrefix = "Doc";
			string frontSuffix = "F";
			string backSuffix = "B";
			int docSetCnt = 0;
			string docSetName = "";
			// Counts pages that reach the end of the loop. Zero marks the first kept page, which
			// forces a batch and a document to be set up.
			int processedPages = 0;
			// Counts pages seen in barcode-separated document-set mode since the last batch
			// started; a value of 1 means the current page is the first.
			int idocHeader = 0;
			string writeError = "";
			int totalThumbnail = 0;
			int countdiscardPages = 0;
            // countlogPages holds the document-set names already seen in the current batch.
            // docCounter keys batch name plus document name to detect a document's first
            // insertion. docName maps each batch name to the Batch object that gets written at the
            // end.
            Hashtable countlogPages = new Hashtable();
            Hashtable docCounter = new Hashtable();
            Hashtable docName = new Hashtable();			
			
            // The selection lists are replaced, so only this scan's batches end up selected.
            lstSelectedBatch = new List<Batch>();
            m_SelectedObjects = new List<Object>();

            //backup default field value of the profile
            List<string> fieldsDefaultValue  = new List<string>(m_scanProfile.Tables[0].Fields.Count);
            Infragistics.Win.UltraWinToolbars.StateButtonTool thumbnailToolState = this.tbmMainToolbar.Tools["tbiThumbnailImages"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            // Read once, so toggling thumbnails during processing doesn't change this run.
            bool generateThumbnail = thumbnailToolState.Checked;
            for (int i = 0; i < m_scanProfile.Tables[0].Fields.Count; i++)
            {
                fieldsDefaultValue.Add(m_scanProfile.Tables[0].Fields[i].DefaultValue);
            }

            frmProgress frm = new frmProgress();
            if (pages.Count > 0)
			{
                try
                {
                    lstBatch = new List<string>();

                    // Placeholders only; the first kept page always replaces them, because
                    // processedPages is still zero.
                    Batch batch = new Batch();
                    DbScanner.BusinessEntities.Document doc = new DbScanner.BusinessEntities.Document(batch);
                    // Also a placeholder, replaced by the new batch folder or the existing batch's
                    // path.
                    DirectoryInfo batchDir = new DirectoryInfo(Application.StartupPath);

                    frm.max = pages.Count;
                    frm.value = 0;
                    frm.Text = MessageFactory.GetString("Processing_Images","Processing Images");
                    frm.Show(this);
                    
                    foreach (DbAcquire.Page page in pages)
                    {
                        frm.value += 1;
                        frm.Refresh();
                        Application.DoEvents();

                        // A page with a discarded front and no usable back is skipped completely.
                        // It uses no page number and doesn't count as processed.
                        if (page.FrontDiscarded && (page.BackDiscarded || string.IsNullOrEmpty(page.BackFileName)))
                        {
                            continue;
                        }
                        // The front was discarded but the back was kept, so the back is promoted
                        // to the front. The rest of the loop then treats the page as a single
                        // front image, e.g. pg4F rather than pg4B.
                        if (page.FrontDiscarded && !page.BackDiscarded)
                        {
                            page.FrontFileName = page.BackFileName;
                            page.FrontBarcodes = page.BackBarcodes;
                            page.FrontDiscarded = false;
                            page.BackDiscarded = true;
                            page.BackBarcodes = new List<DbAcquire.Barcode>();
                            page.BackFileName = "";
                        }
                        // Barcode results are reset for each page before both sides are read.
                        string batchBarcodeValue = "";
                        string docBarcodeValue = "";
                        string docBarcodeName = "";
                        string currentBarcodeValue = "";
                        string[] currentBarcodeFieldData = null;
                        int currentBarcodeType = -1;
                        bool clearBatch = false;
                        bool clearDocument = false;

                        // Both calls fill the same ref variables, so values from the front
                        // barcodes and the back barcodes accumulate into one result for the page.
                        DbScannerHelper.ProcessBarcode(page.FrontBarcodes, ref batchBarcodeValue, ref docBarcodeValue, ref docBarcodeName, ref currentBarcodeValue, ref currentBarcodeFieldData, ref currentBarcodeType, m_scanProfile.DetectUnknowBarcode);
                        DbScannerHelper.ProcessBarcode(page.BackBarcodes, ref batchBarcodeValue, ref docBarcodeValue, ref docBarcodeName, ref currentBarcodeValue, ref currentBarcodeFieldData, ref currentBarcodeType, m_scanProfile.DetectUnknowBarcode);

                        //==> update profile default field value.
                        for (int i = 0; i < fieldsDefaultValue.Count; i++)
                        {
                            if (!m_scanProfile.Tables[0].Fields[i].DataPropagation)
                                m_scanProfile.Tables[0].Fields[i].DefaultValue = fieldsDefaultValue[i];
                        }
                        PopulateFieldsFromBarcodes(page.FrontBarcodes);
                        PopulateFieldsFromBarcodes(page.BackBarcodes);
                        // A new batch starts on the first kept page and on any later page that
                        // carries a batch barcode.
                        if (processedPages == 0 || (processedPages != 0 && batchBarcodeValue != ""))
                        {
                            // In the new-batch modes, a fresh batch is named from the document
                            // barcode value. An empty value falls back to the prefix-and-number
                            // name inside CreateNewBatch.
                            if (scanMode == ScanMode.CreateNewBatch || scanMode == ScanMode.OneClick)
                            {
                                CreateNewBatch(ref batch, ref batchDir, docBarcodeValue);
                                pageNumber = 1;
                            }
                            else
                            {
                                // The other modes reuse the batch from GetBatch and must lock it.
                                // If the lock fails, the whole scan stops here.
                                GetBatch(ref batch);
                                if (!DbScannerHelper.WorkOnBatch(batch.Name, "NEW"))
                                {
                                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_LockFile_UnexpectedError", "Batch locking failed, check batch configuration."));
                                    frm.Hide();
                                    WaitCursorEnabled(false);
                                    return false;
                                }
                                batchDir = new DirectoryInfo(batch.Path);
                                // Numbering continues after the batch's existing pages. The batch
                                // barcode is cleared so this page isn't treated as a batch header
                                // below.
                                pageNumber = DbScannerHelper.GetNextPageName(batch);
                                batchBarcodeValue = "";
                            }
                            // Document numbering, the document-set position and the seen-set names
                            // all restart with each batch.
                            idocNum = 1;
                            docSetCnt = 0;
                            idocHeader = 0;
                            countlogPages = new Hashtable();
                            doc = new DbScanner.BusinessEntities.Document(batch);
                            // A batch header page is dropped only when barcodes are being read and
                            // the profile discards batch headers. It is counted in
                            // countdiscardPages for the log.
                            if (batchBarcodeValue != "")
                            {
                                if (lookForBarcode && (m_scanProfile.DiscardBatchHeader == true))
                                {
                                    countdiscardPages++;
                                    clearBatch = true;
                                }
                            }
                        }
                        if (m_scanProfile.Destination != DestinationType.DocumentSet)
						{
                            // In the append modes, every page goes into the document from
                            // GetDocument. Clearing the barcode value stops the page from being
                            // discarded as a document header.
                            if (scanMode == ScanMode.AppendToDocument || scanMode == ScanMode.AppendToPage)
                            {
                                GetDocument(ref doc);
                                DbScannerHelper.AuditDocumentAppend(doc);
                                currentBarcodeValue = "";
                            }
                            else
                            {
                                // A new document is considered on the first page, in
                                // one-page-per-document profiles, or when the page has a document
                                // or batch barcode.
                                if (processedPages == 0 || m_scanProfile.OnePagePerDocument || currentBarcodeValue != "" || batchBarcodeValue != "")
                                {
                                    // With no barcode name, a sequential name is used, e.g. Doc1,
                                    // then Doc2 on the next split.
                                    if (docBarcodeName == "")
                                    {
                                        docBarcodeName = docPrefix + idocNum;
                                        idocNum++;
                                    }
                                    bool createNewDoc = false;
                                    // docSetName only changes when barcodes are read with
                                    // unknown-barcode detection and separation on barcode change.
                                    // Otherwise it stays empty, so any page with a document
                                    // barcode differs from it and starts a new document. Certain
                                    // literal barcode values also force a new document.
                                    if (processedPages == 0 || m_scanProfile.OnePagePerDocument)
                                        createNewDoc = true;
                                    else if (currentBarcodeValue != "" && docSetName != docBarcodeName)
                                        createNewDoc = true;
                                    else if (currentBarcodeValue == "" && batchBarcodeValue != "")
                                        createNewDoc = true;
                                    else if (currentBarcodeValue == "XX" || currentBarcodeValue == "YY" || batchBarcodeValue == "ZZ")
                                        createNewDoc = true;
                                    if (createNewDoc)
                                    {
                                        doc = new DbScanner.BusinessEntities.Document(batch);
                                        doc.Name = DbScannerHelper.GetUniqueDocumentName(batch, docBarcodeName, docPrefix, scanMode);
                                        // An empty document-set id is passed, because these
                                        // documents belong to no document set.
                                        CreateNewDocument(ref batch, ref doc, "", page.SourceFileName);
                                        AuditDocumentCreation(batch, doc);
                                        // The actualBatch counters are later passed to
                                        // WriteLogBatch together with expectedBatch.
                                        actualBatch.NumOfDocument = actualBatch.NumOfDocument + 1;
                                        if (lookForBarcode && m_scanProfile.DetectUnknowBarcode && m_scanProfile.SeparationBarcodeChange)
                                            docSetName = docBarcodeName;
                                    }
                                }
                                // Header pages are dropped when the barcode type is 1. Type -1
                                // pages are dropped only when barcodes are read and the profile
                                // discards document headers.
                                if (currentBarcodeValue != "" && (currentBarcodeType == 1 || (currentBarcodeType == -1 && lookForBarcode == true && m_scanProfile.DiscardDocumentHeader)))
                                {
                                    countdiscardPages++;
                                    clearDocument = true;
                                }
                            }
						}
						else
						{
                            if (scanMode == ScanMode.AppendToDocument || scanMode == ScanMode.AppendToPage)
                            {
                                // As in the other branch, appended pages go into the GetDocument
                                // document and never count as headers.
                                GetDocument(ref doc);
                                currentBarcodeValue = "";
                            }
                            else
                            {
                                // Loads the document-set detail for the current table. Once
                                // docSetCnt passes the table count, the previous docSetDetail is
                                // kept and reused.
                                if (docSetCnt < m_scanProfile.Tables.Count)
                                {
                                    docSetDetail = new DocumentSetDetail();
                                    DbScannerHelper.GetDocumentSetDetail(m_scanProfile,
                                        m_scanProfile.Tables[docSetCnt].TableName, ref docSetDetail);
                                }
                                if (docSetDetail.Separation == SeparationType.PageNum)
                                {
                                    // Example with NumOfPage 2 and two tables. Page 1 finds no
                                    // document in slot 0 and creates Doc1. Page 2 reuses it, then
                                    // slot 0 holds 2 pages and docSetCnt moves to 1. Page 3 loads
                                    // table 1 and creates Doc2, because slot 1 doesn't exist yet.
                                    if (batch.Documents.Count <= docSetCnt || batch.Documents[docSetCnt].Pages.Count == 0 || batch.Documents[docSetCnt].Pages.Count == docSetDetail.NumOfPage)
                                    {
                                        doc = new DbScanner.BusinessEntities.Document(batch);
                                        // The destination name is set only when the set detail has
                                        // a name.
                                        if (docSetDetail.Name != "")
                                            doc.DestinationName = docSetDetail.Destination;
                                        docBarcodeName = docPrefix + idocNum;
                                        doc.Name = DbScannerHelper.GetUniqueDocumentName(batch, docBarcodeName, docPrefix, scanMode);
                                        CreateNewDocument(ref batch, ref doc, docSetDetail.Id, page.SourceFileName);
                                        AuditDocumentCreation(batch, doc);
                                        actualBatch.NumOfDocument = actualBatch.NumOfDocument + 1;
                                        idocNum++;
                                    }
                                }
                                else if (docSetDetail.Separation == SeparationType.Barcode)
                                {
                                    idocHeader++;
                                    // Enters on the first page, on a new barcode name, on a page
                                    // with only a batch barcode, or when this set name hasn't been
                                    // recorded yet in the batch.
                                    if (processedPages == 0 || (currentBarcodeValue != "" && docSetName != docBarcodeName) || (currentBarcodeValue == "" && batchBarcodeValue != "") || !(countlogPages.Contains(docSetDetail.Name)))
                                    {
                                        if (docBarcodeName == "")
                                        {
                                            docBarcodeName = docPrefix + idocNum;
                                            idocNum++;
                                        }
                                        // The first page without a barcode (idocHeader 1) also
                                        // creates a document, so the batch never starts without
                                        // one.
                                        if (currentBarcodeValue == "XX" || currentBarcodeValue == "YY" || (currentBarcodeValue != "" && docSetName != docBarcodeName) || batchBarcodeValue == "ZZ" || (currentBarcodeValue == "" && idocHeader == 1))
                                        {
                                            // Moves to the next table only after the first
                                            // document, so the first document uses table 0.
                                            if (idocHeader > 1)
                                                docSetCnt++;

                                            if (docSetCnt < m_scanProfile.Tables.Count)
                                            {
                                                docSetDetail = new DocumentSetDetail();
                                                DbScannerHelper.GetDocumentSetDetail(m_scanProfile,
                                                    m_scanProfile.Tables[docSetCnt].TableName, ref docSetDetail);
                                            }
                                            doc = new DbScanner.BusinessEntities.Document(batch);
                                            doc.DestinationName = docSetDetail.Destination;
                                            doc.Name = DbScannerHelper.GetUniqueDocumentName(batch, docBarcodeName, docPrefix, scanMode);
                                            CreateNewDocument(ref batch, ref doc, docSetDetail.Id, page.SourceFileName);

                                            actualBatch.NumOfDocument = actualBatch.NumOfDocument + 1;
                                            if (lookForBarcode && m_scanProfile.DetectUnknowBarcode && m_scanProfile.SeparationBarcodeChange)
                                                docSetName = docBarcodeName;
                                        }
                                        if (currentBarcodeValue != "")
                                        {
                                            // Same header rule as the non-set branch. The set name
                                            // is also recorded so later pages of this set don't
                                            // re-enter the check above through the unseen-name
                                            // condition.
                                            if (currentBarcodeType == 1 || (currentBarcodeType == -1 && lookForBarcode == true && m_scanProfile.DiscardDocumentHeader))
                                            {
                                                countdiscardPages++;
                                                if (!(countlogPages.Contains(docSetDetail.Name)))
                                                    countlogPages.Add(docSetDetail.Name, "");
                                                clearDocument = true;
                                            }
                                        }
                                    }
                                }
                                // Records the current set name for the rest of the batch,
                                // whichever path was taken.
                                if (!(countlogPages.Contains(docSetDetail.Name)))
                                    countlogPages.Add(docSetDetail.Name, "");
                            }
						}
                        
                        // The front image is copied into the batch folder as pg{n}F plus its
                        // extension, e.g. pg3F.tif, overwriting any existing file, and the scanned
                        // original is then deleted. totalThumbnail counts every copied image,
                        // whether or not thumbnails are generated.
                        if (!page.FrontDiscarded && page.FrontFileName != null && page.FrontFileName != "")
                        {
                            FileInfo frontImageFile = new FileInfo(page.FrontFileName);
                            frontFileName = pagePrefix + pageNumber + frontSuffix + frontImageFile.Extension;
                            frontImageFile.CopyTo(Path.Combine(batchDir.FullName, frontFileName), true);
                            frontImageFile.Delete();
                            if (generateThumbnail)
                                GetThumbnail(Path.Combine(batchDir.FullName, frontFileName));
                            totalThumbnail++;
                        }
                        else
                        {
                            frontFileName = "";
                        }
                        // Same handling for the back image, with the B suffix, e.g. pg3B.tif.
                        if (!page.BackDiscarded && page.BackFileName != null && page.BackFileName != "")
                        {
                            FileInfo backImageFile = new FileInfo(page.BackFileName);
                            backFileName = pagePrefix + pageNumber + backSuffix + backImageFile.Extension;
                            backImageFile.CopyTo(Path.Combine(batchDir.FullName, backFileName), true);
                            backImageFile.Delete();
                            if (generateThumbnail)
                                GetThumbnail(Path.Combine(batchDir.FullName, backFileName));
                            totalThumbnail++;
                        }
                        else
                        {
                            backFileName = "";
                        }
                        // The batch keeps this page's front file as its header image unless the
                        // header was discarded. The file itself is still copied to the batch
                        // folder either way.
                        batch.ScanImage.Discard = clearBatch;
                        if (batchBarcodeValue != "")
                        {
                            if (!clearBatch)
                                batch.ScanImage.FrontFileName = frontFileName;
                            else
                                batch.ScanImage.FrontFileName = "";
                        }

                        // Same rule for the document header image, and DiscardFrontPage is set to
                        // match.
                        doc.ScanImage.Discard = clearDocument;
                        doc.DiscardFrontPage = clearDocument;
                        if (currentBarcodeValue != "")
                        {
                            if (!clearDocument)
                                doc.ScanImage.FrontFileName = frontFileName;
                            else
                                doc.ScanImage.FrontFileName = "";
                        }

                        // Only pages not used up as batch or document headers become Page entries.
                        // The entry is named after pageNumber, takes the profile rotation and is
                        // marked as not yet checked.
                        if (!clearBatch && !clearDocument)
                        {
                            DbScanner.BusinessEntities.Page newPage = new DbScanner.BusinessEntities.Page(doc);
                            newPage.Name = pageNumber.ToString();
                            newPage.Expanded = false;

                            newPage.ScanImage.FrontFileName = frontFileName;
                            newPage.ScanImage.BackFileName = backFileName;
                            newPage.ScanImage.FrontRotation = (int)m_scanProfile.Rotation;
                            newPage.ScanImage.BackRotation = (int)m_scanProfile.Rotation;
                            newPage.ScanImage.FrontImageOk = false;
                            newPage.ScanImage.BackImageOk = false;

                            doc.Pages.Add(newPage);
                            actualBatch.NumOfPage = actualBatch.NumOfPage + 1;
                        }
                        // The first sighting of a batch-plus-document name replaces a same-named
                        // document or appends a new one. Later sightings replace the same-named
                        // document, or failing that the last one, so the batch keeps the current
                        // doc object.
                        if (batch.Documents.Count == 0)
                        {
                            batch.Documents.Add(doc);
                            docCounter.Add(batch.Name + doc.Name, "1");
                        }
                        else
                        {
                            if (!(docCounter.Contains(batch.Name + doc.Name)))
                            {
                                docCounter.Add(batch.Name + doc.Name, "1");
								if (batch.Documents.FindIndex(item => item.Name == doc.Name) >= 0)
								{
									batch.Documents[batch.Documents.FindIndex(item => item.Name == doc.Name)] = doc;
								}
								else
									batch.Documents.Add(doc);
							}
                            else
                            {
								if (batch.Documents.FindIndex(item => item.Name == doc.Name) >= 0)
                                {
									batch.Documents[batch.Documents.FindIndex(item => item.Name == doc.Name)] = doc;
								}
								else
									batch.Documents[batch.Documents.Count-1] = doc;
							}
						}

						// The latest Batch object per name is kept, since a new batch or GetBatch
						// can replace the one held in batch.
						string key = batch.Name;
						if (!(docName.Contains(key)))
							docName.Add(key, batch);
						else
							docName[key] = batch;
						if (m_scanProfile.Destination == DestinationType.DocumentSet)
						{
							// For page-count document sets, the next table is used as soon as the
							// current slot reaches its page count.
							if (docSetDetail.Separation == SeparationType.PageNum)
							{
								if ((batch.Documents[docSetCnt].Pages.Count == docSetDetail.NumOfPage))
								{
									docSetCnt++;
								}
							}
						}
						// Header pages that were discarded still use a page number here, so
						// numbering has gaps where they were.
						pageNumber++;
						processedPages++;
					}

                    frm.Hide();
                    // The batch log is written once, after all pages, using the counters gathered
                    // in the loop.
                    DbScannerHelper.WriteLogBatch(docName, actualBatch, expectedBatch, totalThumbnail, countdiscardPages);
                    
                    foreach (Object key in docName.Keys)
                    {
                        // Each batch is written to its folder under its own name, with its profile
                        // looked up again by name.
                        Batch batch1 = (Batch)docName[key];
                        string batchFilename = batch1.Path + @"\" + batch1.Name;
                        batch1.Profile = DbScannerHelper.FindProfile(batch1.ProfileName);
                        // New batches from the new-batch modes go straight to Validated when the
                        // profile has a determinate destination and needs no image review, no page
                        // count check and no tag validation.
                        if ((scanMode == ScanMode.OneClick || scanMode == ScanMode.CreateNewBatch) && (batch1.Profile.Destination != DestinationType.Indeterminate && batch1.Profile.ImageReviewRequired == false &&
                           batch1.Profile.PageCountChecking == false && batch1.Profile.TagValidation == TagValidationType.None))
                            batch1.State = BatchState.Validated;
                        // Only successfully written batches are listed and selected; a failed
                        // write shows writeError and the batch is left out.
                        if (batch1.Write(batchFilename, ref writeError))
                        {
                            lstBatch.Add(batch1.Name);
                            lstSelectedBatch.Add(batch1);
                            m_SelectedObjects.Add(batch1);
                        }
                        else
                            MessageBox.Show(writeError);
                    }
                    // All written batches are added to the global list only when the first one
                    // isn't there already. When appending to an existing batch, nothing is added.
                    if (DbScannerHelper.Batches.FindIndex(item => item.Name == lstSelectedBatch[0].Name) < 0) {
                        DbScannerHelper.Batches.AddRange(lstSelectedBatch);
                    }
                    // The selection points at the global list's instance, not the local copy.
                    m_SelectedObject = DbScannerHelper.Batches.Find(item => item.Name == lstSelectedBatch[0].Name);
                    if (scanMode == ScanMode.OneClick || scanMode == ScanMode.CreateNewBatch)
				    {
					    WaitCursorEnabled(false);
					    // The batch report opens after new-batch scans when the profile checks
					    // page counts.
					    if (m_scanProfile.PageCountChecking == true)
					    {
						    frmViewBatchReport frm1 = new frmViewBatchReport(lstBatch);
						    frm1.ShowDialog();
					    }
				    }
				    ClearFieldDisplayNames(m_SelectedObject as Batch);
                    UpdateTreeViewLayoutDisplay();
                }
                catch (Exception ex)
                {
                    // The progress form is hidden and the error with its stack trace is shown and
                    // logged. Batches already written stay on disk.
                    frm.Hide();
                    MessageBox.Show(MessageFactory.GetString("CouldNotRW") + ": " + ex.Message + Environment.NewLine + ex.StackTrace);
                    DbScannerHelper.AppendErrorText("ScanImage1(): " + ex.StackTrace);
                    WaitCursorEnabled(false);
                    return false;
                }
			}
			else
			{
				WaitCursorEnabled(false);
				return false;
			}
            WaitCursorEnabled(false);
			return true;
        }

        /// <summary>
        /// Replaces the ref batch with a new one and sets batchDir to its new folder. It reads
        /// m_scanProfile and expectedBatch, so both must be set first. A non-empty batchName is
        /// made unique and used. Otherwise the name is the prefix, a space and the next batch
        /// number, e.g. "ODC 12", and the counter is advanced and saved only in that case.
        /// </summary>
        public void CreateNewBatch(ref Batch batch, ref DirectoryInfo batchDir, string batchName)
        {
            batch = new DbScanner.BusinessEntities.Batch();
            // Determine where to place the processed batch files.
            string batchPath = "";
            if (DbScannerHelper.GetBatchDir(ref batchPath) == false)
            {
                batchPath = Application.StartupPath;
                // When no batch directory is configured, the startup path is used and also stored
                // as the scanning folder.
                DbScannerHelper.BatchScanningFolder = batchPath;
            }

            // Determine the batch prefix - they are user-defined.
            string batchPrefix = DbScannerHelper.BatchPrefix;
            if (batchPrefix == "")
            {
                batchPrefix = "ODC";
            }
            int nextBatchNumber = DbScannerHelper.NextBatchNumber;

            int expectedBatchNumber = 1;
            // Only the DbCapture destination uses the capture server; every other destination uses
            // the archive server.
            if (m_scanProfile.Destination == DestinationType.DbCapture)
            {
                batch.ServerName = DbScannerHelper.DbCaptureServer;
                batch.ServerPort = DbScannerHelper.DbCapturePort;
            }
            else
            {
                batch.ServerName = DbScannerHelper.DbArchiveServer;
                batch.ServerPort = DbScannerHelper.DbArchivePort;
            }
            batch.ScanUser = DbScannerHelper.m_dblilogon.GetUserName();
            // The date goes through the UK date string helper, and the time is written in 24-hour
            // form, e.g. 14:05:09.
            batch.ScanDate = Ultils.ConvertToUKDateString(DateTime.Now);
            batch.ScanTime = DateTime.Now.ToString("HH:mm:ss");
            batch.ProfileName = m_scanProfile.ProfileName;
            batch.State = BatchState.Unchecked;
            batch.Expanded = true;
            batch.ExpectedBatchNumber = expectedBatchNumber;
            // The expected document count is copied from the form's expectedBatch.
            batch.ExpectedDocNumbers = expectedBatch.NumOfDocument;

            if (batchName == "")
            {
                batch.Name = batchPrefix + " " + nextBatchNumber;
                batch.Name = DbScannerHelper.GetUniqueBatchName(batch.Name);
                nextBatchNumber++;
                DbScannerHelper.NextBatchNumber = nextBatchNumber;
            }
            else
            {
                batch.Name = DbScannerHelper.GetUniqueBatchName(batchName);
            }
            // The batch header image starts empty; ScanImage fills it when a page carries a batch
            // barcode.
            batch.ScanImage.FrontFileName = "";
            batch.ScanImage.BackFileName = "";
            batch.ScanImage.FrontRotation = (int)m_scanProfile.Rotation;
            batch.ScanImage.BackRotation = (int)m_scanProfile.Rotation;
            batch.ScanImage.FrontImageOk = false;
            batch.ScanImage.BackImageOk = false;

            // The folder is batchPath\Name. An existing folder with that name is deleted with all
            // its contents before it is recreated.
            batchDir = new DirectoryInfo(batchPath + @"\" + batch.Name);
            if (Directory.Exists(batchDir.FullName))
            {
                Directory.Delete(batchDir.FullName, true);
            }
            batchDir.Create();
            // FolderName, Path and Id are all derived from the same folder and name.
            batch.FolderName = batchDir.FullName;
            batch.Path = batchDir.FullName;
            batch.Id = batch.Name;
            // Marks the new batch as being worked on in the NEW state, the same call the append
            // path makes after GetBatch.
            DbScannerHelper.WorkOnBatch(batch.Name, "NEW");
        }
        #endregion
		
    }
    #endregion
}
