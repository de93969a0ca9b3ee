/*
 * Declares the scanner control as a COM class that .NET code can create and call. Its methods have
 * no bodies: each is routed by the runtime to the COM object through its dispatch ID. Getter and
 * setter pairs sharing a dispatch ID act as indexed string properties, and the event interface it
 * implements is served by the connection point named in ComSourceInterfaces.
 */
namespace KScanLib {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// ComImport with this class ID makes creating an instance create the COM object; the licensed
    /// flag means the COM side may require a license when it is created.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate), Guid("FACE0300-0008-11CF-AFBE-00AA006B77CB"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("KScanLib._DKScanEvents\0\0")]
    public class KScanClass : _DKScan, KScan, _DKScanEvents_Event {
        // Methods
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(0x22), SpecialName]
        public virtual extern string get_ScanModelCap(short index);
        /// <summary>
        /// Shares DispId 0x22 with the getter above, so the pair reads and writes one indexed
        /// property; the string travels as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x22), SpecialName]
        public virtual extern void set_ScanModelCap(short index, [MarshalAs(UnmanagedType.BStr)] string p1);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(0x38), SpecialName]
        public virtual extern string get_IOStgFltCap(short index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x38), SpecialName]
        public virtual extern void set_IOStgFltCap(short index, [MarshalAs(UnmanagedType.BStr)] string p1);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(0x40), SpecialName]
        public virtual extern string get_DeviceEngineCap(short index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x40), SpecialName]
        public virtual extern void set_DeviceEngineCap(short index, [MarshalAs(UnmanagedType.BStr)] string p1);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(0x41), SpecialName]
        public virtual extern string get_DeviceEngineTypes(short index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x41), SpecialName]
        public virtual extern void set_DeviceEngineTypes(short index, [MarshalAs(UnmanagedType.BStr)] string p1);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(0x71), SpecialName]
        public virtual extern string get_DeviceScanCap(short index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x71), SpecialName]
        public virtual extern void set_DeviceScanCap(short index, [MarshalAs(UnmanagedType.BStr)] string p1);
        [SpecialName, DispId(0x72), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_DeviceDiskCap(short index);
        [SpecialName, DispId(0x72), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DeviceDiskCap(short index, [MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// Hidden from type library browsers; the value is marshaled as a VARIANT, so any type that
        /// converts to a VARIANT may be passed for the given identifier and index.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x9e)]
        public virtual extern void EngineSetSetting(int dwIdent, int dwIndex, [MarshalAs(UnmanagedType.Struct)] object value);
        /// <summary>
        /// Returns the setting as a VARIANT converted to a .NET object, so callers must cast it to
        /// the type they expect.
        /// </summary>
        [DispId(0x9f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object EngineGetSetting(int dwIdent, int dwIndex);
        /// <summary>
        /// DispId -552 is the standard OLE dispatch ID for showing a control's About box.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void AboutBox();
    }
}
