/*
 * Asks a remote profile-upload service whether a newer client version exists. It also passes
 * lookups for states and skill types, and a database update check, straight through to the
 * data-layer Utilities class. CheckForNewVersion logs each step and signs in to the service with
 * the analyst's AnalystId and InternalId. It returns the service's message only when a new version
 * is reported, and an empty string otherwise.
 */
using System;
using System.Collections.Generic;
using BRAVEDOR.FenlaRex.SkillPro.Process.ProfileUploadService;
using BRAVEDOR.FenlaRex.SkillPro.Data;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Common;

namespace BRAVEDOR.FenlaRex.SkillPro.Process
{
    public class Utilities
    {
        #region Public Methods
        public static string CheckForNewVersion(BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst currentAnalyst, Version version)
        {
            // Stays empty unless the service reports a new version, so callers can treat an empty
            // result as no update.
            string updateMessage = string.Empty;
            try
            {
                Logger.LogEntry("NewVersionCheck: Connecting to Proxy", true);
                // The using block disposes the client when the block ends, whether the call
                // returns or throws.
                using (ProfileUploadService.ProfileSummaryUploadClient profileUploadProxy = new ProfileUploadService.ProfileSummaryUploadClient())
                {
                    profileUploadProxy.ClientCredentials.UserName.UserName = currentAnalyst.AnalystId.ToString();
                    profileUploadProxy.ClientCredentials.UserName.Password = currentAnalyst.InternalId.ToString();


                    // The same two ids are sent both as the client credentials and as call
                    // arguments.
                    VersionCheckResponse updateResponse = profileUploadProxy.VersionCheck(currentAnalyst.AnalystId.ToString(), currentAnalyst.InternalId.ToString(), version);
                    if (updateResponse.NewVersionAvailable)
                    {
                        updateMessage = updateResponse.Message;
                        Logger.LogEntry("NewVersionCheck: New version is available.", true);
                        Logger.LogEntry(updateMessage, true);
                    }
                    else
                    {
                        Logger.LogEntry("NewVersionCheck: New version is not available.", true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null currentAnalyst, is logged and then rethrown as a
                // plain Exception whose message is the full text of the original, so callers lose
                // the original exception type.
                Logger.LogEntry(ex.ToString(), true);
                throw new Exception(ex.ToString());
            }

            return updateMessage;
        }


        /// <summary>
        /// Retrieves a list of states from the SkillPro database
        /// </summary>
        public static List<KeyValueEntity> RetrieveStates()
        {
            return BRAVEDOR.FenlaRex.SkillPro.Data.Utilities.RetrieveStates();
        }

        /// <summary>
        /// Retrieves a list of skill types from the SkillPro database
        /// </summary>
        public static List<KeyValueEntity> RetrieveSkillTypes()
        {
            return BRAVEDOR.FenlaRex.SkillPro.Data.Utilities.RetrieveSkillTypes();
        }
        #endregion

        /// <summary>
        /// Checks for any database updates that are required
        /// </summary>
        public static void UpdateSkillProDatabase()
        {
            BRAVEDOR.FenlaRex.SkillPro.Data.Utilities.UpdateSkillProDatabase();
        }
    }
}
