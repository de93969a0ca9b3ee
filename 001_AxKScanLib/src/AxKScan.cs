using System;
using System.Windows.Forms;

namespace AxKScanLib
{
	/// <summary>
	/// Wrapper of the KScan scanner control. There is no COM or ActiveX hosting under Mono, so it
	/// is a plain Control over a device object: a KScanLib._DKScan created from DeviceType with the
	/// event multicaster as its sink, so the device's events come back through RaiseOn*. The indexed
	/// members go through _DKScan; the scalar properties, which the interop's dispinterface does not
	/// declare, are reached late-bound, as IDispatch reaches them.
	/// </summary>
	public class AxKScan : Control
	{
		/// <summary>The type of the device, created with the event sink as its argument.</summary>
		public const string DeviceType = "Kofax.KScanDevice, Kofax";

		private KScanLib._DKScan ocx;
		private dynamic dev;
		private AxKScanEventMulticaster eventMulticaster;

		public AxKScan()
		{
			eventMulticaster = new AxKScanEventMulticaster(this);
			ocx = (KScanLib._DKScan)Activator.CreateInstance(Type.GetType(DeviceType, true), eventMulticaster);
			dev = ocx;
		}

		public event EventHandler BatchStart;
		public event EventHandler BatchEnd;
		public event EventHandler PageStart;
		public event EventHandler PageEnd;
		public event EventHandler PageAnnotate;
		public event EventHandler Idle;
		public event _DKScanEvents_PageDoneEventHandler PageDone;
		public event _DKScanEvents_ErrorEventHandler ErrorEvent;

		internal void RaiseOnBatchStart(object sender, EventArgs e) { if (BatchStart != null) BatchStart(sender, e); }
		internal void RaiseOnBatchEnd(object sender, EventArgs e) { if (BatchEnd != null) BatchEnd(sender, e); }
		internal void RaiseOnPageStart(object sender, EventArgs e) { if (PageStart != null) PageStart(sender, e); }
		internal void RaiseOnPageEnd(object sender, EventArgs e) { if (PageEnd != null) PageEnd(sender, e); }
		internal void RaiseOnPageAnnotate(object sender, EventArgs e) { if (PageAnnotate != null) PageAnnotate(sender, e); }
		internal void RaiseOnIdle(object sender, EventArgs e) { if (Idle != null) Idle(sender, e); }
		internal void RaiseOnPageDone(object sender, _DKScanEvents_PageDoneEvent e) { if (PageDone != null) PageDone(sender, e); }
		internal void RaiseOnErrorEvent(object sender, _DKScanEvents_ErrorEvent e) { if (ErrorEvent != null) ErrorEvent(sender, e); }

		/// <summary>Runs an action on the device; START returns when the batch has ended.</summary>
		public KScanLib.enumAction Action { set { dev.Action = value; } }
		public KScanLib.enumActiveDevice ActiveDevice { get { return dev.ActiveDevice; } set { dev.ActiveDevice = value; } }
		public KScanLib.enumActiveDialog ActiveDialog { get { return dev.ActiveDialog; } set { dev.ActiveDialog = value; } }
		public string DeviceAlias { get { return dev.DeviceAlias; } set { dev.DeviceAlias = value; } }
		public bool DeviceBusy { get { return dev.DeviceBusy; } }
		public bool DeviceReserved { get { return dev.DeviceReserved; } }
		public short DeviceStatus { get { return dev.DeviceStatus; } }
		public int Err { get { return dev.Err; } set { dev.Err = value; } }
		public object ImageProcCtl { get { return dev.ImageProcCtl; } set { dev.ImageProcCtl = value; } }
		public string IniFileName { get { return dev.IniFileName; } set { dev.IniFileName = value; } }
		public string IniSectionName { get { return dev.IniSectionName; } set { dev.IniSectionName = value; } }

