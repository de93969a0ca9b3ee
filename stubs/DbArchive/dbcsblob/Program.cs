// Stand-in for dbcsblob.exe, the DbArchive import tool that DbScanner's export runs for each document as
// "dbcsblob.exe auto <item file>". The item file is the one DocExportManager.BuildToDbcsblobItem writes: SERVER=,
// PORT=, SID= (the DbLogin session), TABLE=, then FIELD=name:value and IMAGE=path lines. The tool connects to the
// DbArchive stand-in at that server and port, logs on with the session, checks each value against its field and
// stores the document in the stand-in's store: the page images as one BLOB (copied into Blobs/) and a row of the
// table holding the field values and that BLOB's number. Exit code 0 when stored, else 1 with the reason on stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DBQuery.Common
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2 || args[0] != "auto")
            {
                return Fail("Usage: dbcsblob auto <item file>");
            }
            try
            {
                Dictionary<string, string> item = new Dictionary<string, string>();
                List<string[]> fields = new List<string[]>();
                List<string> images = new List<string>();
                foreach (string line in File.ReadAllLines(args[1]))
                {
                    int equals = line.IndexOf('=');
                    string key = equals < 0 ? line : line.Substring(0, equals), value = equals < 0 ? "" : line.Substring(equals + 1);
                    if (key == "FIELD")
                    {
                        int colon = value.IndexOf(':');
                        fields.Add(new[] { value.Substring(0, colon), value.Substring(colon + 1) });
                    }
                    else if (key == "IMAGE")
                    {
                        images.Add(value);
                    }
                    else
                    {
                        item[key] = value;
                    }
                }

                int port, reason = 0;
                int.TryParse(Value(item, "PORT"), out port);
                int server = DBCSArchiveLib.DbCSConnect(Value(item, "SERVER"), port);
                if (server == 0)
                {
                    return Fail(string.Format("Unable to connect to DbArchive at {0}:{1}", Value(item, "SERVER"), port));
                }
                if (DBCSArchiveLib.DbCSSIDLogon(server, Value(item, "SID"), ref reason) == 0)
                {
                    return Fail("DbArchive logon refused (reason " + reason + ")");
                }

                ArchiveStore store = ArchiveStore.Open();
                XElement type = store.FindType(Value(item, "TABLE"));
                if (type == null)
                {
                    return Fail("No document type " + Value(item, "TABLE"));
                }
                if (images.Count == 0)
                {
                    return Fail("The document has no pages");
                }
                XElement row = new XElement("Row");
                foreach (string[] field in fields)
                {
                    XElement definition = ArchiveStore.Fields(type).FirstOrDefault(f => ArchiveStore.Name(f) == field[0]);
                    string error = definition == null ? "No such field" : ArchiveStore.CheckValue(definition, field[1]);
                    if (error != null)
                    {
                        return Fail(field[0] + ": " + error);
                    }
                    row.SetAttributeValue(field[0], field[1]);
                }
                foreach (XElement definition in ArchiveStore.Fields(type).Where(f => row.Attribute(ArchiveStore.Name(f)) == null))
                {
                    string error = ArchiveStore.Int(definition, "type") == 12 ? null : ArchiveStore.CheckValue(definition, "");
                    if (error != null)
                    {
                        return Fail(ArchiveStore.Name(definition) + ": " + error);
                    }
                }

                // The pages become one BLOB of the first page's type; several pages make a container.
                string extension = Path.GetExtension(images[0]).TrimStart('.').ToLowerInvariant();
                XElement mime = store.Root.Elements("Mime").FirstOrDefault(m => (string)m.Attribute("ext") == extension || (extension == "tiff" && (string)m.Attribute("ext") == "tif"));
                int id = store.Root.Elements("Blob").Select(b => (int)b.Attribute("id")).DefaultIfEmpty(0).Max() + 1;
                XElement blob = new XElement("Blob", new XAttribute("id", id), new XAttribute("type", mime == null ? 0 : ArchiveStore.Int(mime, "type")));
                Directory.CreateDirectory(Path.Combine(store.Folder, "Blobs"));
                for (int i = 0; i < images.Count; i++)
                {
                    string file = "Blobs/" + id + (images.Count > 1 ? "-" + (i + 1) : "") + Path.GetExtension(images[i]).ToLowerInvariant();
                    File.Copy(images[i], Path.Combine(store.Folder, file), true);
                    if (images.Count > 1)
                    {
                        blob.Add(new XElement("Page", new XAttribute("file", file)));
                    }
                    else
                    {
                        blob.SetAttributeValue("file", file);
                    }
                }
                XElement blobField = ArchiveStore.Fields(type).FirstOrDefault(f => ArchiveStore.Int(f, "type") == 12);
                if (blobField != null)
                {
                    row.SetAttributeValue(ArchiveStore.Name(blobField), id);
                }
                store.Root.Add(blob);
                type.Add(row);
                store.Save();
                DBCSArchiveLib.DbCSLogoff(server);
                DBCSArchiveLib.DbCSDisconnect(server);
                Console.WriteLine("Stored in {0} with BLOB {1} ({2} pages)", ArchiveStore.Name(type), id, images.Count);
                return 0;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        private static string Value(Dictionary<string, string> item, string key)
        {
            string value;
            return item.TryGetValue(key, out value) ? value : "";
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            return 1;
        }
    }
}
