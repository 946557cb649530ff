using System;
using System.Collections.Generic;
using BRAVEDOR.FenlaRex.SkillPro.Data;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;

namespace BRAVEDOR.FenlaRex.SkillPro.Process
{
    /// <summary>
    /// Validates a SME before it is saved and forwards reads and deletes to Data.SME without
    /// checks.
    /// </summary>
    public class SME
    {
        /// <summary>
        /// Saves a SME after validating the values
        /// </summary>
        /// <param name="sessionId">Session Id</param>
        /// <param name="sme">Information about a SME</param>
        public int SaveSME(int sessionId, BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME sme)
        {
            // Zero is treated as "no session"; negative ids are not rejected here.
            if (sessionId == 0)
            {
                throw new Exception("Invalid session id.");
            }

            // The null check must stay ahead of the Name and JobTitle checks, which would
            // otherwise throw NullReferenceException.
            if (sme == null)
            {
                throw new Exception("Invalid SME.");
            }

            // Name and JobTitle must be non-null as well, because a null string throws here
            // instead of the intended message; whitespace-only values pass.
            if (sme.Name.Length == 0)
            {
                throw new Exception("Invalid SME Name.");
            }

            if (sme.JobTitle.Length == 0)
            {
                throw new Exception("Invalid SME Job Title.");
            }

            // Returns whatever id the data layer reports for the saved SME.
            return new BRAVEDOR.FenlaRex.SkillPro.Data.SME().SaveSME(sessionId, sme);
        }

        /// <summary>
        /// Retrieves a collection of SMEs
        /// </summary>
        /// <returns>SMEs</returns>
        public SMEs RetrieveSMEs(int sessionId)
        {
            // No session id check, so zero or negative ids go straight to the query.
            Data.SME sme = new Data.SME();
            return sme.RetrieveSMEs(sessionId);
        }

        /// <summary>
        /// Retrieves a SME
        /// </summary>
        /// <param name="smeId">SME Id</param>
        /// <returns>SME object</returns>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME RetrieveSME(int smeId)
        {
            Data.SME sme = new Data.SME();
            return sme.RetrieveSME(smeId);
        }
        
        /// <summary>
        /// Retrieves SMEs for a specified profile
        /// </summary>
        /// <param name="profileId">The profile id</param>
        public List<KeyValueEntity> RetrieveProfileSMEs(int profileId)
        {
            return new BRAVEDOR.FenlaRex.SkillPro.Data.SME().RetrieveProfileSMEs(profileId);
        }

        /// <summary>
        /// Deletes a SME
        /// </summary>
        /// <param name="smeId">SME Id</param>
        public void DeleteSME(int smeId)
        {
            // Deletion is not validated; an id of zero reaches the data layer.
            Data.SME sme = new BRAVEDOR.FenlaRex.SkillPro.Data.SME();
            sme.DeleteSME(smeId);
        }
    }    
}
