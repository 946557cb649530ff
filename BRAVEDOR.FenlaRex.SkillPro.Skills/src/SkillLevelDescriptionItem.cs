/*
 * Mutable ISkillLevelDescriptionItem with public setters. SkillLevelDescriptionManager fills it
 * through an object initializer on the empty constructor; the four-argument constructor sets the
 * same properties.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Skills
{
    public class SkillLevelDescriptionItem : ISkillLevelDescriptionItem
    {
        public int SkillId { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }

        public string Description { get; set; }

        public SkillLevelDescriptionItem() { }

        public SkillLevelDescriptionItem(int id, string name, int level, string description)
        {
            this.SkillId = id;
            this.Name = name;
            this.Level = level;
            this.Description = description;
        }
    }
}
