// Stands in for the engine of the KScan scanner control (KScanLib._DKScan), the device behind
// AxKScanLib.AxKScan: a simulated scanner with a sheet feeder whose paper is the image folder of the
// SCANNER_PAPER_DIR setting (see Paper), and a disk channel that imports, page by page, the image
// files the program names at PageStart. It raises the control's events into the sink it is given,
// writes each kept side to the file name the program sets at PageEnd (bitonal as a CCITT G4 TIFF,
// "JPG" storage as JPEG), drops sides whose encoded size is under DeviceDelete when that is checked,
// and has the image-processing stand-in read the barcodes of each side.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using KScanLib;
using StandIn;

namespace Kofax
{
    public class KScanDevice : _DKScan
    {
        public const string ScannerChannel = "Simulated Scanner";
        public const string DiskChannel = "Simulated Disk";
        private const short Feeder = 1;
        private static readonly string[] Transient = { "IniFileName", "IniSectionName", "ActiveDialog", "ActiveDevice",
            "DeviceAlias", "Err", "ImageProcCtl", "PEFileName", "PSFileName", "PSPage" };

        private readonly _DKScanEvents sink;
        private bool abort;
        private string psfilename = "";

        public KScanDevice(_DKScanEvents sink)
        {
            this.sink = sink;
        }

        public enumActiveDevice ActiveDevice { get; set; }
        public enumActiveDialog ActiveDialog { get; set; }
        public string DeviceAlias { get; set; } = "";
        public bool DeviceBusy { get; private set; }
        public bool DeviceReserved { get; private set; }
        /// <summary>
        /// Never online: the program polls the status before a scan and waits for ever while an online
        /// device reports no paper movement.
        /// </summary>
        public short DeviceStatus { get { return 0; } }
        public int Err { get; set; }
        public object ImageProcCtl { get; set; }
        public string IniFileName { get; set; }
        public string IniSectionName { get; set; }

        public enumDeviceMethod DeviceMethod { get; set; } = enumDeviceMethod.KSDEVICE_MULTIPLE;
        public int DeviceDelete { get; set; }
        public bool DeviceDeleteChecked { get; set; }
        public bool DeviceDeleteEnabled { get; set; }
        public float DevicePickingHeight { get; set; }
        public float DevicePickingLeft { get; set; }
        public float DevicePickingTop { get; set; }
        public float DevicePickingWidth { get; set; }
        public bool DevicePickingPixels { get; set; }
        public bool DevicePickingRect { get; set; }
        public enumKGRotate DeviceRotate { get; set; }
        public bool DeviceRotateCap { get { return true; } }

        public short IOCompression { get; set; } = (short)enumContants.KSSTORAGECOMPG4;
        public short IOCompressionCap { get { return (short)(enumContants.KSSTORAGECOMPG4 | enumContants.KSSTORAGECOMPJPEG); } }
        public string IOStgFlt { get; set; } = "TIFF";
        public string IOStgFltExt { get { return IOStgFlt == "JPG" ? "JPG" : "TIF"; } }
        public enumKGIOWriteMode IOWriteMode { get; set; }

        public bool PEFront { get; private set; }
        public bool PEDelete { get; private set; }
        public string PEFileName { get; set; }
        /// <summary>The file the disk channel imports; setting it counts its pages.</summary>
        public string PSFileName
        {
            get { return psfilename; }
            set
            {
                psfilename = value ?? "";
                PSPageCount = (short)(psfilename == "" ? 0 : Paper.PageCount(psfilename));
            }
        }
        public short PSPage { get; set; }
        public short PSPageCount { get; private set; }

        // The simulated scanner scans at the resolution and size of its paper's images, in every
        // mode and size it is asked for.
        public bool ScanBack { get; set; }
        public bool ScanBackCap { get { return true; } }
        public bool ScanDuplex { get; set; }
        public bool ScanDuplexCap { get { return true; } }
        public short ScanColorMode { get; set; } = (short)enumContants.KSSCANCOLORMODEBITONAL;
        public short ScanDpi { get; set; }
        public short ScanDpiCap { get { return 0x7FFF; } }
        public short ScanSize { get; set; }
        public short ScanSizeCap { get { return 0x7FFF; } }
        public short ScanSource { get; set; } = Feeder;
        public short ScanCustomRes { get; set; }
        public enumScanSideMode ScanSideMode { get; set; }

        public string get_DeviceScanCap(short index) { return index == 1 ? ScannerChannel : ""; }
        public string get_DeviceDiskCap(short index) { return index == 1 ? DiskChannel : ""; }
        public string get_IOStgFltCap(short index) { return index == 1 ? "TIFF" : index == 2 ? "JPG" : ""; }

