/*
 * Integer constants for an imaging and scanning interop layer. Most groups are bit flags: each
 * value is a distinct power of two, and the group's ALLCAP entry is the OR of all of them, so it
 * can serve as an "everything supported" mask. Other groups are MIN/MAX pairs that bound numeric
 * settings, or plain sequential selectors. Because all underlying types are int, values from
 * different enums can be combined or compared after casting to int.
 */
namespace KimgpLib
{
    /// <summary>
    /// Several flag groups share the same numbers here, for example KIPATCH3, KIBARORIENTATION0 and
    /// KIBARTYPE3OF9 are all 1, so a raw int cast back to this enum does not show which group it
    /// came from, and ToString may return any of the names with that value.
    /// </summary>
    public enum enumContants : int {
        KIPATCHNONE = 0,
        KIPATCH3 = 1,
        KIPATCH2 = 2,
        KIPATCHT = 4,
        KIPATCH1 = 8,
        KIPATCH4 = 16,
        KIPATCH6 = 32,
        /// <summary>
        /// 63 is 1+2+4+8+16+32, the OR of the six patch flags, while KIPATCHNONE (0) sets no bit.
        /// </summary>
        KIPATCHTRIGGERSALLCAP = 63,
        KIBARORIENTATION0 = 1,
        KIBARORIENTATION90 = 2,
        KIBARORIENTATION180 = 4,
        KIBARORIENTATION270 = 8,
        KIBARORIENTATIONALLCAP = 15,
        KIBARTYPE3OF9 = 1,
        KIBARTYPE2OF5 = 2,
        KIBARTYPE128 = 4,
        KIBARTYPEEAN = 8,
        KIBARTYPEUPCA = 16,
        KIBARTYPEUPCE = 32,
        KIBARTYPECODABAR = 64,
        KIBARTYPECODE93 = 128,
        KIBARTYPEPOSTNET = 256,
        KIBARTYPELINEAR2OF5 = 512,
        KIBARTYPEAZ = 1024,
        KIBARTYPEPDF417 = 2048,
        KIBARTYPEDM = 4096,
        KIBARTYPEMC = 8192,
        KIBARTYPEQR = 16384,
        KIBARTYPEALLCAP = 32767,
        KIEDGECHARSMOOTHING = 1,
        KIEDGETHINNING = 2,
        KIEDGETHICKEN = 4,
        KIEDGESMOOTHCLEAN = 8,
        KIEDGEFILLLINEFILT = 16,
        KIEDGEPRESERVESMOOTHCLEAN = 32,
        KIEDGEPRESERVEFILLLINE = 64,
        KIEDGELIGHTTHICKEN = 128,
        KIEDGEOUTLINE = 256,
        KIEDGEALGORITHMALLCAP = 511,
        /// <summary>
        /// Skew limits are a 0 to 12 range, not flags.
        /// </summary>
        KISKEWMINANGLE = 0,
        KISKEWMAXANGLE = 12,
        /// <summary>
        /// Font sizes run 1 to 4 as a sequence and cannot be ORed, unlike the orientation flags
        /// that follow.
        /// </summary>
        KIAUTOEAFONTSMALL = 1,
        KIAUTOEAFONTMEDIUM = 2,
        KIAUTOEAFONTNORMAL = 3,
        KIAUTOEAFONTLARGE = 4,
        KIAUTOEAFONTORIENTHORZ0 = 1,
        KIAUTOEAFONTORIENTHORZ90 = 2,
        KIAUTOEAFONTORIENTHORZ180 = 4,
        KIAUTOEAFONTORIENTHORZ270 = 8,
        KIAUTOEAFONTORIENTVERT0 = 16,
        KIAUTOEAFONTORIENTVERT90 = 32,
        KIAUTOEAFONTORIENTVERT180 = 64,
        KIAUTOEAFONTORIENTVERT270 = 128,
        KIAUTOEAFONTORIENTALLCAP = 255,
        KICOUNTERINCOFF = 1,
        KICOUNTERINCONPAGE = 2,
        KICOUNTERINCONPATCH = 4,
        KICOUNTERINCALLCAP = 7,
        /// <summary>
        /// The reset flags reuse the same 1, 2, 4 values and the same 7 mask as the increment
        /// flags, so the group a value belongs to must come from context.
        /// </summary>
        KICOUNTERRESETOFF = 1,
        KICOUNTERRESETONPAGE = 2,
        KICOUNTERRESETONPATCH = 4,
        KICOUNTERRESETALLCAP = 7,
        KIDESPECKLEWIDTHMINPIXELS = 1,
        KIDESPECKLEWIDTHMAXPIXELS = 32,
        KIDESPECKLEHEIGHTMINPIXELS = 1,
        KIDESPECKLEHEIGHTMAXPIXELS = 32,
        KIBLACKBORDERGAPMINPIXELS = 0,
        KIBLACKBORDERGAPMAXPIXELS = 10,
        KISTREAKWIDTHMINPIXELS = 0,
        KISTREAKWIDTHMAXPIXELS = 10,
        KIDESHADEMINWIDTH = 50,
        KIDESHADEMAXWIDTH = 65535,
        KIDESHADEMINHEIGHT = 20,
        KIDESHADEMAXHEIGHT = 65535,
        KIDESHADESPECKLEMIN = 1,
        KIDESHADESPECKLEMAX = 12,
        /// <summary>
        /// The speckle adjustment range is -3 to 3, so it needs the signed int underlying type.
        /// Each other MIN/MAX pair also bounds one setting, for example dehade width from 50 to
        /// 65535.
        /// </summary>
        KIDESHADESPECKLEMINADJ = -3,
        KIDESHADESPECKLEMAXADJ = 3,
        KILINELENGTHMIN = 0,
        KILINELENGTHMAX = 32767,
        KILINEHEIGHTMIN = 0,
        KILINEHEIGHTMAX = 32767,
        KILINEWIDTHMIN = 0,
        KILINEWIDTHMAX = 32767,
        KILINEGAPMIN = 0,
        KILINEGAPMAX = 10,
        KILINERECONSTRUCTMIN = 0,
        KILINERECONSTRUCTMAX = 10,
        KILINEEDGECLEANMIN = 0,
        KILINEEDGECLEANMAX = 10
    }
    
