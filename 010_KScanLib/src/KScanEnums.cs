namespace KScanLib {

    // The enums of the KScan type library that the AxKScan wrapper's members take or return, and
    // the constants its device defaults to. The members are the names the program uses.

    public enum enumAction {
        KSACTIONABORT = 0,
        KSACTIONDIALOG = 1,
        KSACTIONREAD = 2,
        KSACTIONRESERVE = 3,
        KSACTIONRESET = 4,
        KSACTIONSTART = 5,
        KSACTIONSTATUS = 6,
        KSACTIONUNRESERVE = 7,
        KSACTIONWRITE = 8
    }

    public enum enumActiveDevice {
        KSACTIVEDEVICE_SCANNER = 0,
        KSACTIVEDEVICE_DISK = 1
    }

    public enum enumActiveDialog {
        KSTASK_DEVICE = 0,
        KSTASK_STORAGE = 1
    }

    public enum enumDeviceMethod {
        KSDEVICE_SINGLE = 0,
        KSDEVICE_MULTIPLE = 1
    }

    /// <summary>
    /// Plain indices 0 to 3 as in KimgpLib.enumKGRotate (90 to the left is 90 degrees, to the right
    /// 270); KSROTATEMANUAL leaves the image as it is.
    /// </summary>
    public enum enumKGRotate {
        kgRotateNoRotation = 0,
        kgRotate90ToLeft = 1,
        kgRotate180 = 2,
        kgRotate90ToRight = 3,
        KSROTATEMANUAL = 4
    }

    public enum enumKGIOWriteMode {
        KSWRITEMODEFLUSH = 0
    }

    /// <summary>The paper sources; the device's sheet feeder is 1.</summary>
    public enum enumScanSource {
        KSSCANSOURCE_FLATBED = 2
    }

    public enum enumScanSideMode {
        KSSSMODEFRONTBACKSEP = 0,
        KSSSMODEREVBACK = 1
    }

    /// <summary>
    /// Colour modes and storage compressions, each group a bit set (the program casts them to
    /// short and tests caps with &amp;). The compressions take the KimgpLib.enumKGContants KGCOMP*
    /// bits.
    /// </summary>
    public enum enumContants {
        KSSCANCOLORMODEBITONAL = 1,
        KSSCANCOLORMODEGRAYSCALE16 = 2,
        KSSCANCOLORMODEGRAYSCALE = 4,
        KSSCANCOLORMODE16COLOR = 8,
        KSSCANCOLORMODE256COLOR = 16,
        KSSCANCOLORMODEALL = 31,
        KSSTORAGECOMPG31D = 1,
        KSSTORAGECOMPG32D = 2,
        KSSTORAGECOMPTIFF2 = 4,
        KSSTORAGECOMPG4 = 8,
        KSSTORAGECOMPRAW = 16,
        KSSTORAGECOMPPACKBITS = 32,
        KSSTORAGECOMPPACKBYTES = 64,
        KSSTORAGECOMPLZW = 128,
        KSSTORAGECOMPG4RAW = 256,
        KSSTORAGECOMPIBMMMR = 512,
        KSSTORAGECOMPREE = 1024,
        KSSTORAGECOMPRLE4 = 2048,
        KSSTORAGECOMPRLE8 = 4096,
        KSSTORAGECOMPJPEG = 8192,
        KSSTORAGECOMPPACKDIB = 16384
    }
}
