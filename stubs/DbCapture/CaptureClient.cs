// Stand-in for the DbCapture server's client session (the remote object behind ClientIf): version,
// engine start, licence check, logon token, profile list and profile lookup over the CaptureStore.
// Its licence validation always refuses.
using System;
using System.Collections.Generic;
using DbCapCommon;

namespace DbCapRemote
{
    internal class CaptureClient : MarshalByRefObject
    {
        private readonly CaptureStore m_store;
        private bool m_engineStarted;
        private bool m_closed;
        private string m_logonToken = "";

        public CaptureClient(CaptureStore store)
        {
            m_store = store;
        }

        public int GetVersion()
        {
            CheckOpen();
            return m_store.Version;
        }

        public void EngineInit(int clientVersion)
        {
            CheckOpen();
            if (clientVersion > m_store.Version)
            {
                throw new InvalidOperationException(string.Format("Client version {0} is newer than DbCapture server version {1}.", clientVersion, m_store.Version));
            }
            m_engineStarted = true;
        }

        /// <summary>
        /// Always refuses: this stand-in holds no licence and accepts none, so the values passed in
        /// are cleared and 0 is returned.
        /// </summary>
        public int LicenceValidation(ref string licenceNumber, ref string companyName, ref bool lineLevelEnabled, ref string msg)
        {
            CheckOpen();
            licenceNumber = "";
            companyName = "";
            lineLevelEnabled = false;
            msg = "DbCapture licence validation refused: this server stand-in holds no licence.";
            return 0;
        }

        public int SetLogonToken(string token)
        {
            CheckStarted();
            if (string.IsNullOrEmpty(token))
            {
                throw new InvalidOperationException("No DbLogin logon token was given.");
            }
            m_logonToken = token;
            return m_store.Permissions;
        }

        /// <summary>
        /// Lists the profiles as {name, display name}; the DbLogin form needs a logon token first.
        /// </summary>
        public List<string[]> GetProfiles(bool dbLogin)
        {
            CheckProfileAccess(dbLogin);
            return m_store.ListProfiles();
        }

        public string[] SelectProfileByName(bool dbLogin, string name)
        {
            CheckProfileAccess(dbLogin);
            string[] profile = m_store.GetProfile(name);
            if (profile == null)
            {
                throw new InvalidOperationException("DbCapture profile not found: " + name);
            }
            return profile;
        }

        public void CloseSession()
        {
            m_closed = true;
            m_engineStarted = false;
            m_logonToken = "";
        }

        private void CheckProfileAccess(bool dbLogin)
        {
            CheckStarted();
            if (dbLogin && m_logonToken == "")
            {
                throw new InvalidOperationException("No DbLogin logon token has been set for this session.");
            }
        }

        private void CheckStarted()
        {
            CheckOpen();
            if (!m_engineStarted)
            {
                throw new InvalidOperationException("The DbCapture engine has not been initialised.");
            }
        }

        private void CheckOpen()
        {
            if (m_closed)
            {
                throw new InvalidOperationException("The DbCapture session is closed.");
            }
        }
    }
}
