/*
 * Exercises ProtocolHelper on several tasks: which active protocols are offered for a set of
 * studies and locations, favourite marking, counting studies linked through a shared protocol, and
 * how protocol data rows are added, cleared, deleted and re-keyed. Most tests build typed DataSets
 * in memory and hand them to the static helpers. The linked-study count instead reads a
 * ProtocolDetail file written under the Server subfolder of the test Folder. Favourites and
 * deLocalize live on the UserPreferenceContainer singleton, so each test sets them back after use.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Clinical
{
    public class ProtocolTests : ClinicalData
    {
        /// <summary>
        /// Searches locations 3 and 4 and returns each ProtocolList row's PROTOCOL_KEY in row
        /// order. That order is what the expected arrays compare against.
        /// </summary>
        private static List<decimal> Offered(List<decimal> studies, bool onlyFavourites = false)
        {
            DataTable list = ProtocolHelper.GetProtocolsByStudiesAndLocation(studies, new List<decimal> { 3, 4 }, onlyFavourites).Tables["ProtocolList"];
            return list.Rows.Cast<DataRow>().Select(r => (decimal)r["PROTOCOL_KEY"]).ToList();
        }

        [Fact]
        public void ActiveProtocolsCoveringEveryStudyAreOfferedWithFavouritesMarked()
        {
            // Only protocol 11 covers both studies 100 and 101. Repeating 101 in the next call
            // must not change the answer.
            Assert.Equal(new decimal[] { 11 }, Offered(new List<decimal> { 100, 101 }));
            Assert.Equal(new decimal[] { 11 }, Offered(new List<decimal> { 100, 101, 101 }));
            // With study 100 alone, protocol 12 also qualifies and is listed before 11.
            Assert.Equal(new decimal[] { 12, 11 }, Offered(new List<decimal> { 100 }));

            ProtocolHelper.AddFavoriteProtocol(12);
            Assert.Equal(new decimal[] { 12 }, ProtocolHelper.GetFavoriteProtocols());
            // With onlyFavourites set, the list is cut down to the favourite protocol 12.
            Assert.Equal(new decimal[] { 12 }, Offered(new List<decimal> { 100 }, true));
            DataTable list = ProtocolHelper.GetProtocolsByStudiesAndLocation(new List<decimal> { 100 }, new List<decimal> { 3 }, false).Tables["ProtocolList"];
            // FAV_CHECK_STATE holds a bool that marks favourites in the offered list.
            Assert.True((bool)list.Select("PROTOCOL_KEY = 12")[0]["FAV_CHECK_STATE"]);
            // Removing the favourite again keeps the singleton from carrying it into other tests.
            ProtocolHelper.RemoveFavoriteProtocol(12);
            Assert.Empty(ProtocolHelper.GetFavoriteProtocols());
        }

        [Fact]
        public void StudiesInAProtocolCountTheOtherStepsOfTheOrderWithTheSameProtocol()
        {
            var pd = new ProtocolDetail();
            // The sixteen values fill four rows. Steps 5001, 5002 and 5003 belong to order 1 with
            // protocols 11, 12 and 11. Step 6001 belongs to order 2 with protocol 11.
            Rows(pd.CURRENT_PROTOCOL_DATA, "PROTOCOL_DATA_KEY,ORDER_KEY,SPS_ID,PROTOCOL_KEY",
                1m, 1m, 5001m, 11m, 2m, 1m, 5002m, 12m, 3m, 1m, 5003m, 11m, 4m, 2m, 6001m, 11m);
            Directory.CreateDirectory(Path.Combine(Folder, "Server"));
            pd.WriteXml(Path.Combine(Folder, "Server", "ProtocolDetail.xml"), XmlWriteMode.WriteSchema);
            // Steps 5001 and 5002 count 2, and 5003 adds 1 because it shares order 1 and protocol
            // 11 with 5001, making 3. Step 6001 also has protocol 11 but sits in order 2, so it is
            // not counted.
            Assert.Equal(3, ProtocolHelper.CountStudiesIncludingLinked(new List<decimal> { 5001, 5002 }));   // 5003 is linked to 5001
            // Step 5002 is the only step of order 1 with protocol 12, so it counts alone.
            Assert.Equal(1, ProtocolHelper.CountStudiesIncludingLinked(new List<decimal> { 5002 }));
        }

        [Fact]
        public void ClearingAProtocolDeletesANewRowAndBlanksASavedOne()
        {
            ProtocolDetail pd = new ProtocolDetail();
            // Adds a row for order 1 and step 50 with protocol 11. Because the row is new, it gets
            // a negative PROTOCOL_DATA_KEY.
            ProtocolHelper.UpdateProtocolDataRow(pd, 1, 50, null, null, null, null, 9, 100, null, null, 11, 3, null);
            var added = pd.CURRENT_PROTOCOL_DATA.Single();
            Assert.Equal(11, added.PROTOCOL_KEY);
            Assert.True(added.PROTOCOL_DATA_KEY < 0);
            // Clearing the protocol of a row that was only added removes the row outright.
            // Select() leaves out deleted rows, so the table shows none.
            ProtocolHelper.UpdateProtocolDataRow(pd, 1, 50, null, null, null, null, 9, 100, null, null, null, null, "no longer");
            Assert.Empty(pd.CURRENT_PROTOCOL_DATA.Select());

            // Key 500, a null PPS_KEY and AcceptChanges make this row Unchanged, like one already
            // stored.
            var saved = pd.CURRENT_PROTOCOL_DATA.AddCURRENT_PROTOCOL_DATARow(1, 51, 0, 9, 100, 0, 0, 12, 3, null, 1, 7, System.DateTime.Today, "Y");
            saved.PROTOCOL_DATA_KEY = 500;
            saved.SetPPS_KEYNull();
            pd.AcceptChanges();
            // For a stored row the delete keeps the row and its SPS_ID, and only nulls the
            // protocol key.
            ProtocolHelper.DeleteProtocolDataRow(pd, 51, "cancelled");
            Assert.Same(saved, pd.CURRENT_PROTOCOL_DATA.Single());
            Assert.True(saved.IsPROTOCOL_KEYNull());
            Assert.Equal(51, saved.SPS_ID);

            // Moves the rows of order 1 with procedure codes 9, 100, 0, 0 onto step 52.
            ProtocolHelper.UpdateSPSIDInProtocolDataRows(pd, 52, 1, 9, 100, 0, 0);
            Assert.Equal(52, saved.SPS_ID);
            // A history row with the same order and codes, whose step is -3.
            Rows(pd.HISTORY_PROTOCOL_DATA, "ORDER_KEY,SPS_ID,RP_CODE_KEY,SPS_CODE_KEY,STUDY_SERIES_KEY,SERIES_SEQUENCE_ID", 1m, -3m, 9m, 100m, 0m, 0m);
            var od = new OrderDetail();
            Rows(od.ORDERED_PROCEDURE_ITEM, "ORDERED_PROCEDURE_KEY,ORDER_KEY,RP_CODE_KEY,SPS_CODE_KEY,STUDY_SERIES_KEY,SERIES_SEQUENCE_ID", 1m, 1m, 9m, 100m, 0m, 0m);
            // Deleting through an ordered procedure item matches rows on order and codes. It nulls
            // the history row's SPS_ID and writes the reason onto the current row.
            ProtocolHelper.DeleteProtocolDataRow(pd, od.ORDERED_PROCEDURE_ITEM[0], od, "Procedure removed");
            Assert.True(pd.HISTORY_PROTOCOL_DATA[0].IsSPS_IDNull());
            Assert.Equal("Procedure removed", saved.REASON_FOR_PROTOCOL_CHANGE);
            ProtocolHelper.DeleteProtocolDataRow(pd, od.ORDERED_PROCEDURE_ITEM[0], od, null);
            // A null reason is stored as an empty string.
            Assert.Equal("", saved.REASON_FOR_PROTOCOL_CHANGE);
            UserPreferenceContainer.getInstance().deLocalize = true;   // each translation wraps the text in *
            ProtocolHelper.DeleteProtocolDataRow(pd, od.ORDERED_PROCEDURE_ITEM[0], od, "Procedure removed");
            // The flag is turned off before asserting, so a failing assert cannot leave the
            // singleton in that mode.
            UserPreferenceContainer.getInstance().deLocalize = false;
            Assert.Equal("*Procedure removed*", saved.REASON_FOR_PROTOCOL_CHANGE);
        }

        [Fact]
        public void ProtocolRowsOfRemovedStudiesAreDeletedPastARowWithoutStudy()
        {
            ProtocolDetail pd = new ProtocolDetail();
            // This row has a protocol but no study step.
            var noStudy = pd.CURRENT_PROTOCOL_DATA.NewCURRENT_PROTOCOL_DATARow();
            noStudy.PROTOCOL_KEY = 11;
            pd.CURRENT_PROTOCOL_DATA.AddCURRENT_PROTOCOL_DATARow(noStudy);
            ProtocolHelper.UpdateProtocolDataRow(pd, 1, 60, null, null, null, null, 9, 100, null, null, 11, 3, null);
            // With an empty SPSDetail, step 60 has no matching step and its row is deleted. The
            // row without a step is kept, and the loop must carry on past it.
            ProtocolHelper.DeleteDetachedProtocolDataRows(pd, new SPSDetail());
            Assert.Same(noStudy, pd.CURRENT_PROTOCOL_DATA.Select().Single());
        }
    }
}
