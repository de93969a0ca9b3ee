// Stand-in for DbCSArchive.dll (see DBCSArchiveLib.cs). This part: the document-type catalogue of a logged-on
// connection (types by position, their names, fields, flags and permissions), the links between types (rows
// of the system table _LINKS) and the server definition files.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DBQuery.Common
{
    public static partial class DBCSArchiveLib
    {
        private const string ST_LINKS = "_LINKS";

        // The connection whose catalogue GetCachedDocumentTypeN reads: the one logged on last.
        private static int s_cachedServer;

        private class DocTypeRef
        {
            public Connection Connection;
            public XElement Type;
        }

        private static XElement DocType(int documentType)
        {
            DocTypeRef reference = Get<DocTypeRef>(documentType);
            return reference == null ? null : reference.Type;
        }

        private static XElement FieldOf(int documentType, int fieldIndex)
        {
            XElement type = DocType(documentType);
            List<XElement> fields = type == null ? new List<XElement>() : ArchiveStore.Fields(type);
            return fieldIndex >= 0 && fieldIndex < fields.Count ? fields[fieldIndex] : null;
        }

        public static int DbCSGetNumDocumentTypes(int server)
        {
            Connection connection = LoggedOn(server);
            return connection == null ? 0 : connection.Store.DocumentTypes.Count;
        }

        /// <summary>
        /// A handle of the document type at the position (release it with DbCSReleaseDocumentTypeHandle), or 0.
        /// Position -1 names no type: the answer is then the user's access level, 0 when the user may not read
        /// the catalogue.
        /// </summary>
        public static int DbCSGetDocumentTypeN(int server, int position)
        {
            Connection connection = LoggedOn(server);
            if (connection == null)
            {
                return 0;
            }
            if (position == -1)
            {
                return ArchiveStore.Int(connection.User, "access");
            }
            List<XElement> types = connection.Store.DocumentTypes;
            if (position < 0 || position >= types.Count)
            {
                return 0;
            }
            return Add(new DocTypeRef { Connection = connection, Type = types[position] });
        }

        /// <summary>DbCSGetDocumentTypeN on the connection that logged on last.</summary>
        public static int GetCachedDocumentTypeN(int position)
        {
            return DbCSGetDocumentTypeN(s_cachedServer, position);
        }

        public static void DbCSReleaseDocumentTypeHandle(int documentType)
        {
            if (Get<DocTypeRef>(documentType) != null)
            {
                s_handles.Remove(documentType);
            }
        }

        /// <summary>The name's length, or -1 for an unknown handle (so for the other text getters).</summary>
        public static int DbCSGetDocumentTypeName(int documentType, StringBuilder name, int capacity)
        {
            XElement type = DocType(documentType);
            return type == null ? DBCS_API_ERROR_PARAM : Put(name, capacity, ArchiveStore.Name(type));
        }

        public static int DbCSGetDocumentTypeDisplayName(int documentType, StringBuilder name, int capacity)
        {
            XElement type = DocType(documentType);
            return type == null ? DBCS_API_ERROR_PARAM : Put(name, capacity, ArchiveStore.DisplayName(type));
        }

        /// <summary>The type's DF_* flags (system, hidden, verify with definition file).</summary>
        public static int DbCSGetDocumentTypeFlags(int documentType)
        {
            XElement type = DocType(documentType);
            return type == null ? DBCS_API_ERROR_PARAM : ArchiveStore.Int(type, "flags");
        }

        /// <summary>The type's DP_* permission bits.</summary>
        public static int DbCSGetDocumentTypePermissions(int documentType)
        {
            XElement type = DocType(documentType);
            return type == null ? DBCS_API_ERROR_PARAM : ArchiveStore.Int(type, "permissions");
        }

        public static int DbCSGetNumFields(int documentType)
        {
            XElement type = DocType(documentType);
            return type == null ? DBCS_API_ERROR_PARAM : ArchiveStore.Fields(type).Count;
        }

        public static int DbCSGetFieldName(int documentType, int fieldIndex, StringBuilder name, int capacity)
        {
            XElement field = FieldOf(documentType, fieldIndex);
            return field == null ? DBCS_API_ERROR_PARAM : Put(name, capacity, ArchiveStore.Name(field));
        }

        public static int DbCSGetFieldDisplayName(int documentType, int fieldIndex, StringBuilder name, int capacity)
        {
            XElement field = FieldOf(documentType, fieldIndex);
            return field == null ? DBCS_API_ERROR_PARAM : Put(name, capacity, ArchiveStore.DisplayName(field));
        }

        /// <summary>The field's FT_* type code (15 for UTF-8 text).</summary>
        public static int DbCSGetFieldType(int documentType, int fieldIndex)
        {
            XElement field = FieldOf(documentType, fieldIndex);
            return field == null ? DBCS_API_ERROR_PARAM : ArchiveStore.Int(field, "type");
        }

        /// <summary>The field's FF_* flags (system, hidden, required).</summary>
        public static int DbCSGetFieldFlags(int documentType, int fieldIndex)
        {
            XElement field = FieldOf(documentType, fieldIndex);
            return field == null ? DBCS_API_ERROR_PARAM : ArchiveStore.Int(field, "flags");
        }

        /// <summary>A search of the links whose source is the table, or 0.</summary>
        public static int CreateLinkSearch(int server, string tableName)
        {
            Connection connection = LoggedOn(server);
            XElement links = connection == null ? null : connection.Store.FindType(ST_LINKS);
            if (links == null)
            {
                return 0;
            }
            return Add(new SearchSet
            {
                Connection = connection,
                Type = links,
                Rows = links.Elements("Row").Where(row => (string)row.Attribute("SRC_TABLE") == tableName).ToList()
            });
        }

        /// <summary>A buffer of all links the link search found (free it with DbCSFreeBuffer), their number
        /// in numLinks; 0 for an unknown search.</summary>
        public static int DbCSGetLinks(int server, int linkSearch, ref int numLinks)
        {
            SearchSet search = Get<SearchSet>(linkSearch);
            if (search == null || search.Connection != Get<Connection>(server))
            {
                return 0;
            }
            numLinks = search.Rows.Count;
            return Add(new RowBuffer { Type = search.Type, Rows = search.Rows.ToList() });
        }

        public static int DbCSEndLinkSearch(int server, int linkSearch)
        {
            return DbCSEndSearch(server, linkSearch);
        }

        private static string LinkValue(int linkBuffer, int linkNum, string column)
        {
            RowBuffer buffer = Get<RowBuffer>(linkBuffer);
            if (buffer == null || linkNum < 0 || linkNum >= buffer.Rows.Count)
            {
                return null;
            }
            return (string)buffer.Rows[linkNum].Attribute(column) ?? string.Empty;
        }

        public static int DbCSGetLinkNDescription(int linkBuffer, int linkNum, StringBuilder description, int capacity)
        {
            string text = LinkValue(linkBuffer, linkNum, "DESCRIPTION");
            return text == null ? DBCS_API_ERROR_PARAM : Put(description, capacity, text);
        }

        public static int DbCSGetLinkNDestTable(int linkBuffer, int linkNum, StringBuilder tableName, int capacity)
        {
            string text = LinkValue(linkBuffer, linkNum, "DEST_TABLE");
            return text == null ? DBCS_API_ERROR_PARAM : Put(tableName, capacity, text);
        }

        /// <summary>The position of the link's field in the source table, or -1.</summary>
        public static int DbCSGetLinkNSrcField(int linkBuffer, int linkNum)
        {
            return LinkFieldIndex(linkBuffer, linkNum, "SRC_TABLE", "SRC_FIELD");
        }

        /// <summary>The position of the link's field in the destination table, or -1.</summary>
        public static int DbCSGetLinkNDestField(int linkBuffer, int linkNum)
        {
            return LinkFieldIndex(linkBuffer, linkNum, "DEST_TABLE", "DEST_FIELD");
        }

        private static int LinkFieldIndex(int linkBuffer, int linkNum, string tableColumn, string fieldColumn)
        {
            RowBuffer buffer = Get<RowBuffer>(linkBuffer);
            if (buffer == null || linkNum < 0 || linkNum >= buffer.Rows.Count)
            {
                return DBCS_API_ERROR_PARAM;
            }
            XElement row = buffer.Rows[linkNum];
            XElement table = buffer.Type.Parent.Elements("DocumentType").FirstOrDefault(type => ArchiveStore.Name(type) == (string)row.Attribute(tableColumn));
            return table == null ? DBCS_API_ERROR_PARAM : ArchiveStore.Fields(table).FindIndex(field => ArchiveStore.Name(field) == (string)row.Attribute(fieldColumn));
        }

        /// <summary>1 when the server keeps a definition file for the table, 0 when not, -1 when not logged on.</summary>
        public static int DbCSHasServerDefFile(int server, string tableName)
        {
            Connection connection = LoggedOn(server);
            if (connection == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            return File.Exists(Path.Combine(connection.Store.Folder, "Definitions", tableName + ".def")) ? 1 : 0;
        }
    }
}
