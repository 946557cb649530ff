/*
 * Defines the per-SME record that SMEInformationListReport prints, and a plain settable class that
 * implements it.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
	public interface ISMEInformationListReportItem
	{
		#region Public Properties

		/// <summary>
		/// Tenure and Age values are strings and printed unchanged; a null prints as empty.
		/// </summary>
		string Age { get; }

		/// <summary>
		/// The skill flags are printed as yes/no characters through ToYesNoChar.
		/// </summary>
		bool AppliedMathematics { get; }

		bool AppliedTechnology { get; }

		bool BusinessWriting { get; }

		/// <summary>
		/// A char, so it is never null and is printed without a check.
		/// </summary>
		char Gender { get; }

		string JobTitle { get; }

		bool GraphicLiteracy { get; }

		string Name { get; }

		bool Observation { get; }

		string RaceEthnicGroup { get; }

		bool ReadingForInformation { get; }

		string Status { get; }

		string TimeInProfiledJobYears { get; }

		string TimeInProfiledJobMonths { get; }

		string TimeWithCompanyYears { get; }

		string TimeWithCompanyMonths { get; }

		string TotalTimeYears { get; }

		string TotalTimeMonths { get; }

		#endregion Public Properties
	}

	/// <summary>
	/// Has no constructor logic; unset strings stay null, which the report prints as empty, and
	/// unset flags stay false.
	/// </summary>
	public class SMEInformationListReportItem : ISMEInformationListReportItem
	{
		#region Public Properties

		public string Name { get; set; }

		public string JobTitle { get; set; }

		public string TimeInProfiledJobYears { get; set; }

		public string TimeInProfiledJobMonths { get; set; }

		public string TimeWithCompanyYears { get; set; }

		public string TimeWithCompanyMonths { get; set; }

		public string TotalTimeYears { get; set; }

		public string TotalTimeMonths { get; set; }

		public string RaceEthnicGroup { get; set; }

		public string Status { get; set; }

		public char Gender { get; set; }

		public string Age { get; set; }

		public bool ReadingForInformation { get; set; }

		public bool AppliedMathematics { get; set; }

		public bool AppliedTechnology { get; set; }

		public bool Observation { get; set; }

		public bool BusinessWriting { get; set; }

		public bool GraphicLiteracy { get; set; }

		#endregion Public Properties
	}
}
