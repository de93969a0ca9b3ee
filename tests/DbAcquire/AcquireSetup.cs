/*
 * Builds a throwaway acquisition environment for one test: a GUID-named temp folder with its
 * subfolders, SCANNER_PAPER_DIR pointed at its paper folder, and registry values set or removed,
 * each old value recorded first. Tests then write source folders with Source and draw and store
 * pages with Page and SaveTiffPages before running the program. Dispose restores the variable and
 * the registry values and deletes the folder tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using BitMiracle.LibTiff.Classic;
using Microsoft.Win32;
using ZXing;
using ZXing.Common;

namespace Security.Tests.DbAcquire
{
    /// <summary>
    /// A temp folder for an acquisition test ("sources", "target", "import", "post" and the
    /// simulated scanners' "paper", all ending in a separator) and the registry settings DbAcquire
    /// reads: the Kofax runtime registered at the scanner stand-in (the setup step of the README),
    /// and the barcode module settings. Every registry value touched is put back on Dispose.
    /// </summary>
    internal sealed class AcquireSetup : IDisposable
    {
        /// <summary>
        /// Public so tests can Set further machine-wide values, such as a module folder, under it.
        /// </summary>
        public const string Settings = @"HKEY_LOCAL_MACHINE\SOFTWARE\ElviRa\DbAcquire\Settings";
        /// <summary>
        /// Per-user key whose three values named in the constructor are removed for the test's
        /// duration.
        /// </summary>
        private const string Defaults = @"HKEY_CURRENT_USER\Software\Version One\DbAcquire\Settings";
        /// <summary>
        /// The default value of each of these two class registrations is pointed at an assembly
        /// file in the constructor.
        /// </summary>
        private static readonly string[] Runtime = {
            @"HKEY_CLASSES_ROOT\CLSID\{84BCAF04-5BB5-11CF-96D7-00AA004A32FB}\InprocServer32",
            @"HKEY_CLASSES_ROOT\CLSID\{FACE0300-0008-11CF-AFBE-00AA006B77CB}\InprocServer32" };

        /// <summary>
        /// A GUID per instance keeps runs apart; every folder property lives under this root.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "dbacquire-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The value before the test, restored in Dispose; restoring null removes the variable
        /// again.
        /// </summary>
        private readonly string paper = Environment.GetEnvironmentVariable("SCANNER_PAPER_DIR");
        /// <summary>
        /// Each entry holds the key and value name with the value read before that change.
        /// </summary>
        private readonly List<KeyValuePair<string[], object>> saved = new List<KeyValuePair<string[], object>>();

        public AcquireSetup()
        {
            foreach (string folder in new[] { Sources, Target, Import, Post, Paper })
                Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("SCANNER_PAPER_DIR", Paper);
            // throwOnError is true, so a type name that cannot be loaded throws here; the type's
            // assembly file becomes the registered server path.
            string kofax = Type.GetType(AxKScanLib.AxKScan.DeviceType, true).Assembly.Location;
            foreach (string key in Runtime)
                Set(key, "", kofax);
            // null deletes the value, so these settings start unset unless a test sets them again.
            Set(Settings, "ABBYYDir", null);
            Set(Settings, "BlackIce1D", null);
            foreach (string name in new[] { "AquireMode", "KofaxChannel", "TWAINSource" })
                Set(Defaults, name, null);
        }

        public string Sources { get { return Folder("sources"); } }
        public string Target { get { return Folder("target"); } }
        public string Import { get { return Folder("import"); } }
        public string Post { get { return Folder("post"); } }
        public string Paper { get { return Folder("paper"); } }

        private string Folder(string name)
        {
            // The trailing separator lets callers append file names directly, as in Target +
            // "PG0003.TIF".
            return Path.Combine(root, name) + Path.DirectorySeparatorChar;
        }

        /// <summary>Sets a registry value (null removes it), remembering the old one.</summary>
        public void Set(string key, string name, string value)
        {
            // Registry.GetValue gives null both for a missing key and, with this default, a
            // missing value, so restoring either later deletes the value.
            saved.Add(new KeyValuePair<string[], object>(new[] { key, name }, Registry.GetValue(key, name, null)));
            Write(key, name, value);
        }

        private static void Write(string key, string name, object value)
        {
            if (value != null)
            {
                // Registry.SetValue creates missing keys along the path.
                Registry.SetValue(key, name, value);
                return;
            }
            // The hive comes from the prefix (anything not HKEY_CLASSES_ROOT or HKEY_CURRENT_USER
            // is taken as HKEY_LOCAL_MACHINE) and the rest after the first backslash is opened
            // writable; a missing key or value is ignored.
            int slash = key.IndexOf('\\');
            RegistryKey hive = key.StartsWith("HKEY_CLASSES_ROOT") ? Registry.ClassesRoot
                : key.StartsWith("HKEY_CURRENT_USER") ? Registry.CurrentUser : Registry.LocalMachine;
            using (RegistryKey k = hive.OpenSubKey(key.Substring(slash + 1), true))
                if (k != null)
                    k.DeleteValue(name, false);
        }

        /// <summary>Writes a source folder as the program keeps it: ScanSource.xml and the given settings files.</summary>
        public void Source(string folder, string name, string type, string extra, params string[] files)
        {
            // Each source is a subfolder of Sources named by folder.
            string dir = Sources + folder + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            // extra is inserted as raw XML inside AcqSource; name and type are not escaped.
            File.WriteAllText(dir + "ScanSource.xml", "<AcqSource><Name>" + name + "</Name><AcquistionType>" + type +
                "</AcquistionType>" + extra + "</AcqSource>");
            // files alternates name and content; an odd trailing name is skipped, so three items
            // write one file.
            for (int i = 0; i + 1 < files.Length; i += 2)
                File.WriteAllText(dir + files[i], files[i + 1]);
        }

        /// <summary>
        /// A white 850 x 1100 page, with a Code 39 barcode at (100, 200) and eight lines of text
        /// when code39 is given (enough for the 2500-byte blank-page size Kofax sources default to).
        /// </summary>
        public static Bitmap Page(string code39)
        {
            Bitmap page = new Bitmap(850, 1100);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                if (code39 != null)
                {
                    // PureBarcode draws only the bars, and a zero margin puts them right at the
                    // drawing point.
                    BarcodeWriter writer = new BarcodeWriter { Format = BarcodeFormat.CODE_39, Options = new EncodingOptions { Width = 500, Height = 120, Margin = 0, PureBarcode = true } };
                    using (Bitmap code = writer.Write(code39))
                        g.DrawImageUnscaled(code, 100, 200);
                    // Text lines run down from y 400 in 60-pixel steps, the last at y 820.
                    for (int line = 0; line < 8; line++)
                        g.DrawString("Page " + code39 + " line " + line, new Font(FontFamily.GenericSansSerif, 24), Brushes.Black, 100, 400 + 60 * line);
                }
            }
            return page;
        }

        /// <summary>Writes the pages as one multi-page bitonal CCITT G4 TIFF.</summary>
        public static void SaveTiffPages(string file, params Bitmap[] pages)
        {
            // Each loop pass fills one directory; WriteDirectory closes the page so the next
            // SetField calls start a new one.
            using (Tiff tif = Tiff.Open(file, "w"))
                foreach (Bitmap page in pages)
                {
                    tif.SetField(TiffTag.IMAGEWIDTH, page.Width);
                    tif.SetField(TiffTag.IMAGELENGTH, page.Height);
                    tif.SetField(TiffTag.BITSPERSAMPLE, 1);
                    tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    // MINISWHITE makes a set bit black, matching the dark pixels set below.
                    tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
                    tif.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
                    // One strip holds the whole page.
                    tif.SetField(TiffTag.ROWSPERSTRIP, page.Height);
                    tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                    // Rows pack 8 pixels a byte, rounded up: width 850 gives 107 bytes.
                    byte[] row = new byte[(page.Width + 7) / 8];
                    for (int y = 0; y < page.Height; y++)
                    {
                        // Cleared for each row because bits are only ever ORed in.
                        Array.Clear(row, 0, row.Length);
                        // Pixels with brightness under 0.5 set their bit, highest bit first: x 10
                        // sets 0x20 in byte 1.
                        for (int x = 0; x < page.Width; x++)
                            if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                                row[x >> 3] |= (byte)(0x80 >> (x & 7));
                        tif.WriteScanline(row, y);
                    }
                    tif.WriteDirectory();
                }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SCANNER_PAPER_DIR", paper);
            // Replaying newest first means a value changed twice ends at its state before the
            // first change.
            for (int i = saved.Count - 1; i >= 0; i--)
                Write(saved[i].Key[0], saved[i].Key[1], saved[i].Value);
            // Files still open make Delete throw IOException; that is ignored so Dispose still
            // returns normally.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }
    }
}
