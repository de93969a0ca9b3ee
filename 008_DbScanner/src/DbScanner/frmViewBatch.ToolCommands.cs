/*
 * Handles the batch viewer's toolbar and menu commands and the field-lookup and validation flow
 * behind them. tbmMain_ToolClick maps each tool key to a zoom, rotate, page-view, navigation,
 * print, rescan, delete, lookup or validate action. These actions share form state such as batch,
 * document, the 1-based documentIndex, _pageIndex, page and the view flags. ExecuteLookup sends
 * the grid's filled-in values through DbScannerHelper.DbCSLookup, reads the resulting tag file and
 * passes its lines to ProcessLookupResults, which checks the status with GetLookupValidStatus,
 * writes field defaults and builds a drop-down, via AddDataRow and AddDropDown, for each field
 * that returned several candidates. Validate chains saving, an optional page-count check, the
 * lookup and the state update, then moves to the next document or closes.
 */
namespace DbScanner
{
    using DbScanner.BusinessEntities;
    using DbScanner.Helpers;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;

    using DBQuery.BusinessEntity;
    using SyriRia;

    using COA.Infrastructure.Common.MessageBoxEx;
    using COA.Globalization;
    using DbImageViewer;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolbars;

    public partial class frmViewBatch : BaseForm
    {
        /// <summary>
        /// Derives the back-side image name from a front-side name. For names starting with "pg" in
        /// any case, the first capital F before the first dot is replaced by B: in "pg0001F.tif"
        /// the F is at 6 and the dot at 7, so the result is "pg0001B.tif". Every other case just
        /// prefixes B, so "scan1.tif" becomes "Bscan1.tif".
        /// </summary>
        private string ConvertFrontFileNameToBack(string frontName)
        {
            if (!frontName.StartsWith("pg", StringComparison.CurrentCultureIgnoreCase))
            {
                return "B" + frontName;
            }
            string tmp = frontName;
            int indexF = tmp.IndexOf('F');
            if (indexF < 0)
            {
                return "B" + frontName;
            }
            int indexT = tmp.IndexOf('.');
            // With no dot IndexOf returns -1, so any F counts as after it and the name falls back
            // to the B prefix; an F only in the extension is refused the same way.
            if (indexF > indexT)
            {
                return "B" + frontName;
            }
            return tmp.Substring(0, indexF) + "B" + tmp.Substring(indexF + 1);
        }

        /// <summary>
        /// Dispatches by tool key, with menu items (mni) and toolbar items (tbi, tbc) of the same
        /// meaning sharing one case; keys in the first group and unknown keys do nothing.
        /// </summary>
        private void tbmMain_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "mniAbout":
                case "mniAnnotationTable":
                case "mniDisplayAnnotations":
                case "mniInsertAnnotation":
                case "mniEdit":
                case "mniExportAnnotation":
                case "mniSave":
                case "tbiAnnotationTable":
                case "tbiDisplayAnnotation":
                case "tbiInsertAnnotation":
                case "tbcSaveAnnotation":
                    return;

                case "mniClose":
                    Close();
                    return;

                case "tbiZoomOut":
                case "mniZoomOut":
                    ZoomOut();
                    return;

                case "tbiZoomIn":
                case "mniZoomIn":
                    ZoomIn();
                    return;

                case "tbiZoom100":
                case "mniZoom100":
                    Zoom100();
                    return;

                case "mniFitAll":
                case "tbiFitPage":
                    // The flag is true only for the menu item, so the menu and toolbar variants
                    // reach FitInWindow with different arguments; FitWidth and ShowSinglePage
                    // below follow the same pattern.
                    FitInWindow(e.Tool.Key == "mniFitAll");
                    return;

                case "mniFitWidth":
                case "tbiFitWidth":
                    FitWidth(e.Tool.Key == "mniFitWidth");
                    return;

                case "tbiRotateLeft":
                case "mniRotateLeft":
                    RotatePageLeft();
                    return;

                case "tbiRotateRight":
                case "mniRotateRight":
                    RotatePageRight();
                    return;

                case "tbiToggle":
                case "mniTogglePage":
                    ToggleImage(); return;

