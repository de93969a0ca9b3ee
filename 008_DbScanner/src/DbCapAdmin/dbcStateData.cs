/*
 * Holds one display state (a numeric state, two message strings, two counts and a visibility
 * flag). Only the state and the two messages are filled from a flat string array in which each
 * record takes three consecutive slots.
 */
using System;

namespace DbCapAdmin
{
    /////// DBC State Class ///////
    public class dbcStateData
    {
        String m_tbcdisplaymessage = "";
        String m_onholddisplaymessage = "";

        int m_state;

        private int tcbcount;
        private int onholdcount;

        private bool visible;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public int TcbCount
        {
            get { return tcbcount; }
            set { tcbcount = value; }
        }

        public int OnHoldCount
        {
            get { return onholdcount; }
            set { onholdcount = value; }
        }

        public int State
        {
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;
            }
        }
        public String TbcDisplayMessage
        {
            get
            {
                return m_tbcdisplaymessage;
            }
            set
            {
                m_tbcdisplaymessage = value;
            }
        }
        public String OnHoldDisplayMessage
        {
            get
            {
                return m_onholddisplaymessage;
            }
            set
            {
                m_onholddisplaymessage = value;
            }
        }
        /// <summary>
        /// Reads the slots at dataidx, dataidx+1 and dataidx+2 and leaves dataidx three further on,
        /// so a caller can read records back to back. For example, {"2","a","b"} read from 0 gives
        /// state 2 and dataidx 3. Fewer than three remaining slots throws.
        /// </summary>
        public void SetData(String[] strdata, ref int dataidx)
        {
            int state = 0;
            // A non-numeric state keeps the previous value but still consumes its slot, so both
            // messages are always replaced.
            if (int.TryParse(strdata[dataidx++], out state))
            { m_state = state; }

            m_tbcdisplaymessage = strdata[dataidx++];
            m_onholddisplaymessage = strdata[dataidx++];
        }
    }

}
