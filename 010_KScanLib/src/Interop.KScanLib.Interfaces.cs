/*
 * Describes, as managed COM interop types, a scanning control reached through IDispatch, so every
 * call is routed by DispId and not by method order. It also describes a second dispatch interface
 * of eight void members that carry batch, page, error and idle notifications. A delegate with the
 * same parameter list is declared for each of those eight members. None of the interface members
 * has a managed body: the runtime builds each call from the ComImport, Guid, DispId and MarshalAs
 * attributes. Changing any GUID, DispId or parameter type therefore changes which COM member is
 * reached or how its arguments travel. Strings cross as BSTRs and object values as VARIANTs, and a
 * closing enum names int error codes in two numbered runs.
 */
namespace KScanLib {
    
    
    /// <summary>
    /// Dispatch interface for KScan Control
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("84BCAF01-5BB5-11CF-96D7-00AA004A32FB")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _DKScan {
        
        /// <summary>
        /// Returns the string stored at index for DispId 34, converted from the BSTR the COM object
        /// hands back. The getter and set_ScanModelCap share that DispId, so they address one
        /// dispatch member and differ only in direction. The short index restricts callers to
        /// -32768..32767. Which indexes hold data is decided entirely by the COM object, because
        /// InternalCall leaves this method with no managed body to check anything.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_ScanModelCap(short index);
        
        /// <summary>
        /// Writes value at index through the same DispId 34 as the getter, marshaled as a BSTR.
        /// SpecialName flags the get_/set_ name as accessor-style in metadata. No property is
        /// declared around it, though, so C# code calls it as a plain two-argument method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ScanModelCap(short index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string value);
        
        /// <summary>
        /// Same read pattern as get_ScanModelCap, here under DispId 56. The DispIds in this
        /// interface are not consecutive (34, 56, 64, 65, 113, 114), so each one must be copied
        /// exactly and cannot be inferred from its neighbours.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(56)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_IOStgFltCap(short index);
        
        /// <summary>
        /// Write half of the DispId 56 pair. The value travels as a BSTR, and the index is the same
        /// short used by get_IOStgFltCap.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(56)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_IOStgFltCap(short index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string value);
        
        /// <summary>
        /// Read accessor for DispId 64. Each getter here returns a string, so any numeric meaning
        /// of the entry has to be parsed by the caller from the returned text.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_DeviceEngineCap(short index);
        
        /// <summary>
        /// Write half of the DispId 64 pair. Passing the same index to get_DeviceEngineCap
        /// addresses the same entry from the other direction.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_DeviceEngineCap(short index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string value);
        
        /// <summary>
        /// Read accessor for DispId 65, numbered directly after the DeviceEngineCap pair at 64. The
        /// two pairs are still separate dispatch members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_DeviceEngineTypes(short index);
        
        /// <summary>
        /// Write half of the DispId 65 pair, taking a short index and a BSTR value like the other
        /// setters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_DeviceEngineTypes(short index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string value);
        
        /// <summary>
        /// Read accessor for DispId 113. Together with set_DeviceScanCap it follows the same
        /// indexed get/set shape as the pairs above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_DeviceScanCap(short index);
        
        /// <summary>
        /// Write half of the DispId 113 pair. A value set here is expected back from
        /// get_DeviceScanCap at the same index only to the extent the COM object stores it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_DeviceScanCap(short index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string value);
        
        /// <summary>
        /// Read accessor for DispId 114, the highest DispId among the indexed string pairs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_DeviceDiskCap(short index);
        
        /// <summary>
        /// Write half of the DispId 114 pair, the last indexed setter before the generic setting
        /// methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_DeviceDiskCap(short index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string value);
        
        /// <summary>
        /// Stores a value under two int keys with no fixed type. value is marshaled as a VARIANT: a
        /// boxed int goes as VT_I4, a string as VT_BSTR and null as VT_EMPTY. Callers must
        /// therefore box the exact type the setting expects. FHidden only hides this member in
        /// type-library browsers; it stays callable. EngineGetSetting with the same dwIdent and
        /// dwIndex reads the entry back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(158)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void EngineSetSetting(int dwIdent, int dwIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object value);
        
        /// <summary>
        /// Returns a VARIANT unpacked into object, so a VT_I4 arrives as a boxed int, VT_BSTR as
        /// string and VT_EMPTY as null. The caller has to unbox or cast to the type that setting
        /// holds, and a wrong cast throws InvalidCastException. It shares its two-int keying with
        /// EngineSetSetting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(159)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        object EngineGetSetting(int dwIdent, int dwIndex);
        
        /// <summary>
        /// Shows KScan's AboutBox.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AboutBox();
    }

