/*
 * Coordinates profile work between the caller, the data layer in the Data namespace and a remote
 * upload service. Most retrieve, save, delete, disable and restore calls create a fresh data-layer
 * Profile for each call and hand the work to it, after a light argument check. ValidateProfile
 * collects every rule a profile breaks into one ValidationErrors list, numbered in the order the
 * checks run. UploadProfile maps the profile, its sessions, tasks, linked skills and SMEs onto the
 * service's ProfileSummary objects, then sends them with the licensed user's credentials. Any
 * failed upload is turned into a plain Exception carrying the service's error text.
 */
using BRAVEDOR.FenlaRex.SkillPro.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Process.ProfileUploadService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using static BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework;
using DataNS = BRAVEDOR.FenlaRex.SkillPro.Data;

namespace BRAVEDOR.FenlaRex.SkillPro.Process
{
    /// <summary>
    /// Holds no state of its own, so each instance can be created and dropped freely; every method
    /// works only from its arguments and the data layer.
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// Single-letter codes for the kind of profile: job, occupation or curriculum.
        /// </summary>
        public static class ProfileType
        {
            public const string Job = "J";
            public const string Occupation = "O";
            public const string Curriculum = "C";
        }

        #region Constructors

        public Profile() { }

        #endregion Constructors

        #region Retrieve Methods

        /// <summary>
        /// Returns the data layer's list unchanged, as do the other pass-through retrieve methods
        /// below.
        /// </summary>
        public List<KeyValueEntity> RetrieveInformationReleases()
        {
            return new DataNS.Profile().RetrieveInformationReleases();
        }

        public List<KeyValueEntity> RetrieveProfilePurposes()
        {
            return new DataNS.Profile().RetrieveProfilePurposes();
        }

        /// <summary>
        /// Reorders the organization list so that the entry keyed by the literal "Your Company",
        /// when present, sits at index 1, directly after whatever entry the data layer put first.
        /// The rest of the list keeps its relative order. For example, keys [A, B, Your Company, C]
        /// become [A, Your Company, B, C].
        /// </summary>
        public List<KeyValueEntity> RetrieveProfileOrganizations()
        {
            List<KeyValueEntity> organizations = new DataNS.Profile().RetrieveProfileOrganizations();
            // Matches on Key, not Value, and exactly, so case or spacing differences leave the
            // list in the data layer's order.
            KeyValueEntity companyRecord = organizations.Find(kve => kve.Key == "Your Company");

            if (companyRecord != null)
            {
                // Removing before inserting keeps the entry from appearing twice; the insert index
                // counts positions after the removal.
                organizations.Remove(companyRecord);
                organizations.Insert(1, companyRecord);
            }

            return organizations;
        }

        public Organization RetrieveProfileOrganization(string organizationName)
        {
            // Rejects an empty name before reaching the data layer.
            if (organizationName.Length == 0) { throw new Exception("Invalid organization name."); }

            return new DataNS.Profile().RetrieveProfileOrganization(organizationName);
        }

        public Profiles RetrieveProfiles(Common.Data.Analyst user)
        {
            return new DataNS.Profile().RetrieveProfiles(user);
        }

        public Profiles RetrieveDeletedProfiles(Common.Data.Analyst user)
        {
            return new DataNS.Profile().RetrieveDeletedProfiles(user);
        }

