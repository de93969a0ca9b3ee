using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using DbCapCommon;
using COA.Globalization;
using DbCapExport;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using SyriRiaExport;

namespace DbArchiveExport
{
    /// <summary>
    /// The export engine. Batch.Export leaves one folder per batch in an export folder:
    /// &lt;Batch&gt;.bl lists the documents, and per document &lt;name&gt;.dl holds the image lines,
    /// .tag the destination and FIELD:value lines, .sl the server, port and target system, and .pl
    /// the scan profile and table. ScanExportDirectory turns those folders into DocExportInfo
    /// entries; ProcessDocument hands a document to the DbCapture server, BuildToDbcsblobItem hands
    /// it to DbArchive through the dbcsblob tool; ClienUpLast clears what was delivered.
    /// </summary>
    public class DocExportManager
    {
        /// <summary>
        /// Adds one entry per document found under folder to exportInfo and returns it. When
        /// batches holds any batch, only the folders of those batches are read. With logOnly the
        /// documents are only written to the log.
        /// </summary>
        public List<DocExportInfo> ScanExportDirectory(List<DocExportInfo> exportInfo, List<Batch> batches, string folder, Log log, bool logOnly)
        {
            if (exportInfo == null)
                exportInfo = new List<DocExportInfo>();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return exportInfo;

            foreach (DirectoryInfo batchDir in new DirectoryInfo(folder).GetDirectories())
            {
                if (batches != null && batches.Count > 0 && batches.Find(b => b.Name == batchDir.Name) == null)
                    continue;

                string blFile = FindFile(batchDir, batchDir.Name, ConstantDataExport.BATCH_NAME_BL);
                if (blFile == null)
                    continue;

                foreach (string line in File.ReadAllLines(blFile))
                {
                    string docName = Unquote(line);
                    if (docName == "")
                        continue;
                    try
                    {
                        DocExportInfo info = ReadDocument(batchDir, docName);
                        if (logOnly)
                            log.LogError(string.Format("{0}: {1} {2}:{3}", info.DocumentName, info.ServerType, info.Server, info.Port));
                        else
                            exportInfo.Add(info);
                    }
                    catch (Exception ex)
                    {
                        log.LogError(string.Format("{0}/{1}: {2}", batchDir.Name, docName, ex.Message));
                    }
                }
            }
            return exportInfo;
        }

        /// <summary>
        /// Uploads the document's images and tags to its DbCapture profile over the file transfer
        /// channel of the current DbCapture connection, unless its session was refused (licence or
        /// logon: m_CanAccessDbCapture, which the program's own capture-access tests read).
        /// </summary>
        public void ProcessDocument(DocExportInfo info, string batch, DirectoryInfo folder, Log log)
        {
            if (!info.Export)
            {
                info.Status = ConstantDataExport.SKIPPED;
                return;
            }
            List<string[]> tags = new List<string[]>();
            foreach (Tag tag in info.Tags.Tags)
                tags.Add(new string[] { tag.Name, tag.Value });

            string msg = MessageFactory.GetString("Msg_NotAuthoriseDbCapture");
            if (DbScannerHelper.m_CanAccessDbCapture &&
                ClientIf.TryUploadDocument(DbScannerHelper.m_filetransfer, info.DbcProfile, info.Batch_DocumentName,
                                           info.ImageName.ToArray(), tags, ref msg))
            {
                info.DbcFilesTransferred = true;
                info.DbcDeposited = true;
                info.Status = ConstantDataExport.OK;
                log.LogError(info.DocumentName + ": " + ConstantDataExport.OK);
            }
            else
            {
                Failed(info, log, msg);
            }
        }

