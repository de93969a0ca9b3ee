// Stand-in for the DbCapture client library's profile list: the {name, display name} pairs that
// ClientIf's GetProfiles calls return.
using System.Collections.Generic;

namespace DbCapCommon
{
    public class Profiles
    {
        private List<string[]> m_profiles = new List<string[]>();

        public int Count
        {
            get { return m_profiles.Count; }
        }

        /// <summary>
        /// Replaces the list held so far.
        /// </summary>
        public void LoadProfiles(List<string[]> profiles)
        {
            m_profiles = new List<string[]>(profiles);
        }

        public string GetProfileName(int index)
        {
            return m_profiles[index][0];
        }

        public string GetProfileDisplayName(int index)
        {
            return m_profiles[index][1];
        }
    }
}
