/*
 * Drives the AxKScan and AxKImgp controls through a scan of two sheets from the DevicePaper folder
 * and records every event they raise. The scanner is linked to the image processor, given its
 * first device alias, reserved, and set to TIFF output before it starts. The PageEnd handler names
 * each page file and reads the barcode found on it. The expected list fixes the order: BatchStart,
 * one entry per sheet, the error after the last sheet, then BatchEnd.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using AxKimgpLib;
using AxKScanLib;
using BitMiracle.LibTiff.Classic;
using Xunit;

namespace Security.Tests.Devices
{
    [Collection("Device paper")]
    public class KScanTests
    {
        /// <summary>
        /// AxKScan, reserved on its scanner channel, scans the two sheets of its paper: each side is
        /// written as G4 TIFF to the name its PageEnd handler sets, with the barcodes AxKImgp read on
        /// it, and the batch ends in the no-paper error.
        /// </summary>
        [Fact]
        public void Start_ScansEachSheetToThePageEndFileName()
        {
            using (DevicePaper folder = new DevicePaper())
            {
                // Each sheet carries a Code 39 barcode of its own text, so "SHEET-1" should be
                // read from a.png.
                using (Bitmap page = DevicePaper.Page("SHEET-1"))
                    page.Save(folder.Paper + "a.png", ImageFormat.Png);
                using (Bitmap page = DevicePaper.Page("SHEET-2"))
                    page.Save(folder.Paper + "b.png", ImageFormat.Png);

                AxKScan scan = new AxKScan();
                AxKImgp imgp = new AxKImgp();
                // Linking the processor's Dispatch lets imgp's barcode results be read inside
                // PageEnd.
                scan.ImageProcCtl = imgp.Dispatch;
                imgp.Barcode = true;
                scan.DeviceAlias = scan.get_DeviceScanCap(1);
                scan.ActiveDevice = KScanLib.enumActiveDevice.KSACTIVEDEVICE_SCANNER;
                // The device is reserved and the handlers attached before Start; the assertions
                // right after Start show the whole batch runs before that setter returns.
                scan.Action = KScanLib.enumAction.KSACTIONRESERVE;
                scan.IOStgFlt = "TIFF";

                List<string> events = new List<string>();
                int index = 1;
                scan.BatchStart += (s, e) => events.Add("BatchStart");
                scan.BatchEnd += (s, e) => events.Add("BatchEnd");
                scan.ErrorEvent += (s, e) => events.Add("Error " + e.nError);
                scan.PageEnd += (s, e) =>
                {
                    // PaddedFileIndexTo4(1) gives "0001", so the first page is PG0001 with the
                    // filter's extension, TIF here; index then advances by one per page.
                    scan.PEFileName = folder.Out + "PG" + DbAcqCommon.Globals.PaddedFileIndexTo4(index++) + "." + scan.IOStgFltExt;
                    // Reads the barcode string at the position given by the barcode count, which
                    // the test expects to be the sheet's code.
                    events.Add(Path.GetFileName(scan.PEFileName) + " " + scan.PEFront + " " + imgp.get_PEBarCodeString(imgp.PEBarCodeCount));
                };
                scan.Action = KScanLib.enumAction.KSACTIONSTART;

                Assert.Equal(new[] { "BatchStart", "PG0001.TIF True SHEET-1", "PG0002.TIF True SHEET-2", "Error 20025", "BatchEnd" }, events);
                // Every written page must be CCITT G4 compressed.
                foreach (string file in new[] { "PG0001.TIF", "PG0002.TIF" })
                    using (Tiff tif = Tiff.Open(folder.Out + file, "r"))
                        Assert.Equal(Compression.CCITTFAX4, (Compression)tif.GetField(TiffTag.COMPRESSION)[0].ToInt());
            }
        }
    }
}
