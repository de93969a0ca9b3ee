/*
 * Runs automatic tag validation for documents taken from a mix of pages, documents and batches,
 * and shows each document's outcome in a list. A caller fills initialObjects and calls
 * NeedAutoValidate, which gathers unverified documents whose batch profile allows automatic
 * validation into autoValidateDocs. The form must then be shown: its Shown handler looks up each
 * document, marks the ones that pass and updates their icons. ExecuteLookup sends field values
 * through DbScannerHelper, reads back a result file whose VALID flag GetLookupValidStatus checks,
 * and copies the returned values into the fields. Window placement and the auto-close choice are
 * read from and saved to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Infragistics.Win.UltraWinListView;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using SyriRia;
using COA.Globalization;

namespace DbScanner
{
    public class frmAutoValidate : BaseForm
    {
        /// <summary>
        /// Set by the caller before NeedAutoValidate; entries that are not a Page, Document or
        /// Batch are ignored.
        /// </summary>
        public List<Object> initialObjects;
        /// <summary>
        /// Stays null until NeedAutoValidate runs with non-null initialObjects; the Shown handler
        /// reads it.
        /// </summary>
        private List<Document> autoValidateDocs;
        /// <summary>
        /// Set by the Cancel button and polled between documents, so validation stops after the
        /// current document rather than in the middle of a lookup.
        /// </summary>
        private bool cancelValidation = false;

        public frmAutoValidate()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            // Saved placement is restored, with defaults of 200, 100, 500 and 388 when no setting
            // exists; FormClosing writes these values back.
            Left = (int)RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Left", 200);
            Top = (int)RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Top", 100);
            Width = (int)RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Width", 500);
            Height = (int)RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Height", 388);
            FormWindowState s = (FormWindowState)RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "State", (int)FormWindowState.Normal);
            WindowState = s;
        }

        /// <summary>
        /// Rebuilds autoValidateDocs from initialObjects and reports whether any document needs
        /// validating. It must run before the form is shown, because the Shown handler closes with
        /// Cancel when the list is null or empty.
        /// </summary>
        public bool NeedAutoValidate()
        {
            if (initialObjects == null)
                return false;
            autoValidateDocs = new List<Document>();
            foreach (Object obj in initialObjects)
            {
                Page tmpPage = obj as Page;
                Document tmpDoc = obj as Document;
                Batch tmpBatch = obj as Batch;
                // A page adds its parent document, so two pages of one document add it twice; the
                // Shown handler removes the repeats with Distinct.
                if (tmpPage != null)
                {
                    if (((tmpPage.ParentDocument.ParentBatch.Profile.TagValidation == TagValidationType.Auto)
                        || (tmpPage.ParentDocument.ParentBatch.Profile.TagValidation == TagValidationType.Both))
                        && tmpPage.ParentDocument.lDocVerified == (int)StatusCode.NOT_VERIFIED)
                    {
                        autoValidateDocs.Add(tmpPage.ParentDocument);
                    }
                }
                else if (tmpDoc != null)
                {
                    if ((tmpDoc.ParentBatch.Profile.TagValidation == TagValidationType.Auto
                        || (tmpDoc.ParentBatch.Profile.TagValidation == TagValidationType.Both))
                        && tmpDoc.lDocVerified == (int)StatusCode.NOT_VERIFIED)
                    {
                        autoValidateDocs.Add(tmpDoc);
                    }
                }
                else if (tmpBatch != null && (tmpBatch.Profile.TagValidation == TagValidationType.Auto
                    || tmpBatch.Profile.TagValidation == TagValidationType.Both))
                {
                    // A batch already in the Validated state adds none of its documents, even if
                    // some of them are still unverified.
                    if (tmpBatch.State != BatchState.Validated)
                    {
                        foreach (Document doc in tmpBatch.Documents)
                        {
                            if (doc.lDocVerified == (int)StatusCode.NOT_VERIFIED)
                                autoValidateDocs.Add(doc);
                        }
                    }
                }
            }
            if (autoValidateDocs.Count > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Lines is a string array.
        /// First line contains file name.
        /// Another lines are lines in lookup file.
        /// Find in lookup file the first line which contains
        /// the form feed character. The valid status follows it:
        /// VALID:0 or 1(:reason message)
        /// If the first part of valid status is 1, then return 1
        /// else return 0.
        /// </summary>
        private int GetLookupValidStatus(string[] lines, ref string failReason)
        {
            // The scan includes the first (file name) line. Two layouts are accepted:
            // "\fVALID:..." on a single line, or any form-feed line that does not start that way,
            // after which the first later line starting with "VALID:" is used. Once found is true
            // it stays true, so only the else branch tests later lines.
            bool found = false;
            int i = 0;
            string validStatus = "";
            for (i = 0; i < lines.Length; i++)
            {
                if (found == false)
                {
                    found = lines[i].Contains('\f');
                    if (found == true && lines[i] != "\f")
                    {
                        if (lines[i].StartsWith("\fVALID:", StringComparison.CurrentCultureIgnoreCase))
                        {
                            validStatus = lines[i].Substring(7); //"\fVALID:"
                            break;
                        }
                    }
                }
                else if (lines[i].StartsWith("VALID:", StringComparison.CurrentCultureIgnoreCase))
                {
                    validStatus = lines[i].Substring(6); //"VALID:"
                    break;
                }
            }
            // A missing VALID line counts as invalid and gives 0 with an empty reason.
            if (validStatus == "") //not found
            {
                failReason = "";
                return 0;
            }
            // Example: "\fVALID:1:Missing field" gives validStatus "1:Missing field", which splits
            // into "1" and "Missing field", so failReason is "Missing field" and the method
            // returns 1; any text after a second colon is dropped.
            string[] sValidStatus = validStatus.Split(new char[] { ':' });
            if (sValidStatus.Length > 1)
            {
                failReason = sValidStatus[1];
            }
            else
            {
                failReason = "";
            }
            // Only an exact "1" passes; "0", " 1" or any other text returns 0.
            if (sValidStatus[0] != "1")
                return 0;
            return 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a request whose first line is the destination name, followed by one
        /// "FieldName:value" line for each field that PassServerForLookup allows. It runs the
        /// server lookup and parses the result file. It returns true only when the lookup, the file
        /// and the VALID flag all succeed and no field came back on two successive lines. It
        /// overwrites DefaultValue for every field named in the results, even when it then returns
        /// false.
        /// </summary>
        private bool ExecuteLookup(Document doc)
        {
            string lookupParam = "";
            lookupParam = doc.DestinationName + "\r\n";
            // docType may be null; in that case every field is sent and read back as plain text,
            // without the conversions tied to type codes.
            DBQuery.BusinessEntity.DocumentType docType = DbScannerHelper.BuildDocumentTypeField(doc.DestinationName);
            DBQuery.BusinessEntity.Field destinationField;
            foreach (DestinationField df in doc.DestinationFields)
            {
                if (DbScannerHelper.PassServerForLookup(doc.ParentBatch.Profile, df.FieldName))
                {
                    if (docType != null)
                        destinationField = docType.Fields.Find(item => item.FieldName == df.FieldName);
                    else
                        destinationField = null;
                    // Type codes come from the destination's document type. Code 10 values go
                    // through GetCorrectValue with "date" and code 15 values through ToUTF8; the
                    // result parser reverses only the code 15 case, with DeUTF8.
                    if ((destinationField != null) && (destinationField.FieldType == 10))
                        lookupParam += df.FieldName + ":" + UIFactory.GetCorrectValue("date", df.DefaultValue) + "\r\n";
                    else if ((destinationField != null) && (destinationField.FieldType == 15))
                        lookupParam += df.FieldName + ":" + DbLoginIf.ToUTF8(df.DefaultValue) + "\r\n";
                    else
                        lookupParam += df.FieldName + ":" + df.DefaultValue + "\r\n";
                }
            }
            // The result path is passed by ref, so the lookup may replace it; the existence check
            // below uses whatever path comes back.
            string dlookupResultFilePath = DbScannerHelper.SourceTarget + "\\" + doc.DestinationName + ".tag"; ;
            //bsuccesslookup will be false if there are problems connecting to Content Server.
            bool bsuccesslookup = DbScannerHelper.DbCSLookup(DbScannerHelper.m_handleServer, ref dlookupResultFilePath, lookupParam);
            if (!bsuccesslookup)
                return false;
            bool bLoadResults = false;
            bool bValid = false;
            bool bMergeMultiValues = false;
            string failReason = "";
            DestinationField tmpDField = null;
            if (bsuccesslookup)
            {
                if (!File.Exists(dlookupResultFilePath))
                {
                    return false;
                }
                string[] lookupResults = DbScannerHelper.GetLookupResultsFromFileAsArray(dlookupResultFilePath);
                if (lookupResults == null || lookupResults.Length == 0)
                {
                    return false;
                }
                // The overall status is checked before any field is read, so an invalid result
                // leaves every field unchanged.
                if (GetLookupValidStatus(lookupResults, ref failReason) != 1) //invalid
                {
                    return false;
                }
                //First line is file name. Check from second line.
                for (int i = 1; i < lookupResults.Length; i++)
                {
                    // Lines before the first form-feed line are "Name:value" results; from the
                    // form-feed line on, only status lines are read.
                    if (bLoadResults == false)
                    {
                        if (lookupResults[i].StartsWith("\f"))
                        {
                            bLoadResults = true;
                            if (lookupResults[i] != "\f")
                            {
                                // Trace: the line "\fVALID:1" becomes "VALID:1" and i steps back,
                                // so the same index is read again by the status branch, where "1"
                                // sets bValid and ends the loop.
                                lookupResults[i] = lookupResults[i].Remove(0, 1);
                                i--;
                            }
                        }
                        else
                        {
                            string[] splitFields;
                            if (lookupResults[i].Contains(":"))
                            {
                                // Only the first colon splits the line, so "Note:a:b" sets Note to
                                // "a:b"; a line without a colon is ignored.
                                int separatorIndex = lookupResults[i].IndexOf(':');
                                splitFields = new string[2];
                                splitFields[0] = lookupResults[i].Substring(0, separatorIndex);
                                splitFields[1] = lookupResults[i].Remove(0, separatorIndex + 1);
                            }
                            else
                            {
                                splitFields = new string[1];
                                splitFields[0] = lookupResults[i];
                            }
                            if (splitFields.Length == 2)
                            {
                                DestinationField correctdf = doc.DestinationFields.Find(item => item.FieldName.Equals(splitFields[0], StringComparison.CurrentCultureIgnoreCase));
                                // Two successive field lines that resolve to the same field mark
                                // the result as multi-valued, which forces a false result at the
                                // end; the field still takes the later value.
                                if (tmpDField != null && correctdf == tmpDField)
                                    bMergeMultiValues = true;
                                tmpDField = correctdf;
                                if (correctdf != null)
                                {
                                    // Date input fields skip the type-code check and are converted
                                    // with ConvertUKToLocalDate.
                                    if (correctdf.InputType != FieldInputType.Date)
                                    {
                                        if (docType != null)
                                            destinationField = docType.Fields.Find(item => item.FieldName == correctdf.FieldName);
                                        else
                                            destinationField = null;
                                        if ((destinationField != null) && destinationField.FieldType == 15)
                                        {
                                            correctdf.DefaultValue = DbLoginIf.DeUTF8(splitFields[1]);
                                        }
                                        else
                                        {
                                            correctdf.DefaultValue = splitFields[1];
                                        }
                                    }
                                    else
                                        correctdf.DefaultValue = DbScannerHelper.ConvertUKToLocalDate(splitFields[1]);
                                }
                            }
                        }
                    }
                    else // this field started with '\f'
                    {
                        string[] line = lookupResults[i].Split(new char[] { ':' });
                        // A status line without a colon, or with another keyword, is skipped; if
                        // the loop ends without a VALID line, bValid stays false.
                        if (line.Length > 1 && line[0].ToUpper() == "VALID") //ignore 'MISSING'
                        {
                            if (line[1] == "0") //invalid
                            {
                                return false;
                            }
                            bValid = true;
                            break;
                        }
                    }
                } //end for
            }//end if
            if (bMergeMultiValues == true)
            {
                bValid = false;
            }
            return bValid;
        }

        /// <summary>
        /// Returns true when the document has already passed, or when a new lookup passes and marks
        /// it VERIFIED_AUTO.
        /// </summary>
        private bool ValidateAuto(Document doc)
        {
            // Sets the shared DbScannerHelper.ValidateAction value before any lookup runs.
            DbScannerHelper.ValidateAction = "tbiValidate";
            //if in a batch there are some docs invalid then this batch cannot be auto valid.
            if (doc.ParentBatch.State == BatchState.Invalid)
                return false;
            // A document already marked VERIFIED_AUTO is not looked up again; otherwise one
            // successful lookup upgrades it, and any other status gives false.
            if (doc.lDocVerified != (int)StatusCode.VERIFIED_AUTO)
                if (ExecuteLookup(doc))
                {
                    doc.lDocVerified = (int)StatusCode.VERIFIED_AUTO;
                }
            if (doc.lDocVerified != (int)StatusCode.VERIFIED_AUTO)
            {
                return false;
            }
            return true;
        }

        #region BaseForm Implementation

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private Infragistics.Win.UltraWinListView.UltraListView lvStatus;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceAutoClose;

        /// <summary>
        /// Lays out a tiles list view that fills the form above a bottom panel holding OK, Cancel
        /// and the auto-close check box. OK is the accept button and Cancel the cancel button, and
        /// the Shown and FormClosing handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Status");
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.uceAutoClose = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.lvStatus = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.uceAutoClose);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnCancel);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnOK);
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 318);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(638, 36);
            this.ultraPanel1.TabIndex = 0;
            this.ultraPanel1.Text = "ultraPanel1";
            // 
            // uceAutoClose
            // 
            this.uceAutoClose.Location = new System.Drawing.Point(174, 12);
            this.uceAutoClose.Name = "uceAutoClose";
            this.uceAutoClose.Size = new System.Drawing.Size(304, 20);
            this.uceAutoClose.TabIndex = 10;
            this.uceAutoClose.Text = "Close form if all validate";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(93, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvStatus
            // 
            this.lvStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStatus.Location = new System.Drawing.Point(0, 0);
            this.lvStatus.MainColumn.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            this.lvStatus.MainColumn.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.ColumnContent;
            this.lvStatus.MainColumn.Key = "Name";
            this.lvStatus.MainColumn.Text = "Name";
            this.lvStatus.Name = "lvStatus";
            this.lvStatus.Size = new System.Drawing.Size(638, 318);
            ultraListViewSubItemColumn1.Key = "Status";
            ultraListViewSubItemColumn1.Text = "Status";
            this.lvStatus.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1});
            this.lvStatus.TabIndex = 1;
            this.lvStatus.Text = "ultraListView1";
            this.lvStatus.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Tiles;
            // 
            // frmAutoValidate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(638, 354);
            this.ControlBox = false;
            this.Controls.Add(this.lvStatus);
            this.Controls.Add(this.ultraPanel1);
            this.Name = "frmAutoValidate";
            this.Text = "frmAutoValidate";
            this.Shown += new System.EventHandler(this.frmAutoValidate_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAutoValidate_FormClosing);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Runs the whole validation when the form first appears: it fills the list, validates each
        /// document in order, then re-enables OK.
        /// </summary>
        private void frmAutoValidate_Shown(object sender, EventArgs e)
        {
            this.cancelValidation = false;
            // An empty or null list means NeedAutoValidate found nothing or was not called, so the
            // form closes with Cancel at once.
            if (this.autoValidateDocs == null || autoValidateDocs.Count < 1)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            this.uceAutoClose.Checked = (RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "AutoClose", "FALSE") == "TRUE");
            // OK stays disabled until every document has been processed, so the dialog cannot
            // return OK partway through.
            this.btnOK.Enabled = false;

            this.lvStatus.Items.Clear();
            // Repeats come from several pages of one document in initialObjects; Distinct relies
            // on Document's equality.
            this.autoValidateDocs = this.autoValidateDocs.Distinct().ToList();
            foreach (Document doc in this.autoValidateDocs)
            {
                // The "batch : doc" text added here is the same string used to find the item in
                // the next loop, so the two format strings must stay identical.
                UltraListViewItem item = this.lvStatus.Items.Add(String.Format("{0} : {1}", doc.ParentBatch.Name, doc.Name));                
                item.Appearance.Image = DbScanner.Properties.Resources.New16;
                item.Value = item.Key;
            }
            bool bResult;
            bool bError = false;
            string strErrMsg = "";
            //If a document is auto valid it will be exported, else no.
            foreach (Document doc in this.autoValidateDocs)
            {//item: {batchname : docname}
                UltraListViewItem item = this.lvStatus.Items[String.Format("{0} : {1}", doc.ParentBatch.Name, doc.Name)];
                bResult = ValidateAuto(doc);
                if (bResult == true)
                {
                    // Under a Both profile the document keeps VERIFIED_AUTO and only its icon
                    // changes.
                    if (doc.ParentBatch.Profile.TagValidation == TagValidationType.Auto)
                    {//only use export services to export documents.
                        DbScannerHelper.UpdateDocumentStatus(doc.ParentBatch, doc, StatusCode.VERIFIED_SUCCESS, ref strErrMsg);
                    }
                    item.Appearance.Image = DbScanner.Properties.Resources.OK16;
                }
                else
                {
                    bError = true;
                    item.Appearance.Image = DbScanner.Properties.Resources.Delete16;
                }
                item.BringIntoView();
                // DoEvents lets the list repaint and the Cancel click run between documents;
                // without it, cancelValidation could not change until the loop ended.
                Application.DoEvents();
                if (this.cancelValidation == true)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }
            }//end for
            this.btnOK.Enabled = true;
            this.btnOK.Select();
            // With auto-close on and no failures, OK is pressed in code; a single failed document
            // keeps the dialog open.
            if (this.uceAutoClose.Checked == true && bError == false)
            {
                this.btnOK_Click(sender, e);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Settings are saved on every close, including Cancel. Position and size are stored only
        /// in the Normal state, so a maximized or minimized window does not overwrite the bounds
        /// the constructor restores.
        /// </summary>
        private void frmAutoValidate_FormClosing(object sender, FormClosingEventArgs e)
        {
            RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "AutoClose", (this.uceAutoClose.Checked ? "TRUE" : "FALSE"));
            RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "State", (int)this.WindowState);
            if ((int)this.WindowState == (int)FormWindowState.Normal)
            {
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Left", this.Left);
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Top", this.Top);
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Width", this.Width);
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbScanner\\AutoValidate", "Height", this.Height);
            }
        }

        /// <summary>
        /// The Shown loop reads this flag after the current document and then closes the form with
        /// Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.cancelValidation = true;
        }
    }
}
