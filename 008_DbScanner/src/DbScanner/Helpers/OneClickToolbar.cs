namespace DbScanner.Helpers
{
    /// <summary>
    /// One step of the scan wizard, named by its toolbar key (for example "tbiScanImage").
    /// </summary>
    public class OneClickToolbar
    {
        public string Name { get; set; }
    }
}
