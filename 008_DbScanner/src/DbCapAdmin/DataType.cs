namespace DbCapAdmin
{
    /// <summary>
    /// DbCapture field data types that hold dates (FieldData.DataType); the profile and tag
    /// screens treat exactly the values 3, 100, 101 and 102 as dates.
    /// </summary>
    public enum DataType
    {
        DATE = 3,
        GD_FORMAT_69 = 100,
        AGLD_DATE = 101,
        CNTD_DATE = 102
    }
}
