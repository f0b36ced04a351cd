/*
 * Loads search results from an XML fragment into seven parallel lists and hands them out one at a
 * time through a cursor. SetData fills the lists; Next reads the fields at the cursor into one
 * shared result object; Reset moves the cursor back to the start without touching the data.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;

namespace RoboEngine
{
    public class CRoboEngineResultEnum
    {
        private int m_nIndex;
        /// <summary>
        /// Every successful Next returns this same instance and overwrites it, so a caller keeping
        /// an earlier result sees later values.
        /// </summary>
        private CRoboEngineResult m_cResult = new CRoboEngineResult();
        private ArrayList m_cRanks = new ArrayList();
        private ArrayList m_cTitles = new ArrayList();
        private ArrayList m_cURLs = new ArrayList();
        private ArrayList m_cSummaries = new ArrayList();
        private ArrayList m_cTypes = new ArrayList();
        private ArrayList m_cImages = new ArrayList();
        private ArrayList m_cFrames = new ArrayList();
        public CRoboEngineResultEnum()
        {
            // Minus one means before the first item, so the first Next reads index 0.
            m_nIndex = -1;
        }

        public bool Reset()
        {
            m_nIndex = -1;
            return true;
        }

        public CRoboEngineResult Next()
        {
            m_nIndex++;
            // Only the rank count is checked, because SetData appends to all seven lists in the
            // same loop pass.
            if (m_nIndex < m_cRanks.Count)
            {
                m_cResult.m_nRank = int.Parse(m_cRanks[m_nIndex].ToString());
                m_cResult.m_strTitle = m_cTitles[m_nIndex].ToString();
                m_cResult.m_strURL = m_cURLs[m_nIndex].ToString();
                m_cResult.m_strSummary = m_cSummaries[m_nIndex].ToString();
                m_cResult.m_strType = m_cTypes[m_nIndex].ToString();
                m_cResult.m_strImage = m_cImages[m_nIndex].ToString();
                m_cResult.m_strFrame = m_cFrames[m_nIndex].ToString();
                return m_cResult;
            }
            else
            {
                // Stepping back keeps the cursor on the last item, so calls past the end keep
                // returning null. With two items the index goes 0, 1, then 2 and back to 1.
                m_nIndex--;
                return null;
            }
        }

        public bool SetData(string strXML)
        {
            // All the lists are cleared together to keep their indexes aligned, and the index
            // starts over with them.
            m_nIndex = -1;
            m_cRanks.Clear();
            m_cTitles.Clear();
            m_cURLs.Clear();
            m_cSummaries.Clear();
            m_cTypes.Clear();
            m_cImages.Clear();
            m_cFrames.Clear();
            XmlDocument doc = new XmlDocument();
            // Wrapping lets a fragment with several top-level elements load as one document.
            doc.LoadXml("<Data>" + strXML + "</Data>");
            XmlNodeList itemList = doc.SelectNodes("/*/*/*/SearchResults");
            for (int i = 0, n = itemList.Count; i < n; i++)
            {
                XmlNode node = itemList.Item(i);
                // Each field comes from a child element of the SearchResults node, and Rank is
                // parsed to an int here.
                m_cRanks.Add(int.Parse(node.SelectSingleNode("Rank").
                    InnerText));
                m_cImages.Add(node.SelectSingleNode("Image").InnerText);
                m_cTypes.Add(node.SelectSingleNode("Type").InnerText);
                m_cFrames.Add(node.SelectSingleNode("Frame").InnerText);
                m_cURLs.Add(node.SelectSingleNode("URL").InnerText);
                m_cSummaries.Add(node.SelectSingleNode("Summary").InnerText);
                m_cTitles.Add(node.SelectSingleNode("Title").InnerText);
            }
            return true;
        }
    }

}
