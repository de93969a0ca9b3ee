// Stands in for the paper in a scanner's feeder (shared by the Kofax and TWAIN device stand-ins,
// and its image reading by the Black Ice stand-in): the image files of the folder named by the
// SCANNER_PAPER_DIR environment variable, taken in name order. Each file, or each page of a
// multi-page TIFF, is one side of a sheet; a duplex scan takes them in pairs, front then back. A
// file that is not a readable image jams the feeder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace StandIn
{
    internal static class Paper
    {
        public const string Setting = "SCANNER_PAPER_DIR";

        /// <summary>The sides in the feeder as file and 1-based page; none when the setting names no folder.</summary>
        public static List<KeyValuePair<string, int>> Sides()
        {
            List<KeyValuePair<string, int>> sides = new List<KeyValuePair<string, int>>();
            string folder = Environment.GetEnvironmentVariable(Setting);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return sides;
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
                for (int page = 1; page <= Math.Max(1, PageCount(file)); page++)
                    sides.Add(new KeyValuePair<string, int>(file, page));
            return sides;
        }

        /// <summary>The number of pages in an image file, 0 when it is not a readable image.</summary>
        public static int PageCount(string file)
        {
            try
            {
                using (Image img = Image.FromFile(file))
                    return img.GetFrameCount(FrameDimension.Page);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>A page (1-based) of an image file as a 24-bit bitmap of the file's resolution.</summary>
        public static Bitmap Load(string file, int page)
        {
            using (Image img = Image.FromFile(file))
            {
                if (page > 1)
                    img.SelectActiveFrame(FrameDimension.Page, page - 1);
                return Rgb(img);
            }
        }

        /// <summary>A 24-bit copy of an image, of the image's resolution when it has one.</summary>
        public static Bitmap Rgb(Image img)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
            if (img.HorizontalResolution > 0 && img.VerticalResolution > 0)
                bmp.SetResolution(img.HorizontalResolution, img.VerticalResolution);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.DrawImage(img, 0, 0, img.Width, img.Height);
            }
            return bmp;
        }

        /// <summary>The pixels of a 24-bit bitmap (rows top-down, blue-green-red) and their row length.</summary>
        public static byte[] Pixels(Bitmap bmp, out int stride)
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            stride = data.Stride;
            byte[] pixels = new byte[stride * bmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            bmp.UnlockBits(data);
            return pixels;
        }

        /// <summary>The brightness (0-255) of the pixel at an offset of Pixels.</summary>
        public static int Luma(byte[] pixels, int offset)
        {
            return (pixels[offset] * 114 + pixels[offset + 1] * 587 + pixels[offset + 2] * 299) / 1000;
        }

        /// <summary>
        /// The rectangle of the bars of a barcode read between two points (a reader finds a 1-D
        /// barcode on one scan line, between the middles of its start and stop patterns): widened
        /// along the line to the outer bars, then grown across it over the lines that show the same
        /// bars. A 2-D code's points already span it.
        /// </summary>
        public static Rectangle Bounds(Bitmap image, float x0, float y0, float x1, float y1)
        {
            Rectangle rect = Rectangle.FromLTRB((int)Math.Min(x0, x1), (int)Math.Min(y0, y1), (int)Math.Max(x0, x1) + 1, (int)Math.Max(y0, y1) + 1);
            bool column = rect.Width <= 2 && rect.Height > 2;
            if (!column && rect.Height > 2)
                return rect;
            // u runs along the scan line, v across it.
            int stride, line = column ? rect.Left : rect.Top, vmax = column ? image.Width : image.Height;
            int umax = column ? image.Height : image.Width, limit = Math.Max(3, Math.Max(rect.Width, rect.Height) / 20);
            byte[] pixels = Pixels(image, out stride);
            Func<int, int, bool> dark = (u, v) => Luma(pixels, column ? u * stride + v * 3 : v * stride + u * 3) < 128;
            Func<int, int, int> edge = (u, step) =>
            {
                int last = u;
                for (int run = 0; u >= 0 && u < umax && run <= limit; u += step, run++)
                    if (dark(u, line))
                    {
                        last = u;
                        run = -1;
                    }
                return last;
            };
            int lo = edge(column ? rect.Top : rect.Left, -1), hi = edge(column ? rect.Bottom - 1 : rect.Right - 1, 1), v0 = line, v1 = line;
            Func<int, bool> same = v =>
            {
                int alike = 0;
                for (int u = lo; u <= hi; u++)
                    if (dark(u, v) == dark(u, line))
                        alike++;
                return alike * 20 >= (hi - lo + 1) * 19;
            };
            while (v0 > 0 && same(v0 - 1))
                v0--;
            while (v1 < vmax - 1 && same(v1 + 1))
                v1++;
            return column ? Rectangle.FromLTRB(v0, lo, v1 + 1, hi + 1) : Rectangle.FromLTRB(lo, v0, hi + 1, v1 + 1);
        }
    }
}
