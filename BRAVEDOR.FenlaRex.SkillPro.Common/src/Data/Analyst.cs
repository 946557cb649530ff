using System.Collections.Generic;
using BRAVEDOR.FenlaRex.Common;

namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    /// <summary>
    /// A licensed analyst as stored in the SkillPro database.
    /// </summary>
    public class Analyst : AnalystInfo
    {
        public string Password { get; set; } = "";

        public bool Expired { get; set; }
    }

    public class Analysts : List<Analyst> { }
}
