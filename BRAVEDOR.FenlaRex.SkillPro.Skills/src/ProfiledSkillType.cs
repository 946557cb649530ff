/*
 * Lists the skills that can be profiled. The integer values are the skill ids that
 * SkillLevelDescriptionManager casts to this enum, so changing a value changes which skill an id
 * selects.
 */
using System;

namespace BRAVEDOR.FenlaRex.SkillPro.Skills
{
    public enum ProfiledSkillType
    {
        [BRAVEDOR.Common.EnumDescription("Workplace Documents")]
        ReadingForInformation = 1,
        [BRAVEDOR.Common.EnumDescription("Locating Information")]
        LocatingInformation = 2,
        [BRAVEDOR.Common.EnumDescription("Teamwork")]
        Teamwork = 3,
        [BRAVEDOR.Common.EnumDescription("Applied Math")]
        AppliedMathematics = 4,
        [BRAVEDOR.Common.EnumDescription("Applied Technology")]
        AppliedTechnology = 5,
        [BRAVEDOR.Common.EnumDescription("Listening")]
        Listening = 6,
        [BRAVEDOR.Common.EnumDescription("Writing")]
        Writing = 7,
        [BRAVEDOR.Common.EnumDescription("Observation")]
        Observation = 8,
        [BRAVEDOR.Common.EnumDescription("Business Writing")]
        BusinessWriting = 9,
        /// <summary>
        /// Values 10 and 11 are not defined. GetSkillDescription has no case for 12, so this
        /// skill's description is always empty.
        /// </summary>
        [BRAVEDOR.Common.EnumDescription("Graphic Literacy")]
        GraphicLiteracy = 12,
    }
}
