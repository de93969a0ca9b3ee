using System.Collections.Generic;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// The document types of a session. DocumentTypeList holds the ones shown to the user; system
    /// and hidden types are kept apart. Lookups by name match DocumentTypeName exactly, look in the
    /// shown types first, and give null when no type has that name.
    /// </summary>
    public class DocumentTypes
    {
        private readonly List<DocumentType> _systemTables = new List<DocumentType>();

        public DocumentTypes()
        {
            DocumentTypeList = new List<DocumentType>();
        }

        public List<DocumentType> DocumentTypeList { get; set; }

        public DocumentType this[string documentTypeName]
        {
            get { return FindDocumentTypes(documentTypeName); }
        }

        public DocumentType FindDocumentTypes(string documentTypeName)
        {
            return DocumentTypeList.Find(docType => docType.DocumentTypeName == documentTypeName)
                ?? _systemTables.Find(docType => docType.DocumentTypeName == documentTypeName);
        }

        public void AddDocumentTypes(DocumentType docType)
        {
            DocumentTypeList.Add(docType);
        }

        public void AddSystemtables(DocumentType docType)
        {
            _systemTables.Add(docType);
        }
    }
}
