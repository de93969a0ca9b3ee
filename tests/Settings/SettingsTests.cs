/*
 * Drives the main window's Configure DbScanner and Help commands. Each test builds its own
 * MainWindow fixture, so every run gets fresh copied stores and its own registry key. The menu
 * work runs inside Run, and the AcquireUi steps answer the dialogs in the order listed. Values
 * captured inside Run are asserted only after the window has closed and Run has returned. The
 * xUnit collection attribute puts these tests in the same "DbScanner statics" collection as the
 * other fixture users, so they never run in parallel with each other.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbScanner;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Settings
{
    /// <summary>The main window's Configure DbScanner and Help menu settings, against the stand-ins.</summary>
    [Collection("DbScanner statics")]
    public class SettingsTests
    {
        /// <summary>
        /// Single throws when no button, or more than one, has this caption.
        /// </summary>
        private static Button Button(Form form, string text)
        {
            return form.Controls.OfType<Button>().Single(b => b.Text == text);
        }

        /// <summary>Options refuses a batch prefix with a space and keeps the corrected one with the window's settings.</summary>
        [Fact]
        public void OptionsRefuseABadPrefixAndAreKeptWhenTheWindowCloses()
        {
            using (MainWindow w = new MainWindow())
            {
                // Set inside the dialog step and read after Run returns.
                bool refused = false;
                w.Run(main => MainWindow.Menu(main, "Configuration", "Configure DbScanner", "Options"),
                    On("frmConfigureOptions", f =>
                    {
                        // The prefix holds a space, so the test expects this first OK to be
                        // refused, leaving OkClicked false on the same dialog.
                        Find<TextBox>(f, "txtBatchPrefix").Text = "IN V";
                        Click(f, "btnOK");
                        refused = !((frmConfigureOptions)f).OkClicked;
                        // The same dialog instance is corrected and confirmed again, and these
                        // second values are the ones looked for in the registry.
                        Find<TextBox>(f, "txtBatchPrefix").Text = "INV";
                        Find<NumericUpDown>(f, "txtNextBatchNumber").Text = "7";
                        Click(f, "btnOK");
                    }));

                Assert.True(refused);
                // Registry.GetValue returns the stored object, so comparing it with the int 7
                // passes only when the value was written as a DWORD, not as the text typed.
                Assert.Equal("INV", Registry.GetValue(DbScannerHelper.DbScannerSetting, "BatchPrefix", null));
                Assert.Equal(7, Registry.GetValue(DbScannerHelper.DbScannerSetting, "NextBatchNumber", null));
            }
        }

        /// <summary>File Locations makes a new batch folder and keeps it as the scanning folder.</summary>
        [Fact]
        public void FileLocationsMakeAndKeepANewBatchFolder()
        {
            using (MainWindow w = new MainWindow())
            {
                // The folder lies under Root, so Dispose removes it, and it does not exist before
                // the dialog runs.
                string folder = Path.Combine(w.Root, "Batches", "New");
                w.Run(main => MainWindow.Menu(main, "Configuration", "Configure DbScanner", "File Locations"),
                    On("frmConfigureFileLocations", f =>
                    {
                        // The first TextBox in the dialog's top-level controls is taken as the
                        // scanning folder field.
                        f.Controls.OfType<TextBox>().First().Text = folder;
                        Button(f, "OK").PerformClick();
                    }));

                Assert.True(Directory.Exists(folder));
                // Compared with the exact path typed, so a stored trailing separator would fail.
                Assert.Equal(folder, Registry.GetValue(DbScannerHelper.DbScannerSetting, "BatchScanningFolder", null));
            }
        }

        /// <summary>
        /// Server Set Up (hidden in the menus) is shown again while a server does not connect, and connects
        /// the archive once the right port is given.
        /// </summary>
        [Fact]
        public void ServerSetUpAsksAgainUntilTheArchiveConnects()
        {
            using (MainWindow w = new MainWindow())
            {
                // Collects the texts of the message boxes answered by the Answer steps.
                List<string> messages = new List<string>();
                bool connected = false;
                w.Run(main =>
                    {
                        // Reaches the command through ExecuteCommand by reflection, since no
                        // visible menu item leads to it.
                        MainWindow.Command(main, "mniServerSetUp");
                        // Read while the window is still open, because Run closes it only after
                        // this action returns.
                        connected = DbScannerHelper.isConnectDbArchive;
                    },
                    On("frmConfigureServerSetUp", f => { f.Controls.OfType<TextBox>().ElementAt(1).Text = "31499"; Button(f, "OK").PerformClick(); }),
                    Answer(DialogResult.OK, messages),
                    Answer(DialogResult.OK, messages),
                    On("frmConfigureServerSetUp", f => { f.Controls.OfType<TextBox>().ElementAt(1).Text = "31417"; Button(f, "OK").PerformClick(); }));

                Assert.True(connected);
                Assert.Equal(31417, DbScannerHelper.DbArchivePort);
                Assert.Equal(2, messages.Count);	// the archive's connection error, then the missing server
            }
        }

        /// <summary>Reset Toolbars shows every toolbar again in its first place.</summary>
        [Fact]
        public void ResetToolbarsShowsAndPlacesTheToolbars()
        {
            using (MainWindow w = new MainWindow())
            {
                // Kept outside the action so the asserts after Run can inspect the toolbars.
                UltraToolbarsManager toolbars = null;
                w.Run(main =>
                {
                    toolbars = MainWindow.Field<UltraToolbarsManager>(main, "tbmMainToolbar");
                    // Hides the third toolbar and moves it to row 0, giving the reset something to
                    // undo; afterwards it is expected back on row 3.
                    toolbars.Toolbars[2].Visible = false;
                    toolbars.Toolbars[2].DockedRow = 0;
                    MainWindow.Menu(main, "Help", "Reset Toolbars");
                });

                Assert.True(toolbars.Toolbars.Cast<UltraToolbar>().All(t => t.Visible));
                Assert.Equal(3, toolbars.Toolbars[2].DockedRow);
            }
        }

        /// <summary>Enter Support Mode (hidden in the menus) knows no support code, so a user stays a user.</summary>
        [Fact]
        public void SupportModeRefusesEveryCode()
        {
            using (MainWindow w = new MainWindow())
            {
                // Sets the fixture user's first DbScannerAdminLevel (the element's nearest Account
                // ancestor is that user) to 1, the level the test expects to survive the refused
                // code.
                w.Edit("DbLoginStore/DbLogin.xml", login => login.Descendants("DbScannerAdminLevel").First(l => l.Ancestors("Account").First().Attribute("name").Value == w.User).Value = "1");
                List<string> messages = new List<string>();
                int level = 0;
                w.Run(main =>
                    {
                        MainWindow.Command(main, "mniEnterSupportMode");
                        level = MainWindow.Field<int>(main, "m_adminLevel");
                    },
                    On("frmEnterSupportMode", f => { f.Controls.OfType<TextBox>().Single().Text = "support"; ((Button)f.AcceptButton).PerformClick(); }),
                    Answer(DialogResult.OK, messages),
                    On("frmEnterSupportMode", f => ((Button)f.CancelButton).PerformClick()));

                // Level 1 remains and exactly one message was shown, so the code was refused once
                // before the dialog was cancelled.
                Assert.Equal(1, level);
                Assert.Single(messages);
            }
        }
    }
}
