/*
 * Detects and decodes one-dimensional barcodes through three ActiveX controls that the form
 * creates on first use instead of in its designer code. The file overload turns a TIF into a DIB
 * handle with the TIFF control, or saves any other image as a temporary BMP and loads that with
 * the DIB control. It then passes the handle to the handle overload, which finds barcode regions,
 * reads each one and keeps those whose coding matches the requested type bits. Results go into
 * four parallel lists read through the public properties. The lists are cleared at the start of
 * each handle-level call, so they only ever hold the latest image's barcodes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices; // Need this namespace for DllImport and other low-level services
using DbAcqCommon;

namespace BlackIceBarcodes {
	public class frmBarcodes : System.Windows.Forms.Form {
		/// <summary>
		/// Designer container; InitializeComponent adds nothing to it, and the three controls below
		/// are created in code instead.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created by LoadaxBiBrw1D1; null until then, or after a failed load. Used for detection,
		/// reading and freeing the position struct.
		/// </summary>
		private AxBIBRW1DLib.AxBiBrw1D axBiBrw1D1;
		/// <summary>
		/// Created by LoadaxBITiff1 and used only to load .TIF files into a DIB handle.
		/// </summary>
		private AxBITIFFLib.AxBITiff axBITiff1;
		/// <summary>
		/// Created by LoadaxBIDIB1 and used only to load the temporary BMP written by
		/// GetDibFromColorImage.
		/// </summary>
		private AxBIDIBLib.AxBIDIB axBIDIB1;
		/// <summary>
		/// Set by the first LoadBIControls call, so a control that failed to load is never retried.
		/// </summary>
		private bool m_bictlloadattempted;
		
		/// <summary>
		/// Windows global-memory functions that DisposeOfImage uses to release a DIB handle on
		/// non-Unix platforms.
		/// </summary>
		[DllImport("kernel32.dll", ExactSpelling = true)]
		internal static extern IntPtr GlobalAlloc(int flags, int size);
		[DllImport("kernel32.dll", ExactSpelling = true)]
		internal static extern IntPtr GlobalLock(IntPtr handle);
		[DllImport("kernel32.dll", ExactSpelling = true)]
		internal static extern bool GlobalUnlock(IntPtr handle);
		[DllImport("kernel32.dll", ExactSpelling = true)]
		internal static extern IntPtr GlobalFree(IntPtr handle);
		
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Sets only the form's size, scaling and Load handler; the ActiveX controls are built
		/// later by the Load* methods.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "frmBarcodes";
			this.Text = "frmBarcodes";
			this.Load += new System.EventHandler(frmBarcodes_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Parallel result lists: entry n of each list describes the same barcode, because
		/// GetBarcodes always appends to all four together.
		/// </summary>
		private List<string> m_barvalue = new List<string>();
		private List<string> m_bartype = new List<string>();
		private List<int> m_barleft = new List<int>();
		private List<int> m_bartop = new List<int>();


		/// <summary>
		/// The properties expose the live lists, not copies. A list assigned through a setter is
		/// the one that ClearCollections empties and GetBarcodes fills next.
		/// </summary>
		public List<string> BarValue { get { return m_barvalue; } set { m_barvalue = value; } }
		public List<string> BarType { get { return m_bartype; } set { m_bartype = value; } }
		public List<int> BarLeft { get { return m_barleft; } set { m_barleft = value; } }
		public List<int> BarTop { get { return m_bartop; } set { m_bartop = value; } }


		public frmBarcodes()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Empties all four lists together so their indexes stay aligned.
		/// </summary>
		private void ClearCollections() {
			m_barvalue.Clear();
			m_bartype.Clear();
			m_barleft.Clear();
			m_bartop.Clear();
		}

		/// <summary>
		/// Builds the control and calls CreateControl, which creates its handle without adding it
		/// to the form. On any exception it logs, shows a modal warning and sets the field back to
		/// null, returning false.
		/// </summary>
		private bool LoadaxBiBrw1D1() {
			bool bresults = false;
			try
			{
				axBiBrw1D1 = new AxBIBRW1DLib.AxBiBrw1D();
				axBiBrw1D1.Enabled = true;
				axBiBrw1D1.Location = new System.Drawing.Point(115, 187);
				axBiBrw1D1.Name = "axBiBrw1D1";
				axBiBrw1D1.Size = new System.Drawing.Size(44, 35);
				axBiBrw1D1.TabIndex = 0;
				axBiBrw1D1.CreateControl();
				bresults = true;
			}
			catch(Exception exp)
			{
				DbAcqCommon.Globals.LogErrorMessage(exp.ToString());
				System.Windows.Forms.MessageBox.Show("Failed to load Black-Ice control AxBiBrw1D." + Environment.NewLine + "Please check that BI barcode module has been installed and licensed", "BI Barcode Detection", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				axBiBrw1D1 = null;
			}
				return bresults;
		}

		/// <summary>
		/// Same pattern as LoadaxBiBrw1D1, for the TIFF control.
		/// </summary>
		private bool LoadaxBITiff1()
		{
			bool bresults = false;
			try
			{
				axBITiff1 = new AxBITIFFLib.AxBITiff();
				axBITiff1.Enabled = true;
				axBITiff1.Location = new System.Drawing.Point(132, 113);
				axBITiff1.Name = "axBITiff1";
				axBITiff1.Size = new System.Drawing.Size(16, 15);
				axBITiff1.TabIndex = 1;
				axBITiff1.CreateControl();
				bresults = true;
			}
			catch (Exception exp)
			{
				DbAcqCommon.Globals.LogErrorMessage(exp.ToString());
				System.Windows.Forms.MessageBox.Show("Failed to load Black-Ice control axBITiff." + Environment.NewLine + "Please check that BI barcode module has been installed and licensed", "BI Barcode Detection", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				axBITiff1 = null;
			}
			return bresults;
		}

		/// <summary>
		/// Same pattern as LoadaxBiBrw1D1, for the DIB control.
		/// </summary>
		private bool LoadaxBIDIB1()
		{
			bool bresults = false;
			try
			{
				axBIDIB1 = new AxBIDIBLib.AxBIDIB();
				axBIDIB1.Enabled = true;
				axBIDIB1.Location = new System.Drawing.Point(132, 147);
				axBIDIB1.Name = "axBIDIB1";
				axBIDIB1.Size = new System.Drawing.Size(16, 15);
				axBIDIB1.TabIndex = 2;
				axBIDIB1.CreateControl();
				bresults = true;
			}
			catch (Exception exp)
			{
				DbAcqCommon.Globals.LogErrorMessage(exp.ToString());
				System.Windows.Forms.MessageBox.Show("Failed to load Black-Ice control axBIDIB." + Environment.NewLine + "Please check that BI barcode module has been installed and licensed", "BI Barcode Detection", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				axBIDIB1 = null;
			}
			return bresults;
		}

		/// <summary>
		/// Loads the controls in a fixed order (Brw1D, DIB, TIFF) and stops at the first failure.
		/// After the first attempt, any control still null makes every later call return false at
		/// once. For example, if the DIB control fails, the TIFF control is never tried and no
		/// further warning dialogs appear.
		/// </summary>
		private bool LoadBIControls() {

			bool bresults = true;
			if (axBiBrw1D1 == null || axBIDIB1 == null || axBITiff1 == null) {
				if (m_bictlloadattempted) {
					return false;
				}
			}
			m_bictlloadattempted = true;
			if (axBiBrw1D1 == null) {
				bresults = LoadaxBiBrw1D1();
				if (bresults == false) return false;
			}
			if (axBIDIB1 == null) {
				bresults = LoadaxBIDIB1();
				if (bresults == false) return false;
			}
			if (axBITiff1 == null) {
				bresults = LoadaxBITiff1();
				if (bresults == false) return false;
			}
			return bresults;
		}

		/// <summary>
		/// Writes the image as a BMP next to the source ("scan.jpg" becomes "scan.jpg.bmp",
		/// overwriting any file of that name). It loads that BMP into a DIB handle and then deletes
		/// it. It returns 0 if the image cannot be read or saved, or if the DIB load fails.
		/// </summary>
		private long GetDibFromColorImage(string filename) {
			long lhdib = 0;
			string strbmpname = "";
			strbmpname = filename + ".bmp";

			System.Drawing.Image img = null;
			try {
				img = Image.FromFile(filename);
				img.Save(strbmpname, System.Drawing.Imaging.ImageFormat.Bmp);
				img.Dispose();
			}
			catch (Exception exp) {
				DbAcqCommon.Globals.LogErrorMessage(exp.ToString());
				return 0;
			}
			lhdib = axBIDIB1.LoadDIBFromFile(strbmpname);
			if (lhdib == 0) {
				DbAcqCommon.Globals.LogErrorMessage("Black Ice - LoadDIBFromFile failed to read image");
				return 0;
			}
			// A failed delete is only logged, so the handle is still returned.
			try {
				System.IO.File.Delete(strbmpname);
			}
			catch (Exception exp) {
				DbAcqCommon.Globals.LogErrorMessage(exp.ToString());
			}

			return lhdib;
		}




		/// <summary>
		/// Use this to detect barcodes in a file
		/// </summary>
		public void GetBarcodes(string filename, int barcodetype,	short dilationsize, short minimalbarnumber,	short minimalsidelengthratio, short maxdistanceratio, short enlargepercent, short maxangledifference) {
			// Stays 0 here, since this overload never detects positions itself.
			int pbarposstruct = 0;
			long hdib = 0;
			short tifforientation = 0;

			DbAcqCommon.Globals.LogEventMessage("About to perform Black-Ice barcode recognition");
			bool bcontrolsloaded = LoadBIControls();
			// Returns before the lists are cleared, so a failed load leaves the previous results
			// in place; an empty filename below does the same.
			if (!bcontrolsloaded) return;

			if (string.IsNullOrEmpty(filename)) return;

			// The extension test is case-insensitive and needs at least one character before it.
			// "scan.tif" passes, while "scan.tiff" and a bare ".tif" take the BMP route.
			if (filename.Length > 4 && filename.Substring(filename.Length - 4).ToUpper() == ".TIF") {
				hdib = axBITiff1.LoadTiffIntoDIB(filename, tifforientation, false);
				if (hdib == 0) {
					DbAcqCommon.Globals.LogErrorMessage("Black Ice - LoadTiffIntoDIB failed to read tif image");
					return;
				}
			}
			else {
				hdib = GetDibFromColorImage(filename);
			}

			// The handle overload fills the result lists; the DIB is released only after it
			// returns.
			GetBarcodes(hdib, barcodetype, dilationsize, minimalbarnumber, minimalsidelengthratio, maxdistanceratio, enlargepercent, maxangledifference);
			axBiBrw1D1.FreeBarCodePositionStruct(pbarposstruct);
			DisposeOfImage(hdib);
		}


		/// <summary>
		/// Detects barcode regions in an existing DIB handle, reads each region and appends matches
		/// to the result lists. The handle stays owned by the caller. barcodetype is a bit mask of
		/// BarcodeType values, tested in IsBarcodeRequired.
		/// </summary>
		public void GetBarcodes(long hdib, int barcodetype, short dilationsize, short minimalbarnumber, short minimalsidelengthratio, short maxdistanceratio, short enlargepercent, short maxangledifference) {

			int pbarposstruct = 0;
			short errcode;
			short barcodenum;
			short i;
			short lefttopx;
			short lefttopy;
			short rightbottomx;
			short rightbottomy;
			int readresult;
			double orientation;
			string coding;
			string barvalue;
			bool bsingletypespecification;
			bool bpositionfound;

			DbAcqCommon.Globals.LogEventMessage("About to perform Black-Ice DetectBarCodePositions, bartype:" + barcodetype + " dilation:" + dilationsize + " min_bar_num:" + minimalbarnumber + " min_side_len_ratio:" + minimalsidelengthratio + " max_dist_ratio:" + maxdistanceratio + " enlarge_perc:" + enlargepercent + " max_angle_diff" + maxangledifference + " hdib " + hdib);
			bool bcontrolsloaded = LoadBIControls();
			if (!bcontrolsloaded) return;

      // Results from any earlier call are discarded here, only after the controls have loaded.
      ClearCollections();


			// Clears the rectangle that the read loop left set for the last barcode of a previous
			// call, before detection runs.
			axBiBrw1D1.RectLeftTopX = 0;
			axBiBrw1D1.RectLeftTopY = 0;
			axBiBrw1D1.RectHorizontalSize = 0;
			axBiBrw1D1.RectVerticalSize = 0;

			//First find all locations of Barcodes...
			pbarposstruct = axBiBrw1D1.DetectBarCodePositions(hdib, dilationsize, minimalbarnumber, minimalsidelengthratio / 10.0, maxdistanceratio / 10.0, enlargepercent, maxangledifference);
			// The two ratio arguments are passed in tenths: minimalsidelengthratio 25 reaches the
			// control as 2.5. A zero struct pointer means detection failed; this is the only early
			// return after detection, so it has nothing to free.
			if (pbarposstruct == 0) {
				// Process failed
				errcode = axBiBrw1D1.GetErrCode();
				DbAcqCommon.Globals.LogErrorMessage("Black Ice - DetectBarCodePositions barcode detection process has failed. Err code:" + errcode);
				return;
			}
			else {
				// Process was successful
				barcodenum = axBiBrw1D1.GetBarCodeNum();
				bsingletypespecification = IsSingleBarcodeSpecification(barcodetype);
				bsingletypespecification = false; //Black-Ice can not process multiple barcodes at once per call, so we must call individually.
				// i is a short, matching the control's count type; each index selects one detected
				// region in the position struct.
				for (i = 0; i < barcodenum; i++) {
					// The corner getters are read for every index, but their values are used only
					// when the region was found.
					bpositionfound = axBiBrw1D1.GetBarCodePositionStructValues(pbarposstruct, i);
					lefttopx = axBiBrw1D1.GetLeftTopX();
					lefttopy = axBiBrw1D1.GetLeftTopY();
					rightbottomx = axBiBrw1D1.GetRightBottomX();
					rightbottomy = axBiBrw1D1.GetRightBottomY();
					if (bpositionfound) {
						//Now set the Black-Ice control parameters for this barcodes position within image
						axBiBrw1D1.RectLeftTopX = lefttopx;
						axBiBrw1D1.RectLeftTopY = lefttopy;
						// The size counts both corners: left 100 and right 299 give a width of
						// 200. The cast to short matches the control's property type.
						axBiBrw1D1.RectHorizontalSize = (short)(rightbottomx - lefttopx + 1);
						axBiBrw1D1.RectVerticalSize = (short)(rightbottomy - lefttopy + 1);
						readresult = 0;
						orientation = axBiBrw1D1.GetOrientation();
						coding = "";
						barvalue = "";

						if (bsingletypespecification) {
							// Orientations below 6.0 take the horizontal/vertical reader; anything
							// else takes the skewed reader.
							if (orientation < 6.0) {
								readresult = ReadHorVerBarcode(hdib, barcodetype);
							}
							else {
								readresult = ReadSkewedBarcode(hdib, barcodetype);
							}
							barvalue = axBiBrw1D1.GetBuffer();
						}
						else {
							// The automatic reader supplies both the coding name and the value,
							// which IsBarcodeRequired then filters on.
							readresult = axBiBrw1D1.AutomaticReadSkewedBarCode(hdib);
							coding = axBiBrw1D1.GetCoding();
							barvalue = axBiBrw1D1.GetBarcodeValue();
						}
						// A zero read result means success; any other value is logged and the
						// region is skipped.
						if (readresult == 0) {
							//If we get here, then we have read an actual barcode in the scan
							if (IsBarcodeRequired(barcodetype, coding)) {
								m_barvalue.Add(barvalue);
								m_bartype.Add(coding);
								m_barleft.Add(lefttopx);
								m_bartop.Add(lefttopy);
							}
						}
						else {
							errcode = axBiBrw1D1.GetErrCode();
							DbAcqCommon.Globals.LogErrorMessage("Black Ice - Cannot detect barcode type, or an error occured. Err code:" + readresult);
						}
					}
				}
			}
			// Releases the position struct from DetectBarCodePositions once every region has been
			// read.
			axBiBrw1D1.FreeBarCodePositionStruct(pbarposstruct);
		}


		/// <summary>
		/// Takes the handle as a long, as the controls return it, and wraps it in an IntPtr before
		/// freeing it.
		/// </summary>
		private void DisposeOfImage(long hdib) {
			IntPtr hk;
			hk = new IntPtr(hdib);
			if (Environment.OSVersion.Platform == PlatformID.Unix) { Marshal.FreeHGlobal(hk); return; } // no kernel32 off Windows: the DIB is Marshal.AllocHGlobal memory
			GlobalLock(hk);
			GlobalFree(hk);
			GlobalUnlock(hk);
		}

		/// <summary>
		/// Returns true when the bit for a type is set in bartype and the uppercased coding name
		/// equals that type's name. For example, a mask with both the CODE128 and CODE39 bits and a
		/// found name of "Code39" matches the CODE39 branch. Names outside the twelve listed here
		/// return false.
		/// </summary>
		private bool IsBarcodeRequired(int bartype, string strfoundtype) {
			bool bresults = false;
			if ((bartype & (int)BarcodeType.CODE128) > 0 && strfoundtype.ToUpper() == "CODE128") {
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.CODE39) > 0 && strfoundtype.ToUpper() == "CODE39") {
				bresults = true;
			} else if ((bartype & (int)BarcodeType.UPCA) > 0 && strfoundtype.ToUpper() == "UPC-A") {
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.UPCE) > 0 && strfoundtype.ToUpper() == "UPC-E")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.EAN13) > 0 && strfoundtype.ToUpper() == "EAN-13")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.EAN8) > 0 && strfoundtype.ToUpper() == "EAN-8")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.INTERLEAVED25) > 0 && strfoundtype.ToUpper() == "INTERLEAVED 2 FROM 5")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.INDUSTRIAL25) > 0 && strfoundtype.ToUpper() == "INDUSTRIAL 2 FROM 5")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.MATRIX25) > 0 && strfoundtype.ToUpper() == "MATRIX 2 FROM 5")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.PLESSEY) > 0 && strfoundtype.ToUpper() == "PLESSEY")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.CODABAR) > 0 && strfoundtype.ToUpper() == "CODABAR")
			{
				bresults = true;
			}
			else if ((bartype & (int)BarcodeType.CODE11) > 0 && strfoundtype.ToUpper() == "CODE11")
			{
				bresults = true;
			}
			return bresults;
		}

		/// <summary>
		/// Unlike IsBarcodeRequired, this tests equality, so a mask that combines several types
		/// matches no branch and returns -100. The reader acts on the rectangle set on the control
		/// before the call.
		/// </summary>
		private int ReadSkewedBarcode(long hdib, int bartype)
		{
			int readresult = -100;
			if (bartype == (int)BarcodeType.CODABAR)
				readresult = axBiBrw1D1.ReadSkewedCodabarBarCode(hdib);
			else if (bartype == (int)BarcodeType.CODE11)
				readresult = axBiBrw1D1.ReadSkewedCode11BarCode(hdib);
			else if (bartype == (int)BarcodeType.CODE128)
				readresult = axBiBrw1D1.ReadSkewedCode128BarCode(hdib);
			else if (bartype == (int)BarcodeType.CODE39)
				readresult = axBiBrw1D1.ReadSkewedCode39BarCode(hdib);
			else if (bartype == (int)BarcodeType.EAN13)
				readresult = axBiBrw1D1.ReadSkewedEAN13BarCode(hdib);
			else if (bartype == (int)BarcodeType.EAN8)
				readresult = axBiBrw1D1.ReadSkewedEAN8BarCode(hdib);
			else if (bartype == (int)BarcodeType.INDUSTRIAL25)
				readresult = axBiBrw1D1.ReadSkewedIndustrial25BarCode(hdib);
			else if (bartype == (int)BarcodeType.INTERLEAVED25)
				readresult = axBiBrw1D1.ReadSkewedInterleaved25BarCode(hdib);
			else if (bartype == (int)BarcodeType.MATRIX25)
				readresult = axBiBrw1D1.ReadSkewedMatrix25BarCode(hdib);
			else if (bartype == (int)BarcodeType.PLESSEY)
				readresult = axBiBrw1D1.ReadSkewedPlesseyBarCode(hdib);
			else if (bartype == (int)BarcodeType.UPCA)
				readresult = axBiBrw1D1.ReadSkewedUPCABarCode(hdib);
			else if (bartype == (int)BarcodeType.UPCE)
				readresult = axBiBrw1D1.ReadSkewedUPCEBarCode(hdib);
			return readresult;
		}

		/// <summary>
		/// Same dispatch as ReadSkewedBarcode, using the horizontal/vertical readers; -100 means no
		/// branch matched.
		/// </summary>
		private int ReadHorVerBarcode(long hdib, int bartype)
		{
			int readresult = -100;
			if (bartype == (int)BarcodeType.CODABAR)
				readresult = axBiBrw1D1.ReadHorVerCodabarBarCode(hdib);
			else if (bartype == (int)BarcodeType.CODE11)
				readresult = axBiBrw1D1.ReadHorVerCode11BarCode(hdib);
			else if (bartype == (int)BarcodeType.CODE128)
				readresult = axBiBrw1D1.ReadHorVerCode128BarCode(hdib);
			else if (bartype == (int)BarcodeType.CODE39)
				readresult = axBiBrw1D1.ReadHorVerCode39BarCode(hdib);
			else if (bartype == (int)BarcodeType.EAN13)
				readresult = axBiBrw1D1.ReadHorVerEAN13BarCode(hdib);
			else if (bartype == (int)BarcodeType.EAN8)
				readresult = axBiBrw1D1.ReadHorVerEAN8BarCode(hdib);
			else if (bartype == (int)BarcodeType.INDUSTRIAL25)
				readresult = axBiBrw1D1.ReadHorVerIndustrial25BarCode(hdib);
			else if (bartype == (int)BarcodeType.INTERLEAVED25)
				readresult = axBiBrw1D1.ReadHorVerInterleaved25BarCode(hdib);
			else if (bartype == (int)BarcodeType.MATRIX25)
				readresult = axBiBrw1D1.ReadHorVerMatrix25BarCode(hdib);
			else if (bartype == (int)BarcodeType.PLESSEY)
				readresult = axBiBrw1D1.ReadHorVerPlesseyBarCode(hdib);
			else if (bartype == (int)BarcodeType.UPCA)
				readresult = axBiBrw1D1.ReadHorVerUPCABarCode(hdib);
			else if (bartype == (int)BarcodeType.UPCE)
				readresult = axBiBrw1D1.ReadHorVerUPCEBarCode(hdib);
			return readresult;
		}

		/// <summary>
		/// True only when bartype equals exactly one of the twelve BarcodeType values; any combined
		/// mask or unknown value gives false.
		/// </summary>
		private bool IsSingleBarcodeSpecification(int bartype)
		{
			bool bresults = false;
			if (bartype == (int)BarcodeType.CODABAR)
				bresults = true;
			else if (bartype == (int)BarcodeType.CODE11)
				bresults = true;
			else if (bartype == (int)BarcodeType.CODE128)
				bresults = true;
			else if (bartype == (int)BarcodeType.CODE39)
				bresults = true;
			else if (bartype == (int)BarcodeType.EAN13)
				bresults = true;
			else if (bartype == (int)BarcodeType.EAN8)
				bresults = true;
			else if (bartype == (int)BarcodeType.INDUSTRIAL25)
				bresults = true;
			else if (bartype == (int)BarcodeType.INTERLEAVED25)
				bresults = true;
			else if (bartype == (int)BarcodeType.MATRIX25)
				bresults = true;
			else if (bartype == (int)BarcodeType.PLESSEY)
				bresults = true;
			else if (bartype == (int)BarcodeType.UPCA)
				bresults = true;
			else if (bartype == (int)BarcodeType.UPCE)
				bresults = true;
			return bresults;
		}

		private void frmBlackIceBarcodes_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Attached to Load in InitializeComponent and empty, because the controls are created on
		/// the first GetBarcodes call.
		/// </summary>
		private void frmBarcodes_Load(object sender, EventArgs e)
		{

		}
	}
}
