using DbAcqCommon.Types;

namespace DbAcqCommon
{
    /// <summary>
    /// Settings of a file import source (DbFileImport.xml): the pixel type, which decides the files
    /// taken (TIFF for bitonal, JPEG otherwise), the import order and the blank-page threshold.
    /// </summary>
    public class FileImportProps
    {
        public twnPixelType PixelType { get; set; } = twnPixelType.BITONAL;
        public ImportSortMode SortMode { get; set; } = ImportSortMode.FILENAME;
        public bool DeleteFrontPageEnabled { get; set; }
        public int FrontDeleteThreshold { get; set; }

        public bool LoadXML(string filename, ref string errormessage)
        {
            return XmlProps.Load(this, filename, ref errormessage);
        }

        public bool SaveXML(string filename, ref string errormessage)
        {
            return XmlProps.Save(this, filename, ref errormessage);
        }
    }
}
