// Stands in for TwainLib, the TWAIN library frmTWAIN drives: one simulated TWAIN source whose paper
// is the image folder of the SCANNER_PAPER_DIR setting (see Paper). Acquire arms a transfer and has
// the window repainted; the next message frmTWAIN's filter passes in is answered TransferReady, and
// TransferPictures then hands each side (front and back alternating when duplex) to PageEnd as a
// packed DIB, 1 bit a pixel for black and white, 8 for grey and 24 for colour, for the receiver to
// free. The source has no user interface of its own and scans its paper as it is, whatever the
// resolution and page size asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StandIn;

namespace TwainLib
{
    public delegate void PageEnd(IntPtr hDib, int resX, int resY);

    public enum TwainCommand
    {
        Not,
        CloseRequest,
        CloseOk,
        TransferReady,
        DeviceEvent
    }

    public class Twain
    {
        public const string SourceName = "Simulated TWAIN Source";

        private IntPtr hwnd;
        private bool pending;
        private short count;

        public event PageEnd PageEnd;

        public bool LibraryInit(IntPtr hwnd)
        {
            this.hwnd = hwnd;
            return true;
        }

        public bool TwainDrvUnavailable { get { return false; } }
        public bool GetSources(ArrayList names) { names.Add(SourceName); return true; }
        public bool GetDefaultSource(ref string name) { name = SourceName; return true; }
        /// <summary>The source selection dialog: with one source there is nothing to choose.</summary>
        public void SelectSource() { }
        public bool SelectSource(string name) { return string.Equals(name, SourceName, StringComparison.OrdinalIgnoreCase); }
        /// <summary>Opens the source's user interface; it has none, so 0.</summary>
        public int Setup() { return 0; }
        public void CloseSrc() { pending = false; }

        public short Resolution { get; set; }
        /// <summary>0 black and white, 1 grey, 2 colour.</summary>
        public short PixelType { get; set; }
        public short PageSize { get; set; }
        public short FeederEnabled { get; set; }
        public short ShowUI { get; set; }
        public bool DefaultResolution { get; set; }
        public bool DefaultPixelType { get; set; }
        public bool DefaultPageSize { get; set; }
        public bool DefaultDuplex { get; set; }
        public bool DefaultFeederEnabled { get; set; }
        public bool ForceToInches { get; set; }
        public bool DuplexEnabled { get; private set; }

        /// <summary>Starts a scan of count sheets (-1 all); 0 when there is no paper.</summary>
        public int Acquire(short count, short duplex, bool colorPermitted, string targetFolder)
        {
            if (Paper.Sides().Count == 0)
                return 0;
            this.count = count;
            DuplexEnabled = duplex != 0;
            pending = true;
            Control window = Control.FromHandle(hwnd);
            if (window != null)
                window.Invalidate();
            return 1;
        }

        public TwainCommand PassMessage(ref Message m)
        {
            if (!pending)
                return TwainCommand.Not;
            pending = false;
            return TwainCommand.TransferReady;
        }

        /// <summary>Raises PageEnd for each side scanned; a side that is not a readable image jams the feeder and ends the transfer.</summary>
        public void TransferPictures()
        {
            List<KeyValuePair<string, int>> sides = Paper.Sides();
            int n = count < 0 ? sides.Count : Math.Min(sides.Count, count * (DuplexEnabled ? 2 : 1));
            int bits = PixelType == 0 ? 1 : PixelType == 1 ? 8 : 24;
            for (int i = 0; i < n; i++)
            {
                Bitmap image;
                try
                {
                    image = Paper.Load(sides[i].Key, sides[i].Value);
                }
                catch (Exception)
                {
                    return;
                }
                using (image)
                {
                    IntPtr hdib = Dib.FromBitmap(image, bits);
                    if (PageEnd != null)
                        PageEnd(hdib, (int)image.HorizontalResolution, (int)image.VerticalResolution);
                }
            }
        }
    }
}
