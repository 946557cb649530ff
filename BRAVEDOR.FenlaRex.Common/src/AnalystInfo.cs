/*
 * Holds one analyst's identity, contact, certification and license data as read-write properties.
 * Callers fill it either property by property after the parameterless constructor, or all at once
 * through the ten-argument constructor. ToString renders every value on one line.
 */
using System;
using System.Text;

namespace BRAVEDOR.FenlaRex.Common
{
    /// <summary>
    /// Serializable lets the runtime serializer copy the backing fields of the auto-properties, so
    /// any field added later must be serializable itself.
    /// </summary>
    [Serializable]
    public class AnalystInfo : IAnalystInfo
    {
        public int AnalystId { get; set; }

        public DateTime? CertificationDate { get; set; }

        public DateTime? CertificationExpirationDate { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? LicenseCreationDate { get; set; }

        public DateTime? LicenseExpirationDate { get; set; }

        public string Organization { get; set; }

        public Guid InternalId { get; set; }

        /// <summary>
        /// Leaves every property at its default: AnalystId is 0, and the strings and nullable dates
        /// are null.
        /// </summary>
        public AnalystInfo()
        { }

        /// <summary>
        /// Copies each argument into its property unchanged, with no checks, so null strings and
        /// dates are stored as given.
        /// </summary>
        public AnalystInfo(
            int id, string firstName, string lastName, string organization, string email,
            DateTime? certificationDate, DateTime? certificationExpirationDate, DateTime? licenseCreationDate,
            DateTime? licenseExpirationDate, Guid internalId)
        {
            this.AnalystId = id;
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Organization = organization;
            this.Email = email;
            this.CertificationDate = certificationDate;
            this.CertificationExpirationDate = certificationExpirationDate;
            this.LicenseCreationDate = licenseCreationDate;
            this.LicenseExpirationDate = licenseExpirationDate;
            this.InternalId = internalId;
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();

            // The ten values fill placeholders {0} to {9} in argument order. A date without a
            // value leaves its placeholder blank, and set dates use the current culture's format.
            stringBuilder.AppendFormat("Id: {0} FirstName: {1} LastName {2} Organization: {3} Email: {4} " +
                "CertificationDate: {5} CertificationExpirationDate: {6} LicenseCreation: {7} LicenseExpirationDate: {8} InternalId: {9}",
                AnalystId, FirstName, LastName, Organization, Email, CertificationDate, CertificationExpirationDate,
                LicenseCreationDate, LicenseExpirationDate, InternalId);

            return stringBuilder.ToString();
        }
    }
}
