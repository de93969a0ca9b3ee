namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// Archive field type codes beyond ConstantData.FT_*: a UTF8 text field is 15.
    /// </summary>
    public enum FieldTypes
    {
        UTF8 = 15
    }
}
