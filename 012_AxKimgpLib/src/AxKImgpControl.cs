/*
 * Hosts an image-processing device inside a Windows Forms control. The constructor creates a
 * multicaster over this control, then builds the device by type name with that multicaster as its
 * argument, and keeps the one object in two fields: typed as _DKImgp and as dynamic. The scalar
 * properties read and write the device's same-named members through the dynamic field, while the
 * indexed barcode getters mostly use the typed one. RaiseOnErrorEvent passes an error on to
 * ErrorEvent subscribers, and Dispatch hands the device object out to other code.
 */
namespace AxKimgpLib {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Wrapper of the KImgp image-processing control. There is no COM or ActiveX hosting under Mono,
    /// so it is a plain Control over a device object: a KimgpLib._DKImgp created from DeviceType with
    /// the event multicaster as its sink. The indexed barcode results go through _DKImgp; the scalar
    /// properties, which the interop's dispinterface does not declare, are reached late-bound, as
    /// IDispatch reaches them. The scanner control is given the device itself through Dispatch.
    /// </summary>
    public class AxKImgp : Control
    {
        /// <summary>The type of the device, created with the event sink as its argument.</summary>
        public const string DeviceType = "Kofax.KImgpDevice, Kofax";

        /// <summary>
        /// The typed view of the device, used by three of the indexed barcode getters that take a
        /// short index.
        /// </summary>
        private KimgpLib._DKImgp ocx;
        /// <summary>
        /// The same object as ocx, held as dynamic so members resolve at run time; a member the
        /// device lacks throws a RuntimeBinderException at the call, not at compile time.
        /// </summary>
        private dynamic dev;
        /// <summary>
        /// Must exist before the device is built, because the device's constructor receives it.
        /// </summary>
        private AxKImgpEventMulticaster eventMulticaster;

        public AxKImgp()
        {
            eventMulticaster = new AxKImgpEventMulticaster(this);
            // GetType with throwOnError true throws when the type cannot be loaded, so the control
            // is never left with a null device; the cast throws if the created object does not
            // implement _DKImgp.
            ocx = (KimgpLib._DKImgp)Activator.CreateInstance(Type.GetType(DeviceType, true), eventMulticaster);
            // Both fields refer to one object, so a setting made through either is seen through
            // the other.
            dev = ocx;
        }

        public event _DKImgpEvents_ErrorEventHandler ErrorEvent;

        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        internal void RaiseOnErrorEvent(object sender, _DKImgpEvents_ErrorEvent e) { if (ErrorEvent != null) ErrorEvent(sender, e); }

        /// <summary>
        /// Returns the device object itself, so a caller acts on the same device this control
        /// configures.
        /// </summary>
        public object Dispatch { get { return ocx; } }
        /// <summary>Runs an action: DIALOG opens ActiveDialog, READ and WRITE use IniFileName [IniSectionName].</summary>
        public KimgpLib.enumAction Action { set { dev.Action = value; } }
        public KimgpLib.enumActiveDialog ActiveDialog { get { return dev.ActiveDialog; } set { dev.ActiveDialog = value; } }
        public string IniFileName { get { return dev.IniFileName; } set { dev.IniFileName = value; } }
        public string IniSectionName { get { return dev.IniSectionName; } set { dev.IniSectionName = value; } }

        /// <summary>
        /// Each property below is a pass-through: the getter reads and the setter writes the
        /// device's member of the same name, with no caching or checking here, so a value is
        /// whatever the device holds at that moment.
        /// </summary>
        public bool Barcode { get { return dev.Barcode; } set { dev.Barcode = value; } }
        public bool BarcodeCap { get { return dev.BarcodeCap; } }
        public short BarType { get { return dev.BarType; } set { dev.BarType = value; } }
        public short BarMax { get { return dev.BarMax; } set { dev.BarMax = value; } }
        public float BarWidth { get { return dev.BarWidth; } set { dev.BarWidth = value; } }
        public float BarHeight { get { return dev.BarHeight; } set { dev.BarHeight = value; } }
        public short BarOrientation { get { return dev.BarOrientation; } set { dev.BarOrientation = value; } }
        public short BarHorzMax { get { return dev.BarHorzMax; } set { dev.BarHorzMax = value; } }
        public short BarReturnsPatch { get { return dev.BarReturnsPatch; } set { dev.BarReturnsPatch = value; } }
        public short BarLength { get { return dev.BarLength; } set { dev.BarLength = value; } }
        public KimgpLib.enumBarQuality BarQuality { get { return dev.BarQuality; } set { dev.BarQuality = value; } }
        public bool BarRatio { get { return dev.BarRatio; } set { dev.BarRatio = value; } }
        public bool BarLearn { get { return dev.BarLearn; } set { dev.BarLearn = value; } }

