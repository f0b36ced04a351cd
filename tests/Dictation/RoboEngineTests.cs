/*
 * Checks how the help search engine's result enumerator and window settings parse their XML. The
 * enumerator takes a whole result document in SetData and yields, through Next, the SearchResults
 * elements found exactly two levels below the root. Reset or a new SetData starts it over. The
 * window object keeps its defaults until SetData reads attributes from the Window, Style and
 * Location elements.
 */
using RoboEngine;
using Xunit;

namespace RIS.Tests.Dictation
{
    public class RoboEngineTests
    {
        /// <summary>
        /// Builds one SearchResults element with every field set, so each field can be checked; URL
        /// and summary follow from the title, e.g. title Orders gives Orders.htm and "about
        /// Orders".
        /// </summary>
        static string Result(int rank, string title) =>
            $"<SearchResults><Rank>{rank}</Rank><Image>i.gif</Image><Type>topic</Type><Frame>main</Frame>" +
            $"<URL>{title}.htm</URL><Summary>about {title}</Summary><Title>{title}</Title></SearchResults>";

        [Fact]
        public void SearchResultsAreReadInOrderUntilNullAndResetStartsOver()
        {
            var results = new CRoboEngineResultEnum();
            // Results sit at the third level: the root Search, then Found, then SearchResults.
            results.SetData("<Search><Found>" + Result(7, "Orders") + Result(3, "Worklist") + "</Found></Search>");

            var first = results.Next();
            Assert.Equal(7, first.m_nRank);
            Assert.Equal("Orders.htm", first.m_strURL);
            Assert.Equal("about Orders", first.m_strSummary);
            Assert.Equal(("i.gif", "topic", "main"), (first.m_strImage, first.m_strType, first.m_strFrame));
            var second = results.Next();
            // Next hands back the same object refilled with the next result, so a caller must copy
            // its fields before calling again.
            Assert.Same(first, second);
            Assert.Equal("Worklist", second.m_strTitle);
            Assert.Null(results.Next());
            // Past the end, every further call gives null rather than an exception.
            Assert.Null(results.Next());

            results.Reset();
            Assert.Equal("Orders", results.Next().m_strTitle);
        }

        [Fact]
        public void SearchResultsAtOtherDepthsAreNotRead_AndNewDataReplacesOld()
        {
            var results = new CRoboEngineResultEnum();
            results.SetData("<Search><Found>" + Result(1, "A") + "</Found></Search>");
            // Results directly under the root are ignored, and the earlier data are gone, so
            // nothing is returned.
            results.SetData("<Search>" + Result(2, "Shallow") + "</Search>");
            Assert.Null(results.Next());

            results.SetData("<S><F>" + Result(1, "A") + Result(2, "B") + "</F></S>");
            results.Next(); results.Next();
            // New data also reset the position: after both old results were read, the first new
            // one comes next.
            results.SetData("<S><F>" + Result(3, "C") + Result(4, "D") + Result(5, "E") + "</F></S>");
            Assert.Equal("C", results.Next().m_strTitle);
        }

        [Fact]
        public void SearchResultWithoutRankFails()
        {
            var results = new CRoboEngineResultEnum();
            // The failure comes from SetData itself, so parsing happens there, before any call to
            // Next.
            Assert.Throws<System.NullReferenceException>(() =>
                results.SetData("<S><F><SearchResults><Title>t</Title></SearchResults></F></S>"));
        }

        [Fact]
        public void WindowDefaultsOpenBlankNinetyPercentWindow()
        {
            var w = new CRoboEngineWindow();
            Assert.Equal(("_blank", "about:blank", false), (w.m_strWindowName, w.m_strHelpURL, w.m_bUseProp));
            // Left and top of 5 and width and height of 90, all as percentages.
            Assert.Equal((5, 5, 90, 90), (w.m_nLeft, w.m_nTop, w.m_nWidth, w.m_nHeight));
            Assert.True(w.m_bLeftPercent && w.m_bTopPercent && w.m_bWidthPercent && w.m_bHeightPercent);
            Assert.True(w.m_bToolbar && w.m_bLocation && w.m_bDirectories && w.m_bStatus && w.m_bScrollbars && w.m_bMenubar && w.m_bResizable);
        }

        [Fact]
        public void WindowSetDataReadsNameStyleAndLocation()
        {
            var w = new CRoboEngineWindow();
            w.SetData("<Window Name='help' UseProp='1' URL='h/index.htm'>" +
                      "<Style Toolbar='0' Location='1' Directories='true' Status='1' Scrollbars='0' Menubar='1' Resizable='1'/>" +
                      "<Location Left='10' Top='20' Width='640' Height='50' LeftType='0' TopType='1' WidthType='1' HeightType='0'/></Window>");
            Assert.Equal(("help", "h/index.htm", true), (w.m_strWindowName, w.m_strHelpURL, w.m_bUseProp));
            Assert.False(w.m_bToolbar);
            Assert.False(w.m_bDirectories); // only "1" reads as true
            Assert.True(w.m_bLocation && w.m_bStatus && w.m_bMenubar && w.m_bResizable);
            // The values are read as plain integers.
            Assert.Equal((10, 20, 640, 50), (w.m_nLeft, w.m_nTop, w.m_nWidth, w.m_nHeight));
            // A type of 0 marks a percentage and 1 an absolute value: Left and Height have type 0,
            // Top and Width have type 1.
            Assert.Equal((true, false, false, true), (w.m_bLeftPercent, w.m_bTopPercent, w.m_bWidthPercent, w.m_bHeightPercent));
        }

        [Fact]
        public void WindowSetDataRejectsNonNumericSize()
        {
            var w = new CRoboEngineWindow();
            // "90%" is not an integer, so reading Left fails; the percentage is carried by
            // LeftType, not by the value.
            Assert.Throws<System.FormatException>(() => w.SetData(
                "<Window Name='n' UseProp='0' URL='u'><Style Toolbar='1' Location='1' Directories='1' Status='1' Scrollbars='1' Menubar='1' Resizable='1'/>" +
                "<Location Left='90%' Top='0' Width='1' Height='1' LeftType='0' TopType='0' WidthType='0' HeightType='0'/></Window>"));
        }
    }
}
