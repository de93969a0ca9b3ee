using DbAcqCommon.Types;

namespace DbAcqCommon
{
    /// <summary>
    /// TWAIN device settings of a source (DbTWAIN.xml). Each Default* flag leaves that setting to
    /// the driver.
    /// </summary>
    public partial class TWAINProps
    {
        public string DeviceDriverName { get; set; } = "";
        public bool ShowUI { get; set; }
        public bool DefaultFeederEnabled { get; set; }
        public bool FeederEnabled { get; set; }
        public bool DefaultDuplex { get; set; }
        public bool DefaultResolution { get; set; }
        public int Resolution { get; set; }
        public bool DefaultPixelType { get; set; }
        public twnPixelType PixelType { get; set; }
        public bool DefaultPageSize { get; set; }
        public twnPageSize PageSize { get; set; }
        public bool ForceToInches { get; set; }
        public bool DeleteFrontPageEnabled { get; set; }
        public int FrontDeleteThreshold { get; set; }
        public bool DeleteBackPageEnabled { get; set; }
        public int BackDeleteThreshold { get; set; }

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
