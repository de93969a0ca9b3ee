using System.Collections.Generic;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// One result row of a search. FieldValues is created here, so a reader can add to it at once;
    /// HBlob holds the row's numeric BLOB field, or 0 when it has none.
    /// </summary>
    public class Document
    {
        public Document()
        {
            FieldValues = new List<FieldValue>();
        }

        public List<FieldValue> FieldValues { get; set; }

        public int HBlob { get; set; }
    }
}
