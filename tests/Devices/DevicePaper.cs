using System;
using System.Drawing;
using System.IO;
using Xunit;
using ZXing;
using ZXing.Common;

namespace Security.Tests.Devices
{
    /// <summary>Tests that set the scanner stand-ins' paper folder run one at a time.</summary>
    [CollectionDefinition("Device paper", DisableParallelization = true)]
    public class DevicePaperCollection { }

    /// <summary>
    /// A temp folder for a test: "paper" (the simulated scanners' image folder, set in
    /// SCANNER_PAPER_DIR) and "out" (where the program writes), both ending in a separator.
    /// </summary>
    public sealed class DevicePaper : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"));
        private readonly string previous = Environment.GetEnvironmentVariable("SCANNER_PAPER_DIR");

        public DevicePaper()
        {
            Directory.CreateDirectory(Paper);
            Directory.CreateDirectory(Out);
            Environment.SetEnvironmentVariable("SCANNER_PAPER_DIR", Paper);
        }

        public string Paper { get { return Path.Combine(root, "paper") + Path.DirectorySeparatorChar; } }
        public string Out { get { return Path.Combine(root, "out") + Path.DirectorySeparatorChar; } }

        /// <summary>A white 850 x 1100 page with a text line and, when given, a Code 39 barcode at (100, 200).</summary>
        public static Bitmap Page(string code39)
        {
            Bitmap page = new Bitmap(850, 1100);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                if (code39 != null)
                {
                    Draw(g, BarcodeFormat.CODE_39, code39, 100, 200);
                    g.DrawString("Page " + code39, new Font(FontFamily.GenericSansSerif, 30), Brushes.Black, 100, 600);
                }
            }
            return page;
        }

        /// <summary>Draws a barcode 120 pixels high at (x, y); returns the x of its first bar.</summary>
        public static int Draw(Graphics g, BarcodeFormat format, string text, int x, int y)
        {
            BarcodeWriter writer = new BarcodeWriter { Format = format, Options = new EncodingOptions { Width = 500, Height = 120, Margin = 0, PureBarcode = true } };
            using (Bitmap code = writer.Write(text))
            {
                g.DrawImageUnscaled(code, x, y);
                int bar = 0;
                while (code.GetPixel(bar, 60).R > 128)
                    bar++;
                return x + bar;
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SCANNER_PAPER_DIR", previous);
            try { Directory.Delete(root, true); } catch (IOException) { }
        }
    }
}
