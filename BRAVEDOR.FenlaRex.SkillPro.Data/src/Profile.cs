/*
 * Reads and writes profile records in the SkillPro database and maps rows to the shared Profile,
 * Session and ProfileSkill data types. Each method gets its own database object from
 * AssemblyFramework.SkillProDatabase, which creates the file if it is missing, and runs SQL text
 * from Queries with named parameters. Loading goes through ExecuteProfileQuery for the profile
 * columns; the caller then attaches partners, skill links and sessions in separate queries, and
 * sessions are read and written through the Session class. Save and Delete issue several commands
 * one after another, handling the rows that carry a ProfileId around the profile row itself, and
 * Save uses the profile's dirty flags to decide which parts to rewrite.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;

using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries;
using ProfileData = BRAVEDOR.FenlaRex.SkillPro.Common.Data.Profile;
using SessionData = BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session;

namespace BRAVEDOR.FenlaRex.SkillPro.Data
{
    /// <summary>
    /// Holds no fields, so one instance per operation works; every call opens its own database
    /// wrapper.
    /// </summary>
    public class Profile
    {
        public Profile()
        {
        }

        public List<KeyValueEntity> RetrieveInformationReleases()
        {
            // Utilities.RetrieveList is given the query plus the column used as key and the column
            // used as display value for each entry.
            return Utilities.RetrieveList(Queries.RetrieveInformationReleases, "InformationReleaseId",
                                          "InformationReleaseDesc");
        }

        public List<KeyValueEntity> RetrieveProfilePurposes()
        {
            return Utilities.RetrieveList(Queries.RetrieveProfilePurposes, "ProfilePurposeId", "ProfilePurposeDesc");
        }

        public List<KeyValueEntity> RetrieveProfileOrganizations()
        {
            // OrganizationName serves as both key and value, so each entry's key is the name that
            // is shown.
            return Utilities.RetrieveList(Queries.RetrieveOrganizations, "OrganizationName", "OrganizationName");
        }

        public Organization RetrieveProfileOrganization(string organizationName)
        {
            Organization org = null;
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            string sql = Queries.RetrieveOrganization;

            // The argument is lowercased, so any casing of that name matches, and a null name
            // throws. That name reads the row with the lowest ProfileId; any other name reads the
            // row with the highest.
            if (organizationName.ToLower() == "your company")
            {
                sql += " Order By ProfileId Asc";
            }
            else
            {
                sql += " Order By ProfileId Desc";
            }

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(sql))
            {
                dataBase.AddInParameter(dbCommand, "@OrganizationName", DbType.String, organizationName);
                using (IDataReader reader = dataBase.ExecuteReader(dbCommand))
                {
                    if (reader != null)
                    {
                        // Only the first row is mapped; null is returned when no row has this
                        // organization name.
                        if (reader.Read())
                        {
                            org = new Organization();
                            org.OrganizationName = reader["OrganizationName"].ToString();
                            org.Division = reader["Division"].ToString();
                            org.Contact = reader["Contact"].ToString();
                            org.Title = reader["Title"].ToString();
                            org.Email = reader["Email"].ToString();
                            org.Phone1 = reader["Phone1"].ToString();
                            org.Phone2 = reader["Phone2"].ToString();
                            org.Fax = reader["Fax"].ToString();
                            org.Street1 = reader["Street1"].ToString();
                            org.Street2 = reader["Street2"].ToString();
                            org.City = reader["City"].ToString();
                            org.State = reader["State"].ToString();
                            org.ZipCode = reader["ZipCode"].ToString();
                        }
                        reader.Close();
                    }
                }
            }
            return org;
        }

        public void ShrinkDatabase()
        {
            // Goes straight to the engine rather than through SkillProDatabase, so no database
            // file is created by this call.
            AssemblyFramework.ShrinkSkillProDatabaseEngine();
        }

        /// <summary>
        /// Runs the DisableProfile statement for a single id; Restore below runs RestoreProfile in
        /// the same way.
        /// </summary>
        public void Disable(int profileId)
        {
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();
            using (
                DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DisableProfile))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        public void Restore(int profileId)
        {
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();
            using (
                DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RestoreProfile))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        public void Delete(int profileId)
        {
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();
            // The full profile is loaded only to learn its session ids. Each session is removed
            // through Session.DeleteaSession, then the partner and skill-type rows, and the
            // profile row comes last, so rows keyed by this ProfileId go before the profile
            // itself.
            ProfileData profile = RetrieveProfile(profileId);
            Session session = new Session();
            foreach (SessionData modSession in profile.Sessions)
            {
                session.DeleteaSession(modSession.SessionId);
            }
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeletePartners))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteProfileSkillTypes))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
            using (
                DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteProfile))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        public ProfileData Save(ProfileData profile)
        {
            int profileId = 0;
            bool saveSessions = false;
            String sql = String.Empty;

            // ProfileId 0 marks a profile not yet stored: it is inserted and every session is
            // saved at the end. Any other id is updated, and only the current session is saved.
            if(profile.ProfileId == 0)
            {
                //Using the session and recieving the session from the function allows any item marked for validation to be validated
                //in the case where a profile number has to be created for the profile.
                saveSessions = true;
                sql = Queries.InsertProfile;
            }
            else
            {
                sql = Queries.UpdateProfile;
                profileId = profile.ProfileId;
            }

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            // The profile row is written only when ProfileIsDirty is set; otherwise profileId
            // keeps the value chosen above and no insert or update runs.
            if (profile.ProfileIsDirty)
            {
                String informationReleaseId = null;
                // An id of 0 or less is sent as null, so no reference is stored. For example,
                // InformationReleaseId 3 is sent as "3", and 0 is sent as null.
                if (profile.InformationReleaseId > 0)
                {
                    informationReleaseId = profile.InformationReleaseId.ToString();
                }

                String profilePurposeId = null;
                if (profile.ProfilePurposeId > 0)
                {
                    profilePurposeId = profile.ProfilePurposeId.ToString();
                }
               
                // Each size is the parameter's length, for example State 2 and ProfileNumber 14.
                // The declared length 30 must equal the number of initializers, which the compiler
                // checks, so adding a column means changing both. @ProfileId is sent on inserts
                // too, with value 0.
                DbParameter[] dbParameters = new DbParameter[30] {
                   dataBase.CreateParameter("@ProfileId", DbType.Int32, 4, profile.ProfileId),
                   dataBase.CreateParameter("@ProfileNumber", DbType.String, 14, profile.ProfileNumber),
                   dataBase.CreateParameter("@OrganizationName", DbType.String, 100, profile.OrganizationName),
                   dataBase.CreateParameter("@Contact", DbType.String, 100, profile.Contact),
                   dataBase.CreateParameter("@Title", DbType.String, 100, profile.Title),
                   dataBase.CreateParameter("@Email", DbType.String, 50, profile.Email),
                   dataBase.CreateParameter("@Phone1", DbType.String, 14, profile.Phone1),
                   dataBase.CreateParameter("@Phone2", DbType.String, 14, profile.Phone2),
                   dataBase.CreateParameter("@Street1", DbType.String, 100, profile.Street1),
                   dataBase.CreateParameter("@Street2", DbType.String, 100, profile.Street2),
                   dataBase.CreateParameter("@City", DbType.String, 100, profile.City),
                   dataBase.CreateParameter("@State", DbType.String, 2, profile.State),
                   dataBase.CreateParameter("@ZipCode", DbType.String, 10, profile.ZipCode),
                   dataBase.CreateParameter("@ProfileTypeId", DbType.String, 1, profile.ProfileTypeId),
                   dataBase.CreateParameter("@JobTitle", DbType.String, 100, profile.JobTitle),
                   dataBase.CreateParameter("@InformationReleaseId", DbType.Int32, 4, informationReleaseId),
                   dataBase.CreateParameter("@ProfilePurposeId", DbType.Int32, 4, profilePurposeId),
                   dataBase.CreateParameter("@Summary", DbType.String, 1000, profile.Summary),
                   dataBase.CreateParameter("@JobMatchId", DbType.String, 20, profile.JobMatchId),
                   dataBase.CreateParameter("@UploadDate", DbType.DateTime, 8, profile.UploadDate),
                   dataBase.CreateParameter("@StatusCode", DbType.String, 1, profile.StatusCode),
                   dataBase.CreateParameter("@Division", DbType.String, 100, profile.Division),
                   dataBase.CreateParameter("@Fax", DbType.String, 14, profile.Fax),
                   dataBase.CreateParameter("@AnalystId", DbType.Int32, 4, profile.AnalystId),
                   dataBase.CreateParameter("@ShortCompanyName", DbType.String, 250, profile.ShortOrganizationName),
                   dataBase.CreateParameter("@ShortProfileName", DbType.String, 250, profile.ShortProfileName),
                   dataBase.CreateParameter("@ShortJobTitle", DbType.String, 250, profile.ShortJobTitle),
                   dataBase.CreateParameter("@TourDate", DbType.String, 250, profile.TourDate),
                   dataBase.CreateParameter("@ONETVersion", DbType.Int32, 4, profile.DatabaseVersion),
                   dataBase.CreateParameter("@SummarySessionId", DbType.Int32, 4, profile.SummarySessionId)
                 };
                // ExecuteNonQuerySql fills profileId through its out parameter. That value is kept
                // only for inserts, where it becomes the new profile's id; an update keeps the
                // existing ProfileId.
                dataBase.ExecuteNonQuerySql(sql, out profileId, dbParameters);
                if (profile.ProfileId > 0)
                {
                    profileId = profile.ProfileId;
                }
                else
                {
                    // Writing the id back lets the partner statements below, which read
                    // profile.ProfileId, use the newly inserted id.
                    profile.ProfileId = profileId;
                }


               

            }

     

            //Update the partners 
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeletePartners))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profile.ProfileId);
                dataBase.ExecuteNonQuery(dbCommand);
            }

            // Partners are rewritten on every Save, whatever the dirty flags say. The delete above
            // clears all rows for the profile, and each string in Partners, duplicates included,
            // is inserted again; an empty list leaves no partner rows.
            foreach (string partner in profile.Partners)
            {
                using (
                    DbCommand dbCommand = dataBase.GetSqlStringCommand(
                        Queries.InsertPartner))
                {
                    dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profile.ProfileId);
                    dataBase.AddInParameter(dbCommand, "@PartnerNumber", DbType.String, partner);
                    dataBase.ExecuteNonQuery(dbCommand);
                }
            }

            // Skill links are rewritten only when ProfileSkillsIsDirty is set. All rows for the
            // profile are deleted, and only skills with IsAssociated set are inserted back, so an
            // unlinked skill simply has no row.
            if (profile.ProfileSkillsIsDirty)
            {
                using (
                    DbCommand dbCommand = dataBase.GetSqlStringCommand(
                        Queries.DeleteProfileSkillTypes))
                {
                    // The local profileId equals profile.ProfileId at this point on both the
                    // insert and update paths.
                    dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                foreach (ProfileSkill skill in profile.Skills)
                {
                    if (skill.IsAssociated)
                    {
                        using (
                            DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.InsertProfileSkillType))
                        {
                            dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                            dataBase.AddInParameter(dbCommand, "@SkillTypeId", DbType.Int32, skill.SkillTypeId);
                            dataBase.ExecuteNonQuery(dbCommand);
                        }
                    }
                }
            }
            
            // For a new profile, each session is saved under the new profileId and replaced in the
            // list by the object Session.Save returns.
            if (profile.Sessions.Count > 0 && saveSessions)
            {
                for (int x = 0; x < profile.Sessions.Count; x++)
                {
                    Session session = new Session();
                    profile.Sessions[x] = session.Save(profile.Sessions[x], profileId);
                }
            }
            // we should always save the session when saving the profile
            // so that changes to a tour date in the settings also gets
            // saved to the sql sever
            else if (profile.Sessions.Count > 0)
            {
                Session session = new Session();
                // For an existing profile, only the session at CurrentSessionIndex is saved; the
                // index must lie within Sessions or the list indexer throws.
                SessionData currentSession = profile.Sessions[profile.CurrentSessionIndex];
                profile.Sessions[profile.CurrentSessionIndex] = session.Save(currentSession, profileId);
            }

            // Clearing the flags makes a repeat Save skip the profile row and the skill links,
            // while partners and the current session are still written every time.
            profile.ProfileId = profileId;
            profile.ProfileIsDirty = false;
            profile.ProfileSkillsIsDirty = false;
            return profile;
        }

        public Profiles RetrieveProfiles(Analyst user)
        {
            Profiles profiles = null;
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveProfiles))
            {
                dataBase.AddInParameter(dbCommand, "@AnalystId", DbType.Int32, user.AnalystId);
                profiles = ExecuteProfileQuery(dataBase, dbCommand);
            }

            // Each profile costs its own session and skill queries, so N profiles mean 1 + 2N
            // calls from here, plus whatever Session runs. Partners are not loaded by this method.
            foreach (ProfileData profile in profiles)
            {
                Session session = new Session();
                // Sessions are read with false as the second argument, where RetrieveProfile
                // passes true.
                profile.Sessions = session.RetrieveSessions(profile.ProfileId, false);
                profile.Skills = this.RetrieveProfileSkills(profile.ProfileId);
            }
            return profiles;
        }

        public Profiles RetrieveDeletedProfiles(Analyst user)
        {
            Profiles profiles = null;
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (
                DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveDeletedProfiles))
            {
                dataBase.AddInParameter(dbCommand, "@AnalystId", DbType.Int32, user.AnalystId);
                profiles = ExecuteProfileQuery(dataBase, dbCommand);
            }
            // Deleted profiles get their sessions, but no skill query runs, so Skills keeps
            // whatever a new ProfileData starts with.
            foreach (ProfileData profile in profiles)
            {
                Session session = new Session();
                profile.Sessions = session.RetrieveSessions(profile.ProfileId, false);
            }
            return profiles;
        }

        public ProfileData RetrieveProfile(int profileId)
        {
            Profiles profiles = new Profiles();
            ProfileData profile = new ProfileData();

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (
                DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveProfile))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                profiles = ExecuteProfileQuery(dataBase, dbCommand);
                // When no row matches, the empty ProfileData created above is returned instead of
                // null, and the partner, skill and session queries still run.
                if(profiles.Count > 0)
                {    
                    profile = profiles[0];
                }
            }

            using (
                DbCommand dbCommand =
                    dataBase.GetSqlStringCommand(Queries.RetrievePartners))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                using (IDataReader reader = dataBase.ExecuteReader(dbCommand))
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            profile.Partners.Add(reader["PartnerNumber"].ToString());
                        }
                        reader.Close();
                    }
                }
            }

            // Skills use the loaded profile's ProfileId, while partners and sessions use the
            // argument; the two differ only when no row was found.
            profile.Skills = this.RetrieveProfileSkills(profile.ProfileId);

            Session session = new Session();
            profile.Sessions = session.RetrieveSessions(profileId, true);
            return profile;
        }

        private ProfileSkills RetrieveProfileSkills(int profileId)
        {
            ProfileSkills profileSkills = new ProfileSkills();
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();
            using (
                DbCommand dbCommand =
                    dataBase.GetSqlStringCommand(Queries.RetrieveProfileSkillTypes))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                using (IDataReader reader = dataBase.ExecuteReader(dbCommand))
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            ProfileSkill profileSkill = new ProfileSkill();
                            // Every row becomes an entry carrying its IsAssociated flag, so the
                            // list can hold skills not linked to the profile; Save writes back
                            // only the linked ones.
                            profileSkill.SkillTypeId = Convert.ToInt32(reader["SkillTypeId"].ToString());
                            profileSkill.SkillDescription = reader["SkillTypeDesc"].ToString();
                            profileSkill.IsAssociated = Convert.ToBoolean(reader["IsAssociated"]);
                            profileSkills.Add(profileSkill);
                        }
                        reader.Close();
                    }
                }
            }
            return profileSkills;
        }

        private Profiles ExecuteProfileQuery(SqlCeDatabase dataBase, DbCommand dbCommand)
        {
            ProfileData profile = new ProfileData();
            Profiles profiles = new Profiles();
            using (IDataReader reader = dataBase.ExecuteReader(dbCommand))
            {
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        profile = new ProfileData();
                        // Values go through ToString, so a NULL text column becomes an empty
                        // string. Nullable ids and dates are read only when not DBNull and
                        // otherwise keep ProfileData's defaults.
                        profile.AnalystId = Convert.ToInt32(reader["AnalystId"].ToString());
                        profile.ProfileId = Convert.ToInt32(reader["ProfileId"].ToString());
                        profile.ProfileNumber = reader["ProfileNumber"].ToString();
                        profile.OrganizationName = reader["OrganizationName"].ToString();
                        profile.Division = reader["Division"].ToString();
                        profile.Contact = reader["Contact"].ToString();
                        profile.Email = reader["Email"].ToString();
                        profile.Title = reader["Title"].ToString();
                        profile.Phone1 = reader["Phone1"].ToString();
                        profile.Phone2 = reader["Phone2"].ToString();
                        profile.Fax = reader["Fax"].ToString();
                        profile.Street1 = reader["Street1"].ToString();
                        profile.Street2 = reader["Street2"].ToString();
                        profile.City = reader["City"].ToString();
                        profile.State = reader["State"].ToString();
                        profile.ZipCode = reader["ZipCode"].ToString();
                        profile.ProfileTypeId = reader["ProfileTypeId"].ToString();
                        profile.ProfileType = reader["ProfileTypeDesc"].ToString();
                        profile.JobTitle = reader["JobTitle"].ToString();
                        profile.ShortOrganizationName = reader["ShortCompanyName"].ToString();
                        profile.ShortJobTitle = reader["ShortJobTitle"].ToString();
                        profile.ShortProfileName = reader["ShortProfileName"].ToString();
                        profile.TourDate = reader["TourDate"].ToString();
                        // A missing ONETVersion is read as version 14. A present value is unboxed
                        // directly, so the column must hold an int.
                        if (reader["ONETVersion"] != DBNull.Value)
                        {
                            profile.DatabaseVersion = (int)reader["ONETVersion"];
                        }
                        else
                        {
                            profile.DatabaseVersion = 14;
                        }
                        if (reader["InformationReleaseId"] != DBNull.Value)
                        {
                            profile.InformationReleaseId =
                                Convert.ToInt32(reader["InformationReleaseId"].ToString());
                        }
                        profile.InformationRelease = reader["InformationReleaseDesc"].ToString();
                        if (reader["ProfilePurposeId"] != DBNull.Value)
                        {
                            profile.ProfilePurposeId = Convert.ToInt32(reader["ProfilePurposeId"].ToString());
                        }
                        profile.ProfilePurpose = reader["ProfilePurposeDesc"].ToString();
                        profile.Summary = reader["Summary"].ToString();
                        profile.JobMatchId = reader["JobMatchId"].ToString();
                        if (reader["UploadDate"] != DBNull.Value)
                        {
                            profile.UploadDate = Convert.ToDateTime(reader["UploadDate"].ToString());
                        }
                        if (reader["CreationDate"] != DBNull.Value)
                        {
                            profile.CreationDate = Convert.ToDateTime(reader["CreationDate"].ToString());
                        }
                        profile.StatusCode = reader["StatusCode"].ToString();
                        profile.StatusDesc = reader["StatusDesc"].ToString();
                        // SummarySessionId is converted without a DBNull check, so the column must
                        // not be NULL or Convert.ToInt32 throws.
                        profile.SummarySessionId = Convert.ToInt32(reader["SummarySessionId"]);
                        profiles.Add(profile);
                    }
                    reader.Close();
                }
            }
            return profiles;
        }
    }
}