        /// <summary>
        /// Writes the document's blob item (&lt;Batch&gt;_&lt;Document&gt;.BLB: SERVER=, PORT=, SID= (the
        /// DbLogin session the tool logs on with), TABLE=, then FIELD=name:value and IMAGE=path
        /// lines) and runs "dbcsblob.exe auto &lt;item&gt;" from the program folder, which deposits
        /// it in DbArchive; exit code 0 means deposited. batch follows the batch being exported;
        /// splitted is left as the caller set it.
        /// </summary>
        public void BuildToDbcsblobItem(DocExportInfo info, ref string batch, ref bool splitted, Log log)
        {
            if (info.Batch != batch)
            {
                batch = info.Batch;
                log.LogError(batch);
            }
            if (!info.Export)
            {
                info.Status = ConstantDataExport.SKIPPED;
                return;
            }

            string[] target = ReadLines(info.Folder, Path.GetFileNameWithoutExtension(info.PathDocName_DL), ConstantDataExport.DOC_NAME_SL);
            StringBuilder item = new StringBuilder();
            item.AppendLine("SERVER=" + (target.Length > 0 ? target[0] : ""));
            item.AppendLine("PORT=" + (target.Length > 1 ? target[1] : ""));
            item.AppendLine("SID=" + DbScannerHelper.m_dblilogon.GetSID());
            item.AppendLine("TABLE=" + info.DbcProfile);
            foreach (Tag tag in info.Tags.Tags)
                item.AppendLine("FIELD=" + tag.Name + ":" + tag.Value);
            foreach (string image in info.ImageName)
                item.AppendLine("IMAGE=" + image);
            string itemFile = Path.Combine(info.Folder, info.Batch_DocumentName + ConstantDataExport.DOC_NAME_BLB);
            File.WriteAllText(itemFile, item.ToString());

            string tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConstantDataExport.DBCSBLOB);
            if (!File.Exists(tool))
            {
                Failed(info, log, tool + ": not found");
                return;
            }
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(tool, ConstantDataExport.COMMANDLINE + " \"" + itemFile + "\"");
                start.UseShellExecute = false;
                start.CreateNoWindow = true;
                start.RedirectStandardOutput = true;
                start.RedirectStandardError = true;
                using (Process p = Process.Start(start))
                {
                    string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode == 0)
                    {
                        info.DbcDeposited = true;
                        info.Status = ConstantDataExport.OK;
                        log.LogError(info.DocumentName + ": " + ConstantDataExport.OK);
                    }
                    else
                    {
                        Failed(info, log, output.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                Failed(info, log, ex.Message);
            }
        }

        /// <summary>
        /// Removes what was delivered: a batch folder whose documents all went through moves whole
        /// (pages and export files) to the exported folder of its server type, where it is kept
        /// until purged (or is deleted when that folder is not set up); in a folder that still
        /// holds failed documents only the delivered documents' files and .bl lines are removed,
        /// so a later export sends just the rest.
        /// </summary>
        public void ClienUpLast(List<DocExportInfo> list)
        {
            Dictionary<string, List<DocExportInfo>> byFolder = new Dictionary<string, List<DocExportInfo>>();
            foreach (DocExportInfo info in list)
            {
                if (!byFolder.ContainsKey(info.Folder))
                    byFolder.Add(info.Folder, new List<DocExportInfo>());
                byFolder[info.Folder].Add(info);
            }

            foreach (KeyValuePair<string, List<DocExportInfo>> entry in byFolder)
            {
                DirectoryInfo batchDir = new DirectoryInfo(entry.Key);
                if (!batchDir.Exists)
                    continue;
                string blFile = FindFile(batchDir, batchDir.Name, ConstantDataExport.BATCH_NAME_BL);
                List<string> remaining = new List<string>(blFile == null ? new string[0] : File.ReadAllLines(blFile));

                List<DocExportInfo> delivered = entry.Value.FindAll(info => info.Status == ConstantDataExport.OK && !info.Deleted);
                foreach (DocExportInfo info in delivered)
                {
                    string docName = info.DocumentName.Substring(info.Batch.Length + 1);
                    remaining.RemoveAll(line => Unquote(line) == docName);
                    info.Deleted = true;
                }

                if (remaining.Exists(line => Unquote(line) != ""))
                {
                    foreach (DocExportInfo info in delivered)
                    {
                        string safeName = Path.GetFileNameWithoutExtension(info.PathDocName_DL);
                        foreach (string ext in new string[] { ConstantDataExport.DOC_NAME_DL, ConstantDataExport.DOC_NAME_TAG, ConstantDataExport.DOC_NAME_SL, ConstantDataExport.BATCH_NAME_PL })
                            DeleteFile(FindFile(batchDir, safeName, ext));
                        DeleteFile(FindFile(batchDir, info.Batch_DocumentName, ConstantDataExport.DOC_NAME_BLB));
                        DeleteFile(FindFile(batchDir, info.Batch_DocumentName, ConstantDataExport.DOC_NAME_LOG));
                        foreach (string image in info.ImageName)
                            DeleteFile(image);
                    }
                    File.WriteAllLines(blFile, remaining.ToArray());
                    continue;
                }

                string exportedRoot = entry.Value[0].ServerType == "DbCapture"
                    ? DbScannerHelper.BatchExportedToDbCaptureFolder
                    : DbScannerHelper.BatchExportedToDbArchiveFolder;
                if (!string.IsNullOrEmpty(exportedRoot) && Directory.Exists(exportedRoot))
                {
                    string target = Path.Combine(exportedRoot, batchDir.Name);
                    if (Directory.Exists(target))
                        Directory.Delete(target, true);
                    DbScannerHelper.CopyAll(batchDir, new DirectoryInfo(target));
                }
                batchDir.Delete(true);
            }
        }

