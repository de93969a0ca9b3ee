using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DbAcqCommon;
using DbAcquire;
using Xunit;

namespace Security.Tests.DbAcquire
{
    [Collection("Device paper")]
    public class FileImportTests
    {
        /// <summary>
        /// A file import source, as the scanner program acquires from it: the TIFF files of the
        /// import folder, in the order of the numbers in their names, become PG####.TIF pages
        /// numbered after those already in the target (a two-page file gives two), the blank page
        /// under the threshold is discarded, the ABBYY module reads the barcodes, Acquired.log
        /// tells of each page, and the files are moved to the post-import folder.
        /// </summary>
        [Fact]
        public void ImageAcquire_ImportsTheFolderIntoNumberedPages()
        {
            using (AcquireSetup setup = new AcquireSetup())
            {
                setup.Set(AcquireSetup.Settings, "ABBYYDir", setup.Paper);
                setup.Source("Acquire1", "Inbox", "DbFileImport", "<FileImportSource>" + setup.Import +
                    "</FileImportSource><PostImportSource>" + setup.Post + "</PostImportSource><ProgressDisplay>false</ProgressDisplay>",
                    "DbFileImport.xml", "<FileImportProps><PixelType>BITONAL</PixelType><SortMode>FILENAME</SortMode>" +
                    "<DeleteFrontPageEnabled>true</DeleteFrontPageEnabled><FrontDeleteThreshold>1000</FrontDeleteThreshold></FileImportProps>",
                    "AbFrBarcodes.xml", "<AbFrBarcodeProps><BarcodeModuleEnabled>true</BarcodeModuleEnabled><BarcodeType>2</BarcodeType></AbFrBarcodeProps>");
                using (Bitmap page = AcquireSetup.Page("DOC-2"))
                using (Bitmap blank = AcquireSetup.Page(null))
                {
                    ImageHandler.SaveTIFF(page, setup.Import + "scan10.tif", EncoderValue.CompressionCCITT4);
                    AcquireSetup.SaveTiffPages(setup.Import + "scan2.tif", AcquireSetup.Page("DOC-1"), blank);
                    ImageHandler.SaveTIFF(blank, setup.Target + "PG0003.TIF", EncoderValue.CompressionCCITT4);
                }

                List<Page> pages = null;
                AcquireUi.Run(() => pages = new DbImageAcquire(new Container()).ImageAcquire(setup.Sources, "inbox", false, true, false, setup.Target, false, false));

                Assert.Equal(new[] {
                    "scan2.tif|PG0004.TIF|False|DOC-1 CODE_39 ABBYY",
                    "scan2.tif||True|",
                    "scan10.tif|PG0005.TIF|False|DOC-2 CODE_39 ABBYY" },
                    pages.Select(p => Path.GetFileName(p.SourceFileName) + "|" + Path.GetFileName(p.FrontFileName) + "|" + p.FrontDiscarded + "|" +
                        string.Join(",", p.FrontBarcodes.Select(b => b.Value + " " + b.Type + " " + b.RecognitionSource))));
                Assert.Equal(new[] { "PG0003.TIF", "PG0004.TIF", "PG0005.TIF" }, Directory.GetFiles(setup.Target, "PG*").Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(new[] { "scan10.tif", "scan2.tif" }, Directory.GetFiles(setup.Post).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Empty(Directory.GetFiles(setup.Import));
                string log = File.ReadAllText(setup.Target + "Acquired.log");
                Assert.Contains("## Page 2 ##\r\nSource file import name:" + setup.Import + "scan2.tif\r\nFront has been discarded\r\n", log);
                Assert.Contains("Front file name:" + setup.Target + "PG0005.TIF\r\nBarcode Count:1\r\nBarcode1 Value:DOC-2\r\n", log);
            }
        }
    }
}
