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
    }
}
