namespace BIBRW1DLib
{
    using System.Runtime.InteropServices;

    /// <summary>The event interface of the barcode reader. It declares no events: the provider adds them.</summary>
    [ComVisible(false)]
    public interface _DBiBrw1DEvents_Event
    {
    }
}
