using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Win32;
using Security.Tests.DbAcquire;

namespace Security.Tests.Scanning
{
    /// <summary>
    /// The main window as an operator signed in as admin sees it: the stand-ins' stores copied into a temp folder,
    /// the scanner's settings (batch folders, the profile and source of Scan Source 1) in its registry key, the
    /// given profiles (a default scan source given as a kind) and document sets in admin's DbLogin data, a scan
    /// source of each kind ("Import", "Kofax", "Twain", with the tag of this run in their names) in the program's
    /// sources folder, and the simulated scanners' paper. Registry values and environment variables are put back
    /// and the sources removed on Dispose. The window is driven on the UI thread of AcquireUi.Run.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        private const string Settings = @"HKEY_CURRENT_USER\Software\Version One\DbScanner";
        private static readonly string[] Runtime = {
            @"HKEY_CLASSES_ROOT\CLSID\{84BCAF04-5BB5-11CF-96D7-00AA004A32FB}\InprocServer32",
            @"HKEY_CLASSES_ROOT\CLSID\{FACE0300-0008-11CF-AFBE-00AA006B77CB}\InprocServer32" };

        public readonly string Root = Path.Combine(Path.GetTempPath(), "scanning-" + Guid.NewGuid().ToString("N"));
        public readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly List<Action> restore = new List<Action>();
        private readonly List<string> sources = new List<string>();
        public frmMain Form;