        private static DocExportInfo ReadDocument(DirectoryInfo batchDir, string docName)
        {
            string safeName = DbScannerHelper.GetSafeFileName(docName);
            DocExportInfo info = new DocExportInfo();
            info.Batch = batchDir.Name;
            info.DocumentName = batchDir.Name + "/" + docName;
            info.Batch_DocumentName = batchDir.Name + "_" + safeName;
            info.Folder = batchDir.FullName;
            info.DocType = DOCTYPE.DL;
            info.Export = true;

            string dlFile = FindFile(batchDir, safeName, ConstantDataExport.DOC_NAME_DL);
            if (dlFile == null)
                throw new FileNotFoundException(safeName + ConstantDataExport.DOC_NAME_DL);
            info.PathDocName_DL = dlFile;

            // The document list: a name line, then "front",rot,"back",rot per page.
            DListBase list = new DListBase();
            string err = "";
            if (!list.LoadPages(dlFile, ref err))
                throw new InvalidDataException(dlFile + ": " + err);
            foreach (SyriRiaExport.Page page in list.Pages)
            {
                info.ImageName.Add(Path.Combine(batchDir.FullName, page.FrontName));
                if (page.BackName != null)
                    info.ImageName.Add(Path.Combine(batchDir.FullName, page.BackName));
            }
            info.Pages = list.Pages.Count;
            info.Sides = list.GetSidesCount();

            string[] target = ReadLines(batchDir.FullName, safeName, ConstantDataExport.DOC_NAME_SL);
            if (target.Length > 0) info.Server = target[0];
            if (target.Length > 1) info.Port = target[1];
            if (target.Length > 2) info.ServerType = target[2];

            string[] profile = ReadLines(batchDir.FullName, safeName, ConstantDataExport.BATCH_NAME_PL);
            if (profile.Length > 0) info.ScanProfile = profile[0];
            if (profile.Length > 1) info.DbcProfile = profile[1];

            // The first .tag line is the destination name; the rest are FIELD:value.
            string[] tagLines = ReadLines(batchDir.FullName, safeName, ConstantDataExport.DOC_NAME_TAG);
            for (int i = 1; i < tagLines.Length; i++)
            {
                int colon = tagLines[i].IndexOf(':');
                if (colon < 0)
                    continue;
                Tag tag = new Tag();
                tag.Name = tagLines[i].Substring(0, colon);
                tag.Value = tagLines[i].Substring(colon + 1);
                info.Tags.Tags.Add(tag);
            }
            return info;
        }

        private static void Failed(DocExportInfo info, Log log, string msg)
        {
            info.Status = ConstantDataExport.FAILED;
            log.LogError(info.DocumentName + ": " + ConstantDataExport.FAILED + " " + msg);
            string logFile = Path.Combine(info.Folder, info.Batch_DocumentName + ConstantDataExport.DOC_NAME_LOG);
            File.AppendAllText(logFile, DateTime.Now + " " + msg + Environment.NewLine);
        }

        private static string[] ReadLines(string folder, string name, string extension)
        {
            string file = FindFile(new DirectoryInfo(folder), name, extension);
            if (file == null)
                return new string[0];
            List<string> lines = new List<string>();
            foreach (string line in File.ReadAllLines(file))
                if (line != "")
                    lines.Add(line);
            return lines.ToArray();
        }

        /// <summary>
        /// The export files are written with lower-case extensions and named with upper-case ones
        /// here, so the extension is matched without regard to case.
        /// </summary>
        private static string FindFile(DirectoryInfo dir, string name, string extension)
        {
            foreach (FileInfo file in dir.GetFiles(name + ".*"))
            {
                if (string.Equals(file.Name, name + extension, StringComparison.OrdinalIgnoreCase))
                    return file.FullName;
            }
            return null;
        }

        private static void DeleteFile(string file)
        {
            if (file != null && File.Exists(file))
                File.Delete(file);
        }

        private static string Unquote(string value)
        {
            return value.Replace("\"", string.Empty).Trim();
        }
    }
}
