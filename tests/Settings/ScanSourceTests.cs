using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Settings
{
    /// <summary>The main window's scan source jobs: Configure Image Sources and the One Click toolbar.</summary>
    [Collection("DbScanner statics")]
    public class ScanSourceTests
    {
        private static void Pick(Form form, string item)
        {
            form.Controls.OfType<ListBox>().Single().SelectedItem = item;
            form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        }

        /// <summary>Source 1 gets a defined source and an assigned profile, which the window keeps for the user.</summary>
        [Fact]
        public void DefineAndAssignProfileToSourceOneAreKept()
        {
            using (MainWindow w = new MainWindow())
            {
                w.Profile(w.NewProfile("Letters"));
                string caption = null;
                w.Run(main =>
                    {
                        MainWindow.Menu(main, "Configuration", "Configure Image Sources", "Define Sources", "Source 1");
                        MainWindow.Menu(main, "Configuration", "Configure Image Sources", "Assign Profile to Source", "Source 1");
                        caption = MainWindow.Field<UltraToolbarsManager>(main, "tbmMainToolbar").Tools["cboScanSources1"].SharedProps.Caption;
                    },
                    On("frmSelectScanSource", f => Pick(f, w.User)),
                    On("frmSelectScanProfiles", f => Pick(f, "Letters")));

                Assert.Equal("Scan Source 1 (" + w.User + ")", caption);
                Assert.Equal(w.User, Registry.GetValue(DbScannerHelper.DbScannerSetting, w.User + "_ScanSource1", null));
                Assert.Equal("Letters", Registry.GetValue(DbScannerHelper.DbScannerSetting, w.User + "_ScanProfile1", null));
            }
        }

        /// <summary>Manage Source opens DbAcquire's sources on the program's folder; a new source imports from the default import folder.</summary>
        [Fact]
        public void ManageSourceListsTheSourcesAndOffersTheDefaultImportFolder()
        {
            using (MainWindow w = new MainWindow())
            {
                string[] listed = null;
                string import = null;
                w.Run(main => MainWindow.Menu(main, "Configuration", "Configure Image Sources", "Manage Source"),
                    On("frmdbacScanSourcesConfig", f =>
                    {
                        listed = Find<ListView>(f, "lvSources").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                        Click(f, "btnCreateNew");
                    }),
                    On("frmdbacScanSourceConfig", f => { import = Find<TextBox>(f, "txtFileImport").Text; Click(f, "cmdCancel"); }, f => Find<Button>(f, "cmdOK").Visible),
                    On("frmdbacScanSourcesConfig", f => Click(f, "btnClose")));

                Assert.Contains(w.User, listed);
                Assert.Equal(Path.Combine(w.Root, "DefaultFileImportFolder") + Path.DirectorySeparatorChar, import);
            }
        }

        /// <summary>
        /// A profile marked for the One Click toolbar gets its button; clicking it scans a new batch from the
        /// profile's source (the fixture's TWAIN source), asking for simplex or duplex first as the profile scans
        /// duplex by default.
        /// </summary>
        [Fact]
        public void OneClickButtonScansANewBatchAfterTheDuplexChoice()
        {
            using (MainWindow w = new MainWindow())
            {
                ScanProfile profile = w.NewProfile("Quick");
                profile.ToolbarOneClick = true;
                profile.DuplexByDefault = true;
                w.Profile(profile);
                foreach (string name in new[] { "a.png", "b.png" })
                    using (Bitmap page = new Bitmap(200, 300))
                    {
                        using (Graphics g = Graphics.FromImage(page))
                            g.FillRectangle(Brushes.Black, 20, 20, 100, 100);
                        page.Save(Path.Combine(w.Root, "Paper", name), ImageFormat.Png);
                    }
                w.Run(main =>
                    {
                        ToolStripItem button = Strips(main).SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Quick");
                        Assert.True(button.Available && button.Enabled);
                        button.PerformClick();
                    },
                    // Simplex: each sheet becomes a page (duplex would make one page of the two sides).
                    On("frmSelectDuplex", f => { f.Controls.OfType<UltraOptionSet>().Single().CheckedIndex = 0; Click(f, "btnOK"); }));

                Batch batch = Assert.Single(DbScannerHelper.Batches);
                Assert.Equal("Quick", batch.Profile.ProfileName);
                Assert.Equal(2, batch.Documents.Sum(d => d.Pages.Count));
            }
        }

        private static IEnumerable<ToolStrip> Strips(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is ToolStrip)
                    yield return (ToolStrip)child;
                foreach (ToolStrip strip in Strips(child))
                    yield return strip;
            }
        }
    }
}
