/*
 * Read-only view of one skill's display name and level description text.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Skills
{
    public interface ISkillLevelDescriptionItem
    {
        int SkillId { get; }
        string Description { get; }
        int Level { get; }
        string Name { get; }
    }
}