                case "tbiFrontAndBack":
                case "mniViewPageFrontBack":
                    // The flag is flipped before ShowDualPage so it receives the new state; the
                    // rescan case below also reads this flag.
                    m_isFrontBack = !m_isFrontBack;
                    ShowDualPage(m_isFrontBack);
                    return;

                case "tbiFront":
                case "mniViewPageFront":
                    ShowSinglePage(e.Tool.Key == "mniViewPageFront");
                    return;

                case "tbiNext":
                case "mniNextPage":
                    GotoNextPage();
                    return;

                case "tbiPrevious":
                case "mniPreviousPage":
                    GotoPreviousPage();
                    return;

                case "tbiFirst":
                    GotoFirstPage();
                    return;

                case "tbiLast":
                    GotoLastPage();
                    return;

                case "mniPageSetup":
                    // Display a Page Setup dialog box.  Once the user
                    // has made a prinitng selection the dialog box is closed.
                    this.psdPreview.Document = this.pd;
                    // Because it is bound to pd, the dialog writes the user's choices into that
                    // PrintDocument's default page settings.
                    this.psdPreview.ShowDialog();
                    return;

                case "tbiPrint":
                case "mniPrint":
                    // Print the current image.
                    Print();
                    return;

                case "tbcAnnotationMode":
                    SelectOnlyMode();
                    return;

                case "tbcZoomMode":
                    SetGraphicZoomMode();
                    return;

                case "tbiRescan":
                    // Duplex profiles rescan both sides: the back path is the stored back name, or
                    // one derived from the front name with ConvertFrontFileNameToBack when none is
                    // stored, and thumbnails of the existing files are deleted first.
                    if (batch.Profile.DuplexByDefault)
                    {
                        string backFileName = "";
                        if (string.IsNullOrEmpty(_scanImage.BackFileName))
                        {
                            backFileName = batch.Path + "\\" + ConvertFrontFileNameToBack(_scanImage.FrontFileName);
                        }
                        else
                        {
                            backFileName = batch.Path + "\\" + _scanImage.BackFileName;
                            // delete back thumbnail
                            DeleteThumbnail(batch.Path + "\\" + _scanImage.BackFileName);
                        }
                        DeleteThumbnail(batch.Path + "\\" + _scanImage.FrontFileName);
                        // The flag passed to RescanDuplexImage is 2 when the profile scans duplex
                        // as single pages or the front/back view is shown, otherwise 1 in toggle
                        // view and 0 in every remaining case.
                        int singlePageFlag = 0;
                        // if I'm single-side or dual-page-side-by-side, do duplex
                        if (batch.Profile.DuplexSinglePage)
                        {
                            singlePageFlag = 2;
                        }
                        else if (m_isFrontBack)
                        {
                            singlePageFlag = 2;
                        }
                        else
                        {
                            singlePageFlag = m_isToggle ? 1 : 0;
                        }
                        DbScannerHelper.RescanDuplexImage(parentIA, false, page, batch.Path + "\\" + _scanImage.FrontFileName, backFileName, imvFront, imvBack, singlePageFlag);
                        // need to reload images
                        ReloadImages();
                    }
                    else
                    {
                        // Simplex rescan: the front viewer's image is closed and its thumbnail
                        // deleted before RescanImage writes to the same front path, then the
                        // images are reloaded.
                        imvFront.CloseImage();
                        DeleteThumbnail(batch.Path + "\\" + _scanImage.FrontFileName);
                        DbScannerHelper.RescanImage(parentIA, false, page, true, batch.Path + "\\" + _scanImage.FrontFileName, imvFront);
                        ReloadImages();
                    }
                    return;

                case "tbiConvertToDocument":
                    ConvertToDocument();
                    return;

                case "tbiRelegateToPreDoc":
                    RelegateToPreDoc();
                    return;

                case "mniDelete":
                case "tbiDelete":
                    // Uses break rather than return, which has the same effect here because
                    // nothing follows the switch.
                    DeletePageGetLock(page);
                    break;

                case "tbiExecuteLookup":
                    // The lookup runs only while the tool is both visible and enabled; passing
                    // true suppresses the multiple-values message.
                    if (tbmMain.Tools["tbiExecuteLookup"].SharedProps.Visible && tbmMain.Tools["tbiExecuteLookup"].SharedProps.Enabled)
                    {
                        ExecuteLookup(true);
                    }
                    return;

