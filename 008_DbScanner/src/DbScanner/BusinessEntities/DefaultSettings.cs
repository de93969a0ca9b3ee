/*
 * Plain settings holder: a server name with an integer port, and an export server name whose port
 * is kept as a string.
 */
namespace DbScanner.BusinessEntities
{
    public class DefaultSettings
    {
        public string ServerName { get; set; }
        public int ServerPort { get; set; }       
        public string ExportServerName { get; set; }
        public string ExportServerPort { get; set; }
    }
}
