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

        /// <summary>Ends a non-empty folder path with a directory separator, so file names can be appended to it.</summary>
        public static void AppendTrailingDirSeparators(ref string folder)
        {
            if (!string.IsNullOrEmpty(folder) && folder[folder.Length - 1] != Path.DirectorySeparatorChar
                && folder[folder.Length - 1] != Path.AltDirectorySeparatorChar)
            {
                folder += Path.DirectorySeparatorChar;
            }
        }

        /// <summary>Deletes the folder with everything in it; a failure is only logged.</summary>
        public static void PurgeFolder(string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            catch (Exception ex)
            {
                LogErrorMessage(ex.ToString());
            }
        }

        /// <summary>Copies the folder's files and subfolders into another folder, creating it; false on failure.</summary>
        public static bool CopyFolder(string from, string to)
        {
            try
            {
                Directory.CreateDirectory(to);
                foreach (string file in Directory.GetFiles(from))
                {
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
                }
                foreach (string dir in Directory.GetDirectories(from))
                {
                    if (!CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir))))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogErrorMessage(ex.ToString());
                return false;
            }
        }
    }
}
