namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// A field of a document type. FieldType is the archive's type code (see FieldType and
    /// FieldTypes). Query and QueryType hold a search condition on this field: the value and the
    /// operator code (ConstantData.SO_*).
    /// </summary>
    public class Field
    {
        public string FieldName { get; set; }

        public string FieldDisplayName { get; set; }

        public int FieldNum { get; set; }

        public int FieldType { get; set; }

        public bool IsHidden { get; set; }

        public string Query { get; set; }

        public string QueryType { get; set; }
    }
}
