// Stand-in for DbCSArchive.dll, the client library of the DbArchive server, and for DBCSArchiveLib, the class
// that declares its functions. The server here is the store of ArchiveStore.cs on this machine: a connection
// opens the store when the port is the one the store names. Every handle (connection, document type, search,
// row buffer, container entry) is a number from one table; BLOB handles are the BLOB numbers kept in the rows.
// Calls return DBCS_API_SUCCESS (1) or a handle when done, and 0 or a negative DBCS_API_ERROR_* code when not,
// as each function says. This part: connecting, logging on and off, server version, dates and buffers.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DBQuery.Common
{
    public static partial class DBCSArchiveLib
    {
        private const int DBCS_API_SUCCESS = 1;
        private const int DBCS_API_ERROR_PARAM = -1;
        private const int DBCS_API_ERROR_RESOURCES = -2;

        // Logon failure reasons, as ConstantData.LC_*.
        private const int LC_INVALID_USERNAME = 1;
        private const int LC_MAX_USERS_LOGGED_ON = 2;
        private const int LC_INVALID_ACCESS_LEVEL = 5;
        private const int LC_INVALID_ARGS = 6;
        private const int LC_COMMS_ERROR = 7;

        private static readonly Dictionary<int, object> s_handles = new Dictionary<int, object>();
        private static int s_nextHandle = 0x100000;

        private class Connection
        {
            public ArchiveStore Store;
            public XElement User;
            public int Token;
            // BLOBs converted by DbCSConvertBLOB for this connection: the handle, the new type and content.
            public Dictionary<int, KeyValuePair<int, byte[]>> Converted = new Dictionary<int, KeyValuePair<int, byte[]>>();
        }

        private static int Add(object item)
        {
            int handle = s_nextHandle++;
            s_handles[handle] = item;
            return handle;
        }

        private static T Get<T>(int handle) where T : class
        {
            object item;
            return s_handles.TryGetValue(handle, out item) ? item as T : null;
        }

        private static Connection LoggedOn(int server)
        {
            Connection connection = Get<Connection>(server);
            return connection != null && connection.User != null ? connection : null;
        }

        /// <summary>Copies text into the caller's buffer of the given capacity (one place kept for the
        /// terminating zero) and returns the number of characters copied.</summary>
        private static int Put(StringBuilder buffer, int capacity, string text)
        {
            if (text.Length >= capacity)
            {
                text = text.Substring(0, Math.Max(capacity - 1, 0));
            }
            buffer.Length = 0;
            buffer.Append(text);
            return text.Length;
        }

        private static int Fail(StringBuilder error, string message)
        {
            if (error != null)
            {
                error.Length = 0;
                error.Append(message);
            }
            return DBCS_API_ERROR_PARAM;
        }

        /// <summary>A connection handle, or 0 when no store is set up or the port is not the store's.</summary>
        public static int DbCSConnect(string serverName, int port)
        {
            ArchiveStore store = ArchiveStore.Open();
            if (store == null || string.IsNullOrEmpty(serverName) || port != store.Port)
            {
                return 0;
            }
            return Add(new Connection { Store = store });
        }

        public static int DbCSDisconnect(int server)
        {
            if (Get<Connection>(server) == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            s_handles.Remove(server);
            return DBCS_API_SUCCESS;
        }

        public static int DbCSServerVersion(int server)
        {
            Connection connection = Get<Connection>(server);
            return connection == null ? 0 : connection.Store.Version;
        }

        /// <summary>The session token, or 0 with failReason set to one of ConstantData.LC_*.</summary>
        public static int DbCSLogon(int server, string username, string password, ref int failReason)
        {
            return Logon(server, string.IsNullOrEmpty(username) || password == null ? null : (Func<XElement, bool>)(user =>
                string.Equals(ArchiveStore.Name(user), username, StringComparison.OrdinalIgnoreCase) && (string)user.Attribute("password") == password), ref failReason);
        }

        /// <summary>As DbCSLogon, for the user the sign-in server's session SID names: the user's sid attribute, or
        /// the user whose login attribute names the account of that open session in the DbLogin stand-in's store.</summary>
        public static int DbCSSIDLogon(int server, string sid, ref int failReason)
        {
            string account = LoginSessionAccount(sid);
            return Logon(server, string.IsNullOrEmpty(sid) ? null : (Func<XElement, bool>)(user => (string)user.Attribute("sid") == sid
                || (account != null && string.Equals((string)user.Attribute("login"), account, StringComparison.OrdinalIgnoreCase))), ref failReason);
        }

        /// <summary>The account of the open session with this key in the DbLogin stand-in's store (DbLogin.xml in the
        /// folder named by DBLOGIN_STORE, else the DbLoginStore app setting, else DbLoginStore beside this assembly), or null.</summary>
        private static string LoginSessionAccount(string key)
        {
            string folder = Environment.GetEnvironmentVariable("DBLOGIN_STORE");
            if (string.IsNullOrEmpty(folder))
            {
                folder = ConfigurationManager.AppSettings["DbLoginStore"];
            }
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetDirectoryName(typeof(DBCSArchiveLib).Assembly.Location), "DbLoginStore");
            }
            string file = Path.Combine(folder, "DbLogin.xml");
            if (string.IsNullOrEmpty(key) || !File.Exists(file))
            {
                return null;
            }
            XElement session = XDocument.Load(file).Root.Elements("Session").FirstOrDefault(s => (string)s.Attribute("key") == key);
            return session == null ? null : (string)session.Attribute("user");
        }

        private static int Logon(int server, Func<XElement, bool> match, ref int failReason)
        {
            Connection connection = Get<Connection>(server);
            if (connection == null)
            {
                failReason = LC_COMMS_ERROR;
                return 0;
            }
            if (match == null)
            {
                failReason = LC_INVALID_ARGS;
                return 0;
            }
            XElement user = connection.Store.Root.Elements("User").FirstOrDefault(match);
            if (user == null)
            {
                failReason = LC_INVALID_USERNAME;
                return 0;
            }
            if (ArchiveStore.Int(user, "access") == 0)
            {
                failReason = LC_INVALID_ACCESS_LEVEL;
                return 0;
            }
            int sessions = s_handles.Values.OfType<Connection>().Count(other => other.Store == connection.Store && other.User != null && other != connection);
            if (sessions >= connection.Store.MaxSessions)
            {
                failReason = LC_MAX_USERS_LOGGED_ON;
                return 0;
            }
            connection.User = user;
            connection.Token = s_nextHandle++;
            s_cachedServer = server;
            failReason = 0;
            return connection.Token;
        }

        public static int DbCSLogoff(int server)
        {
            Connection connection = LoggedOn(server);
            if (connection == null)
            {
                return 0;
            }
            connection.User = null;
            return DBCS_API_SUCCESS;
        }

        /// <summary>The archive's day number of a date (days since 30 December 1899), or -1 for no such date.</summary>
        public static int DbCSGetDirectDate(int day, int month, int year)
        {
            DateTime date;
            if (!DateTime.TryParseExact(string.Format("{0:D2}/{1:D2}/{2:D4}", day, month, year), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return DBCS_API_ERROR_PARAM;
            }
            return (int)date.ToOADate();
        }

        /// <summary>Frees a row buffer (from DbCSGetSearchRows, DbCSGetLinks or DbCSCreateBuffer).</summary>
        public static void DbCSFreeBuffer(int buffer)
        {
            if (Get<RowBuffer>(buffer) != null)
            {
                s_handles.Remove(buffer);
            }
        }

        /// <summary>Sets up an empty row buffer under the given handle when the handle is free.</summary>
        public static void DbCSCreateBuffer(int buffer)
        {
            if (!s_handles.ContainsKey(buffer))
            {
                s_handles[buffer] = new RowBuffer { Rows = new List<XElement>() };
            }
        }
    }
}
