using System.Collections.Generic;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// One named flag of a document type, named after ConstantData.DOC_TYPE_* or PER_*.
    /// </summary>
    public class Permission
    {
        public string Name { get; set; }

        public bool Value { get; set; }
    }

    /// <summary>
    /// The flags of a document type. The name indexer matches Name exactly and gives null when no
    /// flag has that name.
    /// </summary>
    public class Permissions : List<Permission>
    {
        public Permission this[string name]
        {
            get { return Find(permission => permission.Name == name); }
        }
    }
}
