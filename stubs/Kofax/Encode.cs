// Stands in for the KScan control's image storage: it encodes a scanned side as the control would
// write it, bitonal as a CCITT Group 4 TIFF (LibTiff.NET, since libgdiplus writes no G4) or colour
// as a JPEG.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BitMiracle.LibTiff.Classic;
using StandIn;

namespace Kofax
{
    internal static class Encode
    {
        /// <summary>A bitonal CCITT G4 TIFF of the image: pixels darker than mid-grey are black.</summary>
        public static byte[] G4(Bitmap bmp)
        {
            int stride;
            byte[] pixels = Paper.Pixels(bmp, out stride);
            MemoryStream ms = new MemoryStream();
            using (Tiff tif = Tiff.ClientOpen("page", "w", ms, new TiffStream()))
            {
                tif.SetField(TiffTag.IMAGEWIDTH, bmp.Width);
                tif.SetField(TiffTag.IMAGELENGTH, bmp.Height);
                tif.SetField(TiffTag.BITSPERSAMPLE, 1);
                tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
                tif.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
                tif.SetField(TiffTag.ROWSPERSTRIP, bmp.Height);
                tif.SetField(TiffTag.XRESOLUTION, bmp.HorizontalResolution);
                tif.SetField(TiffTag.YRESOLUTION, bmp.VerticalResolution);
                tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                byte[] row = new byte[(bmp.Width + 7) / 8];
                for (int y = 0; y < bmp.Height; y++)
                {
                    Array.Clear(row, 0, row.Length);
                    for (int x = 0; x < bmp.Width; x++)
                        if (Paper.Luma(pixels, y * stride + x * 3) < 128)
                            row[x >> 3] |= (byte)(0x80 >> (x & 7));
                    tif.WriteScanline(row, y);
                }
            }
            return ms.ToArray();
        }

        /// <summary>A JPEG of the image.</summary>
        public static byte[] Jpeg(Bitmap bmp)
        {
            ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 75L);
            MemoryStream ms = new MemoryStream();
            bmp.Save(ms, codec, parameters);
            return ms.ToArray();
        }
    }
}
