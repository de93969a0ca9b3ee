/*
 * Runs the document-sets dialog as the main window opens it, local or global, through AcquireUi
 * steps that each act on the window whose type name they give, then reads the DbLogin store back
 * through SignedIn to check what was saved. Configure always appends a last step that closes
 * frmDocumentSets, so each run ends once the test's own steps are used up. OnSets selects rows by
 * index and then calls a click handler. Set and Document build fixtures whose ids are "id " +
 * name, so a test can rebuild an expected id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Security.Tests.DbAcquire;
using Xunit;

namespace Security.Tests.Profiles
{
    /// <summary>
    /// Configuration › Configure Document Sets as the main window opens it (local or global): sets added, deleted
    /// and imported, their documents added and edited through the document dialog, kept in the DbLogin store.
    /// </summary>
    [Collection("DbScanner statics")]
    public class DocumentSetJobsTests
    {
        /// <summary>
        /// Message box texts collected by AcquireUi.Answer; only the store-failure test checks how
        /// many arrived.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        internal static DocumentSet Set(string name, bool global, params DocumentSetDetail[] documents)
        {
            // A set named "Post" gets the id "id Post"; the tests rely on this to find stored
            // items again.
            return new DocumentSet { DocumentSetId = "id " + name, DocumentSetName = name, IsGlobal = global, Documents = documents.ToList() };
        }

        internal static DocumentSetDetail Document(string name, SeparationType separation, int pages)
        {
            return new DocumentSetDetail { Id = "id " + name, Name = name, Destination = "INVOICES", Separation = separation, NumOfPage = pages };
        }

        private static DocumentSets Stored(XElement data)
        {
            // Reads the DocumentSets child of a user's or the global data node back into the
            // program's collection type.
            return (DocumentSets)DbScannerHelper.DeserializeObject(data.Element("DocumentSets").ToString(), typeof(DocumentSets));
        }

        // Opens the dialog as frmMain.ExecuteCommand does for mniConfigLocalDocumentSet / mniConfigGlobalDocumentSet,
        // answers the dialogs in turn and closes it.
        private static void Configure(bool global, params AcquireUi.Step[] steps)
        {
            // ShowDialog blocks, so the steps run while the modal dialog is open.
            AcquireUi.Run(() => new frmDocumentSets { IsGlobal = global }.ShowDialog(),
                steps.Concat(new[] { AcquireUi.On("frmDocumentSets", f => f.Close()) }).ToArray());
        }

        private static AcquireUi.Step OnSets(int set, int document, string handler)
        {
            return AcquireUi.On("frmDocumentSets", f =>
            {
                // An index of -1 clears the selection, which the add and import buttons use.
                SignedIn.Get<ListBox>(f, "lstSets").SelectedIndex = set;
                // Any negative document index leaves the document list untouched.
                if (document >= 0)
                    SignedIn.Get<ListBox>(f, "lstDocuments").SelectedIndex = document;
                SignedIn.Click(f, handler);
            });
        }

        [Theory]
        [InlineData(false, null)]
        [InlineData(true, null)]
        // A new environment: no DbScanner data yet, or data without its configuration node.
        [InlineData(true, "")]
        [InlineData(true, "<DbScanner />")]
        public void AddingASetAndItsDocumentKeepsThem(bool global, string environment)
        {
            using (SignedIn store = new SignedIn())
            {
                // With null the global data stays as SignedIn created it; otherwise it is replaced
                // by an empty string or an empty DbScanner node.
                if (environment != null)
                    store.SetGlobalData(environment);
                // Filled inside the dialog step, because the dialog is closed by the time the
                // asserts run.
                string[] hidden = null;
                // The input box step sets UpdatedValue and returns OK, as if the user had typed
                // the new set's name.
                Configure(global, OnSets(-1, -1, "btnAddSet_Click"), AcquireUi.On("frmInputBox", f =>
                {
                    ((frmInputBox)f).UpdatedValue = "Post & parcels";
                    f.DialogResult = DialogResult.OK;
                }), AcquireUi.On("frmDocumentSets", f => SignedIn.Click(f, "btnAddDocument_Click")), AcquireUi.On("frmDestinationDetails", f =>
                {
                    SignedIn.Find<UltraTextEditor>(f, "txtDocumentName").Text = "Invoice";
                    SignedIn.Find<UltraComboEditor>(f, "cboDestination").Value = "INVOICES";
                    // Taken before the separation is changed, so it records which choices the
                    // dialog first shows.
                    hidden = SignedIn.Hidden(SignedIn.Find<UltraOptionSet>(f, "optSeparation").Controls.Cast<Control>().ToArray());
                    // Index 1 is the page-count separation; the assert below expects PageNum with
                    // the two pages typed next.
                    SignedIn.Find<UltraOptionSet>(f, "optSeparation").CheckedIndex = 1;
                    SignedIn.Find<UltraTextEditor>(f, "txtPageNum").Text = "2";
                    // The second function given to On tests that the destination list offers
                    // INVOICES.
                    SignedIn.Click(f, "btnOK_Click");
                }, f => SignedIn.Find<UltraComboEditor>(f, "cboDestination").Items.Any(i => "INVOICES".Equals(i.DataValue))));

                // Each separation the user can choose is seen.
                Assert.Empty(hidden);
                DocumentSet set = Stored(global ? store.Global : store.User).Single();
                // The typed name "Post & parcels" is expected back with its ampersand written as
                // the &amp; entity.
                Assert.Equal("Post &amp; parcels", set.DocumentSetName);
                Assert.Equal(global, set.IsGlobal);
                DocumentSetDetail document = set.Documents.Single();
                Assert.Equal(new object[] { "Invoice", "INVOICES", SeparationType.PageNum, 2 }, new object[] { document.Name, document.Destination, document.Separation, document.NumOfPage });
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EditingADocumentOfASetKeepsTheChange(bool global)
        {
            using (SignedIn store = new SignedIn(Set("Post", global, Document("Cover", SeparationType.Barcode, 0), Document("Invoice", SeparationType.Barcode, 0))))
            {
                Configure(global, OnSets(0, 1, "btnEditDocument_Click"), AcquireUi.On("frmDestinationDetails", f =>
                {
                    // Switches the second document from Barcode to PageNum with three pages.
                    SignedIn.Find<UltraOptionSet>(f, "optSeparation").CheckedIndex = 1;
                    SignedIn.Find<UltraTextEditor>(f, "txtPageNum").Text = "3";
                    SignedIn.Click(f, "btnOK_Click");
                }, f => SignedIn.Find<UltraTextEditor>(f, "txtDocumentName").Text == "Invoice"));

                List<DocumentSetDetail> documents = Stored(global ? store.Global : store.User).Single().Documents;
                Assert.Equal(new[] { "Cover", "Invoice" }, documents.Select(d => d.Name));
                // Document("Invoice", 0, 0) rebuilds the id "id Invoice", which shows that editing
                // kept the existing id rather than issuing a new one.
                Assert.Equal(Document("Invoice", 0, 0).Id, documents[1].Id);
                Assert.Equal(SeparationType.PageNum, documents[1].Separation);
                Assert.Equal(3, documents[1].NumOfPage);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeletingASetRemovesItOnceConfirmed(bool global)
        {
            using (SignedIn store = new SignedIn(Set("Post", global), Set("Returns", global)))
            {
                // Yes answers the delete confirmation; "Post" is at index 0.
                Configure(global, OnSets(0, -1, "btnDeleteSet_Click"), AcquireUi.Answer(DialogResult.Yes, messages));

                Assert.Equal(new[] { "Returns" }, SignedIn.Names(global ? store.Global : store.User, "DocumentSets"));
            }
        }

        [Fact]
        public void DeletingAGlobalSetWhileTheStoreCannotBeReadSaysSoAndKeepsIt()
        {
            using (SignedIn store = new SignedIn(Set("Post", true)))
            {
                string folder = System.IO.Path.GetDirectoryName(store.LoginFile);
                // The first step points DBLOGIN_STORE at a folder that does not exist, so the
                // delete cannot reach the store; Yes confirms the delete and OK dismisses the
                // message that follows.
                Configure(true, AcquireUi.On("frmDocumentSets", f => System.Environment.SetEnvironmentVariable("DBLOGIN_STORE", folder + " gone")),
                    OnSets(0, -1, "btnDeleteSet_Click"), AcquireUi.Answer(DialogResult.Yes, messages), AcquireUi.Answer(DialogResult.OK, messages));
                // Restored before the asserts so that the store is read from its real folder
                // again.
                System.Environment.SetEnvironmentVariable("DBLOGIN_STORE", folder);

                // Two message boxes: the confirmation and the failure notice.
                Assert.Equal(2, messages.Count);
                // The global set survives the failed delete.
                Assert.Equal(new[] { "Post" }, SignedIn.Names(store.Global, "DocumentSets"));
            }
        }

        [Fact]
        public void ImportingCopiesTheTickedGlobalSetIntoTheUsersOwn()
        {
            using (SignedIn store = new SignedIn(Set("Mine", false), Set("Shared", true, Document("Invoice", SeparationType.Barcode, 0))))
            {
                int shown = 0;
                // Ticks the only row of the import grid; the second function given to On tests
                // that the grid lists exactly one set, the global one.
                Configure(false, OnSets(-1, -1, "btnImport_Click"), AcquireUi.On("frmImportDocumentSet", f =>
                {
                    // The Yes answer that follows confirms the import, and the last step counts
                    // the sets the dialog then lists.
                    SignedIn.Find<UltraGrid>(f, "gvDocumentSet").Rows[0].Cells["Select"].Value = true;
                    SignedIn.Click(f, "btnOK_Click");
                }, f => SignedIn.Find<UltraGrid>(f, "gvDocumentSet").Rows.Count == 1), AcquireUi.Answer(DialogResult.Yes, messages),
                AcquireUi.On("frmDocumentSets", f => shown = SignedIn.Get<ListBox>(f, "lstSets").Items.Count));

                DocumentSets own = Stored(store.User);
                Assert.Equal(new[] { "Mine", "Shared" }, own.Select(s => s.DocumentSetName));
                // The imported copy becomes one of the user's own sets rather than a global one.
                Assert.False(own[1].IsGlobal);
                Assert.Equal("Invoice", own[1].Documents.Single().Name);
                // Importing leaves the global store unchanged.
                Assert.Equal(new[] { "Shared" }, SignedIn.Names(store.Global, "DocumentSets"));
                // Both "Mine" and the imported "Shared" are listed without reopening the dialog.
                Assert.Equal(2, shown);
            }
        }
    }
}
