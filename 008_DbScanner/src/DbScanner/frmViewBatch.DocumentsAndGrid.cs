/*
 * Restructures the open scan batch and builds the field grid for the current document.
 * ConvertToDocument and RelegateToPreDoc get a working batch from GetOriginalBatch, which takes
 * DbScannerHelper.Batches, passes the match through CopyObject and relinks its parent references.
 * They change that batch, write it to disk, and on success hand it back with UpdateBatches. They
 * then reload the form's own batch, batches slot and indexes. BuildGrid turns the document's
 * destination fields into rows of the DataTable dt and binds them to gvwTableDetail.
 * gvwTableDetail_InitializeRow then picks each row's editor from its InputType, hides fields the
 * profile marks hidden, and locks fields that are read-only on view.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;

using DBQuery.BusinessEntity;
using System.Text;
using System.Web;
using System.Windows.Forms.Design;

using Infragistics.Win.UltraWinTabControl;
using DbScanner.Helpers;
using DbScanner.BusinessEntities;
using DbCapAdmin;
using System.IO;

namespace DbScanner
{
    public partial class frmViewBatch : BaseForm
    {
        #region -- Methods --
        // Convert page into document.
        // If this is not the first page in the document, then make this page into 
        // the first page in a new document.
        public void ConvertToDocument()
        {
            // _pageIndex counts from 1 (LoadPage is later called with it set to 1), so a page at
            // index 1 already heads its document and there is nothing to promote.
            if (_pageIndex == 1)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("ERR_ALREADY_FIRST_PAGE_DOC", "This is already the first page of a document"));
                return;
            }

            // The change is made on the batch from GetOriginalBatch, not on the form's objects, so
            // the document is found again by name and the page by its front image file name.
            DbScanner.BusinessEntities.Batch _batch = GetOriginalBatch(page.ParentDocument.ParentBatch);
            DbScanner.BusinessEntities.Document _document = _batch.Documents.Find(item => item.Name == page.ParentDocument.Name);
            DbScanner.BusinessEntities.Page _page = _document.Pages.Find(item => item.ScanImage.FrontFileName == page.ScanImage.FrontFileName);

            // A null result means no document was made; return before anything is audited or
            // written.
            DbScanner.BusinessEntities.Document newDoc = DbScannerHelper.PromoteToDocument(_page, "");
            if (newDoc == null)
            {
                return;
            }

            DbScannerHelper.AuditPromoteToDocument(_page, _document, newDoc);

            // Write reports failure only by setting errMsg through ref, so it is cleared first and
            // a non-empty value afterwards means the write failed.
            this.errMsg = "";
            // UpdateBatches runs only after a successful write, so the helper's list does not
            // hold a change that was not saved.
            _batch.Write(_batch.Path + "\\" + _batch.Name, ref errMsg);
            if (this.errMsg != "")
            {
                MessageBoxEx.ShowErrorMessage(this.errMsg, Application.ProductName);
                return;
            }
            DbScannerHelper.UpdateBatches(_batch);

            // The form's copy is rebuilt from the helper's updated list, so the form shows the
            // written state and not its older objects.
            List<DbScanner.BusinessEntities.Batch> tempList = (List<DbScanner.BusinessEntities.Batch>)DbScannerHelper.CopyList(DbScannerHelper.Batches);
            // Batch view stays open and moves documentIndex up by one before the reload below.
            // Document and page views narrow the refreshed batch to what they showed, log it and
            // close the form.
            if (this.viewImageMode == Helpers.ViewImageMode.Batch)
            {
                batch = tempList.Find(item => item.Name == batch.Name);
                batches[batchIndex - 1] = batch;
                this.documentIndex++;
                this.tbmMain.Tools["tbiNext"].SharedProps.Enabled = true;
            }
            else if (this.viewImageMode == Helpers.ViewImageMode.Document)
            {
                batch = tempList.Find(item => item.Name == batch.Name);
                // Keeps only the document that was being viewed, so after a promotion the newly
                // made document is dropped from this narrowed copy.
                batch.Documents.RemoveAll(item => item.Name != document.Name);
                batches[batchIndex - 1] = batch;
                this.tbmMain.Tools["tbiNext"].SharedProps.Enabled = false;
                DbScannerHelper.UpdateLogBatch(batch.Name);
                Close();
                return;
            }
            else if (this.viewImageMode == Helpers.ViewImageMode.Page)
            {
                batch = tempList.Find(item => item.Name == batch.Name);
                batch.Documents.RemoveAll(item => item.Name != document.Name);
                // Page view narrows further, to the single viewed page inside the one remaining
                // document.
                batch.Documents[0].Pages.RemoveAll(item => item.Name != page.Name);

                batches[batchIndex - 1] = batch;
                this.tbmMain.Tools["tbiNext"].SharedProps.Enabled = false;
                DbScannerHelper.UpdateLogBatch(batch.Name);
                Close();
                return;
            }

            // Only batch view (or a mode none of the branches match) reaches the log and reload;
            // the new document is then shown from its first page.
            DbScannerHelper.UpdateLogBatch(batch.Name);

            LoadData(batchIndex, documentIndex);
            this._pageIndex = 1;
            LoadPage();
        }

        // Relegate this document with the document that is before it.
        public void RelegateToPreDoc()
        {
            DbScanner.BusinessEntities.Batch _batch = GetOriginalBatch(page.ParentDocument.ParentBatch);
            DbScanner.BusinessEntities.Document _document = _batch.Documents.Find(item => item.Name == document.Name);
            // docIndex is zero-based. At 0 there is no previous document, and at -1 the name was
            // not found; both cases skip the whole block without a message.
            int docIndex = _batch.Documents.FindIndex(item => item.Name == document.Name);

            if (docIndex > 0)
            {
                // Counted before RelegateDoc changes anything. For example, with 3 pages in the
                // previous document the page index becomes 4, the slot just past its old pages.
                int mergedPageIndex = _batch.Documents[docIndex - 1].Pages.Count + 1;

                DbScannerHelper.AuditRelegateDocument(_document, _batch.Documents[docIndex - 1]);
                _document.RelegateDoc(_batch.Documents[docIndex - 1]);
                this.errMsg = "";
                _batch.Write(_batch.Path + "\\" + _batch.Name, ref errMsg);
                if (this.errMsg != "")
                {
                    MessageBoxEx.ShowErrorMessage(this.errMsg, Application.ProductName);
                    return;
                }
                // The page index moves only after a successful write, so a failed write leaves the
                // view where it was.
                this._pageIndex = mergedPageIndex;

                DbScannerHelper.UpdateBatches(_batch);

                DbScannerHelper.UpdateLogBatch(batch.Name);

                // Outside batch view the form is closed and the reload below is skipped.
                if (viewImageMode != Helpers.ViewImageMode.Batch)
                {
                    Close();
                    return;
                }

                // The merged document's zero-based position becomes the form's documentIndex.
                // Where LoadData counts documents from 1, as batchIndex is counted
                // (batches[batchIndex - 1]), this value names the previous document, which now
                // holds the merged pages.
                documentIndex = docIndex;


                List<DbScanner.BusinessEntities.Batch> tempList = (List<DbScanner.BusinessEntities.Batch>)DbScannerHelper.CopyList(DbScannerHelper.Batches);
                // As in ConvertToDocument, the form's batch and its slot in batches are replaced
                // from the helper's updated list before reloading.
                batch = tempList.Find(item => item.Name == batch.Name);
                batches[batchIndex - 1] = batch;
                LoadData(batchIndex, documentIndex);
                LoadPage();
            }
        }

        /// <summary>
        /// Points every page's ParentDocument back at d. ConvertToDocument follows
        /// page.ParentDocument.ParentBatch, so these links must lead into the same batch object.
        /// </summary>
        public void SanityCheckParents(DbScanner.BusinessEntities.Document d)
        {
            foreach (DbScanner.BusinessEntities.Page p in d.Pages)
            {
                p.ParentDocument = d;
            }

        }

        /// <summary>
        /// Relinks every document to b and every page to its document, so a batch returned by
        /// CopyObject has back references into itself.
        /// </summary>
        public void SanityCheckParents(DbScanner.BusinessEntities.Batch b)
        {
            foreach (DbScanner.BusinessEntities.Document d in b.Documents)
            {
                this.SanityCheckParents(d);
                d.ParentBatch = b;
            }
        }

        /// <summary>
        /// Finds the batch in DbScannerHelper.Batches by name. If none matches, the caller's own
        /// object is returned unchanged, and later edits then act on it directly.
        /// </summary>
        public DbScanner.BusinessEntities.Batch GetOriginalBatch(DbScanner.BusinessEntities.Batch b)
        {
            DbScanner.BusinessEntities.Batch origBatch = DbScanner.Helpers.DbScannerHelper.Batches.Find(item => item.Name == b.Name);

            if (origBatch == null)
            {
                return b;
            }

            DbScanner.BusinessEntities.Batch retBatch = (DbScanner.BusinessEntities.Batch)DbScannerHelper.CopyObject(origBatch);

            SanityCheckParents(retBatch);
            return retBatch;
        }

        /// <summary>
        /// Gets the original batch from DbScanner.Helpers.DbScannerHelper.Batches
        /// This will ensure that any modifications made in batch document pages will be reflected.
        /// </summary>
        public void UpdateBatch()
        {
            // Rereads the helper's batch list before the lookup, so GetOriginalBatch matches
            // against what was last read. The form's batch and its slot in batches are then both
            // replaced; the slot is batchIndex - 1, so batchIndex counts from 1.
            DbScanner.Helpers.DbScannerHelper.ReadBatches(false, false);
            this.batch = GetOriginalBatch(batch);
            this.batches[this.batchIndex - 1] = this.batch;
        }

        private void SelectOnlyMode()
        {
            // A checked annotation button selects annotation banding, an unchecked one zoom
            // banding; the back viewer is updated only while it is visible.
            bool isOn = GetStateButtonCheckedState("tbcAnnotationMode");
            if (isOn)
            {
                imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.AnnotationMode;
            }
            else
            {
                imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.ZoomMode;
            }
            imvFront.RefreshImage();

            if (imvBack.Visible)
            {
                if (isOn)
                {
                    imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.AnnotationMode;
                }
                else
                {
                    imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.ZoomMode;
                }
                imvBack.RefreshImage();
            }
        }

        public void UpdateBatchState(DbScanner.Helpers.BatchState batchState)
        {
            // Names of the changed batches are gathered and sent to UpdateBatchesStatus in one
            // call once the loop ends; each batch's local State is set in the loop itself.
            List<string> batchList = new List<string>();
            this.errMsg = "";

            foreach (DbScanner.BusinessEntities.Batch b in batches)
            {
                // Unchecked and Validated apply to every batch. Any other target state skips
                // batches already Validated. For example, with batches A (Validated) and B
                // (Unchecked), such a state changes only B.
                switch (batchState)
                {
                    case Helpers.BatchState.Unchecked:
                        break;
                    case Helpers.BatchState.Validated:
                        break;
                    default:
                        if (b.State == Helpers.BatchState.Validated)
                        {
                            continue;
                        }
                        break;
                }

                batchList.Add(b.Name);
                b.State = batchState;
            }
            DbScannerHelper.UpdateBatchesStatus(batchList, batchState, ref errMsg);
        }

        public void UpdateDocumentState(DbScanner.Helpers.StatusCode statusCode)
        {
            // Sends VERIFIED_SUCCESS for this.batch and this.document; failure text comes back in
            // errMsg.
            this.errMsg = "";
            DbScanner.Helpers.DbScannerHelper.UpdateDocumentStatus(this.batch, this.document, DbScanner.Helpers.StatusCode.VERIFIED_SUCCESS, ref errMsg);
        }

        private void SetGraphicZoomMode()
        {
            // The reverse of SelectOnlyMode: a checked zoom button gives zoom banding and an
            // unchecked one gives annotation banding. No RefreshImage call is made here.
            bool isOn = GetStateButtonCheckedState("tbcZoomMode");
            if (isOn)
            {
                imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.ZoomMode;
            }
            else
            {
                imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.AnnotationMode;
            }

            if (imvBack.Visible)
            {
                if (isOn)
                {
                    imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.ZoomMode;
                }
                else
                {
                    imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.AnnotationMode;
                }
            }
        }

        private string GetFieldDisplayName(string docName, string fieldName)
        {
            // Null inputs give null. Otherwise the raw field name is the fallback whenever the
            // document type, the field, or a non-empty display name is missing. For example, a
            // field with an empty FieldDisplayName returns its FieldName.
            if (docName == null || fieldName == null)
            {
                return null;
            }

            DBQuery.BusinessEntity.DocumentType docType = DbScannerHelper.BuildDocumentTypeField(docName);

            if (docType == null)
            {
                // Return field name.
                return fieldName;
            }

            DBQuery.BusinessEntity.Field field = docType.Fields.Find(item => item.FieldName == fieldName);

            if (field == null)
            {
                // Return field name.
                return fieldName;
            }

            if (field.FieldDisplayName == "" || field.FieldDisplayName == null)
            {
                return fieldName;
            }
            else
            {
                return field.FieldDisplayName;
            }
        }

        private void BuildGrid(DbScanner.BusinessEntities.Document doc)
        {
            try
            {
                // The table is rebuilt only when a new document is loaded; otherwise the grid
                // keeps its current rows.
                if (!isNewDoc)
                {
                    return;
                }

                // The active row is read before the rebuild, so the same row number can be
                // reselected after the grid is rebound.
                int currentRowNum = _rowIndex;

                BuildDbArchiveTable();
                if (doc != null)
                {
                    dt.TableName = doc.DestinationName;
                    // Rows are filled in one of three ways, chosen by the batch profile's
                    // destination: DbCapture, Indeterminate, or a document type from
                    // BuildDocumentTypeField.
                    if (doc.ParentBatch.Profile.Destination == DbScanner.Helpers.DestinationType.DbCapture)
                    {
                        // The capture profile is stored in a field so gvwTableDetail_InitializeRow
                        // can reuse it; that handler loads it only when it is still null.
                        this.profileCapture = DbScanner.Helpers.DbScannerHelper.SelectProfileByName(doc.ParentBatch.Profile.SelectedTable);
                        foreach (DbScanner.BusinessEntities.DestinationField dField in doc.DestinationFields)
                        {

                            int inputType = DbScannerHelper.GetDbCaptureDataType(dField.FieldName, this.profileCapture);

                            DataRow row = dt.NewRow();
                            row["Name"] = dField.FieldName;

                            string tempName = dField.FieldName;
                            DbCapAdmin.FieldData tempField = this.profileCapture.Fields.Find(item => item.Name == tempName);
                            // The chosen display name is also written back onto the document's
                            // DestinationField, not only into the row; the field name is used when
                            // the profile has no matching entry.
                            if (tempField != null)
                            {
                                dField.DisplayName = tempField.DisplayName;
                            }
                            else
                            {
                                dField.DisplayName = dField.FieldName;
                            }
                            // The display name is HTML-decoded before it is shown.
                            row["DisplayName"] = HttpUtility.HtmlDecode(dField.DisplayName);
                            row["InputType"] = inputType;
                            row["DefaultValue"] = dField.DefaultValue;
                            row["DestinationName"] = "DbCapture";
                            dt.Rows.Add(row);

                        }
                    }
                    else if (doc.ParentBatch.Profile.Destination == DbScanner.Helpers.DestinationType.Indeterminate)
                    {
                        foreach (DbScanner.BusinessEntities.DestinationField dField in doc.DestinationFields)
                        {
                            DataRow row = dt.NewRow();
                            row["Name"] = dField.FieldName;
                            row["DisplayName"] = GetFieldDisplayName(doc.DestinationName, dField.FieldName);
                            // The "10" set here for ARCH_DATE is the value
                            // gvwTableDetail_InitializeRow maps to the date editor; "9" is one of
                            // the other values, which get the text editor.
                            if (dField.FieldName == "ARCH_DATE")
                            {
                                row["InputType"] = "10";
                            }
                            else
                            {
                                row["InputType"] = "9";
                            }
                            row["DefaultValue"] = dField.DefaultValue;
                            row["DestinationName"] = dt.TableName;
                            dt.Rows.Add(row);
                        }
                    }
                    else
                    {
                        // A null document type returns before anything is bound, so the grid keeps
                        // its previous rows.
                        DBQuery.BusinessEntity.DocumentType docType = DbScannerHelper.BuildDocumentTypeField(doc.DestinationName);
                        if (docType == null)
                        {
                            gvwTableDetail.EndUpdate();
                            return;
                        }

                        foreach (DbScanner.BusinessEntities.DestinationField dField in doc.DestinationFields)
                        {
                            DataRow row = dt.NewRow();
                            row["Name"] = dField.FieldName;

                            string fieldName = dField.FieldName;
                            DBQuery.BusinessEntity.Field field = docType.Fields.Find(item => item.FieldName == fieldName);
                            // Display name and input type come from the field definition found by
                            // name in the document type.
                            row["DisplayName"] = field.FieldDisplayName;
                            row["InputType"] = field.FieldType;
                            if (field.FieldType == 15)
                            {
                                row["DefaultValue"] = dField.DefaultValue;
                            }
                            else
                            {
                                row["DefaultValue"] = dField.DefaultValue;
                            }
                            row["DestinationName"] = dt.TableName;
                            dt.Rows.Add(row);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Null document");
                }

                // The bind, formatting and per-row setup are bracketed by BeginUpdate and
                // SuspendRowSynchronization; these are resumed in the opposite order near the end
                // of the method.
                gvwTableDetail.BeginUpdate();
                gvwTableDetail.SuspendRowSynchronization();
                gvwTableDetail.DataSource = dt;
                // FormatGridView addresses columns by name, so it must run after the DataTable is
                // bound.
                FormatGridView();

                // Value lists are added below under each field's name, so the collection is
                // emptied on each rebuild before they are added again.
                gvwTableDetail.DisplayLayout.ValueLists.Clear();

                for (int rowCount = 0; rowCount < gvwTableDetail.Rows.Count; rowCount++)
                {

                    if (doc != null)
                    {
                        ScanProfile p = m_ProfileList.GetProfileById(doc.ParentBatch.Profile.ProfileId);
                        if (p == null)
                        {
                            MessageBox.Show("Unable to find profile for batch " + doc.ParentBatch.Name);
                            Close();
                            return;
                        }

                        DestinationTable t = null;

                        // Has to get the table by table name even if Destination is by search form
                        if (p.Tables.Count == 1)
                        {
                            t = p.Tables[0];
                        }
                        else
                        {
                            t = p.Tables.Find(item => item.TableName == doc.DestinationName);
                        }

                        if (t != null)
                        {
                            var currentName = gvwTableDetail.Rows[rowCount].Cells["Name"].Text;
                            DestinationField d = t.Fields.Find(item => item.FieldName == currentName);

                            // A prepared lookup drop-down for the field takes priority over the
                            // field's own item list.
                            if (d != null && lookupDropDowns.ContainsKey(d.FieldName))
                            {
                                gvwTableDetail.Rows[rowCount].Cells["DefaultValue"].ValueList = lookupDropDowns[d.FieldName];
                                gvwTableDetail.Rows[rowCount].Cells["DefaultValue"].Style = ColumnStyle.DropDownList;
                            }
                            else if (d != null && d.ItemList != null && d.ItemList.Count > 0)
                            {
                                // The new list is keyed by the field name and filled with each
                                // item's Value. DropdownList input allows only listed values,
                                // while any other input type gets a plain DropDown style.
                                ValueList comboList = gvwTableDetail.DisplayLayout.ValueLists.Add(currentName);
                                if (comboList != null)
                                {
                                    foreach (DropdownItem item in d.ItemList)
                                    {
                                        comboList.ValueListItems.Add(item.Value);
                                    }
                                }
                                gvwTableDetail.Rows[rowCount].Cells["DefaultValue"].ValueList = comboList;
                                if (d.InputType == Helpers.FieldInputType.DropdownList)
                                {
                                    gvwTableDetail.Rows[rowCount].Cells["DefaultValue"].Style = ColumnStyle.DropDownList;
                                }
                                else
                                {
                                    gvwTableDetail.Rows[rowCount].Cells["DefaultValue"].Style = ColumnStyle.DropDown;
                                }
                            }
                        }
                    }
                }

                // We don't allow editing of validated batch.
                if (doc == null || doc.ParentBatch.State == Helpers.BatchState.Validated)
                {
                    gvwTableDetail.Enabled = btnOK.Enabled = btnCancel.Enabled = false;
                }
                else
                {
                    gvwTableDetail.Enabled = btnOK.Enabled = btnCancel.Enabled = true;
                }

                // A negative saved row becomes 99999, so the check below normally fails and no
                // cell is activated.
                if (currentRowNum < 0)
                {
                    currentRowNum = 99999;
                }
                if (gvwTableDetail.Rows.Count > currentRowNum)
                {
                    this.gvwTableDetail.Focus();
                    this.gvwTableDetail.ActiveCell = this.gvwTableDetail.Rows[currentRowNum].Cells["DefaultValue"];
                }

                gvwTableDetail.ResumeRowSynchronization();
                gvwTableDetail.EndUpdate();
            }
            catch (Exception eg)
            {
                // Any failure while building is shown in a message box with the exception message,
                // target method and stack trace, not rethrown.
                MessageBox.Show(eg.Message + System.Environment.NewLine + "-- " + eg.TargetSite + "--" + System.Environment.NewLine + eg.StackTrace);
            }
        }

        private void CheckAutoLookup()
        {
            // Execute lookup automatically for new document.

            if ((this.batch.Profile.AutoLookup) && this.isNewDoc)
            {
                if (this.toolName.Equals("tbiImageReview"))
                {
                    return;
                }

                if (this.tbmMain.Tools["tbiExecuteLookup"].SharedProps.Visible && this.tbmMain.Tools["tbiExecuteLookup"].SharedProps.Enabled)
                {
                    this.ExecuteLookup(true);
                }
            }
        }

        private void BuildDbArchiveTable()
        {
            // Every column is a string, so numeric input types are stored as text and read back
            // with int.Parse in gvwTableDetail_InitializeRow.
            dt = new DataTable("Destination");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("DisplayName", typeof(string));
            dt.Columns.Add("InputType", typeof(string));
            dt.Columns.Add("DefaultValue", typeof(string));
            dt.Columns.Add("DestinationName", typeof(string));
        }

        private void FormatGridView()
        {
            // Only DisplayName and DefaultValue stay visible; Name, InputType and DestinationName
            // remain in the table for lookups but are hidden.
            this.gvwTableDetail.DisplayLayout.Bands[band].ColHeadersVisible = true;

            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["DisplayName"].Header.Caption = MessageFactory.GetString("FieldName");
            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["DisplayName"].CellClickAction = CellClickAction.CellSelect;
            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["DisplayName"].Width = 140;
            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["Name"].Hidden = true;

            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["InputType"].Header.Caption = "Input Type";
            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["InputType"].Hidden = true;

            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["DefaultValue"].Header.Caption = MessageFactory.GetString("FieldValue");
            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["DefaultValue"].Width = 100;

            this.gvwTableDetail.DisplayLayout.Bands[band].Columns["DestinationName"].Hidden = true;

        }

        private void gvwTableDetail_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // A row with fewer than three cells is left untouched.
            if (e.Row.Cells.Count < 3)
            {
                return;
            }

            try
            {

                // Any exception in this profile and field lookup is swallowed, leaving the row
                // visible. This includes a missing profile, or a field not found, whose Hide is
                // then read on null.
                ScanProfile p = m_ProfileList.GetProfileById(this.document.ParentBatch.Profile.ProfileId);

                DestinationTable t;

                // DbCapture destinations match the table by DisplayName; all others match by
                // TableName.
                if (this.document.ParentBatch.Profile.Destination == DbScanner.Helpers.DestinationType.DbCapture)
                {
                    t = p.Tables.Find(item => item.DisplayName == this.document.DestinationName);
                }
                else
                {
                    t = p.Tables.Find(item => item.TableName == this.document.DestinationName);
                }
                
                if (t != null)
                {
                    if (t.Fields.Find(item => item.FieldName == e.Row.Cells["Name"].Text).Hide)
                    {
                        e.Row.Hidden = true;
                    }
                }
            }
            catch
            { }

            if (this.document.ParentBatch.Profile.Destination == DbScanner.Helpers.DestinationType.DbCapture)
            {
                if (profileCapture == null)
                {
                    profileCapture = DbScanner.Helpers.DbScannerHelper.SelectProfileByName(this.document.ParentBatch.Profile.SelectedTable);
                }
                // The DbCapture type comes from the capture profile by field name, not from the
                // row's InputType. Codes 3, 100, 101 and 102 get the date editor.
                int dataType = DbScannerHelper.GetDbCaptureDataType((string)e.Row.Cells["Name"].Text, profileCapture);

                if (dataType.Equals(3) || dataType.Equals(100) || dataType.Equals(101) || dataType.Equals(102))
                {
                    e.Row.Cells["DefaultValue"].Column.EditorControl = cboDate;
                    e.Row.Cells["DefaultValue"].EditorControl = cboDate;
                }
                else
                {
                    e.Row.Cells["DefaultValue"].Column.EditorControl = txtString;
                    e.Row.Cells["DefaultValue"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
                }
            }
            else if (this.document.ParentBatch.Profile.Destination == DbScanner.Helpers.DestinationType.Indeterminate)
            {
                // Parsing throws if InputType is not an integer; BuildGrid fills it with "10" or
                // "9" for this destination.
                int dataType = int.Parse(e.Row.Cells["InputType"].Text);
                if (dataType.Equals(10))
                {
                    e.Row.Cells["DefaultValue"].Column.EditorControl = cboDate;
                    e.Row.Cells["DefaultValue"].EditorControl = cboDate;
                }
                else
                {
                    e.Row.Cells["DefaultValue"].Column.EditorControl = txtString;
                    e.Row.Cells["DefaultValue"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
                }
            }
            else
            {
                // 10 selects the date editor and 11 the time editor; every other code gets the
                // plain text editor.
                int dataType = int.Parse(e.Row.Cells["InputType"].Text);
                if (dataType.Equals(10))
                {
                    e.Row.Cells["DefaultValue"].Column.EditorControl = cboDate;
                    e.Row.Cells["DefaultValue"].EditorControl = cboDate;
                }
                else if (dataType.Equals(11))
                {
                    e.Row.Cells["DefaultValue"].Column.EditorControl = cboTime;
                }
                else
                {
                    e.Row.Cells["DefaultValue"].Column.EditorControl = txtString;
                    e.Row.Cells["DefaultValue"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
                }
            }
            // Runs after the editor is chosen, so NoEdit activation applies on top of it.
            CheckDisableOnView(e.Row.Cells["DefaultValue"], e.Row.Cells["Name"].Text);

            e.Row.Cells["DefaultValue"].Column.PromptChar = ' ';

            // The row is checked once its editor, activation and prompt character are set.
            this.CheckValidateCell(e.Row);
        }

        private void CheckDisableOnView(UltraGridCell cell, string name)
        {
            try
            {
                // Only the first table of the profile of batches[displayBatchIdx] is searched. A
                // field flagged DisableOnViewScreen makes the cell NoEdit; activation is never set
                // back to editable here.
                foreach (var item in (List<DestinationField>)batches[displayBatchIdx].Profile.Tables[0].Fields)
                {
                    if (item.FieldName == name)
                    {
                        if (item.DisableOnViewScreen == true)
                        {
                            cell.Activation = Activation.NoEdit;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