    /// <summary>
    /// Flags 4096 are TypeLibTypeFlags.FDispatchable alone. _DKScan's 4112 adds FHidden (16), so
    /// only the control interface is hidden in type-library browsers. Members use DispIds 1 through
    /// 8 in declaration order, each under its own IID.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [System.Runtime.InteropServices.GuidAttribute("84BCAF02-5BB5-11CF-96D7-00AA004A32FB")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _DKScanEvents {
        
        /// <summary>
        /// Batch Start Notification
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BatchStart();
        
        /// <summary>
        /// Batch End Notification
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BatchEnd();

        /// <summary>
        /// Page Start Notification
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PageStart();

        /// <summary>
        /// Page End Notification
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PageEnd();

        /// <summary>
        /// Page Annotation Notification
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PageAnnotate();

        /// <summary>
        /// Both parameters are by reference, so an implementation can change nStatus or strStatus
        /// and the new values are marshaled back to the caller when the call returns. The matching
        /// PageDone delegate keeps ref for the same reason. strStatus travels as a BSTR in both
        /// directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PageDone(ref short nStatus, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strStatus);

        /// <summary>
        /// Error Notification
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Error(ref short nError, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strError);

        /// <summary>
        /// Takes no arguments and returns nothing. DispId 8 closes the 1..8 sequence of this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Idle();
    }

    /// <summary>
    /// Represents the method that will handle the BatchEnd event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_BatchEndEventHandler();

    /// <summary>
    /// Represents the method that will handle the BatchStart event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_BatchStartEventHandler();

    /// <summary>
    /// Represents the method that will handle the Error event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_ErrorEventHandler(ref short nError, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strError);

    /// <summary>
    /// Represents the method that will handle the Idle event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_IdleEventHandler();

    /// <summary>
    /// Represents the method that will handle the PageAnnotate event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_PageAnnotateEventHandler();

    /// <summary>
    /// Represents the method that will handle the PageDone event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_PageDoneEventHandler(ref short nStatus, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string strStatus);

    /// <summary>
    /// Represents the method that will handle the PageEnd event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_PageEndEventHandler();

    /// <summary>
    /// Represents the method that will handle the PageStart event of a _DKScanEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DKScanEvents_PageStartEventHandler();

    /// <summary>
    /// No base type is given, so values are int, and no [Flags] attribute is present, so codes are
    /// not meant to be combined with bitwise OR. No member equals 0, which means
    /// default(eCustomErrorCodes) holds an unnamed value that formats as "0".
    /// </summary>
    public enum eCustomErrorCodes {
        
        /// <summary>
        /// Lowest named value. From here each member is exactly one above the previous up to 20237,
        /// so (eCustomErrorCodes)20005 yields KGERRSCALINGERROR.
        /// </summary>
        KGERRASSERTIONFAILED = 20000,
        
        KGERRENGINENOTINITIALIZED = 20001,
        
        KGERRCANNOTLOADENGINE = 20002,
        
        KGERRCANNOTFINDENGINE = 20003,
        
        KGERRNOIMAGEOPEN = 20004,
        
        KGERRSCALINGERROR = 20005,
        
        KGERRCANNOTLOADFILTERS = 20006,
        
        KGERRUNKNOWNFILEFORMAT = 20007,
        
        KGERRCANNOTFINDBICCFG = 20008,
        
        KGERRCANNOTOPENDIALOG = 20009,
        
        KGERRCMPDATAERROR = 20010,
        
        KGERRENGINENOTPRINTCAPABLE = 20011,
        
        KGERRDEVICEALREADYRESERVED = 20012,
        
        KGERRDEVICENOTRESERVED = 20013,
        
        KGERRCANTOPENBOARD = 20014,
        
        KGERRCANTOPENDEVICE = 20015,
        
        KGERRDEVICEBUSY = 20016,
        
        KGERRINVALIDININAME = 20017,
        
        KGERRINIDOESNOTEXIST = 20018,
        
        KGERRCANTREADSCANNER = 20019,
        
        KGERRCANTWRITESCANNER = 20020,
        
        KGERRMEMORYERROR = 20021,
        
        KGERRINVALIDACTION = 20022,
        
        KGERRBADPARAMETER = 20023,
        
        KGERRINVALIDSTORAGECOMBO = 20024,
        
        KGERRSCANNERNOPAPER = 20025,
        
        KGERRSCANNERPAPERJAM = 20026,
        
        KGERRNOTCAPABLE = 20027,
        
        KGERRABORTED = 20028,
        
        KGERRSTARTINGJOB = 20029,
        
        KGERREVENTERROR = 20030,
        
        KGERRSTARTINGSCANNER = 20031,
        
        KGERRCREATINGHID = 20032,
        
        KGERRCREATINGIMAGE = 20033,
        
        KGERRREADINGDATA = 20034,
        
        KGERRIMAGEERROR = 20035,
        
        KGERRQUERYEXTDATAERROR = 20036,
        
        KGERRCOPYINGIMAGE = 20037,
        
        KGERRSTARTINGDISK = 20038,
        
        KGERRCANNOTDISPLAYIMAGE = 20039,
        
        KGERRCANNOTCACHEIMAGE = 20040,
        
        /// <summary>
        /// Every value is assigned once, with no two members sharing a number. Enum.GetName and
        /// ToString therefore give one name per defined value, for example 20041 formats as
        /// "KGERRFAIL".
        /// </summary>
        KGERRFAIL = 20041,
        
        KGERRNA = 20042,
        
        KGERRCORRUPTED = 20043,
        
        KGERRTIMEOUT = 20044,
        
        KGERRDRIVERFAIL = 20045,
        
        KGERRNOTSUPPORTED = 20046,
        
        KGERRCONTROLNOTFOUND = 20047,
        
        KGERRCONTROLNOTCONNECTED = 20048,
        
        KGERRTASKFAILURE = 20049,
        
        KGERRBADPICKINGRECTANGLE = 20050,
        
        KGERRPAPERINADF = 20051,
        
        KGERRBADDPI = 20052,
        
        KGERRBADPAPERSIZE = 20053,
        
        KGERRBADDENSITY = 20054,
        
        KGERRBADCONTRAST = 20055,
        
        KGERRBADPAPERSRC = 20056,
        
        KGERRBADSTACKER = 20057,
        
        KGERRBADCOLOR = 20058,
        
        KGERRBADBITSEX = 20059,
        
        KGERRBADSCANMODE = 20060,
        
        KGERRBADSTARTMODE = 20061,
        
        KGERRBADPAPERDST = 20062,
        
        KGERRBADDUPLEX = 20063,
        
        KGERRLINETOOWIDE = 20064,
        
        KGERRBADPRINTTRAY = 20065,
        
        KGERRBADPARAMCOMBO = 20066,
        
        KGERRADFPRESENT = 20067,
        
        KGERRBADDITHER = 20068,
        
        KGERRBADJOG = 20069,
        
        KGERRBADFOOTSWITCH = 20070,
        
        KGERRBADJOBSEP = 20071,
        
        KGERRBADLONGSCAN = 20072,
        
        KGERRBADWIDTHORLENGTH = 20073,
        
        KGERRBADSRCSIZECOMBO = 20074,
        
        KGERRBADSRCPANELCOMBO = 20075,
        
        KGERRBADSIZEORIENTCOMBO = 20076,
        
        KGERRBADSIZEDPICOMBO = 20077,
        
        KGERRBADSRCORIENTCOMBO = 20078,
        
        KGERRBADSRCLONGSCANCOMBO = 20079,
        
        KGERRBADORIENTLONGSCANCOMBO = 20080,
        
        KGERRBADSTACKERJOGCOMBO = 20081,
        
        KGERRBADORIENT = 20082,
        
        KGERRBADCONTRASTSCANMODE = 20083,
        
        /// <summary>
        /// Every member carries an explicit number, so moving or inserting lines never shifts an
        /// existing value. A new member needs its own unused number spelled out.
        /// </summary>
        KGERRUNKNOWNERROR = 20084,
        
        KGERRUNSUPPORTEDCOMPFORMAT = 20085,
        
        KGERRPOWEROFF = 20086,
        
        KGERRSTRINGTOOLONG = 20087,
        
        KGERRALREADYOPEN = 20088,
        
        KGERRDATAOVERRUN = 20089,
        
        KGERRSTOPBUTTON = 20090,
        
        KGERRFUSEBLOWN = 20091,
        
        KGERROPTICSERROR = 20092,
        
        KGERRMECHANICALERROR = 20093,
        
        KGERRCOVEROPEN = 20094,
        
        KGERRNOENDORSER = 20095,
        
        KGERRENDORSERERROR = 20096,
        
        KGERRBADENDORSERSTRING = 20097,
        
        KGERRELECTRICALERROR = 20098,
        
        KGERRWRITINGDATA = 20099,
        
        KGERRUNKNOWNKOFAXERROR = 20100,
        
        KGERRSCANPATCHSTOP = 20101,
        
        KGERRSCANPATCHDETECT = 20102,
        
        KGERRVERSIONMISMATCH = 20103,
        
        KGERRINVALIDACTIVEZONE = 20104,
        
        KGERRINVALIDZONEDIMENSIONS = 20105,
        
        KGERRINVALIDZONEBORDER = 20106,
        
        KGERRINVALIDPAGENUMBER = 20107,
        
        KGERRINVALIDZONEINISECTION = 20108,
        
        KGERRINVALIDACTIVETEMPLATE = 20109,
        
        KGERRCALIBRATIONPROBLEM = 20110,
        
        KGERRIMAGELENGTHMISMATCH = 20111,
        
        KGERRINVALIDSOURCERECT = 20112,
        
        KGERRINVALIDDESTINATIONRECT = 20113,
        
        KGERRUNABLETOCREATEBITMAP = 20114,
        
        KGERRNOTBUSY = 20115,
        
        KGERRBADSEQUENCE = 20116,
        
        KGERRNOTCAPABLEINDESIGNMODE = 20117,
        
        KGERRCONTROLALREADYCONNECTED = 20118,
        
        KGERRBADCOLORORBITSEX = 20119,
        
        /// <summary>
        /// Enum.GetValues returns members in ascending value order, which here equals declaration
        /// order because the numbers only increase down the list.
        /// </summary>
        KGERRINVALIDTEMPLATEINISECTION = 20120,
        
        KGERRBADINISECTIONNAME = 20121,
        
        KGERRSCNADFMISSPICK = 20122,
        
        KGERRSCNADFERROR = 20123,
        
        KGERRSCNNOTREADY = 20124,
        
        KGERRSCNNOSCANNER = 20125,
        
        KGERRSTORAGEFILTERFAIL = 20126,
        
        KGERRUNKNOWNBICERROR = 20127,
        
        KGERRSELFTESTFAILED = 20128,
        
        KGERRBICLOADERERROR = 20129,
        
        KGERRBICLCAERROR = 20130,
        
        KGERRBICCOMPERROR = 20131,
        
        KGERRBICPRINTERROR = 20132,
        
        KGERRBICSCANERROR = 20133,
        
        KGERRBICSCSIERROR = 20134,
        
        KGERRBICOSERROR = 20135,
        
        KGERRBICKERNELERROR = 20136,
        
        KGERRBICIMAGEERROR = 20137,
        
        KGERRMBSINTERNALERROR = 20138,
        
        KGERRBADIOPORT = 20139,
        
        KGERRINIBADSECTION = 20140,
        
        KGERRINIBADENTRY = 20141,
        
        KGERRININOENTRY = 20142,
        
        KGERRCANNOTOPENFILE = 20143,
        
        KGERRENGINEBOOTFAILURE = 20144,
        
        KGERRSTACKERFULL = 20145,
        
        KGERRNOSCSIMODULE = 20146,
        
        KGERRBADPERIPHERALMODEL = 20147,
        
        KGERRBADPERIPHERALMAKE = 20148,
        
        KGERRBADCOMMPORT = 20149,
        
        KGERRBADBOARDTYPE = 20150,
        
        KGERRBADCABLEID = 20151,
        
        KGERRBADPANELSTART = 20152,
        
        KGERRBADDITHERCOMBO = 20153,
        
        KGERRBADFOOTSWITCHPAPERCOMBO = 20154,
        
        KGERRBADCOLORDITHERCOMBO = 20155,
        
        KGERRPERIPHERALCOMMUNICATION = 20156,
        
        KGERRBADSTORAGESCANNERCOMBO = 20157,
        
        KGERRBADHEADER = 20158,
        
        KGERRBADPOSITION = 20159,
        
        KGERRBADHANDLE = 20160,
        
        KGERRBADIMDESC = 20161,
        
        KGERRBADSPEC = 20162,
        
        KGERRENDOFIMAGE = 20163,
        
        KGERRENDOFTILE = 20164,
        
        KGERRENDOFBANDSRC = 20165,
        
        KGERRNOHWND = 20166,
        
        KGERRPARAMID = 20167,
        
        KGERRNODRIVER = 20168,
        
        KGERRENGINEFAIL = 20169,
        
        KGERRNOEMM = 20170,
        
        KGERREMMFAIL = 20171,
        
        KGERRNOTREADY = 20172,
        
        KGERRTONERLOW = 20173,
        
        KGERRDEVICEFAIL = 20174,
        
        KGERRNOTCONFIGURED = 20175,
        
        KGERRUNDERRUN = 20176,
        
        /// <summary>
        /// Any int can be stored in this type, including 0 and the unnamed gap 20238..20386. A
        /// switch over it therefore needs a default branch to handle codes that match no name.
        /// </summary>
        KGERRBADDC = 20177,
        
        KGERRSEMFAIL = 20178,
        
        KGERRBADIMAGEWIDTH = 20179,
        
        KGERRENGINEBUSY = 20180,
        
        KGERRNOKIPPOPEN = 20181,
        
        KGERRNODPI = 20182,
        
        KGERRDEBUGMISMATCH = 20183,
        
        KGERRNOSUCHRSRC = 20184,
        
        KGERRUNKNOWNKRI = 20185,
        
        KGERRNOTIFF2DATFILE = 20186,
        
        KGERRBADSCANPARAM = 20187,
        
        KGERRBADPRINTPARAM = 20188,
        
        KGERRNOSLAVE = 20189,
        
        KGERREOF = 20190,
        
        KGERRNOERRFILE = 20191,
        
        KGERRDUPLEXNOBACK = 20192,
        
        KGERROPTRUNCATEDOUTPUT = 20193,
        
        KGERRUNEXPECTEDKRI = 20194,
        
        KGERRIMAGETRUNCATED = 20195,
        
        KGERRBADSQUEEZE = 20196,
        
        KGERRRESERVEFAIL = 20197,
        
        KGERRBADPOINTER = 20198,
        
        KGERRINVALIDEDITION = 20199,
        
        KGERRUNKNOWNMESSAGE = 20200,
        
        KGERRTASKFULL = 20201,
        
        KGERRNOMAIL = 20202,
        
        KGERRNOTONER = 20203,
        
        KGERRINTERNALINVALIDSTATE = 20204,
        
        KGERRCOMMUNICATIONERROR = 20205,
        
        KGERRSEEKFAIL = 20206,
        
        KGERRMUSTREADATLEASTONELINE = 20207,
        
        KGERRCOMPRESSORERROR = 20208,
        
        KGERRNOCALLBACK = 20209,
        
        KGERRPALETTEERROR = 20210,
        
        KGERRGDIFAILURE = 20211,
        
        KGERRWIDTHNOT8BITALIGNED = 20212,
        
        KGERRBADSAMPLESPERPIXEL = 20213,
        
        KGERRINVALIDSTATE = 20214,
        
        KGERRSTATEEXISTS = 20215,
        
        KGERRTOOMANYSTATES = 20216,
        
        KGERRTRANSITIONEXISTS = 20217,
        
        KGERRINVALIDTRANSITION = 20218,
        
        KGERRTOOMANYTRANSITIONS = 20219,
        
        KGERRNOTDONE = 20220,
        
        KGERRDONE = 20221,
        
        KGERRUNSUPPORTEDCOLORFMT = 20222,
        
        KGERRBADPARAMINDEX = 20223,
        
        KGERRINCORRECTIOMODULE = 20224,
        
        KGERRBADUNIT = 20225,
        
        KGERRBADROTATIONLONGSCANCOMBO = 20226,
        
        KGERRBADIMAGEPROCLONGSCANCOMBO = 20227,
        
        KGERRBADSOURCEALIAS = 20228,
        
        KGERRBADSOURCETYPE = 20229,
        
        KGERRNOSOURCEAVAILABLE = 20230,
        
        /// <summary>
        /// One of the few names with an underscore. Enum.Parse matches names case-sensitively
        /// unless ignoreCase is true, so "kgerrboardtype_mismatch" parses only with that flag set.
        /// </summary>
        KGERRBOARDTYPE_MISMATCH = 20231,
        
        KGERRBOARDMEMORY_MISMATCH = 20232,
        
        KGERROBSOLETE = 20233,
        
        KGERRINVALIDHWREEDATA = 20234,
        
        KGERRISISSCANDRIVERERROR = 20235,
        
        KGERRNOPRINTERAVAILABLE = 20236,
        
        /// <summary>
        /// Last value of the first run, 20237. The next member jumps to 20387, so no names exist
        /// for 20238..20386.
        /// </summary>
        KGERRNOBOARDMEMORY = 20237,
        
        /// <summary>
        /// Starts the second run at 20387, which climbs one by one to 20492. Casting an int from
        /// the gap, for example 20300, still compiles and runs, but Enum.IsDefined returns false
        /// and ToString gives "20300".
        /// </summary>
        KGERRISISNOPERM = 20387,
        
        KGERRISISNOPIXDFLTDLL = 20388,
        
        KGERRISISMISSINGENTRYPOINT = 20389,
        
        KGERRISISNOPXWDRIVER = 20390,
        
        KGERRISISCANTFIND = 20391,
        
        KGERRISISNODEVICE = 20392,
        
        KGERRISISUNKNOWNERROR = 20393,
        
        KGERREXPIRED = 20394,
        
        KGERRMISSINGCOPYPROTECTINFO = 20395,
        
        KGERRBADSOURCEFEATURE = 20396,
        
        KGERRNODUPLEXONFLATBED = 20397,
        
        KGERRNOASPIDRIVER = 20398,
        
        KGERRTRIALCANCEL = 20399,
        
        KGERRSCNWRONGMAKE = 20400,
        
        KGERRSCNWRONGMODEL = 20401,
        
        KGERRBADBHACESCANCOMBO = 20402,
        
        KGERRBADBARCODETYPECOMBO = 20403,
        
        KGERRBADPASSWORD = 20404,
        
        KGERRBADZOOMDPICOMBO = 20405,
        
        KGERRSCANSTOPSYNC = 20406,
        
        KGERRBADUSERLICENSE = 20407,
        
        KGERRPIEENGINENOTRESPONDING = 20408,
        
        KGERRPIEINVALIDCOMMAND = 20409,
        
        KGERRPIENORESOURCES = 20410,
        
        KGERRPIEINVALIDARGUMENT = 20411,
        
        KGERRPIERESOURCEDOESNOTEXIST = 20412,
        
        KGERRPIEOPERATIONALERROR = 20413,
        
        KGERRPIERESOURCERSVD = 20414,
        
        KGERRPIECANTABORT = 20415,
        
        KGERRPIEDSPFAILDIAG = 20416,
        
        KGERRPIEDSPPROGRAMFAILURE = 20417,
        
        KGERRPIEINTERNALERROR = 20418,
        
        KGERRPIEDRIVERSNOTLOADED = 20419,
        
        KGERRPIEOPERATIONFAILURE = 20420,
        
        KGERRPIEDSPINVALIDPROGCMD = 20421,
        
        KGERRPIEDSPINVALIDOPCMD = 20422,
        
        KGERRPIEDSPCOMPERROR = 20423,
        
        KGERRPIEDSPDECOMPERROR = 20424,
        
        KGERRPIEDSPPROGABORTED = 20425,
        
        /// <summary>
        /// Comparing a member with a raw int needs an explicit cast, since enums have no implicit
        /// conversion to int: (int)eCustomErrorCodes.KGERRPIESCANUNDERRUN == 20426.
        /// </summary>
        KGERRPIESCANUNDERRUN = 20426,
        
        KGERRPIEDSPNOTRESPONDING = 20427,
        
        KGERRPIEBADDSPSCB = 20428,
        
        KGERRPHLSCANNEROVERRUN = 20429,
        
        KGERRPHLINTERNALERROR = 20430,
        
        KGERRBICDMATIMEOUT = 20431,
        
        KGERRBICDMANOTOPENED = 20432,
        
        KGERRBICDMAINVALIDPARAM = 20433,
        
        KGERRBICDMAOVERRUN = 20434,
        
        KGERRBICDMAUNDERRUN = 20435,
        
        KGERRBICDMAABORTED = 20436,
        
        KGERRBICDMAIPTIMEOUT = 20437,
        
        KGERRBICDMAIPNOMEM = 20438,
        
        KGERRBICDMAIPENGERROR = 20439,
        
        KGERRBICDMAIPINVOPCODE = 20440,
        
        KGERRPROCESSOREXCEPTION = 20441,
        
        KGERRBADPATCHINCRESETCOMBO = 20442,
        
        KGERRBADPATCHLEFTOFFSET = 20443,
        
        KGERRSCSICOMMERROR = 20444,
        
        KGERRSCSIELECTRONICSFAILURE = 20445,
        
        KGERRSCSIBUSCOMMERROR = 20446,
        
        KGERRFOLDDETECTED = 20447,
        
        KGERRSIDEOCCLUSION = 20448,
        
        KGERRPAGENOTDETECTED = 20449,
        
        KGERRBADPAGEINCRESETCOMBO = 20450,
        
        KGERRINVALIDDONGLE = 20451,
        
        KGERRNODONGLE = 20452,
        
        KGERRDONGLEDRIVER = 20453,
        
        KGERRDONGLEDLL = 20454,
        
        KGERRCONTRASTTOOLOW = 20455,
        
        KGERRBRIGHTNESSTOOLOW = 20456,
        
        KGERRBRIGHTNESSTOOHIGH = 20457,
        
        KGERRPAGETOOSHORT = 20458,
        
        KGERRPAGETOOLONG = 20459,
        
        KGERRPAGETOONARROW = 20460,
        
        KGERRPAGETOOWIDE = 20461,
        
        KGERRSCNCABLENOTCONNECTED = 20462,
        
        KGERRHSTCABLENOTCONNECTED = 20463,
        
        KGERRQUAILNOIMAGE = 20464,
        
        KGERRMODESTOPEVERYPAGE = 20465,
        
        KGERRBLANKPAGEDETECTED = 20466,
        
        KGERRCONTRASTTOOHIGH = 20467,
        
        KGERRTHICKNESSNOTCALIBRATED = 20468,
        
        KGERRTHICKNESSCALIBRATIONERROR = 20469,
        
        KGERRPAPERTOOTHICK = 20470,
        
        KGERRAUTOTHRESHOLDFAILED = 20471,
        
        KGERRKASATTRIBUTENOTFOUND = 20472,
        
        KGERRANGLENOTDETECTED = 20473,
        
        KGERRQUEUE_EMPTY = 20474,
        
        KGERRQUEUE_FULL = 20475,
        
        KGERRBADSCANNERDONGLECOMBO = 20476,
        
        KGERRNOSVRSDONGLE = 20477,
        
        KGERRNOBCDONGLE = 20478,
        
        KGERRDPIMISMATCH = 20479,
        
        KGERRMULTIFEED = 20480,
        
        KGERRFEEDERTIMEOUT = 20481,
        
        KGERRPAGESENSORERROR = 20482,
        
        KGERRLVPROTECTIONFAIL = 20483,
        
        KGERRMVPROTECTIONFAIL = 20484,
        
        KGERRHVPROTECTIONFAIL = 20485,
        
        KGERRLOSTPAGES = 20486,
        
        KGERRNODISKVRSDONGLE = 20487,
        
        KGERRDOCINFONOTSET = 20488,
        
        KGERRUNSUPPORTEDPDFFMT = 20489,
        
        KGERRPDFPAGENOTIMAGEONLY = 20490,
        
        KGERRCOLORCONFIDENCETOOLOW = 20491,
        
        /// <summary>
        /// Highest value, 20492. With 20000 as the lowest, every member fits in a short (max
        /// 32767), the type of the nError parameter of Error, so casting such a short to this enum
        /// never truncates a named code.
        /// </summary>
        KGERRPRODUCTIONFAIL = 20492,
    }
}
