namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// A document type (archive table) of the session. A new one has an empty Fields list, which
    /// callers take as "details not loaded yet", and empty query and buffer pages. SearchHandle is
    /// the open search on this type, 0 when none.
    /// </summary>
    public class DocumentType
    {
        public DocumentType()
        {
            Fields = new Fields();
            DocumentsQuery = new DocumentsQuery();
            DocumentsBuffer = new DocumentsBuffer();
        }

        public string DocumentTypeName { get; set; }

        public string DocumentTypeDisplay { get; set; }

        public int Position { get; set; }

        public int LinkId { get; set; }

        public int SearchHandle { get; set; }

        public Fields Fields { get; set; }

        public Permissions Permissions { get; set; }

        public Links Links { get; set; }

        /// <summary>
        /// The field whose Query holds the full-text search text.
        /// </summary>
        public Field FTSField { get; set; }

        public DocumentsQuery DocumentsQuery { get; set; }

        public DocumentsBuffer DocumentsBuffer { get; set; }
    }
}