        /// <summary>
        /// The *Cap getters have no setter; they report what the device supports, and the settings
        /// that follow each one are its switches and sizes.
        /// </summary>
        public bool SkewCorrectCap { get { return dev.SkewCorrectCap; } }
        public bool SkewDetect { get { return dev.SkewDetect; } set { dev.SkewDetect = value; } }
        public bool SkewCorrect { get { return dev.SkewCorrect; } set { dev.SkewCorrect = value; } }
        public short SkewMinAngle { get { return dev.SkewMinAngle; } set { dev.SkewMinAngle = value; } }
        public short SkewMaxAngle { get { return dev.SkewMaxAngle; } set { dev.SkewMaxAngle = value; } }
        public bool BlackBorderCap { get { return dev.BlackBorderCap; } }
        public bool BlackBorder { get { return dev.BlackBorder; } set { dev.BlackBorder = value; } }
        public bool BlackBorderCropImage { get { return dev.BlackBorderCropImage; } set { dev.BlackBorderCropImage = value; } }
        public short BlackBorderWhiteNoiseGap { get { return dev.BlackBorderWhiteNoiseGap; } set { dev.BlackBorderWhiteNoiseGap = value; } }
        public bool DeshadeCap { get { return dev.DeshadeCap; } }
        public bool DeshadeDetect { get { return dev.DeshadeDetect; } set { dev.DeshadeDetect = value; } }
        public bool DeshadeCorrect { get { return dev.DeshadeCorrect; } set { dev.DeshadeCorrect = value; } }
        public bool DespeckleCap { get { return dev.DespeckleCap; } }
        public bool Despeckle { get { return dev.Despeckle; } set { dev.Despeckle = value; } }
        public short DespeckleWidth { get { return dev.DespeckleWidth; } set { dev.DespeckleWidth = value; } }
        public short DespeckleHeight { get { return dev.DespeckleHeight; } set { dev.DespeckleHeight = value; } }
        public bool EdgeEnhancementCap { get { return dev.EdgeEnhancementCap; } }
        public bool EdgeEnhancement { get { return dev.EdgeEnhancement; } set { dev.EdgeEnhancement = value; } }
        public bool HorzLineRemovalCap { get { return dev.HorzLineRemovalCap; } }
        public bool HorzLineRemoval { get { return dev.HorzLineRemoval; } set { dev.HorzLineRemoval = value; } }
        public bool VertLineRemovalCap { get { return dev.VertLineRemovalCap; } }
        public bool VertLineRemoval { get { return dev.VertLineRemoval; } set { dev.VertLineRemoval = value; } }
        public bool StreakRemovalCap { get { return dev.StreakRemovalCap; } }
        public bool StreakRemoval { get { return dev.StreakRemoval; } set { dev.StreakRemoval = value; } }
        public short StreakWidth { get { return dev.StreakWidth; } set { dev.StreakWidth = value; } }

        /// <summary>The barcodes of the side being ended by the scanner (valid in its PageEnd), 1-based.</summary>
        public short PEBarCodeCount { get { return dev.PEBarCodeCount; } }
        /// <summary>
        /// The index goes to the device unchanged; indices are 1-based up to PEBarCodeCount, so
        /// with a count of 2 the valid calls use 1 and 2.
        /// </summary>
        public short get_PEBarCodeLeft(short index) { return ocx.get_PEBarCodeLeft(index); }
        public short get_PEBarCodeTop(short index) { return ocx.get_PEBarCodeTop(index); }
        public short get_PEBarCodeType(short index) { return ocx.get_PEBarCodeType(index); }
        /// <summary>
        /// Unlike the three getters above, this one goes through dev, so the call is resolved
        /// late-bound at run time.
        /// </summary>
        public string get_PEBarCodeString(short index) { return dev.get_PEBarCodeString(index); }
    }
}
