// Stand-in for the DbCapture server's data: the capture profiles it serves and the folder where
// uploaded documents land. The store folder comes from the DBCAPTURE_STORE environment variable,
// else the "DbCaptureStore" app setting, else the DbCaptureStore folder next to this assembly.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DbCapCommon
{
    internal class CaptureStore
    {
        private readonly XElement m_root;

        public string Folder { get; private set; }

        public string UploadFolder
        {
            get { return Path.Combine(Folder, "Upload"); }
        }

        public int Version
        {
            get { return (int)m_root.Attribute("version"); }
        }

        public int Permissions
        {
            get { return (int?)m_root.Attribute("permissions") ?? 0; }
        }

        private CaptureStore(string folder)
        {
            string file = Path.Combine(folder, "Profiles.xml");
            if (!File.Exists(file))
            {
                throw new InvalidOperationException("No DbCapture profile store at " + file);
            }

            Folder = folder;
            m_root = XDocument.Load(file).Root;
        }

        public static CaptureStore Open()
        {
            string folder = Environment.GetEnvironmentVariable("DBCAPTURE_STORE");
            if (string.IsNullOrEmpty(folder))
            {
                folder = ConfigurationManager.AppSettings["DbCaptureStore"];
            }
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetDirectoryName(typeof(CaptureStore).Assembly.Location), "DbCaptureStore");
            }

            return new CaptureStore(folder);
        }

        public List<string[]> ListProfiles()
        {
            List<string[]> list = new List<string[]>();
            foreach (XElement profile in m_root.Elements("Profile"))
            {
                list.Add(new string[] { (string)profile.Attribute("name"), (string)profile.Attribute("display") });
            }
            return list;
        }

        /// <summary>
        /// The profile as one flat array: name, display, field count, per field name, display,
        /// location, type, hidden, then state count and per state state, to-be-checked and on-hold
        /// messages. Null when the store has no profile of that name.
        /// </summary>
        public string[] GetProfile(string name)
        {
            XElement profile = FindProfile(name);
            if (profile == null)
            {
                return null;
            }

            List<string> data = new List<string>();
            data.Add((string)profile.Attribute("name"));
            data.Add((string)profile.Attribute("display"));
            data.Add(profile.Elements("Field").Count().ToString());
            foreach (XElement field in profile.Elements("Field"))
            {
                foreach (string attribute in new string[] { "name", "display", "location", "type", "hidden" })
                {
                    data.Add((string)field.Attribute(attribute) ?? "");
                }
            }
            data.Add(profile.Elements("State").Count().ToString());
            foreach (XElement state in profile.Elements("State"))
            {
                foreach (string attribute in new string[] { "state", "tbc", "onhold" })
                {
                    data.Add((string)state.Attribute(attribute) ?? "");
                }
            }
            return data.ToArray();
        }

        /// <summary>
        /// The field names of a profile, or null when the store has no profile of that name.
        /// </summary>
        public List<string> FieldNames(string profileName)
        {
            XElement profile = FindProfile(profileName);
            if (profile == null)
            {
                return null;
            }

            List<string> names = new List<string>();
            foreach (XElement field in profile.Elements("Field"))
            {
                names.Add((string)field.Attribute("name"));
            }
            return names;
        }

        private XElement FindProfile(string name)
        {
            foreach (XElement profile in m_root.Elements("Profile"))
            {
                if ((string)profile.Attribute("name") == name)
                {
                    return profile;
                }
            }
            return null;
        }
    }
}
