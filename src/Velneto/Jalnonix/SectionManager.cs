/*
 * Builds a process-wide list of the organization keys the current user may work in and picks the
 * starting section from it. When the single instance is built, it loads the level-3 organization
 * rows into a key-to-description map and collects the keys from the user's active roles, along
 * with every descendant key. If worklist organizations per user are enabled, it also merges in the
 * user's saved worklist keys and writes the enlarged list back to the user record. Setting
 * SectionCode passes the chosen key to the shell view data and to the user context, and raises
 * OnSectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.DataSetItems;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.Logging;

namespace Velneto.Jalnonix
{
    public class SectionManager
    {
        #region public members

        /// <summary>
        /// Event generated when the section has changed
        /// </summary>
        public event EventHandler OnSectionChanged;


        /// <summary>
        /// Builds a fresh instance, which reloads sections and keys. Handlers attached to
        /// OnSectionChanged on the old instance are not moved to the new one.
        /// </summary>
        public void ResetInstance()
        {
            mInstance = new SectionManager();
        }
        #endregion
        #region Private Members

        /// <summary>
        /// Holds the shared instance that Instance returns. The static constructor creates it
        /// first, and ResetInstance replaces it.
        /// </summary>
        private static SectionManager mInstance;
        /// <summary>
        /// Holds decimal keys as strings and stays null until loadUsersRoleOrgKeys assigns it. The
        /// constructor depends on it being set.
        /// </summary>
        public List<string> mlstRoleOrgKeys = null;
        private decimal mSectionCode;
        /// <summary>
        /// Maps level-3 organization keys to their descriptions. LoadSections fills it, and Section
        /// reads it.
        /// </summary>
        private Dictionary<decimal, string> SectionCodeToTextConverter;

        #endregion

        #region Constructors
        static SectionManager()
        {
            mInstance = new SectionManager();
        }

        /// <summary>
        /// The map must exist before LoadSections runs, and the key list must be loaded before the
        /// default section is picked. The event has no subscribers yet, so the first SectionCode
        /// assignment here only updates the shell view data and the user context.
        /// </summary>
        private SectionManager()
        {
            Logger.Log(101336, "Loading Started:" + DateTime.Now.TimeOfDay);//Start
            SectionCodeToTextConverter = new Dictionary<decimal, string>();

            LoadSections(); //load the sections			

            loadUsersRoleOrgKeys();

            decimal lDefaultSection = UserPreferenceContainer.getInstance().DefaultLocation;

            // Matching is by string, so the default location must format the same way as the
            // stored keys. For example, with a default of 12 and keys ["5","9"], 12 is not found,
            // so the section becomes 5. An empty list gives -1.
            if (mlstRoleOrgKeys.Contains(lDefaultSection.ToString()))
                SectionCode = lDefaultSection;
            else if (mlstRoleOrgKeys.Count > 0)
            {
                lDefaultSection = Convert.ToDecimal(mlstRoleOrgKeys[0]);
                SectionCode = lDefaultSection;
            }
            else
                SectionCode = -1;


            Logger.Log(101336, "Loading Finished:" + DateTime.Now.TimeOfDay);//Finished
        }


        /// <summary>
        /// Keeps the first occurrence of each value in its original order. For example, [5,9,5,12]
        /// becomes [5,9,12].
        /// </summary>
        private List<string> RemoveDuplicateValues(List<string> alstContainingDuplicates)
        {
            List<string> lstRemovedDuplicates = new List<string>();

            foreach (String s in alstContainingDuplicates)
            {
                if (!lstRemovedDuplicates.Contains(s))
                    lstRemovedDuplicates.Add(s);
            }

            return lstRemovedDuplicates;
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Method to load all the sections
        /// </summary>
        public void LoadSections()
        {
            Logger.Log(101334); //Start Loading sections

            // Clearing the map first lets this method be called again. Dictionary.Add throws on a
            // duplicate key, so the merged rows must have unique keys.
            SectionCodeToTextConverter.Clear();
            OrganizationStructure organizationStructureTable = new OrganizationStructure();

            organizationStructureTable.Relations.Clear();

            // Only rows at level 3 of the organization structure become sections.
            organizationStructureTable.Merge(OrgStructureHelper.GetRowsAtLevel(3));

            foreach (OrganizationStructure.ORG_STRUCTURERow org in organizationStructureTable.ORG_STRUCTURE.Rows)
            {
                SectionCodeToTextConverter.Add(org.ORG_STRUCTURE_KEY, org.DESCRIPTION);
            }
        }

        /// <summary>
        /// To load the roles of the logged in user along with their org_structure_keys 
        /// and for each role's key all keys children till facility level
        /// and for each facility get their children till specialty level
        /// </summary>
        public void loadUsersRoleOrgKeys()
        {
            List<string> lstOrgKeysOfAllRolesAndChildren = new List<string>();
            List<string> pWorklistOrgs = new List<string>();

            ApplicationUser lApplicationUser = UserContext.getInstance().userDetail;

            OrganizationStructure lOrganizationStructure = new OrganizationStructure();
            RISDataStore.getInstance().loadLookupTable(lOrganizationStructure);

            try
            {
                string lUserPreferWorklistOrgs = UserContext.getInstance().userDetail.APPLICATION_USER[0].WORKLIST_ORGANIZATIONS;

                lstOrgKeysOfAllRolesAndChildren = getAllOrgKeysAndChildrenFromDB(lApplicationUser, lOrganizationStructure);

                // An empty preference string skips straight to the role-only path. A null string
                // is not equal to string.Empty, so it reaches Split, throws, and is handled by the
                // catch fallback.
                if (GUIConfiguration.getInstance().WorklistOrganizationsPerUser && lUserPreferWorklistOrgs != string.Empty)
                {
                    pWorklistOrgs.AddRange(lUserPreferWorklistOrgs.Split(','));

                    List<string> lstUserPrefWorkListsAndChildren = new List<string>();
                    foreach (string orgKey in pWorklistOrgs)
                    {

                        // Decimal.Parse throws on a blank or non-numeric entry, such as one left
                        // by a trailing comma. Any exception in this block falls back to the keys
                        // from the user's roles.
                        decimal orgStructureKey = Decimal.Parse(orgKey);
                        OrganizationStructure.ORG_STRUCTURERow structureRow = lOrganizationStructure.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(orgStructureKey);
                        lstUserPrefWorkListsAndChildren.AddRange(getAllOrgKeyAndChildrenForUserPref(structureRow));
                    }

                    // Role keys are appended after the preferred keys, so preferred keys come
                    // first after duplicates are removed.
                    lstUserPrefWorkListsAndChildren.AddRange(lstOrgKeysOfAllRolesAndChildren);

                    lstUserPrefWorkListsAndChildren = RemoveDuplicateValues(lstUserPrefWorkListsAndChildren);

                    // Saves only when the merged list is longer than the saved entries. For
                    // example, a saved "5,7" where 5 has child 9, with role keys [5,12], gives
                    // [5,9,7,12]. Four is more than two, so "5,9,7,12" is stored.
                    if (lstUserPrefWorkListsAndChildren.Count > pWorklistOrgs.Count)
                        SaveOrgKeysToAppUser(lstUserPrefWorkListsAndChildren);

                    mlstRoleOrgKeys = lstUserPrefWorkListsAndChildren;
                }
                else
                    mlstRoleOrgKeys = RemoveDuplicateValues(lstOrgKeysOfAllRolesAndChildren);
            }
            catch (Exception e)
            {
                // The fallback rebuilds the list from roles only, so keys already added from
                // preferences are dropped.
                lstOrgKeysOfAllRolesAndChildren.Clear();
                lstOrgKeysOfAllRolesAndChildren = getAllOrgKeysAndChildrenFromDB(lApplicationUser, lOrganizationStructure);

                mlstRoleOrgKeys = lstOrgKeysOfAllRolesAndChildren;
            }
            finally
            {
                // Disposes the lookup dataset whether or not loading succeeded.
                lOrganizationStructure.Dispose();
            }
        }

        /// <summary>
        /// Joins the keys with commas and removes the trailing comma. It then writes the result to
        /// the first APPLICATION_USER row and persists it through the data store.
        /// </summary>
        private void SaveOrgKeysToAppUser(List<string> aLstOfOrgKeysToSave)
        {

            StringBuilder lWorkListString = new StringBuilder();
            string pWorkListOrgs = string.Empty;

            foreach (string workListOrg in aLstOfOrgKeysToSave)
            {
                lWorkListString.Append(workListOrg);
                lWorkListString.Append(",");
            }

            pWorkListOrgs = lWorkListString.ToString().TrimEnd(',');

            ApplicationUser lAppUser = UserContext.getInstance().userDetail;
            lAppUser.APPLICATION_USER[0].WORKLIST_ORGANIZATIONS = pWorkListOrgs;

            RISDataStore.getInstance().updateLookupTable(lAppUser);
        }

        /// <summary>
        /// A key not found in the structure arrives here as a null row and contributes nothing.
        /// Otherwise it returns the key followed by all of its descendants.
        /// </summary>
        private List<string> getAllOrgKeyAndChildrenForUserPref(OrganizationStructure.ORG_STRUCTURERow wOrgRow)
        {
            List<string> lstOrgKeyChild = new List<string>();

            if (wOrgRow != null)
                if (!lstOrgKeyChild.Contains(wOrgRow.ORG_STRUCTURE_KEY.ToString()))
                {
                    lstOrgKeyChild.Add(wOrgRow.ORG_STRUCTURE_KEY.ToString());

                    lstOrgKeyChild.AddRange(getAllOrgKeyChildren(wOrgRow));
                }

            return lstOrgKeyChild;
        }

        /// <summary>
        /// Skips deleted resource rows, rows whose ACTIVE flag is not "Y", and keys missing from
        /// the structure. Each remaining key is followed by its descendants. For example, role key
        /// 5 with children 9 and 10, where 9 has child 14, gives [5,9,14,10].
        /// </summary>
        private List<string> getAllOrgKeysAndChildrenFromDB(ApplicationUser dsAppUser, OrganizationStructure dsOrgStructure)
        {
            List<string> lstOrgKeysAndChildren = new List<string>();

            foreach (ApplicationUser.RESOURCE_IDRow lResourceRow in dsAppUser.RESOURCE_ID)
            {
                if (lResourceRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }//ensures that blank rows are not processed

                decimal resultSet = lResourceRow.ORG_STRUCTURE_KEY;
                OrganizationStructure.ORG_STRUCTURERow structureRow = dsOrgStructure.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(resultSet);
                if (structureRow != null)
                    if (!lstOrgKeysAndChildren.Contains(structureRow.ORG_STRUCTURE_KEY.ToString()) && lResourceRow.ACTIVE == "Y")
                {

                    lstOrgKeysAndChildren.Add(structureRow.ORG_STRUCTURE_KEY.ToString());

                    lstOrgKeysAndChildren.AddRange(getAllOrgKeyChildren(structureRow));
                }
            }

            return RemoveDuplicateValues(lstOrgKeysAndChildren);
        }

        /// <summary>
        /// Walks depth-first. Each child key is added before that child's own descendants, and
        /// every child row is cast to an organization row.
        /// </summary>
        private List<string> getAllOrgKeyChildren(OrganizationStructure.ORG_STRUCTURERow wOrgRow)
        {
            List<string> lstOrgKeyChild = new List<string>();
            if (wOrgRow.Table.ChildRelations.Count > 0)
            {
                foreach (DataRelation orgRelation in wOrgRow.Table.ChildRelations)
                {
                    //Organization 'Inactivation' Improvement
                    if (orgRelation.RelationName == "ORG_STRUCT_X_PROV_TYPE_ID_FK1")
                    {
                        // Rows reached through this relation are not treated as organization
                        // children and are left out of the walk.
                        continue;
                    }
                    else
                    {
                        foreach (DataRow row1 in wOrgRow.GetChildRows(orgRelation))
                        {
                            lstOrgKeyChild.Add(((OrganizationStructure.ORG_STRUCTURERow)(row1)).ORG_STRUCTURE_KEY.ToString());
                            if (row1.Table.ChildRelations.Count > 0)
                            {
                                lstOrgKeyChild.AddRange(getAllOrgKeyChildren((OrganizationStructure.ORG_STRUCTURERow)(row1)));
                            }
                        }
                    }
                }
            }
            return lstOrgKeyChild;
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// The single instance of the section manager
        /// </summary>
        public static SectionManager Instance
        {
            get
            {
                return mInstance;
            }
        }

        /// <summary>
        /// Returns the same list object the instance holds, not a copy.
        /// </summary>
        public List<string> getUsersRoleOrgKeys
        {
            get
            {
                return mlstRoleOrgKeys;
            }
        }

        /// <summary>
        /// Sections
        /// </summary>
        public Dictionary<decimal, string> Sections
        {
            get
            {
                return SectionCodeToTextConverter;
            }
        }

        /// <summary>
        /// Property to get the Section depending upon the Section code
        /// </summary>
        public string Section
        {
            get
            {
                string sec = null;

                // Returns null when the current code is not a known section. This includes -1,
                // which is set when the user has no keys.
                if (SectionCodeToTextConverter.ContainsKey(mSectionCode))
                    sec = SectionCodeToTextConverter[mSectionCode];

                return sec;
            }
        }
        	
        
        /// <summary>
        /// Sets and gets the Section Code
        /// </summary>
        public decimal SectionCode
        {
            get
            {
                return mSectionCode;
            }
            set
            {
                // The order matters. The shell view data is updated before handlers run, and
                // handlers run before the user context's CurrentOrganization changes, so a handler
                // reading the user context still sees the previous organization.
                mSectionCode = value;
                RISShellViewDataElements.SectionCode = value; 
                if (OnSectionChanged != null)
                {
                    // The event is raised on every assignment, even when the value is unchanged,
                    // and it passes null as the event arguments.
                    OnSectionChanged(this, null);
                }
                //Organization 'Inactivation' Improvement -- SectionChange event didn't fire for SMTP PDF's, moved this stmt. to here.
                if (UserContext.getInstance() != null)
                {
                    UserContext.getInstance().CurrentOrganization = mSectionCode;
                }
            }
        }

        #endregion
    }
}
