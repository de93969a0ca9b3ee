using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DbImageViewer;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Scanning
{
    /// <summary>A batch seen in the viewer (frmViewBatch): paging, rotating and zooming, tag data, validation and the batch report.</summary>
    [Collection("DbScanner statics")]
    public class ViewBatchTests
    {
        private static string Shown(Form viewer)
        {
            frmViewBatch view = (frmViewBatch)viewer;
            return view.document.Name + ":" + view.page.ScanImage.FrontFileName + "=" + System.IO.Path.GetFileName(MainWindow.Field<uctlImageViewer>(view, "imvFront").FileName.Replace('\\', '/'));
        }

        /// <summary>The scale the front page is shown at.</summary>
        private static float Scale(Form viewer)
        {
            uctlImageViewer front = MainWindow.Field<uctlImageViewer>(viewer, "imvFront");
            return (float)typeof(uctlImageViewer).GetMethod("CurrentScale", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(front, null);
        }

        /// <summary>
        /// View Image on a batch pages through its documents' pages (next, previous, last, first), turns and
        /// zooms the page shown, and keeps the turn in the batch.
        /// </summary>
        [Fact]
        public void ViewImagePagesThroughTheBatchAndKeepsARotation()
        {
            using (MainWindow window = new MainWindow("Kofax", ScanTests.Barcodes()))
            {
                List<string> shown = new List<string>();
                float[] zoom = new float[2];
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "ZZ V", "P1", "P2", "XX D2", "P3");
                    window.Exec("tbiScanImage");
                    window.Select(window.Batch("V"));
                    window.Exec("tbiViewImage");
                    window.Form.Close();
                },
                On("frmViewBatch", f =>
                {
                    shown.Add(Shown(f));
                    foreach (string key in new[] { "tbiNext", "tbiNext", "tbiPrevious", "tbiLast", "tbiFirst" })
                    {
                        MainWindow.ClickTool(f, "tbmMain", key);
                        shown.Add(Shown(f));
                    }
                    MainWindow.ClickTool(f, "tbmMain", "tbiRotateRight");
                    zoom[0] = Scale(f);
                    MainWindow.ClickTool(f, "tbmMain", "tbiZoomIn");
                    zoom[1] = Scale(f);
                    f.Close();
                }));

                Assert.Equal(new[] { "Doc1:pg2F.TIF=pg2F.TIF", "Doc1:pg3F.TIF=pg3F.TIF", "D2:pg5F.TIF=pg5F.TIF", "Doc1:pg3F.TIF=pg3F.TIF",
                    "D2:pg5F.TIF=pg5F.TIF", "Doc1:pg2F.TIF=pg2F.TIF" }, shown);
                Assert.Equal(1, window.Read("V").Documents[0].Pages[0].ScanImage.FrontRotation);
                Assert.Equal(zoom[0] * 1.25f, zoom[1], 3);
            }
        }
    

        /// <summary>
        /// Tag Validation (manual) opens the batch's document in the viewer with its tag data: Validate refuses
        /// while the required invoice date is blank; with the date and a supplier typed in, Validate keeps
        /// them, marks the document verified and ends, which leaves the batch Validated.
        /// </summary>
        [Fact]
        public void TagValidationTakesTheTagDataEnteredOnceItIsValid()
        {
            ScanProfile profile = ScanTests.Profile("Invoices", DestinationType.DbArchive, "INVOICES", "INVOICE_DATE", "SUPPLIER");
            profile.TagValidation = TagValidationType.Manual;
            using (MainWindow window = new MainWindow("Kofax", profile))
            {
                List<string> messages = new List<string>();
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "P1");
                    window.Exec("tbiScanImage");
                    window.Select(window.Batch("ODC 7"));
                    window.Exec("tbiTagValidation");
                    window.Form.Close();
                },
                On("frmViewBatch", f =>
                {
                    MainWindow.ClickTool(f, "tbmMain", "tbiValidate");
                    MainWindow.Type(f, "gvwTableDetail", "INVOICE_DATE", "05/03/2024");
                    MainWindow.Type(f, "gvwTableDetail", "SUPPLIER", "Zenith Paper");
                    MainWindow.ClickTool(f, "tbmMain", "tbiValidate");
                }),
                MainWindow.Answer(DialogResult.OK, messages), MainWindow.Answer(DialogResult.OK, messages));

                Batch batch = window.Read("ODC 7");
                Assert.Equal(new[] { "DbScanner: Invoice date: Value is required", "DbScanner: The validation process is complete." }, messages);
                Assert.Equal(BatchState.Validated, batch.State);
                Assert.Equal(1, batch.Documents[0].lDocVerified);
                Assert.Equal(new[] { "INVOICE_DATE=05/03/2024", "SUPPLIER=Zenith Paper" }, batch.Documents[0].DestinationFields.Select(d => d.FieldName + "=" + d.DefaultValue));
            }
        }
    

        /// <summary>Tag Validation of two documents of one batch shows the batch with both of them in the viewer.</summary>
        [Fact]
        public void TagValidationOfTwoDocumentsOfABatchShowsBoth()
        {
            ScanProfile profile = ScanTests.Profile("Invoices", DestinationType.DbArchive, "INVOICES", "INVOICE_DATE");
            profile.TagValidation = TagValidationType.Manual;
            profile.OnePagePerDocument = true;
            using (MainWindow window = new MainWindow("Kofax", profile))
            {
                List<string> shown = new List<string>();
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "P1", "P2");
                    window.Exec("tbiScanImage");
                    window.Select(window.Batch("ODC 7").Documents[0], window.Batch("ODC 7").Documents[1]);
                    window.Exec("tbiTagValidation");
                    window.Form.Close();
                },
                On("frmViewBatch", f => { shown.AddRange(((frmViewBatch)f).batch.Documents.Select(d => d.Name)); f.Close(); }));

                Assert.Equal(new[] { "Doc1", "Doc2" }, shown);
            }
        }

        /// <summary>
        /// With automatic tag validation, Tag Validation first looks each document's tag data (here its barcode and
        /// date, from the "$barcode$date" field barcode on its sheet) up in the archive: the document the archive
        /// has takes that entry's supplier and is verified. The other one is shown in the viewer, where a lookup
        /// of the barcode typed in fills it from the archive and Validate verifies it: the batch is Validated.
        /// </summary>
        [Fact]
        public void AutoValidateAndLookupFillTheTagDataFromTheArchive()
        {
            ScanProfile profile = ScanTests.Profile("Invoices", DestinationType.DbArchive, "INVOICES", "BARCODE", "INVOICE_DATE", "SUPPLIER");
            profile.TagValidation = TagValidationType.Auto;
            profile.LookForBarcode = profile.OnePagePerDocument = true;
            profile.Tables[0].Fields.ForEach(f => f.PassedServerLookup = true);
            using (MainWindow window = new MainWindow("Kofax", profile))
            {
                List<string> shown = new List<string>();
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "$INV-0004$14/02/2024", "$INV-9999$03/01/2024");
                    window.Exec("tbiScanImage");
                    window.Select(window.Batch("ODC 7"));
                    window.Exec("tbiTagValidation");
                    window.Form.Close();
                },
                On("frmAutoValidate", f => MainWindow.Press(f, "btnOK"), f => MainWindow.Field<Button>(f, "btnOK").Enabled),
                On("frmViewBatch", f =>
                {
                    shown.Add(((frmViewBatch)f).document.Name);
                    MainWindow.Type(f, "gvwTableDetail", "BARCODE", "INV-0001");
                    MainWindow.ClickTool(f, "tbmMain", "tbiExecuteLookup");
                    MainWindow.ClickTool(f, "tbmMain", "tbiValidate");
                }),
                MainWindow.Answer(DialogResult.OK, shown));

                Batch batch = window.Read("ODC 7");
                Assert.Equal(new[] { "Doc2", "DbScanner: The validation process is complete." }, shown);
                Assert.Equal(BatchState.Validated, batch.State);
                Assert.Equal(new[] { "BARCODE=INV-0004 INVOICE_DATE=14/02/2024 SUPPLIER=Corvid & Sons 1", "BARCODE=INV-0001 INVOICE_DATE=03/01/2024 SUPPLIER=Acme Supplies 1" },
                    batch.Documents.Select(d => string.Join(" ", d.DestinationFields.Select(f => f.FieldName + "=" + f.DefaultValue)) + " " + d.lDocVerified));
            }
        }

        private static string Report(Form report)
        {
            return string.Join(" | ", MainWindow.Field<Infragistics.Win.UltraWinGrid.UltraGrid>(report, "gridMain").Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>()
                .Select(r => r.Cells["Name"].Text + " " + r.Cells["Expected"].Text + " " + r.Cells["Actual"].Text));
        }

        /// <summary>
        /// With page count checking, the counts expected are entered before the scan; a scan that does not match
        /// them leaves its batch Invalid and shows the batch report, which View Batch Report shows again; Adjust
        /// Document Page Count takes the corrected counts and the batch is Checked.
        /// </summary>
        [Fact]
        public void PageCountEntryTheBatchReportAndAdjustingTheCounts()
        {
            ScanProfile profile = ScanTests.Barcodes();
            profile.PageCountChecking = true;
            using (MainWindow window = new MainWindow("Kofax", profile))
            {
                List<string> shown = new List<string>();
                Action<Form, int> count = (f, documents) => { MainWindow.Field<NumericUpDown[]>(f, "numExpected")[1].Value = documents; MainWindow.Press(f, "btnOK"); };
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "ZZ PC", "P1", "XX D2", "P2", "XX D3", "P3");
                    window.Exec("tbiScanImage");
                    shown.Add(window.Batch("PC").State.ToString());
                    window.Select(window.Batch("PC"));
                    window.Exec("tbiViewBatchReport");
                    window.Exec("tbiAdjustDocumentPageCount");
                    shown.Add(window.Batch("PC").State.ToString());
                    window.Form.Close();
                },
                On("frmPageCountChecking", f => { MainWindow.Field<NumericUpDown[]>(f, "numExpected")[2].Value = 3; count(f, 2); }),
                On("frmViewBatchReport", f => { shown.Add(Report(f)); f.Close(); }),
                On("frmViewBatchReport", f => { shown.Add(Report(f)); f.Close(); }),
                On("frmPageCountChecking", f => count(f, 3)));

                string report = "Total Batches 1 1 | Total Documents 2 3 | Total Pages 3 3 | PC: 3 Documents  ";
                Assert.Equal(new[] { report, "Invalid", report, "Checked" }, shown);
                Assert.Equal(BatchState.Checked, window.Read("PC").State);
            }
        }
    }
}
