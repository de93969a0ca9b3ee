// Stand-in for DbCSArchive.dll (see DBCSArchiveLib.cs). This part: search requests, searches on a document
// type (field conditions, full text, or both), fetching result rows into row buffers and reading their fields.
// A search request is the caller's byte array: an Int32 byte count, then one UTF-8 line per condition,
// "field index TAB operator TAB value". Operators are ConstantData.SO_* (EQ NE LT LE GT GE BEGINS NOTBEGINS
// CONTAINS NOTCONTAINS); whole-number and floating-point conditions test for equality.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DBQuery.Common
{
    public static partial class DBCSArchiveLib
    {
        private static readonly string[] s_operators = { "EQ", "NE", "LT", "LE", "GT", "GE", "BEGINS", "NOTBEGINS", "CONTAINS", "NOTCONTAINS" };

        private class SearchSet
        {
            public Connection Connection;
            public XElement Type;
            public List<XElement> Rows;
        }

        private class RowBuffer
        {
            public XElement Type;
            public List<XElement> Rows;
        }

        private static int RequestLength(byte[] request)
        {
            if (request == null || request.Length < 4)
            {
                return -1;
            }
            int used = BitConverter.ToInt32(request, 0);
            return used >= 0 && used <= request.Length - 4 ? used : -1;
        }

        public static void DbCSInitSearchRequestOperation(byte[] request)
        {
            if (request != null && request.Length >= 4)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(0), 0, request, 0, 4);
            }
        }

        /// <summary>Adds a text condition, enlarging the request when it is full. DBCS_API_ERROR_PARAM for an
        /// unknown type handle, field index or operator, or a request not initialized.</summary>
        public static int DbCSAddStringSearchRequestOperation(int documentType, ref byte[] request, int fieldIndex, string searchOperator, string value)
        {
            if (FieldOf(documentType, fieldIndex) == null || !s_operators.Contains(searchOperator))
            {
                return DBCS_API_ERROR_PARAM;
            }
            return AddCondition(ref request, fieldIndex, searchOperator, value, true);
        }

        /// <summary>Adds an equality condition on a whole-number field; DBCS_API_ERROR_RESOURCES when the request is full.</summary>
        public static int DbCSAddIntSearchRequestOperation(int documentType, byte[] request, int fieldIndex, int fieldType, int value)
        {
            return AddTypedCondition(documentType, request, fieldIndex, fieldType, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Adds an equality condition on a floating-point field; DBCS_API_ERROR_RESOURCES when the request is full.</summary>
        public static int DbCSAddFloatSearchRequestOperation(int documentType, byte[] request, int fieldIndex, int fieldType, double value)
        {
            return AddTypedCondition(documentType, request, fieldIndex, fieldType, value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static int AddTypedCondition(int documentType, byte[] request, int fieldIndex, int fieldType, string value)
        {
            XElement field = FieldOf(documentType, fieldIndex);
            if (field == null || ArchiveStore.Int(field, "type") != fieldType)
            {
                return DBCS_API_ERROR_PARAM;
            }
            return AddCondition(ref request, fieldIndex, "EQ", value, false);
        }

        private static int AddCondition(ref byte[] request, int fieldIndex, string searchOperator, string value, bool mayGrow)
        {
            int used = RequestLength(request);
            if (used < 0)
            {
                return DBCS_API_ERROR_PARAM;
            }
            byte[] line = Encoding.UTF8.GetBytes(fieldIndex + "\t" + searchOperator + "\t" + value + "\n");
            if (4 + used + line.Length > request.Length)
            {
                if (!mayGrow)
                {
                    return DBCS_API_ERROR_RESOURCES;
                }
                Array.Resize(ref request, 4 + used + line.Length);
            }
            Buffer.BlockCopy(line, 0, request, 4 + used, line.Length);
            Buffer.BlockCopy(BitConverter.GetBytes(used + line.Length), 0, request, 0, 4);
            return DBCS_API_SUCCESS;
        }

        public static int DbCSCreateSearch(int server, string tableName, byte[] request)
        {
            return CreateSearch(server, tableName, request, null);
        }

        /// <summary>A search of the rows holding every word of the text, in a field or in a text BLOB.</summary>
        public static int DbCSCreateFTSSearch(int server, string tableName, string ftsQuery)
        {
            return CreateSearch(server, tableName, null, ftsQuery);
        }

        public static int DbCSCreateCompoundSearch(int server, string tableName, string ftsQuery, byte[] request)
        {
            return CreateSearch(server, tableName, request, ftsQuery);
        }

        /// <summary>A search handle, or 0 when not logged on, the table is unknown or may not be viewed, or the
        /// request is not initialized. A null request sets no field condition.</summary>
        private static int CreateSearch(int server, string tableName, byte[] request, string ftsQuery)
        {
            Connection connection = LoggedOn(server);
            XElement type = connection == null ? null : connection.Store.FindType(tableName);
            if (type == null || (ArchiveStore.Int(type, "permissions") & 1) == 0)
            {
                return 0;
            }
            List<XElement> fields = ArchiveStore.Fields(type);
            List<string[]> conditions = new List<string[]>();
            if (request != null)
            {
                int used = RequestLength(request);
                if (used < 0)
                {
                    return 0;
                }
                conditions = Encoding.UTF8.GetString(request, 4, used).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Split(new[] { '\t' }, 3)).ToList();
                // A condition built on a field of another, wider type names no field here.
                if (conditions.Any(condition => int.Parse(condition[0]) >= fields.Count))
                {
                    return 0;
                }
            }
            string[] words = (ftsQuery ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            List<XElement> rows = type.Elements("Row").Where(row =>
                conditions.All(condition => Matches(row, fields[int.Parse(condition[0])], condition[1], condition[2])) &&
                (words.Length == 0 || ContainsWords(connection.Store, row, fields, words))).ToList();
            return Add(new SearchSet { Connection = connection, Type = type, Rows = rows });
        }

        private static bool Matches(XElement row, XElement field, string searchOperator, string query)
        {
            string value = ArchiveStore.Value(row, field);
            switch (searchOperator)
            {
                case "BEGINS": return value.StartsWith(query, StringComparison.OrdinalIgnoreCase);
                case "NOTBEGINS": return !value.StartsWith(query, StringComparison.OrdinalIgnoreCase);
                case "CONTAINS": return value.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
                case "NOTCONTAINS": return value.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0;
            }
            int? order = ArchiveStore.Compare(value, query, ArchiveStore.Int(field, "type"));
            if (order == null)
            {
                return searchOperator == "NE";
            }
            switch (searchOperator)
            {
                case "EQ": return order == 0;
                case "NE": return order != 0;
                case "LT": return order < 0;
                case "LE": return order <= 0;
                case "GT": return order > 0;
                default: return order >= 0;
            }
        }

        private static bool ContainsWords(ArchiveStore store, XElement row, List<XElement> fields, string[] words)
        {
            StringBuilder text = new StringBuilder();
            foreach (XElement field in fields)
            {
                string value = ArchiveStore.Value(row, field);
                text.AppendLine(value);
                int id;
                XElement blob = ArchiveStore.Int(field, "type") == 12 && int.TryParse(value, out id) ? store.FindBlob(id) : null;
                if (blob != null && ArchiveStore.Int(blob, "type") == BT_TEXT)
                {
                    store.BlobFiles(blob).ForEach(file => text.AppendLine(File.ReadAllText(file)));
                }
            }
            string all = text.ToString();
            return words.All(word => all.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static int DbCSEndSearch(int server, int search)
        {
            SearchSet found = Get<SearchSet>(search);
            if (found == null || found.Connection != Get<Connection>(server))
            {
                return DBCS_API_ERROR_PARAM;
            }
            s_handles.Remove(search);
            return DBCS_API_SUCCESS;
        }

        /// <summary>The number of rows the search found (deleted rows included), 0 for an unknown search.</summary>
        public static int DbCSGetNumSearchRows(int server, int search)
        {
            SearchSet found = Get<SearchSet>(search);
            return found == null || found.Connection != Get<Connection>(server) ? 0 : found.Rows.Count;
        }

        /// <summary>
        /// A buffer of the found rows first to last (both included, counted from 0; last = first - 1 asks for
        /// none), read with row indexes from 0; free it with DbCSFreeBuffer. 0 for an unknown search or a range
        /// outside the rows found.
        /// </summary>
        public static int DbCSGetSearchRows(int server, int search, int first, int last)
        {
            SearchSet found = Get<SearchSet>(search);
            if (found == null || found.Connection != Get<Connection>(server) || first < 0 || last < first - 1 || last >= found.Rows.Count)
            {
                return 0;
            }
            return Add(new RowBuffer { Type = found.Type, Rows = found.Rows.GetRange(first, last - first + 1) });
        }

        private static XElement BufferRow(int documentType, int rowBuffer, int rowIndex)
        {
            XElement type = DocType(documentType);
            RowBuffer buffer = Get<RowBuffer>(rowBuffer);
            if (type == null || buffer == null || buffer.Type != type || rowIndex < 0 || rowIndex >= buffer.Rows.Count)
            {
                return null;
            }
            return buffer.Rows[rowIndex];
        }

        /// <summary>1 when the row has been deleted from the archive, 0 when not, -1 for a row not in the buffer
        /// or a buffer of another type.</summary>
        public static int DbCSGetRowsDeleted(int documentType, int rowBuffer, int rowIndex)
        {
            XElement row = BufferRow(documentType, rowBuffer, rowIndex);
            if (row == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            return (string)row.Attribute("_deleted") == "1" ? 1 : 0;
        }

        /// <summary>
        /// Copies a field of a buffered row as text (at most maxLength - 1 characters) and returns the number
        /// copied, -1 when there is no such row or field. UTF-8 text fields come as their UTF-8 bytes read in
        /// the system code page, as a native caller receives them.
        /// </summary>
        public static int DbCSGetStringField(int documentType, int fieldIndex, int rowBuffer, int rowIndex, StringBuilder value, int maxLength)
        {
            XElement row = BufferRow(documentType, rowBuffer, rowIndex);
            XElement field = FieldOf(documentType, fieldIndex);
            if (row == null || field == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            string text = ArchiveStore.Value(row, field);
            if (ArchiveStore.Int(field, "type") == 15)
            {
                text = Encoding.Default.GetString(Encoding.UTF8.GetBytes(text));
            }
            return Put(value, maxLength, text);
        }
    }
}
