/*
 * Exercises sign-in and the account dialogs of DbLoginLib inside the test process, against a
 * per-test copy of the sample login store. The constructor copies the store into a unique temp
 * folder, adds a DbAuthorise node to every environment and points DBLOGIN_STORE at the copy;
 * Dispose clears the variable and deletes the folder. Tests connect a Session, then grant it
 * either silently with a user name and password or through dialogs. Answer drives the dialogs with
 * a Windows Forms timer that keeps ticking inside the modal loop, filling in and clicking whatever
 * form is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DbLoginLib;
using Infragistics.Win.UltraWinEditors;
using SyriRia;
using Xunit;

namespace Security.Tests.Login
{
    // The stand-in's session and store setting are process-wide and the dialogs are answered by looking at
    // every open form, so these tests run alone.
    [CollectionDefinition("Login", DisableParallelization = true)]
    public class LoginCollection
    {
    }

    /// <summary>
    /// Sign-in through DbLoginLib.Session as DbScanner does it, against the DbLogin stand-in working on its own
    /// copy of the sample store (admin/admin in Live and Test, user/user in Live, guest with no password).
    /// The dialogs are answered by a timer running inside their modal loop.
    /// </summary>
    [Collection("Login")]
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and store.
        /// </summary>
        private readonly string store = Path.Combine(Path.GetTempPath(), "LoginTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Receives the library's error text from every ref call in the test and serves as the
        /// assertion message, so it holds the last error.
        /// </summary>
        private string err = "";

        public LoginTests()
        {
            Directory.CreateDirectory(store);
            string sample = Path.Combine(Path.GetDirectoryName(typeof(DbLoginIf).Assembly.Location), "DbLoginStore", "DbLogin.xml");
            // Session grants a program its environments by its product name; this test host is none it knows,
            // so it looks for the DbAuthorise node, which each environment of the copy gets.
            XDocument copy = XDocument.Load(sample);
            // Every child of every USERDATA node is treated as an environment and gets the node.
            foreach (XElement env in copy.Descendants("USERDATA").Elements())
                env.Add(new XElement("DbAuthorise"));
            copy.Save(Path.Combine(store, "DbLogin.xml"));
            // The variable is process-wide and is set before any Session is created.
            Environment.SetEnvironmentVariable("DBLOGIN_STORE", store);
        }

        public void Dispose()
        {
            // Cleared before deleting so no later test finds a path to a missing folder.
            Environment.SetEnvironmentVariable("DBLOGIN_STORE", null);
            Directory.Delete(store, true);
        }

        // Connects as DbScannerHelper.DbLIAuthenticationProcess does.
        private Session Connect()
        {
            Session session = new Session();
            // Asserting here makes a failed connection stop the test with the library's error
            // text.
            Assert.True(session.Connect("localhost", "32000", 1542u, 771u, ref err), err);
            return session;
        }

        private Session SignIn(string username, string password)
        {
            Session session = Connect();
            // No SID and false ask for a silent grant with the given credentials; SignInByDialog
            // passes empty credentials and true to get the dialog instead.
            Assert.True(session.GrantSession(username, password, null, false, ref err), err);
            return session;
        }

        // Calls answer(form) for each visible open form, every 100 ms, until disposed; a form it fails on
        // is closed, so a test fails instead of waiting.
        private static IDisposable Answer(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
            // ShowDialog or a library dialog blocks the test.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The list is snapshotted first because answering can close forms and change
                // OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    try
                    {
                        answer(form);
                    }
                    catch (Exception)
                    {
                        // Closing the form on any exception ends the modal loop, so a wrong
                        // control name fails the test instead of hanging it.
                        form.Close();
                    }
                }
            };
            timer.Start();
            // Disposing a Windows Forms timer stops it, so the using blocks end the answering once
            // the dialog returns.
            return timer;
        }

        // Sets a flag (locked, mustChange) of an account in the store copy.
        private void SetFlag(string account, string flag)
        {
            string file = Path.Combine(store, "DbLogin.xml");
            XDocument doc = XDocument.Load(file);
            // First throws if the account is missing; the flag is set to "1".
            doc.Root.Elements("Account").First(a => (string)a.Attribute("name") == account).SetAttributeValue(flag, "1");
            doc.Save(file);
        }

        // Signs in through the login dialog as DbScannerHelper.DbLIAuthenticationProcess() does.
        private bool SignInByDialog(Session session, string username, string password, Action<Form> answerOthers)
        {
            using (Answer(form =>
            {
                LoginForm login = form as LoginForm;
                // Forms other than the login dialog, such as message boxes or password changes, go
                // to the caller's handler.
                if (login == null)
                {
                    answerOthers(form);
                    return;
                }
                login.UserName = username;
                login.Password = password;
                // Clicking the accept button submits the dialog as a user would.
                login.AcceptButton.PerformClick();
            }))
            {
                // The timer keeps answering until GrantSession returns, then the using stops it.
                return session.GrantSession("", "", null, true, ref err);
            }
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls; a missing name throws on [0], which inside Answer
            // closes the form.
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SignsInSilentlyWithUserAndPassword()
        {
            Session session = SignIn("admin", "admin");

            Assert.False(session.IsGuestUser());
            Assert.Equal("admin", session.GetUserName());
            Assert.Equal("Live", session.GetCurEvn());
            int port = 0;
            // The DbArchive write server of the current environment is localhost on port 31417.
            Assert.Equal("localhost", DbLoginIf.FindServer(session.GetCurEvn(), "DbArchive", "Write", ref port));
            Assert.Equal(31417, port);
        }

        [Fact]
        public void SignsInThroughTheLoginDialog()
        {
            // Internal accounts only: the Windows sign-in is refused, so the dialog asks.
            Session session = Connect();

            // Any other form is closed, so only the login dialog is answered.
            Assert.True(SignInByDialog(session, "user", "user", form => form.Close()), err);
            Assert.Equal("user", session.GetUserName());
            // A successful dialog sign-in yields a non-empty session id.
            Assert.NotEqual("", session.GetSID());
        }

        [Fact]
        public void RefusesAWrongPasswordWithTheCodesOwnMessage()
        {
            Session session = Connect();
            // Counts login dialogs: the first gets the wrong password and the second is cancelled,
            // which lets GrantSession return.
            int shown = 0;
            List<string> messages = new List<string>();
            bool ok;
            using (Answer(form =>
            {
                LoginForm login = form as LoginForm;
                if (login == null)
                {
                    // The message box: its text, then close it.
                    messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.Close();
                }
                else if (shown++ == 0)
                {
                    login.UserName = "admin";
                    login.Password = "wrong";
                    login.AcceptButton.PerformClick();
                }
                else
                {
                    login.CancelButton.PerformClick();
                }
            }))
            {
                ok = session.GrantSession("", "", null, true, ref err);
            }

            Assert.False(ok);
            // Exactly one message box was shown, with this text.
            Assert.Equal(new[] { "User name/password authentication failed." }, messages);
        }

        [Fact]
        public void RefusesALockedAccount()
        {
            SetFlag("user", "locked");

            Assert.False(SignInByDialog(Connect(), "user", "user", form => form.Close()));
            // A locked account reports its reason through err.
            Assert.Equal("Your account is locked, contact administrator", err);
        }

        [Fact]
        public void AsksForANewPasswordWhenItMustBeChanged()
        {
            SetFlag("user", "mustChange");
            Session session = Connect();

            // Yes to the question, then the new password.
            Assert.True(SignInByDialog(session, "user", "user", form =>
            {
                if (form is frmChangePassword)
                {
                    Find<TextBox>(form, "txtOldPassword").Text = "user";
                    Find<TextBox>(form, "txtNewPassword").Text = "secret";
                    Find<TextBox>(form, "txtConfirmPassword").Text = "secret";
                    form.AcceptButton.PerformClick();
                }
                else
                    form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
            }), err);
            Assert.Equal("user", session.GetUserName());
            session.EndSession();
            // Ending the session and signing in with the new password proves the change was
            // stored.
            SignIn("user", "secret");
        }

        [Fact]
        public void ReadsUserDataLargerThanTheFirstBuffer()
        {
            // DbScanner keeps its profiles in the user's data; past 32000 characters the server answers 13
            // with the size needed and Session asks again.
            Session session = SignIn("admin", "admin");
            // The user data of 40000 characters goes into the DbScanner branch in Live; 0 is the
            // success code.
            Assert.Equal(0, DbLoginIf.DbCSSetCurUserAppBranchXML("Live", "DbScanner", "ScanProfiles", 1, "<ScanProfiles>" + new string('x', 40000) + "</ScanProfiles>"));
            session.EndSession();

            // Signing in again must read the large data back without failing.
            SignIn("admin", "admin");
        }

        [Fact]
        public void DetectsAGuestUser()
        {
            Assert.True(SignIn("guest", "").IsGuestUser());
        }

        [Fact]
        public void ChangesThePassword()
        {
            Session session = SignIn("user", "user");
            // The dialog reads the user name and the current language from this table.
            frmChangePassword dialog = new frmChangePassword(new Hashtable { { "UserName", session.GetUserName() }, { "CurrLanguage", "" } });
            using (Answer(form =>
            {
                Find<TextBox>(form, "txtOldPassword").Text = "user";
                Find<TextBox>(form, "txtNewPassword").Text = "secret";
                Find<TextBox>(form, "txtConfirmPassword").Text = "secret";
                form.AcceptButton.PerformClick();
            }))
            {
                // ShowDialog blocks; the timer fills the three boxes and accepts.
                dialog.ShowDialog();
            }
            session.EndSession();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // The old password is refused after the change.
            Assert.False(Connect().GrantSession("user", "user", null, false, ref err));
            SignIn("user", "secret");
        }

        [Fact]
        public void ChangesTheEnvironment()
        {
            Session session = SignIn("admin", "admin");
            frmChangeEnvironment dialog = new frmChangeEnvironment(new Hashtable
            {
                { "UserName", session.GetUserName() }, { "CurrEnv", session.GetCurEvn() }, { "DefaultEnv", session.GetCurDefaultEnv() },
                { "AppName", "DbArchive" }, { "CurrLanguage", "" }
            });
            string changedTo = null;
            // The dialog raises this event with the chosen environment's name.
            dialog.changeEnvironment += name => changedTo = name;
            using (Answer(form =>
            {
                // Sets the combo's value directly instead of opening its list.
                Find<UltraComboEditor>(form, "cboEnvironment").Value = "Test";
                form.AcceptButton.PerformClick();
            }))
            {
                dialog.ShowDialog();
            }

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("Test", changedTo);
            // The session itself moved to Test, not only the event.
            Assert.Equal("Test", session.GetCurEvn());
        }

        [Fact]
        public void ChangesTheLanguage()
        {
            Session session = SignIn("admin", "admin");
            frmChangeLanguage dialog = new frmChangeLanguage(new Hashtable
            {
                { "UserName", session.GetUserName() }, { "EnvName", "Live" }, { "CurrLanguage", "" },
                { "DefaultLanguage", session.GetCurLanguage("Live") }, { "LanguageList", "en-GB^English,fr-FR^Français" }
            });
            string changedTo = null;
            dialog.changeLanguage += name => changedTo = name;
            using (Answer(form =>
            {
                Find<UltraComboEditor>(form, "cboLanguage").Value = "fr-FR";
                // Ticking the box makes the choice the default, which GetCurLanguage then reports
                // for Live.
                Find<CheckBox>(form, "chkSetDefault").Checked = true;
                form.AcceptButton.PerformClick();
            }))
            {
                dialog.ShowDialog();
            }

            Assert.Equal("fr-FR", changedTo);
            Assert.Equal("fr-FR", session.GetCurLanguage("Live"));
        }

        [Fact]
        public void ShowsTheCurrentStatus()
        {
            Session session = SignIn("admin", "admin");
            string env = session.GetCurEvn();
            frmCurrentStatus dialog = new frmCurrentStatus(new Hashtable
            {
                { "UserName", session.GetUserName() }, { "CurEnvName", env }, { "DefaultEnvName", session.GetCurDefaultEnv() },
                { "CurrLanguage", "" }, { "DefaultLanguage", session.GetCurLanguage(env) }
            });
            List<string> texts = new List<string>();
            using (Answer(form =>
            {
                // The label texts are read before accepting, while the dialog is still open.
                foreach (string name in new[] { "lblLoggedIn", "lblCurrEnv", "lblDefaultLanguage" })
                    texts.Add(Find<Label>(form, name).Text);
                form.AcceptButton.PerformClick();
            }))
            {
                dialog.ShowDialog();
            }

            // The code en-GB is shown as its culture's display name.
            Assert.Equal(new[] { "You are logged in as admin", "Your current environment is Live", "Your default language is English (United Kingdom)" }, texts);
        }

        [Fact]
        public void EndingTheSessionClosesItsSid()
        {
            // Only the SID is kept; the first session is never ended in this test.
            string sid = SignIn("admin", "admin").GetSID();
            // Another program joins the open session by its SID, then ends it.
            Session joined = Connect();
            // No credentials and the SID: joining an open session instead of signing in.
            Assert.True(joined.GrantSession("", "", sid, false, ref err), err);
            Assert.Equal("admin", joined.GetUserName());
            joined.EndSession();

            // After EndSession the same SID can no longer be joined.
            Assert.False(Connect().GrantSession("", "", sid, false, ref err));
        }
    }
}