                case "tbiAbort":
                    // The abort flag is set before Close so it is already true while the form
                    // closes.
                    abort = true;
                    Close();
                    return;

                case "tbiValidate":
                    // determine which tool invoked this form
                    // if tbiValidate tool, then validate and close
                    // if tbiImageReview tool, just close
                    if (toolName == "tbiImageReview")
                    {
                        Close();
                        return;
                    }
                    // The key is recorded in DbScannerHelper.ValidateAction before the save and
                    // lookup steps.
                    Validate("tbiValidate");
                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// Appends one tab-separated line as a row. Missing columns are created on demand and named
        /// C plus their 1-based position, so the line "A1\tAcme\tLondon" in an empty table adds C1,
        /// C2 and C3. Columns beyond a shorter line's fields stay unset in that row.
        /// </summary>
        void AddDataRow(DataTable destTable, string s)
        {
            string[] line = s.Split('\t');

            // if the line contains more than standard columns, make sure enough are available
            if (line.Length > destTable.Columns.Count)
            {
                for (int i = destTable.Columns.Count; i < line.Length; i++)
                {
                    destTable.Columns.Add("C" + (i + 1));
                }
            }
            DataRow row = destTable.NewRow();
            for (int i = 0; i < line.Length; i++)
            {
                row[i] = line[i];
            }
            destTable.Rows.Add(row);
        }

        /// <summary>
        /// Wraps the table in a drop-down whose first column supplies both the value and the
        /// displayed text, sizes columns to the visible rows and hides headers. Assigning by key
        /// replaces any drop-down already stored under the same name.
        /// </summary>
        void AddDropDown(Dictionary<string, UltraDropDown> ddDict, DataTable destTable, string name)
        {
            UltraDropDown ddLookup = new UltraDropDown();
            ddLookup.DataSource = destTable;
            ddLookup.ValueMember = destTable.Columns[0].ColumnName;
            ddLookup.DisplayMember = ddLookup.ValueMember;
            ddLookup.DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
            ddLookup.DisplayLayout.Bands[0].ColHeadersVisible = false;

            ddDict[name] = ddLookup;
        }

        /// <summary>
        /// Finds the first VALID line in lookup output and returns 1 when its status field is "1",
        /// else 0; failReason receives the text after the status's first colon, or empty. For
        /// "VALID:0:Unknown customer" the status is "0:Unknown customer", so the result is 0 and
        /// failReason is "Unknown customer". With no VALID line the result is 0 and failReason is
        /// empty.
        /// </summary>
        int GetLookupValidStatus(string[] lines, ref string failReason)
        {
            bool pfArrived = false;
            int i;
            string lastLookupStatus = "";
            for (i = 0; i < lines.Length; i++)
            {
                if (!pfArrived)
                {
                    // Any line beginning with a form feed, including a lone one, switches to the
                    // second mode, where a VALID line carries no form feed. Before that, only a
                    // line that itself begins with the form feed followed by VALID: is accepted.
                    pfArrived = lines[i].StartsWith("\x000C");
                    if (lines[i] == "\x000C")
                    {
                        continue;
                    }
                    else if (!(lines[i].StartsWith("\x000CVALID:", StringComparison.CurrentCultureIgnoreCase)))
                    {
                        continue;
                    }
                    // 7 skips the form feed plus the six characters of VALID:, matched
                    // case-insensitively; the second mode skips only the six.
                    lastLookupStatus = lines[i].Substring(7);
                    break;
                }
                else if (lines[i].StartsWith("VALID:", StringComparison.CurrentCultureIgnoreCase))
                {
                    lastLookupStatus = lines[i].Substring(6);
                    break;
                }
            }

            if (lastLookupStatus == "")
            {
                failReason = "";
                return 0;
            }

            string[] flds = lastLookupStatus.Split(':');
            if (flds.Length > 1)
            {
                failReason = flds[1];
            }
            else
            {
                failReason = "";
            }
            // Only an exact "1" counts, so " 1" or "01" fail.
            if (flds[0] != "1")
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Applies lookup output to the current document. It returns false on null or empty lines
        /// or a null dictionary, and returns false after showing the failure reason, or a generic
        /// message, when the status is not 1. Otherwise it reads name:value lines up to the first
        /// line starting with a form feed. Each value matched to a destination field becomes its
        /// DefaultValue and a row in that field's table. When a field ends with several rows, its
        /// default becomes the first row's first column and the table is stored in ddDict under the
        /// field name.
        /// </summary>
        bool ProcessLookupResults(string[] lines, Dictionary<string, UltraDropDown> ddDict, ref string reason)
        {
            if (lines == null || lines.Length < 1 || ddDict == null)
            {
                return false;
            }

            bool pfArrived = false;
            DestinationField lastDestField = null;
            bool retValue;
            string[] lastLookupNameValue = new string[2];
            bool isUnicodeRequired;

            // Collects the rows of the field currently being read; it is replaced whenever a
            // different field starts.
            DataTable ddLookupSingle = new DataTable();

            DocumentType documentType = DbScannerHelper.BuildDocumentTypeField(document.DestinationName);

            retValue = GetLookupValidStatus(lines, ref reason) == 1;
            // OEM -> Unicode
            reason = DbLoginIf.DeUTF8(reason);
            if (!(retValue))
            {
                // validation failed
                // display thet failure reason if present
                if (reason != "")
                {
                    MessageBoxEx.ShowErrorMessage(reason, Application.ProductName);
                }
                else
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("MSG_ERR_FAIL_VALIDATION"), Application.ProductName);
                }
                return false;
            }

