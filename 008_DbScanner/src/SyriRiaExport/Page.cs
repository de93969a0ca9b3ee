/*
 * Describes one scanned page for export as a front side and a back side, each with a position,
 * name, file name and rotation. The values sit in plain fields behind get/set properties with no
 * checks, so an unset int reads 0 and an unset string reads null.
 */
namespace SyriRiaExport
{
    #region Class Page
    public class Page
    {
        #region Data members

        #region Tagname

        /// <summary>
        /// Front side values: FrontPosition, FrontName, FrontFileName and FrontRotation read and
        /// write these fields directly.
        /// </summary>
        int m_frontposition;
        string m_frontname;
        string m_frontfilename;
        int m_frontrotation;

        /// <summary>
        /// Back side values, mirroring the front fields and exposed through the Back properties.
        /// </summary>
        int m_backposition;
        string m_backname;
        string m_backfilename;
        int m_backrotation;



        #endregion

        #endregion

        #region Properties

        #region Tagname

        public int FrontPosition
        {
            get { return m_frontposition; }
            set { m_frontposition = value; }
        }

        public string FrontName
        {
            get { return m_frontname; }
            set { m_frontname = value; }
        }

        public string FrontFileName
        {
            get { return m_frontfilename; }
            set { m_frontfilename = value; }
        }

        public int FrontRotation
        {
            get { return m_frontrotation; }
            set { m_frontrotation = value; }
        }

        public int BackPosition
        {
            get { return m_backposition; }
            set { m_backposition = value; }
        }
        public string BackName
        {
            get { return m_backname; }
            set { m_backname = value; }
        }
        public string BackFileName
        {
            get { return m_backfilename; }
            set { m_backfilename = value; }
        }

        public int BackRotation
        {
            get { return m_backrotation; }
            set { m_backrotation = value; }
        }
        #endregion

        #endregion

    }
    #endregion
}
