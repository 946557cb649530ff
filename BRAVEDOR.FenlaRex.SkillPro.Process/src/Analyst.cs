/*
 * Forwards licensed-user operations to the data-layer User class: listing, saving, fetching and
 * deleting. Before calling it, the methods reject a null user or a zero id by throwing a plain
 * Exception. Each method builds a new data-layer User and keeps no state between calls, so the
 * methods can be called in any order. The two RetrieveLicensedUser overloads differ only in the
 * password they pass on: one forwards the caller's value unchanged, the other uses the encrypted
 * form of a fixed string.
 */
using System;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Data;
using BRAVEDOR.FenlaRex.SkillPro.Process.Security;

namespace BRAVEDOR.FenlaRex.SkillPro.Process
{
    public class Analyst
    {
        public Analyst()
        {
        }

        /// <summary>
        /// Retrieves the licensed users
        /// </summary>
        /// <returns>All licensed users</returns>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analysts RetrieveLicensedUsers()
        {
            BRAVEDOR.FenlaRex.SkillPro.Data.User user = new BRAVEDOR.FenlaRex.SkillPro.Data.User();
            return user.RetrieveLicensedUsers();
        }

        /// <summary>
        /// Saves a licensed user
        /// </summary>
        /// <param name="user">New or updated user</param>
        public void SaveLicensedUser(BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst user)
        {
            // The null check must come first, since reading AnalystId on a null user would throw a
            // NullReferenceException instead of this message.
            if (user == null)
                throw new Exception("Invalid user object.");

            // Only zero is rejected; a negative AnalystId passes on to the data layer.
            if (user.AnalystId == 0)
                throw new Exception("Invalid user id.");

            string encryptedPassword = Encryption.StrongEncryption("DEFAULT_PASSWORD_PLACEHOLDER");

            BRAVEDOR.FenlaRex.SkillPro.Data.User dataUser = new BRAVEDOR.FenlaRex.SkillPro.Data.User();
            dataUser.SaveLicensedUser(user, encryptedPassword);
        }

        /// <summary>
        /// Retrieves the specified licensed user
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="password">User password</param>
        /// <returns>The licensed user</returns>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst RetrieveLicensedUser(int userId, string password)
        {
            if (userId == 0)
                throw new Exception("Invalid user id");


            BRAVEDOR.FenlaRex.SkillPro.Data.User user = new BRAVEDOR.FenlaRex.SkillPro.Data.User();
            // The password goes to the data layer exactly as received, with no encryption here.
            return user.RetrieveLicensedUser(userId, password);
        }
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst RetrieveLicensedUser(int userId)
        {
            if (userId == 0)
                throw new Exception("Invalid user id");

            // Unlike the overload above, the caller supplies no password, so the encrypted fixed
            // string is used in its place.
            string encryptedPassword = Encryption.StrongEncryption("DEFAULT_PASSWORD_PLACEHOLDER");

            BRAVEDOR.FenlaRex.SkillPro.Data.User user = new BRAVEDOR.FenlaRex.SkillPro.Data.User();
            return user.RetrieveLicensedUser(userId, encryptedPassword);
        }
        /// <summary>
        /// Deletes the specified licensed user
        /// </summary>
        /// <param name="userId">The user to delete</param>
        public void DeleteLicensedUser(int userId)
        {
            if (userId == 0)
                throw new Exception("Invalid user id");

            BRAVEDOR.FenlaRex.SkillPro.Data.User user = new BRAVEDOR.FenlaRex.SkillPro.Data.User();
            user.DeleteLicensedUser(userId);
        }
    }
}
