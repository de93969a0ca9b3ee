/*
 * Drives the source-management windows through four ManageSources runs, each scripted with On
 * steps that act on a named form, and after each run appends a sorted GetSources snapshot to seen.
 * The runs depend on one another and must stay in this order: the first creates "Desk", the second
 * copies it to "Desk(1)", the third renames the copy to "Counter" and gives it file import
 * settings, and the fourth deletes "Desk". The final asserts read the one remaining source folder
 * on disk.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbAcquire;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.DbAcquire
{
    /// <summary>
    /// Shares the "Device paper" collection with the scan tests, so xUnit runs them one after
    /// another rather than side by side.
    /// </summary>
    [Collection("Device paper")]
    public class SourcesTests
    {
        /// <summary>
        /// Sets Selected on every item, selecting only the exact text match and clearing the rest,
        /// so Copy, Config or Delete act on that source alone. With no match nothing is selected.
        /// </summary>
        private static void Select(Form form, string source)
        {
            foreach (ListViewItem item in Find<ListView>(form, "lvSources").Items)
                item.Selected = item.Text == source;
        }

        /// <summary>
        /// Passed to On as a condition on the source config form; it is true once that form's cmdOK
        /// button is visible.
        /// </summary>
        private static bool Loaded(Form form)
        {
            return Find<Button>(form, "cmdOK").Visible;
        }

        /// <summary>
        /// Through ManageSources, as the scanner program opens it: the first opening creates a
        /// file import source (the list offers one when there is none), then one is copied,
        /// the copy renamed and given file import settings, and the first deleted; GetSources
        /// follows each change.
        /// </summary>
        [Fact]
        public void ManageSources_CreatesCopiesConfiguresAndDeletesSources()
        {
            using (AcquireSetup setup = new AcquireSetup())
            {
                DbImageAcquire acquire = new DbImageAcquire(new Container());
                List<string> messages = new List<string>();
                List<List<string>> seen = new List<List<string>>();
                // Sorting each snapshot lets the asserts compare lists without depending on the
                // order GetSources returns them in.
                System.Action sources = () => seen.Add(acquire.GetSources(setup.Sources).OrderBy(s => s).ToList());

                // The first run uses the overload that takes setup.Import. With no sources yet,
                // the single-source config form comes up first and names the new source "Desk";
                // the list window follows.
                Run(() => acquire.ManageSources(setup.Sources, setup.Import, false),
                    On("frmdbacScanSourceConfig", f => { Find<TextBox>(f, "txtName").Text = "Desk"; Click(f, "cmdOK"); }, Loaded),
                    On("frmdbacScanSourcesConfig", f => Click(f, "btnClose")));
                sources();

                // Copying "Desk" from the list adds "Desk(1)", as seen[1] checks.
                Run(() => acquire.ManageSources(setup.Sources, false),
                    On("frmdbacScanSourcesConfig", f => { Select(f, "Desk"); Click(f, "btnCopy"); }),
                    On("frmdbacScanSourceCopy", f => Click(f, "btnOK")),
                    On("frmdbacScanSourcesConfig", f => Click(f, "btnClose")));
                sources();

                // Configuring the copy renames it to "Counter" and opens the file import
                // properties through btnDeviceProperties.
                Run(() => acquire.ManageSources(setup.Sources, false),
                    On("frmdbacScanSourcesConfig", f => { Select(f, "Desk(1)"); Click(f, "btnConfig"); }),
                    On("frmdbacScanSourceConfig", f => { Find<TextBox>(f, "txtName").Text = "Counter"; Click(f, "btnDeviceProperties"); }, Loaded),
                    On("frmdbacFileImportProps", f =>
                    {
                        // Index 2 is saved as FILEMODIFIED, which is the value checked in
                        // DbFileImport.xml at the end.
                        Find<ComboBox>(f, "cbSortMode").SelectedIndex = 2;
                        Find<CheckBox>(f, "chkFrontDeleteEnabled").Checked = true;
                        Find<MaskedTextBox>(f, "txtFrontDeleteThreshold").Text = "3000";
                        Click(f, "btnOK");
                    }),
                    On("frmdbacScanSourceConfig", f => Click(f, "cmdOK"), f => Find<Button>(f, "cmdOK").Enabled),
                    On("frmdbacScanSourcesConfig", f => Click(f, "btnClose")));
                sources();

                // The delete asks for confirmation; Answer replies Yes and records the message in
                // messages.
                Run(() => acquire.ManageSources(setup.Sources, false),
                    On("frmdbacScanSourcesConfig", f => { Select(f, "Desk"); Click(f, "btnDelete"); }),
                    Answer(DialogResult.Yes, messages),
                    On("frmdbacScanSourcesConfig", f => Click(f, "btnClose")));
                sources();

                // The indexes of seen follow the run order: create, copy, configure, delete.
                Assert.Equal(new[] { "Desk" }, seen[0]);
                Assert.Equal(new[] { "Desk", "Desk(1)" }, seen[1]);
                Assert.Equal(new[] { "Counter", "Desk" }, seen[2]);
                Assert.Equal(new[] { "Counter" }, seen[3]);
                // One folder is left, so deleting "Desk" removed its folder, and the renamed copy
                // still has a single folder of its own.
                string[] folders = Directory.GetDirectories(setup.Sources);
                Assert.Single(folders);
                string settings = File.ReadAllText(Path.Combine(folders[0], "DbFileImport.xml"));
                Assert.Contains("<SortMode>FILEMODIFIED</SortMode>", settings);
                Assert.Contains("<FrontDeleteThreshold>3000</FrontDeleteThreshold>", settings);
                // The import path appears here even though "Counter" was never given it directly:
                // it came from "Desk", which was created with setup.Import, and was carried over
                // by the copy.
                Assert.Contains("<FileImportSource>" + setup.Import + "</FileImportSource>", File.ReadAllText(Path.Combine(folders[0], "ScanSource.xml")));
            }
        }
    }
}
