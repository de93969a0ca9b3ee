// Stand-in for the DbCapture WCF client connection (TCP, HTTP or HTTPS). The stand-in server runs
// on this machine only: a server name other than this machine is refused, and a connection opens
// a session and a file transfer channel over the CaptureStore.
using System;
using System.Net;
using DbCapRemote;
using DbShared;

namespace DbCapCommon
{
    public class wcfClientService
    {
        private CaptureClient m_client;
        private CaptureFileTransfer m_fileTransfer;

        public bool ConnectWcf(string server, ref object remoteClient, ref object fileTransfer, int port, ref int version, ref string msg)
        {
            return Connect("net.tcp", server, ref remoteClient, ref fileTransfer, port, ref version, ref msg);
        }

        public bool ConnectWcfHttp(string server, ref object remoteClient, ref object fileTransfer, int port, ref int version, ref string msg)
        {
            return Connect("http", server, ref remoteClient, ref fileTransfer, port, ref version, ref msg);
        }

        public bool ConnectWcfHttps(string server, ref object remoteClient, ref object fileTransfer, int port, ref int version, ref string msg)
        {
            return Connect("https", server, ref remoteClient, ref fileTransfer, port, ref version, ref msg);
        }

        public void Close()
        {
            if (m_client != null)
            {
                m_client.CloseSession();
            }
            if (m_fileTransfer != null)
            {
                m_fileTransfer.Close();
            }
        }

        private bool Connect(string scheme, string server, ref object remoteClient, ref object fileTransfer, int port, ref int version, ref string msg)
        {
            IPAddress address;
            if (!string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                && !(IPAddress.TryParse(server, out address) && IPAddress.IsLoopback(address)))
            {
                msg = string.Format("DbCapture server {0}://{1}:{2} cannot be reached: the stand-in server runs on this machine only.", scheme, server, port);
                return false;
            }

            try
            {
                CaptureStore store = CaptureStore.Open();
                m_client = new CaptureClient(store);
                m_fileTransfer = new CaptureFileTransfer(store);
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return false;
            }

            remoteClient = m_client;
            fileTransfer = m_fileTransfer;
            version = m_client.GetVersion();
            return true;
        }
    }
}
