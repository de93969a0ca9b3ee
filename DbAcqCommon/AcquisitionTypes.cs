namespace DbAcqCommon.Types
{
    /// <summary>
    /// How a source acquires: through a Kofax channel (scanner or disk import), a TWAIN driver, or
    /// by importing image files. The names are the ones the registry keeps as the last mode used.
    /// </summary>
    public enum AcquisitionType
    {
        Kofax,
        DbTWAIN,
        DbFileImport
    }

    /// <summary>
    /// The image formats acquired: bitonal pages as TIFF, colour pages as JPEG.
    /// </summary>
    public enum ImageFormat
    {
        TIF,
        JPG
    }

    /// <summary>
    /// The order files are imported in: as listed, by the numbers in their names, by last write
    /// time, or by creation time.
    /// </summary>
    public enum ImportSortMode
    {
        UNSORTED,
        FILENAME,
        FILEMODIFIED,
        FILECREATED
    }
}