		public KScanLib.enumDeviceMethod DeviceMethod { get { return dev.DeviceMethod; } set { dev.DeviceMethod = value; } }
		public int DeviceDelete { get { return dev.DeviceDelete; } set { dev.DeviceDelete = value; } }
		public bool DeviceDeleteChecked { get { return dev.DeviceDeleteChecked; } set { dev.DeviceDeleteChecked = value; } }
		public bool DeviceDeleteEnabled { get { return dev.DeviceDeleteEnabled; } set { dev.DeviceDeleteEnabled = value; } }
		public float DevicePickingHeight { get { return dev.DevicePickingHeight; } set { dev.DevicePickingHeight = value; } }
		public float DevicePickingLeft { get { return dev.DevicePickingLeft; } set { dev.DevicePickingLeft = value; } }
		public float DevicePickingTop { get { return dev.DevicePickingTop; } set { dev.DevicePickingTop = value; } }
		public float DevicePickingWidth { get { return dev.DevicePickingWidth; } set { dev.DevicePickingWidth = value; } }
		public bool DevicePickingPixels { get { return dev.DevicePickingPixels; } set { dev.DevicePickingPixels = value; } }
		public bool DevicePickingRect { get { return dev.DevicePickingRect; } set { dev.DevicePickingRect = value; } }
		public KScanLib.enumKGRotate DeviceRotate { get { return dev.DeviceRotate; } set { dev.DeviceRotate = value; } }
		public bool DeviceRotateCap { get { return dev.DeviceRotateCap; } }

		public short IOCompression { get { return dev.IOCompression; } set { dev.IOCompression = value; } }
		public short IOCompressionCap { get { return dev.IOCompressionCap; } }
		public string IOStgFlt { get { return dev.IOStgFlt; } set { dev.IOStgFlt = value; } }
		public string IOStgFltExt { get { return dev.IOStgFltExt; } }
		public KScanLib.enumKGIOWriteMode IOWriteMode { get { return dev.IOWriteMode; } set { dev.IOWriteMode = value; } }

		/// <summary>The side being ended (valid in PageEnd); the device writes it to PEFileName, if one is set there.</summary>
		public bool PEFront { get { return dev.PEFront; } }
		public bool PEDelete { get { return dev.PEDelete; } }
		public string PEFileName { get { return dev.PEFileName; } set { dev.PEFileName = value; } }
		/// <summary>The file and page the disk channel imports next, set in PageStart; an empty name ends the import.</summary>
		public string PSFileName { get { return dev.PSFileName; } set { dev.PSFileName = value; } }
		public short PSPage { get { return dev.PSPage; } set { dev.PSPage = value; } }
		public short PSPageCount { get { return dev.PSPageCount; } }

		public bool ScanBack { get { return dev.ScanBack; } set { dev.ScanBack = value; } }
		public bool ScanBackCap { get { return dev.ScanBackCap; } }
		public bool ScanDuplex { get { return dev.ScanDuplex; } set { dev.ScanDuplex = value; } }
		public bool ScanDuplexCap { get { return dev.ScanDuplexCap; } }
		public short ScanColorMode { get { return dev.ScanColorMode; } set { dev.ScanColorMode = value; } }
		public short ScanDpi { get { return dev.ScanDpi; } set { dev.ScanDpi = value; } }
		public short ScanDpiCap { get { return dev.ScanDpiCap; } }
		public short ScanSize { get { return dev.ScanSize; } set { dev.ScanSize = value; } }
		public short ScanSizeCap { get { return dev.ScanSizeCap; } }
		public short ScanSource { get { return dev.ScanSource; } set { dev.ScanSource = value; } }
		public short ScanCustomRes { get { return dev.ScanCustomRes; } set { dev.ScanCustomRes = value; } }
		public KScanLib.enumScanSideMode ScanSideMode { get { return dev.ScanSideMode; } set { dev.ScanSideMode = value; } }

		/// <summary>Channel and storage-format lists, 1-based, ending in "".</summary>
		public string get_DeviceScanCap(short index) { return ocx.get_DeviceScanCap(index); }
		public string get_DeviceDiskCap(short index) { return ocx.get_DeviceDiskCap(index); }
		public string get_IOStgFltCap(short index) { return ocx.get_IOStgFltCap(index); }
	}
}
