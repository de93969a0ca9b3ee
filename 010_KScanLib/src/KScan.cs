namespace KScanLib {
    using System.Runtime.InteropServices;

    /// <summary>The coclass interface of KScanClass: its methods come from _DKScan.</summary>
    [ComImport, Guid("84BCAF01-5BB5-11CF-96D7-00AA004A32FB"), CoClass(typeof(KScanClass))]
    public interface KScan : _DKScan, _DKScanEvents_Event {
    }

    /// <summary>The event interface of KScanClass. It declares no events: the provider adds them.</summary>
    [ComVisible(false)]
    public interface _DKScanEvents_Event {
    }
}
