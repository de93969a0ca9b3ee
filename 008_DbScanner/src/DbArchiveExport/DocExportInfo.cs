/*
 * Holds the export state of one scanned document as plain get/set properties with no checks or
 * logic between them: batch and document names, page and side counts, image file names, server
 * settings, document type, tags, and flags recording whether files were transferred, deposited or
 * deleted. Callers fill and read the object directly, so each value is only what was last
 * assigned.
 */
using System.Collections.Generic;

namespace DbArchiveExport
{
    public class DocExportInfo
    {
        #region Private Members
        private string batch = string.Empty;
        private string documentName = string.Empty;
        /// <summary>
        /// Stored on its own: assigning Batch or DocumentName does not update this combined value,
        /// so callers must set it separately.
        /// </summary>
        private string batch_documentName = string.Empty;
        private bool export;
        private string status = string.Empty;
        /// <summary>
        /// Pages and Sides are independent counts; nothing here keeps them consistent or
        /// non-negative.
        /// </summary>
        private int pages;
        private int sides;
        /// <summary>
        /// Has no initializer here; the constructor creates the empty list, and the ImageName
        /// setter can replace it with any list, including null.
        /// </summary>
        private List<string> imageName;
        private string pathDocName_DL = string.Empty;
        private string server = string.Empty;
        /// <summary>
        /// Port is kept as text rather than a number and is passed through unchecked.
        /// </summary>
        private string port = string.Empty;
        private string serverType = string.Empty;
        private DOCTYPE docType;
        private bool m_dbcFilesTransferred;
        private bool m_dbcdeposited;
        private bool m_deleted;
        private string m_folder = "";
        #endregion

        #region Public Properties
        public bool Deleted
        {
            get { return m_deleted; }
            set { m_deleted = value; }
        }

        public bool DbcDeposited
        {
            get { return m_dbcdeposited; }
            set { m_dbcdeposited = value; }
        }

        /// <summary>
        /// Not null after construction because m_tags has a field initializer, but the setter
        /// stores whatever it is given.
        /// </summary>
        public DbCapExport.TagContainer Tags
        {
            get { return m_tags; }
            set { m_tags = value; }
        }

        public bool DbcFilesTransferred
        {
            get { return m_dbcFilesTransferred; }
            set { m_dbcFilesTransferred = value; }
        }

        public string Folder
        {
            get { return m_folder; }
            set { m_folder = value; }
        }

        private string m_dbcprofile = "";
        public string DbcProfile
        {
            get { return m_dbcprofile; }
            set { m_dbcprofile = value; }
        }

        private string m_scanprofile = "";
        public string ScanProfile
        {
            get { return m_scanprofile; }
            set { m_scanprofile = value; }
        }


        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }
        public string Port
        {
            get { return this.port; }
            set { this.port = value; }
        }
        public string ServerType
        {
            get { return this.serverType; }
            set { this.serverType = value; }
        }

        public DOCTYPE DocType
        {
            get { return this.docType; }
            set { this.docType = value; }
        }

        public string PathDocName_DL
        {
            get { return this.pathDocName_DL; }
            set { this.pathDocName_DL = value; }
        }

        public string Batch_DocumentName
        {
            get { return this.batch_documentName; }
            set { this.batch_documentName = value; }
        }


        public string Batch
        {
            get { return this.batch; }
            set { this.batch = value; }
        }


        public string DocumentName
        {
            get { return this.documentName; }
            set { this.documentName = value; }
        }

        public bool Export
        {
            get { return this.export; }
            set { this.export = value; }
        }

        public int Pages
        {
            get { return this.pages; }
            set { this.pages = value; }
        }

        public int Sides
        {
            get { return this.sides; }
            set { this.sides = value; }
        }

        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public List<string> ImageName
        {
            get { return this.imageName; }
            set { this.imageName = value; }
        }
        #endregion
        /// <summary>
        /// Field initializers run before the constructor body wherever they are declared, so this
        /// container exists before the constructor runs.
        /// </summary>
        private DbCapExport.TagContainer m_tags = new DbCapExport.TagContainer();
        #region Constructor
        /// <summary>
        /// Resets the string, flag and count fields to the same defaults their declarations give,
        /// then sets the two values that differ: a fresh empty image list and DocType DL. Server,
        /// port, folder, profiles and the three m_ flags keep their declared defaults.
        /// </summary>
        public DocExportInfo()
        {
            this.batch_documentName = string.Empty;
            this.batch = string.Empty;
            this.documentName = string.Empty;
            this.export = false;
            this.pages = 0;
            this.sides = 0;
            this.status = string.Empty;
            this.imageName = new List<string>();
            this.pathDocName_DL = string.Empty;
            this.docType = DOCTYPE.DL;
        }
        #endregion
    }
}
