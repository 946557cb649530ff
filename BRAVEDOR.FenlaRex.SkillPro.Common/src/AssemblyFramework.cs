/*
 * Holds the one-letter codes written to Session.Type and Profile.StatusCode, an enum of validation
 * areas, and four checks on an untyped value. Each check accepts the native type directly and
 * otherwise runs the value's ToString through the matching TryParse, so null gives false and the
 * string "true" passes IsBoolean.
 */
using System;

namespace BRAVEDOR.FenlaRex.SkillPro.Common
{
    /// <summary>
    /// Codes and value checks shared by the Data, Process and UI parts.
    /// </summary>
    public class AssemblyFramework
    {
        /// <summary>
        /// Session.Type codes, stored in two characters.
        /// </summary>
        public static class SessionTypes
        {
            public const string Session = "S";
            public const string Reconciliation = "R";
        }

        /// <summary>
        /// Profile.StatusCode codes, stored in one character.
        /// </summary>
        public static class StatusCodes
        {
            public const string InProgress = "P";
            public const string Summarized = "S";
            public const string Uploaded = "U";
            public const string Deleted = "D";
        }

        /// <summary>
        /// Members take 0 through 9 in declaration order, so inserting one in the middle shifts the
        /// value of every member after it.
        /// </summary>
        public enum ValidationTypes : int
        {
            Info,
            Organization,
            Information,
            Session,
            Skills,
            SessionDetail,
            SessionSkills,
            LinkedTasks,
            TaskImportance,
            SME
        }

        public static bool IsGuid(object value)
        {
            return value is Guid || (value != null && Guid.TryParse(value.ToString(), out _));
        }

        public static bool IsDate(object value)
        {
            // TryParse uses the current culture, so the same text can pass on one machine and fail
            // on another.
            return value is DateTime || (value != null && DateTime.TryParse(value.ToString(), out _));
        }

        public static bool IsBoolean(object value)
        {
            return value is bool || (value != null && bool.TryParse(value.ToString(), out _));
        }

        public static bool IsNumeric(object value)
        {
            // A boxed int or double also goes through ToString; double.TryParse accepts exponents,
            // thousands separators and surrounding whitespace.
            return value != null && double.TryParse(value.ToString(), out _);
        }
    }
}
