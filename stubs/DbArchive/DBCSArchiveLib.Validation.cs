// Stand-in for DbCSArchive.dll (see DBCSArchiveLib.cs). This part: checking field values against the field's
// type (TestFieldValidEx), and the server's lookup and validation of a tag buffer. A tag buffer is the table
// name on its first line, then "FIELD:value" lines. The result file, written one byte per character as the
// scanner reads it, holds the table name, then for a lookup the values of the matching rows ("FIELD:value",
// the values of one field on consecutive lines), then a form-feed line and "VALID:1" or "VALID:0:reason".
// UTF-8 text fields (type 15) travel as their UTF-8 bytes, one character each, both ways.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DBQuery.Common
{
    public static partial class DBCSArchiveLib
    {
        private static readonly Encoding s_bytes = Encoding.GetEncoding(28591);

        /// <summary>
        /// 1 when the value suits field n of the document type; 0 when not, with a heading line and
        /// "FIELD:reason" in the buffer (the field's display name when useDisplayNames is nonzero); -1 for an
        /// unknown type or field.
        /// </summary>
        public static int TestFieldValidEx(int documentType, int n, string fieldValue, int useDisplayNames, StringBuilder buffer)
        {
            XElement field = FieldOf(documentType, n);
            if (field == null)
            {
                Put(buffer, buffer.Capacity, "Unknown document type or field");
                return DBCS_API_ERROR_PARAM;
            }
            string problem = ArchiveStore.CheckValue(field, fieldValue ?? string.Empty);
            if (problem == null)
            {
                return DBCS_API_SUCCESS;
            }
            Put(buffer, buffer.Capacity, "The field value is not valid\r\n" + (useDisplayNames != 0 ? ArchiveStore.DisplayName(field) : ArchiveStore.Name(field)) + ":" + problem);
            return 0;
        }

        /// <summary>
        /// Looks the given values up in the table and writes the result file: 1, or -1 when not logged on, the
        /// table is unknown or the file cannot be written. The command code (5 from the scanner) is not told apart.
        /// </summary>
        public static int DbCSLookup(int server, string resultFileName, string tagBuffer, int cmd)
        {
            return ServerCheck(server, resultFileName, tagBuffer, true, false);
        }

        /// <summary>Checks the given values against the field types (and, when useAddDoc is nonzero, the right to
        /// add documents) and writes the result file: 1, or -1 as DbCSLookup.</summary>
        public static int DbCSServerValidate(int server, string resultFileName, string tagBuffer, int useAddDoc)
        {
            return ServerCheck(server, resultFileName, tagBuffer, false, useAddDoc != 0);
        }

        private static int ServerCheck(int server, string resultFileName, string tagBuffer, bool lookup, bool addDocument)
        {
            Connection connection = LoggedOn(server);
            string[] lines = (tagBuffer ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            XElement type = connection == null ? null : connection.Store.FindType(lines[0].Trim());
            if (type == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            List<XElement> fields = ArchiveStore.Fields(type);
            List<KeyValuePair<XElement, string>> given = new List<KeyValuePair<XElement, string>>();
            string problem = addDocument && (ArchiveStore.Int(type, "permissions") & 2) == 0 ? "No permission to add documents" : null;
            foreach (string line in lines.Skip(1).Where(line => line.Contains(":")))
            {
                string name = line.Substring(0, line.IndexOf(':'));
                XElement field = fields.FirstOrDefault(item => string.Equals(ArchiveStore.Name(item), name, StringComparison.OrdinalIgnoreCase));
                string value = line.Substring(name.Length + 1);
                if (field != null && ArchiveStore.Int(field, "type") == 15)
                {
                    value = Encoding.UTF8.GetString(s_bytes.GetBytes(value));
                }
                string fieldProblem = field == null ? "Unknown field" : ArchiveStore.CheckValue(field, value);
                if (fieldProblem != null && problem == null)
                {
                    problem = name + ": " + fieldProblem;
                }
                if (field != null && value.Length > 0)
                {
                    given.Add(new KeyValuePair<XElement, string>(field, value));
                }
            }

            StringBuilder result = new StringBuilder(ArchiveStore.Name(type) + "\r\n");
            if (lookup && problem == null)
            {
                List<XElement> matches = type.Elements("Row").Where(row => (string)row.Attribute("_deleted") != "1" &&
                    given.All(item => ArchiveStore.Compare(ArchiveStore.Value(row, item.Key), item.Value, ArchiveStore.Int(item.Key, "type")) == 0)).ToList();
                foreach (XElement field in fields)
                {
                    foreach (string value in matches.Select(row => ArchiveStore.Value(row, field)).Distinct())
                    {
                        result.Append(ArchiveStore.Name(field) + ":" + (ArchiveStore.Int(field, "type") == 15 ? s_bytes.GetString(Encoding.UTF8.GetBytes(value)) : value) + "\r\n");
                    }
                }
                problem = matches.Count == 0 ? "No matching entry" : null;
            }
            result.Append("\f\r\n" + (problem == null ? "VALID:1" : "VALID:0:" + problem) + "\r\n");
            try
            {
                File.WriteAllBytes(resultFileName, s_bytes.GetBytes(result.ToString()));
            }
            catch (Exception ex)
            {
                if (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
                {
                    return DBCS_API_ERROR_PARAM;
                }
                throw;
            }
            return DBCS_API_SUCCESS;
        }
    }
}
