namespace KimgpLib
{
    using System.Runtime.InteropServices;

    /// <summary>The coclass interface of KImgpClass: its methods come from _DKImgp.</summary>
    [ComImport, Guid("CD28C461-6068-11CF-AF24-00AA00442B3C"), CoClass(typeof(KImgpClass))]
    public interface KImgp : _DKImgp, _DKImgpEvents_Event
    {
    }

    /// <summary>The event interface of KImgpClass. It declares no events: the provider adds them.</summary>
    [ComVisible(false)]
    public interface _DKImgpEvents_Event
    {
    }
}
