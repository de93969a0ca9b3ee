// Stand-in for the DbCapture server's .NET Remoting class factory ("DbCaptureClientURI"): it opens
// a client session over the CaptureStore of the process that hosts it.
using System;
using DbShared;
using DbCapCommon;

namespace DbCapRemote
{
    public class DbCapClassFactoryDef : MarshalByRefObject
    {
        /// <summary>
        /// Returns the session object that ClientIf works on, or null with the reason in msg.
        /// </summary>
        public object CreateClientInteractive(ref string msg)
        {
            try
            {
                return new CaptureClient(CaptureStore.Open());
            }
            catch (Exception ex)
            {
                msg = Globals.FormattedErrorMessage(ex);
                return null;
            }
        }
    }
}
