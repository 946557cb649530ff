namespace BRAVEDOR.FenlaRex.SkillPro.Process.Security
{
    public class AnalystSecurity
    {
        /// <summary>
        /// The analyst whose stored password matches the one typed in, else null.
        /// </summary>
        public static Common.Data.Analyst AuthenticateAnalyst(int analystId, string password)
        {
            return Data.Security.AnalystSecurity.AuthenticateAnalyst(analystId, Encryption.StrongEncryption(password));
        }
    }
}
