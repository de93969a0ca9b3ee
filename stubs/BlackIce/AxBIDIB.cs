// Stands in for the Black Ice DIB ActiveX control (AxBIDIBLib.AxBIDIB) as frmBarcodes uses it: it
// loads a BMP file into a packed DIB handle, reading the file at once (the caller deletes it next).
// There is no ActiveX under Mono, so it is a plain Control.
using System;
using System.Drawing;
using System.Windows.Forms;
using StandIn;

namespace AxBIDIBLib
{
    public class AxBIDIB : Control
    {
        /// <summary>The image of a BMP file as a DIB handle, 0 when the file cannot be read.</summary>
        public long LoadDIBFromFile(string file)
        {
            try
            {
                using (Bitmap bmp = Paper.Load(file, 1))
                    return Dib.FromBitmap(bmp, 24).ToInt64();
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
