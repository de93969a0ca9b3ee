using System;
using System.Diagnostics;
using System.IO;

namespace DbAcqCommon
{
    /// <summary>
    /// Helpers shared by the acquisition parts.
    /// </summary>
    public static partial class Globals
    {
        /// <summary>Writes an error to the trace listeners, stamped with the time.</summary>
        public static void LogErrorMessage(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("s") + " " + message, "DbAcquire error");
        }

        /// <summary>Writes an event to the trace listeners, stamped with the time.</summary>
        public static void LogEventMessage(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("s") + " " + message, "DbAcquire");
        }

        /// <summary>The file index as four digits, so 7 gives "0007".</summary>
        public static string PaddedFileIndexTo4(int index)
        {
            return index.ToString("0000");
        }

        /// <summary>
        /// Blank-page removal by size: when enabled and the file is smaller than the threshold in
        /// bytes, the file is deleted and the result is true.
        /// </summary>
        public static bool DeleteFileOnThresholdBreach(bool enabled, int threshold, string filename)
        {
            if (!enabled || !File.Exists(filename) || new FileInfo(filename).Length >= threshold)
            {
                return false;
            }
            File.Delete(filename);
            LogEventMessage("Blank page deleted: " + filename);
            return true;
        }
    }
}
