/*
 * Holds a job profile as plain data: organization, contact and address text, lookup ids next to
 * their display text, status, and lists of partners, skills and sessions. The data layer's Save
 * treats a ProfileId of 0 as an insert, acts on the two dirty flags and clears them when it
 * finishes.
 */
using System;
using System.Collections.Generic;

namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    /// <summary>
    /// A job profile with its organization, skills and sessions. A new profile is in progress and
    /// dirty, so its first save inserts it.
    /// </summary>
    public class Profile
    {
        public int AnalystId { get; set; }
        public int ProfileId { get; set; }
        public string ProfileNumber { get; set; } = "";
        public string OrganizationName { get; set; } = "";
        public string Division { get; set; } = "";
        public string Contact { get; set; } = "";
        public string Email { get; set; } = "";
        public string Title { get; set; } = "";
        public string Phone1 { get; set; } = "";
        public string Phone2 { get; set; } = "";
        public string Fax { get; set; } = "";
        public string Street1 { get; set; } = "";
        public string Street2 { get; set; } = "";
        public string City { get; set; } = "";
        public string State { get; set; } = "";
        public string ZipCode { get; set; } = "";
        public string ProfileTypeId { get; set; } = "";
        public string ProfileType { get; set; } = "";
        public string JobTitle { get; set; } = "";
        public string ShortOrganizationName { get; set; } = "";
        public string ShortJobTitle { get; set; } = "";
        public string ShortProfileName { get; set; } = "";
        public string TourDate { get; set; } = "";
        /// <summary>
        /// Read from the ONETVersion column. The data layer sets 14 when that column is null.
        /// </summary>
        public int DatabaseVersion { get; set; }
        /// <summary>
        /// Save sends null for this id and ProfilePurposeId when they are 0 or less, so 0 means no
        /// choice.
        /// </summary>
        public int InformationReleaseId { get; set; }
        public string InformationRelease { get; set; } = "";
        public int ProfilePurposeId { get; set; }
        public string ProfilePurpose { get; set; } = "";
        public string Summary { get; set; } = "";
        public string JobMatchId { get; set; } = "";
        public DateTime? UploadDate { get; set; }
        public DateTime? CreationDate { get; set; }
        /// <summary>
        /// Holds one of the one-letter StatusCodes, starting at the in-progress code.
        /// </summary>
        public string StatusCode { get; set; } = AssemblyFramework.StatusCodes.InProgress;
        public string StatusDesc { get; set; } = "";
        public int SummarySessionId { get; set; }
        public List<string> Partners { get; set; } = new List<string>();
        public ProfileSkills Skills { get; set; } = new ProfileSkills();
        public Sessions Sessions { get; set; } = new Sessions();
        /// <summary>
        /// Position in Sessions of the only session that Save writes for an existing profile.
        /// Sessions returns null, not an exception, for an out-of-range read.
        /// </summary>
        public int CurrentSessionIndex { get; set; }
        /// <summary>
        /// Starts true so that the first Save of a new profile runs the insert.
        /// </summary>
        public bool ProfileIsDirty { get; set; } = true;
        /// <summary>
        /// Save deletes and rewrites the profile's skill types only while this is set.
        /// </summary>
        public bool ProfileSkillsIsDirty { get; set; }

        /// <summary>
        /// Reports 0 when Sessions has been set to null.
        /// </summary>
        public int SessionCount
        {
            get { return Sessions == null ? 0 : Sessions.Count; }
        }
    }

    public class Profiles : List<Profile> { }

    public class ProfileSkill
    {
        public int SkillTypeId { get; set; }
        public string SkillDescription { get; set; } = "";
        /// <summary>
        /// Only skills with this set are stored. Retrieval also returns unassociated skill types,
        /// with this false.
        /// </summary>
        public bool IsAssociated { get; set; }
    }

    public class ProfileSkills : List<ProfileSkill> { }
}
