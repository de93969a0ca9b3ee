using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Security.Tests.DbAcquire;
using Xunit;

namespace Security.Tests.Profiles
{
    // DbScannerHelper's sign-in, servers and caches are statics: tests using them run one at a time.
    [CollectionDefinition("DbScanner statics", DisableParallelization = true)]
    public class ProfilesStaticsCollection
    {
    }

    /// <summary>
    /// admin signed in to Live through DbScannerHelper as the main window does it, with the DbArchive session
    /// connected, over copies of the stand-ins' sample stores; DbCapture is not connected (admin has no DbCapture
    /// rights in Live). The given profiles and document sets are put in admin's DbLogin data (local) or in Live's
    /// DbScanner configuration (global, IsGlobal set). Everything is put back on Dispose.
    /// </summary>
    internal sealed class SignedIn : IDisposable
    {
        private static readonly string[] Stores = { "DBLOGIN_STORE", "DBARCHIVE_STORE", "DBCAPTURE_STORE" };
        private readonly string root = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> oldStores = Stores.ToDictionary(s => s, Environment.GetEnvironmentVariable);

        public SignedIn(params object[] profilesAndSets)
        {
            string beside = Path.GetDirectoryName(typeof(DbScannerHelper).Assembly.Location);
            foreach (string store in Stores)
            {
                string name = store == "DBLOGIN_STORE" ? "DbLoginStore" : store == "DBARCHIVE_STORE" ? "DbArchiveStore" : "DbCaptureStore";
                foreach (string file in Directory.GetFiles(Path.Combine(beside, name), "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(root, name) + file.Substring(Path.Combine(beside, name).Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
                Environment.SetEnvironmentVariable(store, Path.Combine(root, name));
            }

            // The test host is no program DbLogin knows by name, so it is let into each environment by the
            // DbAuthorise node.
            XDocument login = XDocument.Load(LoginFile);
            foreach (XElement env in login.Descendants("USERDATA").Elements())
                env.Add(new XElement("DbAuthorise"));
            ScanProfiles local = new ScanProfiles(), global = new ScanProfiles();
            foreach (ScanProfile profile in profilesAndSets.OfType<ScanProfile>())
                (profile.IsGlobal ? global : local).Add(profile);
            DocumentSets localSets = new DocumentSets(), globalSets = new DocumentSets();
            foreach (DocumentSet set in profilesAndSets.OfType<DocumentSet>())
                (set.IsGlobal ? globalSets : localSets).Add(set);
            XElement user = login.Root.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").Element("USER").Element("USERDATA").Element("Live").Element("DbScanner");
            XElement config = login.Root.Elements("Environment").Single(e => (string)e.Attribute("name") == "Live").Descendants("CONFIGURATION").Single();
            config.Element("ScanProfiles").ReplaceWith(Xml(global, typeof(ScanProfiles)));
            if (local.Count > 0)
                user.Add(Xml(local, typeof(ScanProfiles)));
            if (localSets.Count > 0)
                user.Add(Xml(localSets, typeof(DocumentSets)));
            if (globalSets.Count > 0)
                config.Add(Xml(globalSets, typeof(DocumentSets)));
            login.Save(LoginFile);

            Assert.True(DbScannerHelper.DbLIAuthenticationProcess("localhost", "32000", "admin", "admin", false));
            Assert.True(DbScannerHelper.ConnectDbArchiveServer(false));
            DbScannerHelper.isConnectDbCapture = false;
            DbScannerHelper.m_CanAccessDbCapture = true;
            DbScannerHelper.Batches = new List<Batch>();
            // The program caches each document set list from its first load on; it starts with none.
            SetStatic("_localDocumentSetList", null);
            SetStatic("_globalDocumentSetList", null);
        }

        public string LoginFile
        {
            get { return Path.Combine(root, "DbLoginStore", "DbLogin.xml"); }
        }

        /// <summary>admin's own DbScanner data in Live, as stored now.</summary>
        public XElement User
        {
            get { return XDocument.Load(LoginFile).Root.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").Descendants("Live").Single().Element("DbScanner"); }
        }

        /// <summary>The DbScanner configuration every user of Live shares, as stored now.</summary>
        public XElement Global
        {
            get { return XDocument.Load(LoginFile).Root.Elements("Environment").Single(e => (string)e.Attribute("name") == "Live").Descendants("CONFIGURATION").Single(); }
        }

        /// <summary>Puts the given DbScanner data in Live in place of the sample's; none when empty.</summary>
        public void SetGlobalData(string xml)
        {
            XDocument login = XDocument.Load(LoginFile);
            XElement application = login.Root.Elements("Environment").Single(e => (string)e.Attribute("name") == "Live").Element("Application");
            application.RemoveNodes();
            if (xml != "")
                application.Add(XElement.Parse(xml));
            login.Save(LoginFile);
        }

        /// <summary>The names of the profiles (or sets) stored under the node.</summary>
        public static string[] Names(XElement data, string list)
        {
            XElement node = data.Element(list);
            return node == null ? new string[0] : node.Elements().Select(e => (string)e.Element(list == "ScanProfiles" ? "ProfileName" : "DocumentSetName")).ToArray();
        }

        public static void SetStatic(string field, object value)
        {
            typeof(DbScannerHelper).GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }

        public static object CallStatic(string method)
        {
            return typeof(DbScannerHelper).GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        /// <summary>Calls a form's event handler, as its button or menu does.</summary>
        public static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return AcquireUi.Find<T>(form, name);
        }

        /// <summary>The names and texts of the controls a user does not see whole: without a size, or not inside (to a pixel) each parent up to the form.</summary>
        public static string[] Hidden(params Control[] controls)
        {
            Func<Control, bool> shown = null;
            shown = c => c.Parent == null || (c.Width > 0 && c.Height > 0 && Rectangle.Inflate(c.Parent.ClientRectangle, 1, 1).Contains(c.Bounds) && shown(c.Parent));
            return controls.Where(c => !shown(c)).Select(c => c.Name + c.Text).ToArray();
        }

        /// <summary>A form's control field, for controls the form gives no name.</summary>
        public static T Get<T>(Form form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static XElement Xml(object list, Type type)
        {
            return XElement.Parse(DbScannerHelper.SerializeObject(list, type));
        }

        public void Dispose()
        {
            DbScannerHelper.m_dblilogon.EndSession();
            DbScannerHelper.isConnectDbCapture = true;
            DbScannerHelper.m_CanAccessDbCapture = true;
            foreach (KeyValuePair<string, string> store in oldStores)
                Environment.SetEnvironmentVariable(store.Key, store.Value);
            Directory.Delete(root, true);
        }
    }
}