            for (int i = 0; i < lines.Length; i++)
            {
                if (!pfArrived)
                {
                    // A line starting with a form feed ends the field data. A lone form feed is
                    // skipped and the next line reaches the else branch. Otherwise the form feed
                    // is stripped from the caller's array element and i is stepped back, so the
                    // same line is revisited in the else branch, which flushes and returns.
                    pfArrived = lines[i].StartsWith("\x000C");
                    if (lines[i] == "\x000C")
                    {
                        continue;
                    }
                    else if (pfArrived)
                    {
                        lines[i] = lines[i].Remove(0, 1);
                        i--;
                    }
                    else if (!lines[i].Contains(":"))
                    {
                        continue;
                    }
                    else
                    {
                        // The split is at the first colon only, so a value may contain colons:
                        // "Ref:A:1" gives name "Ref" and value "A:1".
                        int idx = lines[i].IndexOf(':');
                        string[] tempStr = new string[2];
                        tempStr[0] = lines[i].Substring(0, idx);
                        tempStr[1] = lines[i].Remove(0, idx + 1);

                        if (tempStr.Length == 2)
                        {
                            // Field names match case-insensitively and are then replaced by the
                            // field's own spelling, which becomes the drop-down key. Names with no
                            // matching field set no value.
                            DestinationField destField = document.DestinationFields.Find(item => item.FieldName.Equals(tempStr[0], StringComparison.CurrentCultureIgnoreCase));
                            if (destField != null)
                            {
                                tempStr[0] = destField.FieldName;

                                if (destField != lastDestField)
                                {
                                    // A field with just one row keeps that value as its default
                                    // and gets no drop-down.
                                    if (ddLookupSingle.Rows.Count > 1)
                                    {
                                        if (lastDestField != null)
                                        {
                                            lastDestField.DefaultValue = ddLookupSingle.Rows[0][0].ToString();
                                        }
                                        // A field whose lines are split by another field keeps
                                        // the drop-down of its last run.
                                        AddDropDown(ddDict, ddLookupSingle, lastLookupNameValue[0]);
                                    }
                                    ddLookupSingle = new DataTable();
                                }
                                // see if dest data of the value is Unicode field
                                var documentTypeField = documentType.Fields.Find(item => item.FieldName == destField.FieldName);
                                // Field type 15 values go through DbLoginIf.DeUTF8, the reverse of
                                // the ToUTF8 that ExecuteLookup applies when sending.
                                if (documentTypeField != null && documentTypeField.FieldType == 15)
                                    isUnicodeRequired = true;
                                else
                                    isUnicodeRequired = false;
                                // If required, OEM -> Unicode
                                if (isUnicodeRequired)
                                    tempStr[1] = DbLoginIf.DeUTF8(tempStr[1]);

                                // Date inputs, and fields of type 10, are converted with
                                // ConvertUKToLocalDate, the reverse of the ConvertLocalToUKDate
                                // used when sending.
                                if (destField.InputType == FieldInputType.Date || (documentTypeField != null && documentTypeField.FieldType == 10))
                                {
                                    tempStr[1] = DbScannerHelper.ConvertUKToLocalDate(tempStr[1]);
                                }
                                // Each value overwrites the default, so a single value stays as
                                // the default; tabs inside a value spread it over several
                                // drop-down columns.
                                destField.DefaultValue = tempStr[1];
                                AddDataRow(ddLookupSingle, tempStr[1]);
                            }
                            lastDestField = destField;
                        }
                        lastLookupNameValue[0] = tempStr[0];
                        lastLookupNameValue[1] = tempStr[1];
                    }
                    continue;
                }
                else
                {
                    // Flushes the last field before returning, with the same rule as at a field
                    // change.
                    if (ddLookupSingle.Rows.Count > 1)
                    {
                        if (lastDestField != null)
                        {
                            lastDestField.DefaultValue = ddLookupSingle.Rows[0][0].ToString();
                        }
                        AddDropDown(ddDict, ddLookupSingle, lastLookupNameValue[0]);
                    }

                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends the grid's filled-in values to the lookup server and applies the answer. Changes
        /// are saved first and old drop-downs are cleared. Returns true only when the lookup ran,
        /// its output reported success and no field came back with several candidates; ignoreErrors
        /// suppresses only the several-candidates message, and the result is still false.
        /// </summary>
        private bool ExecuteLookup(bool ignoreErrors)
        {
            SaveChanges(true);

            lookupDropDowns.Clear();

            string destName = "";
            string SendStr = "";
            Batch lastBatch = batches[displayBatchIdx];

            bool isRunLookup = true;
            if (page == null)
            {
                System.Windows.Forms.MessageBox.Show(MessageFactory.GetString("Page_Expected"), Application.ProductName);
                return false;
            }
            // The document is found by name in the displayed batch; a type definition is built
            // only for DbArchive destinations, so the type 15 check below applies only to those.
            DbScanner.BusinessEntities.Document lastDoc = lastBatch.Documents.Find(item => item.Name == page.ParentDocument.Name);
            DocumentType docType = null;
            if (lastDoc.DestinationType == DestinationType.DbArchive)
            {
                docType = DbScannerHelper.BuildDocumentTypeField(lastDoc.DestinationName);
            }

            // Rows failing PassServerForLookup are skipped, and any exception while reading a
            // row's cells skips only that row. destName is overwritten by every row that passes,
            // so the last such row sets the request header and tag file name.
            foreach (UltraGridRow row in this.gvwTableDetail.Rows)
            {
                try
                {
                    if (!DbScannerHelper.PassServerForLookup(batch.Profile, row.Cells["Name"].Value.ToString()))
                    {
                        continue;
                    }

                    destName = row.Cells["DestinationName"].Value.ToString();
                    Field field = docType == null ? null : docType.Fields.Find(item => item.FieldName == destName);
                    // Only rows with a value are sent, each on a new line as Name:value after
                    // destName, for example "Invoices\r\nCustomer:ACME\r\nRef:42".
                    if (row.Cells["DefaultValue"].Value.ToString() != "")
                    {
                        isRunLookup = false;
                        // Values whose InputType cell reads "10" are converted with
                        // ConvertLocalToUKDate; type 15 values are encoded with ToUTF8.
                        if (row.Cells["InputType"].Value.ToString() == "10")
                        {
                            SendStr += "\r\n" + row.Cells["Name"].Value + ":" + DbScannerHelper.ConvertLocalToUKDate(row.Cells["DefaultValue"].Value.ToString());
                        }
                        else if (field != null && field.FieldType == 15)
                        {
                            // Unicode -> OEM
                            SendStr += "\r\n" + row.Cells["Name"].Value + ":" + DbLoginIf.ToUTF8(row.Cells["DefaultValue"].Value.ToString());
                        }
                        else
                        {
                            SendStr += "\r\n" + row.Cells["Name"].Value + ":" + row.Cells["DefaultValue"].Value;
                        }
                    }
                }
                catch { }
            }

            SendStr = destName + SendStr;

            // Still true means no row had a value, so nothing is sent.
            if (isRunLookup)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("ERR_ALL_LOOKUPS_BLANK", "No lookup data supplied"), Application.ProductName);
                return false;
            }
            string tagName = DbScannerHelper.SourceTarget + "\\" + destName + ".tag";
            bool pv = false;
            // tagName is passed by ref, so the result file read below is whatever path DbCSLookup
            // leaves in it.
            bool isRunGlobalLookup = DbScannerHelper.DbCSLookup(DbScannerHelper.m_handleServer, ref tagName, SendStr);

            if (isRunGlobalLookup)
            {
                // A missing or empty result file returns false without reloading the form data.
                if (!File.Exists(tagName))
                {
                    return false;
                }

                string[] lines = DbScannerHelper.GetLookupResultsFromFileAsArray(tagName);
                if (lines == null || lines.Length == 0)
                {
                    return false;
                }
                string failReason = "";
                pv = ProcessLookupResults(lines, lookupDropDowns, ref failReason);

                // The grid is rebuilt and marked dirty whether or not processing succeeded.
                BuildGrid(document);
                isDirty = true;
            }

            // On failure the form data is reloaded from the batch and document indexes, discarding
            // defaults the lookup wrote, and drop-downs are cleared. The generic message appears
            // only when the lookup did not run, because ProcessLookupResults shows its own
            // messages.
            if (!pv)
            {
                // reload values from xml file
                this.LoadData(this.batchIndex, this.documentIndex);
                lookupDropDowns.Clear();

                if (!isRunGlobalLookup)
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("MSG_ERR_FAIL_RUN_VALIDATION"), Application.ProductName);
                }
            }

