// Stand-in for SyriRia.DbLoginIf, the client library of the DbLogin sign-in server (its protocol lives in a
// native library that can't be had). The "server" here is the XML file store of LoginStore.cs on this machine:
// ConnectToDbLoginServer accepts only names of this machine. Calls return 0 when done, 13 when the caller's
// buffer is too small (the length argument then holds the size needed), or one of the error codes below.
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SyriRia
{
    public static class DbLoginIf
    {
        private const int Ok = 0;
        private const int CommunicationError = 4;
        private const int BufferTooSmall = 13;
        private const int ParameterNotFound = 19;
        private const int BadUserOrPassword = 20;
        private const int BadSid = 21;
        private const int NotLoggedOn = 22;
        private const int TypeNotAllowed = 28;
        private const int MustChangePassword = 50;
        private const int AccountLocked = 51;

        // Allowed sign-in kinds, as GetAllowedConnectionTypes reports them.
        private const int WindowsToken = 4;
        private const int WindowsPassword = 8;
        private const int Internal = 16;

        private static bool s_connected;
        // The string form of the SID of this process's session, null when nobody is signed in.
        private static string s_sessionKey;

        public static void StartIF()
        {
            s_connected = false;
            s_sessionKey = null;
        }

        public static void StopIF()
        {
            s_connected = false;
            s_sessionKey = null;
        }

        /// <summary>Nonzero when connected. Only this machine is served, and the store must be readable.</summary>
        public static int ConnectToDbLoginServer(string server, string port)
        {
            int portNumber;
            string host = server.Trim().ToLowerInvariant();
            bool local = host == "localhost" || host == "." || host == "::1" || host.StartsWith("127.")
                || host == Environment.MachineName.ToLowerInvariant();
            if (!local || !int.TryParse(port, out portNumber) || LoginStore.Open() == null)
            {
                return 0;
            }
            s_connected = true;
            return 1;
        }

        public static int DisconnectFromDbLoginServer()
        {
            s_connected = false;
            return Ok;
        }

        /// <summary>Names the calling client; the values are not checked.</summary>
        public static int SetClientID(uint cal, uint key)
        {
            return s_connected ? Ok : CommunicationError;
        }

        public static int DbCSGetServerVer()
        {
            LoginStore store = LoginStore.Open();
            return store == null ? 0 : (int)store.Root.Attribute("version");
        }

        public static int GetAllowedConnectionTypes()
        {
            LoginStore store = LoginStore.Open();
            return store == null ? 0 : (int)store.Root.Attribute("allowedTypes");
        }

        public static int DbCSInternalLogon(string username, string password)
        {
            return Logon(Internal, username, password, true);
        }

        public static int DbCSADUPLogon(string username, string password)
        {
            return Logon(WindowsPassword, username, password, true);
        }

        /// <summary>Signs in the Windows user running this process, already known to the system.</summary>
        public static int DbCSADTokenLogon()
        {
            return Logon(WindowsToken, Environment.UserDomainName + "\\" + Environment.UserName, null, false);
        }

        /// <summary>Joins the open session whose SID string is given (as another program of the same user does).</summary>
        public static int DbCSSIDStrLogon(string sid)
        {
            if (!s_connected)
            {
                return CommunicationError;
            }
            LoginStore store = LoginStore.Open();
            if (store == null)
            {
                return CommunicationError;
            }
            if (store.Session(sid) == null)
            {
                return BadSid;
            }
            s_sessionKey = sid;
            return Ok;
        }

        public static int DbCSLogoff()
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            store.Session(s_sessionKey).Remove();
            store.Save();
            s_sessionKey = null;
            return Ok;
        }

        public static int DbCSIsGuestUser()
        {
            LoginStore store;
            XElement account;
            return Current(out store, out account) == Ok && LoginStore.Flag(account, "guest") ? 1 : 0;
        }

        public static int DbCSGetSID(ref int sidversion, ref int sidlength, ref int sid, int userDataLen)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            sidversion = 2;
            sidlength = s_sessionKey.Length;
            sid = (int)store.Session(s_sessionKey).Attribute("sid");
            return Ok;
        }

        public static int GetSIDStr(StringBuilder sid, int len)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            return ret != Ok ? ret : Give(s_sessionKey, sid, len);
        }

        /// <summary>The first buffer gets the account's sign-in name (read by the program as the user name),
        /// the others its first and middle names.</summary>
        public static int DbCSGetCurUserDetails(StringBuilder lastname, int n1, StringBuilder firstname, int n2, StringBuilder middlename, int n3)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret == Ok)
            {
                ret = Give((string)account.Attribute("name"), lastname, n1);
            }
            if (ret == Ok)
            {
                ret = Give((string)account.Attribute("firstName") ?? "", firstname, n2);
            }
            if (ret == Ok)
            {
                ret = Give((string)account.Attribute("middleName") ?? "", middlename, n3);
            }
            return ret;
        }

        public static int DbCSGetUserXML(string username, StringBuilder buffer, ref int len)
        {
            LoginStore store = Connected();
            if (store == null)
            {
                return CommunicationError;
            }
            XElement account = store.Account(username);
            if (account == null || account.Element("USER") == null)
            {
                return ParameterNotFound;
            }
            return Give(account.Element("USER").ToString(SaveOptions.DisableFormatting), buffer, ref len);
        }

        public static int DbCSGetUserAppSettingsXML(string username, string envname, string appname, StringBuilder buffer, ref int len)
        {
            LoginStore store = Connected();
            if (store == null)
            {
                return CommunicationError;
            }
            XElement app = AppData(store.Account(username), envname, appname, false);
            if (app == null)
            {
                return ParameterNotFound;
            }
            return Give(app.ToString(SaveOptions.DisableFormatting), buffer, ref len);
        }

        /// <summary>A field of the signed-in user's data in the current environment, under any application.</summary>
        public static int DbCSGetCurUserField(string name, StringBuilder field, int len)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            XElement env = LoginStore.Child(LoginStore.Child(account.Element("USER"), "USERDATA", false), CurrentEnvironment(store), false);
            XElement value = env == null ? null : env.Descendants().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            return value == null ? ParameterNotFound : Give(value.Value, field, len);
        }

        public static int DbCSGetCurUserFieldEx(string envname, string appname, string name, StringBuilder field, int len)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            XElement value = LoginStore.Child(AppData(account, envname, appname, false), name, false);
            return value == null ? ParameterNotFound : Give(value.Value, field, len);
        }

        /// <summary>Replaces one branch of the signed-in user's application data; a nonzero create makes missing nodes.</summary>
        public static int DbCSSetCurUserAppBranchXML(string envname, string appname, string branch, int create, string xml)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            XElement app = AppData(account, envname, appname, create != 0);
            if (app == null)
            {
                return ParameterNotFound;
            }
            XElement old = LoginStore.Child(app, branch, false);
            if (old != null)
            {
                old.Remove();
            }
            app.Add(XElement.Parse(xml));
            store.Save();
            return Ok;
        }

        /// <summary>The application's XML branch of an environment, whole (empty when none is stored yet).</summary>
        public static int DbCSGetEnvAppXML(string envname, string appname, StringBuilder buffer, ref int len)
        {
            LoginStore store = Connected();
            if (store == null)
            {
                return CommunicationError;
            }
            XElement env = store.Environment(envname);
            if (env == null)
            {
                return ParameterNotFound;
            }
            XElement app = env.Elements("Application").FirstOrDefault(a => string.Equals((string)a.Attribute("name"), appname, StringComparison.OrdinalIgnoreCase));
            XElement data = app == null ? null : app.Elements().FirstOrDefault();
            return Give(data == null ? "" : data.ToString(SaveOptions.DisableFormatting), buffer, ref len);
        }

        public static int DbCSSetEnvAppXML(string envname, string appname, string xml)
        {
            LoginStore store = Connected();
            if (store == null)
            {
                return CommunicationError;
            }
            XElement env = store.Environment(envname);
            if (env == null)
            {
                return ParameterNotFound;
            }
            XElement app = env.Elements("Application").FirstOrDefault(a => string.Equals((string)a.Attribute("name"), appname, StringComparison.OrdinalIgnoreCase));
            if (app == null)
            {
                app = new XElement("Application", new XAttribute("name", appname));
                env.Add(app);
            }
            app.ReplaceNodes(XElement.Parse(xml));
            store.Save();
            return Ok;
        }

        public static int DbCSGetCurEnvironment(StringBuilder buffer, ref int len)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            return ret != Ok ? ret : Give(CurrentEnvironment(store), buffer, ref len);
        }

        public static int DbCSSetCurEnvironment(string envname)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            XElement env = store.Environment(envname);
            if (env == null)
            {
                return ParameterNotFound;
            }
            store.Session(s_sessionKey).SetAttributeValue("environment", (string)env.Attribute("name"));
            store.Save();
            return Ok;
        }

        public static int DbCSGetCurUserDefaultEnvironment(StringBuilder buffer, ref int len)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            return ret != Ok ? ret : Give(DefaultEnvironment(store, account), buffer, ref len);
        }

        public static int DbCSSetCurUserDefaultEnvironment(string envname)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            XElement env = store.Environment(envname);
            if (env == null)
            {
                return ParameterNotFound;
            }
            account.SetAttributeValue("defaultEnvironment", (string)env.Attribute("name"));
            store.Save();
            return Ok;
        }

        /// <summary>The signed-in user's language in the environment; empty for the Windows default.</summary>
        public static int DbCSGetCurUserLanguage(string envname, StringBuilder buffer, ref int len)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            return ret != Ok ? ret : Give((string)Language(account, envname) ?? "", buffer, ref len);
        }

        /// <summary>Sets the signed-in user's language in the environment; empty goes back to the Windows default.</summary>
        public static int DbCSSetCurUserLanguage(string envname, string language)
        {
            LoginStore store;
            XElement account;
            int ret = Current(out store, out account);
            if (ret != Ok)
            {
                return ret;
            }
            XElement old = Language(account, envname);
            if (old != null)
            {
                old.Remove();
            }
            if (!string.IsNullOrEmpty(language))
            {
                account.AddFirst(new XElement("Language", new XAttribute("environment", envname), language));
            }
            store.Save();
            return Ok;
        }

        /// <summary>Changes an account's password, given the old one; clears its must-change flag.</summary>
        public static int DbCSChangePassword(string username, string oldPassword, string newPassword)
        {
            LoginStore store = Connected();
            if (store == null)
            {
                return CommunicationError;
            }
            XElement account = store.Account(username);
            if (account == null || (string)account.Attribute("password") != oldPassword)
            {
                return BadUserOrPassword;
            }
            account.SetAttributeValue("password", newPassword);
            account.SetAttributeValue("mustChange", "0");
            store.Save();
            return Ok;
        }

        /// <summary>Host name of the environment's server for the application and role, with its port; empty when none.</summary>
        public static string FindServer(string envname, string appname, string role, ref int port)
        {
            LoginStore store = Connected();
            XElement env = store == null ? null : store.Environment(envname);
            if (env == null)
            {
                return "";
            }
            XElement server = env.Elements("Server").FirstOrDefault(s =>
                string.Equals((string)s.Attribute("app"), appname, StringComparison.OrdinalIgnoreCase) &&
                string.Equals((string)s.Attribute("role"), role, StringComparison.OrdinalIgnoreCase));
            if (server == null)
            {
                return "";
            }
            port = (int)server.Attribute("port");
            return (string)server.Attribute("host");
        }

        public static string ConvertErrorToString(int error)
        {
            switch (error)
            {
                case Ok: return "Success";
                case CommunicationError: return "Not connected to the DbLogin server";
                case BufferTooSmall: return "The buffer is too small for the data";
                case ParameterNotFound: return "The requested user, environment or data was not found";
                case BadUserOrPassword: return "Unknown user name or wrong password";
                case BadSid: return "The session is not open";
                case NotLoggedOn: return "Nobody is signed in";
                case TypeNotAllowed: return "This kind of sign-in is not allowed";
                case MustChangePassword: return "The password must be changed";
                case AccountLocked: return "The account is locked";
                default: return "DbLogin error " + error;
            }
        }

        /// <summary>The text's UTF-8 bytes, one character each (for byte-wise channels).</summary>
        public static string ToUTF8(string text)
        {
            return new string(Encoding.UTF8.GetBytes(text ?? "").Select(b => (char)b).ToArray());
        }

        /// <summary>Undoes ToUTF8.</summary>
        public static string DeUTF8(string text)
        {
            return Encoding.UTF8.GetString((text ?? "").Select(c => (byte)c).ToArray());
        }

        private static int Logon(int kind, string username, string password, bool checkPassword)
        {
            LoginStore store = Connected();
            if (store == null)
            {
                return CommunicationError;
            }
            if (((int)store.Root.Attribute("allowedTypes") & kind) == 0)
            {
                return TypeNotAllowed;
            }
            XElement account = store.Account(username);
            if (account == null || (checkPassword && (string)account.Attribute("password") != password))
            {
                return BadUserOrPassword;
            }
            if (LoginStore.Flag(account, "locked"))
            {
                return AccountLocked;
            }
            int sid = (int)store.Root.Attribute("nextSid");
            store.Root.SetAttributeValue("nextSid", sid + 1);
            string key = sid + "-" + Guid.NewGuid().ToString("N").Substring(0, 16);
            store.Root.Add(new XElement("Session", new XAttribute("sid", sid), new XAttribute("key", key),
                new XAttribute("user", (string)account.Attribute("name")), new XAttribute("environment", DefaultEnvironment(store, account))));
            store.Save();
            s_sessionKey = key;
            // The session is open either way; with the flag set the user is asked to change the password first.
            return LoginStore.Flag(account, "mustChange") ? MustChangePassword : Ok;
        }

        private static LoginStore Connected()
        {
            return s_connected ? LoginStore.Open() : null;
        }

        private static int Current(out LoginStore store, out XElement account)
        {
            account = null;
            store = Connected();
            if (store == null)
            {
                return CommunicationError;
            }
            XElement session = s_sessionKey == null ? null : store.Session(s_sessionKey);
            if (session == null)
            {
                return NotLoggedOn;
            }
            account = store.Account((string)session.Attribute("user"));
            return account == null ? NotLoggedOn : Ok;
        }

        private static string CurrentEnvironment(LoginStore store)
        {
            return (string)store.Session(s_sessionKey).Attribute("environment");
        }

        private static string DefaultEnvironment(LoginStore store, XElement account)
        {
            return (string)account.Attribute("defaultEnvironment") ?? (string)store.Root.Attribute("defaultEnvironment");
        }

        private static XElement Language(XElement account, string envname)
        {
            return account.Elements("Language").FirstOrDefault(l => string.Equals((string)l.Attribute("environment"), envname, StringComparison.OrdinalIgnoreCase));
        }

        private static XElement AppData(XElement account, string envname, string appname, bool create)
        {
            XElement userData = LoginStore.Child(account == null ? null : account.Element("USER"), "USERDATA", create);
            return LoginStore.Child(LoginStore.Child(userData, envname, create), appname, create);
        }

        // Copies a value into a caller's buffer of fixed size.
        private static int Give(string value, StringBuilder buffer, int len)
        {
            if (value.Length + 1 > len)
            {
                return BufferTooSmall;
            }
            buffer.Length = 0;
            buffer.Append(value);
            return Ok;
        }

        // Copies a value into a caller's buffer; len gives its size and gets the size used, or needed.
        private static int Give(string value, StringBuilder buffer, ref int len)
        {
            if (value.Length + 1 > len)
            {
                len = value.Length + 1;
                return BufferTooSmall;
            }
            buffer.Length = 0;
            buffer.Append(value);
            len = value.Length;
            return Ok;
        }
    }
}
