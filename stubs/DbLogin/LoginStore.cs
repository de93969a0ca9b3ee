// Stand-in for the DbLogin server's data: accounts, environments and their servers and application XML,
// and the open sessions, kept in one XML file (DbLogin.xml). The store folder comes from the DBLOGIN_STORE
// environment variable, else the "DbLoginStore" app setting, else the DbLoginStore folder next to this assembly.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SyriRia
{
    internal class LoginStore
    {
        private readonly string m_file;

        public XElement Root { get; private set; }

        private LoginStore(string file)
        {
            m_file = file;
            Root = XDocument.Load(file).Root;
        }

        public static string FileName
        {
            get
            {
                string folder = System.Environment.GetEnvironmentVariable("DBLOGIN_STORE");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = ConfigurationManager.AppSettings["DbLoginStore"];
                }
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Path.GetDirectoryName(typeof(LoginStore).Assembly.Location), "DbLoginStore");
                }
                return Path.Combine(folder, "DbLogin.xml");
            }
        }

        /// <summary>Reads the store afresh, so changes made by another process are seen; null when it cannot be read.</summary>
        public static LoginStore Open()
        {
            try
            {
                return new LoginStore(FileName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void Save()
        {
            Root.Document.Save(m_file);
        }

        public XElement Account(string name)
        {
            return Root.Elements("Account").FirstOrDefault(a => string.Equals((string)a.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
        }

        public XElement Environment(string name)
        {
            return Root.Elements("Environment").FirstOrDefault(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
        }

        public XElement Session(string key)
        {
            return Root.Elements("Session").FirstOrDefault(s => (string)s.Attribute("key") == key);
        }

        /// <summary>The child element of the given name, ignoring case; created when asked and missing.</summary>
        public static XElement Child(XElement parent, string name, bool create)
        {
            if (parent == null)
            {
                return null;
            }
            XElement child = parent.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            if (child == null && create)
            {
                child = new XElement(name);
                parent.Add(child);
            }
            return child;
        }

        public static bool Flag(XElement account, string name)
        {
            return (string)account.Attribute(name) == "1";
        }
    }
}
