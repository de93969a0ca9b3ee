using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace DbAcqCommon
{
    /// <summary>
    /// Writes acquired page images.
    /// </summary>
    public partial class ImageHandler
    {
        /// <summary>
        /// Saves a TIFF. CCITT Group 4 is written bitonal (pixels darker than mid-grey are black)
        /// with LibTiff.NET, since libgdiplus writes no G4; other compressions go through GDI+.
        /// </summary>
        public static void SaveTIFF(Bitmap bmp, string filename, EncoderValue compression)
        {
            if (compression != EncoderValue.CompressionCCITT4)
            {
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)compression);
                bmp.Save(filename, Codec(ImageFormat.Tiff), parameters);
                return;
            }
            int w = bmp.Width, h = bmp.Height;
            byte[] pixels;
            int stride;
            using (Bitmap rgb = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(rgb))
                {
                    g.DrawImage(bmp, 0, 0, w, h);
                }
                BitmapData data = rgb.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                stride = data.Stride;
                pixels = new byte[stride * h];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                rgb.UnlockBits(data);
            }
            using (Tiff tif = Tiff.Open(filename, "w"))
            {
                if (tif == null)
                {
                    throw new System.IO.IOException("Cannot write " + filename);
                }
                tif.SetField(TiffTag.IMAGEWIDTH, w);
                tif.SetField(TiffTag.IMAGELENGTH, h);
                tif.SetField(TiffTag.BITSPERSAMPLE, 1);
                tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
                tif.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
                tif.SetField(TiffTag.ROWSPERSTRIP, h);
                tif.SetField(TiffTag.XRESOLUTION, bmp.HorizontalResolution);
                tif.SetField(TiffTag.YRESOLUTION, bmp.VerticalResolution);
                tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                byte[] row = new byte[(w + 7) / 8];
                for (int y = 0; y < h; y++)
                {
                    Array.Clear(row, 0, row.Length);
                    for (int x = 0; x < w; x++)
                    {
                        int i = y * stride + x * 3;
                        if (pixels[i] * 114 + pixels[i + 1] * 587 + pixels[i + 2] * 299 < 128000)
                        {
                            row[x >> 3] |= (byte)(0x80 >> (x & 7));
                        }
                    }
                    tif.WriteScanline(row, y);
                }
            }
        }

        /// <summary>Saves a JPEG of the given quality (0-100).</summary>
        public static void SaveJPEG(Bitmap bmp, string filename, int quality)
        {
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            bmp.Save(filename, Codec(ImageFormat.Jpeg), parameters);
        }

        private static ImageCodecInfo Codec(ImageFormat format)
        {
            return Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == format.Guid);
        }

        private readonly List<string> m_filenames = new List<string>();

        /// <summary>The full names of the files the last CopyImage wrote, in page order.</summary>
        public List<string> FileNames
        {
            get { return m_filenames; }
        }

        /// <summary>
        /// Copies an image into the target folder (which ends in a separator) as prefix + index in
        /// four digits + extension (.TIF for TIFF files, else the file's own), one file per page:
        /// page pageindex only (1-based), or every page when pageindex is -1. Pages are numbered
        /// from firstindex. A single page is copied as it is; the pages of a multi-page TIFF are
        /// written as bitonal CCITT G4 TIFFs. False when the file cannot be read or written.
        /// </summary>
        public bool CopyImage(string source, string targetfolder, string prefix, int firstindex, int pageindex)
        {
            m_filenames.Clear();
            try
            {
                string extension = Path.GetExtension(source).ToUpperInvariant();
                if (extension == ".TIFF")
                {
                    extension = ".TIF";
                }
                using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(source))))
                {
                    int pages = extension == ".TIF" ? image.GetFrameCount(FrameDimension.Page) : 1;
                    int first = pageindex == -1 ? 1 : pageindex;
                    int last = pageindex == -1 ? pages : pageindex;
                    if (first < 1 || last > pages)
                    {
                        throw new ArgumentOutOfRangeException("pageindex", "No page " + pageindex + " in " + source);
                    }
                    for (int page = first; page <= last; page++)
                    {
                        string target = targetfolder + prefix + Globals.PaddedFileIndexTo4(firstindex++) + extension;
                        if (pages == 1)
                        {
                            File.Copy(source, target, true);
                        }
                        else
                        {
                            image.SelectActiveFrame(FrameDimension.Page, page - 1);
                            using (Bitmap bmp = new Bitmap(image))
                            {
                                if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
                                {
                                    bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                                }
                                SaveTIFF(bmp, target, EncoderValue.CompressionCCITT4);
                            }
                        }
                        m_filenames.Add(target);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Globals.LogErrorMessage(ex.ToString());
                return false;
            }
        }
    }
}
