/*
 * Lets an enum member carry display text through the EnumDescription attribute and reads that text
 * back by reflection, falling back to the member's own name.
 */
using System;
using System.Reflection;

namespace BRAVEDOR.Common
{
    public class EnumDescription: System.Attribute
    {
        private string _text;
        public string Text
        {
            get
            {
                return _text;
            }
        }
        public EnumDescription(string text)
        {
            _text = text;
        }
    }
    
    public static class EnumExtensions
    {
        public static string ToDescription(this Enum enumeration)
        {
            MemberInfo[] members;
            // Looks up the field by the value's name. A combined flags value like "A, B" or an
            // unnamed number matches no member, so it falls through to the name.
            members = enumeration.GetType().GetMember(enumeration.ToString());
            
            if (members != null && members.Length > 0)
            {
                var attributes = members[0].GetCustomAttributes(typeof(EnumDescription), false);
                if (attributes != null && attributes.Length > 0)
                    return ((EnumDescription)attributes[0]).Text;
            }

            return enumeration.ToString();
        }
    }
}
