namespace DbAcqCommon.Types
{
    /// <summary>
    /// TWAIN pixel types (ICAP_PIXELTYPE).
    /// </summary>
    public enum twnPixelType
    {
        BITONAL = 0,
        GRAY = 1,
        RGB = 2
    }

    /// <summary>
    /// TWAIN page sizes (ICAP_SUPPORTEDSIZES).
    /// </summary>
    public enum twnPageSize
    {
        twnpsNone = 0,
        twnpsA4 = 1,
        twnpsISOB5 = 2,
        twnpsA5 = 5,
        twnpsA3 = 11,
        twnpsA0 = 19,
        twnpsA1 = 20,
        twnpsA2 = 21
    }
}
