/*
 * Declares the dispatch interface for COM events, which _DKImgpEvents_SinkHelper implements to
 * receive each Error callback.
 */
namespace KimgpLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType((short)2), Guid("CD28C462-6068-11CF-AF24-00AA00442B3C"), TypeLibType((short)4096)]
    public interface _DKImgpEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Error(ref int lError, [MarshalAs(UnmanagedType.BStr)] ref string strError);
    }
}
