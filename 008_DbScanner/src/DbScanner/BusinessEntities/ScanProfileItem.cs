using System;
using System.Collections.Generic;
using DbScanner.Helpers;

namespace DbScanner.BusinessEntities
{
    /// <summary>
    /// One scan profile: how to scan, which steps follow the scan and where the documents go.
    /// Stored through XmlSerializer inside ScanProfiles and copied through BinaryFormatter with its
    /// batch, so it keeps a parameterless constructor and public read/write properties.
    /// </summary>
    [Serializable]
    public class ScanProfile
    {
        public string ProfileId { get; set; }
        public string ProfileName { get; set; }
        public bool IsGlobal { get; set; }
        public bool ToolbarOneClick { get; set; }

        // Scanning
        public string DefaultScanSource { get; set; }
        public bool DuplexByDefault { get; set; }
        public bool DuplexSinglePage { get; set; }
        public ScanRotation Rotation { get; set; }
        public string LoadIniFile { get; set; }

        // Barcodes and separation
        public bool LookForBarcode { get; set; }
        public bool DiscardBatchHeader { get; set; }
        public bool DiscardDocumentHeader { get; set; }
        public bool DetectUnknowBarcode { get; set; }
        public bool SeparationBarcodeChange { get; set; }
        public bool OnePagePerDocument { get; set; }

        // Steps after the scan
        public bool ReviewTagBeforeScan { get; set; }
        public bool PageCountChecking { get; set; }
        public bool ImageReviewRequired { get; set; }
        public TagValidationType TagValidation { get; set; }
        public bool AutoExport { get; set; }
        public bool DeferredExport { get; set; }
        public bool AutoLookup { get; set; }

        // Destination: DbArchive document type, DbCapture profile, document set or Indeterminate
        public DestinationType Destination { get; set; }
        public string SelectedTable { get; set; }
        public List<DestinationTable> Tables { get; set; }
    }
}
