/*
 * Holds the logged-in user's session: a lazily created single instance reached through
 * getInstance, whose constructor subscribes to the data store's lookup-table change notice. Most
 * user facts are read from row 0 of the ApplicationUser dataset kept in the static mUserDetail, so
 * userDetail must be set before those properties are read. Setting userDetail drives the rest: it
 * flags whether a different person logged in, caches the previous login and its language settings
 * in SimpleCache, publishes the file schema and picks the active resource ID. Several fields are
 * static, so every instance shares them and they outlive a replaced instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using CacheImplementation;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;
using r2Win32API;

namespace Velneto.RISr2.velvoNor.Utils
{
	public class UserContext
	{
		/// <summary>
		/// Single shared instance, created by getInstance and cleared by Dispose.
		/// </summary>
		private static UserContext  mInstance;
		private static NetworkCredential mCredentials;
		
		// property private variables
		private decimal			mResourceID_key;
		private string			mResourceDisplayName;
		/// <summary>
		/// Static, so these flags keep their values across instances; the userDetail setter
		/// recomputes mDirtyLogin on each assignment.
		/// </summary>
		private static bool				mDirtyLogin					= false;
		private static bool 			mFirstTimeLogin				= true;
        /// <summary>
        /// While true, the userDetail setter skips caching the previous login and choosing a
        /// resource ID.
        /// </summary>
        public bool InPreLogin = false;
        private LoginState mLoginState					= LoginState.Untried;
        private string mPlainTextPassword = "";

        private static decimal mCurrentOrganizationStructureKey = 0m;
        /// <summary>
        /// Null until CurrentWindowsUserIsAdministrator is first read; that read then stores the
        /// result for this instance.
        /// </summary>
        private bool? mCurrentWindowsUserIsAdministrator = null;

        private static ApplicationUser mApplicationUserDS = new ApplicationUser();
        /// <summary>
        /// Starts at MinValue, so the first read of CurrentApplicationUserDS reloads unless the
        /// store also reports MinValue.
        /// </summary>
        private static DateTime mApplicationUserLastUpdated = DateTime.MinValue;

        public static ApplicationUser CurrentApplicationUserDS
		{
			get
			{
				// Reloads when the store's timestamp for this lookup differs from the one last
				// seen, or when the local copy holds uncommitted changes.
				DateTime lastUpdated = RISDataStore.getInstance().getLookupTableLastUpdated(mApplicationUserDS.DataSetName);
				if (mApplicationUserLastUpdated.CompareTo(lastUpdated) != 0 || mApplicationUserDS.HasChanges())
				{
					RISDataStore.getInstance().loadLookupTable(mApplicationUserDS);
					mApplicationUserLastUpdated = lastUpdated;
				}
				return mApplicationUserDS;
			}
		}

        /// <summary>
        /// Drops the instance and credentials and disposes the user dataset; mUserDetail is
        /// dereferenced without a check, so a user detail must have been set.
        /// </summary>
        public static void Dispose()
        {
            UserContext.mInstance = null;
            mCredentials = null;
            mUserDetail.Dispose();
        }

        public static event EventHandler FileSchemaChanged;

        private UserContext()
		{
			RISDataStore.getInstance().LookupTableChanged += new RISDataStore.LookupTableChangedHandler(UserContext_LookupTableChanged);
		}

	    public event EventHandler LoginSuccessful;
		public event EventHandler LoginFailure;
		public event EventHandler LoginAbort;

		/// <summary>
		/// -1 means no group was chosen, and ModalityScheduleGroupKey then falls back to the
		/// default group.
		/// </summary>
		private decimal currentModalityScheduleGroupKey = -1;

		public LoginState LoginState
		{
			get { return mLoginState; }
			set 
			{
				// The field is stored before any event is raised, so handlers see the new state.
				// At most one event fires and Untried raises none; setting the same state again
				// raises its event again.
				mLoginState = value;
				if (mLoginState == LoginState.Successful && LoginSuccessful != null)
					LoginSuccessful(this, null);
				else if (mLoginState == LoginState.Failed && LoginFailure != null)
					LoginFailure(this, null);
				else if (mLoginState == LoginState.Aborted && LoginAbort != null)
					LoginAbort(this, null);
			}
		}

		/// <summary>
		/// Creates the instance on the first call and returns that same one afterwards until
		/// Dispose clears it.
		/// </summary>
		public static UserContext getInstance()
		{
			if(mInstance==null)
			{
				mInstance=new UserContext();
			}
			return mInstance;
		}

        private void UserContext_LookupTableChanged(List<string> lookups)
        {
            ApplicationUser aus = new ApplicationUser();
            // The change list is compared with the upper-cased dataset name, so it must carry
            // upper-case names.
            if (lookups.Contains(aus.DataSetName.ToUpper()))
            {
                aus = (ApplicationUser) RISDataStore.getInstance().getLookupTable(aus.DataSetName);
                // Finds the current user's row in the freshly fetched table. A FILE_SCHEMA that
                // differs from the one in mUserDetail raises FileSchemaChanged with null sender
                // and args, and mUserDetail itself is left unchanged.
                var rows = aus.APPLICATION_USER.FindByPERSON_KEY(userPersonKey);
                if (rows.FILE_SCHEMA != FileSchema)
                    if (FileSchemaChanged != null)
                        FileSchemaChanged(null, null);
            }
        }

		public NetworkCredential networkCredentials
		{
			get { return mCredentials; }
			set { mCredentials = value; }
		}

		public string userID
		{
			get { return mUserDetail.APPLICATION_USER[0].USERID; } 
		}

        public string DomainOriginalCase { get; set; }
        
        public string userIDOriginalCase { get; set; }

        public string Domain
        {
            get
            {
                // Takes the text after the first '@': "jdoe@north" gives "north", and an ID
                // without '@' gives an empty string.
                string[] splitString = userID.Split('@');
                if (splitString.Length > 1)
                {
                    return splitString[1];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string UserIDWithoutDomain
        {
            get
            {
                // "jdoe@north" gives "jdoe"; an ID without '@' comes back whole.
                string[] splitString = userID.Split('@');
                if (splitString.Length > 0)
                {
                    return splitString[0];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string PlainTextPassword
        {
            get
            {
                return mPlainTextPassword;
            }
            set
            {
                mPlainTextPassword = value;
            }
        }
		
        /// <summary>
        /// WinUser (whoever is running the RISr2 application on the workstation)
        /// is a member of the local Administrator security group
        /// </summary>
        public bool CurrentWindowsUserIsAdministrator
        {
            get
            {
                if (!mCurrentWindowsUserIsAdministrator.HasValue)
                    mCurrentWindowsUserIsAdministrator = WorkstationActivity.isCurrentUserAdmin();
                return mCurrentWindowsUserIsAdministrator.Value;
            }
        }

        public decimal RoleGroupKey { get; set; } = 0;

        public decimal resourceID_key
		{
			get { return mResourceID_key; }
			set
			{
				// Besides storing the key, makes it the default resource in user preferences. When
				// the SaveUserPreferencesWhenChanged setting is true or absent, it also saves
				// preferences at once.
				mResourceID_key = value;
                UserPreferenceContainer.getInstance().DefaultResourceIDKey = value;
                if (GUIConfiguration.getInstance().getBoolean("SaveUserPreferencesWhenChanged", true))
                    UserPreferenceContainer.getInstance().saveUserPreferences(true);
			}
		}

		public string resourceDisplayName
		{
			get { return mResourceDisplayName; }
			set { mResourceDisplayName = value; }
		}

		public decimal ModalityScheduleGroupKey
		{
			get
			{
				if (currentModalityScheduleGroupKey == -1)
					return DefaultModalityScheduleGroupKey;
				else
					return currentModalityScheduleGroupKey;
			}
			set { currentModalityScheduleGroupKey = value; }
		}

		public decimal DefaultModalityScheduleGroupKey
		{
			get
			{
				// Prefers a row flagged 'Y' in the default column, then the first linked row, and
				// returns -1 when the user has no schedule groups.
				var mIDs = (ApplicationUser.USER_X_MOD_SCHED_GROUPRow[])mUserDetail.USER_X_MOD_SCHED_GROUP.Select(
					$"{mUserDetail.USER_X_MOD_SCHED_GROUP.IS_DEFAULTColumn.ColumnName} = 'Y'");
				if (mIDs.Length > 0)
					return mIDs[0].MODALITY_SCHEDULE_GROUP_KEY;
				else if (mUserDetail.USER_X_MOD_SCHED_GROUP.Rows.Count > 0)
                    return ((ApplicationUser.USER_X_MOD_SCHED_GROUPRow) mUserDetail.USER_X_MOD_SCHED_GROUP.Rows[0]).MODALITY_SCHEDULE_GROUP_KEY;
                else
					return -1;
			}
		}

		public decimal FileSchema
		{
            get { return mUserDetail.APPLICATION_USER[0].FILE_SCHEMA; }
		}
		
		public string password
		{
			get { return mUserDetail.APPLICATION_USER[0].PASSWORD; }
		}

		public decimal userPersonKey
		{
			get { return mUserDetail.APPLICATION_USER[0].PERSON_KEY; }
		}

		public DateTime passwordExpiryDate
		{
			// Adds the configured expiry days to the last change date; a change on the 1st with 30
			// days gives the 31st.
			get { return mUserDetail.APPLICATION_USER[0].LAST_PASSWORD_CHANGE_DATE.AddDays(GUIConfiguration.getInstance().PasswordDaysToExpiry); }
		}

		public string passwordNeverExpire
		{
			get { return mUserDetail.APPLICATION_USER[0].PASSWORD_NEVER_EXPIRE.ToString(); }
		}
		
		public string FullName
		{
			get
			{
				// ignore nulls on display
				string wFirstName = "";
				// A null first name is left out together with its trailing space: first "Ann" and
				// last "Lee" give "Ann Lee", and no first name gives "Lee".
				if (mUserDetail.PERSON[0].IsFIRST_NAMENull())
					wFirstName = "";
				else
					wFirstName = mUserDetail.PERSON[0].FIRST_NAME.ToString()+" ";

                var wLastName = mUserDetail.PERSON[0].LAST_NAME.ToString();

				return wFirstName+wLastName;
			}
		}

	    public string FirstMiddleLastName
	    {
      	    get
			{ 
	            // ignore nulls on display
	            var wFirstName = "";
	            if (mUserDetail.PERSON[0].IsFIRST_NAMENull())
	                wFirstName = "";
	            else
	                wFirstName = mUserDetail.PERSON[0].FIRST_NAME.ToString() + " ";

	            var wMiddleName = "";
	            // The middle name follows the same rule, so "Ann", "B" and "Lee" give "Ann B Lee".
	            if (mUserDetail.PERSON[0].IsMIDDLE_NAMENull())
	                wMiddleName = "";
	            else
	                wMiddleName = mUserDetail.PERSON[0].MIDDLE_NAME.ToString() + " ";

                var wLastName = mUserDetail.PERSON[0].LAST_NAME.ToString();

                return $"{wFirstName}{wMiddleName}{wLastName}";
			}
	    }

	    public string NamePrefix
		{
			get
			{
                string wNamePrefix = "";
                if (mUserDetail.PERSON[0].IsNAME_PREFIXNull())
                    wNamePrefix = "";
                else
                    wNamePrefix = mUserDetail.PERSON[0].NAME_PREFIX.ToString();
			    if (wNamePrefix == null) wNamePrefix = "";
				return wNamePrefix;
			}
		}
		
		private static ApplicationUser mUserDetail;
		public ApplicationUser userDetail
		{
			get { return mUserDetail; }
			set 
			{
				// mDirtyLogin is computed before mUserDetail is replaced, because userPersonKey
				// reads the old dataset. It is true on the first assignment, when the person key
				// changes, or when the comparison throws, for example on a null value or an empty
				// user table.
				if (mUserDetail == null)
				{
					mDirtyLogin = true;
				}
				else
				{
					try
					{
						mDirtyLogin = userPersonKey != value.APPLICATION_USER[0].PERSON_KEY;
					}
					catch
					{
						mDirtyLogin = true;
					}
				}
				// Caches the new dataset, plus the language key and right-to-left flag from its
				// PREFERENCES XML. A missing language key is stored as decimal.MinValue and a
				// missing direction as false.
				if (!InPreLogin && value != null)
				{
					//Query the previous login, for the preferences call from R2ExamList
					SimpleCache.getInstance()["ApplicationUser.PrevLogin"] = value;
					//Query previous language and set the previous culture info
					decimal wLangKey = decimal.MinValue;
					bool wRightToLeft = false;
					UserPreferencesDS pds = new UserPreferencesDS();
					pds.ReadXml(new System.IO.StringReader(value.APPLICATION_USER[0].PREFERENCES));
					if (!pds.GUI[0].IsLocalizationLanguageKeyNull())
					{
						wLangKey = pds.GUI[0].LocalizationLanguageKey;
					}
					if (!pds.GUI[0].IsRightToLeftNull())
					{
						wRightToLeft = pds.GUI[0].RightToLeft;
					}
					SimpleCache.getInstance()["ApplicationUser.PrevLang"] = wLangKey;
					SimpleCache.getInstance()["ApplicationUser.PrevRightToLeft"] = wRightToLeft;
				}
				mUserDetail=value;
				if (mUserDetail != null)
				{
					SimpleCache.FileSchema = FileSchema;
				}
				if ((mUserDetail != null) && (mUserDetail.RESOURCE_ID.Count > 0 ))
				{
					if (!InPreLogin)
					{
						bool wValidResourceID = false;
						// Keeps the preferred default resource only when it is non-zero and is one
						// of this user's resource rows. Otherwise the first row becomes both the
						// key and the new default preference.
						if (UserPreferenceContainer.getInstance().DefaultResourceIDKey != 0)
						{
							// Assigns the field rather than resourceID_key, so choosing a resource
							// here does not trigger a preference save.
							mResourceID_key = UserPreferenceContainer.getInstance().DefaultResourceIDKey;
							ApplicationUser.RESOURCE_IDRow mR = mUserDetail.RESOURCE_ID.FindByRESOURCE_ID_KEY(resourceID_key);
							if (mR != null)
							{
								wValidResourceID = true;
							}
						}
						if (!wValidResourceID)
						{
							mResourceID_key = mUserDetail.RESOURCE_ID[0].RESOURCE_ID_KEY;  // 0 = default
							UserPreferenceContainer.getInstance().DefaultResourceIDKey = resourceID_key;
						}
						// The decimal key is cast to int for the lookup by key.
						resourceDisplayName = GetResourceNiceNamebyResourceIDKey((int) resourceID_key, mUserDetail);
					}
				}
				else 
				{
					// With no user or no resource rows the selection is reset; in pre-login with
					// resource rows it is left as it was.
					mResourceID_key = 0;
					resourceDisplayName = null;
				}
			}
		}

		/// <summary>
		/// Builds "&lt;resource ID&gt; &lt;role description&gt;@&lt;org description&gt;", for
		/// example "12 Tech@North", where wI is a RESOURCE_ID_KEY; an unknown key makes a lookup
		/// return null and the call throw.
		/// </summary>
		public static string GetResourceNiceNamebyResourceIDKey(int wI, ApplicationUser wAppUser)
		{
			// getting ResourceRoles from the DataSet i.e. an already_downloaded lookup table, 
			// vs. making a new ResourceRoleDataTable() (which sends the appserver out looking for the related configs)
			ResourceRole resourceRoles = new ResourceRole();
			resourceRoles = (ResourceRole) RISDataStore.getInstance().getLookupTable(resourceRoles.DataSetName);
			OrganizationStructure orgStructures = new OrganizationStructure();
			orgStructures = (OrganizationStructure) RISDataStore.getInstance().getLookupTable(orgStructures.DataSetName);

			string wResourceRoleName = resourceRoles.RESOURCE_ROLE.FindByRESOURCE_ROLE_KEY(wAppUser.RESOURCE_ID.FindByRESOURCE_ID_KEY(wI).RESOURCE_ROLE_KEY).DESCRIPTION.ToString();
			string wOrgStructure = orgStructures.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(wAppUser.RESOURCE_ID.FindByRESOURCE_ID_KEY(wI).ORG_STRUCTURE_KEY).DESCRIPTION.ToString();
			return wAppUser.RESOURCE_ID.FindByRESOURCE_ID_KEY(wI).RESOURCE_ID.ToString() + " " + wResourceRoleName + "@" + wOrgStructure;
		}

		/// <summary>
		/// Same text as the key-based version, but wI is a row position in RESOURCE_ID, so 0 means
		/// the first resource.
		/// </summary>
		public static string GetResourceNiceName(int wI, ApplicationUser wAppUser)
		{
			ResourceRole resourceRoles = new ResourceRole();
			resourceRoles = (ResourceRole) RISDataStore.getInstance().getLookupTable(resourceRoles.DataSetName);
			OrganizationStructure orgStructures = new OrganizationStructure();
			orgStructures = (OrganizationStructure) RISDataStore.getInstance().getLookupTable(orgStructures.DataSetName);
			string wResourceRoleName = resourceRoles.RESOURCE_ROLE.FindByRESOURCE_ROLE_KEY(wAppUser.RESOURCE_ID[wI].RESOURCE_ROLE_KEY).DESCRIPTION.ToString();
			string wOrgStructure = orgStructures.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(wAppUser.RESOURCE_ID[wI].ORG_STRUCTURE_KEY).DESCRIPTION.ToString();
			return wAppUser.RESOURCE_ID[wI].RESOURCE_ID.ToString() + " " + wResourceRoleName + "@" + wOrgStructure;
		}

		// there are corresponding constants declared in the form using this method
		//
		//   inRow[0].ToString(), // ResourceDisplayName wNiceName
		//   inRow[1].ToString(), // resourceId wResourceId
		//   inRow[2].ToString(), // ResourceRoleName wResourceRoleName
		//   inRow[3].ToString(), // OrgStructureName wOrgStructName
		//   inRow[4].ToString(), // Resource ID KEY wResourceIDKey
		//   inRow[5].ToString()  // Resource Role Key wResourceRoleKey

		public static void GetResourceNiceNameAsDataRow(int wI, ApplicationUser wAppUser, DataRow wRowToEdit)
		{
			// wI is a row position. The row to edit must have at least six columns, which are
			// filled in the order listed above, with the keys written as text.
			ResourceRole resourceRoles = new ResourceRole();
			resourceRoles = (ResourceRole) RISDataStore.getInstance().getLookupTable(resourceRoles.DataSetName);
			OrganizationStructure orgStructures = new OrganizationStructure();
			orgStructures = (OrganizationStructure) RISDataStore.getInstance().getLookupTable(orgStructures.DataSetName);
	
			string resourceId = wAppUser.RESOURCE_ID[wI].RESOURCE_ID.ToString();
			string wResourceRoleName = resourceRoles.RESOURCE_ROLE.FindByRESOURCE_ROLE_KEY(wAppUser.RESOURCE_ID[wI].RESOURCE_ROLE_KEY).DESCRIPTION.ToString();
			string wOrgStructName = orgStructures.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(wAppUser.RESOURCE_ID[wI].ORG_STRUCTURE_KEY).DESCRIPTION.ToString();
			string resourceIdKey = wAppUser.RESOURCE_ID[wI].RESOURCE_ID_KEY.ToString();

			string resourceNiceName  = resourceId + " " + wResourceRoleName + "@" + wOrgStructName;
			string resourceRoleKey = wAppUser.RESOURCE_ID[wI].RESOURCE_ROLE_KEY.ToString();
			
			wRowToEdit[0] = resourceNiceName;  
			wRowToEdit[1] = resourceId;
			wRowToEdit[2] = wResourceRoleName;
			wRowToEdit[3] = wOrgStructName;
			wRowToEdit[4] = resourceIdKey;
			wRowToEdit[5] = resourceRoleKey;
		}

		public decimal GetResourceOrganizationStructureKey()
		{
			// Selects the current resourceID_key in the PersonResource lookup and takes the first
			// match; when nothing matches, indexing [0] throws.
			PersonResource pr = (PersonResource) RISDataStore.getInstance().getLookupTable("PersonResource");
			return ((PersonResource.RESOURCE_IDRow) pr.RESOURCE_ID.Select(string.Format("RESOURCE_ID_KEY = {0}", resourceID_key))[0]).ORG_STRUCTURE_KEY;
		}

        public bool dirtyLogin
        {
            get { return mDirtyLogin; }
            set { mDirtyLogin = value; }
        }

        public bool firstTimeLogin
        {
            get { return mFirstTimeLogin; }
            set { mFirstTimeLogin = value; }
        }

		public bool IsUserLoggedIn
		{
			get
			{
				// Not logged in when there is no dataset, the user ID is blank, or it is R2CONFIG
				// in any letter case.
				if (this.userDetail == null || this.userDetail.APPLICATION_USER == null ||
					this.userDetail.APPLICATION_USER[0].USERID.Trim() == "")
					return false;
				else if (this.userDetail.APPLICATION_USER[0].USERID.Trim().ToUpper() == "R2CONFIG")
					return false;
				else
					return true;
			}
		}

        public decimal CurrentOrganization
        {
            get { return mCurrentOrganizationStructureKey; }
            set { mCurrentOrganizationStructureKey = value; }
        }

        public static string GetWSPathStringForDWFiles()
        {
            string wsPath = "";
            if (RISDataStore.getInstance() != null)
            {
                string url = RISDataStore.getInstance().Url;
                int offset = url.IndexOf("://") + 3;
                wsPath = url.Substring(url.IndexOf('/', offset) + 1);

                int lastSlash = wsPath.LastIndexOf('/');
                if (lastSlash != -1)
                {
                    wsPath = wsPath.Substring(0, lastSlash).Replace('/', '_');
                }
            }
            return wsPath + "_FS-" + UserContext.getInstance().FileSchema + "-" + UserContext.getInstance().userPersonKey;
        }

		public string DataMotionUsers
		{
			get
            {
                var dataMotionUsers = string.Empty;

                // Any failure while reading, such as no user dataset or a null column, yields an
                // empty string; the setter has no such guard.
                try
                {
                    dataMotionUsers = mUserDetail.APPLICATION_USER[0].DATA_MOTION_USERS;
                }
                catch
                {
                }

                return dataMotionUsers;
            }
            set
            {
                mUserDetail.APPLICATION_USER[0].DATA_MOTION_USERS = value;
            }
        }
    }
}
