/*
 * Holds one named value with a numeric status and a status message. A new tag starts with status 0
 * and with empty name, value and message strings, so none of them is null until a setter assigns
 * null.
 */
namespace DbCapExport
{
    public class Tag
    {
        private int m_status;
        private string m_value;
        private string m_name;
        private string m_statusmessage = "";

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public string StatusMessage
        {
            get { return m_statusmessage; }
            set { m_statusmessage = value; }
        }

        public Tag()
        {
            m_status = 0;
            m_value = "";
            m_name = "";
        }



    }


}
