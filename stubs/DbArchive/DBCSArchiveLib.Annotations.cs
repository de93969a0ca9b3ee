// Stand-in for DbCSArchive.dll (see DBCSArchiveLib.cs). This part: annotations, kept as rows of the system
// table _ANNOTATIONS (columns named as ConstantData.ANNOT_*) and saved with the store.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace DBQuery.Common
{
    public static partial class DBCSArchiveLib
    {
        private const string ST_ANNOTATION = "_ANNOTATIONS";

        /// <summary>Adds an annotation to a page of a BLOB: 1, or -1 when not logged on, the BLOB is unknown
        /// or the date is no archive day number.</summary>
        public static int DbCSAddAnnotation(int server, string archiveUser, int archiveDate, int blob, int type, int pageNo, string text, int extraInfo,
            int x, int y, int width, int height, int backColor, int foreColor, int archiveTime, string fontName, int fontSize, int attributes)
        {
            Connection connection = LoggedOn(server);
            XElement annotations = connection == null ? null : connection.Store.FindType(ST_ANNOTATION);
            int page;
            if (annotations == null || FindBlob(connection, blob, out page) == null || archiveDate <= 0)
            {
                return DBCS_API_ERROR_PARAM;
            }
            annotations.Add(new XElement("Row",
                new XAttribute("ARCH_USER", archiveUser ?? string.Empty),
                new XAttribute("ARCH_DATE", DateTime.FromOADate(archiveDate).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)),
                new XAttribute("BLOB", blob),
                new XAttribute("TYPE", type),
                new XAttribute("VALUE", text ?? string.Empty),
                new XAttribute("EXTRA_INFO", extraInfo),
                new XAttribute("XPOS", x),
                new XAttribute("YPOS", y),
                new XAttribute("WIDTH", width),
                new XAttribute("HEIGHT", height),
                new XAttribute("BACK_COLOUR", backColor),
                new XAttribute("FORE_COLOUR", foreColor),
                new XAttribute("TIME", TimeSpan.FromSeconds(archiveTime).ToString(@"hh\:mm\:ss")),
                new XAttribute("FONT_NAME", fontName ?? string.Empty),
                new XAttribute("FONT_SIZE", fontSize),
                new XAttribute("ATTRIBUTES", attributes),
                new XAttribute("PG_NO", pageNo)));
            connection.Store.Save();
            return DBCS_API_SUCCESS;
        }

        /// <summary>A search of the _ANNOTATIONS rows of the BLOB (read with that type's handle), or 0 when not logged on.</summary>
        public static int DbCSFindAnnotationsForBLOB(int server, int blob)
        {
            Connection connection = LoggedOn(server);
            XElement annotations = connection == null ? null : connection.Store.FindType(ST_ANNOTATION);
            if (annotations == null)
            {
                return 0;
            }
            return Add(new SearchSet
            {
                Connection = connection,
                Type = annotations,
                Rows = annotations.Elements("Row").Where(row => (string)row.Attribute("BLOB") == blob.ToString(CultureInfo.InvariantCulture)).ToList()
            });
        }
    }
}
