/*
 * Rebuilds a profile from a flat string array that is read in order. The array holds the name, the
 * display name, a field count followed by that many field records, then a state count followed by
 * that many state records. Each nested record's SetData reads its own entries and moves the shared
 * cursor x by reference, so the array must keep exactly this order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DbCapExport;

namespace DbCapAdmin
{
    public class ProfileData
    {

        public List<dbcStateData> DbcStates
        {
            get { return m_dbcstates; }
            set { m_dbcstates = value; }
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

        public List<FieldData> Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }


        private List<FieldData> m_fields = new List<FieldData>();
        private List<dbcStateData> m_dbcstates = new List<dbcStateData>();
        private string m_name = "";
        private string m_displayname = "";


        #region Public Methods


        /// <summary>
        /// Precondition: strdata must hold the name, the display name and both count entries, or
        /// indexing past its end throws IndexOutOfRangeException.
        /// </summary>
        public void SetData(string[] strdata)
        {

            int x = 0;
            int cnt = 0;
            int countstates = 0;
            int countfields = 0;
            int i = 0;

            this.m_name = strdata[x++];
            this.m_displayname = strdata[x++];

            this.m_fields.Clear();
            // A count that fails to parse, or a negative one, gives no records, but its slot is
            // still consumed. For example, "abc" leaves Fields empty and reading goes on to the
            // state count.
            if (int.TryParse(strdata[x++], out cnt))
            {
                countfields = cnt;
            }
            // set fields
            for (i = 0; i < countfields; i++)
            {
                FieldData fld = new FieldData();
                // x is passed by ref so that the next record, or the state count, is read where
                // this record stopped.
                fld.SetData(strdata, ref x);
                this.m_fields.Add(fld);
            }

            this.m_dbcstates.Clear();
            if (int.TryParse(strdata[x++], out cnt))
            {
                countstates = cnt;
            }
            // set states
            for (i = 0; i < countstates; i++)
            {
                dbcStateData state = new dbcStateData();
                state.SetData(strdata, ref x);
                this.m_dbcstates.Add(state);
            }



        }

        #endregion  Public Methods




    }


}
