/*
 * Describes a named, identified set of document details with a global flag, and defines equality
 * over the id, the name and the ordered detail list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DbScanner.BusinessEntities
{
    public class DocumentSet
    {
        public string DocumentSetId { get; set; }
        public bool IsGlobal { get; set; }
        public string DocumentSetName { get; set; }
        public List<DocumentSetDetail> Documents { get; set; }   

        /// <summary>
        /// Override
        /// Check if 2 objects equal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Compares id and name first, then the details pairwise by position using their
            // Equals. The same details in another order are therefore unequal. IsGlobal takes no
            // part in the comparison, and any argument that is not a DocumentSet is never equal.
            DocumentSet docSet = obj as DocumentSet;

            if (docSet == null)
                return false;

            if (DocumentSetId != docSet.DocumentSetId)
                return false;

            if (DocumentSetName != docSet.DocumentSetName)
                return false;

            // If either document list is null, the sets are equal only when both are null.
            if (Documents == null || docSet.Documents == null)
                return Documents == docSet.Documents;
            if (Documents.Count != docSet.Documents.Count)
                return false;

            for (int i = 0; i < Documents.Count;i++ )
            {
                if (Documents[i].Equals(docSet.Documents[i]) == false)
                    return false;
            }

            return true;
        }
    }
}
