using System.Collections.Generic;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// The fields of a document type in server order. The name indexer matches FieldName exactly
    /// and gives null when no field has that name.
    /// </summary>
    public class Fields : List<Field>
    {
        public Field this[string fieldName]
        {
            get { return Find(field => field.FieldName == fieldName); }
        }
    }
}
