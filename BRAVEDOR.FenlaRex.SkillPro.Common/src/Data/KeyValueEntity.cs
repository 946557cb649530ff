namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    /// <summary>
    /// One entry of a lookup list: a key and the text shown for it.
    /// </summary>
    public class KeyValueEntity
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public KeyValueEntity(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
