/*
 * Holds the scanner's per-user settings, command-line parsing, sign-on, server discovery and the
 * archive-server session, all as static state shared across the partial helper class. Settings
 * move between static properties and the registry through RegEdit, with a one-time migration from
 * an older key. At startup the arguments are parsed into Parameters, the main form is filled in
 * and then run. A successful sign-on through m_dblilogon caches the user name and environment,
 * which server discovery, the user XML lookup and the archive logon all read later. The archive
 * path needs DbArchiveServer to be found before ConnectDbArchiveServer runs, and it needs a live
 * _session before document types can be built.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using COA.Globalization;
using DBQuery.Common;
using DBQuery.BusinessEntity;
using COA.Infrastructure.Common.MessageBoxEx;
using DbAcquire;
using SyriRia;
using DbCapRemote;
using DbCapCommon;
using System.Net;
using System.Web;

namespace DbScanner.Helpers
{
    public static partial class DbScannerHelper
    {

        #region UserSetting

        /// <summary>
        /// Loads every setting into static properties, from the older key when migrating and
        /// otherwise from DbScannerSetting, falling back to fixed or GetDefaultValue defaults for
        /// absent values.
        /// </summary>
        public static void LoadCurUserRegistrySettings()
        {

            // A "Release2" value of 0 means the new key has never been saved, because
            // SaveCurUserRegistrySettings writes it as 1. In that case a non-empty
            // BatchScanningFolder under OLD_HKEY_CURRENT_USER selects migration and an early
            // return; an empty one falls through to the new key and its defaults.
            if (RegEdit.GetSetting(DbScannerSetting, "Release2", 0) == 0)
            {
                // Not Found, first use for 2021.0.
                BatchScanningFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchScanningFolder", "");
                if (BatchScanningFolder != "")
                {
                    // Migration copies only the values listed here. DeferredExportFolder,
                    // DefaultScanProfile, ValidationStation, ProductVersion and the numbered
                    // profile and source values are not read on this path, so they keep whatever
                    // they held before the call. The next SaveCurUserRegistrySettings writes
                    // everything to the new key and sets the marker.
                    BatchDeletedFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchDeletedFolder", GetDefaultValue("BatchDeletedFolder", ""));
                    BatchExportToDbArchiveFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchExportToDbArchiveFolder", GetDefaultValue("BatchExportToDbArchiveFolder", ""));
                    BatchExportToDbCaptureFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchExportToDbCaptureFolder", GetDefaultValue("BatchExportToDbCaptureFolder", ""));
                    BatchExportedToDbArchiveFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchExportedToDbArchiveFolder", GetDefaultValue("BatchExportedToDbArchiveFolder", ""));
                    BatchExportedToDbCaptureFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchExportedToDbCaptureFolder", GetDefaultValue("BatchExportedToDbCaptureFolder", ""));
                    BatchPrefix = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchPrefix", "ODC");
                    BatchScanningFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "BatchScanningFolder", GetDefaultValue("BatchScanningFolder", ""));
                    DaysRemoveDeletedBatch = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "DaysRemoveDeletedBatch", 0);
                    DaysRemoveExportedBatch = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "DaysRemoveExportedBatch", 0);
                    ShowScanProfileOnStartup = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "ShowScanProfileOnStartup", "false");
                    DefaultFileImportFolder = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "DefaultFileImportFolder", GetDefaultValue("DefaultFileImportFolder", ""));
                    DefaultScanSource = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "DefaultScanSource", "");
                    // Forced off on every load, whatever text was saved for it.
                    EnableRC5Encryption = false;
                    LastNumOfDocEntered = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "LastNumOfDocEntered", 0);
                    MakeGroupBy = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "GroupBy", 0);
                    MakeThumbnailSizes = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "ThumbnailSizes", 0);
                    // Boolean.Parse accepts "true" or "false" in any letter case, which matches
                    // the "True"/"False" text that bool.ToString() writes on save; any other
                    // stored text throws FormatException out of this method.
                    MoveDeletedImages = Boolean.Parse(RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "MoveDeletedImages", "true"));
                    NextBatchNumber = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "NextBatchNumber", 0);
                    ShowTagData = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "ShowTagData", 1);
                    ShowThumbnails = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "ShowThumnails", 1);
                    ShowFrontAndBackSide = RegEdit.GetSetting(OLD_HKEY_CURRENT_USER, "ShowFrontAndBackSide", 0);

                    return;

                }
            }

            BatchDeletedFolder = RegEdit.GetSetting(DbScannerSetting, "BatchDeletedFolder", GetDefaultValue("BatchDeletedFolder", ""));
            BatchExportToDbArchiveFolder = RegEdit.GetSetting(DbScannerSetting, "BatchExportToDbArchiveFolder", GetDefaultValue("BatchExportToDbArchiveFolder", ""));
            DeferredExportFolder = RegEdit.GetSetting(DbScannerSetting, "DeferredExportFolder", GetDefaultValue("DeferredExportFolder", ""));
            BatchExportToDbCaptureFolder = RegEdit.GetSetting(DbScannerSetting, "BatchExportToDbCaptureFolder", GetDefaultValue("BatchExportToDbCaptureFolder", ""));
            BatchExportedToDbArchiveFolder = RegEdit.GetSetting(DbScannerSetting, "BatchExportedToDbArchiveFolder", GetDefaultValue("BatchExportedToDbArchiveFolder", ""));
            BatchExportedToDbCaptureFolder = RegEdit.GetSetting(DbScannerSetting, "BatchExportedToDbCaptureFolder", GetDefaultValue("BatchExportedToDbCaptureFolder", ""));
            BatchPrefix = RegEdit.GetSetting(DbScannerSetting, "BatchPrefix", "ODC");
            BatchScanningFolder = RegEdit.GetSetting(DbScannerSetting, "BatchScanningFolder", GetDefaultValue("BatchScanningFolder", ""));
            DaysRemoveDeletedBatch = RegEdit.GetSetting(DbScannerSetting, "DaysRemoveDeletedBatch", 0);
            DaysRemoveExportedBatch = RegEdit.GetSetting(DbScannerSetting, "DaysRemoveExportedBatch", 0);
            ShowScanProfileOnStartup = RegEdit.GetSetting(DbScannerSetting, "ShowScanProfileOnStartup", "false");
            DefaultFileImportFolder = RegEdit.GetSetting(DbScannerSetting, "DefaultFileImportFolder", GetDefaultValue("DefaultFileImportFolder", ""));
            DefaultScanProfile = RegEdit.GetSetting(DbScannerSetting, "DefaultScanProfile", "");
            DefaultScanSource = RegEdit.GetSetting(DbScannerSetting, "DefaultScanSource", "");
            EnableRC5Encryption = false;
            LastNumOfDocEntered = RegEdit.GetSetting(DbScannerSetting, "LastNumOfDocEntered", 0);
            MakeGroupBy = RegEdit.GetSetting(DbScannerSetting, "GroupBy", 0);
            MakeThumbnailSizes = RegEdit.GetSetting(DbScannerSetting, "ThumbnailSizes", 0);
            MoveDeletedImages = Boolean.Parse(RegEdit.GetSetting(DbScannerSetting, "MoveDeletedImages", "true"));
            NextBatchNumber = RegEdit.GetSetting(DbScannerSetting, "NextBatchNumber", 0);
            ShowTagData = RegEdit.GetSetting(DbScannerSetting, "ShowTagData", 1);
            // The value name "ShowThumnails" is the same one SaveCurUserRegistrySettings writes;
            // changing the spelling on only one side would lose the stored setting.
            ShowThumbnails = RegEdit.GetSetting(DbScannerSetting, "ShowThumnails", 1);
            ShowFrontAndBackSide = RegEdit.GetSetting(DbScannerSetting, "ShowFrontAndBackSide", 0);

            // Stored as an integer flag: any non-zero value counts as true, matching the 1 or 0
            // written on save.
            ValidationStation = RegEdit.GetSetting(DbScannerSetting, "ValidationStation", 0) != 0;

            ProductVersion = RegEdit.GetSetting(DbScannerSetting, "ProductVersion", "");
            ScanProfile1 = RegEdit.GetSetting(DbScannerSetting, "ScanProfile1", "");
            ScanSource1 = RegEdit.GetSetting(DbScannerSetting, "ScanSource1", "");
            ScanProfile2 = RegEdit.GetSetting(DbScannerSetting, "ScanProfile2", "");
            ScanSource2 = RegEdit.GetSetting(DbScannerSetting, "ScanSource2", "");

            DefaultScanProfile = RegEdit.GetSetting(DbScannerSetting, "DefaultScanProfile", "");
            DefaultScanSource = RegEdit.GetSetting(DbScannerSetting, "DefaultScanSource", "");

        }

        /// <summary>
        /// Writes a second copy of the profile and source choices under value names prefixed with
        /// the login name. For example, login "op1" gives "op1_ScanProfile1" and
        /// "op1_DefaultScanSource". The loader in this file reads only the unprefixed names.
        /// </summary>
        public static void SaveCurUserSourceProfileSettings(string loginName)
        {
            RegEdit.SaveSetting(DbScannerSetting, loginName + "_ScanProfile1", ScanProfile1);
            RegEdit.SaveSetting(DbScannerSetting, loginName + "_ScanSource1", ScanSource1);
            RegEdit.SaveSetting(DbScannerSetting, loginName + "_ScanProfile2", ScanProfile2);
            RegEdit.SaveSetting(DbScannerSetting, loginName + "_ScanSource2", ScanSource2);

            RegEdit.SaveSetting(DbScannerSetting, loginName + "_DefaultScanProfile", DefaultScanProfile);
            RegEdit.SaveSetting(DbScannerSetting, loginName + "_DefaultScanSource", DefaultScanSource);

        }

        /// <summary>
        /// Persists every setting to the new key, then sets "Release2" to 1 so later loads skip
        /// migration from the old key. It also records the running product version and finally
        /// writes the per-login copies for m_username. Booleans are written as their ToString text,
        /// except ValidationStation, which is stored as 1 or 0 to match how the loader compares it
        /// with 0.
        /// </summary>
        public static void SaveCurUserRegistrySettings()
        {
            RegEdit.SaveSetting(DbScannerSetting, "BatchDeletedFolder", BatchDeletedFolder);
            RegEdit.SaveSetting(DbScannerSetting, "DeferredExportFolder", DeferredExportFolder);
            RegEdit.SaveSetting(DbScannerSetting, "BatchExportToDbArchiveFolder", BatchExportToDbArchiveFolder);
            RegEdit.SaveSetting(DbScannerSetting, "BatchExportToDbCaptureFolder", BatchExportToDbCaptureFolder);
            RegEdit.SaveSetting(DbScannerSetting, "BatchExportedToDbArchiveFolder", BatchExportedToDbArchiveFolder);
            RegEdit.SaveSetting(DbScannerSetting, "BatchExportedToDbCaptureFolder", BatchExportedToDbCaptureFolder);
            RegEdit.SaveSetting(DbScannerSetting, "BatchPrefix", BatchPrefix);
            RegEdit.SaveSetting(DbScannerSetting, "BatchScanningFolder", BatchScanningFolder);
            RegEdit.SaveSetting(DbScannerSetting, "DaysRemoveDeletedBatch", DaysRemoveDeletedBatch);
            RegEdit.SaveSetting(DbScannerSetting, "DaysRemoveExportedBatch", DaysRemoveExportedBatch);
            RegEdit.SaveSetting(DbScannerSetting, "ShowScanProfileOnStartup", ShowScanProfileOnStartup);
            RegEdit.SaveSetting(DbScannerSetting, "DefaultFileImportFolder", DefaultFileImportFolder);
            RegEdit.SaveSetting(DbScannerSetting, "DefaultScanProfile", DefaultScanProfile);
            RegEdit.SaveSetting(DbScannerSetting, "DefaultScanSource", DefaultScanSource);
            RegEdit.SaveSetting(DbScannerSetting, "ScanProfile1", ScanProfile1);
            RegEdit.SaveSetting(DbScannerSetting, "ScanSource1", ScanSource1);
            RegEdit.SaveSetting(DbScannerSetting, "ScanProfile2", ScanProfile2);
            RegEdit.SaveSetting(DbScannerSetting, "ScanSource2", ScanSource2);
            RegEdit.SaveSetting(DbScannerSetting, "EnableRC5Encryption", EnableRC5Encryption.ToString());
            RegEdit.SaveSetting(DbScannerSetting, "LastNumOfDocEntered", LastNumOfDocEntered);
            RegEdit.SaveSetting(DbScannerSetting, "GroupBy", MakeGroupBy);
            RegEdit.SaveSetting(DbScannerSetting, "ThumbnailSizes", MakeThumbnailSizes);
            RegEdit.SaveSetting(DbScannerSetting, "MoveDeletedImages", MoveDeletedImages.ToString());
            RegEdit.SaveSetting(DbScannerSetting, "NextBatchNumber", NextBatchNumber);
            RegEdit.SaveSetting(DbScannerSetting, "ShowTagData", ShowTagData);
            RegEdit.SaveSetting(DbScannerSetting, "ShowThumnails", ShowThumbnails);
            RegEdit.SaveSetting(DbScannerSetting, "ShowFrontAndBackSide", ShowFrontAndBackSide);

            RegEdit.SaveSetting(DbScannerSetting, "ValidationStation", ValidationStation ? 1: 0);
            RegEdit.SaveSetting(DbScannerSetting, "Release2", 1);

            RegEdit.SaveSetting(DbScannerSetting, "ProductVersion", Application.ProductVersion);

            // Runs last, so the per-login copies hold the same values just written unprefixed.
            SaveCurUserSourceProfileSettings(m_username);

        }

        #endregion

        #region Io 
        /// <summary>
        /// Replaces each character that Path.GetInvalidFileNameChars reports with an underscore and
        /// leaves all others alone. On Windows, "Batch:1/2" becomes "Batch_1_2". Path separators
        /// are in that set, so a full path is flattened into one name. Empty input returns empty; s
        /// must not be null.
        /// </summary>
        public static string GetSafeFileName(string s)
        {
            string _s = s;
            char[] InvalidChars = Path.GetInvalidFileNameChars();
            foreach (char C in InvalidChars)
            {
                // if character is on the invalid list, replace it with a safe value
                _s = _s.Replace(C, '_');
            }
            return _s;
        }

        #endregion
        /// <summary>
        /// Only strings containing a dot are checked as IP addresses. Anything else, such as a host
        /// name "scanhost" or the IPv6 literal "::1", returns true unchecked. A dotted host name
        /// such as "db.corp.local" fails TryParse and returns false. A null address throws.
        /// </summary>
        public static bool IsIPAddressValid(string address)
        {

            if (address.Contains("."))
            {
                IPAddress ip;
                return IPAddress.TryParse(address, out ip);
            }

            return true;
        }

        public static bool IsValidationStation()
        {
            return ValidationStation;
        }
        /// <summary>
        /// Ends the capture-service session if a remote client exists, discarding any error text
        /// the close reports. It then closes the WCF client and clears m_wcfconnection, so a second
        /// call does not close it again. m_remoteClient itself is left unchanged.
        /// </summary>
        public static void CloseDbCaptureSession()
        {
            string ErrMsg="";
            if (m_remoteClient != null)
            {
                ClientIf.TryCloseSession(m_remoteClient, ref ErrMsg);
            }
            CloseWCFConnection(m_wcfconnection);
            m_wcfconnection = null;
        }

        /// <summary>
        /// A null connection is ignored, so callers may pass a field that was never opened.
        /// </summary>
        private static void CloseWCFConnection(wcfClientService objwcfconnection)
        {
            if (objwcfconnection != null)
            {
                objwcfconnection.Close();
            }
        }
        /// <summary>
        /// Builds the main form, fills its connection fields, and hands it to Application.Run,
        /// which blocks until that form closes. With arguments, GetParameter must run before
        /// ParseParameter, because ParseParameter reads the Parameters dictionary that GetParameter
        /// builds. Without arguments only server and port are set, from the machine-wide DbLogin
        /// registry key with defaults "localhost" and "32000"; user, password and profile keep the
        /// form's own defaults.
        /// </summary>
        public static void CheckInitializeParameters(string[] args)
        {
            frmMain fmn = new frmMain();

            if (args.Length > 0)
            {
                GetParameter(args);
                string strserver, strport, strUser, strPassword = "", strprofilename, strbatchdir = "";
                ParseParameter(out strserver, out strport, out strUser, out strPassword, out strprofilename, out strbatchdir);
                fmn.userlogin = strUser;
                fmn.servername = strserver;
                fmn.serverport = strport;
                fmn.userpassword = strPassword;
                fmn.initProfile = strprofilename;

            }
            else
            {   //read from registry server name and port
                fmn.servername = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerName", "localhost");
                fmn.serverport = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerPort", "32000");
            }

            Application.Run(fmn);
        }
        
         /// <summary>
         /// Maps parsed switches to connection values. Each output starts empty. Server and port
         /// fall back to the machine-wide DbLogin registry values ("localhost" and "32000" by
         /// default) when their switch is absent, while user, password, profile and batch directory
         /// stay empty. Keys are looked up with a leading dash, which GetParameter adds when a
         /// switch and its value are separate arguments: "-s host1" stores "-s" = "host1".
         /// </summary>
         public static void ParseParameter(out string server, out string port, out string username, out string password, out string profileName, out string batchDir)
        {
            server = "";
            port = "";
            username = "";
            password = "";
            profileName = "";
            batchDir = "";
            //Retrieve the server if any.
            if (Parameters.ContainsKey("-s"))
            {
                server = Parameters["-s"];
            }
            else
            {
                server = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerName", "localhost");
            }

            //Retrieve the port if any.
            if (Parameters.ContainsKey("-o"))
            {
                port = Parameters["-o"];
            }
            else
            {
                port = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerPort", "32000");
            } // End-if

            //Retrieve the username if any.
            if (Parameters.ContainsKey("-u"))
            {
                username = Parameters["-u"];
            } // End-if	

            //Retrieve the Password if any.
            if (Parameters.ContainsKey("-p"))
            {
                password = Parameters["-p"];
            } // End-if	

            //Retrieve the profile name if any.
            if (Parameters.ContainsKey("-d"))
            {
                profileName = Parameters["-d"];
            } // End-if	

            //Retrieve the batch directory if any.
            if (Parameters.ContainsKey("-b"))
            {
                batchDir = Parameters["-b"];
            } // End-if	
        }
        /// <summary>
        /// Rebuilds the static Parameters dictionary from the raw arguments, keeping the first
        /// value for each key. Spliter splits an argument on a leading "-" or "--" and on "=", into
        /// at most three parts, and Remover strips one optional quote from each end of a value. A
        /// switch waits in Parameter for the next argument to supply its value; if another switch
        /// arrives instead, or the arguments run out, the waiting switch is stored as "true".
        /// StringDictionary keys are case-insensitive, so "-S" and "-s" are the same key.
        /// </summary>
        public static void GetParameter(string[] args)
        {
            Parameters = new System.Collections.Specialized.StringDictionary();
            System.Text.RegularExpressions.Regex Spliter = new System.Text.RegularExpressions.Regex(@"^-{1,2}|=",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            System.Text.RegularExpressions.Regex Remover = new System.Text.RegularExpressions.Regex(@"^['""]?(.*?)['""]?$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;

            // Valid parameters forms:
            // {-,--}param{ ,=}((",')value(",'))
            int index = 1;
            // Trace for "-u", "op1", "--p='x'", "scan.tif": "-u" splits to ["", "u"] and waits,
            // then "op1" splits to one part and is stored as "-u". "--p='x'" splits to ["", "p",
            // "'x'"] and is stored as "p" = "x". "scan.tif", with nothing waiting, is stored as
            // "$1".
            foreach (string Txt in args)
            {
                // Look for new parameters (- or --) and a
                // possible enclosed value (=)
                Parts = Spliter.Split(Txt, 3);

                switch (Parts.Length)
                {
                    // Found a value (for the last parameter 
                    // found (space separator))
                    case 1:
                        // A lone value pairs only with a waiting switch. The key gets a dash
                        // prepended because Parts[1] carried none, and a repeated switch keeps its
                        // first value, while the waiting state is cleared either way.
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey("-" + Parameter))
                            {
                                Parts[0] =
                                    Remover.Replace(Parts[0], "$1");

                                Parameters.Add("-" + Parameter, Parts[0]);
                            }
                            Parameter = null;
                        }
                        else
                            Parameters.Add(string.Format("${0}", index++), Parts[0]);
                        break;

                    // Found just a parameter
                    case 2:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            // A switch with no value is stored under its bare name without a dash:
                            // "-v" followed by "-x" stores "v" = "true".
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }
                        Parameter = Parts[1];
                        break;

                    // Parameter with enclosed value
                    case 3:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }

                        // With "=", name and value arrive in one argument and are stored under the
                        // bare name, with no dash added. Text after a second "=" stays in the
                        // value, so "-k=a=b" gives "k" = "a=b". Nothing is left waiting
                        // afterwards.
                        Parameter = Parts[1];

                        // Remove possible enclosing characters (",')
                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }

                        Parameter = null;
                        break;
                } // End-of switch on Parts.Length
            } // End-of foreach on Txt
            // In case a parameter is still waiting
            if (Parameter != null)
            {
                // A switch given as the last argument becomes a "true" flag.
                if (!Parameters.ContainsKey(Parameter)) Parameters.Add(Parameter, "true");
            }
        } // End-of GetParameter
        /// <summary>
        /// Always returns true; nothing here varies the answer.
        /// </summary>
        public static bool UseDbLogin() 
        { 
            return true;
        }
        /// <summary>
        /// Signs on with empty credentials against the server and port in the machine-wide DbLogin
        /// registry key, letting GrantSession show its own prompt (last flag true). A failed
        /// connect always shows its error; a failed grant shows one only if error text came back.
        /// On success the user name and environment are cached, and the admin-level and user-XML
        /// caches are reset so they are read again for this user. Unlike the credentialed overload,
        /// it neither refuses guests nor looks up archive, capture or audit servers.
        /// </summary>
        public static bool DbLIAuthenticationProcess()
        {
            bool success = false;
            string Error = "";
            string strServer = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerName", "localhost");
            string strPort = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerPort", "32000");

            success = m_dblilogon.Connect(strServer, strPort, 513u, 1073742080u, ref Error);
            if (!success)
            {
                MessageBoxEx.ShowErrorMessage(Error, "DbLogin Authenticate");
                return false;
            }
            if (!m_dblilogon.GrantSession("", "", null, true, ref Error))
            {
                if (Error != "")
                {
                    MessageBoxEx.ShowErrorMessage(Error, "DbLogin Authenticate");
                }
                return false;
            }
            m_username = m_dblilogon.GetUserName();
            m_userAdminLevel = 0;
            userXML = "";
            m_currEnvironment = m_dblilogon.GetCurEvn();

            return true;
        }

        /// <summary>
        /// Resets both caches so the next GetUserAdminLevel or GetUserXML call fetches fresh data;
        /// 0 and "" are the "not loaded" markers those methods test.
        /// </summary>
        public static void ClearUserCacheStuff()
        {
            m_userAdminLevel = 0;
            userXML = "";
        }

        /// <summary>
        /// Sets the audit server from the "Audit" app setting. A missing or empty setting, or one
        /// below 1, turns auditing off: both fields are cleared and the method returns true.
        /// Otherwise DbLogin is asked for a "DbAudit" service, and a found server is stored with
        /// true returned. An empty answer returns false with the fields unchanged. A non-numeric
        /// setting or a throwing lookup lands in the catch, which clears the fields and returns
        /// false. Example: "0" gives off and true; "yes" makes Int32.Parse throw, giving false.
        /// </summary>
        public static bool FindAuditServer()
        {
            string strServer = "";
            int intPort = 0;

            try
            {
                string auditAppSetting = System.Configuration.ConfigurationManager.AppSettings["Audit"];
                if (string.IsNullOrEmpty(auditAppSetting) || Int32.Parse(auditAppSetting) < 1)
                {
                    DbAuditServer = "";
                    DbAuditPort = 0;
                    return true;
                }

                // intPort is filled through the reference; m_currEnvironment must already hold the
                // environment from a successful sign-on.
                strServer = DbLoginIf.FindServer(m_currEnvironment, "DbAudit", "Default", ref intPort);

                if (!string.IsNullOrEmpty(strServer))
                {
                    DbAuditServer = strServer;
                    DbAuditPort = intPort;
                    return true;
                }
            }
            catch
            {
                DbAuditServer = "";
                DbAuditPort = 0;
            }

            return false;
        }
        /// <summary>
        /// Looks up the archive ("Write") and capture services for the current environment through
        /// DbLogin. Each lookup is seeded with the port already held. A non-empty server name
        /// stores the server and the port written back; an empty one clears that pair to "" and 0.
        /// The capture lookup uses the "CapUtilTag" app setting, or "caputil" when it is missing or
        /// empty. Any exception returns false, and the pair being processed then keeps its earlier
        /// values.
        /// </summary>
        public static bool FindArchiveAndCaptureServers()
        {
            try
            {
                string strServer;

                string CapUtilTag = System.Configuration.ConfigurationManager.AppSettings["CapUtilTag"];
                if (string.IsNullOrEmpty(CapUtilTag))
                {
                    CapUtilTag = "caputil";
                }
                int intPort = DbArchivePort;

                strServer = DbLoginIf.FindServer(m_currEnvironment, "DbArchive", "Write", ref intPort);

                if (!string.IsNullOrEmpty(strServer))
                {
                    DbArchiveServer = strServer;
                    DbArchivePort = intPort;
                }
                else
                {
                    DbArchiveServer = "";
                    DbArchivePort = 0;
                }

                intPort = DbCapturePort;

                strServer = DbLoginIf.FindServer(m_currEnvironment, "DbCapture", CapUtilTag, ref intPort);

                if (!string.IsNullOrEmpty(strServer))
                {
                    DbCaptureServer = strServer;
                    DbCapturePort = intPort;
                }
                else
                {
                    DbCaptureServer = "";
                    DbCapturePort = 0;
                }

            }

            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Connects to the given server and port, then grants a session for the supplied
        /// credentials; useGUI lets GrantSession prompt for them. isSilentMode suppresses the error
        /// boxes for these two failures only. Guests are then refused in a loop, after which the
        /// user name and environment are cached and the caches reset. Finally the archive, capture
        /// and audit servers are looked up. Their results do not change the return value, which is
        /// true once sign-on succeeds.
        /// </summary>
        public static bool DbLIAuthenticationProcess(string server, string port, string username, string password, bool useGUI)
        {
            bool success = false;
            string Error = "";

            // Verify if the server is available to connect. 
            success = m_dblilogon.Connect(server, port, 1542u, 771u, ref Error);
            if (!success)
            {
                if (!isSilentMode)
                    MessageBoxEx.ShowErrorMessage(Error, "DbLogin Authenticate");
                return false;
            }


            // Grant the user to connect to the server, if the user 
            //login name or password is wrong, a entry box will pop up to 
            //let the user to reenter the user login name and password
            if (!m_dblilogon.GrantSession(username, password, null, useGUI, ref Error))
            {
                if (Error != "" && !isSilentMode)
                {
                    MessageBoxEx.ShowErrorMessage(Error, "DbLogin Authenticate");
                }
                return false;
            }

            // User cannot log on as guest.	
            while (m_dblilogon.IsGuestUser())
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("GUEST_NOT_ALLOWED", "This product does not allow the use of guest users"));

                int iRetFlags = 0;
                int iPostHocValidation = 0;

                // Give the user a chance to enter the user name and password manually.
                int iRet = m_dblilogon.DbLIManualInterventionLogon("", "", ref iRetFlags, ref iPostHocValidation, ref Error);

                // In case the user cancels the attempt, then return false
                if ((iRet == 0) || (iRet == 1) || (iRet == -1))
                {
                    if (Error != "")
                    {
                        MessageBoxEx.ShowErrorMessage(Error, "DbLogin Authenticate");
                    }
                    return false;
                }

            }
            m_username = m_dblilogon.GetUserName();
            m_userAdminLevel = 0;
            userXML = "";
            m_currEnvironment = m_dblilogon.GetCurEvn();


            // Placed after m_currEnvironment is assigned, since both lookups read it.
            FindArchiveAndCaptureServers();
            FindAuditServer();
            return true;
        }
        /// <summary>
        /// Same as the five-argument overload with useGUI set to true.
        /// </summary>
        public static bool DbLIAuthenticationProcess(string server, string port, string username, string password)
        {
            return DbLIAuthenticationProcess(server, port, username, password, true);
        }
        /// <summary>
        /// Returns the signed-in user's XML from DbLogin, cached in userXML. An empty cache means
        /// "not loaded", so a user whose lookup fails or returns nothing is queried again on every
        /// call. The first call uses a 32000-character buffer. If the status is 13, the buffer is
        /// rebuilt at the length the call wrote back through len and the call is repeated once; a
        /// 40000-character document, for example, needs that second call. Any other non-zero
        /// status, or an exception, leaves "" cached.
        /// </summary>
        public static string GetUserXML()
        {
            const int StatusCallCompletedOk = 0;
            const int StatusInsufficientDataBuffer = 13;

            StringBuilder sb = new StringBuilder(32000);
            // len starts at the buffer capacity and is passed by reference, so the call is told
            // the room available and can report the room it needs.
            int len = sb.Capacity;
            if (userXML != "")
            {
                return userXML;
            }
            try
            {
                int ret = -1;
                ret = DbLoginIf.DbCSGetUserXML(m_username, sb, ref len);
                if (ret == StatusInsufficientDataBuffer)
                {
                    sb = new StringBuilder(len);
                    ret = DbLoginIf.DbCSGetUserXML(m_username, sb, ref len);
                }
                if (ret == StatusCallCompletedOk)
                {
                    userXML = sb.ToString();
                }
                else
                {
                    userXML = "";
                }

            }
            catch
            {
                userXML = "";
            }
            return userXML;
        }

        /// <summary>
        /// Returns the DbScanner admin level read from the user XML, cached in m_userAdminLevel.
        /// Zero doubles as "not loaded", so a user at level 0 or with no level node re-reads the
        /// XML on each call and gets 0. Parse errors, a missing USER root and non-numeric level
        /// text are all swallowed, and the cached value, still 0 in those cases, is returned.
        /// </summary>
        public static int GetUserAdminLevel()
        {
            if (m_userAdminLevel != 0)
            {
                return m_userAdminLevel;
            }

            try
            {
                XmlDocument xmldoc = new XmlDocument();

                string xmlUserData = GetUserXML();

                XmlNode xmlUserNode;

                // The environment name goes into the path, so for environment "PROD" the query is
                // "USERDATA//PROD//DbScanner//DbScannerAdminLevel". Each "//" matches at any depth
                // below the previous step, and the query runs relative to the USER element.
                string xPath = "USERDATA//" + m_currEnvironment + "//DbScanner//DbScannerAdminLevel";

                // GetUserXML yields "" on failure, which LoadXml rejects by throwing into the
                // empty catch.
                xmldoc.LoadXml(xmlUserData);

                xmlUserNode = xmldoc.SelectSingleNode("USER");

                XmlNode xmlAdminLevelNode = xmlUserNode.SelectSingleNode(xPath);
                // A missing level node leaves the cache at 0, so the next call searches again.
                if (xmlAdminLevelNode != null)
                {
                    string adminLevel = xmlAdminLevelNode.InnerText;
                    m_userAdminLevel = Int32.Parse(adminLevel);
                }
            }
            catch
            {
            }
            return m_userAdminLevel;
        }

        #region "Global property"

        /// <summary>
        /// Resolves the shared scan-source folder under the all-users Documents folder, creating it
        /// if missing, on every read. If SHGetFolderPath reports failure (a negative HRESULT) or
        /// the folder cannot be created, a fixed subfolder of Common Program Files is returned
        /// instead, and that path is not created here.
        /// </summary>
        public static string SourceFolder
        {
            get
            {
                // Folder identifier for the shared Documents folder, passed with no window, no
                // token and flags 0.
                const int CSIDL_COMMON_DOCUMENTS = 0x002e;
                // SHGetFolderPath writes into a buffer of at least MAX_PATH (260) characters; 1024
                // covers that.
                StringBuilder sb = new StringBuilder(1024);
                if (SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS, IntPtr.Zero, 0, sb) >= 0)
                {
                    string sdir = sb.ToString();
                    sdir = Path.Combine(sdir, "JALVERIA Limited\\ScanSources");
                    try
                    {
                        if (!Directory.Exists(sdir))
                        {
                            Directory.CreateDirectory(sdir);
                        }
                    }
                    catch
                    {
                        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "ElviRa Shared\\ScanSources");

                    }
                    return sdir;
                }
                else
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "ElviRa Shared\\ScanSources");
                }

            }
        }

        /// <summary>
        /// Roaming application-data folder plus "\ExportTemp"; this property does not create the
        /// folder.
        /// </summary>
        public static string SilentModeExportDir { get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ExportTemp"; } }
        /// <summary>
        /// this is the path in temporary location	
        /// </summary>
        public static string SourceTarget { get { return System.IO.Path.GetTempPath(); } }

        #endregion


        #region private property 

        public static string ActiveScanSource
        {
            set
            {
                m_ActiveScanSource = value;
            }
            get
            {
                return m_ActiveScanSource;
            }
        }

        /// <summary>
        /// Always true; no setting or user data is consulted.
        /// </summary>
        public static bool ColourPermitted
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region public function
        /// <summary>
        /// Connects to the archive server found by FindArchiveAndCaptureServers and records the
        /// outcome in isConnectDbArchive. With no server known, the error shows "'' : 0" because
        /// there is no name or port to report; a failed connect or logon shows the server name and
        /// port instead. showErrorMessage governs only these two boxes, because ValidLoginStatus
        /// may still show its own message. On success _hServer holds the non-zero handle used by
        /// the document-type builders.
        /// </summary>
        public static bool ConnectDbArchiveServer(bool showErrorMessage)
        {

            Server server = new Server();

            if (!GetServerDetails(ref server))
            {
                isConnectDbArchive = false;
                if (showErrorMessage)
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Msg_Connect_DbArchive_Error") + Environment.NewLine + "'' : 0", Application.ProductName);
                }
                return false;
            }

            // A result of 0 stands for either a failed connect or a rejected SID logon.
            _hServer = GrantDbArchiveSession(server);

            if (_hServer == 0)
            {
                isConnectDbArchive = false;

                if (showErrorMessage)
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Msg_Connect_DbArchive_Error") + Environment.NewLine + string.Format("'{0}' : {1}", server.ServerName, server.ServerPort), Application.ProductName);
                }
                return false;
            }

            isConnectDbArchive = true;

            return true;
        }

        /// <summary>
        /// Connect the DbArchive Server and get Session DocumentTypes and server version 
        /// if fail fire alert.  
        /// </summary>
        /// <returns>bool success if connect OK </returns>
        public static bool ConnectDbArchiveServer()
        {
            return ConnectDbArchiveServer(true);

        }

        /// <summary>
        /// Grant a session and return the handle of server
        /// </summary>
        private static Int32 GrantDbArchiveSession(Server server)
        {
            // Order: replace _session with a new one, connect, log on with the DbLogin session
            // identifier, read the server version, then check the logon status. The old session is
            // replaced before any check, so even a failed attempt discards it. m_handleServer
            // keeps the raw connect result, including 0.
            int hServer = 0;
            string strLogon = String.Empty;
            int strPassword = 0;
            _session = new Session();

            hServer =  _serverBC.DbCSConnect(server);
            m_handleServer = hServer;

            if (hServer != 0)
            {
                int FailReason = 0;
                string sid = m_dblilogon.GetSID();
                // The identifier comes from the DbLogin sign-on, so a DbLIAuthenticationProcess
                // call must have succeeded first. The integer returned becomes the session token,
                // and FailReason carries the status checked below.
                strPassword = DBCSArchiveLib.DbCSSIDLogon(hServer, sid, ref FailReason);

                // Read before the status check, so _serverVersionNo is updated even when the logon
                // is then rejected.
                _serverVersionNo = ServerVersionIdentify(hServer);

                _session.Username = strLogon;
                _session.Token = strPassword;

                // On success the server is marked connected under the signed-in user name and
                // published through Server, and its document type list is loaded into the new
                // session.
                if (ValidLoginStatus(FailReason))
                {
                    server.UserName = m_dblilogon.GetUserName();
                    server.Connected = 1;
                    _session.DocumentTypes = new DocumentTypes();
                    Server = server;
                    GetServerDocumentTypes(hServer);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }

            return hServer;
        }

        /// <summary>
        /// Asks the server behind the DbCSConnect handle for its version number through _serverBC.
        /// </summary>
        public static Int32 ServerVersionIdentify(Int32 server)
        {
            return _serverBC.DbCSServerVersion(server);
        }


        /// <summary>
        /// Build takes the session by reference, so the result is read back from the local and
        /// stored in _session in case Build returned a different object.
        /// </summary>
        public static void GetServerDocumentTypes(Int32 server)
        {
            Session session = _session;
            _sessionBC.Build(server, ref session);
            _session = session;
        }
        /// <summary>
        /// Check for various invalid login reasons
        /// </summary>
        private static bool ValidLoginStatus(int FailReason)
        {
            // Each listed failure code shows a localized message and returns false: invalid
            // credentials and no free connections appear as warnings, the others as errors. Any
            // other code, including success, returns true with no message.
            switch (FailReason)
            {
                case (int)DBQuery.BusinessEntity.DbLiConstants.DBCS_SESSION_RESULTS.DBCS_SESSION_INVALID_USER_PASSWORD:
                    MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("UserLogin_InvalidUserNamePassword"), Application.ProductName);
                    return false;
                case (int)DBQuery.BusinessEntity.DbLiConstants.DBCS_SESSION_RESULTS.DBCS_SESSION_NO_MORE_ROOMS:
                    MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("UserLogin_LimitedConnection"), Application.ProductName);
                    return false;
                case (int)DBQuery.BusinessEntity.DbLiConstants.DBCS_SESSION_RESULTS.DBCS_SESSION_ARCHIVE_MISSING:
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("UserLogin_NoDbArchiveAvailable"), Application.ProductName);
                    return false;
                case (int)DBQuery.BusinessEntity.DbLiConstants.DBCS_SESSION_RESULTS.DBCS_SESSION_USERDATA_MISSING:
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("UserLogin_NoDbArchiveUserData"), Application.ProductName);
                    return false;
                case (int)DBQuery.BusinessEntity.DbLiConstants.DBCS_SESSION_RESULTS.DBCS_SESSION_BAD_ACCESS_LEVEL:
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("UserLogin_InvalidAccessLevel"), Application.ProductName);
                    return false;
                case (int)DBQuery.BusinessEntity.DbLiConstants.DBCS_SESSION_RESULTS.DBCS_SESSION_BAD_ARGUMENTS:
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("UserLogin_InvalidArguments"), Application.ProductName);
                    return false;
                case (int)DBQuery.BusinessEntity.DbLiConstants.DBCS_SESSION_RESULTS.DBCS_SESSION_COMMERR:
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("UserLogin_CommonicationsError"), Application.ProductName);
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Build data document type information
        /// </summary>
        public static void BuildDocumentTypeField()
        {
            // Loads field definitions through _hServer for every document type in the session that
            // has none yet. Types already holding fields are skipped, so repeated calls fetch only
            // what is missing. _session must be non-null here, unlike in the named overload.
            foreach (DocumentType docType in _session.DocumentTypes.DocumentTypeList)
            {
                if ((docType.Fields == null) || (docType.Fields.Count == 0))
                {

                    // Fetches the entry again by name and passes that reference to
                    // BuildDocumentType by ref.
                    DocumentType selectDocType = _session.DocumentTypes[docType.DocumentTypeName];

                    _documentTypeBC.BuildDocumentType(_hServer, ref selectDocType);
                }
            }
        }

        /// <summary>
        /// Returns the named document type with its fields loaded on first use, or null when there
        /// is no session or no type of that name. A type that already has fields is returned
        /// without contacting the server.
        /// </summary>
        public static DocumentType BuildDocumentTypeField(string docTypeName)
        {

            if (_session == null)
            {
                return null;
            }

            DocumentType docType = _session.DocumentTypes.FindDocumentTypes(docTypeName);

            if ((docType != null) && (docType.Fields.Count == 0))
            {
                _documentTypeBC.BuildDocumentType(_hServer, ref docType);
            }

            return docType;

        }

        /// <summary>
        /// Fill in the details of the located DbArchive server
        /// </summary>
        public static bool GetServerDetails(ref Server serverInfo)
        {
            // DbArchiveServer stays empty until FindArchiveAndCaptureServers finds a server, so
            // that lookup must run first; otherwise the info is blanked and false returned.
            if (String.IsNullOrEmpty(DbArchiveServer))
            {
                serverInfo.ServerName = "";
                serverInfo.ServerPort = 0;
                return false;
            }
            else
            {
                // Besides filling serverInfo, copies the name, port and signed-in user into
                // _serverName, _serverPort and _username.
                serverInfo.ServerName = DbArchiveServer;
                serverInfo.ServerPort = DbArchivePort;
                _serverName = serverInfo.ServerName;
                _serverPort = serverInfo.ServerPort;
                // The signed-in user, whom locks and events name.
                _username = m_username;
                return true;
            }
        }
                
        /// <summary>
        /// Accept the first login dialog box to input archive server
        /// </summary>
        public static bool AcceptFirstConnection(ref Server server)
        {
            // Shows the server setup dialog modally. If OKProcess is not set, the method returns
            // false with server untouched. An empty port shows a warning and returns false after
            // the name has already been copied into server. A port that is not a number makes
            // Int32.Parse throw FormatException to the caller.
            frmConfigureServerSetUp frmConfigureServerSetUp = new frmConfigureServerSetUp();
            frmConfigureServerSetUp.ShowDialog();
            if (!frmConfigureServerSetUp.OKProcess)
            {
                return false;
            }


            server.ServerName = frmConfigureServerSetUp.ArchiveServer;
            if (frmConfigureServerSetUp.ArchivePort != "")
            {
                server.ServerPort = Int32.Parse(frmConfigureServerSetUp.ArchivePort);
            }
            else
            {
                MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("ServerPort_Illegal"), Application.ProductName);
                return false;
            }


            return true;
        }
        
        #endregion
    }

}
