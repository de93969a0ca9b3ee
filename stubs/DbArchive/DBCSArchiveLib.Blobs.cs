// Stand-in for DbCSArchive.dll (see DBCSArchiveLib.cs). This part: BLOBs (the stored files), the entries
// (pages) of container BLOBs, image conversion and rotation (TIFF and JPEG, through System.Drawing), and the
// library's table of MIME and BLOB types. A BLOB with Page entries in the catalogue is a container; any other
// BLOB counts as a container of one entry, itself.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DBQuery.Common
{
    public static partial class DBCSArchiveLib
    {
        private const int BT_TIF = 2;
        private const int BT_TEXT = 3;
        private const int BT_JPG = 11;
        private const int BT_CONTAINER = int.MinValue;

        // The library's MIME array: BLOB type, file extension, MIME type and name of each entry.
        private static List<string[]> s_mimeArray = new List<string[]>();

        private class PageRef
        {
            public int Blob;
            public int Page;
        }

        /// <summary>The BLOB a BLOB or container-entry handle names, with the entry's page (-1 for the BLOB itself).</summary>
        private static XElement FindBlob(Connection connection, int handle, out int page)
        {
            PageRef entry = Get<PageRef>(handle);
            page = entry == null ? -1 : entry.Page;
            return connection == null ? null : connection.Store.FindBlob(entry == null ? handle : entry.Blob);
        }

        /// <summary>
        /// The content of a BLOB, container entry or converted BLOB with its file name, or null for a container
        /// with more than one entry (those are read by entry).
        /// </summary>
        private static byte[] Content(Connection connection, int handle, out string name, out int type)
        {
            name = null;
            type = 0;
            int page;
            XElement blob = FindBlob(connection, handle, out page);
            if (blob == null)
            {
                return null;
            }
            KeyValuePair<int, byte[]> converted;
            if (connection.Converted.TryGetValue(handle, out converted))
            {
                type = converted.Key;
                name = handle + (type == BT_JPG ? ".jpg" : ".tif");
                return converted.Value;
            }
            List<string> files = connection.Store.BlobFiles(blob);
            if (page == -1 && files.Count > 1)
            {
                return null;
            }
            string file = files[System.Math.Max(page, 0)];
            type = ArchiveStore.Int(blob, "type");
            name = Path.GetFileName(file);
            return File.ReadAllBytes(file);
        }

        /// <summary>The image in the type (TIFF or JPEG) turned clockwise by the rotation, or null when the
        /// source is no image or the type or rotation is not supported.</summary>
        private static byte[] ConvertImage(byte[] source, int sourceType, int type, int rotation)
        {
            ImageFormat format = type == BT_TIF ? ImageFormat.Tiff : type == BT_JPG ? ImageFormat.Jpeg : null;
            if (format == null || (sourceType != BT_TIF && sourceType != BT_JPG) || rotation % 90 != 0)
            {
                return null;
            }
            Bitmap bitmap;
            // Drawn onto a new bitmap first: libgdiplus cannot turn a bilevel image as decoded.
            using (MemoryStream input = new MemoryStream(source))
            using (Image image = Image.FromStream(input))
            {
                bitmap = new Bitmap(image);
            }
            using (bitmap)
            using (MemoryStream output = new MemoryStream())
            {
                bitmap.RotateFlip(new[] { RotateFlipType.RotateNoneFlipNone, RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate270FlipNone }[(rotation / 90 % 4 + 4) % 4]);
                bitmap.Save(output, format);
                return output.ToArray();
            }
        }

        /// <summary>Writes the BLOB (or entry) to the file: 1, or -1 for an unknown BLOB or a container of several entries.</summary>
        public static int DbCSGetBLOB(int server, int blob, string fileName)
        {
            string name;
            int type;
            byte[] content = Content(LoggedOn(server), blob, out name, out type);
            if (content == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            File.WriteAllBytes(fileName, content);
            return DBCS_API_SUCCESS;
        }

        /// <summary>The BT_* type (BT_CONTAINER added for a container of several entries), -1 for an unknown BLOB.</summary>
        public static int DbCSGetBLOBType(int server, int blob)
        {
            Connection connection = LoggedOn(server);
            KeyValuePair<int, byte[]> converted;
            if (connection != null && connection.Converted.TryGetValue(blob, out converted))
            {
                return converted.Key;
            }
            int page;
            XElement found = FindBlob(connection, blob, out page);
            if (found == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            int type = ArchiveStore.Int(found, "type");
            return page == -1 && connection.Store.BlobFiles(found).Count > 1 ? BT_CONTAINER | type : type;
        }

        /// <summary>Converts the BLOB for this connection (later reads give the new content): the handle, or -1.</summary>
        public static int DbCSConvertBLOB(int server, int blob, int type, int rotation)
        {
            Connection connection = LoggedOn(server);
            string name;
            int sourceType;
            byte[] source = Content(connection, blob, out name, out sourceType);
            byte[] converted = source == null ? null : ConvertImage(source, sourceType, type, rotation);
            if (converted == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            connection.Converted[blob] = new KeyValuePair<int, byte[]>(type, converted);
            return blob;
        }

        /// <summary>The number of entries of the BLOB, -1 for an unknown BLOB.</summary>
        public static int DbCSGetContainerEntryCount(int server, int blob)
        {
            return EntryCount(LoggedOn(server), blob);
        }

        private static int EntryCount(Connection connection, int blob)
        {
            int page;
            XElement found = FindBlob(connection, blob, out page);
            return found == null || page != -1 ? DBCS_API_ERROR_PARAM : connection.Store.BlobFiles(found).Count;
        }

        /// <summary>A BLOB handle of the entry (counted from 0), -1 when there is no such entry.</summary>
        public static int DbCSGetContainerEntryHandle(int server, int blob, int entry)
        {
            int count = DbCSGetContainerEntryCount(server, blob);
            if (entry < 0 || entry >= count)
            {
                return DBCS_API_ERROR_PARAM;
            }
            return Add(new PageRef { Blob = blob, Page = entry });
        }

        /// <summary>Writes the entry to the file and returns its BLOB handle, -1 when there is no such entry.</summary>
        public static int DbCSGetContainerEntry(int server, int blob, string fileName, int entry)
        {
            int handle = DbCSGetContainerEntryHandle(server, blob, entry);
            return handle < 0 || DbCSGetBLOB(server, handle, fileName) < 0 ? DBCS_API_ERROR_PARAM : handle;
        }

        /// <summary>Writes the entry converted to the BT_* file type: 1, or -1.</summary>
        public static int DbCSGetConvertBLOBPage(int server, int blob, string fileName, int entry, int fileType)
        {
            int handle = DbCSGetContainerEntryHandle(server, blob, entry);
            string name = null;
            int type = 0;
            byte[] content = handle < 0 ? null : Content(LoggedOn(server), handle, out name, out type);
            s_handles.Remove(handle);
            if (content != null && type != fileType)
            {
                content = ConvertImage(content, type, fileType, 0);
            }
            if (content == null)
            {
                return DBCS_API_ERROR_PARAM;
            }
            File.WriteAllBytes(fileName, content);
            return DBCS_API_SUCCESS;
        }

        /// <summary>
        /// The page-download calls take a save description that the client library itself fills; its layout is
        /// not known from the program (its SaveInfo carries no member), so these refuse with -1.
        /// </summary>
        public static int DbCSGetNumDocPages(int server, object saveInfo)
        {
            return DBCS_API_ERROR_PARAM;
        }

        public static int DbCSDownloadPage(int server, int blobPageIndex, object saveInfo)
        {
            return DBCS_API_ERROR_PARAM;
        }

        public static int DbCSDownloadWithExternalFile(int server, int blobPageIndex, object saveInfo, string externalFile)
        {
            return DBCS_API_ERROR_PARAM;
        }

        /// <summary>Loads the server's MIME table into the library's array: 1, or -1 with the reason in error.</summary>
        public static int DbCSGetBLOBMimeArray(int server, StringBuilder error)
        {
            Connection connection = LoggedOn(server);
            if (connection == null)
            {
                return Fail(error, "Not logged on to the archive server");
            }
            s_mimeArray = connection.Store.Root.Elements("Mime").Select(mime => new[]
            {
                (string)mime.Attribute("type"), (string)mime.Attribute("ext"), (string)mime.Attribute("mime"), ArchiveStore.Name(mime)
            }).ToList();
            return DBCS_API_SUCCESS;
        }

        public static int GetBLOBMimeArrayCount()
        {
            return s_mimeArray.Count;
        }

        /// <summary>Loads the array from a file of "type TAB extension TAB MIME type TAB name" lines: 1, or -1.</summary>
        public static int EReadMimeArrayFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return DBCS_API_ERROR_PARAM;
            }
            List<string[]> entries = File.ReadAllLines(fileName).Where(line => line.Length > 0).Select(line => line.Split('\t')).ToList();
            if (entries.Any(entry => entry.Length != 4))
            {
                return DBCS_API_ERROR_PARAM;
            }
            s_mimeArray = entries;
            return DBCS_API_SUCCESS;
        }

        public static int EWriteMimeArrayFile(string fileName, StringBuilder error)
        {
            try
            {
                File.WriteAllLines(fileName, s_mimeArray.Select(entry => string.Join("\t", entry)));
                return DBCS_API_SUCCESS;
            }
            catch (IOException ex)
            {
                return Fail(error, ex.Message);
            }
        }

        /// <summary>The extension's length for the BLOB type, -1 for a type not in the array.</summary>
        public static int GetExtnFromBLOBType(int blobType, StringBuilder extension)
        {
            string[] entry = s_mimeArray.FirstOrDefault(item => item[0] == blobType.ToString());
            return entry == null ? DBCS_API_ERROR_PARAM : Put(extension, extension.Capacity, entry[1]);
        }

        /// <summary>The name's length of the array entry at the index, -1 when there is none.</summary>
        public static int GetBMSName(int index, StringBuilder name)
        {
            return index < 0 || index >= s_mimeArray.Count ? DBCS_API_ERROR_PARAM : Put(name, name.Capacity, s_mimeArray[index][3]);
        }
    }
}
