/*
 * Reads lookup lists from the local SQL Server Compact database and applies a fixed sequence of
 * schema and data changes to it. Lookup reads go through one shared reader helper that turns two
 * named columns of each row into key/value pairs, with a blank pair placed first. The update
 * method runs its commands strictly in order on one database object from AssemblyFramework. Each
 * step catches its own errors so the later steps still run. Some steps run only after an earlier
 * command in the same block has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries;


namespace BRAVEDOR.FenlaRex.SkillPro.Data
{
  /// <summary>
  /// Stateless: every member is static and gets its database object from
  /// AssemblyFramework.SkillProDatabase on each call.
  /// </summary>
  public class Utilities
  {

    // Read methods

    public static List<KeyValueEntity> RetrieveStates()
    {
      // Runs the states query with no parameters and maps StateId to the key and StateDesc to the
      // text.
      return RetrieveList(Queries.RetrieveStates, "StateId", "StateDesc");
    }

    public static List<KeyValueEntity> RetrieveSkillTypes()
    {
      // The command is disposed when the using block ends, after the helper has read every row
      // into the list.
      SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();
      using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveProfileSkillTypes))
      {
        // Binds @ProfileId to the integer 0 before the query runs.
        dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, 0);
        return RetrieveList(dataBase, dbCommand, "SkillTypeId", "SkillTypeDesc");
      }
    }

    #region Generics

    /// <summary>
    /// The string is passed straight to GetSqlStringCommand, so it is the SQL text itself. The list
    /// built on the line below is replaced by the helper's result.
    /// </summary>
    internal static List<KeyValueEntity> RetrieveList(String queryKey, String columnId, String columnDesc)
    {
      List<KeyValueEntity> retList = new List<KeyValueEntity>();
      SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();
      using (DbCommand dbCommand = dataBase.GetSqlStringCommand(queryKey))
      {
        retList = RetrieveList(dataBase, dbCommand, columnId, columnDesc);
      }
      return retList;
    }

    /// <summary>
    /// The caller owns the command and must already have set its parameters. This method only
    /// executes the command and reads the rows.
    /// </summary>
    internal static List<KeyValueEntity> RetrieveList(SqlCeDatabase dataBase, DbCommand dbCommand, String columnId, String columnDesc)
    {
      List<KeyValueEntity> retList = new List<KeyValueEntity>();
      using (IDataReader dataReader = dataBase.ExecuteReader(dbCommand))
      {
        // The blank pair is added before any row is read, so the result is never empty. A query
        // returning two rows gives three entries, and a null reader gives only the blank one.
        retList.Add(new KeyValueEntity("", ""));
        if (dataReader != null)
        {
          while (dataReader.Read())
          {
            // A NULL column value becomes an empty string through DBNull.ToString rather than
            // failing. A missing column name makes the indexer throw.
            retList.Add(new KeyValueEntity(dataReader[columnId].ToString(), dataReader[columnDesc].ToString()));
          }
          // Close runs before the using block disposes the reader.
          dataReader.Close();
        }
      }
      return retList;
    }
    #endregion


    /// <summary>
    /// Every step runs on each call, in the order written. Most steps are wrapped in their own
    /// try/catch, so a failing command is ignored and the next step still runs.
    /// </summary>
    public static void UpdateSkillProDatabase()
    {
      SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();
      //Version 10.?.0 - Add ONETVersion column, if it doesn't exist
      using (DbCommand dbCmdAddONETVersionColumn = dataBase.GetSqlStringCommand(Queries.AddONETVersionColumn))
      {
        // Unlike the later steps, this catch has no exception variable and does nothing at all.
        try { dataBase.ExecuteNonQuery(dbCmdAddONETVersionColumn); }
        catch { }
      }
      //Version 11.0.7357.37478/Net5 - Add Email Column to profile if not exists
      using (DbCommand dbCmdAddProfileEmailColumn = dataBase.GetSqlStringCommand(Queries.AddProfileEmailColumn))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddProfileEmailColumn); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7366.40652/CurriculumChange  - Update company Email Column if not exists
      using (DbCommand dbCmdUpdateCompanyEmail = dataBase.GetSqlStringCommand(Queries.UpdateCompanyEmail))
      {
        try { dataBase.ExecuteNonQuery(dbCmdUpdateCompanyEmail); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }
      //Version 11.0.7522.40809/CurriculumChange  - Add SmeTotalJobYears Column 
      using (DbCommand dbCmdAddSMETotalJobYearsColumn = dataBase.GetSqlStringCommand(Queries.AddSMETotalJobYearsColumn))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddSMETotalJobYearsColumn); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7422.40699/CurriculumChange  - Add SmeTotalJobMonths Column 
      using (DbCommand dbCmdAddSMETotalJobMonthsColumn = dataBase.GetSqlStringCommand(Queries.AddSMETotalJobMonthsColumn))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddSMETotalJobMonthsColumn); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7512.40795/NewCurriculum  - Add ProfileTypeId Column 
      using (DbCommand dbCmdAddCurriculumProfileType = dataBase.GetSqlStringCommand(Queries.AddCurriculumProfileType))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddCurriculumProfileType); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7512.40795/NewCurriculum  - Add SMECount Column 
      using (DbCommand dbCmdAddSMECountColumn = dataBase.GetSqlStringCommand(Queries.AddSMECountColumn))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddSMECountColumn); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7512.40795/NewCurriculum  - Add TotalRatings Column 
      using (DbCommand dbCmdAddTotalRatings = dataBase.GetSqlStringCommand(Queries.AddTotalRatings))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddTotalRatings); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7520.40807/NewCurriculum  - Add SMELU Column 
      using (DbCommand dbCmdAddSMELU = dataBase.GetSqlStringCommand(Queries.AddSMELU))
      {
        try
        {
          // The null-value fill below runs only if the column add above did not throw. If the add
          // fails, for example on a later call, the fill is skipped.
          dataBase.ExecuteNonQuery(dbCmdAddSMELU);
          using (DbCommand dbCmdUpdateNullLUValue = dataBase.GetSqlStringCommand(Queries.UpdateNullLUValue))
          {
            try
            {
              dataBase.ExecuteNonQuery(dbCmdUpdateNullLUValue);
            }
            catch (Exception ex)
            {
              ex.ToString();
            }
          }
        }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7578.42238/OrgFiltering  - Reload organization table if it's entrycount is less than 500.  (Email Updates)
      int iTableContent = 0;
      // This count read is the one step without a catch. An exception here leaves the method, and
      // none of the later steps run.
      using (DbCommand dbCmdRetrieveOrgCount = dataBase.GetSqlStringCommand(Queries.RetrieveOrganizationCount))
      {
        using (IDataReader dataReader = dataBase.ExecuteReader(dbCmdRetrieveOrgCount))
        {
          if (dataReader != null)
          {
            while (dataReader.Read())
            {
              // Reads the first column of each row and keeps the last value read. If there are no
              // rows or the reader is null, the count stays 0 and the reload below runs.
              iTableContent = Convert.ToInt32(dataReader[0]);
            }
            dataReader.Close();
          }
        }
      }
      // The check is strict: a count of 499 triggers the reload and a count of 500 does not.
      if (iTableContent < 500)
      {
        // The split yields one SQL statement per piece. For text such as "A;B;" the pieces are
        // "A", "B" and an empty string.
        string[] arrInsertQueryNames = Queries.ReloadOrganizations.Split(';');
        foreach (string insertQueryName in arrInsertQueryNames)
        {
          // Skips empty or whitespace-only pieces, such as the one after a trailing semicolon.
          if (insertQueryName.Trim().Length > 0)
          {
            using (DbCommand dbCmdReload = dataBase.GetSqlStringCommand(insertQueryName))
            {
              try
              {
                // Each statement is its own command with its own catch, so one failing insert does
                // not stop the remaining ones.
                dataBase.ExecuteNonQuery(dbCmdReload);
              }
              catch (Exception ex)
              {
                ex.ToString();
              }
            }
          }
        }
      }

      //Version 11.0.7580.42964/ShortNames  - Add ShortCompanyName Column 
      using (DbCommand dbCmdAddShortCompanyName = dataBase.GetSqlStringCommand(Queries.AddShortCompanyName))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddShortCompanyName); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7580.42964/ShortNames  - Add ShortJobTitle Column 
      using (DbCommand dbCmdAddShortJobTitle = dataBase.GetSqlStringCommand(Queries.AddShortJobTitle))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddShortJobTitle); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.7594.00000/TourLandmark  - Add TourDate Column 
      using (DbCommand dbCmdAddTourDate = dataBase.GetSqlStringCommand(Queries.AddTourDate))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddTourDate); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8368.21491/IconAndShortName  - Add ShortProfileName Column 
      using (DbCommand dbCmdAddShortProfileName = dataBase.GetSqlStringCommand(Queries.AddShortProfileName))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddShortProfileName); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8368.21491/CreateSkillTaskReasons  - Add SkillTaskReasons Table
      using (DbCommand dbCmdAddSkillTaskReasons = dataBase.GetSqlStringCommand(Queries.AddSkillTaskReasons))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddSkillTaskReasons); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }
      // Runs whether or not the table step above succeeded, because it is not nested inside that
      // step's try block.
      using (DbCommand dbCmdAlterSkillReason = dataBase.GetSqlStringCommand(Queries.AlterSkillReason))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAlterSkillReason); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }
      // Also independent of the two steps above it.
      using (DbCommand dbCmdAlterSkillLevelReason = dataBase.GetSqlStringCommand(Queries.AlterSkillLevelReason))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAlterSkillLevelReason); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8409.25506  - Previous status code to [Profile] Table
      using (DbCommand dbCmdAddPreviousStatusCode = dataBase.GetSqlStringCommand(Queries.AddPreviousStatusCode))
      {
        try { dataBase.ExecuteNonQuery(dbCmdAddPreviousStatusCode); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }
      // Runs even if adding the column above failed, so it depends only on the column existing by
      // some means.
      using (DbCommand dbCmdDefaultPreviousStatusCode = dataBase.GetSqlStringCommand(Queries.DefaultPreviousStatusCode))
      {
        try { dataBase.ExecuteNonQuery(dbCmdDefaultPreviousStatusCode); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8409.25587  - SkillTypeID Modification to [SkillType_SkillTypeRating] Table
      using (DbCommand dbCmdUpdateSkillTypeId = dataBase.GetSqlStringCommand(Queries.UpdateSkillTypeID))
      {
        try
        {
          // The skill type insert below runs only if this update did not throw.
          dataBase.ExecuteNonQuery(dbCmdUpdateSkillTypeId);
          using (DbCommand dbCmdAddGraphicLiteracySkillType = dataBase.GetSqlStringCommand(Queries.AddGraphicLiteracySkillType))
          {
            try
            {
              dataBase.ExecuteNonQuery(dbCmdAddGraphicLiteracySkillType);
            }
            catch (Exception ex)
            {
              ex.ToString();
            }
          }
        }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8409.25587  - Add Graphic Literacy Sme GL/LU
      using (DbCommand dbCmdAddSMEGL = dataBase.GetSqlStringCommand(Queries.AddSMEGL))
      {
        try
        {
          // The fill of null values below depends on this add succeeding, the same pattern as the
          // LU column earlier.
          dataBase.ExecuteNonQuery(dbCmdAddSMEGL);
          using (DbCommand dbCmdUpdateNullGLValue = dataBase.GetSqlStringCommand(Queries.UpdateNullGLValue))
          {
            try
            {
              dataBase.ExecuteNonQuery(dbCmdUpdateNullGLValue);
            }
            catch (Exception ex)
            {
              ex.ToString();
            }
          }
        }
        catch(Exception ex)
        {
          ex.ToString();
        }

      }

      //Version 11.0.8409.25587  - Add Graphic Literacy To SkillType_SkillTypeRating
      using (DbCommand dbCmdAddGraphicLiteracySkillTypeRatings = dataBase.GetSqlStringCommand(Queries.AddGraphicLiteracySkillTypeRatings))
      {
        // Runs on its own, whether or not the adds above it succeeded.
        try { dataBase.ExecuteNonQuery(dbCmdAddGraphicLiteracySkillTypeRatings); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8409.25521  - Update ST_SK_EAA_01 to ST_SK_EAA_01M
      using (DbCommand dbCmdSkilltypeMath = dataBase.GetSqlStringCommand(Queries.UpdateSkillTypeMath))
      {
        // The math and writing renames run before the deletions further down.
        try { dataBase.ExecuteNonQuery(dbCmdSkilltypeMath); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8409.25521  - Update ST_SK_BS_01 to ST_SK_BS_01W
      using (DbCommand dbCmdSkilltypeWriting = dataBase.GetSqlStringCommand(Queries.UpdateSkillTypeWD))
      {
        try { dataBase.ExecuteNonQuery(dbCmdSkilltypeWriting); }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }

      //Version 11.0.8409.25521  - Delete ST_SK_BS_01, ST_SK_EAA_01, KeyBoarding from SkillType_SkillTypeRating, Skill
      //if Asm = ST_SK_EAA_01M, ST_SK_BS_01W, ST_SK_APP_01MGLLU, ST_SK_KA_01W
      using (DbCommand dbCmdDeletionSkillTypeObselates = dataBase.GetSqlStringCommand(Queries.DeleteObsoleteSkillTypesFromSkillType_SkillTypeRating))
      {
        try
        {
          // The three deletions form a chain. The Skill deletion runs only if this one succeeds,
          // and the final deletion runs only if both earlier ones succeed.
          dataBase.ExecuteNonQuery(dbCmdDeletionSkillTypeObselates);
          using (DbCommand dbCmdSkillDeletionforSkillType = dataBase.GetSqlStringCommand(Queries.DeleteObsoleteSkillTypesFromSkill))
          {
            try
            {
              // If this throws, the outer deletion has already been executed and stays in effect,
              // and the last deletion is skipped.
              dataBase.ExecuteNonQuery(dbCmdSkillDeletionforSkillType);
              using (DbCommand dbCmdDeletionSkillTypeObselate = dataBase.GetSqlStringCommand(Queries.DeleteObsoleteSkillTypes))
              {
                // Last step of the method. Any failure here is caught, and the method returns
                // normally.
                try { dataBase.ExecuteNonQuery(dbCmdDeletionSkillTypeObselate); }
                catch(Exception ex)
                {
                  ex.ToString();
                }
              }
            }
            catch(Exception ex)
            {
              ex.ToString();
            }
          }
        }
        catch(Exception ex)
        {
          ex.ToString();
        }
      }
    }
  }
}
