/*
 * Holds one field definition and fills it from five consecutive entries of a string array through
 * SetData.
 */
#region


#endregion

namespace DbCapAdmin
{
    public class FieldData
    {
        private string m_name = "";
        private string m_displayname = "";
        private int m_datatype = 0;
        private int m_datalocation = 0;
        private int m_hidden = 0;

        public int Hidden
        {
            get { return m_hidden; }
            set { m_hidden = value; }
        }
        public int DataType
        {
            get { return m_datatype; }
            set { m_datatype = value; }
        }
        public int DataLocation
        {
            get { return m_datalocation; }
            set { m_datalocation = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string DisplayName
        {
            get { return m_displayname; }
            set { m_displayname = value; }
        }

        /// <summary>
        /// Reads name, display name, data location, data type and hidden flag in that order, so
        /// location comes before type in the array. It advances dataidx by five even when a number
        /// fails to parse, and a failed parse keeps the previous value. Example: with dataidx 3,
        /// entries 3 to 7 are read and dataidx ends at 8.
        /// </summary>
        public void SetData(string[] strdata, ref int dataidx)
        {
            int v = 0;
            m_name = strdata[dataidx++];
            m_displayname = strdata[dataidx++];
            if (int.TryParse(strdata[dataidx++], out v))
                m_datalocation = v;

            if (int.TryParse(strdata[dataidx++], out v))
                m_datatype = v;

            if (int.TryParse(strdata[dataidx++], out v))
                m_hidden = v;
        }
    }
}
