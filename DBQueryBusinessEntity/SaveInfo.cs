namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// Describes a document download; only handed on to the data layer.
    /// </summary>
    public class SaveInfo
    {
    }
}