        public enumAction Action
        {
            set
            {
                switch (value)
                {
                    case enumAction.KSACTIONRESERVE:
                        string channel = ActiveDevice == enumActiveDevice.KSACTIVEDEVICE_DISK ? DiskChannel : ScannerChannel;
                        if (!string.Equals(DeviceAlias, channel, StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException("No channel " + DeviceAlias + " on this device");
                        DeviceReserved = true;
                        break;
                    case enumAction.KSACTIONUNRESERVE:
                        DeviceReserved = false;
                        break;
                    case enumAction.KSACTIONRESET:
                        PSFileName = "";
                        break;
                    case enumAction.KSACTIONREAD:
                        Ini.Read(this, IniFileName, IniSectionName, Transient);
                        break;
                    case enumAction.KSACTIONWRITE:
                        Ini.Write(this, IniFileName, IniSectionName, Transient);
                        break;
                    case enumAction.KSACTIONDIALOG:
                        SettingsDialog.Show(this, DeviceAlias + " " + ActiveDialog);
                        break;
                    case enumAction.KSACTIONABORT:
                        abort = true;
                        break;
                    case enumAction.KSACTIONSTART:
                        Start();
                        break;
                }
            }
        }

        private void Start()
        {
            if (!DeviceReserved)
                throw new InvalidOperationException("The device is not reserved");
            DeviceBusy = true;
            abort = false;
            try
            {
                sink.BatchStart();
                if (ActiveDevice == enumActiveDevice.KSACTIVEDEVICE_DISK)
                    Import();
                else
                    Scan();
                sink.BatchEnd();
            }
            finally
            {
                DeviceBusy = false;
            }
        }

        /// <summary>Feeds the paper sheet by sheet until it runs out (one sheet when single).</summary>
        private void Scan()
        {
            List<KeyValuePair<string, int>> sides = Paper.Sides();
            int sheetsides = ScanDuplex ? 2 : 1;
            for (int i = 0; i < sides.Count; i += sheetsides)
            {
                for (int side = 0; side < sheetsides && i + side < sides.Count; side++)
                {
                    if (abort)
                    {
                        Error(eCustomErrorCodes.KGERRABORTED, "Scanning aborted");
                        return;
                    }
                    Bitmap image;
                    try
                    {
                        image = Paper.Load(sides[i + side].Key, sides[i + side].Value);
                    }
                    catch (Exception)
                    {
                        Error(eCustomErrorCodes.KGERRSCANNERPAPERJAM, "Paper jam");
                        return;
                    }
                    sink.PageStart();
                    EndPage(image, side == 0);
                }
                if (DeviceMethod == enumDeviceMethod.KSDEVICE_SINGLE)
                    return;
            }
            Error(eCustomErrorCodes.KGERRSCANNERNOPAPER, "No paper in the feeder");
        }

        /// <summary>Asks at each PageStart for the file and page to import, until the file name is empty.</summary>
        private void Import()
        {
            PSFileName = "";
            while (true)
            {
                if (abort)
                {
                    Error(eCustomErrorCodes.KGERRABORTED, "Import aborted");
                    return;
                }
                sink.PageStart();
                if (PSFileName == "")
                    return;
                Bitmap image;
                try
                {
                    image = Paper.Load(PSFileName, PSPage);
                }
                catch (Exception)
                {
                    Error(eCustomErrorCodes.KGERRREADINGDATA, "Cannot read page " + PSPage + " of " + PSFileName);
                    return;
                }
                EndPage(image, true);
                if (DeviceMethod == enumDeviceMethod.KSDEVICE_SINGLE)
                    return;
            }
        }

        private void EndPage(Bitmap side, bool front)
        {
            using (Bitmap image = Turn(side))
            {
                byte[] data = IOStgFlt == "JPG" ? Encode.Jpeg(image) : Encode.G4(image);
                PEFront = front;
                PEDelete = DeviceDeleteChecked && data.Length < DeviceDelete;
                KImgpDevice imgp = ImageProcCtl as KImgpDevice;
                if (imgp != null)
                    imgp.ReadBarcodes(PEDelete ? null : image);
                PEFileName = "";
                sink.PageEnd();
                if (!string.IsNullOrEmpty(PEFileName))
                    File.WriteAllBytes(PEFileName, data);
                sink.Idle();
            }
        }

        /// <summary>The side turned by DeviceRotate (90 to the left is a quarter turn anticlockwise).</summary>
        private Bitmap Turn(Bitmap image)
        {
            RotateFlipType turn = DeviceRotate == enumKGRotate.kgRotate90ToLeft ? RotateFlipType.Rotate270FlipNone
                : DeviceRotate == enumKGRotate.kgRotate180 ? RotateFlipType.Rotate180FlipNone
                : DeviceRotate == enumKGRotate.kgRotate90ToRight ? RotateFlipType.Rotate90FlipNone
                : RotateFlipType.RotateNoneFlipNone;
            if (turn == RotateFlipType.RotateNoneFlipNone)
                return image;
            // Turned at 32 bits a pixel: libgdiplus crashes turning some 24-bit bitmaps.
            using (image)
            using (Bitmap argb = new Bitmap(image))
            {
                argb.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                argb.RotateFlip(turn);
                return Paper.Rgb(argb);
            }
        }

        private void Error(eCustomErrorCodes code, string text)
        {
            short ncode = (short)code;
            sink.Error(ref ncode, ref text);
        }

        // The rest of the interface: the scanner model and engine lists this stand-in does not have.
        public void set_IOStgFltCap(short index, string value) { throw new NotSupportedException(); }
        public void set_DeviceScanCap(short index, string value) { throw new NotSupportedException(); }
        public void set_DeviceDiskCap(short index, string value) { throw new NotSupportedException(); }
        public string get_ScanModelCap(short index) { throw new NotSupportedException(); }
        public void set_ScanModelCap(short index, string value) { throw new NotSupportedException(); }
        public string get_DeviceEngineCap(short index) { throw new NotSupportedException(); }
        public void set_DeviceEngineCap(short index, string value) { throw new NotSupportedException(); }
        public string get_DeviceEngineTypes(short index) { throw new NotSupportedException(); }
        public void set_DeviceEngineTypes(short index, string value) { throw new NotSupportedException(); }
        public void EngineSetSetting(int dwIdent, int dwIndex, object value) { throw new NotSupportedException(); }
        public object EngineGetSetting(int dwIdent, int dwIndex) { throw new NotSupportedException(); }
        public void AboutBox() { throw new NotSupportedException(); }
    }
}
