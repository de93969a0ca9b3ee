/*
 * Drives the Help and File commands tied to the signed-in user: changing user, password,
 * environment and language, the status, About and help windows, and Exit. Each test builds a
 * MainWindow fixture and may first edit the copied DbLogin or archive XML. It then runs the menu
 * command with dialog steps and checks the window title, the status bar panels, DbScannerHelper
 * statics or the stored XML. The Exit test runs in a separate application domain, so ending the
 * message loops there cannot stop the other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DbLoginLib;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using Microsoft.Win32;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Settings
{
    /// <summary>The main window's Help menu jobs for the signed-in user: the command path behind the DbLogin dialogs.</summary>
    [Collection("DbScanner statics")]
    public class UserTests
    {
        /// <summary>
        /// Reads a status bar panel's text through the private statusBar field; these tests use
        /// panel 0 for the environment and panel 1 for the last notice.
        /// </summary>
        private static string Status(frmMain main, int panel)
        {
            return MainWindow.Field<UltraStatusBar>(main, "statusBar").Panels[panel].Text;
        }

        /// <summary>
        /// Change User signs in a second account, cloned from the fixture's user, and the window
        /// takes on that account's level.
        /// </summary>
        [Fact]
        public void ChangeUserSignsInAnotherUserAtTheirLevel()
        {
            using (MainWindow w = new MainWindow())
            {
                // Starts with the fixture's user name, so Dispose's temp file pattern (User +
                // "*_*Settings") also matches files saved for this account.
                string other = w.User + "b";
                w.Edit("DbLoginStore/DbLogin.xml", login =>
                {
                    // The XElement copy constructor makes a deep copy, so the fixture's own
                    // account stays unchanged.
                    XElement account = new XElement(login.Elements("Account").Single(a => (string)a.Attribute("name") == w.User));
                    account.SetAttributeValue("name", other);
                    account.SetAttributeValue("password", "other");
                    // Level 1 is the level the test expects to show as User Mode in the window
                    // title.
                    account.Descendants("DbScannerAdminLevel").First().Value = "1";
                    login.Add(account);
                });
                // Gives the archive's "scanner" user the new login, so the archive can connect for
                // the second account.
                w.Edit("DbArchiveStore/Archive.xml", archive => archive.Elements("User").Single(u => (string)u.Attribute("name") == "scanner").SetAttributeValue("login", other));
                string title = null, status = null;
                w.Run(main =>
                    {
                        MainWindow.Menu(main, "Help", "Change User");
                        title = main.Text;
                        status = Status(main, 1);
                    },
                    On("LoginForm", f => { ((LoginForm)f).UserName = other; ((LoginForm)f).Password = "other"; f.AcceptButton.PerformClick(); }));

                // After the sign-in, the title, the status notice, the helper's user name and the
                // archive connection are all expected to follow the new account.
                Assert.Equal("DbScanner - User Mode", title);
                Assert.Equal("New user", status);
                Assert.Equal(other, DbScannerHelper.m_username);
                Assert.True(DbScannerHelper.isConnectDbArchive);
            }
        }

        /// <summary>Change Password (hidden in the menus) changes the signed-in user's DbLogin password.</summary>
        [Fact]
        public void ChangePasswordChangesTheUsersPassword()
        {
            using (MainWindow w = new MainWindow())
            {
                w.Run(main => MainWindow.Command(main, "mniChangePassword"),
                    On("frmChangePassword", f =>
                    {
                        // The old password is "admin" because Run signs the fixture's user in with
                        // that password.
                        Find<TextBox>(f, "txtOldPassword").Text = "admin";
                        Find<TextBox>(f, "txtNewPassword").Text = "secret";
                        Find<TextBox>(f, "txtConfirmPassword").Text = "secret";
                        f.AcceptButton.PerformClick();
                    }));

                // Login reloads the file from disk on each read, so this sees what the program
                // saved.
                Assert.Equal("secret", (string)w.Login.Elements("Account").Single(a => (string)a.Attribute("name") == w.User).Attribute("password"));
            }
        }

        /// <summary>Change Environment reconnects the servers of the new environment and loads its profiles.</summary>
        [Fact]
        public void ChangeEnvironmentMovesTheWindowToTheOtherEnvironment()
        {
            using (MainWindow w = new MainWindow())
            {
                // With the default argument, the profile is stored only under the Live
                // environment.
                w.Profile(w.NewProfile("Live only"));
                // The user has no DbCapture rights in Test here.
                w.Edit("DbLoginStore/DbLogin.xml", login =>
                    login.Elements("Account").Single(a => (string)a.Attribute("name") == w.User).Descendants("Test").Elements("DbCapture").Remove());
                // after starts at -1, so the assertion that it is 0 fails if the action never
                // reaches the second count.
                int before = 0, after = -1;
                string environment = null;
                w.Run(main =>
                    {
                        // Counted after the sign-in to Live, where the one added profile is
                        // expected.
                        before = MainWindow.Field<ScanProfiles>(main, "m_ProfileList").Count;
                        MainWindow.Menu(main, "Help", "Change Environment");
                        // Expected to be 0 because the profile exists only under Live.
                        after = MainWindow.Field<ScanProfiles>(main, "m_ProfileList").Count;
                        environment = Status(main, 0);
                    },
                    On("frmChangeEnvironment", f => { Find<UltraComboEditor>(f, "cboEnvironment").Value = "Test"; f.AcceptButton.PerformClick(); }));

                Assert.Equal("Test", environment);
                Assert.Equal("Test", DbScannerHelper.m_currEnvironment);
                // The archive is expected to connect again for Test, although DbCapture rights
                // were removed there.
                Assert.True(DbScannerHelper.isConnectDbArchive);
                Assert.Equal(1, before);
                Assert.Equal(0, after);
            }
        }

        /// <summary>
        /// An empty combo value selects the Windows default language, as the status notice reports.
        /// </summary>
        [Fact]
        public void ChangeLanguageReportsTheNewLanguage()
        {
            using (MainWindow w = new MainWindow())
            {
                string status = null;
                w.Run(main =>
                    {
                        MainWindow.Menu(main, "Help", "Change Language");
                        status = Status(main, 1);
                    },
                    On("frmChangeLanguage", f => { Find<UltraComboEditor>(f, "cboLanguage").Value = ""; f.AcceptButton.PerformClick(); }));

                Assert.Equal("New language - Use Windows default", status);
            }
        }

        /// <summary>
        /// Current Status, About and Contents are opened in that order, matching the order of the
        /// steps below.
        /// </summary>
        [Fact]
        public void CurrentStatusAboutAndHelpShowTheirWindows()
        {
            using (MainWindow w = new MainWindow())
            {
                List<string> texts = new List<string>();
                w.Run(main =>
                    {
                        MainWindow.Menu(main, "Help", "Current Status");
                        MainWindow.Menu(main, "Help", "About");
                        MainWindow.Menu(main, "Help", "Contents");
                    },
                    On("frmCurrentStatus", f => { texts.Add(Find<Label>(f, "lblLoggedIn").Text + "/" + Find<Label>(f, "lblCurrEnv").Text); f.AcceptButton.PerformClick(); }),
                    On("frmAboutBox", f => { texts.Add(Find<TextBox>(f, "textBoxDescription").Text); Click(f, "btnOK"); }),
                    Answer(DialogResult.OK, texts));

                // The first entry joins the logged-in label and the environment label with a
                // slash.
                Assert.Equal("You are logged in as " + w.User + "/Your current environment is Live", texts[0]);
                // The About text is expected to end with the program's scan sources folder.
                Assert.EndsWith("ScanSources:" + DbScannerHelper.SourceFolder, texts[1]);
                Assert.Equal(3, texts.Count);	// the help file is not installed
            }
        }

        /// <summary>
        /// File › Exit ends the program: the window saves its settings and ends the DbLogin session. It runs in an
        /// application domain of its own, as Application.Exit ends every message loop of its domain.
        /// </summary>
        [Fact]
        public void ExitSavesTheSettingsAndEndsTheSession()
        {
            // The new domain reuses the current setup information, so it finds the same
            // assemblies.
            AppDomain domain = AppDomain.CreateDomain("Exit", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Exit is static, so DoCallBack can run it in the other domain without serializing
                // a target object.
                domain.DoCallBack(Exit);
            }
            finally
            {
                // Unloaded in finally, so the domain is removed even when an assertion inside it
                // fails.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Runs inside the separate domain, so the DbScannerHelper statics set here belong to that
        /// domain alone.
        /// </summary>
        private static void Exit()
        {
            using (MainWindow w = new MainWindow())
            {
                bool closed = false;
                w.Run(main =>
                {
                    MainWindow.Menu(main, "File", "Exit");
                    // Read right after the click; because the window is already disposed, Run
                    // skips its own Close.
                    closed = main.IsDisposed;
                });

                Assert.True(closed);
                // No Session element remains, so the DbLogin session was ended.
                Assert.Empty(w.Login.Elements("Session"));
                // The window width being in the registry shows that the settings were saved on
                // exit.
                Assert.NotNull(Registry.GetValue(DbScannerHelper.DbScannerSetting, "Width", null));
            }
        }
    }
}
