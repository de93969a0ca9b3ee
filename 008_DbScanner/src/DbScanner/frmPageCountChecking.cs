/*
 * Collects or corrects the expected batch, document and page counts of a scan in one of three
 * modes, chosen by ToolbarName and the ViewEnteredValues parameter. Load fills three spin boxes
 * from expectedBatch or, for scanned batches, from the profile log of the first selected batch,
 * which also fills three labels. OK does one of three things: it just closes, it copies the boxes
 * into expectedBatch, or it also rewrites the profile log and rechecks the first batch, reporting
 * the outcome in Tag. The spin boxes and labels are indexed alike: 0 batches, 1 documents, 2
 * pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Expected batch, document and page counts of a scan. Opened as "tbiDocumentPageCountEntry"
    /// before a scan, OK stores the entered counts in expectedBatch. Opened for scanned batches
    /// (lstSelectedBatch), it shows the scan's expected counts from the profile log next to the
    /// actual ones; OK saves the corrected expected counts and checks the scan again, which marks
    /// its batches Checked or Invalid ("tbiAdjustDocumentPageCount"), and Tag is "OK" when the
    /// counts now match. "tbiDocumentPageCountEntry" with "ViewEnteredValues" = 1 only shows the
    /// counts entered for the scan of the selected batch.
    /// </summary>
    public class frmPageCountChecking : BaseForm
    {
        /// <summary>
        /// Any value other than "tbiDocumentPageCountEntry" makes IsEntry and IsViewOnly both
        /// false, which selects the adjust path that reads lstSelectedBatch and a profile log.
        /// </summary>
        public string ToolbarName = "";
        public ExpectedBatch expectedBatch = new ExpectedBatch();
        public ExpectedBatch actualBatch = new ExpectedBatch();
        public List<Batch> lstSelectedBatch = new List<Batch>();
        public ScanMode scanMode;

        private bool m_ViewEnteredValues;
        private ProfileLog m_ProfileLog;

        private NumericUpDown[] numExpected = new NumericUpDown[3];
        private Label[] lblActual = new Label[3];
        private Button btnOK;
        private Button btnCancel;

        public frmPageCountChecking() : this(new Hashtable())
        {
        }

        public frmPageCountChecking(Hashtable param)
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            m_ViewEnteredValues = param["ViewEnteredValues"] != null && param["ViewEnteredValues"].ToString() == "1";
        }

        private bool IsEntry
        {
            get { return ToolbarName == "tbiDocumentPageCountEntry" && !m_ViewEnteredValues; }
        }

        private bool IsViewOnly
        {
            get { return ToolbarName == "tbiDocumentPageCountEntry" && m_ViewEnteredValues; }
        }

        private void frmPageCountChecking_Load(object sender, EventArgs e)
        {
            int[] expected = { expectedBatch.NumOfBatch, expectedBatch.NumOfDocument, expectedBatch.NumOfPage };
            if (IsEntry)
            {
                // Only the document count is prefilled, and only when the caller passed none; e.g.
                // 0 passed and 40 remembered shows 40.
                if (expected[1] <= 0 && DbScannerHelper.LastNumOfDocEntered > 0)
                    expected[1] = DbScannerHelper.LastNumOfDocEntered;
            }
            else if (lstSelectedBatch.Count > 0)
            {
                m_ProfileLog = DbScannerHelper.GetProfileLogByBatch(lstSelectedBatch[0].Name);
                if (m_ProfileLog != null)
                {
                    // Without a profile log the caller's expectedBatch values stay and the actual
                    // labels stay blank.
                    expected = new int[] { m_ProfileLog.ExpBatch, m_ProfileLog.ExpDoc, m_ProfileLog.ExpPage };
                    int[] actual = { m_ProfileLog.ActBatch, m_ProfileLog.ActDoc, m_ProfileLog.ActPage };
                    for (int i = 0; i < actual.Length; i++)
                        lblActual[i].Text = actual[i].ToString();
                }
            }
            for (int i = 0; i < expected.Length; i++)
            {
                // Negative counts show as 0, the spin box's lowest value.
                numExpected[i].Value = Math.Max(0, expected[i]);
                numExpected[i].Enabled = !IsViewOnly;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (IsViewOnly)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            expectedBatch.NumOfBatch = (int)numExpected[0].Value;
            expectedBatch.NumOfDocument = (int)numExpected[1].Value;
            expectedBatch.NumOfPage = (int)numExpected[2].Value;
            if (IsEntry)
            {
                // Remembered so that the next entry can prefill the document count.
                DbScannerHelper.LastNumOfDocEntered = expectedBatch.NumOfDocument;
                DialogResult = DialogResult.OK;
                return;
            }
            if (m_ProfileLog == null)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            // The log is updated for every batch it lists as invalid, not just the selected ones.
            List<string> batchNames = new List<string>();
            foreach (InvalidBatch item in m_ProfileLog.InvalidBatches)
                batchNames.Add(item.Name);
            string errMsg = "";
            DbScannerHelper.UpdateProfilesLog(batchNames, expectedBatch, ref errMsg);
            // On error the form stays open with the entered values, so the user can retry or
            // cancel.
            if (errMsg != "")
            {
                MessageBoxEx.ShowErrorMessage(errMsg, Application.ProductName);
                return;
            }
            DbScannerHelper.UpdateLogBatch(lstSelectedBatch[0].Name);
            // The state is read back from DbScannerHelper.Batches after UpdateLogBatch; a batch
            // missing there counts as not matching, leaving Tag empty.
            Batch batch = DbScannerHelper.Batches.Find(item => item.Name == lstSelectedBatch[0].Name);
            Tag = batch != null && batch.State == BatchState.Checked ? "OK" : "";
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            string[] captions = { "Batches", "Documents", "Pages" };
            this.SuspendLayout();
            Label expectedHeader = new Label();
            expectedHeader.Text = "Expected";
            expectedHeader.Location = new Point(120, 12);
            Label actualHeader = new Label();
            actualHeader.Text = "Actual";
            actualHeader.Location = new Point(230, 12);
            this.Controls.AddRange(new Control[] { expectedHeader, actualHeader });
            for (int i = 0; i < captions.Length; i++)
            {
                Label label = new Label();
                label.Text = captions[i];
                label.Location = new Point(12, 40 + i * 30);
                label.Size = new Size(100, 20);
                this.numExpected[i] = new NumericUpDown();
                this.numExpected[i].Maximum = 99999;
                this.numExpected[i].Location = new Point(120, 38 + i * 30);
                this.numExpected[i].Size = new Size(90, 20);
                this.lblActual[i] = new Label();
                this.lblActual[i].Location = new Point(230, 40 + i * 30);
                this.lblActual[i].Size = new Size(90, 20);
                this.Controls.AddRange(new Control[] { label, this.numExpected[i], this.lblActual[i] });
            }
            this.btnOK = new Button();
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(164, 140);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Button();
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(245, 140);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.AddRange(new Control[] { this.btnOK, this.btnCancel });
            this.ClientSize = new Size(332, 175);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmPageCountChecking";
            this.Text = "Page Count";
            this.Load += new EventHandler(this.frmPageCountChecking_Load);
            this.ResumeLayout(false);
        }
    }
}