        public MainWindow(string source, params object[] profilesAndSets)
        {
            string beside = Path.GetDirectoryName(typeof(DbScannerHelper).Assembly.Location);
            Copy(Path.Combine(beside, "DbLoginStore"), Path.Combine(Root, "login"));
            Copy(Path.Combine(beside, "DbArchiveStore"), Path.Combine(Root, "archive"));
            Environment("DBLOGIN_STORE", Path.Combine(Root, "login"));
            Environment("DBARCHIVE_STORE", Path.Combine(Root, "archive"));
            Environment("DBCAPTURE_STORE", Path.Combine(beside, "DbCaptureStore"));
            // The document sets are read once a run; this one starts with its own.
            typeof(DbScannerHelper).GetField("_localDocumentSetList", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Environment("SCANNER_PAPER_DIR", Directory.CreateDirectory(Paper).FullName);
            Directory.CreateDirectory(Import);

            // Profiles and document sets as the program keeps them: in the user's DbLogin data.
            XDocument login = XDocument.Load(Path.Combine(Root, "login", "DbLogin.xml"));
            XElement data = login.Root.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").Descendants("Live").First().Element("DbScanner");
            ScanProfiles profiles = new ScanProfiles();
            profiles.AddRange(profilesAndSets.OfType<ScanProfile>());
            foreach (ScanProfile profile in profiles.Where(p => !string.IsNullOrEmpty(p.DefaultScanSource)))
                profile.DefaultScanSource = Source(profile.DefaultScanSource);
            data.Add(Xml(DbScannerHelper.SerializeObject(profiles, typeof(ScanProfiles))));
            DocumentSets sets = new DocumentSets();
            sets.AddRange(profilesAndSets.OfType<DocumentSet>());
            data.Add(Xml(DbScannerHelper.SerializeObject(sets, typeof(DocumentSets))));
            // The test host is no DbScanner.exe: DbLogin lets a program it does not know run where the user has
            // DbAuthorise data.
            data.Parent.Add(new XElement("DbAuthorise"));
            login.Save(Path.Combine(Root, "login", "DbLogin.xml"));

            // The keys the program writes its settings to, put back whole afterwards.
            foreach (string key in new[] { @"Software\Version One\DbScanner", @"Software\ElviRa\DbScanner\ViewBatch", @"Software\ElviRa\DbScanner\AutoValidate",
                @"Software\Northwind Imaging\DbScanner\ViewBatchReport", @"Software\Northwind Imaging\DbScanner\TagDefaults" })
                Keep(key);
            foreach (string name in new[] { "BatchScanningFolder", "BatchDeletedFolder", "BatchExportToDbArchiveFolder", "BatchExportToDbCaptureFolder",
                "BatchExportedToDbArchiveFolder", "BatchExportedToDbCaptureFolder", "DeferredExportFolder", "DefaultFileImportFolder" })
                Registry.SetValue(Settings, name, Directory.CreateDirectory(Path.Combine(Root, name)).FullName);
            Registry.SetValue(Settings, "FirstTimeInvoked", 1);
            Registry.SetValue(Settings, "NextBatchNumber", 7);
            Registry.SetValue(Settings, "Release2", 1);
            foreach (string name in new[] { "admin_ScanProfile1", "admin_DefaultScanProfile" })
                Registry.SetValue(Settings, name, profilesAndSets.OfType<ScanProfile>().First().ProfileName);
            foreach (string name in new[] { "admin_ScanSource1", "admin_DefaultScanSource" })
                Registry.SetValue(Settings, name, Source(source));
            foreach (string key in Runtime)
                Value(key, "", System.Type.GetType(AxKScanLib.AxKScan.DeviceType, true).Assembly.Location);
            Value(AcquireSetup.Settings, "ABBYYDir", null);
            Value(AcquireSetup.Settings, "BlackIce1D", "1");

            // A source of each kind, reading barcodes (Code 39) where the device does not.
            const string barcodes = "<BIBarcodeProps><BarcodeModuleEnabled>true</BarcodeModuleEnabled><BarcodeType>2</BarcodeType></BIBarcodeProps>";
            AddSource("Import", "DbFileImport", "<FileImport>True</FileImport><FileImportSource>" + Import + "</FileImportSource><ProgressDisplay>false</ProgressDisplay>",
                "DbFileImport.xml", "<FileImportProps><PixelType>BITONAL</PixelType><SortMode>FILENAME</SortMode></FileImportProps>", "BIBarcodes.xml", barcodes);
            AddSource("Kofax", "Kofax", "<KofaxChannelName>" + Kofax.KScanDevice.ScannerChannel + "</KofaxChannelName>");
            AddSource("Twain", "DbTWAIN", "", "DbTWAIN.xml", "<TWAINProps><DeviceDriverName>" + TwainLib.Twain.SourceName +
                "</DeviceDriverName><PixelType>BITONAL</PixelType><Resolution>300</Resolution><FeederEnabled>true</FeederEnabled></TWAINProps>", "BIBarcodes.xml", barcodes);
        }

        public string Paper { get { return Path.Combine(Root, "paper") + Path.DirectorySeparatorChar; } }
        public string Import { get { return Path.Combine(Root, "import") + Path.DirectorySeparatorChar; } }
        public string Batches { get { return Path.Combine(Root, "BatchScanningFolder"); } }

        /// <summary>The name of this run's source of the given kind.</summary>
        public string Source(string kind)
        {
            return kind + " " + Tag;
        }

        private void AddSource(string kind, string type, string extra, params string[] files)
        {
            string dir = Path.Combine(DbScannerHelper.SourceFolder, "Scanning-" + Tag + "-" + kind);
            sources.Add(dir);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "ScanSource.xml"), "<AcqSource><Name>" + Source(kind) + "</Name><AcquistionType>" + type + "</AcquistionType>" + extra + "</AcqSource>");
            for (int i = 0; i + 1 < files.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
        }

        /// <summary>
        /// Lays sides in the folder (the feeder: Paper, or the Import folder), in place of what was there: each a
        /// Code 39 text, or null for a blank side, as a numbered bitonal TIFF file of 200 dpi.
        /// </summary>
        public static void Feed(string folder, params string[] sides)
        {
            foreach (string file in Directory.GetFiles(folder))
                File.Delete(file);
            for (int i = 0; i < sides.Length; i++)
                using (Bitmap page = AcquireSetup.Page(sides[i]))
                {
                    page.SetResolution(200, 200);
                    DbAcqCommon.ImageHandler.SaveTIFF(page, Path.Combine(folder, i.ToString("D3") + ".tif"), System.Drawing.Imaging.EncoderValue.CompressionCCITT4);
                }
        }

        /// <summary>The Code 39 text of an image in a batch folder.</summary>
        public string Code(string batch, string file)
        {
            using (Bitmap image = new Bitmap(Path.Combine(Batches, batch, file)))
            {
                ZXing.Result result = new ZXing.BarcodeReader().Decode(image);
                return result == null ? null : result.Text;
            }
        }

        /// <summary>Answers a message box with the given button, keeping "caption: text" in messages.</summary>
        public static AcquireUi.Step Answer(System.Windows.Forms.DialogResult result, List<string> messages)
        {
            return AcquireUi.On("MessageBoxForm", f =>
            {
                messages.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                f.DialogResult = result;
            });
        }

