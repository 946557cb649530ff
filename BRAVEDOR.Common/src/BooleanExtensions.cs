/*
 * Turns a bool into text: false gives "N" or "No", and true gives "Y" or "Yes".
 */
namespace BRAVEDOR.Common
{
    public static class BooleanExtensions
    {
        public static string ToYesNoChar(this bool b)
        {
            return (b == false) ? "N" : "Y";
        }

        public static string ToYesNo(this bool b)
        {
            return (b == false) ? "No" : "Yes";
        }
    }
}