    public enum enumFontBackground : int {
        KIFONTBACKGROUNDTRANSPARENT = 0,
        KIFONTBACKGROUNDOPAQUE = 1
    }
    
    public enum enumFontDpi : int {
        KIFONTDPI200 = 0,
        KIFONTDPI300 = 1
    }
    
    public enum enumFontName : int {
        KIFONTNAMESANSSERIF = 0,
        KIFONTNAMESERIF = 1
    }
    
    /// <summary>
    /// These orientations are sequential indexes whose order does not follow the angle: HORZ90 is 4
    /// while VERT90 is 2. A value therefore cannot be computed as angle/90.
    /// </summary>
    public enum enumFontOrientation : int {
        KIFONTORIENTATIONHORZ0 = 0,
        KIFONTORIENTATIONVERT0 = 1,
        KIFONTORIENTATIONVERT90 = 2,
        KIFONTORIENTATIONVERT270 = 3,
        KIFONTORIENTATIONHORZ90 = 4,
        KIFONTORIENTATIONHORZ180 = 5,
        KIFONTORIENTATIONHORZ270 = 6,
        KIFONTORIENTATIONVERT180 = 7
    }
    
    public enum enumFontSize : int {
        KIFONTSIZE8 = 0,
        KIFONTSIZE10 = 1,
        KIFONTSIZE12 = 2
    }
    
    /// <summary>
    /// 0 keeps the default, and the two explicit choices are 1 and 2, so default(enumKGBitSex)
    /// means "default" rather than either explicit setting.
    /// </summary>
    public enum enumKGBitSex : int {
        KGBITSEXDEFAULT = 0,
        KGBITSEXREVERSED = 1,
        KGBITSEXNOTREVERSED = 2
    }

    public enum enumKGColor : int {
        KGCOLORDEFAULT = 0,
        KGCOLORINVERTED = 1,
        KGCOLORNOTINVERTED = 2
    }
    
