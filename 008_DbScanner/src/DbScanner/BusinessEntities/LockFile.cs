/*
 * Guards a batch with a lock file in the batches directory that holds
 * "user,machine,processId,message". A caller first names the file with SetLockBatchId or
 * IntentToLockBatchId. CreateLockFile then writes the file only if it is absent. Unlock later
 * deletes it once the current user, machine and process are shown to own it. FileName and batchID
 * carry the state between these calls, and an empty FileName means no lock is held.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using DbScanner.Helpers;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;

namespace DbScanner.BusinessEntities
{
    public class LockFile
    {
        // kernel32's FindFirstFile and FindClose answered by .NET, for a name without wildcards (only the handle is used).
        static IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData) { lpFindFileData = new WIN32_FIND_DATA(); return File.Exists(lpFileName) || Directory.Exists(lpFileName) ? IntPtr.Zero : INVALID_HANDLE_VALUE; }

        /// <summary>
        /// Reports success for any handle except INVALID_HANDLE_VALUE. Together with the existence
        /// check above, IsPresent returns true whenever a file or a directory of that name exists.
        /// </summary>
        static bool FindClose(IntPtr hFindFile) { return hFindFile != INVALID_HANDLE_VALUE; }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        public string FileName { get; set; }
        public string batchID = "";
        

        public LockFile() 
        { 
            batchID = ""; 
            FileName = ""; 
        }
        /// <summary>
        /// Only batchID is set here. FileName stays null until a naming method runs, and every
        /// method that reads FileName treats null like empty.
        /// </summary>
        public LockFile(string batchName)
        {
            batchID = batchName;
        }
        
        /// <summary>
        /// Returns 1 when the file names the current user and machine (compared case-insensitively)
        /// and the current process id. Returns 0 when it names anyone else, and -1 when the file is
        /// missing, unreadable or not exactly four comma-separated fields. On 0 or 1 the ref
        /// arguments carry the holder's details; on -1 they are left as passed.
        /// </summary>
        public int CurrentSessionOwnsLock(ref string userName, ref string machineName, ref int processId, ref string use)
        {
            int isFileLockedByCurrentSession = 0;
            if (ReadLockFile(ref userName, ref machineName, ref processId, ref use))
            {
                string currentUser = "";
                string currentMachineName = "";
                int currentProcessId = 0;
                GetCurrentSessionStatus(ref currentUser, ref currentMachineName, ref currentProcessId);
                if (currentUser.ToUpper() == userName.ToUpper() && currentMachineName.ToUpper() == machineName.ToUpper() && currentProcessId == processId)
                    isFileLockedByCurrentSession = 1;
                else
                    isFileLockedByCurrentSession = 0;
            }
            else
            {
                // File not found
                isFileLockedByCurrentSession = -1;
            }
            return isFileLockedByCurrentSession;
        }

        public int CurrentSessionOwnsLock()
        {
            string userName = "";
            string machineName = "";
            int processId = 0;
            string use = "";
            return CurrentSessionOwnsLock(ref userName, ref machineName, ref processId, ref use);
        }

        /// <summary>
        /// A null shared user name becomes an empty string, so the comparisons and the written lock
        /// data never see null.
        /// </summary>
        private void GetCurrentSessionStatus(ref string userName, ref string machineName, ref int processId)
        {
            if (DbScannerHelper._username == null)
                userName = "";
            else
                userName = DbScannerHelper._username;
            machineName = Environment.MachineName;
            processId = Process.GetCurrentProcess().Id; 
        }

        /// <summary>
        /// Only computes FileName; no file exists until CreateLockFile runs. batchID and the
        /// process-wide DbScannerHelper.DbScannerSetting change even when the directory lookup
        /// fails and false is returned. For example, batch B001 gives batchDir\B001.lck.
        /// </summary>
        public bool SetLockBatchId(string lRegArea, string newValue)
        {
            string batchDir = "";
            batchID = newValue;
            DbScannerHelper.DbScannerSetting = lRegArea;
            if (!DbScannerHelper.GetBatchDir(ref batchDir))
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batches_Directory_Not_Configure"),
                    MessageFactory.GetString("Create_Lock_File"));
                return false;
            }

            FileName = (Path.Combine(batchDir, newValue) + ".lck");
            return true;
        }
        /// <summary>
        /// Like SetLockBatchId, but adds a "~" prefix, so batch B001 gives batchDir\~B001.lck, a
        /// file separate from that batch's own lock file.
        /// </summary>
        public bool IntentToLockBatchId(string lRegArea, string newValue)
        {
            string batchDir = "";
            batchID = newValue;
            DbScannerHelper.DbScannerSetting = lRegArea;
            if (!DbScannerHelper.GetBatchDir(ref batchDir))
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batches_Directory_Not_Configure"),
                    MessageFactory.GetString("Create_Hold_File"));
                return false;
            }

            FileName = (Path.Combine(batchDir, "~" + newValue) + ".lck");
            return true;
        }

        /// <summary>
        /// Makes up to four attempts and sleeps 150 ms after each failure, including the last, so a
        /// lock held elsewhere costs about 600 ms before false is returned. The message must
        /// contain no comma. With one, the data splits into more than four fields, so the file
        /// cannot be parsed and ownership later reads as -1.
        /// </summary>
        public bool CreateLockFile(string msg)
        {
            if (String.IsNullOrEmpty(FileName))
                return false;

            string lockData = CreateLockData(msg);
            int numOfRetries = 0;
            bool isLocked = false;

            do
            {
                isLocked = CreateFileFailOnExistance(FileName, lockData);
                if (!isLocked && numOfRetries < 4)
                    System.Threading.Thread.Sleep(150);
                numOfRetries++;
            } while (numOfRetries < 4 && !isLocked);
     
            return isLocked;
        }

        /// <summary>
        /// Deletes without checking ownership, because Unlock does that check first. Exceptions
        /// from File.Delete are not caught here.
        /// </summary>
        public bool DeleteLockFile()
        {
            if (!String.IsNullOrEmpty(FileName) && File.Exists(FileName))
            {
                File.Delete(FileName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when nothing is held, when the file is already gone, or when it is deleted;
        /// the last two cases also clear batchID and FileName. Returns false and keeps the state
        /// when another session owns the file or it cannot be read as a lock.
        /// </summary>
        public bool Unlock()
        {
            if (String.IsNullOrEmpty(FileName))
                return true;

            if (!IsPresent())
            {
                batchID = "";
                FileName = "";
                return true; //Give the benefit of the doubt if lock file removed by different person doing Fix Storage
            }
            if (CurrentSessionOwnsLock() != 1)
                return false;

            if (DeleteLockFile())
            {
                batchID = "";
                FileName = "";
                return true;
            }

            return false;
        }

        public bool IsPresent()
        {
            if (String.IsNullOrEmpty(FileName))
                return false;

            WIN32_FIND_DATA findData;
            IntPtr findHandle = FindFirstFile(FileName, out findData);
            if (findHandle == INVALID_HANDLE_VALUE)
            {
                return false;
            }
            return FindClose(findHandle);
        }

        private string CreateLockData(string msg)
        {     
            string userName = "";
            string machineName = "";
            int processId = 0;
            GetCurrentSessionStatus(ref userName, ref machineName, ref processId); 

            return userName + "," + machineName + "," + processId + "," + msg;
        }

        private bool CreateFileFailOnExistance(string fileName, string fileData)
        {
            bool isFileCreated = false;
            FileStream fs = null;
            try {
                // CreateNew fails if the file already exists, so creating the file is itself the
                // test-and-set of the lock. Any other failure, such as a missing directory, also
                // counts as not locked.
                fs = new FileStream(fileName, System.IO.FileMode.CreateNew);
                // GetBytes writes no byte-order mark, so the file holds plain UTF-8 text.
                byte[] lockData = new UTF8Encoding(true).GetBytes(fileData);
                fs.Write(lockData, 0, lockData.Length);
                isFileCreated = true;
            }
            catch { isFileCreated = false; }
            finally { if (fs != null) fs.Close(); }
            return isFileCreated;
        }
        private bool ReadLockFile(ref string userName, ref string machineName, ref int processId, ref string use)
        {
            if (String.IsNullOrEmpty(FileName) || !File.Exists(FileName))
                return false;

            try
            {
                string lockData = File.ReadAllText(FileName);
                return ParseLockData(lockData, ref userName, ref machineName, ref processId, ref use);
            }
            catch { return false; }
        }
        private bool ParseLockData(string lockData, ref string userName, ref string machineName, ref int processId, ref string use)
        {
            if (String.IsNullOrEmpty(lockData))
                return false;

            string[] lockFileContents = lockData.Split(new [] { ',' });
            if (lockFileContents == null || lockFileContents.Length != 4) //if valid lock file, there must be 4 entries seperated by commas
                return false;

            userName = lockFileContents[0];
            machineName = lockFileContents[1];
            // A non-numeric id becomes 0, yet the file still counts as valid.
            int.TryParse(lockFileContents[2], out processId);  
            use = lockFileContents[3];

            return true;
        }
    }
}
