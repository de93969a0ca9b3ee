using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Scanning
{
    /// <summary>Scanning from the main window: the Scan Wizard's Scan, Append to Batch, Add Page and Rescan Page.</summary>
    [Collection("DbScanner statics")]
    public class ScanTests
    {
        internal static ScanProfile Profile(string name, DestinationType destination, string table, params string[] fields)
        {
            return new ScanProfile
            {
                ProfileId = "P" + name, ProfileName = name, Destination = destination, SelectedTable = table, TagValidation = TagValidationType.None,
                Tables = new List<DestinationTable> { new DestinationTable { TableName = table,
                    Fields = fields.Select(f => new DestinationField { FieldName = f, DisplayName = f, DefaultValue = "" }).ToList() } }
            };
        }

        /// <summary>An Indeterminate profile separating batches (ZZ) and documents (XX) at barcodes and dropping the header sheets.</summary>
        internal static ScanProfile Barcodes()
        {
            ScanProfile profile = Profile("Barcodes", DestinationType.Indeterminate, "Indeterminate", "ARCH_USER", "ARCH_DATE");
            profile.LookForBarcode = profile.DiscardBatchHeader = profile.DiscardDocumentHeader = true;
            return profile;
        }

        /// <summary>
        /// Scan, from the file import, Kofax or TWAIN source: a "ZZ name" sheet starts a batch of that name and an
        /// "XX name" sheet a document of that name (both sheets dropped), other sheets go to the current document;
        /// pages are named after the sheet's place in its batch; the window is enabled again after the scan.
        /// </summary>
        [Theory]
        [InlineData("Kofax")]
        [InlineData("Import")]
        [InlineData("Twain")]
        public void ScanMakesNewBatchesFromEachKindOfSourceSplitAtTheBatchAndDocumentBarcodes(string kind)
        {
            using (MainWindow window = new MainWindow(kind, Barcodes()))
            {
                MainWindow.Feed(kind == "Import" ? window.Import : window.Paper, "ZZ FIRST", "P1", "XX DOC-B", "P2", "P3", "ZZ SECOND", "P4");

                Run(() => { window.Start(); window.Exec("tbiScanImage"); Assert.True(window.Form.Enabled, "the window is left disabled"); window.Form.Close(); });

                Assert.Equal("FIRST: Doc1[pg2F.TIF] DOC-B[pg4F.TIF pg5F.TIF]", MainWindow.Describe(window.Read("FIRST")));
                Assert.Equal("SECOND: Doc1[pg2F.TIF]", MainWindow.Describe(window.Read("SECOND")));
                Assert.Equal("P4", window.Code("SECOND", "pg2F.TIF"));
            }
        }

        /// <summary>
        /// Define Source 1 picks the file import source, Select Scan Source and Profile gives source 1 a profile
        /// whose own default source is that one (so it does not ask to switch) and makes it active: Scan then
        /// imports the import folder's files into a batch of that profile.
        /// </summary>
        [Fact]
        public void TheSourceAndProfileChosenForScanSource1AreTheOnesScannedWith()
        {
            ScanProfile letters = Profile("Letters", DestinationType.Indeterminate, "Indeterminate", "ARCH_USER");
            letters.DefaultScanSource = "Import";
            using (MainWindow window = new MainWindow("Kofax", Barcodes(), letters))
            {
                MainWindow.Feed(window.Import, "IMPORTED");

                Run(() =>
                {
                    window.Start();
                    window.Exec("mniDefineSource1");
                    window.Exec("mniSelectScanSourceAndProfile");
                    window.Exec("tbiScanImage");
                    window.Form.Close();
                },
                On("frmSelectScanSource", f => { MainWindow.Field<ListBox>(f, "lstSources").SelectedItem = window.Source("Import"); MainWindow.Press(f, "btnOK"); }),
                On("frmScanProfileSelection", f =>
                {
                    MainWindow.Field<ComboBox>(f, "cboScanProfiles").SelectedIndex = 1;
                    MainWindow.Field<CheckBox>(f, "chkActive").Checked = true;
                    MainWindow.Press(f, "btnOK");
                }));

                Batch batch = window.Read("ODC 7");
                Assert.Equal("Letters", batch.ProfileName);
                Assert.Equal("ODC 7: Doc1[pg1F.TIF]", MainWindow.Describe(batch));
            }
        }

        /// <summary>
        /// A document set separated by page count: each document of the set takes its number of pages in turn, and
        /// the pages after the last one go on in documents of the last kind.
        /// </summary>
        [Fact]
        public void ScanWithADocumentSetFillsItsDocumentsByPageCount()
        {
            DocumentSet set = new DocumentSet { DocumentSetId = "SET", DocumentSetName = "Post", Documents = new List<DocumentSetDetail> {
                new DocumentSetDetail { Id = "D1", Name = "Invoice", Destination = "INVOICES", Separation = SeparationType.PageNum, NumOfPage = 2 },
                new DocumentSetDetail { Id = "D2", Name = "Letter", Destination = "LETTERS", Separation = SeparationType.PageNum, NumOfPage = 1 } } };
            ScanProfile profile = Profile("Post", DestinationType.DocumentSet, "D1", "SUPPLIER");
            profile.SelectedTable = "SET";
            profile.Tables.Add(new DestinationTable { TableName = "D2", Fields = new List<DestinationField> { new DestinationField { FieldName = "SENDER" } } });
            using (MainWindow window = new MainWindow("Kofax", profile, set))
            {
                MainWindow.Feed(window.Paper, "P1", "P2", "P3", "P4");

                Run(() => { window.Start(); window.Exec("tbiScanImage"); window.Form.Close(); });

                Batch batch = window.Read("ODC 7");
                Assert.Equal("ODC 7: Doc1[pg1F.TIF pg2F.TIF] Doc2[pg3F.TIF] Doc3[pg4F.TIF]", MainWindow.Describe(batch));
                Assert.Equal(new[] { "INVOICES:SUPPLIER", "LETTERS:SENDER", "LETTERS:SENDER" }, batch.Documents.Select(d => d.DestinationName + ":" + d.DestinationFields[0].FieldName));
            }
        }
    

        /// <summary>
        /// Append to Batch (the batch selected) scans more documents into it, numbered on from its pages; Add Page
        /// (a document selected) adds the one sheet scanned at the end of the document.
        /// </summary>
        [Fact]
        public void AppendToBatchAndAddPageScanIntoTheSelectedBatchAndDocument()
        {
            using (MainWindow window = new MainWindow("Kofax", Barcodes()))
            {
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, "ZZ B", "P1", "P2");
                    window.Exec("tbiScanImage");
                    window.Select(window.Batch("B"));
                    MainWindow.Feed(window.Paper, "XX DOC-C", "P3");
                    window.Exec("tbiAppendToBatch");
                    window.Select(window.Batch("B").Documents[0]);
                    MainWindow.Feed(window.Paper, "P4", "P5");
                    window.Exec("tbiAddPage");
                    window.Form.Close();
                });

                Assert.Equal("B: Doc1[pg2F.TIF pg3F.TIF pg6F.TIF] DOC-C[pg5F.TIF]", MainWindow.Describe(window.Read("B")));
                Assert.Equal("P4", window.Code("B", "pg6F.TIF"));
            }
        }

        /// <summary>
        /// Rescan Page (a page selected) scans one sheet over the page's image, or with a duplex profile over both
        /// its sides (the side asked in the Scan Mode dialog), and shows the page.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RescanPageReplacesTheImagesOfTheSelectedPage(bool duplex)
        {
            ScanProfile profile = Barcodes();
            profile.DuplexByDefault = duplex;
            using (MainWindow window = new MainWindow("Kofax", profile))
            {
                // With a duplex profile the scan and the rescan each ask for the scan mode (duplex, both sides).
                List<Step> steps = new List<Step>();
                if (duplex)
                    steps.AddRange(new[] { On("frmSelectDuplex", f => MainWindow.Press(f, "btnOK")), On("frmSelectDuplex", f => MainWindow.Press(f, "btnOK")) });
                steps.Add(On("frmViewBatch", f => f.Close()));
                Run(() =>
                {
                    window.Start();
                    MainWindow.Feed(window.Paper, duplex ? new[] { "ZZ R", null, "OLD-F", "OLD-B" } : new[] { "ZZ R", "OLD-F" });
                    window.Exec("tbiScanImage");
                    window.Select(window.Batch("R").Documents[0].Pages[0]);
                    MainWindow.Feed(window.Paper, "NEW-F", "NEW-B");
                    window.Exec("tbiRescanPage");
                    window.Form.Close();
                }, steps.ToArray());

                Assert.Equal(duplex ? "R: Doc1[pg2F.TIF/pg2B.TIF]" : "R: Doc1[pg2F.TIF]", MainWindow.Describe(window.Read("R")));
                Assert.Equal("NEW-F", window.Code("R", "pg2F.TIF"));
                if (duplex)
                    Assert.Equal("NEW-B", window.Code("R", "pg2B.TIF"));
            }
        }
    }
}
