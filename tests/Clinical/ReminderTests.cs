/*
 * Tests ReminderHelper on three tasks. It filters recipient rows down to an organisation subtree.
 * It fills {COLUMN} placeholders in message and title text from one recipient row. It writes
 * message fields as XML per delivery method and parses them back into nested dictionaries.
 * Recipients() builds a fresh table per use, so in-place filtering in one test cannot affect
 * another.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Velneto.RISr2.Lib.ReminderFramework;
using Velneto.RISr2.velvoNor.ReminderFrameWork;
using Xunit;

namespace RIS.Tests.Clinical
{
    public class ReminderTests : ClinicalData
    {
        private static DataTable Recipients()
        {
            DataTable t = new DataTable();
            t.Columns.Add("PERSON_KEY", typeof(decimal));
            t.Columns.Add("ORG_STRUCTURE_KEY", typeof(decimal));
            t.Columns.Add("AGE", typeof(decimal));
            // Four rows: person 1 in organisation 3, aged 42. Person 2 in organisation 5 and
            // person 3 in organisation 4, both without an age. Person 4 has no organisation and is
            // aged 50.
            Rows(t, "PERSON_KEY,ORG_STRUCTURE_KEY,AGE", 1m, 3m, 42m, 2m, 5m, null, 3m, 4m, null, 4m, null, 50m);
            return t;
        }

        [Fact]
        public void RecipientsOutsideTheOrganisationSubtreeAreRemoved()
        {
            DataTable t = Recipients();
            // Filtering on the subtree of 2 removes person 2 (organisation 5) in place. Person 4,
            // with a null organisation, stays. The method returns true because the table has the
            // organisation column.
            Assert.True(ReminderHelper.FilterRecipientsByOrganizationStructure(t, 2));
            Assert.Equal(new decimal[] { 1, 3, 4 }, t.Rows.Cast<DataRow>().Select(r => (decimal)r["PERSON_KEY"]));

            DataTable noOrg = new DataTable();
            noOrg.Columns.Add("PERSON_KEY", typeof(decimal));
            // A table without ORG_STRUCTURE_KEY cannot be filtered, and false comes back.
            Assert.False(ReminderHelper.FilterRecipientsByOrganizationStructure(noOrg, 2));
        }

        [Fact]
        public void PlaceholdersInMessageAndTitleAreFilledOrMarkedMissing()
        {
            DataTable t = Recipients();
            var fields = new Dictionary<string, string> { { "MessageText", "Age {AGE}" }, { "TitleText", "About {AGE}" } };
            // {AGE} in both entries is replaced by that column's value from row 0. The dictionary
            // is updated in place.
            ReminderHelper.PopulateFieldContentAndTitleForRecipient(t.Rows[0], t.Columns["AGE"], fields);
            Assert.Equal("Age 42", fields["MessageText"]);
            Assert.Equal("About 42", fields["TitleText"]);

            fields = new Dictionary<string, string> { { "MessageText", "Age {AGE}" }, { "TitleText", "About {AGE}" } };
            // Row 1 has a null AGE, so each placeholder becomes *Missing Data*.
            ReminderHelper.PopulateFieldContentAndTitleForRecipient(t.Rows[1], t.Columns["AGE"], fields);
            Assert.Equal("Age *Missing Data*", fields["MessageText"]);
            Assert.Equal("About *Missing Data*", fields["TitleText"]);
        }

        [Fact]
        public void MessageDataIsWrittenPerDeliveryMethodAndReadBack()
        {
            // Two fragments are joined into one string. The Email text holds <, > and &, which
            // have to survive the XML round trip unchanged.
            string xml = ReminderHelper.BuildXMLMsgDataByDeliveryMethod(ReminderEnums.ReminderDeliveryMethod.Email,
                    new Dictionary<string, string> { { "MessageText", "Fast <6h> & drink" }, { "TitleText", "Prep" } })
                + ReminderHelper.BuildXMLMsgDataByDeliveryMethod(ReminderEnums.ReminderDeliveryMethod.Voice,
                    new Dictionary<string, string> { { "MessageText", "Call us" }, { "Unknown", "x" } });

            var data = ReminderHelper.getMessageDataByXML(xml);
            Assert.Equal("Fast <6h> & drink", data[ReminderEnums.ReminderDeliveryMethod.Email][ReminderEnums.ReminderMessageFields.MessageText]);
            Assert.Equal("Prep", data[ReminderEnums.ReminderDeliveryMethod.Email][ReminderEnums.ReminderMessageFields.TitleText]);
            // Only one field comes back for Voice, so the key that is not a message field is not
            // kept.
            Assert.Single(data[ReminderEnums.ReminderDeliveryMethod.Voice]);
            // Malformed XML yields an empty result rather than an exception.
            Assert.Empty(ReminderHelper.getMessageDataByXML("<Email><MessageText>broken"));
        }
    }
}
