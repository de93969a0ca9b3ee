// Stands in for the engine of the KImgp image-processing control (KimgpLib._DKImgp), the device
// behind AxKimgpLib.AxKImgp. It keeps the settings the program gives it and reads the barcodes of
// each scanned side with ZXing.Net when the scanner stand-in ends a page; the clean-up functions
// (deskew, black border, ...) are not offered, so their *Cap members are false.
using System;
using System.Collections.Generic;
using System.Drawing;
using KimgpLib;
using ZXing;

namespace Kofax
{
    public class KImgpDevice : _DKImgp
    {
        private static readonly string[] Transient = { "IniFileName", "IniSectionName", "ActiveDialog" };

        /// <summary>The barcode type codes (KIBARTYPE*) of the symbologies ZXing reads.</summary>
        private static readonly KeyValuePair<enumContants, BarcodeFormat>[] Types = {
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPE3OF9, BarcodeFormat.CODE_39),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPE2OF5, BarcodeFormat.ITF),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPE128, BarcodeFormat.CODE_128),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEEAN, BarcodeFormat.EAN_13),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEEAN, BarcodeFormat.EAN_8),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEUPCA, BarcodeFormat.UPC_A),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEUPCE, BarcodeFormat.UPC_E),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPECODABAR, BarcodeFormat.CODABAR),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPECODE93, BarcodeFormat.CODE_93),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEAZ, BarcodeFormat.AZTEC),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEPDF417, BarcodeFormat.PDF_417),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEDM, BarcodeFormat.DATA_MATRIX),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEMC, BarcodeFormat.MAXICODE),
            new KeyValuePair<enumContants, BarcodeFormat>(enumContants.KIBARTYPEQR, BarcodeFormat.QR_CODE)
        };

        private readonly _DKImgpEvents sink;
        private readonly List<Result> found = new List<Result>();
        private readonly List<Rectangle> places = new List<Rectangle>();

        public KImgpDevice(_DKImgpEvents sink)
        {
            this.sink = sink;
        }

        public enumActiveDialog ActiveDialog { get; set; }
        public string IniFileName { get; set; }
        public string IniSectionName { get; set; }

        public enumAction Action
        {
            set
            {
                if (value == enumAction.KSACTIONREAD)
                    Ini.Read(this, IniFileName, IniSectionName, Transient);
                else if (value == enumAction.KSACTIONWRITE)
                    Ini.Write(this, IniFileName, IniSectionName, Transient);
                else
                    SettingsDialog.Show(this, ActiveDialog.ToString());
            }
        }

        // Barcode reading. BarType is a mask of KIBARTYPE* codes, 0 for every type; BarMax, when
        // set, caps the barcodes kept per side. The other settings tune the reader the program had.
        public bool Barcode { get; set; }
        public bool BarcodeCap { get { return true; } }
        public short BarType { get; set; }
        public short BarMax { get; set; }
        public float BarWidth { get; set; }
        public float BarHeight { get; set; }
        public short BarOrientation { get; set; }
        public short BarHorzMax { get; set; }
        public short BarReturnsPatch { get; set; }
        public short BarLength { get; set; }
        public enumBarQuality BarQuality { get; set; }
        public bool BarRatio { get; set; }
        public bool BarLearn { get; set; }

        // Clean-up settings, kept but not applied.
        public bool SkewCorrectCap { get { return false; } }
        public bool SkewDetect { get; set; }
        public bool SkewCorrect { get; set; }
        public short SkewMinAngle { get; set; }
        public short SkewMaxAngle { get; set; }
        public bool BlackBorderCap { get { return false; } }
        public bool BlackBorder { get; set; }
        public bool BlackBorderCropImage { get; set; }
        public short BlackBorderWhiteNoiseGap { get; set; }
        public bool DeshadeCap { get { return false; } }
        public bool DeshadeDetect { get; set; }
        public bool DeshadeCorrect { get; set; }
        public bool DespeckleCap { get { return false; } }
        public bool Despeckle { get; set; }
        public short DespeckleWidth { get; set; }
        public short DespeckleHeight { get; set; }
        public bool EdgeEnhancementCap { get { return false; } }
        public bool EdgeEnhancement { get; set; }
        public bool HorzLineRemovalCap { get { return false; } }
        public bool HorzLineRemoval { get; set; }
        public bool VertLineRemovalCap { get { return false; } }
        public bool VertLineRemoval { get; set; }
        public bool StreakRemovalCap { get { return false; } }
        public bool StreakRemoval { get; set; }
        public short StreakWidth { get; set; }

        /// <summary>Reads the barcodes of a side (none when the image is null or reading is off).</summary>
        internal void ReadBarcodes(Bitmap image)
        {
            found.Clear();
            places.Clear();
            if (!Barcode || image == null)
                return;
            try
            {
                BarcodeReader reader = new BarcodeReader();
                reader.Options.TryHarder = true;
                reader.Options.PossibleFormats = new List<BarcodeFormat>();
                foreach (KeyValuePair<enumContants, BarcodeFormat> t in Types)
                    if (BarType == 0 || (BarType & (int)t.Key) != 0)
                        reader.Options.PossibleFormats.Add(t.Value);
                foreach (Result r in reader.DecodeMultiple(image) ?? new Result[0])
                    if (BarMax <= 0 || found.Count < BarMax)
                    {
                        ResultPoint a = r.ResultPoints[0], b = r.ResultPoints[r.ResultPoints.Length - 1];
                        found.Add(r);
                        places.Add(StandIn.Paper.Bounds(image, a.X, a.Y, b.X, b.Y));
                    }
            }
            catch (Exception ex)
            {
                int code = (int)KScanLib.eCustomErrorCodes.KGERRIMAGEERROR;
                string text = ex.Message;
                sink.Error(ref code, ref text);
            }
        }

        // Results of the side being ended, 1-based.
        public short PEBarCodeCount { get { return (short)found.Count; } }
        public string get_PEBarCodeString(short index) { return found[index - 1].Text; }
        public short get_PEBarCodeLeft(short index) { return (short)places[index - 1].Left; }
        public short get_PEBarCodeTop(short index) { return (short)places[index - 1].Top; }
        public short get_PEBarCodeType(short index)
        {
            foreach (KeyValuePair<enumContants, BarcodeFormat> t in Types)
                if (t.Value == found[index - 1].BarcodeFormat)
                    return (short)t.Key;
            return 0;
        }

        // The rest of the interface reports nothing this stand-in measures.
        public void AboutBox() { throw new NotSupportedException(); }
        public float get_PEDeshadeTop(short index) { throw new NotSupportedException(); }
        public float get_PEDeshadeLeft(short index) { throw new NotSupportedException(); }
        public float get_PEDeshadeHeight(short index) { throw new NotSupportedException(); }
        public float get_PEDeshadeWidth(short index) { throw new NotSupportedException(); }
        public float get_PEDeshadeSize(short index) { throw new NotSupportedException(); }
        public float get_PEHorzLineXCoord(short index) { throw new NotSupportedException(); }
        public float get_PEHorzLineYCoord(short index) { throw new NotSupportedException(); }
        public float get_PEHorzLineLength(short index) { throw new NotSupportedException(); }
        public float get_PEHorzLineThickness(short index) { throw new NotSupportedException(); }
        public float get_PEVertLineXCoord(short index) { throw new NotSupportedException(); }
        public float get_PEVertLineYCoord(short index) { throw new NotSupportedException(); }
        public float get_PEVertLineLength(short index) { throw new NotSupportedException(); }
        public float get_PEVertLineThickness(short index) { throw new NotSupportedException(); }
        public void set_PEBarCodeTop(short index, short p1) { throw new NotSupportedException(); }
        public void set_PEBarCodeLeft(short index, short p1) { throw new NotSupportedException(); }
        public void set_PEBarCodeType(short index, short p1) { throw new NotSupportedException(); }
        public void set_PEDeshadeTop(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEDeshadeLeft(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEDeshadeHeight(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEDeshadeWidth(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEDeshadeSize(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEHorzLineXCoord(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEHorzLineYCoord(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEHorzLineLength(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEHorzLineThickness(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEVertLineXCoord(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEVertLineYCoord(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEVertLineLength(short index, float p1) { throw new NotSupportedException(); }
        public void set_PEVertLineThickness(short index, float p1) { throw new NotSupportedException(); }
    }
}
