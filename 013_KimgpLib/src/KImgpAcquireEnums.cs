namespace KimgpLib
{
    // The enums of the KImgp type library that DbAcquire sets as barcode defaults beyond those of
    // KImgpEnums.cs. The values are the bits of the enumContants KIBARTYPE*, KIBARORIENTATION*
    // and KIPATCH* groups.

    public enum enumBarCodeCapabilities
    {
        KSBARCODECAP_CODE39 = 1
    }

    public enum enumBarOrientation
    {
        KSBARORIENT_TOP = 1,
        KSBARORIENT_RIGHT = 2,
        KSBARORIENT_BOTTOM = 4,
        KSBARORIENT_LEFT = 8
    }

    public enum enumPatchTypes
    {
        KSPATCHTYPENONE = 0
    }
}
