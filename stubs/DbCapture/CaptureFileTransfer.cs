// Stand-in for the DbCapture server's file transfer channel: a document's image files and tags
// are uploaded into the store's Upload folder, as Upload\<profile>\<document>\ holding the files
// and <document>.tag ("NAME:value" lines).
using System;
using System.Collections.Generic;
using System.IO;
using DbCapCommon;

namespace DbCapRemote
{
    internal class CaptureFileTransfer : MarshalByRefObject
    {
        private readonly CaptureStore m_store;
        private bool m_closed;

        public CaptureFileTransfer(CaptureStore store)
        {
            m_store = store;
        }

        /// <summary>
        /// Nothing is written unless the profile exists, every tag names one of its fields, every
        /// file exists and the document was not uploaded before.
        /// </summary>
        public void UploadDocument(string profileName, string documentName, string[] files, List<string[]> tags)
        {
            if (m_closed)
            {
                throw new InvalidOperationException("The DbCapture file transfer connection is closed.");
            }

            List<string> fields = m_store.FieldNames(profileName);
            if (fields == null)
            {
                throw new InvalidOperationException("DbCapture profile not found: " + profileName);
            }

            List<string> lines = new List<string>();
            foreach (string[] tag in tags)
            {
                if (!fields.Contains(tag[0]))
                {
                    throw new InvalidOperationException(string.Format("Profile {0} has no field {1}.", profileName, tag[0]));
                }
                lines.Add(tag[0] + ":" + tag[1]);
            }

            foreach (string file in files)
            {
                if (!File.Exists(file))
                {
                    throw new FileNotFoundException("Document file not found: " + file, file);
                }
            }

            string folder = Path.Combine(Path.Combine(m_store.UploadFolder, profileName), documentName);
            if (Directory.Exists(folder))
            {
                throw new InvalidOperationException(string.Format("Document {0} was already uploaded to profile {1}.", documentName, profileName));
            }

            Directory.CreateDirectory(folder);
            foreach (string file in files)
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            File.WriteAllLines(Path.Combine(folder, documentName + ".tag"), lines.ToArray());
        }

        public void Close()
        {
            m_closed = true;
        }
    }
}
