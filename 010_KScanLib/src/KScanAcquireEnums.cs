namespace KScanLib {

    // The enums of the KScan type library that DbAcquire reads and sets beyond those of
    // KScanEnums.cs. Resolutions and statuses are bits, so the program can test the
    // device's capability masks with &; the resolution bits are those of KimgpLib's KGDPI*.

    public enum enumKGDpi {
        KSDPI_75 = 1,
        KSDPI_100 = 2,
        KSDPI_150 = 4,
        KSDPI_200 = 8,
        KSDPI_240 = 16,
        KSDPI_300 = 32,
        KSDPI_400 = 64,
        KSDPI_600 = 128,
        KSDPI_PANEL = 256,
        KSDPI_180 = 512,
        KSDPI_360 = 1024,
        KSDPI_720 = 2048,
        KSDPI_CUSTOM = 4096
    }

    /// <summary>
    /// Page sizes. There are more sizes than bits in the short the control takes, so these are
    /// codes; the program tests a size against the capability mask with &amp;.
    /// </summary>
    public enum enumKGSize {
        KSSIZE_A0 = 1,
        KSSIZE_A1 = 2,
        KSSIZE_A2 = 3,
        KSSIZE_A3 = 4,
        KSSIZE_A4 = 5,
        KSSIZE_A5 = 6,
        KSSIZE_B = 7,
        KSSIZE_LETTER = 8,
        KSSIZE_B0 = 9,
        KSSIZE_B1 = 10,
        KSSIZE_B2 = 11,
        KSSIZE_B3 = 12,
        KSSIZE_B4 = 13,
        KSSIZE_B5 = 14,
        KSSIZE_B6 = 15,
        KSSIZE_LEGAL = 16,
        KSSIZE_PANEL = 17,
        KSSIZE_COUPON = 18,
        KSSIZE_PERSONAL = 19,
        KSSIZE_BUSINESS = 20,
        KSSIZE_MAXIMUM = 21,
        KSSIZE_MININUM = 22
    }

    public enum enumKGDeviceStatus {
        KGDEVICESTATUSONLINE = 1,
        KGDEVICESTATUSALIMMOVE = 2
    }
}
