using System.Collections.Generic;

namespace DbCapExport
{
    /// <summary>
    /// The index tags of one exported document, in the order they were read from its tag file.
    /// </summary>
    public class TagContainer
    {
        private List<Tag> m_tags = new List<Tag>();

        public List<Tag> Tags
        {
            get { return m_tags; }
            set { m_tags = value; }
        }
    }
}
