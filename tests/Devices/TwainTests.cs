/*
 * Runs frmTWAIN modally on its own thread against a two-page paper folder: one page with a PAGE-1
 * barcode and one blank. Settings files in the output folder ask for a bitonal 300 dpi feeder
 * scan, blank deletion at threshold 1000, and barcode reading. Each PageEnd2 event is recorded as
 * file, back flag, delete flag and barcodes found, and the test waits up to a minute for the form
 * to close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using BitMiracle.LibTiff.Classic;
using DbAcqCommon;
using DbTWAIN;
using Xunit;

namespace Security.Tests.Devices
{
    [Collection("Device paper")]
    public class TwainTests
    {
        /// <summary>
        /// frmTWAIN scans a page with a barcode and a blank page to PG####.TIF (G4), reading the
        /// barcode on the front; the blank page, a front in simplex and a back in duplex, is deleted
        /// by its side's threshold, and the page event tells of both pages.
        /// </summary>
        [Theory]
        [InlineData(false, "PG0007.TIF|False|False|PAGE-1", "|False|True|")]
        [InlineData(true, "PG0007.TIF|False|False|PAGE-1", "|True|True|")]
        public void ImageAcquire_SavesPagesAndDeletesTheBlankOne(bool duplex, params string[] expected)
        {
            using (DevicePaper folder = new DevicePaper())
            {
                using (Bitmap page = DevicePaper.Page("PAGE-1"))
                    page.Save(folder.Paper + "1.png", ImageFormat.Png);
                using (Bitmap page = DevicePaper.Page(null))
                    page.Save(folder.Paper + "2.png", ImageFormat.Png);
                // Deletion is enabled only for the side the blank lands on: the front in simplex,
                // the back in duplex. The bools are written as "True" or "False".
                File.WriteAllText(folder.Out + "DbTWAIN.xml", "<TWAINProps><DeviceDriverName>" + TwainLib.Twain.SourceName +
                    "</DeviceDriverName><PixelType>BITONAL</PixelType><Resolution>300</Resolution><FeederEnabled>true</FeederEnabled>" +
                    "<DeleteFrontPageEnabled>" + !duplex + "</DeleteFrontPageEnabled><FrontDeleteThreshold>1000</FrontDeleteThreshold>" +
                    "<DeleteBackPageEnabled>" + duplex + "</DeleteBackPageEnabled><BackDeleteThreshold>1000</BackDeleteThreshold></TWAINProps>");
                File.WriteAllText(folder.Out + "BIBarcodes.xml", "<BIBarcodeProps><BarcodeModuleEnabled>true</BarcodeModuleEnabled>" +
                    "<BarcodeType>2</BarcodeType></BIBarcodeProps>");

                List<string> events = new List<string>();
                // The form needs a thread of its own for ShowDialog. Marked background, the thread
                // cannot keep the process alive if the form hangs, and Join fails the test after
                // 60 seconds.
                Thread ui = new Thread(() =>
                {
                    frmTWAIN frm = new frmTWAIN();
                    frm.AcqSource = new AcqSource { Folder = folder.Out };
                    frm.TargetFolder = folder.Out;
                    // Numbering starts at 7, so the barcode page is PG0007.TIF and the blank would
                    // have been PG0008.
                    frm.IndexStart = 7;
                    frm.Duplex = duplex;
                    frm.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                    // The barcode values are read from the form at the moment each event fires.
                    frm.PageEnd2 += (file, back, delete) => events.Add(Path.GetFileName(file) + "|" + back + "|" + delete + "|" + string.Join(",", frm.BIFoundBarValue));
                    frm.ShowDialog();
                });
                ui.IsBackground = true;
                ui.Start();
                Assert.True(ui.Join(60000), "the TWAIN form did not close");

                Assert.Equal(expected, events);
                Assert.False(File.Exists(folder.Out + "PG0008.TIF"));
                using (Tiff tif = Tiff.Open(folder.Out + "PG0007.TIF", "r"))
                    Assert.Equal(Compression.CCITTFAX4, (Compression)tif.GetField(TiffTag.COMPRESSION)[0].ToInt());
            }
        }
    }
}
