using System.Linq;
using System.Xml;

namespace RoboEngine
{
    // The CRoboEngineWindow class defines the attributes of the popup window 
    // returned to the client browser when a user clicks on a search result.
    // @since 2.0
    public class CRoboEngineWindow
    {
        // The name of the window
        public string m_strWindowName;
        // The url of the popup window 
        public string m_strHelpURL;
        // Controls whether or not you specify window attributes in the 
        // <select>file.pro. Set to "true" to use the attributes in 
        // <select>file.pro, "false" to use those specified here. (The default
        // value for each attribute is listed in declarations below.)
        public bool m_bUseProp;

        // Specifies that the Toolbar is present if true, absent if false. 
        // The default is true. 
        public bool m_bToolbar;
        // Specifies that the Address field is present if true, absent if false. 
        // The default is true. 
        public bool m_bLocation;
        // Specifies that the Links toolbar is present if true, absent if false. 
        // The default is true. 
        public bool m_bDirectories;
        // Specifies that the Status bar is present the bottom of the window if 
        // true, absent if false. 
        // The default is true. 
        public bool m_bStatus;
        // Specifies that the window displays scrollbars if true, does not if 
        // false. 
        // The default is true. 
        public bool m_bScrollbars;
        // Specifies that the Menubar is visible if true, not visible if false. 
        // The default is true. 
        public bool m_bMenubar;
        // Specifies that the window can be resized if true, remains the same 
        // size if false. The default is true. 
        public bool m_bResizable;

        // Controls the horizontal position at which the window will appear, in 
        // pixels if the m_bLeftPercent is false or in percentage of screen if
        // m_bLeftPercent is true
        public int m_nLeft;
        // Controls the vertical position at which the window will appear, in 
        // pixels if the m_bTopPercent is false or in percentage of screen if
        // m_bTopPercent is true
        public int m_nTop;
        // Controls the width of the window, in pixels if the m_bWidthPercent is 
        // false or in percentage of screen if m_bWidthPercent is true
        public int m_nWidth;
        // Controls the height of the window, in pixels if the m_bHeightPercent
        // is false or in percentage of screen if m_bHeightPercent is true
        public int m_nHeight;
        // Determines if m_nLeft is in pixels or in percentage of screen width
        public bool m_bLeftPercent;
        // Determines if m_nTop is in pixels or in percentage of screen height
        public bool m_bTopPercent;
        // Determines if m_nWidth is in pixels or in percentage of screen width
        public bool m_bWidthPercent;
        // Determines if m_nHeight is in pixels or in percentage of screen
        // height
        public bool m_bHeightPercent;
        // Constructor
        public CRoboEngineWindow()
        {
            // Defaults open a new window at 5% from the left and top, sized 90% of the screen each
            // way, so 5 + 90 = 95% keeps the window on screen.
            m_strWindowName = "_blank";
            m_strHelpURL = "about:blank";
            m_bUseProp = false;
            m_bToolbar = m_bLocation = m_bDirectories = m_bStatus = m_bScrollbars 
                = m_bMenubar = m_bResizable = true;
            m_nLeft = m_nTop = 5;
            m_nWidth = m_nHeight = 90;
            m_bLeftPercent = m_bTopPercent = m_bWidthPercent = m_bHeightPercent 
                = true;
        }
        // Reads in the attributes of this class from an xml encoded string
        // @param strXML A string containing an xml representation of these
        // attributes
        // @ret true if value can be returned
        // @since 2.0
        public bool SetData(string strXML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Data>" + strXML + "</Data>");
            XmlNode root = doc.SelectSingleNode("/*/Window");
            XmlNode style = root.SelectSingleNode("Style");
            XmlNode location = root.SelectSingleNode("Location");
            // Window, Style, Location and every attribute read below must be present, or the call
            // throws. Fields are set one by one, so a throw part way leaves earlier fields already
            // overwritten.
            m_strWindowName = root.Attributes["Name"].InnerText;
            // Only the exact text "1" gives true; "true", "yes" or "" give false.
            m_bUseProp = root.Attributes["UseProp"].InnerText == "1";
            m_strHelpURL = root.Attributes["URL"].InnerText;
            m_bToolbar = style.Attributes["Toolbar"].InnerText == "1";
            m_bLocation = style.Attributes["Location"].InnerText == "1";
            m_bDirectories = style.Attributes["Directories"].InnerText == "1";
            m_bStatus = style.Attributes["Status"].InnerText == "1";
            m_bScrollbars = style.Attributes["Scrollbars"].InnerText == "1";
            m_bMenubar = style.Attributes["Menubar"].InnerText == "1";
            m_bResizable = style.Attributes["Resizable"].InnerText == "1";
            // int.Parse throws FormatException on text that is not an integer, e.g. "90%".
            m_nLeft = int.Parse(location.Attributes["Left"].InnerText);
            m_nTop = int.Parse(location.Attributes["Top"].InnerText);
            m_nWidth = int.Parse(location.Attributes["Width"].InnerText);
            m_nHeight = int.Parse(location.Attributes["Height"].InnerText);
            // A type of "0" means percent and any other value means pixels. For example, Left="5"
            // with LeftType="0" gives 5% of screen width.
            m_bLeftPercent = location.Attributes["LeftType"].InnerText == "0";
            m_bTopPercent = location.Attributes["TopType"].InnerText == "0";
            m_bWidthPercent = location.Attributes["WidthType"].InnerText == "0";
            m_bHeightPercent = location.Attributes["HeightType"].InnerText == "0";
            // Never returns false; failures surface only as exceptions.
            return true;
        }
    }
}