        /// <summary>Signs in as admin and runs the program's start-up (the window's Shown handler).</summary>
        public frmMain Start()
        {
            Form = new frmMain { userlogin = "admin", userpassword = "admin", servername = "localhost", serverport = "32000" };
            Form.Show();
            Call("frmMain_Shown", Form, EventArgs.Empty);
            return Form;
        }

        /// <summary>Clicks the row of a batch, document or page in the batch list (the first, for a page shown by side).</summary>
        public void Select(object item)
        {
            Click(row => ((System.Data.DataRowView)row.ListObject)["ReferObject"] == item);
        }

        /// <summary>Clicks the row of the first item, then Ctrl+clicks the rows of the others.</summary>
        public void Select(object item, params object[] more)
        {
            Select(item);
            UltraGrid grid = Get<UltraGrid>("gridMain");
            foreach (object other in more)
                grid.Selected.Rows.Add(Row(row => ((System.Data.DataRowView)row.ListObject)["ReferObject"] == other));
            Call("gridMain_AfterSelectChange", grid, new AfterSelectChangeEventArgs());
        }

        /// <summary>Clicks the first row of the batch list with the given name (at any level).</summary>
        public void Select(string name)
        {
            Click(row => row.Cells["Name"].Text == name);
        }

        /// <summary>A click on a row: the grid makes it the active and selected row and raises its events.</summary>
        private void Click(Func<UltraGridRow, bool> which)
        {
            UltraGrid grid = Get<UltraGrid>("gridMain");
            UltraGridRow row = Row(which);
            grid.ActiveRow = row;
            grid.Selected.Rows.Clear();
            grid.Selected.Rows.Add(row);
            Call("gridMain_AfterSelectChange", grid, new AfterSelectChangeEventArgs());
            Call("gridMain_ClickCell", grid, new ClickCellEventArgs(row.Cells[0]));
        }

        /// <summary>The first row of the batch list, at any level, that matches.</summary>
        private UltraGridRow Row(Func<UltraGridRow, bool> which)
        {
            Func<IEnumerable<UltraGridRow>, IEnumerable<UltraGridRow>> all = null;
            all = rows => rows.SelectMany(r => new[] { r }.Concat(r.ChildBands.Count == 0 ? new UltraGridRow[0] : all(r.ChildBands[0].Rows.Cast<UltraGridRow>())));
            return all(Get<UltraGrid>("gridMain").Rows.Cast<UltraGridRow>()).First(which);
        }

        public T Tool<T>(string key) where T : Infragistics.Win.UltraWinToolbars.ToolBase
        {
            return (T)Get<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>("tbmMainToolbar").Tools[key];
        }

        /// <summary>Clicks a state button of the toolbars (it changes state and raises the click).</summary>
        public void Toggle(string key)
        {
            Tool<Infragistics.Win.UltraWinToolbars.StateButtonTool>(key).Checked ^= true;
        }

        /// <summary>The Name cells of the batch list's rows at one level (0 the top level, 1 their children...).</summary>
        public string[] Rows(int level)
        {
            IEnumerable<UltraGridRow> rows = Get<UltraGrid>("gridMain").Rows.Cast<UltraGridRow>();
            for (int i = 0; i < level; i++)
                rows = rows.SelectMany(r => r.ChildBands[0].Rows.Cast<UltraGridRow>());
            return rows.Select(r => r.Cells["Name"].Text).ToArray();
        }

        public Batch Batch(string name)
        {
            return DbScannerHelper.Batches.Single(b => b.Name == name);
        }

        /// <summary>A menu, toolbar or context menu command, as the window's ToolClick handler passes it on.</summary>
        public void Exec(string key)
        {
            Call("ExecuteCommand", key);
        }

        public object Call(string method, params object[] args)
        {
            try
            {
                return typeof(frmMain).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args);
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public T Get<T>(string field)
        {
            return Field<T>(Form, field);
        }

        /// <summary>Clicks the button a form keeps in the field.</summary>
        public static void Press(object form, string button)
        {
            Field<System.Windows.Forms.Button>(form, button).PerformClick();
        }

