namespace KimgpLib
{
    // The enums of the KImgp type library that the AxKImgp wrapper's members take. The members are
    // the names the program uses.

    public enum enumAction
    {
        KSACTIONDIALOG = 0,
        KSACTIONREAD = 1,
        KSACTIONWRITE = 2
    }

    public enum enumActiveDialog
    {
        KSTASK_BARCODE = 0,
        KSTASK_BLACKBORDER = 1,
        KSTASK_DESHADE = 2,
        KSTASK_DESKEW = 3,
        KSTASK_DESPECKLE = 4,
        KSTASK_EDGE = 5,
        KSTASK_LINE = 6,
        KSTASK_STREAK = 7
    }

    public enum enumBarQuality
    {
        KSKQUALITYFAST = 0
    }
}
