/*
 * Checks the organisation-tree helpers, the choice of default protocoling organisation and the
 * section manager against the organisation data set up by the ClinicalData base. The tests read
 * and write shared singletons: UserPreferenceContainer, UserContext, SectionManager and
 * RISShellViewDataElements. Later assertions therefore depend on state set earlier in the same
 * test. The protocoling preference changes which input wins, and setting SectionCode is what the
 * shell and user-context checks read back.
 */
using System;
using System.Linq;
using Velneto.Jalnonix;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.DataSetItems;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.Utils.DataSet;
using Xunit;

namespace RIS.Tests.Clinical
{
    public class OrganisationTests : ClinicalData
    {
        [Fact]
        public void HierarchyLocationAndModalityStringsFollowTheTree()
        {
            // Organisation 2 comes back together with its descendants 3 and 4, parent first, as
            // one string separated by comma and space.
            Assert.Equal("2, 3, 4", OrganizationStructureHelper.GetOrgHeirarchyFromParent(2));
            Assert.Equal("/SITE/RAD/CT", OrganizationStructureHelper.GetLocationString(3, "/"));
            // For organisation 3 only its ancestors 2 and 1 are expected. Sorting descending makes
            // the check independent of the order in which the helper returns them.
            Assert.Equal(new decimal[] { 2, 1 }, OrganizationStructureHelper.GetChildAndParentOrgStructures(3).OrderByDescending(k => k));
            Assert.EndsWith("RAD.CT.CT1", ModalityLocation.GetModalityLocationString(30));
            // Modality 30 sits under the RAD.CT.CT1 path, and its facility is expected to be
            // organisation 2.
            Assert.Equal(2, ModalityLocation.GetParentFacilityKey(30));
            Assert.Equal(2m, OrgStructureHelper.GetParentKey(3));
            Assert.Equal(1m, OrgStructureHelper.GetParentKey(1));   // the root is its own
            // DBNull maps to the -1 sentinel, while a resource key of 700 is expected to map to
            // person key 7.
            Assert.Equal(-1m, new ConvertResourceIDKeytoPersonKey().Convert(DBNull.Value));
            Assert.Equal(7m, new ConvertResourceIDKeytoPersonKey().Convert(700m));
        }

        [Fact]
        public void DefaultProtocolingOrganisationTakesProtocolDataThenPreferenceThenOrderThenModality()
        {
            // With every input null there is nothing to choose from, and the -1 sentinel comes
            // back.
            Assert.Equal(-1, OrganizationStructureHelper.GetDefaultProtocolingOrgStructute(null, null, null, null));
            // Only the third argument is given: modality 30 lies under organisation 3, so 3 is
            // returned. The second argument alone gives its own value back.
            Assert.Equal(3, OrganizationStructureHelper.GetDefaultProtocolingOrgStructute(null, null, 30, null));
            Assert.Equal(3, OrganizationStructureHelper.GetDefaultProtocolingOrgStructute(null, 3, null, null));
            // The scheduled step sits at modality 30, and the performed step carries only its key.
            var dsc = new DataSetContainer { spsDetail = new SPSDetail(), ppsDetail = new PPSDetail() };
            Rows(dsc.spsDetail.SPS, "SPS_ID,MODALITY_KEY", 1m, 30m);
            Rows(dsc.ppsDetail.PPS, "PPS_KEY", 1m);
            Assert.Equal(3, ProtocolHelper.GetDefaultProtocolOrg(dsc));   // the performed step has no modality
            // AcceptChanges first makes Delete mark the row Deleted rather than detach a newly
            // added row. GetDefaultProtocolOrg has to skip the deleted row and still reach
            // organisation 3.
            dsc.ppsDetail.AcceptChanges();
            dsc.ppsDetail.PPS[0].Delete();
            Assert.Equal(3, ProtocolHelper.GetDefaultProtocolOrg(dsc));
            // The preference lives on the singleton and stays set after this test.
            UserPreferenceContainer.getInstance().ProtocolingDefaultOrgStructure = 4;
            // The preference 4 beats both the second-argument value 3 and modality 30.
            Assert.Equal(4, OrganizationStructureHelper.GetDefaultProtocolingOrgStructute(null, 3, 30, null));
            // A value in the first argument wins even over the preference 4.
            Assert.Equal(3, OrganizationStructureHelper.GetDefaultProtocolingOrgStructute(3, null, null, null));
        }

        [Fact]
        public void SectionsAreTheThirdLevelAndTheCurrentSectionIsSharedAndAnnounced()
        {
            // Discards any earlier SectionManager so the sections and current code are rebuilt
            // from the current data.
            SectionManager.Instance.ResetInstance();
            SectionManager sections = SectionManager.Instance;
            // Only organisations 3 and 4 count as sections, the level below 2, which is itself
            // below the root 1.
            Assert.Equal(new decimal[] { 3, 4 }, sections.Sections.Keys.OrderBy(k => k));
            Assert.Equal(3, sections.SectionCode); // the first of ANN's role organisations
            // The role organisation keys are held as strings.
            Assert.Contains("3", sections.getUsersRoleOrgKeys);

            bool announced = false;
            sections.OnSectionChanged += (s, e) => announced = true;
            // Assigning SectionCode raises OnSectionChanged before the setter returns. It also
            // copies the code into RISShellViewDataElements and UserContext.CurrentOrganization,
            // as the following asserts show.
            sections.SectionCode = 4;
            Assert.True(announced);
            Assert.Equal("MR room", sections.Section);
            Assert.Equal(4, RISShellViewDataElements.SectionCode);
            Assert.Equal(4, UserContext.getInstance().CurrentOrganization);
            Assert.NotNull(UserContext.getInstance().userDetail.APPLICATION_USER[0].USERID);
        }
    }
}
