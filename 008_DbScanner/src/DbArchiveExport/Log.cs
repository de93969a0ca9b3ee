/*
 * Appends plain-text entries to the log file path given to the constructor. LogTime writes a
 * starred banner with the current local date and time, and LogError writes one line of caller
 * text. Each call opens, appends to and closes the file on its own, and any exception is passed to
 * DbScannerHelper.AppendErrorText instead of reaching the caller.
 */
using System;
using System.Text;
using System.IO;
using DbScanner.Helpers;

namespace DbArchiveExport
{
    public class Log
    {
        private string pathLog = string.Empty;
        
        public Log(string path)
        {
            this.pathLog = path;
        }

        public void LogTime()
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("****************************************");
                // Commas are removed from the long date so that the only comma in the line is the
                // one between the date and the time; the leading line break below puts a blank
                // line before each banner.
                builder.AppendLine(String.Format("{0}, {1}", DateTime.Now.ToLongDateString().Replace(",", string.Empty), DateTime.Now.ToShortTimeString()));
                builder.AppendLine("****************************************");
                File.AppendAllText(this.pathLog, "\r\n" + builder.ToString());
            }
            catch (Exception ex)
            {
                DbScannerHelper.AppendErrorText("LogTime(): " + ex.Message);
            }
        }

        public void LogError(string error)
        {
            try
            {
                StringBuilder builder = new StringBuilder();                
                builder.AppendLine(error);
                File.AppendAllText(this.pathLog, builder.ToString());
            }
            catch (Exception ex)
            {
                DbScannerHelper.AppendErrorText("LogError(): " + ex.Message);
            }
        }
    }
}
