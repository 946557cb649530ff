/*
 * Declares the ten read-write analyst properties that AnalystInfo implements; being internal, it
 * is visible only inside this assembly.
 */
using System;

namespace BRAVEDOR.FenlaRex.Common
{
    internal interface IAnalystInfo
    {
        int AnalystId { get; set; }

        DateTime? CertificationDate { get; set; }

        DateTime? CertificationExpirationDate { get; set; }

        string Email { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        DateTime? LicenseCreationDate { get; set; }

        DateTime? LicenseExpirationDate { get; set; }

        string Organization { get; set; }

        Guid InternalId { get; set; }
    }
}
