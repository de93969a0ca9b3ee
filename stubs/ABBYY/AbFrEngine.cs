// Stands in for the ABBYY FineReader engine wrapper (DbAcqCommon.AbFrEngine) that DbAcquire calls to
// read the barcodes of an image file. The engine is "installed" when its folder (EngineDir, from the
// ABBYYDir registry setting) exists; the barcodes are read with ZXing.Net. BarcodeType is a mask of
// the codings looked for, in the bits of DbAcqCommon.BarcodeType (CODE128 = 1, CODE39 = 2, UPCA = 4,
// UPCE = 8, EAN13 = 16, EAN8 = 32, INTERLEAVED25 = 64, CODABAR = 1024); 0 looks for all of them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using StandIn;
using ZXing;

namespace DbAcqCommon
{
    public class AbFrEngine
    {
        private static readonly KeyValuePair<int, BarcodeFormat>[] Codings = {
            new KeyValuePair<int, BarcodeFormat>(1, BarcodeFormat.CODE_128),
            new KeyValuePair<int, BarcodeFormat>(2, BarcodeFormat.CODE_39),
            new KeyValuePair<int, BarcodeFormat>(4, BarcodeFormat.UPC_A),
            new KeyValuePair<int, BarcodeFormat>(8, BarcodeFormat.UPC_E),
            new KeyValuePair<int, BarcodeFormat>(16, BarcodeFormat.EAN_13),
            new KeyValuePair<int, BarcodeFormat>(32, BarcodeFormat.EAN_8),
            new KeyValuePair<int, BarcodeFormat>(64, BarcodeFormat.ITF),
            new KeyValuePair<int, BarcodeFormat>(1024, BarcodeFormat.CODABAR)
        };

        private bool m_loaded = false;

        /// <summary>The engine's folder, ending in a separator.</summary>
        public string EngineDir { get; set; } = "";

        /// <summary>The mask of codings looked for; 0 for all.</summary>
        public int BarcodeType { get; set; }

        /// <summary>True when the engine folder exists.</summary>
        public bool LoadEngine()
        {
            m_loaded = Directory.Exists(EngineDir);
            return m_loaded;
        }

        public void UnloadEngine()
        {
            m_loaded = false;
        }

        /// <summary>
        /// Appends the barcodes of the file's first page: each one's text, coding (as the ZXing
        /// format name, e.g. CODE_39) and the pixel where its bars start. Nothing is found when
        /// the engine is not loaded or the file is not a readable image (a discarded page has no
        /// file name).
        /// </summary>
        public void ExtractBarcodes(string filename, ref List<string> values, ref List<string> types,
            ref List<int> left, ref List<int> top)
        {
            Bitmap image;
            if (!m_loaded)
            {
                return;
            }
            try
            {
                image = Paper.Load(filename, 1);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Cannot read " + filename + ": " + ex.Message, "AbFrEngine");
                return;
            }
            BarcodeReader reader = new BarcodeReader();
            reader.Options.TryHarder = true;
            reader.Options.PossibleFormats = new List<BarcodeFormat>();
            foreach (KeyValuePair<int, BarcodeFormat> coding in Codings)
            {
                if (BarcodeType == 0 || (BarcodeType & coding.Key) != 0)
                {
                    reader.Options.PossibleFormats.Add(coding.Value);
                }
            }
            using (image)
            {
                foreach (Result result in reader.DecodeMultiple(image) ?? new Result[0])
                {
                    ResultPoint a = result.ResultPoints[0], b = result.ResultPoints[result.ResultPoints.Length - 1];
                    Rectangle bounds = Paper.Bounds(image, a.X, a.Y, b.X, b.Y);
                    values.Add(result.Text);
                    types.Add(result.BarcodeFormat.ToString());
                    left.Add(bounds.Left);
                    top.Add(bounds.Top);
                }
            }
        }
    }
}
