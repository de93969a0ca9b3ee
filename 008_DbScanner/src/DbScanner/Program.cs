/*
 * Starts the scanner either as a one-shot command-line export or through the interactive path, and
 * allows only one instance at a time through a named mutex. Main first sets up visual styles,
 * localization, resources and the enabled TLS versions. If any arguments are given, it parses the
 * switches into connection settings and passes them to ExportOnly. ExportOnly runs in a fixed
 * order: silent mode, settings, sign-in, optional audit, archive and capture connections, profile
 * and batch loading, export and upload of validated batches, then session shutdown. An empty
 * argument list goes to CheckInitializeParameters instead.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;

using SyriRia;

using DbScanner;
using DbScanner.Helpers;
using DbScanner.BusinessEntities;
using DbLoginLib;


namespace DbScanner
{
    static class Program
    {
        #region Silent Mode Export Only
        /// <summary>
        /// Exports every validated batch found under the given directory and uploads the results
        /// without showing dialogs. A failing sign-in, archive connection or capture connection
        /// returns at once, so none of the later steps run, including the session closing at the
        /// end.
        /// </summary>
        private static void ExportOnly(string o_server, string o_port, string o_username, string o_password, string o_directory)
        {
            // Silent from the start, so no step (the sign-in included) waits on a dialog.
            DbScannerHelper.isSilentMode = true;
            DbScannerHelper.LoadCurUserRegistrySettings();
            DbLoginLib.Session m_dblilogon = new DbLoginLib.Session();
            // A failed sign-in ends the export before any audit, archive or capture server is
            // contacted.
            if (!DbScannerHelper.DbLIAuthenticationProcess(o_server, o_port, o_username, o_password, false))
            {
                return;
            }

            // The audit server is optional: if none is found or the connection fails, only the
            // logon audit message is skipped and the export goes on.
            DbScannerHelper.FindAuditServer();
            if (!String.IsNullOrEmpty(DbScannerHelper.DbAuditServer))
            {
                if (DbScannerHelper.ConnectAuditServer())
                {
                    string message = string.Format(MessageFactory.GetString("AUDIT_LOGON", "User {0} has logged on to scanner"), o_username);
                    DbScannerHelper.AuditMessage(message, null);
                }
            }
            // Each server is connected only when its authentication check passes, and a failed
            // check just skips that server. A failed connection, however, logs the host and port
            // and aborts the export.
            if (DbScannerHelper.CheckDbArchiveAuthentication())
            {
                if (!DbScannerHelper.ConnectDbArchiveServer(false))
                {
                    DbScannerHelper.AppendErrorText(String.Format("ConnectDbArchiveServer(): connect ('{0} : {1}') failed.",
                        DbScannerHelper.DbArchiveServer, DbScannerHelper.DbArchivePort));
                    return;
                }
            }
            if (DbScannerHelper.CheckDbCaptureAuthentication())
            {
                if (!DbScannerHelper.ConnectDbCaptureServer())
                {
                    DbScannerHelper.AppendErrorText(String.Format("ConnectDbCaptureServer(): connect ('{0} : {1}') failed.",
                        DbScannerHelper.DbCaptureServer, DbScannerHelper.DbCapturePort));
                    return;
                }
            }

            // The batch directory must be set before profiles and batches are loaded, because the
            // loaders run after it.
            DbScannerHelper.silentModeBatchDir = o_directory;
            DbScannerHelper.LoadScanProfiles(false);
            DbScannerHelper.ReadBatches(false, false);

            List<Batch> exportBatches = new List<Batch>();
            // Any earlier content of the silent export directory is removed recursively, so each
            // run starts from an empty folder.
            DirectoryInfo silentModeDir = new DirectoryInfo(DbScannerHelper.SilentModeExportDir);
            if (silentModeDir.Exists)
                silentModeDir.Delete(true);

            foreach (Batch bat in DbScannerHelper.Batches)
            {
                if (bat.State == BatchState.Validated) // Process only validated batches
                {
                    // A batch with no profile attached gets one looked up by its profile name, and
                    // that lookup may still leave it null.
                    if (bat.Profile == null)
                        bat.Profile = DbScannerHelper.FindProfile(bat.ProfileName);
                    // Only batches that exported successfully are passed on to the server upload; a
                    // batch whose profile is not loaded (e.g. DbCapture without access) stays.
                    if (bat.Profile != null && DbScannerHelper.ExportBatches(bat))
                        exportBatches.Add(bat);
                }
            }

            string deferredFolder = DbScannerHelper.DeferredExportFolder;
            // ExportToServer is still called with an empty list when no batch qualified.
            DbScannerHelper.ExportToServer(exportBatches, deferredFolder, true);
            DbScannerHelper.CloseDbCaptureSession();
            // The DbLogin session is ended only when DbLogin is in use, and only after the capture
            // session has been closed.
            if (DbScannerHelper.UseDbLogin())
            {
                DbScannerHelper.m_dblilogon.EndSession();
            }
        }
        #endregion
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            UIFactory.SetLocalization();
            try
            {
                // Styling errors are swallowed so the application still starts, just without the
                // skin.
                V1Styling.ApplyStyling("DbScanner.Properties.skin", false);
            }
            catch (Exception)
            { }
            UIFactory.Instance.InitializeResource();
            MessageFactory.Instance.InitializeResource();
            try
            {
                // Ensure TLS 1.2 and TLS 1.1 is enabled
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;
                // The |= adds each version to those already enabled instead of replacing them. A
                // failure is only written to the console, and start-up continues.
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to add TLS 1.2 as security protocol: " + ex.Message);
            }
            bool createdNew;
            // The mutex is named after the product and requested as owned. createdNew is false
            // when another process already holds that name, which sends control to the error
            // message below.
            Mutex mutex = new Mutex(true, Application.ProductName, out createdNew);
            if (createdNew)
            {
                // Any argument at all selects the silent export. Unrecognised arguments are
                // ignored, and the defaults below stay for every switch not given.
                if (args.Length > 0)
                {
                    string o_server = "localhost";
                    string o_port = "32000";
                    string o_username = "administrator";
                    string o_password = "administrator";
                    string o_directory ="";

                    for (int i = 0; i < args.Length; i++)
                    {
                        // Each switch is read by prefix with its value attached, so -sdbhost gives
                        // server dbhost and -o32000 gives port 32000. Replace removes every
                        // occurrence of the switch text, not just the leading one, so -udev-ux
                        // yields devx. A repeated switch overwrites the earlier value.
                        if (args[i].StartsWith("-s"))
                            o_server = args[i].Replace("-s","");
                        else if (args[i].StartsWith("-o"))
                            o_port = args[i].Replace("-o","");
                        else if (args[i].StartsWith("-u"))
                            o_username = args[i].Replace("-u","");
                        else if (args[i].StartsWith("-p"))
                            o_password = args[i].Replace("-p","");
                        else if (args[i].StartsWith("-b"))
                            o_directory = args[i].Replace("-b","");
                            
                    }
                    // "-b" names the folder the silent export searches for batches.
                    ExportOnly(o_server, o_port, o_username, o_password, o_directory);
                    // The closing audit message is sent whenever ExportOnly returns, whether the
                    // export finished or stopped early.
                    DbScannerHelper.AuditMessage(DbAuditDLL.AuditClient.ActionTypes.CLOSING_DBSCANNER, MessageFactory.GetString("AUDIT_CLOSING", "DbScanner stopping"), null);
                    Application.Exit();
                }
                else
                {
                    DbScannerHelper.CheckInitializeParameters(args);
                    // The mutex is released only after CheckInitializeParameters returns, so a
                    // second instance is refused for that whole time.
                    mutex.ReleaseMutex();
                }
            }
        else
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("ERR_ALREADY_RUNNING", "Software is already running"),"DbArchive Scanning Activation" );
            }
        }

    }
}
