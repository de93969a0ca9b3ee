namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// Archive field type codes; the FT values are those of ConstantData.FT_*. DATE is the same
    /// code as FTDATE. FILLER and BARCODE are kinds of capture field that the archive itself has no
    /// code for, so they are numbered after the archive's codes (FieldTypes.UTF8 is 15) and never
    /// equal a type read from the archive.
    /// </summary>
    public enum FieldType
    {
        FTUNKNOWN = 0,
        FTINTEGER = 1,
        FTLONG = 2,
        FTSHORT = 3,
        FTCHAR = 4,
        FTBYTE = 5,
        FTWORD = 6,
        FTDWORD = 7,
        FTFLOAT = 8,
        FTSTRING = 9,
        FTDATE = 10,
        FTTIME = 11,
        FTBLOB = 12,
        FTCURRENCY = 13,
        DATE = 10,
        FILLER = 16,
        BARCODE = 17
    }
}
