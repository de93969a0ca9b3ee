// Stands in for the Black Ice 1-D barcode ActiveX control (AxBIBRW1DLib.AxBiBrw1D) as frmBarcodes
// uses it: it finds the barcodes of a packed DIB and reads the one in a rectangle, with ZXing.Net,
// and names their codings as that control does. ZXing has no Code 11, Industrial or Matrix 2 of 5
// reader, so those are never read; the detection tuning arguments of the original are not used.
// There is no ActiveX under Mono, so it is a plain Control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StandIn;
using ZXing;

namespace AxBIBRW1DLib
{
    public class AxBiBrw1D : Control
    {
        private const short ErrNoImage = 1, ErrNotRead = 2, ErrNoReader = 3;

        /// <summary>The codings read, by the names the control gives them.</summary>
        private static readonly Dictionary<BarcodeFormat, string> Codings = new Dictionary<BarcodeFormat, string> {
            { BarcodeFormat.CODE_128, "CODE128" }, { BarcodeFormat.CODE_39, "CODE39" }, { BarcodeFormat.CODE_93, "CODE93" },
            { BarcodeFormat.UPC_A, "UPC-A" }, { BarcodeFormat.UPC_E, "UPC-E" }, { BarcodeFormat.EAN_13, "EAN-13" },
            { BarcodeFormat.EAN_8, "EAN-8" }, { BarcodeFormat.ITF, "INTERLEAVED 2 FROM 5" }, { BarcodeFormat.CODABAR, "CODABAR" },
            { BarcodeFormat.PLESSEY, "PLESSEY" }
        };

        private readonly Dictionary<int, List<Rectangle>> positions = new Dictionary<int, List<Rectangle>>();
        private readonly Dictionary<int, List<double>> orientations = new Dictionary<int, List<double>>();
        private int lastposition;
        private short barcodenum, errcode;
        private Rectangle position;
        private double orientation;
        private string coding = "", value = "";

        /// <summary>The rectangle the Read* methods look in; an empty one is the whole image.</summary>
        public short RectLeftTopX { get; set; }
        public short RectLeftTopY { get; set; }
        public short RectHorizontalSize { get; set; }
        public short RectVerticalSize { get; set; }

        /// <summary>Finds the barcodes of the DIB; returns a handle to their positions, 0 when the DIB cannot be read.</summary>
        public int DetectBarCodePositions(long hdib, short dilation, short minbarnum, double minsidelenratio, double maxdistratio, short enlargepct, short maxanglediff)
        {
            Bitmap image = Image(hdib);
            if (image == null)
                return 0;
            using (image)
            {
                List<Rectangle> found = new List<Rectangle>();
                List<double> angles = new List<double>();
                foreach (Result r in Reader(Codings.Keys).DecodeMultiple(image) ?? new Result[0])
                {
                    ResultPoint a = r.ResultPoints[0], b = r.ResultPoints[r.ResultPoints.Length - 1];
                    found.Add(Paper.Bounds(image, a.X, a.Y, b.X, b.Y));
                    angles.Add(Math.Abs(Math.Atan2(b.Y - a.Y, b.X - a.X) * 180 / Math.PI));
                }
                positions[++lastposition] = found;
                orientations[lastposition] = angles;
                barcodenum = (short)found.Count;
                return lastposition;
            }
        }

        public short GetBarCodeNum() { return barcodenum; }
        public short GetErrCode() { return errcode; }

        /// <summary>Selects position i (0-based) of a detection for the Get* corner and orientation methods.</summary>
        public bool GetBarCodePositionStructValues(int pstruct, short i)
        {
            if (!positions.ContainsKey(pstruct) || i < 0 || i >= positions[pstruct].Count)
                return false;
            position = positions[pstruct][i];
            orientation = orientations[pstruct][i];
            return true;
        }

        public short GetLeftTopX() { return (short)position.Left; }
        public short GetLeftTopY() { return (short)position.Top; }
        public short GetRightBottomX() { return (short)(position.Right - 1); }
        public short GetRightBottomY() { return (short)(position.Bottom - 1); }
        /// <summary>Degrees from the horizontal, 0 to 180.</summary>
        public double GetOrientation() { return orientation; }

        public void FreeBarCodePositionStruct(int pstruct)
        {
            positions.Remove(pstruct);
            orientations.Remove(pstruct);
        }

