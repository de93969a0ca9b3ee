namespace DbAcqCommon
{
    /// <summary>
    /// The barcode codings of the Black Ice module, as bits of BIBarcodeProps.BarcodeType.
    /// </summary>
    public enum BarcodeType
    {
        CODE128 = 1,
        CODE39 = 2,
        UPCA = 4,
        UPCE = 8,
        EAN13 = 16,
        EAN8 = 32,
        INTERLEAVED25 = 64,
        INDUSTRIAL25 = 128,
        MATRIX25 = 256,
        PLESSEY = 512,
        CODABAR = 1024,
        CODE11 = 2048
    }
}
