/*
 * Checks frmBarcodes.GetBarcodes on a page built in a DevicePaper temp folder. A Code 39 and a
 * Code 128 barcode are drawn with ZXing, and the page is saved as TIFF or PNG. The values, types
 * and start corners the form reports are compared with those drawn, with Code 128 kept only when
 * the mask includes it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BlackIceBarcodes;
using DbAcqCommon;
using Xunit;
using ZXing;

namespace Security.Tests.Devices
{
    [Collection("Device paper")]
    public class BarcodesTests
    {
        /// <summary>
        /// frmBarcodes reads the barcodes of a file (a .TIF through the TIFF control, any other
        /// image converted to a BMP first), with the corner where each starts, and keeps those of
        /// the codings in the mask.
        /// </summary>
        [Theory]
        [InlineData("scan.tif", BarcodeType.CODE39 | BarcodeType.CODE128)]
        [InlineData("scan.png", BarcodeType.CODE39 | BarcodeType.CODE128)]
        [InlineData("scan.tif", BarcodeType.CODE39)]
        public void GetBarcodes_ReadsTheCodingsOfTheMask(string name, BarcodeType mask)
        {
            using (DevicePaper folder = new DevicePaper())
            {
                // Out ends with a separator, so the name can be appended directly.
                string file = folder.Out + name;
                List<string> expected = new List<string>();
                using (Bitmap page = DevicePaper.Page(null))
                {
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        // Entries read value|type|left|top; left is the x of the first dark bar
                        // that Draw returns, not the drawing origin 100.
                        expected.Add("ZZ BATCH1|CODE39|" + DevicePaper.Draw(g, BarcodeFormat.CODE_39, "ZZ BATCH1", 100, 200) + "|200");
                        int left = DevicePaper.Draw(g, BarcodeFormat.CODE_128, "ABC-123", 100, 500);
                        // Code 39 is expected every time, since every mask here includes it.
                        if ((mask & BarcodeType.CODE128) != 0)
                            expected.Add("ABC-123|CODE128|" + left + "|500");
                    }
                    page.Save(file, name.EndsWith(".tif") ? ImageFormat.Tiff : ImageFormat.Png);
                }

                frmBarcodes frm = new frmBarcodes();
                frm.GetBarcodes(file, (int)mask, 1, 10, 20, 20, 10, 5);

                List<string> found = new List<string>();
                for (int i = 0; i < frm.BarValue.Count; i++)
                    found.Add(frm.BarValue[i] + "|" + frm.BarType[i] + "|" + frm.BarLeft[i] + "|" + frm.BarTop[i]);
                // Both lists are sorted, so the order the form reports them in is not tested.
                expected.Sort();
                found.Sort();
                Assert.Equal(expected, found);
                // No temporary BMP is left beside the input, including for the PNG case.
                Assert.False(File.Exists(file + ".bmp"));
            }
        }
    }
}
