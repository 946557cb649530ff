using System;
using System.Collections.Generic;
using BRAVEDOR.FenlaRex.SkillPro.Data;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;

namespace BRAVEDOR.FenlaRex.SkillPro.Process
{
    /// <summary>
    /// Process-layer wrapper over Data.Session; each method checks its argument and then uses a
    /// fresh data object, so no state is kept between calls.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Disables a session in the database
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        public void Delete(int sessionId)
        {
            // Only zero is rejected; a negative id still reaches the data layer.
            if (sessionId == 0)
            {
                throw new Exception("Invalid Session Id.");
            }

            // The session is disabled rather than removed, as the data method name shows.
            Data.Session session = new Data.Session();
            session.DisableSession(sessionId);
        }

        /// <summary>
        /// Retrieves a list of the skill's tasks and ratings
        /// </summary>
        /// <param name="skillTypeId">skill type id to be retrieved</param>
        public List<KeyValueEntity> SkillTypeRatings(int skillTypeId)

        {
            // A zero skill type id is refused before any database call; negative values pass
            // through.
            if (skillTypeId == 0)
            {
                throw new Exception("Invalid skill id.");
            }

            Data.Session session = new Data.Session();
            return session.SkillTypeRatings(skillTypeId);
        }
        /// <summary>
        /// Retrieves a list of job statuses from the SkillPro database
        /// </summary>
        public List<KeyValueEntity> RetrieveJobStatuses()
        {
            Data.Session session = new Data.Session();
            return session.RetrieveJobStatuses();
        }

        /// <summary>
        /// Retrieves a list of race/ethnicities from the SkillPro database
        /// </summary>
        public List<KeyValueEntity> RetrieveRaceEthnicities()
        {
            Data.Session session = new Data.Session();
            return session.RetrieveRaceEthnicities();
        }
    }
}