        /// <summary>
        /// Runs every check and never stops early, so the caller sees all problems at once. The
        /// checks cover header fields, the summarized-profile limit, having sessions, having a
        /// selected skill, and per-session details. ErrorId starts at 1 and goes up by one for each
        /// error added, across all checks. So three missing header fields followed by a missing
        /// session give ids 1, 2, 3 and 4. Each error carries a ValidationTypes value so the caller
        /// can group errors by area.
        /// </summary>
        public ValidationErrors ValidateProfile(Common.Data.Profile profile, Common.Data.Analyst user)
        {
            int errorId = 0;
            ValidationErrors validationErrors = new ValidationErrors();
            List<RequireField> requiredFields = new List<RequireField>();

            // Each text field counts as missing when it is null or only whitespace; the two id
            // fields count as missing when they are zero.
            if (profile.JobTitle == null || profile.JobTitle.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Job Title", ValidationTypes.Info)); }
            if (profile.InformationReleaseId == 0) 
                { requiredFields.Add(new RequireField("Information Release", ValidationTypes.Info)); }
            if (profile.ProfilePurposeId == 0) 
                { requiredFields.Add(new RequireField("Profile Purpose", ValidationTypes.Info)); }
            if (profile.OrganizationName == null || profile.OrganizationName.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Company Name", ValidationTypes.Organization)); }
            if (profile.Contact == null || profile.Contact.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Company Contact", ValidationTypes.Organization)); }
            if (profile.Title == null || profile.Title.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Title", ValidationTypes.Organization)); }
            if (profile.Street1 == null || profile.Street1.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Company Street", ValidationTypes.Organization)); }
            if (profile.Phone1 == null || profile.Phone1.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Company Phone", ValidationTypes.Organization)); }
            if (profile.City == null || profile.City.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Company City", ValidationTypes.Organization)); }
            if (profile.State == null || profile.State.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Company State", ValidationTypes.Organization)); }
            if (profile.ZipCode == null || profile.ZipCode.Trim().Length == 0) 
                { requiredFields.Add(new RequireField("Company Zip Code", ValidationTypes.Organization)); }

            // Turns the collected header fields into messages such as "* Job Title is a required
            // field.", in the order the checks above ran.
            foreach(RequireField field in requiredFields)
            {
                errorId++;

                ValidationError validationError = new ValidationError()
                {
                    ErrorId = errorId,
                    ErrorType = field.ErrorType,
                    ErrorMessage = "* " + field.FieldDescription + " is a required field."
                };

                validationErrors.Add(validationError);
            }

            // The list is cleared so the per-session checks below can reuse it without repeating
            // header fields.
            requiredFields.Clear();

            // Counts the user's stored profiles, not the one being validated, so a fifth summary
            // is blocked once four summarized profiles exist.
            Profiles desktopProfiles = RetrieveProfiles(user);
            int summarizedCount = 0;

            foreach(Common.Data.Profile desktopProfile in desktopProfiles)
            {
                if (desktopProfile.StatusCode == StatusCodes.Summarized)
                {
                    summarizedCount++;
                }
            }

            // The limit triggers at four or more, e.g. three summarized profiles pass and four
            // produce this error.
            if (summarizedCount >= 4)
            {
                errorId++;

                ValidationError validationError = new ValidationError()
                {
                    ErrorId = errorId,
                    ErrorType = ValidationTypes.Information,
                    ErrorMessage = "* You have reached the maximum limit of 4 summarized profiles.  Please upload a summarized profile before continuing"
                };

                validationErrors.Add(validationError); 
            }

            // A null session list and an empty one are both treated as having no sessions.
            if (profile.Sessions == null || profile.Sessions.Count == 0)
            {
                errorId++;
                
                ValidationError validationError = new ValidationError()
                {
                    ErrorId = errorId,
                    ErrorType = ValidationTypes.Session,
                    ErrorMessage = "* You must have a minimum of 1 session prior to summarizing the profile."
                };

                validationErrors.Add(validationError);
            }

            // A profile passes this check as soon as any one skill has IsAssociated set; the loop
            // stops at the first such skill.
            bool selectedSkill = false;
            foreach (ProfileSkill skill in profile.Skills)
            {
                if (skill.IsAssociated)
                {
                    selectedSkill = true;
                    break;
                }
            }

            if (!selectedSkill)
            {
                errorId++;
                
                ValidationError validationError = new ValidationError()
                {
                    ErrorId = errorId,
                    ErrorType = ValidationTypes.Skills,
                    ErrorMessage = "* You must select one or more skills prior to summarizing the profile."
                };

                validationErrors.Add(validationError);
            }

            if (profile.Sessions != null)
            {
                foreach (Common.Data.Session session in profile.Sessions)
                {
                    // Session-level required fields use the same collect-then-report pattern as
                    // the header, and each message names the session so errors from several
                    // sessions can be told apart.
                    if (session.SessionName == null || session.SessionName.Trim().Length == 0)
                        { requiredFields.Add(new RequireField("Session Name", ValidationTypes.SessionDetail)); }

                    if (!session.SessionDate.HasValue)
                        { requiredFields.Add(new RequireField("Session Date", ValidationTypes.SessionDetail)); }

                    if (session.City == null || session.City.Trim().Length == 0)
                        { requiredFields.Add(new RequireField("Session City", ValidationTypes.SessionDetail)); }

                    if (session.State == null || session.State.Trim().Length == 0)
                        { requiredFields.Add(new RequireField("Session State", ValidationTypes.SessionDetail)); }

                    foreach (RequireField field in requiredFields)
                    {
                        errorId++;

                        ValidationError validationError = new ValidationError()
                        {
                            ErrorId = errorId,
                            ErrorType = field.ErrorType,
                            ErrorMessage = "* " + field.FieldDescription + " is a required field for session '" + session.SessionName + "'."
                        };

                        validationErrors.Add(validationError);
                    }

                    // Clearing after each session keeps one session's missing fields out of the
                    // next session's messages.
                    requiredFields.Clear();

                    // Reconciliation sessions skip the skill-value, linked-task and task-rating
                    // checks; the SME check further down still applies to them.
                    if (session.Type != SessionTypes.Reconciliation)
                    {
                        foreach (SessionSkill sessionSkill in session.SessionSkills)
                        {
                            // A skill counts as blank when either its effective level id or its
                            // entry id is zero. Only one error is raised per session, however many
                            // skills are blank, because of the break below.
                            if (sessionSkill.EffectiveLevelId == 0 || sessionSkill.EntryId == 0)
                            {
                                errorId++;

                                // SessionId is set on session-specific errors so the caller can
                                // point the user to the session at fault.
                                ValidationError validationError = new ValidationError()
                                {
                                    SessionId = session.SessionId,
                                    ErrorId = errorId,
                                    ErrorType = ValidationTypes.SessionSkills,
                                    ErrorMessage = "* One or more of the skill values are blank for session '" + session.SessionName + "'"
                                };

                                validationErrors.Add(validationError);
                                break;
                            }
                        }

                        if (session.LinkedTasks.Count == 0)
                        {
                            errorId++;
                            ValidationError validationError = new ValidationError()
                            {
                                SessionId = session.SessionId,
                                ErrorId = errorId,
                                ErrorType = ValidationTypes.LinkedTasks,
                                ErrorMessage = "* At least one task must be linked for session '" + session.SessionName + "'"
                            };
                            validationErrors.Add(validationError);
                        }

                        foreach (Common.Data.Task task in session.Tasks)
                        {
                            // A negative Importance or ImportanceRounded marks a task as unrated;
                            // as with skills, one error per session is enough.
                            if (task.Importance < 0 || task.ImportanceRounded < 0)
                            {
                                errorId++;

                                ValidationError validationError = new ValidationError()
                                {
                                    SessionId = session.SessionId,
                                    ErrorId = errorId,
                                    ErrorType = ValidationTypes.TaskImportance,
                                    ErrorMessage = "* One or more tasks have not been rated for session '" + session.SessionName + "'"
                                };

                                validationErrors.Add(validationError);
                                break;
                            }
                        }

                    }

                    // Applies to every session type, including reconciliation sessions.
                    if (session.SMEs.Count == 0)
                    {
                        errorId++;

                        ValidationError validationError = new ValidationError()
                        {
                            SessionId = session.SessionId,
                            ErrorId = errorId,
                            ErrorType = ValidationTypes.SME,
                            ErrorMessage = "* At least one SME must be recorded for session '" + session.SessionName + "'"
                        };

                        validationErrors.Add(validationError);
                    }
                }
            }

            return validationErrors;
        }

        public Common.Data.Profile RetrieveProfile(int profileId) { return new DataNS.Profile().RetrieveProfile(profileId); }

        #endregion Retrieve Methods

        #region Calculate Methods

        /// <summary>
        /// Builds a profile number from the current local time to the minute, then the analyst id
        /// padded with leading zeros to four digits. For analyst 42 the result is ten timestamp
        /// digits followed by "0042". PadLeft never truncates, so an id of five or more digits
        /// makes the number longer than fourteen characters.
        /// </summary>
        private string CalculateProfileNumber(int analystId)
        {
            return DateTime.Now.ToString("yyMMddHHmm") + analystId.ToString().PadLeft(4, '0');
        }

        #endregion Calculate Methods

        #region Database Methods

        public Common.Data.Profile Save(Common.Data.Profile profile) { return Save(profile, false); }

        /// <summary>
        /// Assigns a profile number only when none exists yet, so an existing number survives later
        /// saves. The profile is then stored through the data layer, and the result of that call
        /// replaces the argument. With refreshProfile set, the profile is re-read by id so the
        /// caller gets the stored state.
        /// </summary>
        public Common.Data.Profile Save(Common.Data.Profile profile, bool refreshProfile)
        {
            if (profile.ProfileNumber == null || (profile.ProfileNumber != null && profile.ProfileNumber.Length == 0))
            {
                profile.ProfileNumber = CalculateProfileNumber(profile.AnalystId);
            }

            profile = new DataNS.Profile().Save(profile);

            if (refreshProfile)
            {
                // CurrentSessionIndex is copied across the reload so the caller keeps the same
                // session position after RetrieveProfile returns a new object.
                int currentSessionIndex = profile.CurrentSessionIndex;
                profile = RetrieveProfile(profile.ProfileId);
                profile.CurrentSessionIndex = currentSessionIndex;
            }

            return profile;
        }

        /// <summary>
        /// Delete, Disable and Restore each reject a zero id and otherwise pass the id straight to
        /// the data layer.
        /// </summary>
        public void Delete(int profileId)
        {
            if (profileId == 0) { throw new Exception("Invalid Profile Id.");  }

            new DataNS.Profile().Delete(profileId);
        }

        public void ShrinkDatabase()
        {
            new DataNS.Profile().ShrinkDatabase();
        }

        public void Disable(int profileId)
        {
            if (profileId == 0) { throw new Exception("Invalid Profile Id."); }

            new DataNS.Profile().Disable(profileId);
        }

        public void Restore(int profileId)
        {
            if (profileId == 0) { throw new Exception("Invalid Profile Id."); }

            new DataNS.Profile().Restore(profileId);
        }

        #endregion Database Methods

        #region Upload Profile

        /// <summary>
        /// Copies the profile into the service's ProfileSummary shape and then calls the remote
        /// service once. The profile number becomes the summary id, and the version argument is
        /// sent alongside the profile's database version. Sessions are mapped in list order, and
        /// within each session its tasks, skills and SMEs. Nothing is written back to the profile.
        /// Success only logs, and failure throws.
        /// </summary>
        public void UploadProfile(Common.Data.Profile profile, Common.Data.Analyst currentUser, string version)
        {
            Logger.LogEntry("UploadProfile: Initiating Upload. ProfileID=" +  profile.ProfileId, true);
            ProfileSummary profileSummary = new ProfileSummary();

            profileSummary.ProfileSummaryId = profile.ProfileNumber;
            profileSummary.AnalystId = profile.AnalystId;
            profileSummary.OrganizationName = profile.OrganizationName;
            profileSummary.Division = profile.Division;
            profileSummary.Title = profile.Title;
            profileSummary.Phone1 = profile.Phone1;
            profileSummary.Phone2 = profile.Phone2;
            profileSummary.Fax = profile.Fax;
            profileSummary.Street1 = profile.Street1;
            profileSummary.Street2 = profile.Street2;
            profileSummary.City = profile.City;
            profileSummary.State = profile.State;
            profileSummary.ZipCode = profile.ZipCode;
            profileSummary.ProfileType = profile.ProfileTypeId;
            profileSummary.JobTitle = profile.JobTitle;
            profileSummary.Summary = profile.Summary;
            // JobMatchId is trimmed before sending, so surrounding spaces never reach the service.
            profileSummary.JobMatch = profile.JobMatchId.Trim();
            profileSummary.Contact = profile.Contact;
            profileSummary.Version = version;
            profileSummary.DatabaseVersion = profile.DatabaseVersion;
            profileSummary.Email = profile.Email;

            profileSummary.InformationRelease = new InformationRelease();
            profileSummary.InformationRelease.InformationReleaseId = profile.InformationReleaseId;
            profileSummary.InformationRelease.InformationReleaseDescription = profile.InformationRelease;

            profileSummary.ProfilePurpose = new ProfilePurpose();
            profileSummary.ProfilePurpose.ProfilePurposeId = profile.ProfilePurposeId;
            profileSummary.ProfilePurpose.ProfilePurposeDescription = profile.ProfilePurpose;

            List<Partner> partners = new List<Partner>();
            // Partners are held as strings and converted to integer ids; Convert.ToInt32 throws on
            // text that is not a whole number.
            foreach (string s in profile.Partners)
            {
                Partner partner = new Partner();
                partner.PartnerId = Convert.ToInt32(s);
                partners.Add(partner);
            }
            profileSummary.Partners = partners.ToArray();

            profileSummary.ProfileSessionCount = profile.SessionCount;

            List<ProfileSession> profileSessions = new List<ProfileSession>();
            int sessionNumber = 0;

            foreach (Common.Data.Session session in profile.Sessions)
            {
                ProfileSession profileSession = new ProfileSession();
                profileSession.Name = session.SessionName;
                profileSession.SessionDate = session.SessionDate;
                profileSession.City = session.City;
                profileSession.State = session.State;

                // Session type codes: reconciliation sessions and the profile's summary session
                // are both sent as "S", and only reconciliation sessions get ReconSession "Y". The
                // remaining sessions are numbered from 1 in list order. For example, sessions [A,
                // summary B, C] are sent as "1", "S", "2".
                if (session.Type == SessionTypes.Reconciliation)
                {
                    profileSession.ReconSession = "Y";
                    profileSession.SessionType = "S";
                }
                else
                {
                    profileSession.ReconSession = "N";

                    if (session.SessionId == profile.SummarySessionId)
                    {
                        profileSession.SessionType = "S";
                    }
                    else
                    {
                        sessionNumber++;
                        profileSession.SessionType = sessionNumber.ToString();
                    }
                }

                List<ProfileUploadService.Task> profileSessionTasks = new List<ProfileUploadService.Task>();
                foreach (Common.Data.Task sessionTask in session.Tasks)
                {
                    ProfileUploadService.Task profileSessionTask = new ProfileUploadService.Task();
                    profileSessionTask.TaskCode = sessionTask.OccupationalTaskCode;

                    // A task with an empty occupational code is sent with the profile number as
                    // its code instead.
                    if (profileSessionTask.TaskCode.Length == 0)
                    {
                        profileSessionTask.TaskCode = profile.ProfileNumber;
                    }

                    profileSessionTask.Description = sessionTask.Description;
                    // Rounds to one decimal place with halves going away from zero, e.g. 3.25
                    // becomes 3.3 rather than the banker's-rounded 3.2.
                    profileSessionTask.Importance = Math.Round(sessionTask.Importance, 1, MidpointRounding.AwayFromZero);
                    profileSessionTask.RoundedImportance = sessionTask.ImportanceRounded;

                    List<AssociatedSkill> associatedSkills = new List<AssociatedSkill>();
                    // Each task collects the session's linked tasks whose TaskId matches the
                    // task's Id, so a task linked to several skills sends one AssociatedSkill per
                    // link.
                    foreach (LinkedTask linkedTask in session.LinkedTasks)
                    {
                        if (linkedTask.TaskId == sessionTask.Id)
                        {
                            AssociatedSkill associatedSkill = new AssociatedSkill();
                            associatedSkill.AssociatedSkillId = linkedTask.SkillTypeId;
                            associatedSkill.AssociatedSkillDescription = linkedTask.SkillTypeDesc;

                            // The skill type's rating list is fetched only when the link has a
                            // positive level id. That level id is then looked up as a string key
                            // in the list to get its description.
                            Session processSession = new Session();
                            List<KeyValueEntity> levels = new List<KeyValueEntity>();
                            if (IsNumeric(linkedTask.SkillLevelId) && linkedTask.SkillLevelId > 0)
                            {
                                levels = processSession.SkillTypeRatings(linkedTask.SkillTypeId);
                            }

                            string sLevel = string.Empty;
                            if (IsNumeric(linkedTask.SkillLevelId) && linkedTask.SkillLevelId > 0)
                            {
                                sLevel = levels.Find(kve => kve.Key == linkedTask.SkillLevelId.ToString()).Value;
                            }

                            associatedSkill.SkillReason = linkedTask.SkillReason;

                            // A zero or negative level is sent as an empty level id and an empty
                            // level description rather than as a number.
                            if (linkedTask.SkillLevelId > 0)
                            {
                                associatedSkill.SkillLevelId = linkedTask.SkillLevelId.ToString();
                            }
                            else
                            {
                                associatedSkill.SkillLevelId = string.Empty;
                            }

                            associatedSkill.SkillLevel = sLevel;
                            associatedSkill.SkillLevelReason = linkedTask.SkillLevelReason;

                            associatedSkills.Add(associatedSkill);
                        }
                    }

                    profileSessionTask.AssociatedSkills = associatedSkills.ToArray();
                    profileSessionTasks.Add(profileSessionTask);
                }

                profileSession.Tasks = profileSessionTasks.ToArray();

                List<ProfileUploadService.Skill> skills = new List<ProfileUploadService.Skill>();
                foreach (SessionSkill skill in session.SessionSkills)
                {
                    ProfileUploadService.Skill profileSkill = new ProfileUploadService.Skill();
                    profileSkill.SkillId = skill.SkillTypeId;
                    profileSkill.Name = skill.SkillDescription;
                    profileSkill.EntryLevelCode = skill.EntryLevel;
                    profileSkill.EffectiveLevelCode = skill.EffectiveLevel;

                    float importanceSum = 0;
                    float skillPercent = 0;

                    // Passes only the linked tasks belonging to this skill, so the figures
                    // returned describe that skill alone.
                    calculateLinkTaskPercentages(skill.SkillTypeId, session.Tasks,
                        session.LinkedTasks.FindAll(t => t.SkillTypeId == skill.SkillTypeId), out importanceSum, out skillPercent);

                    profileSkill.ImportanceSum = importanceSum;
                    // The percentage is rounded to five decimal places before sending, e.g.
                    // 33.333336 becomes 33.33334.
                    profileSkill.SkillPercent = Convert.ToSingle(Math.Round(skillPercent, 5));
                    skills.Add(profileSkill);
                }

                profileSession.Skills = skills.ToArray();

                List<SubjectMatterExpert> subjectMatterExperts = new List<SubjectMatterExpert>();
                foreach (Common.Data.SME sme in session.SMEs)
                {
                    SubjectMatterExpert expert = new SubjectMatterExpert();
                    expert.Name = sme.Name;
                    expert.JobTitle = sme.JobTitle;
                    expert.Gender = sme.Gender;

                    // Each numeric SME field that IsNumeric rejects is sent as 0.
                    if (IsNumeric(sme.Age)) { expert.Age = Convert.ToInt32(sme.Age); }
                    else { expert.Age = 0; }

                    if (IsNumeric(sme.EmployedYears)) { expert.EmployedYears = Convert.ToInt32(sme.EmployedYears); }
                    else { expert.EmployedYears = 0; }

                    if (IsNumeric(sme.EmployedMonths)) { expert.EmployedMonths = Convert.ToInt32(sme.EmployedMonths); }
                    else { expert.EmployedMonths = 0; }

                    if (IsNumeric(sme.ProfiledJobYears)) { expert.ProfiledJobYears = Convert.ToInt32(sme.ProfiledJobYears); }
                    else { expert.ProfiledJobYears = 0; }

                    if (IsNumeric(sme.ProfiledJobMonths)) { expert.ProfiledJobMonths = Convert.ToInt32(sme.ProfiledJobMonths); }
                    else { expert.ProfiledJobMonths = 0; }

                    expert.JobStatus = sme.JobStatus;

                    expert.Race = new Race();
                    expert.Race.RaceId = sme.RaceId;
                    expert.Race.RaceDescription = sme.RaceDesc;

                    List<Role> roles = new List<Role>();
                    // Each role flag that equals exactly 1 adds one role with a fixed id and short
                    // code; any other value leaves that role out.
                    if (sme.RFI == 1) { Role role = new Role(); role.RoleId = 1; role.RoleDescription = "RFI"; roles.Add(role); }
                    if (sme.AM == 1) { Role role = new Role(); role.RoleId = 2; role.RoleDescription = "AM"; roles.Add(role); }
                    if (sme.AT == 1) { Role role = new Role(); role.RoleId = 7; role.RoleDescription = "AT"; roles.Add(role); }
                    if (sme.BW == 1) { Role role = new Role(); role.RoleId = 9; role.RoleDescription = "BW"; roles.Add(role); }
                    if (sme.WO == 1) { Role role = new Role(); role.RoleId = 10; role.RoleDescription = "WO"; roles.Add(role); }
                    if (sme.GL == 1) { Role role = new Role(); role.RoleId = 12; role.RoleDescription = "GL"; roles.Add(role); }

                    expert.Roles = roles.ToArray();

                    subjectMatterExperts.Add(expert);
                }

                profileSession.SubjectMatterExperts = subjectMatterExperts.ToArray();

                profileSessions.Add(profileSession);
            }

            profileSummary.Sessions = profileSessions.ToArray();

            // The user is re-read as a licensed user by analyst id, and its AnalystId and
            // InternalId serve both as the client credentials and as the first two call arguments.
            Analyst analyst = new Analyst();
            currentUser = analyst.RetrieveLicensedUser(currentUser.AnalystId);

            try
            {
                #region uploadCall

                Logger.LogEntry("UploadProfile: Connecting to Proxy.", true);
                // The using block disposes the service client whether the call succeeds or throws.
                using (ProfileSummaryUploadClient client = new ProfileSummaryUploadClient())
                {
                    client.ClientCredentials.UserName.UserName = currentUser.AnalystId.ToString();
                    client.ClientCredentials.UserName.Password = currentUser.InternalId.ToString();

                    ProfileSummaryUploadResponse response = client.UploadProfile(currentUser.AnalystId.ToString(), currentUser.InternalId.ToString(), profileSummary);
                    
                    if (response.ErrorCode == UploadErrorCode.Success)
                    {
                        Logger.LogEntry("UploadProfile: Upload Successfull.", true);
                    }
                    else
                    {
                        // The exception message begins with the error code and description, then
                        // lists each failed body element on its own line.
                        string uploadException = response.ErrorCode.ToString() + ": " + response.Description + "\n";

                        if (response.FailedBodyElements != null)
                        {
                            foreach (string failedElement in response.FailedBodyElements)
                            {
                                uploadException += failedElement + "\n";
                            }
                        }

                        // This plain Exception is not a FaultException, so the catch below lets it
                        // pass straight to the caller.
                        throw new Exception(uploadException);
                    }
                }
                #endregion uploadCall
            }
            catch (FaultException<ProfileSummmaryUploadFault> exception)
            {
                // A service fault is reshaped into the same message format as an unsuccessful
                // response, so callers handle both cases alike.
                string uploadException = exception.Detail.ErrorType.ToString() + ": " + exception.Detail.Message + "\n";

                if (exception.Detail.FailedBodyElements != null)
                {
                    foreach (string failedElement in exception.Detail.FailedBodyElements)
                    {
                        uploadException += failedElement + "\n";
                    }
                }

                throw new Exception(uploadException);
            }
        }

        /// <summary>
        /// Looks only at session tasks whose rounded importance is 3 or more. For those, it counts
        /// how many are linked to the given links and adds up their rounded importance.
        /// skillPercent is the linked share of those tasks as a percentage. For example, rounded
        /// importances 4, 3, 2 and 5, with links to the tasks rated 4 and 2, give three qualifying
        /// tasks, one of them linked. That yields an importanceSum of 4 and a skillPercent of about
        /// 33.33.
        /// </summary>
        private void calculateLinkTaskPercentages(int skillTypeId, Tasks sessionTasks, List<LinkedTask> linkedTasks, out float importanceSum, out float skillPercent)
        {
            int linkedTaskImportance = 0;
            int sessionTaskImportance = 0;
            importanceSum = 0;
            skillPercent = 0;

            // Both outputs start at zero, so a session with no task rated 3 or higher yields 0 and
            // 0.
            foreach (Common.Data.Task task in sessionTasks)
            {
                if (task.ImportanceRounded >= 3)
                {
                    sessionTaskImportance++;

                    if (linkedTasks.FindAll(t => t.TaskId == task.Id).Count > 0)
                    {
                        linkedTaskImportance++;

                        importanceSum = importanceSum + Convert.ToInt32(task.ImportanceRounded);
                    }
                }
            }

            // The division is done in double and only applied when there is at least one
            // qualifying task, which avoids dividing by zero.
            if (sessionTaskImportance > 0) { skillPercent = Convert.ToSingle((Double)linkedTaskImportance / sessionTaskImportance) * 100; }
        }
        #endregion Upload Profile
    }
}
