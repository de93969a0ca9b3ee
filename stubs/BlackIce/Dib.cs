// Stands in for the packed device-independent bitmaps (DIBs) that the Black Ice controls and a TWAIN
// source hand out as handles: a BITMAPINFOHEADER, a grey palette and bottom-up rows, in memory from
// Marshal.AllocHGlobal that the receiver frees (shared by the Black Ice and TWAIN stand-ins).
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace StandIn
{
    internal static class Dib
    {
        /// <summary>A packed DIB of the image with 1 (black and white), 8 (grey) or 24 (colour) bits a pixel.</summary>
        public static IntPtr FromBitmap(Bitmap bmp, int bits)
        {
            int w = bmp.Width, h = bmp.Height, srcstride;
            int stride = ((w * bits + 31) & ~31) >> 3;
            int colours = bits == 24 ? 0 : 1 << bits;
            int offset = 40 + colours * 4;
            byte[] dib = new byte[offset + stride * h];
            int[] header = { 40, w, h, 1 | (bits << 16), 0, stride * h,
                (int)(bmp.HorizontalResolution / 0.0254), (int)(bmp.VerticalResolution / 0.0254), colours, 0 };
            Buffer.BlockCopy(header, 0, dib, 0, 40);
            for (int i = 0; i < colours; i++)
                dib[40 + i * 4] = dib[41 + i * 4] = dib[42 + i * 4] = (byte)(i * 255 / (colours - 1));
            byte[] pixels = Paper.Pixels(bmp, out srcstride);
            for (int y = 0; y < h; y++)
            {
                int row = offset + (h - 1 - y) * stride;
                for (int x = 0; x < w; x++)
                {
                    int src = y * srcstride + x * 3;
                    if (bits == 24)
                        Buffer.BlockCopy(pixels, src, dib, row + x * 3, 3);
                    else if (bits == 8)
                        dib[row + x] = (byte)Paper.Luma(pixels, src);
                    else if (Paper.Luma(pixels, src) >= 128)
                        dib[row + (x >> 3)] |= (byte)(0x80 >> (x & 7));
                }
            }
            IntPtr hdib = Marshal.AllocHGlobal(dib.Length);
            Marshal.Copy(dib, 0, hdib, dib.Length);
            return hdib;
        }

        /// <summary>A 24-bit bitmap copied from a packed DIB, which is left for its owner to free.</summary>
        public static Bitmap ToBitmap(IntPtr hdib)
        {
            int[] header = new int[10];
            Marshal.Copy(hdib, header, 0, 10);
            int bits = header[3] >> 16, colours = header[8] != 0 || bits > 8 ? header[8] : 1 << bits;
            int image = (((header[1] * bits + 31) & ~31) >> 3) * Math.Abs(header[2]);
            int size = header[0] + colours * 4 + image;
            byte[] file = new byte[14 + size];
            file[0] = (byte)'B';
            file[1] = (byte)'M';
            BitConverter.GetBytes(file.Length).CopyTo(file, 2);
            BitConverter.GetBytes(14 + size - image).CopyTo(file, 10);
            Marshal.Copy(hdib, file, 14, size);
            using (Bitmap bmp = new Bitmap(new MemoryStream(file)))
                return Paper.Rgb(bmp);
        }
    }
}
