using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbAcquire;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.DbAcquire
{
    [Collection("Device paper")]
    public class ScanTests
    {
        private static void Paper(AcquireSetup setup, params string[] sides)
        {
            for (int i = 0; i < sides.Length; i++)
                using (Bitmap side = AcquireSetup.Page(sides[i]))
                    side.Save(setup.Paper + i + ".png", ImageFormat.Png);
        }

        private static string Describe(Page p)
        {
            return Path.GetFileName(p.FrontFileName) + " " + p.FrontDiscarded + " " + string.Join(",", p.FrontBarcodes.Select(b => b.Value + " " + b.Type + " " + b.RecognitionSource)) +
                " | " + Path.GetFileName(p.BackFileName) + " " + p.BackDiscarded + " " + string.Join(",", p.BackBarcodes.Select(b => b.Value + " " + b.Type + " " + b.RecognitionSource));
        }

        private static void KofaxSource(AcquireSetup setup, string extra)
        {
            setup.Source("Acquire1", "Desk", "Kofax", "<KofaxChannelName>" + Kofax.KScanDevice.ScannerChannel + "</KofaxChannelName>" + extra);
        }

        /// <summary>
        /// A Kofax scanner source scans both sides of each sheet in the feeder: the blank back is
        /// discarded by the device's blank-page size, the kept sides are written as PG####.TIF
        /// with the barcodes the device read on them, and running out of paper ends the batch.
        /// </summary>
        [Fact]
        public void ImageAcquire_KofaxScansDuplexDropsBlankSidesAndReadsBarcodes()
        {
            using (AcquireSetup setup = new AcquireSetup())
            {
                KofaxSource(setup, "");
                Paper(setup, "SHEET-1", null, "SHEET-2", "BACK-2");

                List<Page> pages = null;
                Run(() => pages = new DbImageAcquire(new Container()).ImageAcquire(setup.Sources, "Desk", true, true, false, setup.Target, false, false));

                Assert.Equal(new[] {
                    "PG0001.TIF False SHEET-1 Code39 KOFAX |  True ",
                    "PG0002.TIF False SHEET-2 Code39 KOFAX | PG0003.TIF False BACK-2 Code39 KOFAX" }, pages.Select(Describe));
                Assert.Equal(new[] { "PG0001.TIF", "PG0002.TIF", "PG0003.TIF" }, Directory.GetFiles(setup.Target, "PG*").Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        /// <summary>
        /// A TWAIN source scans through DbTWAIN: pages are numbered after those in the target, the
        /// blank one is discarded by the source's threshold, and the Black Ice module's barcodes are
        /// kept on the page.
        /// </summary>
        [Fact]
        public void ImageAcquire_TwainScansThroughDbTwain()
        {
            using (AcquireSetup setup = new AcquireSetup())
            {
                setup.Set(AcquireSetup.Settings, "BlackIce1D", "1");
                setup.Source("Acquire1", "Twain desk", "DbTWAIN", "",
                    "DbTWAIN.xml", "<TWAINProps><DeviceDriverName>" + TwainLib.Twain.SourceName + "</DeviceDriverName><PixelType>BITONAL</PixelType>" +
                    "<Resolution>300</Resolution><FeederEnabled>true</FeederEnabled><DeleteFrontPageEnabled>true</DeleteFrontPageEnabled>" +
                    "<FrontDeleteThreshold>1000</FrontDeleteThreshold></TWAINProps>",
                    "BIBarcodes.xml", "<BIBarcodeProps><BarcodeModuleEnabled>true</BarcodeModuleEnabled><BarcodeType>2</BarcodeType></BIBarcodeProps>");
                Paper(setup, "TWAIN-1", null);
                File.WriteAllText(setup.Target + "PG0009.JPG", "");

                List<Page> pages = null;
                Run(() => pages = new DbImageAcquire(new Container()).ImageAcquire(setup.Sources, "Twain desk", false, true, false, setup.Target, false, false));

                Assert.Equal(new[] { "PG0010.TIF False TWAIN-1 CODE39 BLACKICE |  False ", " True  |  False " }, pages.Select(Describe));
                Assert.True(File.Exists(setup.Target + "PG0010.TIF"));
            }
        }

        /// <summary>
        /// The status ImageAcquire returns: -1 when the operator aborts a Kofax scan from the
        /// progress window, -2 when the device reports an error (a jammed sheet); the pages
        /// scanned before are still returned, and the device's message is shown.
        /// </summary>
        [Theory]
        [InlineData(true, -1)]
        [InlineData(false, -2)]
        public void ImageAcquire_ReturnsTheAbortAndErrorCodes(bool abort, int expected)
        {
            using (AcquireSetup setup = new AcquireSetup())
            {
                KofaxSource(setup, "<ProgressDisplay>" + abort + "</ProgressDisplay>");
                Paper(setup, "P-1", "P-2", "P-3", "P-4", "P-5", "P-6");
                if (!abort)
                    File.WriteAllText(setup.Paper + "1.png", "not an image");
                List<string> messages = new List<string>();

                int status = 0;
                List<Page> pages = null;
                List<Step> steps = new List<Step>();
                if (abort)
                    steps.Add(On("frmdbacProgress", f => Click(f, "btnClose")));
                steps.Add(Answer(DialogResult.OK, messages));
                Run(() => status = new DbImageAcquire(new Container()).ImageAcquire(setup.Sources, "Desk", false, false, false, setup.Target, false, out pages),
                    steps.ToArray());

                Assert.Equal(expected, status);
                Assert.Single(messages);
                Assert.InRange(pages.Count, abort ? 0 : 1, 5);
                Assert.Equal(pages.Count, Directory.GetFiles(setup.Target, "PG*").Length);
            }
        }
    }
}
