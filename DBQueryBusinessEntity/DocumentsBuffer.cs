using System.Collections.Generic;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// Documents kept from the current search; emptied before another page is fetched.
    /// </summary>
    public class DocumentsBuffer : List<Document>
    {
        public void ResetDocSearch()
        {
            Clear();
        }
    }
}
