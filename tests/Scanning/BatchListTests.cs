using System;
using System.IO;
using System.Linq;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Scanning
{
    /// <summary>The main window's batch list, its thumbnails and its tag data.</summary>
    [Collection("DbScanner statics")]
    public class BatchListTests
    {
        /// <summary>A DbArchive profile for invoices with a default supplier, its barcode field hidden.</summary>
        internal static ScanProfile Invoices()
        {
            ScanProfile profile = ScanTests.Profile("Invoices", DestinationType.DbArchive, "INVOICES", "INVOICE_DATE", "SUPPLIER", "BARCODE");
            profile.Tables[0].Fields[1].DefaultValue = "Acme Supplies";
            profile.Tables[0].Fields[2].Hide = true;
            return profile;
        }

        /// <summary>
        /// Refresh reads the batches in the batch folder (one copied in by hand as well as the scanned ones), and
        /// the list groups them by batch, by profile (context menu) or by destination (the Group By combo).
        /// </summary>
        [Fact]
        public void RefreshListsTheBatchFolderGroupedByBatchProfileOrDestination()
        {
            using (MainWindow window = new MainWindow("Kofax", ScanTests.Barcodes(), Invoices()))
            {
                string[][] rows = new string[4][];
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "ZZ A1", "P1");
                    window.Exec("tbiScanImage");
                    window.Tool<ComboBoxTool>("cboScanSources1").Value = "PInvoices";
                    MainWindow.Feed(window.Paper, "P2");
                    window.Exec("tbiScanImage");
                    Directory.CreateDirectory(Path.Combine(window.Batches, "A2"));
                    foreach (string file in Directory.GetFiles(Path.Combine(window.Batches, "A1")))
                        File.Copy(file, Path.Combine(window.Batches, "A2", Path.GetFileName(file) == "A1" ? "A2" : Path.GetFileName(file)));

                    window.Exec("mniRefreshBatches");
                    rows[0] = window.Rows(0);
                    window.Exec("cmiGroupByProfile");
                    rows[1] = window.Rows(0);
                    rows[2] = window.Rows(1);
                    window.Tool<ComboBoxTool>("cboGroupBy").SelectedIndex = 2;
                    rows[3] = window.Rows(0);
                    window.Form.Close();
                });

                Assert.Equal(new[] { "A1", "A2", "ODC 7" }, rows[0].OrderBy(n => n));
                Assert.Equal(new[] { "Barcodes", "Invoices" }, rows[1].OrderBy(n => n));
                Assert.Equal(new[] { "A1", "A2", "ODC 7" }, rows[2].OrderBy(n => n));
                Assert.Equal(new[] { "Indeterminate", "INVOICES" }, rows[3].OrderBy(n => n));
            }
        }
    

        /// <summary>
        /// A document of a duplex batch selected: the thumbnails show its sides and the tag data its fields (not
        /// the hidden one); the page rows are one a page, or one a side with "only display front page" clicked,
        /// where a back side's row shows the back; the thumbnail size and the two panes follow their tools.
        /// </summary>
        [Fact]
        public void TheSelectionShowsItsThumbnailsAndTagDataAndThePageRowsFollowTheFrontPageTool()
        {
            ScanProfile profile = Invoices();
            profile.DuplexByDefault = true;
            using (MainWindow window = new MainWindow("Kofax", profile))
            {
                string[][] shown = new string[6][];
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "F1", "B1", "F2", null);
                    window.Exec("tbiScanImage");
                    Document document = window.Batch("ODC 7").Documents[0];
                    // An image that cannot be read fails that one filling; the next selection fills the thumbnails again.
                    string image = Path.Combine(document.ParentBatch.Path, "pg2F.TIF");
                    byte[] bytes = File.ReadAllBytes(image);
                    File.Delete(Path.ChangeExtension(image, ".thm"));
                    File.WriteAllText(image, "not an image");
                    Assert.ThrowsAny<Exception>(() => window.Select(document));
                    File.WriteAllBytes(image, bytes);
                    window.Select(document);
                    UltraListView thumbnails = window.Get<UltraListView>("lvwDetail"), tags = window.Get<UltraListView>("lvTagData");
                    shown[0] = thumbnails.Items.Cast<UltraListViewItem>().Select(i => i.Text + " " + ((FileInfo)i.Tag).Name + " " + (i.Appearance.Image != null)).ToArray();
                    shown[1] = tags.Items.Cast<UltraListViewItem>().Select(i => i.Text.Trim() + "=" + i.SubItems[0].Value).ToArray();
                    shown[2] = window.Rows(2);
                    window.Toggle("tbiOnlyDisplayFrontPage");
                    shown[3] = window.Rows(2);
                    window.Select("Pg1B");
                    shown[4] = thumbnails.Items.Cast<UltraListViewItem>().Select(i => ((FileInfo)i.Tag).Name).ToArray();
                    window.Tool<ComboBoxTool>("cboThumbnailSize").SelectedIndex = 2;
                    window.Toggle("tbiThumbnailImages");
                    window.Toggle("tbiDocumentTagData");
                    shown[5] = new[] { thumbnails.ViewSettingsThumbnails.ImageSize.Width.ToString(), thumbnails.Visible.ToString(), DbScannerHelper.ShowTagData.ToString() };
                    window.Form.Close();
                }, On("frmSelectDuplex", f => MainWindow.Press(f, "btnOK")));

                Assert.Equal(new[] { "Doc1:Pg1F pg1F.TIF True", "Doc1:Pg1B pg1B.TIF True", "Doc1:Pg2F pg2F.TIF True" }, shown[0]);
                Assert.Equal(new[] { "Batch Name: ODC 7=", "Document Name: Doc1=", "Invoice date=", "Supplier=Acme Supplies" }, shown[1]);
                Assert.Equal(new[] { "Pg1F/B", "Pg2F" }, shown[2]);
                Assert.Equal(new[] { "Pg1F", "Pg1B", "Pg2F" }, shown[3]);
                Assert.Equal(new[] { "pg1B.TIF" }, shown[4]);
                Assert.Equal(new[] { "140", "False", "0" }, shown[5]);
            }
        }
    }
}
