/*
 * Validates, saves and navigates the editable field-value grid (gvwTableDetail) of the batch
 * viewer, and stores the window layout when the form closes. Each cell edit raises CellChange,
 * which marks the form dirty and runs CheckValidateCell on the active row; that method records any
 * message as a column error on the bound DataRow. SaveChanges later collects those errors through
 * ValidateAllCell, copies every row's DefaultValue into the matching Document of the batch from
 * GetOriginalBatch, propagates values from the first document, writes the batch file and rebuilds
 * the grid. The key, click and action handlers share the _IsInEdit flag to decide whether the
 * editor reopens after each move.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Text;
using System.Collections.Generic;
using COA.Globalization;
using DbScanner.BusinessEntities;
using Document = DbScanner.BusinessEntities.Document;
using DbImageViewer;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DbScanner.Helpers;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using COA.Infrastructure.Common.MessageBoxEx;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win.UltraWinToolbars;
using Common = SyriRia;

namespace DbScanner
{
	public partial class frmViewBatch : BaseForm
	{
        #region Validation

        /// <summary>
        /// Chooses a rule by the row's DestinationName: "Indeterminate" rows check only ARCH_DATE,
        /// "DbCapture" rows check date inputs, and any other destination converts the text by field
        /// type and passes it to DbScannerHelper.ValidateCurrentCell. The message is stored as a
        /// column error on DefaultValue, where ValidateAllCell reads it back. Any exception is
        /// shown in a message box and not rethrown.
        /// </summary>
        private void CheckValidateCell(UltraGridRow row)
        {
            try
            {
                DataRowView viewCR = (DataRowView)row.ListObject;
                string fieldValue;
                string errorMsg = "";
                
                if (viewCR["DestinationName"].ToString() == "Indeterminate")
                {
                    if (viewCR["Name"].ToString() == "ARCH_DATE")
                    {
                        fieldValue = row.Cells["DefaultValue"].Text;
                        DateTime dtRes;
                        // A failed TryParse leaves dtRes at DateTime.MinValue, so the next line
                        // treats non-empty text that yields day 1, month 1, year 1 as unparsable;
                        // text that really means 01/01/0001 is flagged as well.
                        DateTime.TryParse(fieldValue, out dtRes);
                        if (fieldValue != "" && dtRes.Day == 1 && dtRes.Month == 1 && dtRes.Year == 1)
                        {
                            errorMsg = "Invalid date";
                        }
                    }
                }
                else if (viewCR["DestinationName"].ToString() == "DbCapture")
                {
                    // Only these InputType codes are checked as dates here, and empty text passes.
                    if (viewCR["InputType"].ToString() == "3" ||
                        viewCR["InputType"].ToString() == "100" ||
                        viewCR["InputType"].ToString() == "101" ||
                        viewCR["InputType"].ToString() == "102")
                    {
                        fieldValue = row.Cells["DefaultValue"].Text;
                        DateTime dtRes;
                        if (fieldValue != "" && !DateTime.TryParse(fieldValue, out dtRes))
                        {
                            errorMsg = "Invalid date";
                        }
                    }
                }
                else
                {
                    // m_docType is replaced on every call; SaveChanges assigns the same field, so
                    // its value is whatever was built last.
                    m_docType = DbScannerHelper.BuildDocumentTypeField(viewCR["DestinationName"].ToString());
                    Field objField = m_docType.Fields[viewCR["Name"].ToString()];
                    try
                    {
                        // UTF8 fields go through ToUTF8, and other types are normalised by
                        // GetCorrectValue using the lower-cased name from GetFieldType; for
                        // example, an INT32 field is passed as "int32".
                        if (objField.FieldType == (int)BaseType.UTF8)
                        {
                            fieldValue =SyriRia.DbLoginIf.ToUTF8(row.Cells["DefaultValue"].Text);
                        }
                        else
                        {
                            fieldValue =COA.Globalization.UIFactory.GetCorrectValue(GetFieldType(objField.FieldType).ToLower(), row.Cells["DefaultValue"].Text);
                        }

                    }
                    catch (Exception exception)
                    {
						MessageBox.Show(exception.ToString());
                        // When conversion throws, validation still runs below against an empty
                        // string.
                        fieldValue = "";
                    }
                    errorMsg = DbScannerHelper.ValidateCurrentCell(fieldValue, Convert.ToInt32(objField.FieldNum), viewCR["DestinationName"].ToString());
                    // FormatError rewrites the helper's message so that it names this row's field.
                    errorMsg = FormatError(errorMsg, row.Cells["Name"].Value + string.Empty);
                }
                if (errorMsg != "")
                {
                    viewCR.Row.SetColumnError("DefaultValue", errorMsg);
                }
                else
                {
                    // Writing an empty error clears any earlier one, so a corrected cell no longer
                    // blocks SaveChanges.
                    viewCR.Row.SetColumnError("DefaultValue", string.Empty);
                }
            }
            catch (Exception exception)
            {
				MessageBox.Show(exception.ToString());
            }
        }

        /// <summary>
        /// Concatenates "DisplayName: message" for each top-level row that has a DefaultValue
        /// column error, with no separator between entries. isValid is set once at least one error
        /// is found, and an empty result means every row passed. An exception while reading a row
        /// skips only that row.
        /// </summary>
        private string ValidateAllCell()
        {
            string errorMsg = string.Empty;
            bool isValid = false;
            foreach (UltraGridRow row in gvwTableDetail.Rows)
            {
                DataRowView viewCR = (DataRowView)row.ListObject;
                try
                {
                    if (viewCR.Row.GetColumnError("DefaultValue") != "")
                    {
                        isValid = true;
                        errorMsg += viewCR["DisplayName"] + ": " + viewCR.Row.GetColumnError("DefaultValue");
                    }
                }
                catch
                {
                }
            }
            if (!isValid)
            {
                errorMsg = "";
            }
            return errorMsg;
        }

        /// <summary>
        /// Maps a BaseType code to its upper-case name, and any unlisted code to an empty string;
        /// callers lower-case the result to use it as a type key.
        /// </summary>
        public string GetFieldType(int objValue)
        {
            int nType = objValue;
            switch (nType)
            {
                case (int)BaseType.UNKNOWN:
                    return "UNKNOWN";
                case (int)BaseType.INTEGER:
                    return "INTEGER";
                case (int)BaseType.INT32:
                    return "INT32";
                case (int)BaseType.INT16:
                    return "INT16";
                case (int)BaseType.INT8:
                    return "INT8";
                case (int)BaseType.BYTE:
                    return "BYTE";
                case (int)BaseType.WORD:
                    return "WORD";
                case (int)BaseType.DWORD:
                    return "DWORD";
                case (int)BaseType.FLOATING_POINT:
                    return "FLOATING_POINT";
                case (int)BaseType.STRING:
                    return "STRING";
                case (int)BaseType.DATE:
                    return "DATE";
                case (int)BaseType.TIME:
                    return "TIME";
                case (int)BaseType.BLOB:
                    return "BLOB";
                case (int)BaseType.CURRENCY:
                    return "CURRENCY";
                case (int)BaseType.ASCII:
                    return "ASCII";
                case (int)BaseType.UTF8:
                    return "UTF8";
                default:
                    return "";
            }
        }

        /// <summary>
        /// When the message contains CRLF, the code keeps the text from the first CRLF onward and
        /// drops everything up to and including the next colon. It then replaces every remaining
        /// colon with fieldName plus ": ". Example: "Error\r\nX: too long" with field "AMOUNT"
        /// becomes " too long", while "Value:bad" becomes "ValueAMOUNT: bad".
        /// </summary>
        private string FormatError(string s, string fieldName)
        {
            int pos = s.IndexOf("\r\n", StringComparison.Ordinal);
            if (!pos.Equals(-1))
            {
                s = s.Substring(pos);
                pos = s.IndexOf(":", StringComparison.Ordinal);
                if (!pos.Equals(-1))
                    s = s.Substring(pos + 1);
            }
            s = s.Replace(":", fieldName + ": ");
            return s;
        }

        /// <summary>
        /// Sets DefaultValue on the first DestinationField of doc whose FieldName matches; with no
        /// match, doc is left unchanged. The change lands in the object held by the caller's batch.
        /// </summary>
        protected void UpdateDefaultValue(ref Batch originalBatch, ref Document doc, string tableName, string fieldName, string defaultValue)
        {
            DestinationField df = doc.DestinationFields.Find(item => item.FieldName == fieldName);
            if (df != null)
            {
                df.DefaultValue = defaultValue;
            }
        }

        #endregion
        
        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled) { Cursor = Cursors.WaitCursor; }
            else { Cursor = Cursors.Default; }
        }
        #region Events

        /// <summary>
        /// Enter toggles editing. Ctrl+Tab moves up a row, Shift+Tab is treated as Up, and plain
        /// Tab and Down move down. After each move the editor reopens only while _IsInEdit is set.
        /// </summary>
        private void gvwTableDetail_KeyDown(object sender, KeyEventArgs e)
        {
			Keys KeyEntry = e.KeyCode;
            int prevCreatedRowIndex;
            switch (KeyEntry)
            {
                case Keys.Enter:
                    // InEdit is one flag in the CurrentState bit set, so it is tested with a mask.
                    if ((gvwTableDetail.CurrentState & UltraGridState.InEdit) != 0)
                    {
                        prevCreatedRowIndex = gvwTableDetail.ActiveCell.Row.Index;
                        gvwTableDetail.PerformAction(UltraGridAction.ExitEditMode);
                        // On the last row (index Count - 1) there is no row below, so editing
                        // stops there and _IsInEdit is cleared.
                        if (prevCreatedRowIndex < gvwTableDetail.Rows.Count - 1)
                        {
                            gvwTableDetail.ActiveCell = gvwTableDetail.Rows[prevCreatedRowIndex + 1].Cells["DefaultValue"];
                            if (gvwTableDetail.ActiveCell != null)
                            {
                                // Drop-down styled cells open their list at once, so the user can
                                // pick a value without an extra click.
                                if (gvwTableDetail.ActiveCell.Style == ColumnStyle.DropDownList ||
                                    gvwTableDetail.ActiveCell.Style == ColumnStyle.DropDown)
                                {
                                    gvwTableDetail.PerformAction(UltraGridAction.EnterEditModeAndDropdown);
                                }
                                else
                                {
                                    gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode);
                                }
                            }
                            else
                            {
                                gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode);
                            }
                        }
                        else
                        {
                            _IsInEdit = false;
                        }
                    }
                    else
                    {
                        gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode);
                        _IsInEdit = true;
                    }

                    // Marking the key handled stops the grid from applying its own Enter behaviour
                    // after this move.
                    e.Handled = true;
                    return;
                case Keys.Tab:
                    // Ctrl+Tab returns here and never reaches the second switch. It reopens the
                    // editor only if _IsInEdit was already set.
                    if (e.Control)
                    {
                        try
                        {
                            gvwTableDetail.PerformAction(UltraGridAction.AboveCell, false, false);
                            e.Handled = true;
                            if (_IsInEdit)
                            {
                                gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            }
                        }
                        catch
                        {

                        }
                        return;
                    }
                    if (e.Shift)
                    {
                        // Rewriting the key lets the second switch handle Shift+Tab exactly like
                        // Up; plain Tab falls through to the Down case instead.
                        KeyEntry = Keys.Up;
                    }
                    break;
            }
            switch (KeyEntry)
            {
                case Keys.Up:
                    try
                    {
                        // The flag is set before the move because
                        // gvwTableDetail_BeforePerformAction clears it when the first cell is
                        // active; the later check then decides whether to reopen the editor.
                        _IsInEdit = true;
                        gvwTableDetail.PerformAction(UltraGridAction.AboveCell, false, false);
                        e.Handled = true;
                        // A move that lands outside the DefaultValue column is followed by
                        // NextCell, so that editing continues in the value column.
                        if (gvwTableDetail.ActiveCell.Column.Key != "DefaultValue")
                        {
                            gvwTableDetail.PerformAction(UltraGridAction.NextCell);
                        }
                        if (_IsInEdit)
                        {
                            gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode, false, false);
                        }
                    }
                    catch
                    {
                    }
                    // Navigation errors are swallowed, such as a null ActiveCell at the grid's
                    // edge.
                    break;
                case Keys.Tab:
                case Keys.Down:
                    try
                    {
                        _IsInEdit = true;
                        gvwTableDetail.PerformAction(UltraGridAction.BelowCell, false, false);
                        e.Handled = true;
                        if (gvwTableDetail.ActiveCell.Column.Key != "DefaultValue")
                        {
                            
                            gvwTableDetail.PerformAction(UltraGridAction.NextCell);
                        }
                        if (_IsInEdit)
                        {
                            gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode, false, false);
                        }
                    }
                    catch
                    {
                    }
                    break;
                default:
                    // Other keys return without setting Handled, so the grid processes them
                    // normally.
                    return;
            }
        }

        private void gvwTableDetail_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void gvwTableDetail_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void gvwTableDetail_ClickCell(object sender, ClickCellEventArgs e)
        {
            // A click counts as starting an edit, so later arrow moves keep the editor open.
            _IsInEdit = true;
        }

        private void gvwTableDetail_BeforePerformAction(object sender, BeforeUltraGridPerformActionEventArgs e)
        {
            // Whenever any action is about to run with row 0, column 0 active, the grid leaves
            // edit mode and _IsInEdit is cleared. The nested ExitEditMode call raises this event
            // again, and the action check stops it from repeating.
            if (gvwTableDetail.ActiveCell != null && gvwTableDetail.Rows.Count > 0 && gvwTableDetail.ActiveCell.Row.Index == 0 && gvwTableDetail.ActiveCell.Column.Index == 0)
            {
                if (e.UltraGridAction != UltraGridAction.ExitEditMode)
                {
                    gvwTableDetail.PerformAction(UltraGridAction.ExitEditMode);
                }
                _IsInEdit = false;
            }
        }

        private void gvwTableDetail_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            // Suppresses the grid's own data-error handling and lets focus leave the cell instead
            // of holding it in the editor.
            e.RaiseErrorEvent = false;
            e.StayInEditMode = false;
        }

        private void gvwTableDetail_CellChange(object sender, CellEventArgs e)
        {
            // Marks the form dirty before validating. The active row is checked on the assumption
            // that it holds the changed cell.
            isDirty = true;
            try
            {
                CheckValidateCell(gvwTableDetail.ActiveRow);
            }
            catch (Exception exception)
            {
				MessageBox.Show(exception.ToString());
            }
        }

        #endregion

        #region Buttons - ok/cancel

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Rebuilding from document drops unsaved grid edits, because document is only replaced
            // after a successful save.
            BuildGrid(document);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        /// <summary>
        /// Returns false when validation fails or the batch write reports an error, setting
        /// DialogResult to None in both cases. Otherwise it returns true, including for a Validated
        /// batch, which is never written.
        /// </summary>
        private bool SaveChanges(bool dontValidate)
        {
            bool isChangeImgProp = false;
            if (page != null)
            {
                if (document.ParentBatch.State != BatchState.Validated)
                {
                    // The non-short-circuit | evaluates all three tests. The third covers the
                    // front viewer showing the back image, whose rotation is compared with
                    // BackRotation.
                    if (((imvFront.FileName != "") && imvFront.Rotation != GetRotationEnumValue(_scanImage.FrontRotation)) |
                        ((imvBack.FileName != "") && imvBack.Rotation != GetRotationEnumValue(_scanImage.BackRotation)) |
                        ((imvFront.FileName != "") && (imvFront.FileName == _backName) && imvFront.Rotation != GetRotationEnumValue(_scanImage.BackRotation)))
                    {
                        // With both viewers visible, both rotations are copied. Otherwise only the
                        // side currently shown in the front viewer is updated, identified by
                        // comparing its file name with _backName.
                        if (imvBack.Visible)
                        {
                            _scanImage.FrontRotation = (int)imvFront.Rotation;
                            _scanImage.BackRotation = (int)imvBack.Rotation;
                        }
                        else
                        {
                            if (imvFront.FileName == _backName)
                            {
                                _scanImage.BackRotation = (int)imvFront.Rotation;
                            }
                            else
                            {
                                _scanImage.FrontRotation = (int)imvFront.Rotation;
                            }
                        }
                        isChangeImgProp = true;
                        isDirty = true;
                    }
                }
            }

            // A Validated batch returns before any grid value or rotation is written.
            if (document.ParentBatch.State == BatchState.Validated)
            {
                return true;
            }
            if (isDirty)
            {
                // Any edit resets the document's verified flag to 0, and the flag is copied into
                // the saved batch further down.
                document.lDocVerified = 0;
            }
            //for fix one character editor problem
            gvwTableDetail.PerformAction(UltraGridAction.ExitEditMode);
            //validate all cells
            if (ToolbarName == "tbiTagValidation" && !dontValidate)
            {
                string errorMsg = ValidateAllCell();
                if (errorMsg != "")
                {
                    MessageBoxEx.ShowErrorMessage(errorMsg, Application.ProductName);
                    this.DialogResult = DialogResult.None;
                    return false;
                }
            }

            string s = "";
            // Edits are applied to the batch returned by GetOriginalBatch, and the target document
            // is matched by Name.
            Batch originalBatch = GetOriginalBatch(document.ParentBatch);
            Document doc = originalBatch.Documents.Find(item => item.Name == document.Name);
            // Only DbArchive documents need field definitions, which the flat-grid branch uses to
            // convert values.
            if (doc.DestinationType == DestinationType.DbArchive)
            {
                m_docType = DbScannerHelper.BuildDocumentTypeField(doc.DestinationName);
            }
            foreach (UltraGridRow oRow in gvwTableDetail.Rows)
            {
                try
                {
                    // With more than one band the grid is hierarchical. For each parent row, every
                    // band-1 row is scanned, and only children whose parent has the same TableName
                    // are copied.
                    if (gvwTableDetail.DisplayLayout.Bands.Count > 1)
                    {
                        s = oRow.Cells["TableName"].Value.ToString();
                        GridRowType type = GridRowType.DataRow;
                        UltraGridBand ubChild = gvwTableDetail.DisplayLayout.Bands[1];
                        System.Collections.IEnumerable enumerable = ubChild.GetRowEnumerator(type);
                        foreach (UltraGridRow childRow in enumerable)
                        {
                            try
                            {
                                string defaultValue = childRow.Cells["DefaultValue"].Value.ToString();
                                if (s == childRow.ParentRow.Cells["TableName"].Value.ToString())
                                {
                                    UpdateDefaultValue(ref originalBatch, ref doc, s, childRow.Cells["Name"].Value.ToString(), defaultValue);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        string fieldValue;
                        if (doc.DestinationType == DestinationType.DbArchive)
                        {
                            Field objField = m_docType.Fields[oRow.Cells["Name"].Value.ToString()];
                            try
                            {
                                // UTF8 and DATE text is stored as typed, while other types are
                                // normalised by GetCorrectValue.
                                if (objField.FieldType == (int)BaseType.UTF8 || objField.FieldType == (int)BaseType.DATE)
                                {
                                    fieldValue = oRow.Cells["DefaultValue"].Text;
                                }
                                else
                                {
                                    fieldValue = COA.Globalization.UIFactory.GetCorrectValue(GetFieldType(objField.FieldType).ToLower(), oRow.Cells["DefaultValue"].Text);
                                }
                            }
                            catch (Exception exception)
                            {
								MessageBox.Show(exception.ToString());
                                fieldValue = "";
                            }

                        }
                        else
                        {
                            // A null cell Value throws here, and the outer catch then skips the
                            // row.
                            fieldValue = oRow.Cells["DefaultValue"].Value.ToString();
                        }
                        UpdateDefaultValue(ref originalBatch, ref doc, s, oRow.Cells["Name"].Value.ToString(), fieldValue);

                    }
                }
                catch
                {
                }
            }
            if (isChangeImgProp)
            {
                // The updated rotations are attached to the page with the same name in the saved
                // document.
                Page pageTemp = doc.Pages.Find(item => item.Name == page.Name);
                pageTemp.ScanImage = _scanImage;
            }
            //update documnet index
            int docIndex = originalBatch.Documents.FindIndex(item => item.Name == doc.Name);
            // Carries the verified flag, possibly reset above, into the batch that is about to be
            // written.
            originalBatch.Documents[docIndex].lDocVerified = document.lDocVerified;
            if (docIndex == 0)
            {
                // Only a save of the first document pushes its propagated field values to the
                // other documents.
                Propagation(ref originalBatch);
            }
            // errMsg is cleared first so that a leftover message is not mistaken for a failure of
            // this write.
            errMsg = "";
            originalBatch.Write(originalBatch.Path + "\\" + originalBatch.Name, ref errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                MessageBoxEx.ShowErrorMessage(errMsg, Application.ProductName);
                this.DialogResult = DialogResult.None;
                return false;
            }
            // After a successful write the cached copies are refreshed. documentIndex and
            // batchIndex are 1-based, so index 3 updates element 2.
            DbScannerHelper.UpdateBatches(originalBatch);
            document = doc; 
            batch.Documents[documentIndex - 1] = document;
            batches[batchIndex - 1] = batch;
            isNewDoc = true;
            BuildGrid(document);
            isDirty = false; 
            return true;
        }

        private bool SaveChanges()
        {
            return SaveChanges(false);
        }
        /// <summary>
        /// Data Propagation
        /// </summary>
        /// <param name="originalBatch"></param>
        private void Propagation(ref Batch originalBatch)
        {
            // For each field of the profile's first table marked DataPropagation, copies the first
            // document's DefaultValue into the same-named field of every later document that has
            // one. For example, with three documents, documents 1 and 2 take document 0's value.
            // Each updated document also replaces the entry with the same name in batch.Documents.
            Document doc = originalBatch.Documents[0];
            foreach (DestinationField dfTemp in originalBatch.Profile.Tables[0].Fields)
            {
                DestinationField df = doc.DestinationFields.Find(item => item.FieldName == dfTemp.FieldName);
                if (dfTemp.DataPropagation)
                {
                    for (int i = 1; i < originalBatch.Documents.Count; i++)
                    {
                        // The lambda captures this local, so each Find uses the current field.
                        DestinationField dfTempTwo = dfTemp;
                        DestinationField dTemp = originalBatch.Documents[i].DestinationFields.Find(item => item.FieldName == dfTempTwo.FieldName);
                        if (dTemp != null)
                        {
                            dTemp.DefaultValue = df.DefaultValue;
                            string docName = originalBatch.Documents[i].Name;
                            int docIndex = batch.Documents.FindIndex(item => item.Name == docName);
                            // A document missing from the displayed batch gives -1 and is not
                            // copied.
                            if (docIndex >= 0)
                            {
                                batch.Documents[docIndex] = originalBatch.Documents[i];
                            }
                        }
                    }
                }
            }
        }

        #endregion

        private void frmViewBatch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Position and size are saved only in the Normal state, and the state itself for both
            // Normal and Maximized. A minimized window saves nothing, not even the dock layout.
            if ((WindowState == FormWindowState.Normal) || (WindowState == FormWindowState.Maximized))
            {
                if (WindowState == FormWindowState.Normal)
                {
                    Common.RegEdit.SaveSetting(@"HKEY_CURRENT_USER\Software\ElviRa\DbScanner\ViewBatch", "Left", Left);
                    Common.RegEdit.SaveSetting(@"HKEY_CURRENT_USER\Software\ElviRa\DbScanner\ViewBatch", "Top", Top);
                    Common.RegEdit.SaveSetting(@"HKEY_CURRENT_USER\Software\ElviRa\DbScanner\ViewBatch", "Width", Width);
                    Common.RegEdit.SaveSetting(@"HKEY_CURRENT_USER\Software\ElviRa\DbScanner\ViewBatch", "Height", Height);
                }
                Common.RegEdit.SaveSetting(@"HKEY_CURRENT_USER\Software\ElviRa\DbScanner\ViewBatch", "State", (int)WindowState);
                // The layout file name is derived from the user name with backslashes turned into
                // underscores; for example, "DOM\\ann" becomes "DOM_ann_PanelSettingsViewBatch".
                string filePath = Path.GetTempPath() + DbScannerHelper.m_username.Replace('\\', '_') + "_PanelSettingsViewBatch";
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                ultraDockManager1.SaveAsXML(filePath);
            }
            // Both image viewers are closed and disposed on every close, whatever the window
            // state.
            imvFront.CloseImage();
            imvBack.CloseImage();
            imvFront.Dispose();
            imvBack.Dispose();
            // A close started with Tag "CloseFromMain" skips the review prompt and the
            // closed-state bookkeeping.
            if (((string)(Tag)) != "CloseFromMain")
            {
                if (IsValidated == false && batch.State != BatchState.Invalid  && toolName == "tbiImageReview")
                {
                    if(!abort)
                    {
                        // Any answer other than No marks the batch Reviewed.
                        if (!(MessageBox.Show(MessageFactory.GetString("ImageReviewedConfirm", "Would you like to mark this batch as having all images scanned correctly?"), batch.Name,  MessageBoxButtons.YesNo) == DialogResult.No))
                        {
                            UpdateBatchState(BatchState.Reviewed);
                        }
                    }
                  
                }
                // isClosed ensures that IsValidated is reset only on the first close.
                if (!isClosed)
                {
                    isClosed = true;
                    IsValidated = false;
                }
            }
        }

        /// <summary>
        /// Connects only when the helper reports no connection, and ignores any failure, so viewing
        /// continues without the archive server.
        /// </summary>
        private void ConnectDbArchive()
        {
            try
            {
                if (DbScannerHelper.isConnectDbArchive == false)
                {
                    DbScannerHelper.ConnectDbArchiveServer();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// ',' or 'p' goes to the previous page and '.' or 'n' to the next, only when the toolbar
        /// button is enabled. Keys are ignored while a grid cell is being edited, so typed letters
        /// reach the cell.
        /// </summary>
        private void frmViewBatch_KeyPress(object sender, KeyPressEventArgs e)
        {
            ButtonTool btnNext = tbmMain.Tools["tbiNext"] as ButtonTool;
            ButtonTool btnPrevious = tbmMain.Tools["tbiPrevious"] as ButtonTool;
            if (btnNext == null || btnPrevious == null)
            {
                return;
            }
            if ((gvwTableDetail.CurrentState & UltraGridState.InEdit) != 0)
            {
                return;
            }
            if (e.KeyChar == ',' || e.KeyChar == 'p')
            {
                if (btnPrevious.SharedProps.Enabled)
                {
                    GotoPreviousPage();
                }
            }
            else if (e.KeyChar == '.' || e.KeyChar == 'n')
            {
                if (btnNext.SharedProps.Enabled)
                {
                    GotoNextPage();
                }
            }
        }

        private void gvwTableDetail_AfterRowActivate(object sender, EventArgs e)
        {
            // Remembers the active row index in _rowIndex.
            _rowIndex = gvwTableDetail.ActiveRow.Index;
        }

        private void frmViewBatch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // F1 opens help for this form and marks the key as handled.
                Common.HelpFile.GetHelp(this, "1", "", "mniHelp");
                e.Handled = true;
            }
        }
	}
}
