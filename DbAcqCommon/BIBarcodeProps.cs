namespace DbAcqCommon
{
    /// <summary>
    /// Settings of the Black Ice barcode module of a source (BIBarcodes.xml): whether it runs, on
    /// which sides, the BarcodeType mask of codings kept, and the detection tuning values.
    /// </summary>
    public partial class BIBarcodeProps
    {
        public bool BarcodeModuleEnabled { get; set; }
        public bool BarcodeReverseSide { get; set; }
        public int BarcodeType { get; set; }
        public short DilationSize { get; set; }
        public short MinimalBarNumber { get; set; }
        /// <summary>Tenths, as the two ratios below.</summary>
        public short MinimalSideLengthRatio { get; set; }
        public short MaxDistanceRatio { get; set; }
        public short EnlargePercent { get; set; }
        public short MaxAngleDifference { get; set; }

        /// <summary>Loads the settings from a file in the format of XmlProps.</summary>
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
