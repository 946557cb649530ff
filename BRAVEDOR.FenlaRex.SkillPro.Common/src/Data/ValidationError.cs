/*
 * Carries validation results: ValidationError ties an error id, a validation type and a message to
 * a session id, ValidationErrors collects them, and RequireField pairs a field's description with
 * the validation type it belongs to.
 */
using System.Collections.Generic;
using static BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework;

namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    public class ValidationError
    {
        public int ErrorId { get; set; }
        public int SessionId { get; set; }
        public ValidationTypes ErrorType { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class ValidationErrors : List<ValidationError> { }

    public class RequireField
    {
        public string FieldDescription { get; set; }
        public ValidationTypes ErrorType { get; set; }

        public RequireField(string fieldDescription, ValidationTypes errorType)
        {
            FieldDescription = fieldDescription;
            ErrorType = errorType;
        }
    }
}
