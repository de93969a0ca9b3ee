// Stands in for the Black Ice TIFF ActiveX control (AxBITIFFLib.AxBITiff) as frmBarcodes uses it:
// it loads a TIFF file into a packed DIB handle. There is no ActiveX under Mono, so it is a plain
// Control.
using System;
using System.Drawing;
using System.Windows.Forms;
using StandIn;

namespace AxBITIFFLib
{
    public class AxBITiff : Control
    {
        /// <summary>The first page of a TIFF file as a DIB handle, 0 when the file cannot be read (the orientation and flag are not used).</summary>
        public long LoadTiffIntoDIB(string file, short orientation, bool flag)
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
