/*
 * Checks the rules behind profile and document-set storage by calling DbScannerHelper directly or
 * by driving its forms. Each test runs inside a SignedIn scope, which writes the given local and
 * global profiles and sets into a fresh copy of the login store, signs admin in, and puts the
 * environment back on Dispose. Form tests hand AcquireUi.Run a sequence of steps and message-box
 * answers; the answered messages collect in `messages`. Results are read back from the stored XML
 * through ScanProfileJobsTests.Stored and SignedIn.Names. The shared collection runs these tests
 * one at a time, because the helper's state is static.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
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
    /// The rules the profile and document set jobs rest on: what the store gives back, which of the global and the
    /// user's own lists wins, and which profiles are left out while DbCapture is not connected.
    /// </summary>
    [Collection("DbScanner statics")]
    public class ProfileRulesTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this list starts empty in every test and
        /// its count is the number of message boxes answered there.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AProfileComesBackFromTheStoreAsItWasKept(bool global)
        {
            // The stored "Invoices" profile comes first, so the profile added below is expected at
            // index 1 of the reloaded list.
            using (new SignedIn(ScanProfileJobsTests.Invoices("Invoices", global)))
            {
                ScanProfile profile = ScanProfileJobsTests.Invoices("Post", global);
                profile.Destination = DestinationType.DocumentSet;
                profile.TagValidation = TagValidationType.Both;
                profile.Rotation = ScanRotation.Rotation_270;
                // The chained assignment sets both flags to true.
                profile.LookForBarcode = profile.AutoExport = true;
                DestinationField field = profile.Tables[0].Fields[1];
                field.InputType = FieldInputType.DropdownList;
                // An item holding a bare ampersand, and below a display name holding an already
                // escaped entity text, must both come back exactly as written after the XML round
                // trip.
                field.ItemList = new List<DropdownItem> { new DropdownItem { Value = "ACME" }, new DropdownItem { Value = "Widgets & Co" } };
                field.DisplayName = "Supplier &amp; agent";
                // (A field without items comes back with an empty item list.)
                profile.Tables[0].Fields[0].ItemList = new List<DropdownItem>();
                // A second table with an empty field list must also survive the round trip.
                profile.Tables.Add(new DestinationTable { TableName = "LETTERS", Fields = new List<DestinationField>() });

                // AddScanProfile hands back the refreshed list; here it only has to be non-null.
                Assert.NotNull(DbScannerHelper.AddScanProfile(profile));
                ScanProfiles read = DbScannerHelper.LoadScanProfiles(global);

                // The stored order is kept: the existing profile first, then the added one.
                Assert.Equal(new[] { "Invoices", "Post" }, read.Select(p => p.ProfileName));
                // Comparing the two serialized forms checks every serialized property at once,
                // including that empty lists still come back as empty lists.
                Assert.Equal(DbScannerHelper.SerializeObject(profile, typeof(ScanProfile)), DbScannerHelper.SerializeObject(read[1], typeof(ScanProfile)));
            }
        }

        [Fact]
        public void AGlobalProfileOrSetIsOfferedForImportOnlyWhileTheUserHasNoneOfItsName()
        {
            // The user and Live both hold "Invoices" and "Post"; only "Shared" and "Returns" exist
            // nowhere but in the global lists.
            using (new SignedIn(ScanProfileJobsTests.Invoices("Invoices", false), ScanProfileJobsTests.Invoices("Invoices", true), ScanProfileJobsTests.Invoices("Shared", true),
                DocumentSetJobsTests.Set("Post", false), DocumentSetJobsTests.Set("Post", true), DocumentSetJobsTests.Set("Returns", true)))
            {
                using (frmImportScanProfiles profiles = new frmImportScanProfiles())
                using (frmImportDocumentSet sets = new frmImportDocumentSet())
                {
                    // Show raises each form's Load event before the lists are read.
                    profiles.Show();
                    sets.Show();
                    // The global "Invoices" is left out because the user already has a profile of
                    // that name, so only "Shared" is offered.
                    Assert.Equal(new object[] { "Shared" }, profiles.Controls.OfType<CheckedListBox>().Single().Items.Cast<object>());
                    Assert.Equal(new object[] { "Returns" }, SignedIn.Find<UltraGrid>(sets, "gvDocumentSet").Rows.Cast<UltraGridRow>().Select(r => r.Cells["DocSetName"].Value));
                }
            }
        }

        [Fact]
        public void AnImportedProfileReplacesTheUsersProfileOfTheSameIdAndStaysTheUsersOwn()
        {
            // This profile has the same ProfileId as the global one ("id Invoices"), because
            // Invoices derives the id from the name given there, but it carries a different name.
            ScanProfile old = ScanProfileJobsTests.Invoices("Invoices", false);
            old.ProfileName = "Old invoices";
            using (SignedIn store = new SignedIn(old, ScanProfileJobsTests.Invoices("Invoices", true)))
            {
                // Imports every global profile into the user's list.
                DbScannerHelper.ImportScanProfiles(DbScannerHelper.LoadScanProfiles(true));

                // Single proves the import replaced the profile with the same id instead of adding
                // a second one; the name then comes from the global copy.
                ScanProfile own = ScanProfileJobsTests.Stored(store.User).Single();
                Assert.Equal("Invoices", own.ProfileName);
                Assert.False(own.IsGlobal);
            }
        }

        [Fact]
        public void ExportingOverTheGlobalCopyOfAProfileTakesAYes()
        {
            ScanProfile mine = ScanProfileJobsTests.Invoices("Invoices", false);
            // The global copy keeps DuplexByDefault false, so the flag shows whether an export
            // overwrote it.
            mine.DuplexByDefault = true;
            using (SignedIn store = new SignedIn(mine, ScanProfileJobsTests.Invoices("Invoices", true)))
            {
                List<bool> duplex = new List<bool>();
                // The same export step is used twice: the first confirmation is refused, the
                // second is accepted.
                AcquireUi.Step export = AcquireUi.On("frmConfigScanProfiles", f => SignedIn.Click(f, "btnExport_Click"));
                AcquireUi.Run(() => new frmConfigScanProfiles { IsGlobal = false, m_adminLevel = 2 }.ShowDialog(),
                    export, AcquireUi.Answer(DialogResult.No, messages),
                    AcquireUi.On("frmConfigScanProfiles", f => duplex.Add(ScanProfileJobsTests.Stored(store.Global).Single().DuplexByDefault)),
                    export, AcquireUi.Answer(DialogResult.Yes, messages), AcquireUi.Answer(DialogResult.OK, messages),
                    AcquireUi.On("frmConfigScanProfiles", f => f.Close()));

                // Read between the two exports, the single false shows that answering No left the
                // global copy untouched.
                Assert.Equal(new[] { false }, duplex);
                Assert.True(ScanProfileJobsTests.Stored(store.Global).Single().DuplexByDefault);
                // Three message boxes: the refused confirmation, the accepted one, and the OK
                // after the export.
                Assert.Equal(3, messages.Count);
            }
        }

        [Fact]
        public void AProfileNameIsTakenOnceWhateverItsCase()
        {
            // The name entered below differs from the stored "Invoices" only in case.
            using (SignedIn store = new SignedIn(ScanProfileJobsTests.Invoices("Invoices", false)))
            {
                string error = null;
                AcquireUi.Run(() => new frmConfigScanProfiles { IsGlobal = false }.ShowDialog(),
                    AcquireUi.On("frmConfigScanProfiles", f => SignedIn.Click(f, "btnAdd_Click")),
                    AcquireUi.On("frmScanProfileDetails", f =>
                    {
                        UltraTextEditor name = SignedIn.Find<UltraTextEditor>(f, "txtProfileName");
                        name.Text = "INVOICES";
                        // A destination is picked as well, so that the name is the value rejected.
                        SignedIn.Find<UltraComboEditor>(f, "cboDetination").Value = "INVOICES";
                        SignedIn.Click(f, "btnOK_Click");
                        // The error provider is read from its field, since the form gives it no
                        // control name.
                        error = SignedIn.Get<ErrorProvider>(f, "errorProvider1").GetError(name);
                        f.Close();
                    }, f => SignedIn.Find<UltraComboEditor>(f, "cboDetination").Items.Any(i => "INVOICES".Equals(i.DataValue))),
                    AcquireUi.On("frmConfigScanProfiles", f => f.Close()));

                Assert.NotEmpty(error);
                // The failed save left the user's list as it was.
                Assert.Equal(new[] { "Invoices" }, SignedIn.Names(store.User, "ScanProfiles"));
            }

            // A global profile opened by a double-click is checked against the global names.
            using (SignedIn store = new SignedIn(ScanProfileJobsTests.Invoices("Invoices", true), ScanProfileJobsTests.Invoices("Letters", true)))
            {
                string error = null;
                // The double-click opens the first row, "Invoices"; renaming it to "LETTERS"
                // collides with the global "Letters" without regard to case.
                AcquireUi.Run(() => new frmConfigScanProfiles { IsGlobal = true, m_adminLevel = 2 }.ShowDialog(),
                    ScanProfileJobsTests.OnFirstRowDoubleClick(),
                    AcquireUi.On("frmScanProfileDetails", f =>
                    {
                        UltraTextEditor name = SignedIn.Find<UltraTextEditor>(f, "txtProfileName");
                        name.Text = "LETTERS";
                        SignedIn.Click(f, "btnOK_Click");
                        error = SignedIn.Get<ErrorProvider>(f, "errorProvider1").GetError(name);
                        f.Close();
                    }, f => SignedIn.Find<UltraTextEditor>(f, "txtProfileName").Text == "Invoices"),
                    AcquireUi.On("frmConfigScanProfiles", f => f.Close()));

                Assert.NotEmpty(error);
                Assert.Equal(new[] { "Invoices", "Letters" }, SignedIn.Names(store.Global, "ScanProfiles"));
            }
        }

        [Fact]
        public void AProfileABatchUsesIsNotDeleted()
        {
            using (SignedIn store = new SignedIn(ScanProfileJobsTests.Invoices("Invoices", false)))
            {
                // The SignedIn constructor replaced Batches with an empty list, so this batch,
                // which uses "Invoices", exists only in this test.
                DbScannerHelper.Batches.Add(new Batch { Name = "B1", ProfileName = "Invoices" });
                AcquireUi.Run(() => new frmConfigScanProfiles { IsGlobal = false }.ShowDialog(),
                    AcquireUi.On("frmConfigScanProfiles", f => SignedIn.Click(f, "btnRemove_Click")), AcquireUi.Answer(DialogResult.OK, messages),
                    AcquireUi.On("frmConfigScanProfiles", f => f.Close()));

                // The refusal shows one message, answered OK, and no confirmation to delete.
                Assert.Single(messages);
                Assert.Equal(new[] { "Invoices" }, SignedIn.Names(store.User, "ScanProfiles"));
            }
        }

        /// <summary>
        /// A DbCapture profile is kept only when both flags are true: connected without the grant,
        /// or granted without a connection, leaves it out.
        /// </summary>
        [Theory]
        [InlineData(false, true, false)]
        [InlineData(true, false, false)]
        [InlineData(true, true, true)]
        public void DbCaptureProfilesAreLeftOutUnlessDbCaptureIsConnectedAndGranted(bool connected, bool granted, bool kept)
        {
            ScanProfile captured = ScanProfileJobsTests.Invoices("Captured", false), shared = ScanProfileJobsTests.Invoices("Shared captured", true);
            captured.Destination = shared.Destination = DestinationType.DbCapture;
            using (SignedIn store = new SignedIn(ScanProfileJobsTests.Invoices("Invoices", false), captured, shared))
            {
                // Set after the SignedIn constructor, which turns the connection off; Dispose sets
                // both flags back to true.
                DbScannerHelper.isConnectDbCapture = connected;
                DbScannerHelper.m_CanAccessDbCapture = granted;

                Assert.Equal(kept ? new[] { "Invoices", "Captured" } : new[] { "Invoices" }, DbScannerHelper.LoadScanProfiles(false).Select(p => p.ProfileName));
                // The only global profile here is the DbCapture one, so the global list holds 1
                // profile or 0.
                Assert.Equal(kept ? 1 : 0, DbScannerHelper.LoadScanProfiles(true).Count);

                // Saving another profile shows the same list with it, and keeps the left-out ones in the store.
                Assert.Equal(kept ? new[] { "Invoices", "Captured", "Post" } : new[] { "Invoices", "Post" },
                    DbScannerHelper.AddScanProfile(ScanProfileJobsTests.Invoices("Post", false)).Select(p => p.ProfileName));
                // The returned global list applies the same filter: "Shared captured" plus "Shared
                // post" gives 2, or just the new one gives 1.
                Assert.Equal(kept ? 2 : 1, DbScannerHelper.AddScanProfile(ScanProfileJobsTests.Invoices("Shared post", true)).Count);
                // The store itself keeps every profile, filtered or not, in both lists.
                Assert.Equal(new[] { "Invoices", "Captured", "Post" }, SignedIn.Names(store.User, "ScanProfiles"));
                Assert.Equal(new[] { "Shared captured", "Shared post" }, SignedIn.Names(store.Global, "ScanProfiles"));
            }
        }
    }
}
