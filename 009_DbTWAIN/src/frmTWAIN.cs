/*
 * Hosts a TWAIN scan as a modal helper form: once shown, it runs either an image acquisition or
 * the scanner setup dialog, chosen by AutoExecute. Both paths load TWAIN settings (and, for
 * acquisition, barcode settings) from XML in the AcqSource folder when none were supplied, select
 * the configured source, disable the form and install it as an application message filter so TWAIN
 * messages reach the Twain wrapper. Each transferred page arrives in twPageEnd as a DIB handle.
 * There it may be searched for barcodes, is converted to a Bitmap, saved as a numbered TIFF or
 * JPEG and reported through PageEnd2. Close or transfer messages unhook the filter, re-enable and
 * close the form and close the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TwainLib;
using DbAcqCommon;

namespace DbTWAIN
{	
	/// <summary>
	/// Raised once per successfully saved page: the saved file name (empty when the delete flag is
	/// set), whether the page counted as a back side, and the delete flag from the threshold check.
	/// </summary>
	public delegate void PageEnd2(String filename,bool backpage,bool delete);

	/// <summary>
	/// Implements IMessageFilter so that, while a scan or setup is running, every message in the
	/// application's loop is first offered to the TWAIN wrapper.
	/// </summary>
	public class frmTWAIN : System.Windows.Forms.Form, IMessageFilter
		
	{
        private string errortitle = COA.Globalization.MessageFactory.GetString("DbAcquire_Title", "DbAcquire");
        private System.ComponentModel.IContainer components = null;
        public event PageEnd2 PageEnd2;
        /// <summary>
        /// True while this form is installed as a message filter and disabled. EndingScan acts only
        /// when it is set, so unhooking happens once per run however many paths call it.
        /// </summary>
        private bool msgfilter = false;
        /// <summary>
        /// Created lazily by LoadTWAIN, either directly or through TWAINPresent. Its PageEnd event
        /// drives twPageEnd.
        /// </summary>
        private Twain tw = null;
        /// <summary>
        /// Folder used for page files during the current run, copied from m_targetfolder when
        /// ImageAcquire starts.
        /// </summary>
        private string m_folder = "";
        /// <summary>
        /// Number used in the next page's file name. It starts at m_indexstart and advances after
        /// every page that reaches the save step, including pages whose save failed.
        /// </summary>
        private int m_fileindex = 1;
        private string m_targetfolder = "";
        private AcqSource m_acqsource = null;
        private TWAINProps m_twainprops = null;
        private BIBarcodeProps m_bibarcodeprops = null;
        private bool m_colorpermitted = true;
        /// <summary>
        /// Pages received in this run. With duplex on, its parity decides the side: pages 0, 1, 2,
        /// 3 count as front, back, front, back.
        /// </summary>
        private int m_imagecount = 0;
        private int m_indexstart = 1;
        private bool m_duplex = false;
        private bool m_singlepage = false;
        private bool m_propsedited = false;
        private bool m_barcodesearch = true;
        /// <summary>
        /// These four lists run in parallel, so the same index describes one barcode. They are
        /// cleared at the start of every page, so they hold only the current page's results when
        /// PageEnd2 fires.
        /// </summary>
        private List<string> m_bifoundbartype = new List<string>();
        private List<string> m_bifoundbarvalue = new List<string>();
        private List<int> m_bifoundbarleft = new List<int>();
        private List<int> m_bifoundbartop = new List<int>();

        public enum AutoExecuteType
        {
            NONE = 0,
            IMAGEACQUIRE = 1,
            SETUP = 2
        };
        /// <summary>
        /// Decides what frmTWAIN_Shown starts. NONE starts nothing.
        /// </summary>
        private AutoExecuteType m_autoexecute = AutoExecuteType.IMAGEACQUIRE;
        /// <summary>
        /// GDI+ native call that builds a GDI+ bitmap from a BITMAPINFO pointer and a separate
        /// pixel pointer. It returns 0 (Ok) on success.
        /// </summary>
        [DllImportAttribute("gdiplus.dll", EntryPoint =
             "GdipCreateBitmapFromGdiDib", ExactSpelling = true)]
        static extern int GdipCreateBitmapFromGdiDib(
        IntPtr bminfo,
        IntPtr pixdat,
        ref IntPtr image);
        [DllImportAttribute("gdiplus.dll", EntryPoint =
                "GdipBitmapSetResolution",
                ExactSpelling = true, CharSet = CharSet.Unicode)]
        static extern int GdipBitmapSetResolution(IntPtr bitmap,
                float dpix, float dpiy);
        [DllImport("kernel32.dll", ExactSpelling = true)]
        static extern IntPtr GlobalLock(IntPtr handle);
        [DllImport("kernel32.dll", ExactSpelling = true)]
        static extern IntPtr GlobalUnlock(IntPtr handle);
        [DllImport("kernel32.dll", ExactSpelling = true)]
        static extern IntPtr GlobalFree(IntPtr handle);
        public frmTWAIN()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmTWAIN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmTWAIN";
            this.Text = "TWAIN Scanning";
            this.Load += new System.EventHandler(this.frmTWAIN_Load);
            this.Shown += new System.EventHandler(this.frmTWAIN_Shown);
            this.ResumeLayout(false);

        }
        #endregion

        #region properties

        /// <summary>
        /// True when ImageAcquire forced the pixel type to bitonal, meaning m_twainprops now
        /// differs from what was loaded or supplied.
        /// </summary>
        public bool PropsEdited
        { 
            get
            {
                return m_propsedited;
            }
        }
        public bool BarcodeSearch
        {
            get 
            { 
                return m_barcodesearch; 
            }
            set 
            { 
                m_barcodesearch = value; 
            }
        }
        /// <summary>
        /// The setters replace the list objects, so callers share whatever list is current.
        /// ClearBIBarData and BIGetBarcodes work on those same objects.
        /// </summary>
        public List<string> BIFoundBarType
        {
            get 
            { 
                return m_bifoundbartype; 
            }
            set 
            { 
                m_bifoundbartype = value; 
            }
        }
        public List<string> BIFoundBarValue
        {
            get 
            { 
                return m_bifoundbarvalue;
            }
            set 
            { 
                m_bifoundbarvalue = value; 
            }
        }
        public List<int> BIFoundBarLeft
        {
            get 
            { 
                return m_bifoundbarleft;
            }
            set 
            { 
                m_bifoundbarleft = value; 
            }
        }
        public List<int> BIFoundBarTop
        {
            get 
            { 
                return m_bifoundbartop;
            }
            set 
            { 
                m_bifoundbartop = value; 
            }
        }
        /// <summary>
        /// Empties all four lists together so their indexes stay aligned.
        /// </summary>
        private void ClearBIBarData()
        {
            m_bifoundbartype.Clear();
            m_bifoundbarvalue.Clear();
            m_bifoundbarleft.Clear();
            m_bifoundbartop.Clear();
        }
        public AcqSource AcqSource
		{
			get{return m_acqsource;}
			set{m_acqsource=value;}
		}
		public TWAINProps TWAINProps 
		{
			get{return m_twainprops;}
			set{m_twainprops=value;} 
		}
		public BIBarcodeProps BIBarcodeProps
		{
			get{return m_bibarcodeprops;}
			set{m_bibarcodeprops=value;} 
		}
		public AutoExecuteType AutoExecute
		{
			get{return m_autoexecute;}
			set{m_autoexecute=value;}
		}
		public bool Duplex
		{
			set{m_duplex=value;}
		}
		public bool SinglePage
		{
			set{m_singlepage=value;}
		}
		public string TargetFolder
		{
			set{m_targetfolder=value;}
		}
		public bool ColorPermitted
		{
			set{m_colorpermitted=value;}
		}
		public int IndexStart
		{
			set{m_indexstart=value;}
		}

        #endregion

        #region method - load the library 

        /// <summary>
        /// Needs the form's window handle for LibraryInit. Each call makes a new Twain instance and
        /// wires its PageEnd to twPageEnd.
        /// </summary>
        public bool LoadTWAIN()
        {
            tw = new Twain();
            tw.PageEnd += new PageEnd(twPageEnd);
            return tw.LibraryInit(this.Handle);
        }

        #endregion

        #region method - check for twain

        /// <summary>
        /// Loads the library on first use. It returns false, after a warning box, when the wrapper
        /// reports the TWAIN driver unavailable.
        /// </summary>
        private bool TWAINPresent()
        {
            if (tw == null)
            {
                LoadTWAIN();
            }

            if (tw.TwainDrvUnavailable)
            {
                MessageBox.Show("Unable to access twain_32.dll.\r\nCheck to see if there is a TWAIN device available." , 
                    COA.Globalization.MessageFactory.GetString("DbAcquire_TWAIN_Acquire", "TWAIN Acquire"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        #endregion 

        #region ScannerSettings

        /// <summary>
        /// Opens the source's setup dialog through tw.Setup. It returns false only when TWAIN is
        /// missing or the configured source cannot be selected. Otherwise it returns true even when
        /// Setup fails, after unwinding the filter and closing the source.
        /// </summary>
        public bool ScannerSettings()   
        {
            string s = "";

            // Settings come from DbTWAIN.xml in the AcqSource folder unless the caller already set
            // TWAINProps, so AcqSource must be set first in that case.
            if (m_twainprops==null)
            {
                m_twainprops = new TWAINProps();
                m_twainprops.LoadXML(m_acqsource.Folder + "DbTWAIN.xml", ref s);
            }

            if (!TWAINPresent())
            {
                CloseForm();
                return false;
            }

            string sourcename = "";
            GetDefaultSource(ref sourcename);
            // The comparison ignores case, so a matching default source is used as is, without
            // selecting it again.
            if (sourcename.ToUpper() != m_twainprops.DeviceDriverName.ToUpper())
            {
                if (!SelectSource(m_twainprops.DeviceDriverName))
                {
                    MessageBox.Show(
                        COA.Globalization.MessageFactory.GetString("DbAcquire_Err_TWAIN_FailedToConnectToSource", "Failed to connect to specified TWAIN source."), 
                        COA.Globalization.MessageFactory.GetString("DbAcquire_TWAIN_Acquire", "TWAIN Acquire"),
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                    CloseForm();
                    return false;
                }
            }

            // Disabling the form and adding the filter must happen before tw.Setup, so TWAIN's
            // messages from the dialog are caught by PreFilterMessage.
            if (!msgfilter)
            {
                this.Enabled = false;
                msgfilter = true;
                Globals.LogEventMessage("Hooking TWAIN modal dialog wrapper");
                Application.AddMessageFilter(this);
            }

            int iret = tw.Setup();
            // A result of zero or below unwinds here at once. A positive result leaves the filter
            // in place until a close message arrives.
            if (iret <= 0)
            {
                if (msgfilter)
                {
                    EndingScan();
                    tw.CloseSrc();
                }
            }
            return true;
        }

        #endregion

        #region ImageAquire (TWAIN) - return bool

        /// <summary>
        /// Runs one acquisition into m_targetfolder, numbering files from m_indexstart. It returns
        /// false when TWAIN is missing, the source cannot be selected, or the user declines a
        /// black-and-white scan. A failed tw.Acquire still returns true, after unwinding.
        /// </summary>
        public bool ImageAcquire()
        {
            bool bcolorchange = false;
            Int16 fcount = -1;
            Int16 duplex = 0;

            string s = "";
            // Per-run state is reset before anything else, so file numbering and the duplex page
            // parity start fresh each call.
            m_propsedited = false;
            m_folder = m_targetfolder;
            m_fileindex = m_indexstart;
            m_imagecount = 0;

            if (m_twainprops==null)
			{
				m_twainprops = new TWAINProps();
				m_twainprops.LoadXML(m_acqsource.Folder + "DbTWAIN.xml", ref s);
			}

            // Barcode settings are loaded only when barcode search is on. twPageEnd reads them
            // only under the same flag.
            if (m_barcodesearch && m_bibarcodeprops == null)
            {
                m_bibarcodeprops = new BIBarcodeProps();
                m_bibarcodeprops.LoadXML(m_acqsource.Folder + "BIBarcodes.xml", ref s);
            }

            if (!TWAINPresent())
            {
                CloseForm();
                return false;
            }

            string sourcename = "";
            GetDefaultSource(ref sourcename);
            if (sourcename.ToUpper() != m_twainprops.DeviceDriverName.ToUpper())
            {
                if (!SelectSource(m_twainprops.DeviceDriverName))
                {
                    MessageBox.Show(
                        COA.Globalization.MessageFactory.GetString("DbAcquire_Err_TWAIN_FailedToConnectToSource", "Failed to connect to specified TWAIN source."), 
                        COA.Globalization.MessageFactory.GetString("DbAcquire_TWAIN_Acquire", "TWAIN Acquire"),
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information);
                    CloseForm();
                    return false;
                } 
            }

            if (!msgfilter)
            {
                this.Enabled = false;
                msgfilter = true;
                Globals.LogEventMessage("Hooking TWAIN modal dialog wrapper");
                Application.AddMessageFilter(this);
            }

            DialogResult dr;
            // When colour is not allowed, any pixel type other than BITONAL asks the user.
            // Answering No unwinds the filter and closes the form. Answering Yes forces BITONAL in
            // the shared settings and sets PropsEdited at the end.
            if (!m_colorpermitted && m_twainprops.PixelType != DbAcqCommon.Types.twnPixelType.BITONAL)
            {
                dr = MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_ColorScanNotPermitted", "You are not permitted to scan in colour.\r\nDo you wish to continue to scan in black and white?"), 
                    errortitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                {
                    if (msgfilter)
                    {
                        EndingScan();
                        tw.CloseSrc();
                    }

                    CloseForm();
                    return false;
                }
                else
                {
                    m_twainprops.PixelType = DbAcqCommon.Types.twnPixelType.BITONAL;
                    bcolorchange = true;
                }
            }

            if (m_duplex)
            {
                duplex=1;
            }

            // fcount stays -1 unless a single page was requested, in which case it is 1. duplex is
            // passed as 0 or 1 in the same way.
            if (m_singlepage)
            {
                fcount = 1;
            }

            // Settings are copied onto the wrapper before Acquire, converting the boolean options
            // to 0 or 1.
            tw.Resolution = (Int16)m_twainprops.Resolution;
            tw.DefaultResolution = m_twainprops.DefaultResolution;
            tw.PixelType = (Int16)m_twainprops.PixelType;
            tw.DefaultPixelType = m_twainprops.DefaultPixelType;
            tw.PageSize = (Int16)m_twainprops.PageSize;
            tw.DefaultPageSize = m_twainprops.DefaultPageSize;
            tw.DefaultDuplex = m_twainprops.DefaultDuplex;
            if (m_twainprops.FeederEnabled)
            {
                tw.FeederEnabled = 1;
            }
            else
            {
                tw.FeederEnabled = 0;
            }
            tw.DefaultFeederEnabled = m_twainprops.DefaultFeederEnabled;
            tw.ForceToInches = m_twainprops.ForceToInches;

            if (m_twainprops.ShowUI)
            {
                tw.ShowUI = 1;
            }
            else
            {
                tw.ShowUI = 0;
            }

			int iret = tw.Acquire(fcount, duplex, m_colorpermitted, m_targetfolder);

            if (iret <= 0)
            {
                if (msgfilter)
                {
                    EndingScan();
                    Console.WriteLine("CloseSrc @ uctlImageAquire tw.Acquire failed");
                    tw.CloseSrc();
                }
            }

            // The wait cursor stays until EndingScan restores the default cursor.
            WaitCursorEnabled(true);

            if (bcolorchange)
            {
                m_propsedited = true;
            }

            return true;
        }

        #endregion

        #region method - wait cursor enabled

        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled)
            {
                this.Cursor=Cursors.WaitCursor;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        #region SelectSource

        /// <summary>
        /// True here means only that TWAIN is present. The wrapper's selection call reports nothing
        /// back.
        /// </summary>
        public bool SelectSource()
        {
            if (!TWAINPresent())
            {
                return false;
            }

            tw.SelectSource();
            return true;
        }

        /// <summary>
        /// Returns the wrapper's own result for selecting the named source, or false when TWAIN is
        /// missing.
        /// </summary>
        public bool SelectSource(string name)
        {
            if (!TWAINPresent())
            {
                return false;
            }

            return tw.SelectSource(name);
        }

        #endregion

        #region GetDefaultSource

        /// <summary>
        /// On failure, name keeps the caller's value. The scan paths start it empty.
        /// </summary>
        public bool GetDefaultSource(ref string name)
        {
            if (!TWAINPresent())
            {
                return false;
            }
            else
            {
                bool b = tw.GetDefaultSource(ref name);
                return b;
            }
        }

        #endregion

        #region GetSources

		/// <summary>
		/// The list is cleared first, so it is empty when TWAIN is missing.
		/// </summary>
		public bool GetSources(ArrayList sources)
        {
            sources.Clear();

            if (!TWAINPresent())
            {
                return false;
            }
            else
            {
                bool b = tw.GetSources(sources);
                return b;
            }
        }
            
        #endregion

        /// <summary>
        /// Returning false lets a message go on to normal dispatch. Returning true consumes it, so
        /// every message the wrapper recognises is kept from the form's windows.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            
            TwainCommand cmd = tw.PassMessage(ref m);

            if (cmd == TwainCommand.Not)
                return false;
            
            switch (cmd)
            {
                // CloseRequest and CloseOk unwind in the same way: unhook and close the form, then
                // close the source.
                case TwainCommand.CloseRequest:
                {
                    Globals.LogEventMessage("TwainCommand.CloseRequest message intercepted");
                    EndingScan();
                    Console.WriteLine("CloseSrc @ PreFilterMessage TwainCommand.CloseRequest");
                    tw.CloseSrc();
                break;
                }
                case TwainCommand.CloseOk:
                {
                    Globals.LogEventMessage("TwainCommand.CloseOk message intercepted");
                    EndingScan();
                    Console.WriteLine("CloseSrc @ PreFilterMessage TwainCommand.CloseOk");
                    tw.CloseSrc();
                    break;
                }
                // Pages reach twPageEnd through the PageEnd event wired in LoadTWAIN during this
                // transfer. The run is then ended and the source closed.
                case TwainCommand.TransferReady:
                {
                    Globals.LogEventMessage("TwainCommand.TransferReady message intercepted");
                    tw.TransferPictures();
                    Console.WriteLine("CloseSrc @ PreFilterMessage TwainCommand.TransferReady");
                    EndingScan();
                    tw.CloseSrc();
                    break;
                }
                // Device events are consumed and otherwise ignored.
                case TwainCommand.DeviceEvent:
                {
                    break;
                }
            }
            return true;
        }

        #region BIGetBarcodes

        /// <summary>
        /// Copies each value found with the type and position at the same index. The count comes
        /// from BarValue, so the other three arrays must be at least as long.
        /// </summary>
        private void BIGetBarcodes(BlackIceBarcodes.frmBarcodes frmbibarcodes)
        {
            int i = 0;
            foreach (string barval in frmbibarcodes.BarValue)
            {
                m_bifoundbarvalue.Add(barval);
                m_bifoundbartype.Add(frmbibarcodes.BarType[i]);
                m_bifoundbarleft.Add(frmbibarcodes.BarLeft[i]);
                m_bifoundbartop.Add(frmbibarcodes.BarTop[i]);
                i++;
            }
        }
        #endregion

        #region twPageEnd

        /// <summary>
        /// Handles one transferred page. The order matters: barcodes are read from the raw DIB
        /// handle before bitmapFromDIB, because that conversion frees the handle. The page is then
        /// saved and checked against the delete threshold, and PageEnd2 is raised only when the
        /// save succeeded.
        /// </summary>
        private void twPageEnd(IntPtr hbitmap,Int32 resx,Int32 resy)
        {
            bool failure = false;
            bool b = false;
            ClearBIBarData();

			bool isback = false;
			// Without duplex, every page counts as a front page.
			if (tw.DuplexEnabled)
			{
				isback=(m_imagecount%2)==1;
			}

            // Barcodes are read here only when search is on, not deferred by the source, enabled
            // in the module, and the page is a front page or reverse sides are allowed.
            if (m_barcodesearch)
            {
                if (!m_acqsource.BarcodeDefer)
                {
                    if (m_bibarcodeprops.BarcodeModuleEnabled)
                    {
                        if (!isback || m_bibarcodeprops.BarcodeReverseSide)
                        {
                            BlackIceBarcodes.frmBarcodes frmbibarcodes = new BlackIceBarcodes.frmBarcodes();
                            long pnter = hbitmap.ToInt64();
                            frmbibarcodes.GetBarcodes(pnter, m_bibarcodeprops.BarcodeType, m_bibarcodeprops.DilationSize, m_bibarcodeprops.MinimalBarNumber, m_bibarcodeprops.MinimalSideLengthRatio, m_bibarcodeprops.MaxDistanceRatio, m_bibarcodeprops.EnlargePercent, m_bibarcodeprops.MaxAngleDifference);
                            BIGetBarcodes(frmbibarcodes);
                       }
                    }
                }
            }

            Bitmap objBitmap = bitmapFromDIB(hbitmap, resx, resy);
            // A failed conversion returns here, so neither counter advances and no PageEnd2 is
            // raised.
            if (objBitmap == null)
            {
                return;
            }

            string fname = "";
            // Pixel type 0 (TWAIN black and white) is saved as a TIFF with CCITT Group 4
            // compression. Any other type is saved as a JPEG at quality 50. File names combine the
            // folder, "PG", the index as formatted by Globals.PaddedFileIndexTo4, and the
            // extension.
            if (tw.PixelType == 0)
            {
                fname = m_folder + "PG" + Globals.PaddedFileIndexTo4(m_fileindex) + ".TIF";
                b = TrySaveTiff(objBitmap, fname, EncoderValue.CompressionCCITT4);
            }
            else
            {
                fname = m_folder + "PG" + Globals.PaddedFileIndexTo4(m_fileindex) + ".JPG";
                b = TrySaveJpeg(objBitmap, fname, 50);
            }

            // The result becomes the delete flag passed to PageEnd2, and a true result empties the
            // file name sent with it.
            failure=DeleteFileOnThresholdBreach(fname,isback);

            if (failure)
            {
                fname = "";
            }
			Globals.LogEventMessage("Page_end2 data filename:" + fname + " backpage:" + isback + " delete:" + failure);

            if (b)
            {
                // Exceptions thrown by handlers are logged and swallowed, so the counters below
                // still advance.
                try
                {
                    PageEnd2(fname, isback, failure);
                }
                catch (Exception e)
                {
                    Globals.LogErrorMessage(e.ToString());
                }
            }
            // Both counters advance even when saving failed, so a failed page leaves a gap. If
            // page index 3 fails, the next page is saved as index 4.
            m_imagecount++;
            m_fileindex++;
            objBitmap.Dispose();
        }

        #endregion

        #region DeleteFileOnThresholdBreach

        /// <summary>
        /// Picks the back-page or front-page delete switch and threshold for the shared Globals
        /// check, using the side decided in twPageEnd.
        /// </summary>
        private bool DeleteFileOnThresholdBreach(string filename, bool bback)
        {
            bool failure = false;

            if (bback)
            {
                failure=Globals.DeleteFileOnThresholdBreach(m_twainprops.DeleteBackPageEnabled,m_twainprops.BackDeleteThreshold,filename);
            }
            else
            {
                failure=Globals.DeleteFileOnThresholdBreach(m_twainprops.DeleteFrontPageEnabled,m_twainprops.FrontDeleteThreshold,filename);
            }

            return failure;
        }
        #endregion

        #region TrySaveTiff

        /// <summary>
        /// Returns false instead of throwing, after logging, so one bad page does not stop the
        /// transfer.
        /// </summary>
        private bool TrySaveTiff(Bitmap bmp, string outfile, EncoderValue enc)
        {
            try
            {
                ImageHandler.SaveTIFF(bmp, outfile, enc);
                return true;
            }
            catch (Exception e)
            {
                Globals.LogErrorMessage(e.ToString());
                return false;
            }
        }
        #endregion

        #region TrySaveJpeg

        private bool TrySaveJpeg(Bitmap bmp, string outfile, int quality)
        {
            try
            {
				ImageHandler.SaveJPEG(bmp, outfile, quality);
                return true;
            }
            catch (Exception e)
            {
                Globals.LogErrorMessage(e.ToString());
                return false;
            }
        }
        #endregion

        #region EndingScan

        /// <summary>
        /// Undoes the hook made by ScannerSettings or ImageAcquire. It removes the filter, restores
        /// the cursor, re-enables the form and closes it. Because it is guarded by msgfilter, later
        /// calls do nothing.
        /// </summary>
        private void EndingScan()
        {
            if (msgfilter)
            {
                Globals.LogEventMessage("Unhooking TWAIN modal dialog wrapper");
                Application.RemoveMessageFilter(this);
                WaitCursorEnabled(false);
                // Enabled again before the close: a disabled form is not closed under Mono, and the
                // windows its ShowDialog disabled would stay disabled.
                this.Enabled = true;
                msgfilter = false;
                Globals.LogEventMessage("Closing TWAIN modal dialog wrapper");
                CloseForm();
            }
        }

        #endregion

        #region CloseForm
        /// <summary>
        /// Any exception from Hide or Close is discarded, so error paths that call this carry on to
        /// their return.
        /// </summary>
        private void CloseForm()
        {
            try
            {
                this.Hide();
                this.Close();
            }
            catch
            {}
        }
        #endregion

        #region BitmapFromDIB

        /// <summary>
        /// Turns a TWAIN DIB handle into a managed Bitmap with the given DPI, freeing the handle on
        /// success, or returns null after logging. Callers must not touch dibhand afterwards.
        /// </summary>
        private Bitmap bitmapFromDIB(IntPtr dibhand,int resx,int resy)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // No kernel32 or GdipCreateBitmapFromGdiDib off Windows: the DIB (Marshal.AllocHGlobal
                    // memory) is read as a BMP file, its header and palette followed by the pixels.
                    BITMAPINFOHEADER bmi = new BITMAPINFOHEADER();
                    Marshal.PtrToStructure(dibhand, bmi);
                    // offset is the header plus colour table size. Each row is padded to 4 bytes:
                    // at width 2550 and 1 bit per pixel, (2550 + 31) & ~31 = 2560 bits, which is
                    // 320 bytes, times the absolute height.
                    int offset = (int)(GetPixelInfo(dibhand).ToInt64() - dibhand.ToInt64());
                    byte[] bmp = new byte[14 + offset + ((((bmi.biWidth * bmi.biBitCount) + 31) & ~31) >> 3) * Math.Abs(bmi.biHeight)];
                    // A 14-byte BMP file header is written in front: "BM", the total length at
                    // byte 2, and the pixel data start (14 + offset) at byte 10.
                    bmp[0] = (byte)'B';
                    bmp[1] = (byte)'M';
                    BitConverter.GetBytes(bmp.Length).CopyTo(bmp, 2);
                    BitConverter.GetBytes(14 + offset).CopyTo(bmp, 10);
                    Marshal.Copy(dibhand, bmp, 14, bmp.Length - 14);
                    // The outer Bitmap is a copy, so the returned image does not depend on the
                    // MemoryStream, which GDI+ would otherwise need kept open.
                    Bitmap bu = new Bitmap(new Bitmap(new System.IO.MemoryStream(bmp)));
                    bu.SetResolution((float)resx, (float)resy);
                    Marshal.FreeHGlobal(dibhand);
                    return bu;
                }
                IntPtr bmpptr = GlobalLock(dibhand);
                IntPtr pixptr = GetPixelInfo(bmpptr);
                IntPtr bitmap=IntPtr.Zero;
                int iret = GdipCreateBitmapFromGdiDib(bmpptr, pixptr, ref bitmap);
                // Status 0 is GDI+ Ok. Bitmap.FromGDIplus is a non-public static method, reached
                // by reflection to wrap the native bitmap handle in a managed Bitmap.
                if (iret == 0 && bitmap != IntPtr.Zero)
                {
                    MethodInfo mi = typeof(Bitmap).GetMethod("FromGDIplus", BindingFlags.Static | BindingFlags.NonPublic);
                    if (mi == null)
                    {
                        Globals.LogErrorMessage("frmTwain->bitmapFromDIB typeof(Bitmap).GetMethod returned null");
                        return null;
                    }
                    // Copying into a new Bitmap gives an image independent of the wrapped native
                    // one before the DIB memory is freed.
                    Bitmap b = new Bitmap((Image)(mi.Invoke(null, new Object[]{bitmap}) as Bitmap));
					b.SetResolution((float)resx, (float)resy); 
                    GlobalFree(dibhand);
                    dibhand = (IntPtr)0;
                    return b;
                }
                else
                {
					Globals.LogErrorMessage("frmTwain->bitmapFromDIB GdipCreateBitmapFromGdiDib returned 0");
                    return null;
                }
            }
            catch(Exception exp)
            {
                Globals.LogErrorMessage(exp.ToString());
                return null;
            }
        }
        #endregion

        #region struct BITMAPINFOHEADER

        /// <summary>
        /// This is a class rather than a struct so Marshal.PtrToStructure can fill an existing
        /// instance. Its fields total 40 bytes, the usual header size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        private class BITMAPINFOHEADER
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }
        #endregion

		#region GetPixelInfo
		/// <summary>
		/// Returns the address of the pixel data: the header size plus 4 bytes per colour table
		/// entry. When biClrUsed is 0, images of 8 bits or fewer use 2^bits entries. For a 40-byte
		/// header at 1 bit per pixel that is 40 + 8 = 48; at 8 bits, 40 + 1024 = 1064; at 24 bits,
		/// 40.
		/// </summary>
		private IntPtr GetPixelInfo(IntPtr bmpptr)
		{
			BITMAPINFOHEADER bmi = new BITMAPINFOHEADER();
			Marshal.PtrToStructure(bmpptr, bmi);

			Rectangle rc = new Rectangle(0, 0, bmi.biWidth, bmi.biHeight);
			if (bmi.biSizeImage == 0)
				bmi.biSizeImage = (((bmi.biWidth * bmi.biBitCount) + 31) & ~31) >> 3;
			bmi.biSizeImage *= bmi.biHeight;
		
			int cols = bmi.biClrUsed;
			if (cols == 0 && bmi.biBitCount <= 8)
				cols = 1 << bmi.biBitCount;
			cols *= 4; // sizeof(RGBQUAD)
		
			return new IntPtr(bmpptr.ToInt64() + bmi.biSize + cols);
		}
		#endregion 

        /// <summary>
        /// Runs after the form is shown, when its window handle exists for LoadTWAIN.
        /// </summary>
        private void frmTWAIN_Shown(object sender, EventArgs e)
        {
            if (m_autoexecute == AutoExecuteType.IMAGEACQUIRE)
            {
                ImageAcquire();
            }
            else
            if (m_autoexecute==AutoExecuteType.SETUP)
            {
                ScannerSettings();
            }
        }

        private void frmTWAIN_Load(object sender, EventArgs e)
        {

        }
}


    
}
