namespace DbAcqCommon
{
    /// <summary>
    /// Settings of the ABBYY barcode module of a source (AbFrBarcodes.xml): whether it runs, on
    /// which sides, and the mask of codings it looks for (the BarcodeType bits; 0 for all).
    /// </summary>
    public class AbFrBarcodeProps
    {
        public bool BarcodeModuleEnabled { get; set; }
        public bool BarcodeReverseSide { get; set; }
        public int BarcodeType { get; set; }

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
