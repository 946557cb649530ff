/*
 * Declares an empty Database class with only a parameterless constructor.
 */
using System.Data.SqlClient;


namespace BRAVEDOR.FenlaRex.SkillPro.Data.Common
{
	public class Database
	{
        public Database()
		{
		}
	}
}
