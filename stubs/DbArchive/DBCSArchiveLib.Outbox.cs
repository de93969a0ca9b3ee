// Stand-in for DbCSArchive.dll (see DBCSArchiveLib.cs). This part: sending BLOBs by e-mail or fax. The
// server's mail and fax services are the store's Outbox folder: a mail is written there as a .eml message
// (from the store's mailFrom address, the BLOBs attached), a fax as a folder fax-<id> holding fax.txt (the
// recipient details, a blank line, the message) and the BLOB files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;

namespace DBQuery.Common
{
    public static partial class DBCSArchiveLib
    {
        // The BLOBs the next multiple-BLOB mail or fax sends.
        private static readonly List<int> s_blobArray = new List<int>();

        public static void ClearBLOBArray()
        {
            s_blobArray.Clear();
        }

        public static void AddBLOBToArray(int blob)
        {
            s_blobArray.Add(blob);
        }

        /// <summary>The files to send for the BLOBs (each entry of a container), or null when one is unknown.</summary>
        private static List<KeyValuePair<string, byte[]>> Attachments(Connection connection, IEnumerable<int> blobs)
        {
            List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
            foreach (int blob in blobs)
            {
                string name;
                int type;
                byte[] content = Content(connection, blob, out name, out type);
                int count = content == null ? EntryCount(connection, blob) : 0;
                if (content == null && count <= 0)
                {
                    return null;
                }
                if (content != null)
                {
                    files.Add(new KeyValuePair<string, byte[]>(name, content));
                }
                for (int entry = 0; entry < count; entry++)
                {
                    int handle = Add(new PageRef { Blob = blob, Page = entry });
                    content = Content(connection, handle, out name, out type);
                    files.Add(new KeyValuePair<string, byte[]>(name, content));
                    s_handles.Remove(handle);
                }
            }
            return files;
        }

        public static int DbCSEmailBLOB(int server, int blob, string address, string subject, string message)
        {
            return Mail(server, new[] { blob }, address, subject, message, null);
        }

        public static int DbCSEmailMultipleBLOB(int server, string address, string subject, string message, StringBuilder error)
        {
            return Mail(server, s_blobArray, address, subject, message, error);
        }

        /// <summary>Writes the mail to the outbox: 1, or -1 with the reason in error.</summary>
        private static int Mail(int server, IList<int> blobs, string address, string subject, string message, StringBuilder error)
        {
            Connection connection = LoggedOn(server);
            if (connection == null)
            {
                return Fail(error, "Not logged on to the archive server");
            }
            List<KeyValuePair<string, byte[]>> files = blobs.Count == 0 ? null : Attachments(connection, blobs);
            if (files == null)
            {
                return Fail(error, "No BLOB to send");
            }
            using (MailMessage mail = new MailMessage())
            {
                try
                {
                    mail.From = new MailAddress(connection.Store.MailFrom);
                    mail.To.Add(address);
                }
                catch (Exception ex)
                {
                    if (ex is FormatException || ex is ArgumentException)
                    {
                        return Fail(error, "Not a mail address: " + address);
                    }
                    throw;
                }
                mail.Subject = subject ?? string.Empty;
                mail.Body = message ?? string.Empty;
                files.ForEach(file => mail.Attachments.Add(new Attachment(new MemoryStream(file.Value), file.Key)));
                using (SmtpClient smtp = new SmtpClient())
                {
                    smtp.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    smtp.PickupDirectoryLocation = connection.Store.Outbox;
                    smtp.Send(mail);
                }
            }
            return DBCS_API_SUCCESS;
        }

        /// <summary>Writes a fax of the BLOB to the outbox: 1, or -1 for an unknown BLOB or a fax number with
        /// characters other than digits, spaces and + - ( ).</summary>
        public static int DbCSFaxBLOB(int server, int blob, string faxName, string faxNumber, string company, string subject, string message, int rotation, string userName)
        {
            if (string.IsNullOrWhiteSpace(faxNumber) || faxNumber.Any(ch => !char.IsDigit(ch) && " +-()".IndexOf(ch) < 0))
            {
                return DBCS_API_ERROR_PARAM;
            }
            string recipient = string.Format("Name: {0}\r\nNumber: {1}\r\nCompany: {2}\r\nSubject: {3}\r\nUser: {4}\r\nRotation: {5}",
                faxName, faxNumber, company, subject, userName, rotation);
            return Fax(server, new[] { blob }, recipient, message, null);
        }

        /// <summary>Faxes the BLOB array; the parameter text names the recipient as the fax service reads it.</summary>
        public static int DbCSFaxMultipleBLOB(int server, string parameters, string message, StringBuilder error)
        {
            return Fax(server, s_blobArray, parameters, message, error);
        }

        private static int Fax(int server, IList<int> blobs, string recipient, string message, StringBuilder error)
        {
            Connection connection = LoggedOn(server);
            if (connection == null)
            {
                return Fail(error, "Not logged on to the archive server");
            }
            List<KeyValuePair<string, byte[]>> files = blobs.Count == 0 ? null : Attachments(connection, blobs);
            if (files == null)
            {
                return Fail(error, "No BLOB to send");
            }
            string folder = Directory.CreateDirectory(Path.Combine(connection.Store.Outbox, "fax-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(folder, "fax.txt"), recipient + "\r\n\r\n" + message);
            files.ForEach(file => File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value));
            return DBCS_API_SUCCESS;
        }
    }
}
