/*
 * A list of DocumentSet with linear lookups by ID or name. XmlRoot names the root element
 * DocumentSets when the list is serialized with XmlSerializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DbScanner.BusinessEntities
{
    [XmlRoot("DocumentSets", IsNullable = false)]
    public class DocumentSets : List<DocumentSet>
    {
        /// <summary>
        /// Returns the first set whose ID is exactly equal (case-sensitive ordinal comparison), or
        /// null if none matches; duplicates after the first are never reached.
        /// </summary>
        public DocumentSet GetByID(string id)
        {
            foreach (DocumentSet docSet in this)
            {
                if (docSet.DocumentSetId == id)
                    return docSet;
            }
            return null;
        }

        public DocumentSet GetByName(string name)
        {
            foreach (DocumentSet documentSet in this)
            {
                if (documentSet.DocumentSetName == name)
                {
                    return documentSet;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same match as GetByID but returns the position, or -1 when the ID is absent.
        /// </summary>
        public int GetDocumentSetIndex(string id)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].DocumentSetId == id)
                    return i;
            }
            return -1;
        }
    }
}