        /// <summary>Clicks a tool of a form's toolbars manager (kept in the given field), as its button does.</summary>
        public static void ClickTool(object form, string manager, string key)
        {
            Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tools = Field<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>(form, manager);
            tools.GetType().GetMethod("RaiseToolClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tools, new object[] { tools.Tools[key] });
        }

        /// <summary>
        /// Types a value into a field's row of a tag grid (kept in the given field of the form) as the user does: the
        /// value cell made active, its first key pressed on the grid (which opens the cell's editor), the rest typed
        /// into a date editor key by key (a text editor's text replaced), then edit mode left.
        /// </summary>
        public static void Type(object form, string grid, string field, string text)
        {
            UltraGrid tags = Field<UltraGrid>(form, grid);
            tags.ActiveCell = tags.Rows.Cast<UltraGridRow>().First(r => r.Cells["Name"].Text == field).Cells["DefaultValue"];
            Action<System.Windows.Forms.Control, char> key = (c, k) => typeof(System.Windows.Forms.Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new System.Windows.Forms.KeyPressEventArgs(k) });
            key(tags.Controls[0], text[0]);
            Func<System.Windows.Forms.Control, IEnumerable<System.Windows.Forms.Control>> all = null;
            all = c => c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(all(child)));
            System.Windows.Forms.Control editor = all(tags).First(c => c.Visible && (c is System.Windows.Forms.TextBox || c is System.Windows.Forms.DateTimePicker));
            if (editor is System.Windows.Forms.DateTimePicker)
                text.Skip(1).ToList().ForEach(k => key(editor, k));
            else
                editor.Text = text;
            tags.PerformAction(UltraGridAction.ExitEditMode);
        }

        /// <summary>A field (a control, or state) of a form.</summary>
        public static T Field<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>The batch as the program reads it back from its folder.</summary>
        public Batch Read(string name)
        {
            Batch batch = new Batch { Name = name, Path = Path.Combine(Batches, name) };
            string error = "";
            return batch.Get(Path.Combine(batch.Path, name), false, ref error) ? batch : null;
        }

        /// <summary>"batch: document[front/back front/back] document[...]" with the pages' file names.</summary>
        public static string Describe(Batch batch)
        {
            return batch.Name + ":" + string.Concat(batch.Documents.Select(d => " " + d.Name + "[" +
                string.Join(" ", d.Pages.Select(p => p.ScanImage.FrontFileName + (string.IsNullOrEmpty(p.ScanImage.BackFileName) ? "" : "/" + p.ScanImage.BackFileName))) + "]"));
        }

        private void Environment(string name, string value)
        {
            string old = System.Environment.GetEnvironmentVariable(name);
            System.Environment.SetEnvironmentVariable(name, value);
            restore.Add(() => System.Environment.SetEnvironmentVariable(name, old));
        }

        private void Keep(string key)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
            {
                if (k == null)
                {
                    restore.Add(() => Registry.CurrentUser.DeleteSubKeyTree(key, false));
                    return;
                }
                Dictionary<string, object> old = k.GetValueNames().ToDictionary(n => n, n => k.GetValue(n));
                restore.Add(() =>
                {
                    using (RegistryKey now = Registry.CurrentUser.CreateSubKey(key))
                    {
                        foreach (string name in now.GetValueNames())
                            now.DeleteValue(name);
                        foreach (KeyValuePair<string, object> value in old)
                            now.SetValue(value.Key, value.Value);
                    }
                });
            }
        }

        private void Value(string key, string name, string value)
        {
            object old = Registry.GetValue(key, name, null);
            Write(key, name, value);
            restore.Add(() => Write(key, name, old));
        }

        private static void Write(string key, string name, object value)
        {
            if (value != null)
            {
                Registry.SetValue(key, name, value);
                return;
            }
            RegistryKey hive = key.StartsWith("HKEY_CLASSES_ROOT") ? Registry.ClassesRoot : Registry.LocalMachine;
            using (RegistryKey k = hive.OpenSubKey(key.Substring(key.IndexOf('\\') + 1), true))
                if (k != null)
                    k.DeleteValue(name, false);
        }

        private static XElement Xml(string text)
        {
            return XElement.Parse(text.Substring(text.IndexOf('<')));
        }

        private static void Copy(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string copy = to + file.Substring(from.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }

        public void Dispose()
        {
            for (int i = restore.Count - 1; i >= 0; i--)
                restore[i]();
            foreach (string dir in sources)
                Directory.Delete(dir, true);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
