using DbAcqCommon.Types;

namespace DbAcqCommon
{
    /// <summary>
    /// An acquisition source: its settings folder and how it acquires.
    /// </summary>
    public partial class AcqSource
    {
        /// <summary>The source's settings folder, ending in a separator.</summary>
        public string Folder { get; set; } = "";

        /// <summary>True when barcodes are read after acquisition rather than page by page.</summary>
        public bool BarcodeDefer { get; set; }

        public string Name { get; set; } = "";

        /// <summary>The spelling is the one every caller uses.</summary>
        public AcquisitionType AcquistionType { get; set; } = AcquisitionType.DbFileImport;

        /// <summary>True for a file import: a Kofax disk channel or a DbFileImport source.</summary>
        public bool FileImport { get; set; }

        /// <summary>The folder files are imported from; when it does not exist, files are picked in a dialog.</summary>
        public string FileImportSource { get; set; } = "";

        /// <summary>The folder imported files are moved to; empty leaves them where they are.</summary>
        public string PostImportSource { get; set; } = "";

        public string KofaxChannelName { get; set; } = "";

        /// <summary>"true"/"1" or "false"/"0" decide whether progress is shown; anything else leaves it to the source type.</summary>
        public string ProgressDisplay { get; set; } = "";

        /// <summary>Loads ScanSource.xml in the format of XmlProps; the caller sets Folder.</summary>
        public bool LoadXML(string filename, ref string errormessage)
        {
            return XmlProps.Load(this, filename, ref errormessage);
        }

        /// <summary>Saves every setting but Folder, which is where the file lives.</summary>
        public bool SaveXML(string filename, ref string errormessage)
        {
            return XmlProps.Save(this, filename, ref errormessage, "Folder");
        }

        public AcqSource Copy()
        {
            return (AcqSource)MemberwiseClone();
        }
    }
}
