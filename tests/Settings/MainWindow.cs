using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Microsoft.Win32;
using Security.Tests.DbAcquire;
using Xunit;

namespace Security.Tests.Settings
{
    /// <summary>
    /// DbScanner's main window in this process, signed in as the program signs in, over copies of the stand-ins'
    /// sample stores. The sample admin is renamed to a name of its own, so the files and settings the window
    /// keeps (its registry key, which the helper's DbScannerSetting names, and the layout files in the temp
    /// folder) are this fixture's alone; its one scan source goes to the program's scan sources folder and is
    /// removed again.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "DbScannerSettings_" + Guid.NewGuid().ToString("N"));
        public readonly string User = "st" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly string Source;
        private readonly string oldSetting = DbScannerHelper.DbScannerSetting;
        private readonly string oldPaper = Environment.GetEnvironmentVariable("SCANNER_PAPER_DIR");
        private static readonly string[] Stores = { "DbLogin", "DbArchive", "DbCapture" };
        private readonly string[] oldStores = Stores.Select(s => Environment.GetEnvironmentVariable(s.ToUpper() + "_STORE")).ToArray();

        public MainWindow()
        {
            string beside = Path.GetDirectoryName(typeof(frmMain).Assembly.Location);
            foreach (string store in Stores)
            {
                foreach (string file in Directory.GetFiles(Path.Combine(beside, store + "Store"), "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(Root, store + "Store") + file.Substring(Path.Combine(beside, store + "Store").Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
                Environment.SetEnvironmentVariable(store.ToUpper() + "_STORE", Path.Combine(Root, store + "Store"));
            }
            // The test host is no program DbLogin knows by name, so it is granted the environments with a
            // DbAuthorise node.
            Edit("DbLoginStore/DbLogin.xml", login =>
            {
                login.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").SetAttributeValue("name", User);
                foreach (XElement env in login.Descendants("USERDATA").Elements())
                    env.Add(new XElement("DbAuthorise"));
            });
            Edit("DbArchiveStore/Archive.xml", archive => archive.Elements("User").Single(u => (string)u.Attribute("login") == "admin").SetAttributeValue("login", User));

            DbScannerHelper.DbScannerSetting = @"HKEY_CURRENT_USER\Software\Version One\" + User;
            foreach (string name in new[] { "BatchScanningFolder", "BatchDeletedFolder", "BatchExportToDbArchiveFolder", "BatchExportToDbCaptureFolder",
                "BatchExportedToDbArchiveFolder", "BatchExportedToDbCaptureFolder", "DeferredExportFolder", "DefaultFileImportFolder" })
                Registry.SetValue(DbScannerHelper.DbScannerSetting, name, Directory.CreateDirectory(Path.Combine(Root, name)).FullName);
            Registry.SetValue(DbScannerHelper.DbScannerSetting, "FirstTimeInvoked", 1);
            Registry.SetValue(DbScannerHelper.DbScannerSetting, "Release2", 1);

            // A TWAIN source, fed from the paper folder.
            Source = Directory.CreateDirectory(Path.Combine(DbScannerHelper.SourceFolder, User)).FullName;
            File.WriteAllText(Path.Combine(Source, "ScanSource.xml"), "<AcqSource><Name>" + User + "</Name><AcquistionType>DbTWAIN</AcquistionType></AcqSource>");
            File.WriteAllText(Path.Combine(Source, "DbTWAIN.xml"), "<TWAINProps><DeviceDriverName>" + TwainLib.Twain.SourceName +
                "</DeviceDriverName><PixelType>BITONAL</PixelType><Resolution>300</Resolution><FeederEnabled>true</FeederEnabled></TWAINProps>");
            Environment.SetEnvironmentVariable("SCANNER_PAPER_DIR", Directory.CreateDirectory(Path.Combine(Root, "Paper")).FullName);
        }

        public void Edit(string file, Action<XElement> edit)
        {
            XDocument doc = XDocument.Load(Path.Combine(Root, file));
            edit(doc.Root);
            doc.Save(Path.Combine(Root, file));
        }

        /// <summary>Adds a local scan profile of the signed-in user in the environment, as the program keeps it.</summary>
        public void Profile(ScanProfile profile, string environment = "Live")
        {
            XElement stored = XElement.Parse(DbScannerHelper.SerializeObject(new ScanProfiles { profile }, typeof(ScanProfiles)));
            Edit("DbLoginStore/DbLogin.xml", login => login.Elements("Account").Single(a => (string)a.Attribute("name") == User)
                .Element("USER").Element("USERDATA").Element(environment).Element("DbScanner").Add(new XElement("ScanProfiles", stored.Elements())));
        }

        /// <summary>An Indeterminate profile scanning from the fixture's source.</summary>
        public ScanProfile NewProfile(string name)
        {
            return new ScanProfile
            {
                ProfileId = Guid.NewGuid().ToString("N"), ProfileName = name, DefaultScanSource = User,
                Destination = DestinationType.Indeterminate, TagValidation = TagValidationType.None,
                Tables = new List<DestinationTable> { new DestinationTable { TableName = "Indeterminate", Fields = new List<DestinationField>() } }
            };
        }

        public XElement Login
        {
            get { return XDocument.Load(Path.Combine(Root, "DbLoginStore", "DbLogin.xml")).Root; }
        }

        /// <summary>
        /// Opens the main window and signs in (as the program does with a user and password given), runs act on
        /// it, then closes it, while the dialogs are answered by the steps (see AcquireUi).
        /// </summary>
        public void Run(Action<frmMain> act, params AcquireUi.Step[] steps)
        {
            AcquireUi.Run(() =>
            {
                using (frmMain main = new frmMain { servername = "localhost", serverport = "32000", userlogin = User, userpassword = "admin" })
                {
                    bool shown = false;
                    main.Shown += delegate { shown = true; };
                    main.Show();
                    while (!shown)
                        Application.DoEvents();
                    act(main);
                    if (!main.IsDisposed)
                        main.Close();
                }
                // Hands the closed window's removal to the X server before this thread ends.
                Application.DoEvents();
            }, steps);
        }

        /// <summary>
        /// Clicks a command of the main menu by its captions, as a user opens the menus and clicks it; each
        /// step must be shown and enabled.
        /// </summary>
        public static void Menu(frmMain main, params string[] path)
        {
            ToolStripItemCollection items = main.MainMenuStrip.Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                item = items.Cast<ToolStripItem>().Single(i => i.Text.Replace("&", "").Trim() == text);
                ToolStripDropDownItem menu = item as ToolStripDropDownItem;
                if (menu != null)
                {
                    menu.ShowDropDown();
                    items = menu.DropDownItems;
                }
                Assert.True(item.Available && item.Enabled, text + " is not offered");
            }
            ((ToolStripDropDownItem)main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text.Replace("&", "") == path[0])).HideDropDown();
            item.PerformClick();
        }

        /// <summary>A toolbar or menu command, as the window's tool click hands it on (for commands the menus hide).</summary>
        public static void Command(frmMain main, string key)
        {
            typeof(frmMain).GetMethod("ExecuteCommand", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { key });
        }

        public static T Field<T>(frmMain main, string name)
        {
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(main);
        }

        public void Dispose()
        {
            DbScannerHelper.DbScannerSetting = oldSetting;
            for (int i = 0; i < Stores.Length; i++)
                Environment.SetEnvironmentVariable(Stores[i].ToUpper() + "_STORE", oldStores[i]);
            Environment.SetEnvironmentVariable("SCANNER_PAPER_DIR", oldPaper);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Version One\" + User, false);
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), User + "*_*Settings"))
                File.Delete(file);
            Directory.Delete(Source, true);
            Directory.Delete(Root, true);
        }
    }
}
