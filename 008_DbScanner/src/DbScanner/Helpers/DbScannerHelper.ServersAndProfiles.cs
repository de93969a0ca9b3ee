/*
 * Connects to the capture server, starts a session on it and loads its profiles; it also reads and
 * writes the scanner's scan profiles and document sets in the login store. A connection runs
 * ConnectionProcess, then Connect over WCF or remoting, then InitializeSession. InitializeSession
 * asks for the version, initialises the engine, validates the licence, optionally passes the logon
 * token and loads the profiles, in that order, and each of these steps needs the m_remoteClient
 * set by the connect step. Scan profiles and document sets are kept either in the current user's
 * branch or, when global, under DbScanner/CONFIGURATION in the environment XML, and each save
 * serialises the whole list and writes it back. Saved and loaded scan lists pass through
 * ShownScanProfiles, which drops capture-destination profiles unless isConnectDbCapture and
 * m_CanAccessDbCapture are both set.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Configuration;
using System.Xml.Serialization;
using System.Resources;
using DbScanner.BusinessEntities;
using DbShared;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using DbLoginLib;
using SyriRia;
using DbAcquire;
using DbCapCommon;
using DbCapAdmin;
using DbCapRemote;

namespace DbScanner.Helpers
{
    public static partial class DbScannerHelper
    {
        #region For DbCapture li
        /// <summary>
        /// Reads the user rights XML and looks for a DbArchive element under the current
        /// environment. With m_currEnvironment "PROD" the path is USERDATA//PROD//DbArchive, taken
        /// from the USER root, so the element may sit at any depth below PROD. A missing USER root
        /// or element gives false. m_currEnvironment is used as an element name, so it has to be a
        /// valid XML name for the XPath expression to be accepted.
        /// </summary>
        public static bool CheckDbArchiveAuthentication()
        {
            string strUserXMLrights = GetUserXML();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(strUserXMLrights);
            XmlNode userNode = doc.SelectSingleNode("USER");
            if (userNode != null)
            {
                string archiveNodeName = "USERDATA" + "//" + m_currEnvironment + "//" + "DbArchive";
                if (userNode.SelectSingleNode(archiveNodeName) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same check as CheckDbArchiveAuthentication, but for a DbCapture element, e.g.
        /// USERDATA//PROD//DbCapture for environment PROD. Nothing here catches a parse failure of
        /// the user XML, so the exception from LoadXml reaches the caller.
        /// </summary>
        public static bool CheckDbCaptureAuthentication()
        {
            string userXMLData = GetUserXML();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(userXMLData);
            XmlNode userNode = doc.SelectSingleNode("USER");
            if (userNode != null)
            {
                string captureNodeName = "USERDATA" + "//" + m_currEnvironment + "//" + "DbCapture";
                if (userNode.SelectSingleNode(captureNodeName) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows connection errors; the overload below can suppress them.
        /// </summary>
        public static bool ConnectDbCaptureServer()
        {
            return ConnectDbCaptureServer(true);
        }

        /// <summary>
        /// Any open capture session is closed first, so each call starts a fresh connection. The
        /// result reflects only the connection: when InitializeSession fails, true is still
        /// returned but m_CanAccessDbCapture is cleared, and ShownScanProfiles then hides
        /// capture-destination profiles.
        /// </summary>
        public static bool ConnectDbCaptureServer(bool showErrorMessage)
        {
            CloseDbCaptureSession();
            if (!ConnectionProcess(showErrorMessage))
            {
                // isConnectDbCapture is the flag ShownScanProfiles reads, so a failed connect
                // makes later profile lists drop capture destinations.
                isConnectDbCapture = false;
                return isConnectDbCapture;
            }

            isConnectDbCapture = true;
            if (!InitializeSession())
            {
                m_CanAccessDbCapture = false;
                return isConnectDbCapture;
            }

            return isConnectDbCapture;
        }

        /// <summary>
        /// Takes the server and port from DbCaptureServer and DbCapturePort. When Connect succeeds
        /// it stores them in m_server and m_port, which EngineInit later sends to the server.
        /// m_serverVersion is filled by Connect through its ref argument.
        /// </summary>
        private static bool ConnectionProcess(bool showErrorMessage)
        {
            Int32 DEFAULT_CAPTURE_PORT = 31450;

            Int32 paramportno = 0;

            string strservername, strportnumber;

            bool bDefaultUsed = false;

            strservername = DbCaptureServer;
            // An empty name sets bDefaultUsed, and the null-or-empty check below returns false
            // before any connect; the message then shows the name as '' followed by the port.
            if (strservername == "")
            {
                bDefaultUsed = true;
            }

            if (String.IsNullOrEmpty(strservername))
            {
                if (showErrorMessage)
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Unable_Connect_DbCapture_Server") + Environment.NewLine +
                        String.Format("'{0}' : {1}", strservername, DbCapturePort), Application.ProductName);
                }
                return false;
            }

            // The port is turned into text and parsed back, e.g. 31450 gives "31450" and then
            // 31450. When parsing fails, DEFAULT_CAPTURE_PORT is taken and bDefaultUsed is set.
            strportnumber = DbCapturePort.ToString();
            if (!Int32.TryParse(strportnumber, out paramportno))
            {
                paramportno = DEFAULT_CAPTURE_PORT;
                bDefaultUsed = true;
            }

            // Connect runs only while bDefaultUsed is still false; otherwise blret stays false and
            // the error branch below returns false, with paramportno shown in the message.
            bool blret = false;
            if (!bDefaultUsed)
            {
                blret = Connect(strservername, paramportno, ref m_serverVersion);
            }

            if (!blret)
            {
                if (showErrorMessage)
                {
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Unable_Connect_DbCapture_Server") + Environment.NewLine +
                      String.Format("'{0}' : {1}", strservername, paramportno), Application.ProductName);
                }

                return false;
            }

            // Recorded only after a successful connect, so a failed attempt keeps the previous
            // m_server and m_port.
            m_server = strservername;
            m_port = paramportno;

            return true;
        }

        /// <summary>
        /// Chooses the transport from the UseWCF registry setting: "0" selects .NET remoting, and
        /// any other text, including the "1" passed with the lookup, selects WCF. For WCF, the
        /// protocol app setting picks TCP, HTTP or HTTPS, compared case-insensitively, so "Https"
        /// also matches. Each WCF call fills m_remoteClient, m_filetransfer and the server version
        /// through its ref arguments, and on failure m_wcfconnection is reset to null.
        /// </summary>
        private static Boolean Connect(String servername, Int32 port, ref Int32 version)
        {
            string Use_WCF = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\SOFTWARE\\ElviRa\\DbCapture\\Settings", "UseWCF", "1");

            string sURI = "DbCaptureClientURI";

            string url = "tcp://" + servername + ":" + port + "/" + sURI;
            string strMessage = "";
            Boolean bOk = false;
            try
            {
                if (Use_WCF == "0")
                {
                    return ConnectRemoting(servername, port);
                }

                m_wcfconnection = new wcfClientService();
                string protocol = Convert.ToString(System.Configuration.ConfigurationSettings.AppSettings["protocol"]);
                if (protocol.ToLower() == Convert.ToString("TCP").ToLower())
                {
                    bOk = m_wcfconnection.ConnectWcf(servername, ref m_remoteClient, ref m_filetransfer, port, ref version, ref strMessage);
                    if (!bOk)
                    {
                        m_wcfconnection = null;
                        return false;
                    }
                }
                else if (protocol.ToLower() == Convert.ToString("HTTP").ToLower())
                {
                    bOk = m_wcfconnection.ConnectWcfHttp(servername, ref m_remoteClient, ref m_filetransfer, port, ref version, ref strMessage);
                    if (!bOk)
                    {
                        m_wcfconnection = null;
                        return false;
                    }
                }
                else if (protocol.ToLower() == Convert.ToString("HTTPS").ToLower())
                {
                    bOk = m_wcfconnection.ConnectWcfHttps(servername, ref m_remoteClient, ref m_filetransfer, port, ref version, ref strMessage);
                    if (!bOk)
                    {
                        m_wcfconnection = null;
                        return false;
                    }
                }
                else
                {
                    // An unrecognised protocol shows a plain message box and returns false, and
                    // the new m_wcfconnection stays assigned.
                    System.Windows.Forms.MessageBox.Show("Please enter valid protocol.");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                m_wcfconnection = null;
                MessageBoxEx.ShowErrorMessage("Unable to connect to server. " + ex.Message, Application.ProductName);
                return false;
            }
        }

        private static Boolean ConnectRemoting(String servername, Int32 port)
        {
            string sURI = "DbCaptureClientURI";

            string url = "tcp://" + servername + ":" + port + "/" + sURI;
            string strMessage = "";
            try
            {
                m_dbcapClassFactory = (DbCapClassFactoryDef)Activator.GetObject(typeof(DbCapClassFactoryDef), url);
                m_remoteClient = m_dbcapClassFactory.CreateClientInteractive(ref strMessage);

                if (m_remoteClient == null)
                {
                    MessageBoxEx.ShowErrorMessage(strMessage, Application.ProductName);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowErrorMessage(Globals.FormattedErrorMessage(ex), Application.ProductName);
                return false;
            }
        }

        /// <summary>
        /// Runs the session steps in a fixed order and stops at the first failure; each step shows
        /// its own message. The version comes first because EngineInit picks its call from
        /// m_serverVersion. The version is queried only while it is zero, as after the remoting
        /// path, and a version already set by the WCF connect is kept.
        /// </summary>
        private static Boolean InitializeSession()
        {
            Int32 blret = 0;
            Boolean bret;

            if (m_serverVersion == 0)
            {
                bret = GetVersion();
                if (!bret)
                {
                    return false;
                }
            }

            bret = EngineInit();
            if (!bret)
            {
                return false;
            }

            // Only a positive licence result continues; both zero and negative results fail.
            blret = LicenceValidation();
            if (blret <= 0)
            {
                return false;
            }

            // The logon token is sent only when UseDbLogin is true. Without it this step is
            // skipped, and DisplayProfileEnvironment reads profiles through the file-based call.
            if (UseDbLogin())
            {
                if (!SetLogonToken())
                {
                    return false;
                }
            }

            if (!DisplayProfileEnvironment())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores a positive result from TryGetVersion as m_serverVersion. Zero or below shows the
        /// server's message and fails, leaving the version at its earlier value.
        /// </summary>
        private static Boolean GetVersion()
        {
            Int32 res = 0;
            String msg = "";
            if (m_remoteClient == null)
            {
                MessageBoxEx.ShowErrorMessage("DbCapture server connection not available", Application.ProductName);
                return false;
            }

            res = ClientIf.TryGetVersion(m_remoteClient, ref msg);
            if (res <= 0)
            {
                MessageBoxEx.ShowErrorMessage(msg, Application.ProductName);
                return false;
            }

            m_serverVersion = res;

            return true;
        }

        /// <summary>
        /// Sends the client version, the local flag and the stored server and port to the engine.
        /// The local flag comes from the per-user registry value "local": exactly 1 sets it, and
        /// any other value leaves it false.
        /// </summary>
        private static Boolean EngineInit()
        {
            Boolean bret = false;
            String msg = "";
            Boolean bLocal = false;

            Int32 iLocal = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\ElviRa\\DbCaptureAdmin\\Settings", "local", 0);
            if (iLocal == 1)
            {
                bLocal = true;
            }

            if (m_remoteClient == null)
            {
                MessageBoxEx.ShowErrorMessage("DbCapture server connection not available", Application.ProductName);
                return false;
            }

            // From server version 103 the call also sends the environment and m_dbliversion;
            // version 102, for example, takes the shorter overload below.
            if (m_serverVersion >= 103)
            {
                bret = ClientIf.TryEngineInit(m_remoteClient, m_currEnvironment, m_dbliversion, m_clientVersion, bLocal, m_server, m_port, ref msg);
            }
            else
            {
                bret = ClientIf.TryEngineInit(m_remoteClient, m_clientVersion, bLocal, m_server, m_port, ref msg);
            }

            if (!bret)
            {
                MessageBoxEx.ShowErrorMessage(msg, Application.ProductName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Also fills m_licenseNumber, m_companyName and m_lineLevelEnabled through ref arguments.
        /// A missing client returns 0, which InitializeSession treats as failure.
        /// </summary>
        private static Int32 LicenceValidation()
        {
            Int32 res = 0;
            String msg = "";

            if (m_remoteClient == null)
            {
                MessageBoxEx.ShowErrorMessage("DbCapture server connection not available", Application.ProductName);
                return 0;
            }

            res = ClientIf.TryLicenceValidation(m_remoteClient, ref m_licenseNumber, ref m_companyName, ref m_lineLevelEnabled, ref msg);
            // Only zero shows a message (not in silent mode). Negative results are returned without
            // one, and InitializeSession still treats them as failure.
            if (res == 0 && !isSilentMode)
            {
                MessageBoxEx.ShowErrorMessage(msg, Application.ProductName);
            }

            return res;
        }

        /// <summary>
        /// Passes the token from m_dblilogon.GetSID() to the capture server, together with the
        /// DbLogin server name and port read from the machine registry, and the server returns the
        /// user's rights in m_permissions. A refusal clears m_CanAccessDbCapture, so
        /// capture-destination profiles are hidden, and shows the not-authorised message instead of
        /// the server's.
        /// </summary>
        private static Boolean SetLogonToken()
        {
            Boolean bret = false;
            String msg = "";
            string strServerName = "";
            string strServerPort = "";
            string strToken;

            if (m_remoteClient == null)
            {
                MessageBoxEx.ShowErrorMessage("DbCapture server connection not available", Application.ProductName);
                return false;
            }

            strServerName = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerName", "localhost");
            strServerPort = RegEdit.GetSetting("HKEY_LOCAL_MACHINE\\Software\\ElviRa\\DbLogin", "ServerPort", "32000");
            strToken = m_dblilogon.GetSID();

            bret = ClientIf.TrySetLogonToken(m_remoteClient, "", strServerName, strServerPort, strToken, 0, 0, ref m_permissions, ref msg);
            if (!bret)
            {
                m_CanAccessDbCapture = false;
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Msg_NotAuthoriseDbCapture"), Application.ProductName);
            }

            return bret;
        }

        /// <summary>
        /// Reads the profile list from the capture server and loads it into m_profiles. It uses the
        /// DbLogin call when UseDbLogin is true and the file-based call otherwise. A failed call
        /// shows the server's message, and an empty list fails with its own message, so a session
        /// needs at least one profile.
        /// </summary>
        private static Boolean DisplayProfileEnvironment()
        {
            List<String[]> profiles = new List<string[]>();
            String msg = "";

            if (m_remoteClient == null)
            {
                MessageBoxEx.ShowErrorMessage("DbCapture server connection not available", Application.ProductName);
                return false;
            }

            Boolean blret = false;

            if (UseDbLogin())
            {
                blret = ClientIf.TryDbLIGetProfiles(m_remoteClient, ref profiles, ref msg);
            }
            else
            {
                blret = ClientIf.TryfileGetProfiles(m_remoteClient, ref profiles, ref msg);
            }

            if (!blret)
            {
                MessageBoxEx.ShowErrorMessage(msg, Application.ProductName);
                return false;
            }

            if (profiles.Count == 0)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("SelectProfile"), MessageFactory.GetString("NoProfilesConnect"));
                return false;
            }

            m_profiles.LoadProfiles(profiles);

            return true;
        }

        /// <summary>
        /// Asks the capture server for one profile by name, from the same source
        /// DisplayProfileEnvironment uses, and turns the returned string array into a ProfileData.
        /// Returns null, after a message, when there is no client or the call fails.
        /// </summary>
        public static ProfileData SelectProfileByName(String name)
        {
            Boolean blret = false;
            String msg = "";

            if (m_remoteClient == null)
            {
                MessageBoxEx.ShowErrorMessage("DbCapture server connection not available", Application.ProductName);
                return null;
            }

            String[] profiles = null;

            if (UseDbLogin())
            {
                blret = ClientIf.TryDbLISelectProfileByName(m_remoteClient, name, ref profiles, ref msg);
            }
            else
            {
                blret = ClientIf.TryfileSelectProfileByName(m_remoteClient, name, ref profiles, ref msg);
            }

            if (!blret)
            {
                MessageBoxEx.ShowErrorMessage(msg, Application.ProductName);
                return null;
            }

            ProfileData profile = new ProfileData();
            profile.SetData(profiles);
            
            return profile;
        }

        #endregion

        #region CRUD on Scanprofiles
        /// <summary>
        /// Loads the stored list with toSave set, so capture-destination profiles are kept and
        /// written back. A ProfileId that is already stored goes to UpdateScanProfile instead of
        /// being added twice. The whole list is serialised and stored either in the user's branch
        /// or inside the environment XML, and a write error returns null after a message.
        /// </summary>
        public static ScanProfiles AddScanProfile(ScanProfile profile)
        { 
            ScanProfiles profiles = DbScannerHelper.LoadScanProfiles(profile.IsGlobal, true);

            if (profiles == null)
            {
                return null;
            }

            // GetProfileIndex gives -1 for an absent id; e.g. a new profile with id 7 among stored
            // ids 3 and 5 is appended as the third entry.
            if (profiles.GetProfileIndex(profile.ProfileId) > -1)
            {
                return DbScannerHelper.UpdateScanProfile(profile);
            }

            profiles.Add(profile);

            // Only the child nodes of the serialised root are kept and wrapped again in a bare
            // ScanProfiles element, so the root's own attributes are not stored.
            string serializedObjectScanProfiles = DbScannerHelper.SerializeObject(profiles, typeof(DbScanner.BusinessEntities.ScanProfiles));
            serializedObjectScanProfiles = serializedObjectScanProfiles.Trim();

            // Insert Scan profiles chilnodes into parentnode
            XmlDocument xmlDocScanProfile = new XmlDocument();
            xmlDocScanProfile.LoadXml(serializedObjectScanProfiles);
            XmlNode scanProfilesNode = xmlDocScanProfile.SelectSingleNode("//ScanProfiles");
            string sXMLData = string.Format("<ScanProfiles>{0}</ScanProfiles>", scanProfilesNode.InnerXml);

            if (scanProfilesNode != null)
            {
                int retVal = -1;

                if (!profile.IsGlobal)
                {
                    // Save scan profile XML                
                    retVal = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "ScanProfiles", 1, sXMLData);
                    // _scanProfiles takes the full saved list, and ShownScanProfiles below may
                    // then trim that same instance.
                    userXML = string.Empty;
                    _scanProfiles = profiles;
                }
                else
                {
                    // Result 13 reports the needed length in appDataLen, so the read is repeated
                    // once with a buffer of that size. The whole environment document is then
                    // written back, and every other node it held is kept.
                    StringBuilder appData = new StringBuilder(32000);
                    int appDataLen = appData.Capacity;
                    retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                    if (retVal == 13) // that means bufffer too small
                    {
                        appData = new StringBuilder(appDataLen);
                        retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                    }
                    // A failed read is not taken for an empty environment, so nothing is written.
                    if (retVal != 0)
                    {
                        MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                        return null;
                    }

                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    string sXMLFilter = "DbScanner//CONFIGURATION//ScanProfiles";
                    string data = appData.ToString();
                    // If there is no environment data yet, it starts from an empty <DbScanner/>
                    // root. A root without a CONFIGURATION node gets one, for the append branch
                    // below to attach to.
                    if (string.IsNullOrEmpty(data))
                    {
                        data = "<DbScanner/>";
                    }
                    doc.LoadXml(data);
                    XmlNode replaceNode = doc.SelectSingleNode(sXMLFilter);

                    // For example, data of <DbScanner><CONFIGURATION/></DbScanner> becomes
                    // <DbScanner><CONFIGURATION><ScanProfiles>…</ScanProfiles></CONFIGURATION></DbScanner>.
                    // A root other than DbScanner leaves both lookups null, and the document is
                    // written back as it was read.
                    if (replaceNode != null)
                    {
                        sXMLData = scanProfilesNode.InnerXml;
                        replaceNode.InnerXml = sXMLData;
                    }else
                    {
                        XmlNode dbScannerNode = doc.SelectSingleNode("DbScanner//CONFIGURATION") ?? doc.SelectSingleNode("DbScanner")?.AppendChild(doc.CreateElement("CONFIGURATION"));
                        if (dbScannerNode != null)
                        {
                            dbScannerNode.InnerXml = dbScannerNode.InnerXml + sXMLData;
                        }
                    }

                    serializedObjectScanProfiles = doc.InnerXml;

                    retVal = DbLoginIf.DbCSSetEnvAppXML(m_currEnvironment, ApplicationName, serializedObjectScanProfiles);
                }

                if (retVal != 0)
                {
                    MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                    return null;
                }
            }

            // The caller gets the saved list after ShownScanProfiles, while the store keeps it
            // whole.
            return ShownScanProfiles(profiles);
        }

        /// <summary>
        /// Merges an imported list into the current user's stored list; imports always go to the
        /// user branch, never to the environment XML. Each imported profile is marked non-global,
        /// and this changes the caller's objects too. A ProfileId already stored is replaced in
        /// place and others are appended; if the import holds id 4 twice, the second copy replaces
        /// the first. A null from loading returns null, and nothing is written.
        /// </summary>
        public static ScanProfiles ImportScanProfiles(ScanProfiles importList)
        {
            ScanProfiles localProfiles = DbScannerHelper.LoadScanProfiles(false, true);
            if (localProfiles == null)
            {
                return null;
            }

            foreach (ScanProfile profile in importList)
            {
                int index = localProfiles.GetProfileIndex(profile.ProfileId);
                profile.IsGlobal = false;
                if (index < 0)
                {
                    localProfiles.Add(profile);
                }
                else
                {
                    localProfiles[index] = profile;
                }
            }

            string serializedObjectScanProfiles = DbScannerHelper.SerializeObject(localProfiles, typeof(DbScanner.BusinessEntities.ScanProfiles));
            serializedObjectScanProfiles = serializedObjectScanProfiles.Trim();

            XmlDocument xmlDocScanProfile = new XmlDocument();
            xmlDocScanProfile.LoadXml(serializedObjectScanProfiles);
            XmlNode scanProfilesNode = xmlDocScanProfile.SelectSingleNode("//ScanProfiles");
            string sXMLData = string.Format("<ScanProfiles>{0}</ScanProfiles>", scanProfilesNode.InnerXml);

            int retVal = -1;

            retVal = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "ScanProfiles", 1, sXMLData);
            userXML = string.Empty;
            if (retVal != 0)
            {
                MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                return null;
            }
            else
            {
                // _scanProfiles is set only after a successful write.
                _scanProfiles = localProfiles;
                return ShownScanProfiles(localProfiles);
            }
        }

        /// <summary>
        /// Replaces the stored profile that has the same ProfileId and writes the list back to the
        /// place IsGlobal selects. An id that is not stored returns null and writes nothing.
        /// Loading with toSave keeps capture-destination profiles in what is saved.
        /// </summary>
        public static ScanProfiles UpdateScanProfile(ScanProfile profile)
        {
            ScanProfiles profiles = LoadScanProfiles(profile.IsGlobal, true);
            if (profiles == null)
            {
                return null;
            }

            int index = profiles.GetProfileIndex(profile.ProfileId);
            if (index != -1)
            {
                profiles[index] = profile;
            }
            else
            {
                return null;
            }

            string serializedObjectScriptProfiles = DbScannerHelper.SerializeObject(profiles, typeof(DbScanner.BusinessEntities.ScanProfiles));
            serializedObjectScriptProfiles = serializedObjectScriptProfiles.Trim();

            // Insert Script profiles chilnodes into parentnode
            XmlDocument xmlDocScriptProfile = new XmlDocument();
            xmlDocScriptProfile.LoadXml(serializedObjectScriptProfiles);
            XmlNode scanProfilesNode = xmlDocScriptProfile.SelectSingleNode("//ScanProfiles");
            string sXMLData = string.Format("<ScanProfiles>{0}</ScanProfiles>", scanProfilesNode.InnerXml);

            if (scanProfilesNode != null)
            {
                int retVal = -1;

                if (!profile.IsGlobal)
                {
                    // Save scan profile XML                
                   retVal = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "ScanProfiles", 1, sXMLData);
                   // Unlike AddScanProfile, this branch leaves _scanProfiles as it was.
                   userXML = string.Empty;
                }
                else
                {
                    StringBuilder appData = new StringBuilder(32000);
                    int appDataLen = appData.Capacity;
                    retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                    if (retVal == 13) // that means bufffer too small
                    {
                        appData = new StringBuilder(appDataLen);
                        retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                    }
                    if (retVal != 0)
                    {
                        MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                        return null;
                    }
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    string sXMLFilter = "DbScanner//CONFIGURATION//ScanProfiles";
                    string data = appData.ToString();
                    // As in AddScanProfile, empty environment data starts from an empty root.
                    doc.LoadXml(string.IsNullOrEmpty(data) ? "<DbScanner/>" : data);
                    XmlNode replaceNode = doc.SelectSingleNode(sXMLFilter);

                    // Only an existing ScanProfiles node is rewritten; when the environment XML
                    // has none, the document goes back as it was read.
                    if (replaceNode != null)
                    {
                        sXMLData = scanProfilesNode.InnerXml;
                        replaceNode.InnerXml = sXMLData;
                    }
                    serializedObjectScriptProfiles = doc.InnerXml;

                    retVal = DbLoginIf.DbCSSetEnvAppXML(m_currEnvironment, ApplicationName, serializedObjectScriptProfiles);
                }

                if (retVal != 0)
                {
                    MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                    return null;
                }
            }

            return ShownScanProfiles(profiles);           
        }

        /// <summary>
        /// Global lists come from the environment XML. Non-global lists come from the current
        /// user's branch in the login store. A list read to be saved back (toSave) keeps every
        /// stored profile, and is null when the store cannot be read.
        /// </summary>
        public static ScanProfiles LoadScanProfiles(bool isGlobal, bool toSave = false)
        {
            if (isGlobal)
            {
                return LoadGlobalScanProfiles(toSave);
            }
            else
            {
                return LoadLocalScanProfiles(toSave);
            }
            
        }

        /// <summary>
        /// Looks up the named profile in the user's own list only, never the global one, and then
        /// the table by exact name. Any step that finds nothing gives the new empty list. The load
        /// goes through the display filter, so a capture-destination profile is not found while
        /// capture is unavailable.
        /// </summary>
        public static List<DestinationField> LoadDestinationFields(string profileName, string tableName, DestinationType desType)
        {            
            List<DestinationField> fields = new List<DestinationField>();

            ScanProfiles profiles = LoadLocalScanProfiles();
            if (profiles != null)
            {
                ScanProfile profile = profiles.GetProfileByName(profileName);
                if (profile != null)
                {                    
                    DestinationTable tableDestination = profile.Tables.Find(des => des.TableName == tableName);
                    if (tableDestination != null)
                    {
                        fields = tableDestination.Fields;
                    }                    
                }
            }

            return fields;
        }

        /// <summary>
        /// Empty environment data, read without error, holds no profiles yet. Any failure is
        /// swallowed, and an empty list is returned, or null when the list is read to be saved back.
        /// </summary>
        private static ScanProfiles LoadGlobalScanProfiles(bool toSave = false)
        {
            // Data from a failed read is still parsed. Empty data is replaced by an empty root
            // only when the read succeeded; empty data from a failed read makes LoadXml throw.
            ScanProfiles profiles = new ScanProfiles();
            int retVal = -1;
            StringBuilder appData = new StringBuilder(32000);
            int appDataLen = appData.Capacity;
            try
            {
                retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                if (retVal == 13) // that means bufffer too small
                {
                    appData = new StringBuilder(appDataLen);
                    retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                string sXMLFilter = "DbScanner//CONFIGURATION//ScanProfiles";
                string data = appData.ToString();
                doc.LoadXml(retVal == 0 && string.IsNullOrEmpty(data) ? "<DbScanner/>" : data);
                XmlNode replaceNode = doc.SelectSingleNode(sXMLFilter);

                if (replaceNode != null)
                {
                    // Newlines are stripped from the node's content before it is wrapped and
                    // deserialised. The change stays in this local document and is not written
                    // back.
                    replaceNode.InnerXml = replaceNode.InnerXml.Replace("\n", "");
                    string sXMLData = string.Format("<ScanProfiles>{0}</ScanProfiles>", replaceNode.InnerXml);
                    profiles = (ScanProfiles)DeserializeObject(sXMLData, profiles.GetType());
                    // Capture-destination profiles are dropped from the loaded list when there is
                    // no capture connection or no capture access, so they are never offered; a
                    // list read to be saved back keeps them.
                    if (!toSave)
                    {
                        ShownScanProfiles(profiles);
                    }
                }
            }
            catch
            {
                if (toSave) return null;
            }
            return profiles;
        }

        /// <summary>
        /// Reads the ScanProfiles node from the user XML under USERDATA, the environment and
        /// ApplicationName, e.g. USERDATA//PROD//App//ScanProfiles when ApplicationName is App. A
        /// user XML without a USER root throws on the next lookup and ends in the catch. When the
        /// node is found, _scanProfiles takes the loaded list, which is filtered unless toSave is
        /// set. Without the node an empty list is returned, and _scanProfiles keeps its earlier
        /// value.
        /// </summary>
        private static ScanProfiles LoadLocalScanProfiles(bool toSave = false)
        {
            ScanProfiles profiles = new ScanProfiles();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                string strUserXMLTree = GetUserXML();
                string scanProfilesTreeNode = "USERDATA" + "//" + m_currEnvironment + "//" + DbScannerHelper.ApplicationName +
                                "//" + "ScanProfiles";
                doc.LoadXml(strUserXMLTree);
                XmlNode userNode = doc.SelectSingleNode("USER");
                XmlNode scanProfilesNode = userNode.SelectSingleNode(scanProfilesTreeNode);
                if (scanProfilesNode != null)
                {
                    scanProfilesNode.InnerXml = scanProfilesNode.InnerXml.Replace("\n", "");
                    string sXMLData = string.Format("<ScanProfiles>{0}</ScanProfiles>", scanProfilesNode.InnerXml);
                    profiles = (ScanProfiles)DeserializeObject(sXMLData, profiles.GetType());
                    // A null from deserialisation becomes an empty list, so the filter and
                    // _scanProfiles always get a list here.
                    if (profiles == null)
                    {
                        profiles = new ScanProfiles();
                    }

                    // The filter works on the loaded list; a list read to be saved back keeps
                    // those capture-destination profiles, so the save does not remove them.
                    if (!toSave)
                    {
                        ShownScanProfiles(profiles);
                    }

                    _scanProfiles = profiles;                   
                }

            }
            catch
            {
                if (toSave) return null;
            }
            return profiles;
        }

        /// <summary>
        /// Removes the first profile with a matching ProfileId from the stored list and writes the
        /// list back to the user branch or the environment XML. When no id matches, the unchanged
        /// list is still written. A null from loading returns null.
        /// </summary>
        public static ScanProfiles DeleteScanProfile(ScanProfile profile)
        {
            ScanProfiles profiles = DbScannerHelper.LoadScanProfiles(profile.IsGlobal, true);

            if (profiles != null)
            {
                // The loop ends at the first match, so at most one profile is removed and
                // iteration does not go on over the changed list.
                foreach (ScanProfile item in profiles)
                {
                    if (item.ProfileId == profile.ProfileId)
                    {
                        profiles.Remove(item);
                        break;
                    }
                }

                string serializedObjectScriptProfiles = DbScannerHelper.SerializeObject(profiles, typeof(ScanProfiles));
                serializedObjectScriptProfiles = serializedObjectScriptProfiles.Trim();

                // Insert Script profiles chilnodes into parentnode
                XmlDocument xmlDocScriptProfile = new XmlDocument();
                xmlDocScriptProfile.LoadXml(serializedObjectScriptProfiles);
                XmlNode scanProfilesNode = xmlDocScriptProfile.SelectSingleNode("//ScanProfiles");
                string sXMLData = string.Format("<ScanProfiles>{0}</ScanProfiles>", scanProfilesNode.InnerXml);

                if (scanProfilesNode != null)
                {
                    int retVal = -1;

                    if (!profile.IsGlobal)
                    {
                        // Save scan profile XML                    
                        retVal = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "ScanProfiles", 1, sXMLData);
                        userXML = string.Empty;
                        _scanProfiles = profiles;
                    }
                    else
                    {
                        StringBuilder appData = new StringBuilder(32000);
                        int appDataLen = appData.Capacity;
                        retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                        if (retVal == 13) // that means bufffer too small
                        {
                            appData = new StringBuilder(appDataLen);
                            retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                        }
                        if (retVal != 0)
                        {
                            MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                            return null;
                        }
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        string sXMLFilter = "DbScanner//CONFIGURATION//ScanProfiles";
                        string data = appData.ToString();
                        doc.LoadXml(string.IsNullOrEmpty(data) ? "<DbScanner/>" : data);
                        XmlNode replaceNode = doc.SelectSingleNode(sXMLFilter);

                        // As in UpdateScanProfile, only an existing ScanProfiles node is
                        // rewritten.
                        if (replaceNode != null)
                        {
                            replaceNode.InnerXml = scanProfilesNode.InnerXml;
                        }
                        serializedObjectScriptProfiles = doc.InnerXml;

                        retVal = DbLoginIf.DbCSSetEnvAppXML(m_currEnvironment, ApplicationName, serializedObjectScriptProfiles);
                    }

                    if (retVal != 0)
                    {
                        MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }

            return ShownScanProfiles(profiles);
        }

        /// <summary>
        /// A saved list as the callers show it: without its capture-destination profiles while
        /// there is no capture connection or no capture access, as LoadScanProfiles gives it.
        /// </summary>
        private static ScanProfiles ShownScanProfiles(ScanProfiles profiles)
        {
            // Both flags must be true to keep capture-destination profiles. The list passed in is
            // filtered in place and then returned.
            if (!isConnectDbCapture || !m_CanAccessDbCapture)
            {
                ExceptDbCaptureProfile(profiles);
            }
            return profiles;
        }

        /// <summary>
        /// Walks from the end so that RemoveAt does not shift items still to be checked; e.g. for
        /// [capture, file, capture], index 2 and then index 0 are removed, leaving [file].
        /// </summary>
        private static void ExceptDbCaptureProfile(ScanProfiles profiles)
        {
            for (int index = profiles.Count - 1; index >= 0; index--)
            {
                if (profiles[index].Destination == DestinationType.DbCapture)
                {
                    profiles.RemoveAt(index);
                }
            }
        }
        #endregion

        #region CRUD on documentsets
        /// <summary>
        /// Each scope is loaded once and kept in _globalDocumentSetList or _localDocumentSetList.
        /// Later calls return the same instance without reading the store again, and AddDocumentSet
        /// replaces that instance after a successful save.
        /// </summary>
        public static DocumentSets LoadDocumentSets(bool isGlobal)
        {
            if (isGlobal)
            {
                if (_globalDocumentSetList == null)
                {
                    _globalDocumentSetList = LoadGlobalDocumentSets();
                }
                return _globalDocumentSetList;
            }

            if (_localDocumentSetList == null)
            {
                _localDocumentSetList = LoadLocalDocumentSets();
            }

            return _localDocumentSetList;
        }

        /// <summary>
        /// Reads the DocumentSets node from the user's branch; any failure, including a missing
        /// USER root, returns an empty set.
        /// </summary>
        private static DocumentSets LoadLocalDocumentSets()
        {
            DocumentSets documentSets = new DocumentSets();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                string strUserXMLTree = GetUserXML();
                string searchNodes = "USERDATA" + "//" + m_currEnvironment + "//" + DbScannerHelper.ApplicationName +
                                "//" + "DocumentSets";
                doc.LoadXml(strUserXMLTree);
                XmlNode userNode = doc.SelectSingleNode("USER");
                XmlNode searchNode = userNode.SelectSingleNode(searchNodes);
                if (searchNode != null)
                {
                    searchNode.InnerXml = searchNode.InnerXml.Replace("\n", "");
                    string sXMLData = string.Format("<DocumentSets>{0}</DocumentSets>", searchNode.InnerXml);
                    documentSets = (DocumentSets)DeserializeObject(sXMLData, documentSets.GetType());
                }

            }
            catch { }
            return documentSets;
        }

        /// <summary>
        /// Unlike LoadGlobalScanProfiles, empty environment data is not replaced by an empty root,
        /// so LoadXml throws and the empty set is returned from the catch.
        /// </summary>
        private static DocumentSets LoadGlobalDocumentSets()
        {
            DocumentSets documentSets = new DocumentSets();
            int retVal = -1;
            StringBuilder appData = new StringBuilder(32000);
            int appDataLen = appData.Capacity;
            try
            {
                retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                if (retVal == 13) // that means bufffer too small
                {
                    appData = new StringBuilder(appDataLen);
                    retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                string sXMLFilter = "DbScanner//CONFIGURATION//DocumentSets";
                string data = appData.ToString();
                doc.LoadXml(data);
                XmlNode replaceNode = doc.SelectSingleNode(sXMLFilter);

                if (replaceNode != null)
                {
                    replaceNode.InnerXml = replaceNode.InnerXml.Replace("\n", "");
                    string sXMLData = string.Format("<DocumentSets>{0}</DocumentSets>", replaceNode.InnerXml);
                    documentSets = (DocumentSets)DeserializeObject(sXMLData, documentSets.GetType());
                }
            }
            catch { }
            return documentSets;
        }

        /// <summary>
        /// Appends a document set, with no check for an existing one, and writes the whole list to
        /// the user branch or, for a global set, under DbScanner/CONFIGURATION in the environment
        /// XML. documentSets is the cached list from LoadDocumentSets, so the added set stays in it
        /// even when the write returns null. On success the cache for that scope points at the
        /// saved list, which is returned.
        /// </summary>
        public static DocumentSets AddDocumentSet(DocumentSet docset)
        {
            DocumentSets documentSets = DbScannerHelper.LoadDocumentSets(docset.IsGlobal);

            if (documentSets == null)
            {
                return null;
            }

            documentSets.Add(docset);

            string serializedObjectDocumentSets = DbScannerHelper.SerializeObject(documentSets, typeof(DbScanner.BusinessEntities.DocumentSets));
            serializedObjectDocumentSets = serializedObjectDocumentSets.Trim();

            // Insert Scan profiles chilnodes into parentnode
            XmlDocument xmlDocScanProfile = new XmlDocument();
            xmlDocScanProfile.LoadXml(serializedObjectDocumentSets);
            XmlNode scanDocSetsNode = xmlDocScanProfile.SelectSingleNode("//DocumentSets");
            string sXMLData = string.Format("<DocumentSets>{0}</DocumentSets>", scanDocSetsNode.InnerXml);

            if (scanDocSetsNode != null)
            {
                int retVal = -1;

                if (!docset.IsGlobal)
                {
                    // Save scan profile XML                
                    retVal = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "DocumentSets", 1, sXMLData);
                    // The local cache is assigned from documentSets only after the write succeeds,
                    // further down.
                    userXML = string.Empty;
                }
                else
                {
                    StringBuilder appData = new StringBuilder(32000);
                    int appDataLen = appData.Capacity;
                    retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                    if (retVal == 13) // that means bufffer too small
                    {
                        appData = new StringBuilder(appDataLen);
                        retVal = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, appData, ref appDataLen);
                    }
                    if (retVal != 0)
                    {
                        MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                        return null;
                    }

                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    string sXMLFilter = "DbScanner//CONFIGURATION//DocumentSets";
                    string data = appData.ToString();
                    // As in AddScanProfile, empty environment data starts from an empty root.
                    doc.LoadXml(string.IsNullOrEmpty(data) ? "<DbScanner/>" : data);
                    XmlNode replaceNode = doc.SelectSingleNode(sXMLFilter);

                    // Same replace-or-append as in AddScanProfile: with no DocumentSets node,
                    // <DbScanner><CONFIGURATION/></DbScanner> gets <DocumentSets>…</DocumentSets>
                    // inside CONFIGURATION.
                    if (replaceNode != null)
                    {
                        sXMLData = scanDocSetsNode.InnerXml;
                        replaceNode.InnerXml = sXMLData;
                    }else
                    {
                        XmlNode dbScannerNode = doc.SelectSingleNode("DbScanner//CONFIGURATION") ?? doc.SelectSingleNode("DbScanner")?.AppendChild(doc.CreateElement("CONFIGURATION"));
                        if (dbScannerNode != null)
                        {
                            dbScannerNode.InnerXml = dbScannerNode.InnerXml + sXMLData;
                        }
                    }

                    serializedObjectDocumentSets = doc.InnerXml;

                    retVal = DbLoginIf.DbCSSetEnvAppXML(m_currEnvironment, ApplicationName, serializedObjectDocumentSets);
                }

                if (retVal != 0)
                {
                    MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(retVal), Application.ProductName);
                    return null;
                }
                else
                {
                    // The scope of the added set picks which cache takes the saved list.
                    if (docset.IsGlobal)
                    {
                        _globalDocumentSetList = documentSets;
                        return _globalDocumentSetList;
                    }
                    else
                    {

                        _localDocumentSetList = documentSets;
                        return _localDocumentSetList;
                    }                   
                }
            }

            return null;
        }
        #endregion
    }
}