            // A remaining drop-down means some field has several candidates to choose from, so the
            // lookup does not count as passed.
            if (lookupDropDowns.Count > 0)
            {
                if (!ignoreErrors)
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("MSG_ERR_MULTIPLE_VALUES"), Application.ProductName);
                }
                pv = false;
            }

            return pv;
        }

        /// <summary>
        /// Validates the current document and advances. The first save uses SaveChanges(true) only
        /// when tag validation is Auto or Both and lDocVerified is not 3, the value set once a
        /// lookup passes. An Invalid batch must first pass the page-count dialog. Under Auto or
        /// Both a failed lookup leaves the form on the same document. After a final save the
        /// document is marked VERIFIED_SUCCESS and the next document's first page loads, or the
        /// form closes after the last document.
        /// </summary>
        private void Validate(string ValidateAction)
        {
            DbScannerHelper.ValidateAction = ValidateAction;
            if ((batch.Profile.TagValidation == TagValidationType.Both ||
                batch.Profile.TagValidation == TagValidationType.Auto) && document.lDocVerified != 3)
            {
                if (!SaveChanges(true))
                {
                    return;
                }
            }
            else
            {
                if (!SaveChanges())
                {
                    return;
                }
            }

            if (batch.State == BatchState.Invalid)
            {
                Hashtable myParams = new Hashtable();
                myParams.Add("ViewEnteredValues", 1);
                // The dialog works on a copy of the batch list in append mode; validation
                // continues only if it closes with OK and its Tag is "OK".
                frmPageCountChecking frmPc = new frmPageCountChecking(myParams);
                frmPc.ToolbarName = "tbiAdjustDocumentPageCount";
                frmPc.lstSelectedBatch = (List<Batch>)DbScannerHelper.CopyList(batches);
                frmPc.scanMode = ScanMode.AppendToBatch;
                frmPc.ShowDialog(this);
                if (frmPc.DialogResult == DialogResult.OK)
                {
                    if ((string)frmPc.Tag != "OK")
                    {
                        MessageBoxEx.ShowInformationMessage(MessageFactory.GetString("Accept_Error_ValidationFailed"), Application.ProductName);
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            if ((batch.Profile.TagValidation == TagValidationType.Both ||
                batch.Profile.TagValidation == TagValidationType.Auto) && document.lDocVerified != 3)
            {
                if (ExecuteLookup(false))
                {
                    document.lDocVerified = 3;
                }
            }

            // Still unmarked after the lookup means it failed, so nothing is saved or advanced.
            if ((batch.Profile.TagValidation == TagValidationType.Both ||
                batch.Profile.TagValidation == TagValidationType.Auto) && document.lDocVerified != 3)
            {
                return;
            }

            if (!SaveChanges()) return;

            UpdateDocumentState(StatusCode.VERIFIED_SUCCESS);

            // documentIndex is 1-based, hence documentIndex - 1 below; stepping one past Count
            // ends validation.
            this.documentIndex++;
            this._pageIndex = 1;
            isNewDoc = true;

            if (documentIndex <= batch.Documents.Count)
            {
                document = batch.Documents[documentIndex - 1];
                this._pageCount = document.Pages.Count;
                this.LoadPage();
            }
            else
            {
                MessageBoxEx.ShowInformationMessage(MessageFactory.GetString("ValidationProcessComplete"), Application.ProductName);
                Close();
            }
        }

        /// <summary>
        /// Deletes a page through DbScannerHelper, then mirrors the change in the form's batch and
        /// moves on. The page is resolved in DbScannerHelper.Batches by batch name, document name
        /// and front file name. The wait cursor is switched off at the end.
        /// </summary>
        private void DeletePageGetLock(Page pageToDelete)
        {
            this.WaitCursorEnabled(true);

            Batch lastBatch = DbScannerHelper.Batches.Find(item => item.Name == pageToDelete.ParentDocument.ParentBatch.Name);
            DbScanner.BusinessEntities.Document lastDoc = lastBatch.Documents.Find(item => item.Name == pageToDelete.ParentDocument.Name);
            Page lastPage = lastDoc.Pages.Find(item => item.ScanImage.FrontFileName == pageToDelete.ScanImage.FrontFileName);

            if (DbScannerHelper.DeletePageGetLock(lastPage, imvFront, imvBack))
            {
                // The local update depends on the view mode: pages are removed by name, from the
                // matching document in Batch mode or from the batch's first document in Document
                // and Page modes, and the batch is stored back at batchIndex - 1.
                if (viewImageMode == ViewImageMode.Batch)
                {
                    // when first page of batch is deleted from grid
                    Batch lastBatch1 = DbScannerHelper.Batches.Find(item => item.Name == batch.Name);
                    if (lastBatch1 == null)
                    { 
                        // all pages are deleted
                        batch.Documents.Clear();
                        Close();
                        return;                        
                    }

                    DbScanner.BusinessEntities.Document lastDoc1 = batch.Documents.Find(item => item.Name == pageToDelete.ParentDocument.Name);
                    if (lastDoc1 != null)
                    {                        
                        lastDoc1.Pages.RemoveAll(item => item.Name == pageToDelete.Name);                        
                    }                    
                    batches[batchIndex - 1] = batch;
                }
                else if (viewImageMode == ViewImageMode.Document)
                {
                    this.batch.Documents[0].Pages.RemoveAll(item => item.Name == pageToDelete.Name);
                    batches[batchIndex - 1] = batch;
                }
                else if (viewImageMode == ViewImageMode.Page)
                {
                    this.batch.Documents[0].Pages.RemoveAll(item => item.Name == pageToDelete.Name);
                    batches[batchIndex - 1] = batch;
                    tbmMain.Tools["tbiNext"].SharedProps.Enabled = false;
                }

                // A document left with no pages is dropped, and if documentIndex is then past the
                // end the form closes.
                if (batch.Documents[documentIndex - 1].Pages.Count < 1)
                {
                    batch.Documents.Remove(batch.Documents[documentIndex - 1]);
                }

                if (documentIndex > batch.Documents.Count)
                {
                    Close();
                    return;
                }
            }

            // The reload runs even when the delete failed. If the page index now exceeds the
            // document's pages, the view moves to page 1 of the next document and clears lookup
            // drop-downs, or closes when there is none.
            this.LoadData(this.batchIndex, this.documentIndex);

            if (this._pageIndex > this.document.Pages.Count)
            {
                this._pageIndex = 1;
                this.documentIndex++;

                if (documentIndex > batch.Documents.Count)
                {
                    Close();
                    return;
                }
                document = batch.Documents[documentIndex - 1];
                this._pageCount = document.Pages.Count;
                lookupDropDowns.Clear();
                isNewDoc = true;
            }

            this.LoadPage();

            this.WaitCursorEnabled(false);
        }
    }
}
