using DBQuery.DataAccess;
using DBQuery.BusinessEntity;

namespace DBQuery.BusinessLogic
{
    /// <summary>
    /// Reads the links whose source is a document type.
    /// </summary>
    public class LinkBC
    {
        /// <summary>
        /// One Link per link the server holds for the table, in server order; an empty list when the
        /// link search cannot be made. The link buffer and the link search are both given back.
        /// </summary>
        public Links GetLinks(int server, string tableName)
        {
            var links = new Links();
            var linksDac = new LinksDAC();
            int numLink = 0;

            int linkSearch = linksDac.CreateLink(server, tableName);
            if (linkSearch == 0) return links;

            int linkBuffer = linksDac.GetLinks(server, linkSearch, ref numLink);
            if (linkBuffer != 0)
            {
                for (int i = 0; i < numLink; ++i)
                {
                    links.Add(new Link { LinkDestTableName = linksDac.GetLinkDestTable(linkBuffer, i) });
                }
                new ServerDAC().FreeBuffer(linkBuffer);
            }
            linksDac.EndLinkSearch(server, linkSearch);
            return links;
        }
    }
}
