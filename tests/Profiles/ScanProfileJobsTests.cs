/*
 * Drives the scan profile list dialog the way the main window opens it: adding, editing, deleting,
 * importing and exporting profiles, the DbCapture destination, and the default tag form. It also
 * holds the builders that ProfileRulesTests reuses: Invoices for a sample profile, Stored to read
 * a profile list back from a stored node, and OnFirstRowDoubleClick. Configure opens
 * frmConfigScanProfiles and catches its reload event into `reloaded`. It then runs the given
 * steps, always followed by a final step that closes the list. Each test checks the stored XML
 * afterwards, and for local changes also the list that was passed on for reloading.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DbCapCommon;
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
    /// Configuration › Configure Scan Profiles as the main window opens it (local, or global for an administrator):
    /// the profile list dialog, its details, import and export dialogs answered in turn, the profiles kept in the
    /// DbLogin stand-in's store.
    /// </summary>
    [Collection("DbScanner statics")]
    public class ScanProfileJobsTests
    {
        /// <summary>
        /// Collects the message boxes that AcquireUi.Answer steps respond to; there is one list per
        /// test instance.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Stays null unless the list dialog raises its reload event; a later event overwrites an
        /// earlier one.
        /// </summary>
        private ScanProfiles reloaded;

        /// <summary>A DbArchive profile on the sample INVOICES type.</summary>
        internal static ScanProfile Invoices(string name, bool global)
        {
            // The id is "id " plus the name, so a local and a global profile built with the same
            // name share an id; the import test relies on this. There are two fields, a Date and a
            // Text, both with empty defaults.
            return new ScanProfile
            {
                ProfileId = "id " + name, ProfileName = name, IsGlobal = global, Destination = DestinationType.DbArchive, SelectedTable = "INVOICES",
                Tables = new List<DestinationTable> { new DestinationTable { TableName = "INVOICES", DisplayName = "Supplier invoices", Fields = new List<DestinationField> {
                    new DestinationField { FieldName = "INVOICE_DATE", DisplayName = "Invoice date", InputType = FieldInputType.Date, DefaultValue = "" },
                    new DestinationField { FieldName = "SUPPLIER", DisplayName = "Supplier", InputType = FieldInputType.Text, DefaultValue = "" } } } }
            };
        }

        internal static ScanProfiles Stored(XElement data)
        {
            // Expects a ScanProfiles child under the node; if there is none, Element returns null
            // and the call throws a NullReferenceException.
            return (ScanProfiles)DbScannerHelper.DeserializeObject(data.Element("ScanProfiles").ToString(), typeof(ScanProfiles));
        }

        // Opens the list as frmMain.ExecuteCommand does for mniAddEditLocalScanProfile / mniAddEditGlobalScanProfile,
        // then answers the dialogs in turn and closes the list.
        private void Configure(bool global, params AcquireUi.Step[] steps)
        {
            // The closing step is appended after the caller's steps, so every run ends by closing
            // the list dialog.
            AcquireUi.Run(() =>
            {
                frmConfigScanProfiles config = new frmConfigScanProfiles { IsGlobal = global, IsEdited = false, m_adminLevel = 2 };
                // The handler overwrites `reloaded` each time, so after the run it holds the last
                // list passed on.
                config.OnReloadScanScanWizard += profiles => reloaded = profiles;
                config.ShowDialog();
            }, steps.Concat(new[] { AcquireUi.On("frmConfigScanProfiles", f => f.Close()) }).ToArray());
        }

        private static AcquireUi.Step OnList(string handler)
        {
            // The step's readiness check waits until the grid has rows, except for Add, which must
            // also work on an empty list.
            return AcquireUi.On("frmConfigScanProfiles", f => SignedIn.Click(f, handler), f => SignedIn.Find<UltraGrid>(f, "gvScanProfile").Rows.Count > 0 || handler == "btnAdd_Click");
        }

        // A double-click on the list's first row, through the grid's own mouse handling.
        internal static AcquireUi.Step OnFirstRowDoubleClick()
        {
            return AcquireUi.On("frmConfigScanProfiles", f =>
            {
                // Finds the single DataGridView among the grid's child controls.
                DataGridView view = SignedIn.Find<UltraGrid>(f, "gvScanProfile").Controls.OfType<DataGridView>().Single();
                // Calls the protected OnCellMouseDoubleClick through reflection, with column 0,
                // row 0, local point (1, 1) and a left-button event with a click count of 2.
                typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new DataGridViewCellMouseEventArgs(0, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)) });
            }, f => SignedIn.Find<UltraGrid>(f, "gvScanProfile").Rows.Count > 0);
        }

        private static UltraGridRow Field(Form details, string name)
        {
            // Single throws when no row, or more than one row, has this name.
            return SignedIn.Find<UltraGrid>(details, "gvwTableDetail").Rows.Cast<UltraGridRow>().Single(r => r.Cells["Name"].Text == name);
        }

        [Theory]
        [InlineData(false, null)]
        [InlineData(true, null)]
        // A new environment: no DbScanner data yet, or data without its configuration node.
        [InlineData(true, "")]
        [InlineData(true, "<DbScanner />")]
        public void AddingAProfileKeepsItWithTheFieldsOfItsDbArchiveType(bool global, string environment)
        {
            using (SignedIn store = new SignedIn())
            {
                if (environment != null)
                    store.SetGlobalData(environment);
                string[] hidden = null;
                Configure(global, OnList("btnAdd_Click"), AcquireUi.On("frmScanProfileDetails", f =>
                {
                    // Read before anything is filled in, as the dialog first shows itself.
                    hidden = SignedIn.Hidden(SignedIn.Find<Control>(f, "cboDetination"), SignedIn.Find<Control>(f, "gvwTableDetail"));
                    SignedIn.Find<UltraTextEditor>(f, "txtProfileName").Text = "Invoices in";
                    SignedIn.Find<UltraComboEditor>(f, "cboDetination").Value = "INVOICES";
                    Field(f, "Supplier").Cells["DefaultValue"].Value = "ACME";
                    SignedIn.Click(f, "btnOK_Click");
                }, f => SignedIn.Find<UltraComboEditor>(f, "cboDetination").Items.Any(i => "INVOICES".Equals(i.DataValue))));

                // The dialog's tabs are shown with their controls, as the user fills them.
                Assert.Empty(hidden);
                ScanProfile profile = Stored(global ? store.Global : store.User).Single();
                Assert.Equal("Invoices in", profile.ProfileName);
                Assert.Equal(global, profile.IsGlobal);
                Assert.Equal("INVOICES", profile.SelectedTable);
                // The document type's fields, but for its BLOB field.
                Assert.Equal(new[] { "INVOICE_DATE", "SUPPLIER", "BARCODE", "AMOUNT" }, profile.Tables[0].Fields.Select(d => d.FieldName));
                Assert.Equal(FieldInputType.Date, profile.Tables[0].Fields[0].InputType);
                Assert.Equal("ACME", profile.Tables[0].Fields[1].DefaultValue);
                // Only a change of the user's own profiles reloads the main window's scan wizard.
                Assert.Equal(global ? null : "Invoices in", reloaded == null ? null : reloaded.Single().ProfileName);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EditingAProfileReplacesItUnderItsId(bool global)
        {
            // The edit step waits until the details dialog shows "Invoices", the first row, and
            // leaves the second profile alone.
            using (SignedIn store = new SignedIn(Invoices("Invoices", global), Invoices("Letters as invoices", global)))
            {
                string[] hidden = null;
                Configure(global, OnList("btnEdit_Click"), AcquireUi.On("frmScanProfileDetails", f =>
                {
                    hidden = SignedIn.Hidden(SignedIn.Find<Control>(f, "chkDuplexByDefault"));
                    SignedIn.Find<UltraCheckEditor>(f, "chkDuplexByDefault").Checked = true;
                    Field(f, "Supplier").Cells["DefaultValue"].Value = "##USER##";
                    SignedIn.Click(f, "btnOK_Click");
                }, f => SignedIn.Find<UltraTextEditor>(f, "txtProfileName").Text == "Invoices"));

                Assert.Empty(hidden);
                ScanProfiles profiles = Stored(global ? store.Global : store.User);
                Assert.Equal(new[] { "Invoices", "Letters as invoices" }, profiles.Select(p => p.ProfileName));
                // The edited profile keeps its ProfileId ("id Invoices"); it is replaced under
                // that id, not added again.
                Assert.Equal(Invoices("Invoices", global).ProfileId, profiles[0].ProfileId);
                Assert.True(profiles[0].DuplexByDefault);
                Assert.Equal("##USER##", profiles[0].Tables[0].Fields[1].DefaultValue);
                Assert.False(profiles[1].DuplexByDefault);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeletingAProfileRemovesItOnceConfirmed(bool global)
        {
            using (SignedIn store = new SignedIn(Invoices("Invoices", global), Invoices("Letters as invoices", global)))
            {
                // Removes the first row, "Invoices"; the single confirmation is answered Yes.
                Configure(global, OnList("btnRemove_Click"), AcquireUi.Answer(DialogResult.Yes, messages));

                Assert.Equal(new[] { "Letters as invoices" }, SignedIn.Names(global ? store.Global : store.User, "ScanProfiles"));
                Assert.Single(messages);
            }
        }

        [Fact]
        public void ImportingCopiesTheTickedGlobalProfileIntoTheUsersOwn()
        {
            using (SignedIn store = new SignedIn(Invoices("Mine", false), Invoices("Shared", true)))
            {
                Configure(false, OnList("btnImport_Click"), AcquireUi.On("frmImportScanProfiles", f =>
                {
                    // The user already has "Mine", so the list offers only "Shared", at index 0.
                    f.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, true);
                    SignedIn.Click(f, "btnOK_Click");
                }, f => f.Controls.OfType<CheckedListBox>().Single().Items.Count > 0), AcquireUi.Answer(DialogResult.Yes, messages));

                ScanProfiles own = Stored(store.User);
                Assert.Equal(new[] { "Mine", "Shared" }, own.Select(p => p.ProfileName));
                Assert.False(own[1].IsGlobal);
                // The reload event carried the user's new list, with the imported profile
                // appended.
                Assert.Equal(new[] { "Mine", "Shared" }, reloaded.Select(p => p.ProfileName));
                Assert.Equal(new[] { "Shared" }, SignedIn.Names(store.Global, "ScanProfiles"));
            }
        }

        [Fact]
        public void ExportingCopiesTheUsersProfileIntoTheGlobalList()
        {
            using (SignedIn store = new SignedIn(Invoices("Mine", false)))
            {
                // The export shows one message, answered OK.
                Configure(false, OnList("btnExport_Click"), AcquireUi.Answer(DialogResult.OK, messages));

                Assert.True(Stored(store.Global).Single(p => p.ProfileName == "Mine").IsGlobal);
                Assert.False(Stored(store.User).Single().IsGlobal);
                // The single recorded message equals the exported profile's name.
                Assert.Equal(new[] { "Mine" }, messages);
            }
        }

        [Fact]
        public void ADbCaptureProfileTakesTheFieldsOfTheCaptureProfileBehindTheRefusedLicence()
        {
            using (SignedIn store = new SignedIn())
            {
                // The DbCapture session as ConnectDbCaptureServer opens it over TCP: its licence validation refuses.
                object client = null, transfer = null;
                int version = 0;
                string msg = "";
                // The DbCapture connection must open; if it does not, its returned message becomes
                // the assertion's failure text.
                Assert.True(new wcfClientService().ConnectWcf(DbScannerHelper.DbCaptureServer, ref client, ref transfer, DbScannerHelper.DbCapturePort, ref version, ref msg), msg);
                DbScannerHelper.m_remoteClient = client;
                try
                {
                    // The licence check makes InitializeSession return false after one message,
                    // which is answered OK.
                    AcquireUi.Run(() => Assert.False((bool)SignedIn.CallStatic("InitializeSession")), AcquireUi.Answer(DialogResult.OK, messages));
                    // Behind the refusal: the steps a granted session goes on with, which list the capture profiles.
                    Assert.True((bool)SignedIn.CallStatic("SetLogonToken"));
                    Assert.True((bool)SignedIn.CallStatic("DisplayProfileEnvironment"));
                    // Both flags are set by hand, since the refused session did not grant
                    // DbCapture access.
                    DbScannerHelper.isConnectDbCapture = true;
                    DbScannerHelper.m_CanAccessDbCapture = true;

                    Configure(false, OnList("btnAdd_Click"), AcquireUi.On("frmScanProfileDetails", f =>
                    {
                        SignedIn.Find<UltraTextEditor>(f, "txtProfileName").Text = "Captured invoices";
                        // Index 1 of the destination options turns out as DbCapture in the stored
                        // profile below; the step waits until all 4 options are listed.
                        SignedIn.Find<UltraOptionSet>(f, "optDestination").CheckedIndex = 1;
                        SignedIn.Find<UltraComboEditor>(f, "cboDetination").Value = "INVOICES";
                        SignedIn.Click(f, "btnOK_Click");
                    }, f => SignedIn.Find<UltraOptionSet>(f, "optDestination").Items.Count == 4));

                    ScanProfile profile = Stored(store.User).Single();
                    Assert.Equal(DestinationType.DbCapture, profile.Destination);
                    Assert.Equal("INVOICES", profile.SelectedTable);
                    // The fields come from the capture profile behind the store's INVOICES, not
                    // from the archive type.
                    Assert.Equal(new[] { "INVOICE_NO", "SUPPLIER", "DocGUID" }, profile.Tables[0].Fields.Select(d => d.FieldName));
                }
                finally
                {
                    // The session, client and capture profile list are reset whatever happens, so
                    // that later tests do not see DbCapture state.
                    DbScannerHelper.CloseDbCaptureSession();
                    DbScannerHelper.m_remoteClient = null;
                    DbScannerHelper.m_profiles = new DbCapCommon.Profiles();
                }
            }
        }

        [Fact]
        public void TheDefaultTagSettingsGoIntoTheProfileTheScanUses()
        {
            using (new SignedIn())
            {
                // `updated` stays null unless the form raises UpdateScanProfileValue.
                ScanProfile profile = Invoices("Invoices", false), updated = null;
                Hashtable status = null;
                // As frmMain.ExecuteDefaultTagSetting opens it before a scan of a profile that reviews its tags.
                AcquireUi.Run(() =>
                {
                    // The form gets the same profile instance both directly and in its list, so
                    // the edit below has to show up in `profile` itself.
                    frmTagDefaults form = new frmTagDefaults(profile) { m_ProfileList = new ScanProfiles { profile }, ToolbarName = "tbiDefaultTagSetting", scanMode = ScanMode.CreateNewBatch };
                    form.setScanWizardToolbarStatus += table => status = table;
                    form.UpdateScanProfileValue += p => updated = p;
                    form.ShowDialog();
                }, AcquireUi.On("frmTagDefaults", f =>
                {
                    // Row 1 is SUPPLIER, the second of the builder's two fields; the step waits
                    // for exactly those 2 rows.
                    SignedIn.Find<UltraGrid>(f, "gvwTableDetail").Rows[1].Cells["DefaultValue"].Value = "ACME";
                    SignedIn.Click(f, "btnOK_Click");
                }, f => SignedIn.Find<UltraGrid>(f, "gvwTableDetail").Rows.Count == 2));

                // The form passed back the very instance it was given, changed in place, not a
                // copy.
                Assert.Same(profile, updated);
                Assert.Equal("ACME", profile.Tables[0].Fields[1].DefaultValue);
                // The toolbar status table carries the toolbar name the form was given.
                Assert.Equal("tbiDefaultTagSetting", status["ToolbarName"]);
            }
        }
    }
}
