/*
 * Holds scan profiles as an XML-serializable list whose root element is ScanProfiles, with linear
 * lookups by id, by name and for an index. It also holds a record describing a document set. Each
 * lookup returns the first match in list order, or null or -1 when nothing matches.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SyriRia;
using DbScanner.Helpers;

namespace DbScanner.BusinessEntities
{
    [XmlRootAttribute(ElementName = "ScanProfiles", IsNullable = false)]
    public class ScanProfiles : List<ScanProfile>
    {
        public ScanProfile GetProfileById(string id)
        {
            foreach (ScanProfile profile in this)
            {
                // String == compares ordinally and case-sensitively, so ids that differ only in
                // case do not match.
                if (profile.ProfileId == id)
                {
                    return profile;
                }
            }
            return null;
        }

        public ScanProfile GetProfileByName(string profileName)
        {
            foreach (ScanProfile profile in this)
            {
                if (profile.ProfileName == profileName)
                {
                    return profile;
                }
            }
            return null;
        }

        public int GetProfileIndex(string id)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].ProfileId == id)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    public class DocumentSetDetail
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Destination { get; set; }
        public SeparationType Separation { get; set; }
        public int NumOfPage { get; set; }

        public DocumentSetDetail() { }

        /// <summary>
        /// Two details are equal when Name and Destination match; Id, Separation and NumOfPage take
        /// no part, so details that differ only in those fields compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            DocumentSetDetail ds = obj as DocumentSetDetail;
            if (ds == null)
                return false;
            if (this.Name != ds.Name)
                return false;
            if (this.Destination != ds.Destination)
                return false;
            return true;
        }
    }
}
