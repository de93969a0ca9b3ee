/*
 * Holds one scanned batch: its scan details, its documents and its scan image settings. Get and
 * Write load and save the batch as a line-based text file, and both must keep the same field
 * order. Delete and Rename change the batch folder that Path points to and append a line to a
 * Logfile in that folder. Export works in three steps: it builds the export folder through
 * WriteExportFile and each Document's writers, moves the batch files across with MoveBatchFolder,
 * and then deletes the batch's lock file. ExpectedBatch is a separate holder of expected counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;


using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;


using DbCapRemote;



using COA.Infrastructure.Common.MessageBoxEx;

using COA.Globalization;

using DbScanner.Helpers;


namespace DbScanner.BusinessEntities
{
    /// <summary>
    /// A batch is its folder (Path) plus a batch file inside that folder whose file name equals
    /// Name. Rename and Export rely on that layout.
    /// </summary>
    [Serializable]
    public class Batch
    {
        // Will be persisted in file: Batch
        public string ServerName { get; set; }
        public int ServerPort { get; set; }
        /// <summary>
        /// Get rebuilds this value from ScanDate and ScanTime after reading them, so the two
        /// strings are what the batch file actually stores.
        /// </summary>
        public DateTime ScanDateTime { get; set; }
        public string ScanDate { get; set; }
        public string ScanTime { get; set; }
        public string ScanUser { get; set; }
        public string Version { get; set; }
        public bool Expanded { get; set; }
        public bool Locked { get; set; }
        public string LockData { get; set; }

        /// <summary>
        /// Folder of the batch. Delete removes it, Rename moves it within its parent, and
        /// MoveBatchFolder empties it into the export folder.
        /// </summary>
        public string Path { get; set; }
        public string Id { get; set; }

        public string Name { get; set; }

        public BatchState State { get; set; }

        //==================add expected batch information========================
        //num of batch/number of document/number of pages
        public int ExpectedBatchNumber { get; set; }
        public int ExpectedDocNumbers { get; set; }
        public int ExpectedPageNumbers { get; set; }
        //=====================================================================

        //get scanned batch Info
        public int BatchNumber { get; set; }
        public int DocNumber { get; set; }
        public int PageNumber { get; set; }

        public string FolderName { get; set; }
        /// <summary>
        /// Computed again on every read by adding up each document's page count. For example,
        /// documents with 3 and 2 pages give 5, and a batch with no documents gives 0.
        /// </summary>
        public int TotalPages
        {
            get
            {
                int i = 0;
                foreach (Document doc in Documents)
                {
                    i = i + doc.Pages.Count;
                }
                return i;
            }
        }
        /// <summary>
        /// Joins the distinct destination names in the order they first appear, separated by
        /// commas. For example, documents going to A, B and A give "A,B". With no documents the
        /// result is an empty string.
        /// </summary>
        public string DestinationsName
        {
            get
            {
                string strDestinationsName = string.Empty;
                List<string> strDesList = new List<string>();
                foreach (Document doc in Documents)
                {
                    if (!strDesList.Contains(doc.DestinationName))
                    {
                        strDesList.Add(doc.DestinationName);
                        strDestinationsName = strDestinationsName + doc.DestinationName + ",";
                    }
                }
                if (strDestinationsName.LastIndexOf(",") > 0)
                {
                    strDestinationsName = strDestinationsName.Substring(0, strDestinationsName.Length - 1);
                }
                return strDestinationsName;
            }
        }

        /// <summary>
        /// Starts as an empty list, so the getters above can loop over it without a null check. Get
        /// appends to this list and does not clear it first.
        /// </summary>
        private List<Document> _documents = new List<Document>();
        /// <summary>
        /// Document collection in a batch
        /// </summary>
        public List<Document> Documents
        {
            get { return _documents; }
            set { _documents = value; }
        }

        /// <summary>
        /// Name of the scan profile to use to create a capture job
        /// </summary>
        public string ProfileName { get; set; }

        public ScanProfile Profile { get; set; }

        public ScanImage ScanImage { get; set; }

        public string ExportDate { get; set; }
        public string ExportTime { get; set; }
        public string ExportUser { get; set; }

        /// <summary>
        /// Stamps a new batch with the current date, time and user. Get overwrites these with the
        /// values stored in the file.
        /// </summary>
        public Batch()
        {
            ScanDate = Ultils.ConvertToUKDateString(DateTime.Now);
            ScanTime = DateTime.Now.ToString("HH:mm:ss");
            ScanDateTime = DateTime.Now;
            ScanUser = DbScannerHelper.m_username;
            ScanImage = new ScanImage();
        }

        /// <summary>
        /// Get batch information from batch file
        /// </summary>
        /// <param name="fileName">batch file</param>
        /// <param name="bPreDbaseConnected">False - when open batch; True - when check lock, serve, and createjob </param>
        /// <param name="errMsg">error message</param>
        /// <returns></returns>
        public bool Get(string fileName, bool bPreDbaseConnected, ref string errMsg)
        {
            // Any exception below, including an index past the end of a truncated file, ends in
            // the catch block and returns false with Batch_Read_Error.
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }

                string[] arrLines = File.ReadAllLines(fileName);

                // An empty file returns false without setting errMsg, just as a missing file does.
                if (arrLines == null || arrLines.Length == 0)
                {
                    return false;
                }
                string strLine = string.Empty;

                bool bHaveVersion = false;
                int i = 0;
                int iNum = 0;
                int lineNum = 0;
                // Every line goes through Ultils.ReplaceSingleQuote before any field is taken from
                // it.
                arrLines = Ultils.ReplaceSingleQuote(arrLines);

                strLine = arrLines[i];
                // A first line shorter than three characters makes Substring throw, which the
                // catch block reports as a read error.
                if (strLine.Substring(0, 3) == "ver")
                {
                    bHaveVersion = true;
                }
                if (bHaveVersion)
                {
                    // The version is whatever follows the "ver" prefix. The server name is then on
                    // the next line.
                    Version = strLine.Substring(3);
                    i++;
                    ServerName = arrLines[i];
                }
                else
                {
                    // Files without a version line start with the server name, so every later
                    // field sits one line earlier.
                    ServerName = strLine;
                }
                i++;
                strLine = arrLines[i];
                // TryParse leaves 0 when the port line is not a number, so the port becomes 0 and
                // no error is raised.
                int.TryParse(strLine, out lineNum);
                ServerPort = lineNum;
                i++;
                ScanUser = arrLines[i];
                i++;
                ScanDate = arrLines[i];
                i++;
                ScanTime = arrLines[i];
                ScanDateTime = Ultils.ConvertToDateTime(ScanDate, ScanTime);

                if (bPreDbaseConnected)
                {
                    // The server name is compared without regard to case, so "srv01" matches
                    // "SRV01", but the port must match exactly. On a mismatch the fields read so
                    // far stay set.
                    if (ServerName.ToUpper() != DbScannerHelper._serverName.ToUpper() || ServerPort != DbScannerHelper._serverPort)
                    {
                        errMsg = string.Format(MessageFactory.GetString("Batch_Open_DifferentServer_Error"), fileName, ServerName, ServerPort);
                        return false;
                    }
                }

                i++;
                ProfileName = arrLines[i];
                i++;
                int.TryParse(arrLines[i], out iNum);

                // Any integer is cast to BatchState without a range check. A non-numeric line
                // gives 0.
                State = (BatchState)iNum;
                i++;
                // Only "#TRUE#", in any letter case, sets Expanded. Any other text clears it.
                Expanded = arrLines[i].ToUpper() == "#TRUE#" ? true : false;

                i++;
                strLine = arrLines[i];
                int.TryParse(strLine, out lineNum);

                // Count of the summary lines that Write puts out as "name,pagesToExpect".
                int iCount = lineNum;
                int iPage;

                string strDoc = string.Empty;
                string strPage = string.Empty;
                // This loop moves i past the summary lines. It fails the whole read if any line
                // does not split into exactly two parts on commas.
                for (int iDoc = 0; iDoc < iCount; iDoc++)
                {
                    i++;
                    strLine = arrLines[i];
                    string[] arrTemp = strLine.Split(',');
                    if (arrTemp.Length != 2)
                    {
                        return false;
                    }
                    strDoc = arrTemp[0];
                    int.TryParse(arrTemp[1], out iPage);
                }

                // ReadFile reads the scan image section starting from i and moves i forward by
                // reference, so the document blocks below start where it stops.
                ScanImage = this.ScanImage.ReadFile(arrLines, ref i);
                i++;
                // The document count is written a second time here, in front of the full document
                // blocks.
                int.TryParse(arrLines[i], out lineNum);

                Document docRef = null;
                for (int iDocIndex = 0; iDocIndex < lineNum; iDocIndex++)
                {
                    docRef = new Document(this);
                    // Each Document reads its own block and moves i forward. A block whose Read
                    // returns false is not added to the batch.
                    if (docRef.Read(arrLines, ref i))
                    {
                        this._documents.Add(docRef);
                    }
                }
                return true;
            }
            catch
            {
                errMsg = string.Format(MessageFactory.GetString("Batch_Read_Error"), fileName);
                return false;
            }
        }

        /// <summary>
        /// Add new batch information to batch file
        /// </summary>
        /// <param name="fileName">batch file</param>
        /// <returns></returns>
        public bool Write(string fileName, ref string errMsg)
        {
            // An empty file name returns false without setting errMsg.
            if (string.IsNullOrEmpty(fileName))
                return false;

            try
            {
                // Passing false makes the writer overwrite the file rather than append to it.
                StreamWriter sw = new StreamWriter(fileName, false);

                StringBuilder sb = new StringBuilder();

                // The order of lines here must match the order in which Get reads them. Version,
                // server, port, user, date, time, profile, state and the expanded flag come before
                // the document sections.
                sb.AppendLine(Ultils.BuildStringValue("ver" + Application.ProductVersion));
                sb.AppendLine(Ultils.BuildStringValue(ServerName));
                sb.AppendLine(ServerPort.ToString());
                sb.AppendLine(Ultils.BuildStringValue(ScanUser));
                sb.AppendLine(Ultils.BuildStringValue(ScanDate));
                sb.AppendLine(Ultils.BuildStringValue(ScanTime));
                sb.AppendLine(Ultils.BuildStringValue(ProfileName));
                sb.AppendLine(((int)State).ToString());
                sb.AppendLine(Expanded ? "#TRUE#" : "#FALSE#");
                // Document count followed by one "name,pagesToExpect" line per document. Get
                // checks this section and then skips past it.
                sb.AppendLine(Documents.Count.ToString());
                foreach (Document doc in Documents)
                {
                    sb.AppendLine(doc.Name + "," + doc.PagesToExpect);
                }
                ScanImage.WriteFile(ref sb);

                // The count is repeated so that Get knows how many full document blocks follow the
                // scan image section.
                sb.AppendLine(Documents.Count.ToString());
                foreach (Document doc in Documents)
                {
                    doc.Write(ref sb);
                }
                // The whole content is built in memory first and written to the file in one call.
                sw.Write(sb);
                sw.Close();
                return true;
            }
            catch (Exception ex)
            {
                // The save error message carries the exception's stack trace on a second line.
                errMsg = string.Format(MessageFactory.GetString("Batch_Save_Error"), fileName)
                    + System.Environment.NewLine + ex.StackTrace;
                return false;
            }

        }

        /// <summary>
        /// Delete a batch from the file sytem 
        /// </summary>
        /// <returns></returns>
        public bool Delete(string reason)

        {
            // A missing folder returns false without showing a message. A failed delete shows an
            // error and also returns false.
            if (Directory.Exists(Path))
            {
                try
                {
                    Directory.Delete(Path, true);
                    AddLogMessage(Path, "D", Name, string.Format("'{0}' was deleted because '{1}'", Name, reason));
                    return true;
                }
                catch
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_Delete_Error")
                        , MessageFactory.GetString("Batch_Delete"));
                }
            }
            return false;
        }

        public bool Rename(string newName)
        {
            string pathOld = this.Path;
            // The new folder sits next to the old one in the same parent. For example,
            // C:\Batches\B1 renamed to B2 becomes C:\Batches\B2.
            string pathNew = System.IO.Path.Combine(System.IO.Directory.GetParent(pathOld).FullName, newName);

            try
            {
                string oldName = Name;
                System.IO.Directory.Move(pathOld, pathNew);
                // After the folder moves, the batch file inside it, which is named after the
                // batch, gets the new name too.
                System.IO.File.Move(System.IO.Path.Combine(pathNew, oldName), System.IO.Path.Combine(pathNew, newName));

                Name = newName;
                Path = pathNew;
                // The rename is logged in both the parent folder and the batch folder.
                AddLogMessage(System.IO.Directory.GetParent(Path).FullName, "R", newName, string.Format("'{0}' renamed to '{1}'", oldName, newName));
                AddLogMessage(Path, "R", newName, string.Format("'{0}' renamed to '{1}'", oldName, newName));
                return true;
            }
            catch
            {
                MessageBoxEx.ShowErrorMessage(string.Format(MessageFactory.GetString("Batch_Rename_Error"),
                    pathOld,
                    pathNew),
                    Application.ProductName);
                // A folder that has already been moved is moved back to its old path, so the
                // batch stays where Path points.
                if (System.IO.Directory.Exists(pathNew) && !System.IO.Directory.Exists(pathOld))
                {
                    try
                    {
                        System.IO.Directory.Move(pathNew, pathOld);
                    }
                    catch
                    {
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Appends one quoted line to the file "Logfile" in the given folder, in the form "type :
        /// id padded to 50 characters : message". The type codes used in this class are D, R, E and
        /// X. It returns false without a message if the folder is missing or the write fails.
        /// </summary>
        public bool AddLogMessage(string path, string msgType, string id, string msg)
        {
            if (string.IsNullOrEmpty(path) || (!System.IO.Directory.Exists(path)))
            {
                return false;
            }
            try
            {
                string strFile = System.IO.Path.Combine(path, "Logfile");
                System.IO.StreamWriter sw = System.IO.File.AppendText(strFile);
                sw.WriteLine("\"" + msgType + " : " + string.Format("{0,-50}", id) + " : " + msg + "\"");
                sw.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Appends a timestamped line with the batch name to Error.log in the configured batches
        /// directory. It returns false if that directory cannot be found or the write fails.
        /// </summary>
        public bool LogError(string msg)
        {
            string batchDir = "";
            if (!DbScannerHelper.GetBatchDir(ref batchDir))
            {
                return false;
            }
            try
            {
                string logFile = System.IO.Path.Combine(batchDir, "Error.log");
                System.IO.StreamWriter swLogFile = System.IO.File.AppendText(logFile);
                swLogFile.WriteLine(DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss") + ": " + Name + ": " + msg);
                swLogFile.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void LogExport()
        {
            string strLogTxt = "";
            // With no scan user or no current user, only the name, the document count and the
            // NoUserInformation text are logged. Otherwise ten fields are written, and the last
            // one is empty.
            if ((string.IsNullOrEmpty(this.ScanUser)) || (string.IsNullOrEmpty(DbScannerHelper._username)))
            {
                // ScanUser=''  or  _userName=''
                //internal batch or batch created by unknown login application
                strLogTxt = Ultils.BuildStringValue(Name)
                               + ","
                               + Documents.Count.ToString()
                               + "," + MessageFactory.GetString("NoUserInformation");
            }
            else
            {
                strLogTxt = Ultils.BuildStringValue(Name)
                               + "," + Ultils.BuildStringValue(ScanDate)
                               + "," + Ultils.BuildStringValue(ScanTime)
                               + "," + Ultils.BuildStringValue(ScanUser)
                               + "," + Documents.Count.ToString()
                               + "," + Ultils.BuildStringValue(ExportDate)
                               + "," + Ultils.BuildStringValue(ExportTime)
                               + "," + Ultils.BuildStringValue(ExportUser)
                               + "," + Ultils.BuildStringValue("EXPORTED")
                               + "," + Ultils.BuildStringValue("");
            }

            string strBatchesDir = "";
            // With no batches directory configured, an error is shown and nothing is logged.
            if (!DbScannerHelper.GetBatchDir(ref strBatchesDir))
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batches_Directory_Not_Configure")
                    , MessageFactory.GetString("Create_Lock_File"));
                return;
            }

            string strLogFile = System.IO.Path.Combine(strBatchesDir, DbScannerHelper.DbScannerLog);

            try
            {
                DbScannerHelper.AppendText(strLogFile, strLogTxt);
            }
            catch (Exception e)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("CouldNotRW") + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// Export the batch for DBRemote to process
        /// </summary>
        /// <param name="ExportDir"></param>
        /// <returns></returns>
        public bool Export(string ExportDir)
        {
            string sourceDir, targetDir;

            LockFile objLock;
            // The export goes into a subfolder named after the batch, for example Export\B1.
            ExportDir = ExportDir + @"\" + this.Name;

            int lErrCode = 0;
            int lErrAction = 0;

            sourceDir = this.Path;

            // If the export cannot be written, the lock for this batch is still removed before the
            // method returns false.
            if (!WriteExportFile(ExportDir))
            {
                objLock = new LockFile();
                objLock.SetLockBatchId(DbScannerHelper.DbScannerSetting, this.Name);
                objLock.DeleteLockFile();
                return false;
            }

            // Files are moved only when the batch file exists in the batch folder.
            if (System.IO.File.Exists(this.Path + @"\" + this.Name))
            {
                MoveBatchFolder(sourceDir, ExportDir, lErrCode, lErrAction);
            }

            // The lock file for this batch id is deleted once the export is done.
            objLock = new LockFile();
            objLock.SetLockBatchId(DbScannerHelper.DbScannerSetting, this.Name);
            objLock.DeleteLockFile();

            AddLogMessage(this.Path, "E", this.Name, this.Name + " " + MessageFactory.GetString("Exported"));

            return true;

        }
        /// <summary>
        /// The first document with no pages stops the export. The failure is logged with type X and
        /// a message names that document. The second argument is the default text for the message.
        /// </summary>
        private bool ValidDocuments()
        {
            string strMsg;
            foreach (Document docRef in Documents)
            {
                if (docRef.Pages.Count == 0)
                {
                    strMsg = string.Format(MessageFactory.GetString("UnableExport_ZeroPages", "Document reference {0} of batch {1} does not include any pages, please remove document."), docRef.Name, this.Name);
                    this.AddLogMessage(this.Path, "X", this.Name, "Couldnt create export file");
                    MessageBoxEx.ShowErrorMessage(strMsg, Application.ProductName);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Export batch from scanner client in export folder
        /// </summary>
        /// <param name="ExportDir"></param>
        /// <returns></returns>
        public bool WriteExportFile(string ExportDir)
        {
            try
            {
                // Validation runs before the old export folder is deleted, so an invalid batch
                // leaves any earlier export in place.
                if (!ValidDocuments())
                    return false;

                // The export folder is recreated empty, so files from an earlier export of the
                // same batch cannot remain.
                if (System.IO.Directory.Exists(ExportDir))
                {
                    System.IO.Directory.Delete(ExportDir, true);
                }
                System.IO.Directory.CreateDirectory(ExportDir);

                // The .bl file lists the batch's document names, one line per document, in
                // document order.
                string exportFile = ExportDir + @"\" + this.Name + ".bl";

                DbScannerHelper.AppendText(exportFile, "");

                foreach (Document docRef in this.Documents)
                {
                    DbScannerHelper.AppendText(exportFile, Ultils.BuildStringValue(docRef.Name));

                    // The progress bar moves up by one for each document, but only when one has
                    // been set.
                    if (DbScannerHelper.progressBar != null)
                    {
                        DbScannerHelper.progressBar.value = DbScannerHelper.progressBar.value + 1;
                        DbScannerHelper.progressBar.Refresh();
                    }

                    // Each document writes four outputs in this order. If any of them fails, the
                    // whole export folder is deleted so that no partial export is left behind.
                    if (!docRef.WriteExportFile(ExportDir))
                    {
                        System.IO.Directory.Delete(ExportDir, true);
                        return false;
                    }

                    if (!docRef.WriteTagFile(ExportDir))
                    {
                        System.IO.Directory.Delete(ExportDir, true);
                        return false;
                    }

                    if (!docRef.WriteServerTargetIDFile(ExportDir))
                    {
                        System.IO.Directory.Delete(ExportDir, true);
                        return false;
                    }
                    if (!docRef.WriteProfileTargetIDFile(ExportDir))
                    {
                        System.IO.Directory.Delete(ExportDir, true);
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // If an exception occurs, the export folder is not deleted, so files written
                // before the error can remain.
                this.AddLogMessage(this.Path, "X", this.Name, "Couldnt create export file");
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("UnableExport"), Application.ProductName);
                return false;
            }
        }

        /// <summary>
        /// Move folder
        /// </summary>
        /// <param name="strSourcePath"></param>
        /// <param name="lErrCode"></param>
        /// <param name="lErrAction"></param>
        /// <returns></returns>
        public bool MoveBatchFolder(string strSourcePath, string strTargetPath, int lErrCode, int lErrAction)
        {
            // A missing source folder counts as success.
            if (Directory.Exists(strSourcePath))
            {
                // Only files directly inside the source folder are copied. Subfolders are not
                // copied, but they are removed when the source folder is deleted recursively
                // below.
                string[] strFiles = System.IO.Directory.GetFiles(strSourcePath);
                try
                {

                    //Copy all the files & Replaces any files with the same name
                    foreach (string strFileName in strFiles)
                    {
                        string strFileNamePart = System.IO.Path.GetFileName(strFileName);
                        string des = System.IO.Path.Combine(strTargetPath, strFileNamePart);
                        // The final true argument lets a copy replace a file of the same name that
                        // is already in the target.
                        System.IO.File.Copy(strFileName, des, true);
                    }
                    GC.Collect();
                    Thread.Sleep(300);
                    System.IO.Directory.Delete(strSourcePath, true);
                    return true;
                }
                catch (Exception ex)
                {
                    // On any failure the error text is shown and the source folder stays in place.
                    MessageBoxEx.ShowErrorMessage(ex.Message, MessageFactory.GetString("Export"));
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

    }
    /// <summary>
    /// Holds the expected counts of batches, documents, pages, page sides and discarded pages. A
    /// new instance expects one batch and zero of everything else.
    /// </summary>
    public class ExpectedBatch
    {
        public ExpectedBatch()
        {
            NumOfBatch = 1;
            NumOfDocument = 0;
            NumOfPage = 0;
            NumOfPageSide = 0;
            NumOfDiscardPage = 0;
        }
        public int NumOfBatch { get; set; }
        public int NumOfDocument { get; set; }
        public int NumOfPage { get; set; }
        public int NumOfPageSide { get; set; }
        public int NumOfDiscardPage { get; set; }
    }
}
