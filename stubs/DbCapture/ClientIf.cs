// Stand-in for the DbCapture client interface: each Try call runs one step of a capture session on
// the object a connection returned, and reports a refusal or error in msg instead of throwing.
// TryLicenceValidation always refuses (returns 0).
using System;
using System.Collections.Generic;
using DbCapRemote;
using DbShared;

namespace DbCapCommon
{
    public static class ClientIf
    {
        /// <summary>
        /// The server version, or 0 on error.
        /// </summary>
        public static int TryGetVersion(object remoteClient, ref string msg)
        {
            try
            {
                return Client(remoteClient).GetVersion();
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return 0;
            }
        }

        public static bool TryEngineInit(object remoteClient, int clientVersion, bool local, string server, int port, ref string msg)
        {
            try
            {
                Client(remoteClient).EngineInit(clientVersion);
                return true;
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return false;
            }
        }

        public static bool TryEngineInit(object remoteClient, string environment, int dbliVersion, int clientVersion, bool local, string server, int port, ref string msg)
        {
            return TryEngineInit(remoteClient, clientVersion, local, server, port, ref msg);
        }

        /// <summary>
        /// Always 0 (refused): the stand-in holds no licence.
        /// </summary>
        public static int TryLicenceValidation(object remoteClient, ref string licenceNumber, ref string companyName, ref bool lineLevelEnabled, ref string msg)
        {
            try
            {
                return Client(remoteClient).LicenceValidation(ref licenceNumber, ref companyName, ref lineLevelEnabled, ref msg);
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return 0;
            }
        }

        public static bool TrySetLogonToken(object remoteClient, string application, string loginServer, string loginPort, string token, int flags1, int flags2, ref int permissions, ref string msg)
        {
            try
            {
                permissions = Client(remoteClient).SetLogonToken(token);
                return true;
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return false;
            }
        }

        public static bool TryDbLIGetProfiles(object remoteClient, ref List<string[]> profiles, ref string msg)
        {
            return TryGetProfiles(remoteClient, true, ref profiles, ref msg);
        }

        public static bool TryfileGetProfiles(object remoteClient, ref List<string[]> profiles, ref string msg)
        {
            return TryGetProfiles(remoteClient, false, ref profiles, ref msg);
        }

        public static bool TryDbLISelectProfileByName(object remoteClient, string name, ref string[] profile, ref string msg)
        {
            return TrySelectProfileByName(remoteClient, true, name, ref profile, ref msg);
        }

        public static bool TryfileSelectProfileByName(object remoteClient, string name, ref string[] profile, ref string msg)
        {
            return TrySelectProfileByName(remoteClient, false, name, ref profile, ref msg);
        }

        public static void TryCloseSession(object remoteClient, ref string msg)
        {
            try
            {
                Client(remoteClient).CloseSession();
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
            }
        }

        /// <summary>
        /// Uploads one document (its image files and {field name, value} tags) to a capture profile
        /// through the file transfer object a connection returned.
        /// </summary>
        public static bool TryUploadDocument(object fileTransfer, string profileName, string documentName, string[] files, List<string[]> tags, ref string msg)
        {
            try
            {
                CaptureFileTransfer transfer = fileTransfer as CaptureFileTransfer;
                if (transfer == null)
                {
                    throw new InvalidOperationException("No DbCapture file transfer connection.");
                }
                transfer.UploadDocument(profileName, documentName, files, tags);
                return true;
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return false;
            }
        }

        private static bool TryGetProfiles(object remoteClient, bool dbLogin, ref List<string[]> profiles, ref string msg)
        {
            try
            {
                profiles = Client(remoteClient).GetProfiles(dbLogin);
                return true;
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return false;
            }
        }

        private static bool TrySelectProfileByName(object remoteClient, bool dbLogin, string name, ref string[] profile, ref string msg)
        {
            try
            {
                profile = Client(remoteClient).SelectProfileByName(dbLogin, name);
                return true;
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return false;
            }
        }

        private static CaptureClient Client(object remoteClient)
        {
            CaptureClient client = remoteClient as CaptureClient;
            if (client == null)
            {
                throw new InvalidOperationException("DbCapture server connection not available.");
            }
            return client;
        }
    }
}