    /// <summary>
    /// This enum reuses power-of-two values across compression, contrast, density, dither and DPI,
    /// so a mask is meaningful only within its own group.
    /// </summary>
    public enum enumKGContants : int {
        KGCOMPG31D = 1,
        KGCOMPG32D = 2,
        KGCOMPTIFF2 = 4,
        KGCOMPG4 = 8,
        KGCOMPRAW = 16,
        KGCOMPPACKBITS = 32,
        KGCOMPPACKBYTES = 64,
        KGCOMPLZW = 128,
        KGCOMPG4RAW = 256,
        KGCOMPIBMMMR = 512,
        KGCOMPREE = 1024,
        KGCOMPRLE4 = 2048,
        KGCOMPRLE8 = 4096,
        KGCOMPJPEG = 8192,
        KGCOMPPACKDIB = 16384,
        KGCOMPRESSIONALLCAP = 32767,
        KGCONTRAST1 = 1,
        KGCONTRAST2 = 2,
        KGCONTRAST3 = 4,
        KGCONTRAST4 = 8,
        KGCONTRAST5 = 16,
        KGCONTRAST6 = 32,
        KGCONTRAST7 = 64,
        KGCONTRAST8 = 128,
        KGCONTRASTAUTO = 256,
        KGCONTRASTPANEL = 512,
        /// <summary>
        /// PERCENT sits at bit 32768, apart from the low flags: 33791 is 1023 (levels 1 to 8, AUTO
        /// and PANEL) plus 32768.
        /// </summary>
        KGCONTRASTPERCENT = 32768,
        KGCONTRASTALLCAP = 33791,
        KGDENSITY1 = 1,
        KGDENSITY2 = 2,
        KGDENSITY3 = 4,
        KGDENSITY4 = 8,
        KGDENSITY5 = 16,
        KGDENSITY6 = 32,
        KGDENSITY7 = 64,
        KGDENSITY8 = 128,
        KGDENSITYAUTO = 256,
        KGDENSITYPANEL = 512,
        KGDENSITYPERCENT = 32768,
        KGDENSITYALLCAP = 33791,
        /// <summary>
        /// KGDITHERNONE is 0, so it sets no bit and does not appear in the 2047 mask.
        /// </summary>
        KGDITHERNONE = 0,
        KGDITHER1 = 1,
        KGDITHER2 = 2,
        KGDITHER3 = 4,
        KGDITHER4 = 8,
        KGDITHER5 = 16,
        KGDITHER6 = 32,
        KGDITHER7 = 64,
        KGDITHER8 = 128,
        KGDITHER9 = 256,
        KGDITHER10 = 512,
        KGDITHERPANEL = 1024,
        KGDITHERALLCAP = 2047,
        KGDPI75 = 1,
        KGDPI100 = 2,
        KGDPI150 = 4,
        KGDPI200 = 8,
        KGDPI240 = 16,
        KGDPI300 = 32,
        KGDPI400 = 64,
        KGDPI600 = 128,
        KGDPIPANEL = 256,
        KGDPI180 = 512,
        KGDPI360 = 1024,
        KGDPI720 = 2048,
        KGDPICUSTOM = 4096,
        KGDPIALLCAP = 8191,
        /// <summary>
        /// 38797311 is the OR of the enumKGPaperSize flags: 1048575 for A0 through BUSINESS, plus
        /// 4194304 (MAX) and 33554432 (MIN). It must be cast to int before it is masked against
        /// that enum.
        /// </summary>
        KGSIZEALLCAP = 38797311,
        KGROTATEALLCAP = 6
    }
    /// <summary>
    /// OK is 0, so an unassigned enumKGDialogResponse reads as OK.
    /// </summary>
    public enum enumKGDialogResponse : int {
        KGDIALOGRESPONSEOK = 0,
        KGDIALOGRESPONSECANCEL = 1,
        KGDIALOGRESPONSEERROR = 2
    }
    
    public enum enumKGIOWriteMode : int {
        KGIOWRITEMODEOVERWRITE = 0,
        KGIOWRITEMODEINSERT = 1,
        KGIOWRITEMODEAPPEND = 2
    }
    
    /// <summary>
    /// Sizes are single-bit flags, so several can be ORed into one capability mask. Bits 2^20,
    /// 2^21, 2^23 and 2^24 are not used.
    /// </summary>
    public enum enumKGPaperSize : int {
        KGSIZEA0 = 1,
        KGSIZEA1 = 2,
        KGSIZEA2 = 4,
        KGSIZEA3 = 8,
        KGSIZEA4 = 16,
        KGSIZEA5 = 32,
        KGSIZEB = 64,
        KGSIZELETTER = 128,
        KGSIZEB0 = 256,
        KGSIZEB1 = 512,
        KGSIZEB2 = 1024,
        KGSIZEB3 = 2048,
        KGSIZEB4 = 4096,
        KGSIZEB5 = 8192,
        KGSIZEB6 = 16384,
        KGSIZELEGAL = 32768,
        KGSIZEPANEL = 65536,
        KGSIZECOUPON = 131072,
        KGSIZEPERSONAL = 262144,
        KGSIZEBUSINESS = 524288,
        KGSIZEMAX = 4194304,
        KGSIZEMIN = 33554432
    }
    
    /// <summary>
    /// Rotation is a 0 to 3 index of quarter turns, not a flag set.
    /// </summary>
    public enum enumKGRotate : int {
        KGROTATE0 = 0,
        KGROTATE90 = 1,
        KGROTATE180 = 2,
        KGROTATE270 = 3
    }

    public enum enumKGUnits : int {
        KGUNITENGLISH = 0,
        KGUNITMETRIC = 1,
        KGUNITPIXELS = 2
    }
    
    /// <summary>
    /// Actions 3 to 8 come in pairs, one for scan settings and one for advanced settings, in the
    /// order save, restore, delete. 0 means no action.
    /// </summary>
    public enum enumPrivateAction : int {
        KIPRIVATEACTIONNONE = 0,
        KIPRIVATEACTIONSETSETTINGS = 1,
        KIPRIVATEACTIONGETSETTINGS = 2,
        KIPRIVATEACTIONSAVESCANSETTING = 3,
        KIPRIVATEACTIONSAVEADVSETTING = 4,
        KIPRIVATEACTIONRESTORESCANSETTING = 5,
        KIPRIVATEACTIONRESTOREADVSETTING = 6,
        KIPRIVATEACTIONDELETESCANSETTING = 7,
        KIPRIVATEACTIONDELETEADVSETTING = 8
    }
}
