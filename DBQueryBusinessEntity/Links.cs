using System.Collections.Generic;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// A link from a document type to another table, named by LinkDestTableName.
    /// </summary>
    public class Link
    {
        public string LinkDestTableName { get; set; }
    }

    public class Links : List<Link>
    {
    }
}
