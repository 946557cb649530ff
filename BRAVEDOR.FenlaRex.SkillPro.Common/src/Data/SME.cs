/*
 * Holds one subject-matter expert's personal and tenure details for a session, with SMEs as the
 * list type that a Session keeps. Age and the years and months of tenure are text that defaults to
 * empty, so no numeric range is enforced here.
 */
using System.Collections.Generic;

namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    /// <summary>
    /// A subject-matter expert of a session; the flags are 1 for each skill the SME rated.
    /// </summary>
    public class SME
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public string JobTitle { get; set; } = "";
        public string CompanyName { get; set; } = "";
        public string Gender { get; set; } = "";
        /// <summary>
        /// Id paired with its display text in RaceDesc.
        /// </summary>
        public int RaceId { get; set; }
        public string RaceDesc { get; set; } = "";
        public string Age { get; set; } = "";
        public int JobStatus { get; set; }
        public string EmployedYears { get; set; } = "";
        public string EmployedMonths { get; set; } = "";
        public string ProfiledJobYears { get; set; } = "";
        public string ProfiledJobMonths { get; set; } = "";
        public string TotalJobYears { get; set; } = "";
        public string TotalJobMonths { get; set; } = "";
        /// <summary>
        /// The six flags start at 0, meaning not rated under the class summary's rule. A byte can
        /// hold any value up to 255.
        /// </summary>
        public byte RFI { get; set; }
        public byte AM { get; set; }
        public byte AT { get; set; }
        public byte WO { get; set; }
        public byte BW { get; set; }
        public byte GL { get; set; }
    }

    public class SMEs : List<SME> { }
}
