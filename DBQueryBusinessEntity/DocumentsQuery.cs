using System.Collections.Generic;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// The page of search results on show: the rows CurrentRangeStart to CurrentRangeEnd - 1 of
    /// DocumentMatched matches, in pages of DocumentRange rows. A deleted row is held as null.
    /// </summary>
    public class DocumentsQuery : List<Document>
    {
        public int CurrentRangeStart { get; set; }

        public int CurrentRangeEnd { get; set; }

        public int DocumentRange { get; set; }

        public int DocumentMatched { get; set; }
    }
}
