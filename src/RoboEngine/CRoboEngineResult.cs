namespace RoboEngine
{
    // The CRoboEngineResult class defines a ResultSet
    // It contains all the properties needed to build an html page
    public class CRoboEngineResult
    {
        public int m_nRank;

        public string m_strTitle;

        public string m_strURL;

        public string m_strSummary;

        public string m_strType;

        public string m_strImage;

        public string m_strFrame;
        // Constructor
        public CRoboEngineResult()
        {
            // Strings start empty rather than null, so they can be read before any data is set.
            m_nRank = 0;
            m_strTitle = m_strURL = m_strSummary = m_strType = m_strImage = 
                m_strFrame = "";
        }
    }
}
