// Stand-in for the DbArchive server's data: one XML catalogue (Archive.xml) of users, MIME types, BLOBs and
// document types with their fields and rows, beside the stored BLOB files, the server definition files
// (Definitions/<table>.def) and the outbox where mail and fax requests land (Outbox/). The store folder comes
// from the DBARCHIVE_STORE environment variable, else the "DbArchiveStore" app setting, else the
// DbArchiveStore folder next to this assembly. Dates are kept as dd/MM/yyyy, times as HH:mm:ss.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

// The import tool stand-in (dbcsblob/) stores documents through this store.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("dbcsblob")]

namespace DBQuery.Common
{
    internal class ArchiveStore
    {
        private static readonly Dictionary<string, ArchiveStore> s_open = new Dictionary<string, ArchiveStore>();

        // Smallest and largest values of the whole-number field types FT_INTEGER (1) to FT_DWORD (7).
        private static readonly long[] s_min = { 0, int.MinValue, int.MinValue, short.MinValue, sbyte.MinValue, 0, 0, 0 };
        private static readonly long[] s_max = { 0, int.MaxValue, int.MaxValue, short.MaxValue, sbyte.MaxValue, byte.MaxValue, ushort.MaxValue, uint.MaxValue };

        private static readonly string[] s_dateFormats = { "dd/MM/yyyy", "d/M/yyyy" };

        public string Folder { get; private set; }

        public XElement Root { get; private set; }

        public int Version
        {
            get { return (int)Root.Attribute("version"); }
        }

        public int Port
        {
            get { return (int?)Root.Attribute("port") ?? 31417; }
        }

        public int MaxSessions
        {
            get { return (int?)Root.Attribute("maxSessions") ?? int.MaxValue; }
        }

        public string MailFrom
        {
            get { return (string)Root.Attribute("mailFrom"); }
        }

        public string Outbox
        {
            get { return Directory.CreateDirectory(Path.Combine(Folder, "Outbox")).FullName; }
        }

        public List<XElement> DocumentTypes
        {
            get { return Root.Elements("DocumentType").ToList(); }
        }

        /// <summary>The store named by the settings (one shared instance per folder), or null when it has no catalogue.</summary>
        public static ArchiveStore Open()
        {
            string folder = Environment.GetEnvironmentVariable("DBARCHIVE_STORE");
            if (string.IsNullOrEmpty(folder))
            {
                folder = ConfigurationManager.AppSettings["DbArchiveStore"];
            }
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetDirectoryName(typeof(ArchiveStore).Assembly.Location), "DbArchiveStore");
            }
            folder = Path.GetFullPath(folder);

            ArchiveStore store;
            if (!s_open.TryGetValue(folder, out store))
            {
                string file = Path.Combine(folder, "Archive.xml");
                if (!File.Exists(file))
                {
                    return null;
                }
                store = new ArchiveStore { Folder = folder, Root = XDocument.Load(file).Root };
                s_open[folder] = store;
            }
            return store;
        }

        public void Save()
        {
            Root.Document.Save(Path.Combine(Folder, "Archive.xml"));
        }

        public XElement FindType(string name)
        {
            return Root.Elements("DocumentType").FirstOrDefault(type => (string)type.Attribute("name") == name);
        }

        public XElement FindBlob(int id)
        {
            return Root.Elements("Blob").FirstOrDefault(blob => (int)blob.Attribute("id") == id);
        }

        /// <summary>Full paths of a BLOB's files: its Page entries when it is a container, else its one file.</summary>
        public List<string> BlobFiles(XElement blob)
        {
            List<string> files = blob.Elements("Page").Select(page => (string)page.Attribute("file")).ToList();
            if (files.Count == 0)
            {
                files.Add((string)blob.Attribute("file"));
            }
            return files.Select(file => Path.Combine(Folder, file)).ToList();
        }

        public static List<XElement> Fields(XElement type)
        {
            return type.Elements("Field").ToList();
        }

        public static string Name(XElement element)
        {
            return (string)element.Attribute("name");
        }

        public static string DisplayName(XElement element)
        {
            return (string)element.Attribute("display") ?? Name(element);
        }

        public static int Int(XElement element, string attribute)
        {
            return (int?)element.Attribute(attribute) ?? 0;
        }

        public static string Value(XElement row, XElement field)
        {
            return (string)row.Attribute(Name(field)) ?? string.Empty;
        }

        /// <summary>
        /// Compares a stored value with a query value the way the field's type orders them: numbers by value,
        /// dates and times by time, text without regard to case. Null when either is not of the field's type.
        /// </summary>
        public static int? Compare(string value, string query, int fieldType)
        {
            if ((fieldType >= 1 && fieldType <= 8) || fieldType == 13)
            {
                double a, b;
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out a) &&
                    double.TryParse(query, NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                {
                    return a.CompareTo(b);
                }
                return null;
            }
            if (fieldType == 10)
            {
                DateTime a, b;
                if (TryDate(value, out a) && TryDate(query, out b))
                {
                    return a.CompareTo(b);
                }
                return null;
            }
            if (fieldType == 11)
            {
                TimeSpan a, b;
                if (TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out a) && TimeSpan.TryParse(query, CultureInfo.InvariantCulture, out b))
                {
                    return a.CompareTo(b);
                }
                return null;
            }
            return string.Compare(value, query, StringComparison.OrdinalIgnoreCase);
        }

        public static bool TryDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text, s_dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        /// <summary>
        /// Why the value does not suit the field (its type, its length attribute and its required flag), or
        /// null when it does. An empty value suits any field that is not required.
        /// </summary>
        public static string CheckValue(XElement field, string value)
        {
            int type = Int(field, "type");
            if (value.Length == 0)
            {
                return (Int(field, "flags") & 4) != 0 ? "Value is required" : null;
            }
            if (type >= 1 && type <= 7)
            {
                long number;
                if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    return "Value is not a whole number";
                }
                if (number < s_min[type] || number > s_max[type])
                {
                    return "Value is out of range";
                }
            }
            double real;
            if ((type == 8 || type == 13) && !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            {
                return "Value is not a number";
            }
            DateTime date;
            if (type == 10 && !TryDate(value, out date))
            {
                return "Value is not a valid date";
            }
            TimeSpan time;
            if (type == 11 && !TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out time))
            {
                return "Value is not a valid time";
            }
            int blob;
            if (type == 12 && !int.TryParse(value, out blob))
            {
                return "Value is not a BLOB number";
            }
            if (type == 15)
            {
                try
                {
                    new UTF8Encoding(false, true).GetString(Encoding.Default.GetBytes(value));
                }
                catch (ArgumentException)
                {
                    return "Value is not valid UTF-8";
                }
            }
            int length = Int(field, "length");
            if (length > 0 && value.Length > length)
            {
                return "Value is too long";
            }
            return null;
        }
    }
}