        /// <summary>Reads the barcode of any coding in the rectangle; 0 when read.</summary>
        public int AutomaticReadSkewedBarCode(long hdib) { return Read(hdib, Codings.Keys); }
        public string GetCoding() { return coding; }
        public string GetBarcodeValue() { return value; }
        public string GetBuffer() { return value; }

        public int ReadSkewedCodabarBarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.CODABAR }); }
        public int ReadSkewedCode11BarCode(long hdib) { return ErrNoReader; }
        public int ReadSkewedCode128BarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.CODE_128 }); }
        public int ReadSkewedCode39BarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.CODE_39 }); }
        public int ReadSkewedEAN13BarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.EAN_13 }); }
        public int ReadSkewedEAN8BarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.EAN_8 }); }
        public int ReadSkewedIndustrial25BarCode(long hdib) { return ErrNoReader; }
        public int ReadSkewedInterleaved25BarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.ITF }); }
        public int ReadSkewedMatrix25BarCode(long hdib) { return ErrNoReader; }
        public int ReadSkewedPlesseyBarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.PLESSEY }); }
        public int ReadSkewedUPCABarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.UPC_A }); }
        public int ReadSkewedUPCEBarCode(long hdib) { return Read(hdib, new[] { BarcodeFormat.UPC_E }); }
        public int ReadHorVerCodabarBarCode(long hdib) { return ReadSkewedCodabarBarCode(hdib); }
        public int ReadHorVerCode11BarCode(long hdib) { return ReadSkewedCode11BarCode(hdib); }
        public int ReadHorVerCode128BarCode(long hdib) { return ReadSkewedCode128BarCode(hdib); }
        public int ReadHorVerCode39BarCode(long hdib) { return ReadSkewedCode39BarCode(hdib); }
        public int ReadHorVerEAN13BarCode(long hdib) { return ReadSkewedEAN13BarCode(hdib); }
        public int ReadHorVerEAN8BarCode(long hdib) { return ReadSkewedEAN8BarCode(hdib); }
        public int ReadHorVerIndustrial25BarCode(long hdib) { return ReadSkewedIndustrial25BarCode(hdib); }
        public int ReadHorVerInterleaved25BarCode(long hdib) { return ReadSkewedInterleaved25BarCode(hdib); }
        public int ReadHorVerMatrix25BarCode(long hdib) { return ReadSkewedMatrix25BarCode(hdib); }
        public int ReadHorVerPlesseyBarCode(long hdib) { return ReadSkewedPlesseyBarCode(hdib); }
        public int ReadHorVerUPCABarCode(long hdib) { return ReadSkewedUPCABarCode(hdib); }
        public int ReadHorVerUPCEBarCode(long hdib) { return ReadSkewedUPCEBarCode(hdib); }

        private int Read(long hdib, IEnumerable<BarcodeFormat> formats)
        {
            coding = value = "";
            Bitmap image = Image(hdib);
            if (image == null)
                return errcode = ErrNoImage;
            using (image)
            {
                Rectangle area = new Rectangle(0, 0, image.Width, image.Height);
                if (RectHorizontalSize > 0 && RectVerticalSize > 0)
                {
                    // The rectangle holds the bars only; a reader needs the quiet zone around them.
                    int margin = Math.Max(RectHorizontalSize, RectVerticalSize) / 5 + 10;
                    area.Intersect(Rectangle.Inflate(new Rectangle(RectLeftTopX, RectLeftTopY, RectHorizontalSize, RectVerticalSize), margin, margin));
                }
                Result r;
                using (Bitmap part = image.Clone(area, image.PixelFormat))
                    r = Reader(formats).Decode(part);
                if (r == null)
                    return errcode = ErrNotRead;
                coding = Codings[r.BarcodeFormat];
                value = r.Text;
                return errcode = 0;
            }
        }

        private static BarcodeReader Reader(IEnumerable<BarcodeFormat> formats)
        {
            BarcodeReader reader = new BarcodeReader();
            reader.Options.TryHarder = true;
            reader.Options.PossibleFormats = new List<BarcodeFormat>(formats);
            return reader;
        }

        private Bitmap Image(long hdib)
        {
            try
            {
                return Dib.ToBitmap(new IntPtr(hdib));
            }
            catch (Exception)
            {
                errcode = ErrNoImage;
                return null;
            }
        }
    }
}
