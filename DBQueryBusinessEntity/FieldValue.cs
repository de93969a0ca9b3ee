namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// The value of one field in a document row. Position is the field's FieldNum.
    /// </summary>
    public class FieldValue
    {
        public string Value { get; set; }

        public int Position { get; set; }

        public string FieldName { get; set; }
    }
}
