using System.Xml.Serialization;

namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET
{
    /// <summary>
    /// The occupations web service's list of occupations, as XmlSerializer reads it.
    /// </summary>
    [XmlRoot("occupations")]
    public class occupations
    {
        [XmlElement("occupation")]
        public occupationsOccupation[] occupation { get; set; }
    }

    public class occupationsOccupation
    {
        public string code { get; set; }
        public string title { get; set; }
    }

    /// <summary>
    /// One occupation's tasks from the occupations web service.
    /// </summary>
    [XmlRoot("tasks")]
    public class tasks
    {
        [XmlElement("task")]
        public tasksTask[] task { get; set; }
    }

    public class tasksTask
    {
        public int id { get; set; }
        public string statement { get; set; }
    }
}
