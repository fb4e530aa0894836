/*
 * Answers per-user permission and profile questions by running stored procedures or short
 * parameterized queries and turning their results into booleans, strings, numbers, flag arrays or
 * a TechnicianAccess object. Most methods build one SqlCommand with a username, code or id
 * parameter and hand it to an AccessSP helper. Lookups by inspector code branch on
 * Options_All.EncryptedPasswords: when it is on, candidate rows are fetched without parameters and
 * each stored inspect_password is run through EBisEncryption.DoActualWork with TechPasswordKey
 * before being compared to the code; when it is off, the code goes to the database as a parameter.
 * Multi-flag checks read fixed column or result-set positions, so their order must match what the
 * procedures return.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia;
using LanraRel.Records;
using CalvaTia.Data;
using CalvaTia.Records;
using LanraRel.Security;
using LanraRel;

namespace LanraRel.Config
{
    public partial class Users : EBisGeneral_Record
    {
        /// <summary>
        /// Key passed to EBisEncryption.DoActualWork in all five encrypted-code branches of this
        /// class. Changing it changes how every stored inspect_password is turned back into a
        /// comparable code, so all of those lookups would stop matching existing rows.
        /// </summary>
        private const string TechPasswordKey = "TECH_PASSWORD_KEY_PLACEHOLDER";

        #region Public Functions

        #region Check for certain settings/permissions

        /// <summary>
        /// Returns whether a code matches a user flagged by the compliance date override
        /// procedures. The encrypted branch accepts any matching row, while the plain branch
        /// returns true only when the procedure's count is exactly 1.
        /// </summary>
        public static bool DoesCodeHaveComplianceDateOverride(string ConnectionString, string Code)
        {
            #region Get the encrypted password users...
            // this is to fix to check encrypted users.
            if (Options_All.EncryptedPasswords(ConnectionString))
            {
                // Starts false so an empty table, or a table with no matching row, yields false.
                bool retval = false;

                // No parameters are added: the code itself is never sent in this branch, and all
                // matching happens after each row is decrypted.
                SqlCommand cmd = new SqlCommand();
                DataTable table = AccessSP.Table_SP(ConnectionString, "Users_IsCode_ComplianceDateOverride_Encrypt", cmd);
                cmd.Dispose();
                cmd = null;

                // Linear scan of every candidate row. Each row costs one DoActualWork call, so the
                // time grows with the number of rows the procedure returns.
                for (int x = 0; x < table.Rows.Count; x++)
                {
                    // The column is read by name, so the procedure must return an inspect_password
                    // column. ToString turns DBNull into an empty string rather than throwing.
                    string decryptedPassword = EBisEncryption.DoActualWork(false, table.Rows[x]["inspect_password"].ToString(), TechPasswordKey);

                    // Ordinal, case-sensitive comparison: "ab12" does not match a stored "AB12".
                    if (decryptedPassword == Code)
                    {
                        retval = true;
                        // The first match is enough for a yes/no answer, so the scan stops here.
                        break;
                    }
                }

                table.Dispose();
                table = null;

                return retval;
            }
            // not encrypted, handle here
            else
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 50);
                cmd2.Parameters["@code"].Value = Code;
                // The procedure returns a count of users with this code. A count of 1 gives true,
                // while 0 or 2 both give false.
                int listcount = AccessSP.Int_SP(ConnectionString, "Users_IsCode_ComplianceDateOverride", cmd2);
                if (listcount == 1)
                    return true;

                return false;
            }
            
            #endregion Get the encrypted password users...
        }

        /// <summary>
        /// Returns the procedure's raw table instead of a boolean, so the caller reads uniqueness
        /// from its rows and owns disposing the table. Both the current user's id and the candidate
        /// code are sent.
        /// </summary>
        public static DataTable IsTimeClockCodeUnique(string ConnectionString, string Code, Int64 CurrentUserID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = CurrentUserID;
            cmd.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@code"].Value = Code;
            DataTable table = AccessSP.Table_SP(ConnectionString, "Users_IsTimeClockCodeUnique", cmd);
            cmd.Dispose();
            return table;
        }

        /// <summary>
        /// Single-flag check: the procedure's result for this username is returned as a bool by
        /// AccessSP.Boolean_SP.
        /// </summary>
        public static bool AC__Compliance_OverrideDates(string ConnectionString, string Username)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = Username;
            bool retv = AccessSP.Boolean_SP(ConnectionString, "Users_ComplianceOverride", cmd);
            cmd.Dispose();
            return retv;
        }

        /// <summary>
        /// Reads both override flags from one row and picks one. Column 1 is used for repair orders
        /// and column 0 otherwise; for example, a row (true, false) with IsRepairOrder true gives
        /// false.
        /// </summary>
        public static bool WO__Override_LimitHrsWorkedOverEstimate(string ConnectionString, string UserName, bool IsRepairOrder)
        {
            bool retv = false;

            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            // Rows[0] is read below without a row-count check, so the procedure must return at
            // least one row for this username.
            DataTable table = AccessSP.Table_SP(ConnectionString, "Users_GetIfEditHrs_IfOverEstimate", cmd);
            cmd.Dispose();
            cmd = null;

            // Convert.ToBoolean accepts bit, integer and "True"/"False" string values, but throws
            // on DBNull.
            if (IsRepairOrder)
                retv = Convert.ToBoolean(table.Rows[0][1]);
            else
                retv = Convert.ToBoolean(table.Rows[0][0]);

            return retv;
        }

        public static bool WO__Override_LimitHrsWorkedOverEstimate_FromUserCode(string ConnectionString, string Code, bool IsRepairOrder)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@code"].Value = Code;
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;
            int count = AccessSP.Int_SP(ConnectionString, "Users_GetIfEditHrs_IfOverEstimate_FromCode", cmd);
            if (count == 1)
                return true;
            return false;
        }

        // need ro-no password to do this.  so this is a check for the security tech with ro access
        public static bool DoesCodeHaveTechInspectionAccess(string ConnectionString, string Code)
        {
            #region Encrypt password stuff
            // this is to fix to check encrypted users.
            if (Options_All.EncryptedPasswords(ConnectionString))
            {
                // Encrypted branch of the tech-inspector check. It follows the same
                // decrypt-and-compare scan as DoesCodeHaveComplianceDateOverride, but reads from
                // the inspector procedure.
                bool retval = false;

                SqlCommand cmd = new SqlCommand();
                DataTable table = AccessSP.Table_SP(ConnectionString, "Users_IsCodeTechInspector_Encrypt", cmd);
                cmd.Dispose();
                cmd = null;

                for (int x = 0; x < table.Rows.Count; x++)
                {
                    // Same key and compare rule as every other encrypted branch. A code only
                    // matches if the decrypted text is identical, character for character.
                    string decryptedPassword = EBisEncryption.DoActualWork(false, table.Rows[x]["inspect_password"].ToString(), TechPasswordKey);

                    if (decryptedPassword == Code)
                    {
                        retval = true;
                        break;
                    }
                }

                table.Dispose();
                table = null;

                return retval;
            }
            // not encrypted, handle here
            else
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 50);
                cmd2.Parameters["@code"].Value = Code;
                // Plain branch: true only for exactly one matching user. A code shared by two
                // inspectors gives false here.
                int listcount = AccessSP.Int_SP(ConnectionString, "Users_IsCodeTechInspector", cmd2);
                if (listcount == 1)
                    return true;

                return false;
            }
            #endregion Encrypt password stuff

        }
        /// <summary>
        /// Counts users whose inspector code equals Code, using the same procedures as
        /// DoesCodeHaveTechInspectionAccess. A caller can tell "none" (0), "one" (1) and "shared"
        /// (2 or more) apart instead of getting a single bool.
        /// </summary>
        public static int TechInspectionAccess_NumberOfUsersWithCode(string ConnectionString, string Code)
        {
            #region Encrypt password stuff
            // this is to fix to check encrypted users.
            if (Options_All.EncryptedPasswords(ConnectionString))
            {
                int retval = 0;

                SqlCommand cmd = new SqlCommand();
                DataTable table = AccessSP.Table_SP(ConnectionString, "Users_IsCodeTechInspector_Encrypt", cmd);
                cmd.Dispose();
                cmd = null;

                // No break here: every row is checked, so two users whose stored codes both
                // decrypt to "4711" give a count of 2.
                for (int x = 0; x < table.Rows.Count; x++)
                {
                    string decryptedPassword = EBisEncryption.DoActualWork(false, table.Rows[x]["inspect_password"].ToString(), TechPasswordKey);

                    if (decryptedPassword == Code)
                    {
                        // Counted once per matching row. Duplicate rows from the procedure would
                        // each be counted.
                        retval++;
                    }
                }

                table.Dispose();
                table = null;

                return retval;
            }
            // not encrypted, handle here
            else
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 50);
                cmd.Parameters["@code"].Value = Code;
                // The procedure's integer is returned unchanged, so this branch reports whatever
                // count the database computes.
                int listcount = AccessSP.Int_SP(ConnectionString, "Users_IsCodeTechInspector", cmd);
                cmd.Dispose();
                cmd = null;

                return listcount;
            }
            #endregion Encrypt password stuff
        }

        /// <summary>
        /// Flag lookup by username through Users_DoesIntegration. The bool comes straight from
        /// AccessSP.Boolean_SP.
        /// </summary>
        public static bool IsIntegrationAccount(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_DoesIntegration", cmd);
        }

        /// <summary>
        /// Purchase-order status flag for the user, read through Users_POStatus_MoveDown.
        /// </summary>
        public static bool PO__Status_MoveDownOnly(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_POStatus_MoveDown", cmd);
        }
        /// <summary>
        /// Create-customer permission for the user, read as a single bool.
        /// </summary>
        public static bool Create__Customer(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_CreateCustomer", cmd);
        }
        /// <summary>
        /// Create-aircraft permission for the user, read as a single bool from Users_CreateAC.
        /// </summary>
        public static bool Create__Aircraft(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_CreateAC", cmd);
        }
        
        /// <summary>
        /// Per-user default for logging stock changes. The command is disposed after the call and
        /// before the value is returned.
        /// </summary>
        public static bool LogStockChanges_Default(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            bool retv = AccessSP.Boolean_SP(ConnectionString, "Users_LogStockChgs", cmd);
            cmd.Dispose();
            cmd = null;
            return retv;
        }

        /// <summary>
        /// Per-user setting read from Users_ChkMsgsWhenLoginTimer. Same pattern: build the command,
        /// call the helper, dispose, then return.
        /// </summary>
        public static bool CheckForMessages_WhenLogInTimer(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            bool retv = AccessSP.Boolean_SP(ConnectionString, "Users_ChkMsgsWhenLoginTimer", cmd);
            cmd.Dispose();
            cmd = null;
            return retv;
        }

        /// <summary>
        /// Per-user upgrade-check setting, returned directly from the helper.
        /// </summary>
        public static bool AutomaticCheckForUpgrades(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_CheckForUpgrade", cmd);
        }

        /// <summary>
        /// Per-user upgrade notification setting, read from Users_OnlyNotifyUpgrade.
        /// </summary>
        public static bool Upgrades_OnlyNotifyNewVersionAvailable(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_OnlyNotifyUpgrade", cmd);
        }

        /// <summary>
        /// Permission flag for batch price updates on MParts, keyed by username.
        /// </summary>
        public static bool CanMParts_BatchPriceUpdate(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_MPartsBatchUpdate", cmd);
        }

        /// <summary>
        /// Data-admin permission flag. This is a separate procedure and flag from Has_AdminAccess
        /// below, so neither implies the other in this code.
        /// </summary>
        public static bool Has_DataAdminAccess(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_HasDataAdminAccess", cmd);
        }

        /// <summary>
        /// Admin permission flag, read from Users_HasAdminAccess.
        /// </summary>
        public static bool Has_AdminAccess(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_HasAdminAccess", cmd);
        }

        #region is "GENERAL" account...
        // no_login_only is another EBis Users_ table flag.  when used, the accout can't log into EBis at all.
        // no_login_only = account attached to timeclock code, MAX exempted clocking, etc.   this account will
        // not be able to log into EBis, but it is still in the system for other things, etc.
        public static bool Account_DisabledLoginOnly(string ConnectionString, string UserName)
        {
            
            // Reads the no-login-only flag described above for this username. The helper's bool is
            // kept so the command can be disposed before returning.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            bool retv = AccessSP.Boolean_SP(ConnectionString, "Users_NoLoginOnly", cmd);
            cmd.Dispose();
            cmd = null;
            return retv;
        }
        /// <summary>
        /// General-account flag for the username, read through Users_IsGeneralAccount.
        /// </summary>
        public static bool Is_GeneralAccount(string ConnectionString, string UserName)
        {
            
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            bool retv = AccessSP.Boolean_SP(ConnectionString, "Users_IsGeneralAccount", cmd);
            cmd.Dispose();
            cmd = null;
            return retv;
        }
        #endregion is "GENERAL" account...

        #endregion Check for certain settings/permissions

        #region Get certain information about the user...
        #region GetUsername from random codes...
        /// <summary>
        /// Resolves an inspector code to its username. It returns an empty string in the encrypted
        /// branch when nothing matches, and whatever String_SP yields in the plain branch.
        /// </summary>
        public static string GetUserNameFromInspectorCode(string ConnectionString, string Code)
        {
            #region Get the encrypted password user UserName...
            // this is to fix to check encrypted users.
            if (Options_All.EncryptedPasswords(ConnectionString))
            {
                // An empty string is the not-found result, so callers test for "" rather than null
                // in this branch.
                string retval = "";

                SqlCommand cmd = new SqlCommand();
                DataTable table = AccessSP.Table_SP(ConnectionString, "Users_GetUsername_FromCode_Encrypt", cmd);
                cmd.Dispose();
                cmd = null;

                for (int x = 0; x < table.Rows.Count; x++)
                {
                    // The procedure must also return a username column. The same row supplies both
                    // the compared value and the returned name.
                    string decryptedPassword = EBisEncryption.DoActualWork(false, table.Rows[x]["inspect_password"].ToString(), TechPasswordKey);

                    if (decryptedPassword == Code)
                    {                        
                        // The first matching row wins. If two users share a code, the one the
                        // procedure lists first is returned.
                        retval = table.Rows[x]["username"].ToString();
                        break;
                    }
                }

                table.Dispose();
                table = null;

                return retval;
            }
            // not encrypted, handle here
            else
            {
                // Plain branch: the code goes out under the parameter name @inspect_password,
                // unlike the @code name used by the other plain code lookups.
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Parameters.Add("@inspect_password", System.Data.SqlDbType.VarChar, 50);
                cmd2.Parameters["@inspect_password"].Value = Code;
                return AccessSP.String_SP(ConnectionString, "Users_GetUsername_FromCode", cmd2);
            }
            #endregion Get the encrypted password user UserName...
        }

        /// <summary>
        /// Time clock codes are always sent as a parameter; this lookup has no encrypted branch.
        /// </summary>
        public static string GetUserNameFromTimeClockCode(string ConnectionString, string Code)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@code"].Value = Code;
            string retv = AccessSP.String_SP(ConnectionString, "Users_GetUsername_FromTClockCode", cmd);
            cmd.Dispose();
            cmd = null;
            return retv;
        }
        #endregion GetUsername from random codes...

        /// <summary>
        /// Inline parameterized query rather than a stored procedure. TOP 1 limits the result to a
        /// single row if several rows share the username.
        /// </summary>
        public static string GetTimeClockCode_FromUserName(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            string get_query = "SELECT TOP 1 timeclock_code FROM Users WHERE username = @username";
            return AccessSP.Manual_Query_String(ConnectionString, get_query, cmd);
        }

        /// <summary>
        /// Reads the time clock name through the GetTimeClockNameFromUserName procedure, which has
        /// no Users_ prefix unlike most procedures in this class.
        /// </summary>
        public static string GetTimeClockName_FromUsername(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.String_SP(ConnectionString, "GetTimeClockNameFromUserName", cmd);            
        }

        /// <summary>
        /// Same query shape as GetTimeClockCode_FromUserName, but keyed on the bigint id column.
        /// </summary>
        public static string GetTimeClockCode_FromUserID(string ConnectionString, long UserID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = UserID;
            string get_query = "SELECT TOP 1 timeclock_code FROM Users WHERE id = @id";
            return AccessSP.Manual_Query_String(ConnectionString, get_query, cmd);
        }

        /// <summary>
        /// Returns the inspect_password column exactly as stored. No decryption happens here, so
        /// when encrypted passwords are enabled, callers get the stored form, not the code users
        /// type.
        /// </summary>
        public static string GetTechnicianCode_FromUserID(string ConnectionString, long UserID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = UserID;
            string get_query = "SELECT TOP 1 inspect_password FROM Users WHERE id = @id";
            return AccessSP.Manual_Query_String(ConnectionString, get_query, cmd);
        }

        /// <summary>
        /// Email lookup by username through Users_GetEmailAddress; the helper's string is returned
        /// unchanged.
        /// </summary>
        public static string GetEmailAddress(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.String_SP(ConnectionString, "Users_GetEmailAddress", cmd);
        }

        /// <summary>
        /// Mirrors GetUserNameFromInspectorCode, but returns the initials column of the first row
        /// whose decrypted inspect_password equals Code.
        /// </summary>
        public static string GetInitialsFromInspectorCode(string ConnectionString, string Code)
        {
            #region Get the encrypted password user UserName...
            // this is to fix to check encrypted users.
            if (Options_All.EncryptedPasswords(ConnectionString))
            {
                // Empty string is the not-found result for the encrypted branch.
                string retval = "";

                SqlCommand cmd = new SqlCommand();
                DataTable table = AccessSP.Table_SP(ConnectionString, "Users_GetInitialsForTechInspector_Encrypt", cmd);
                cmd.Dispose();
                cmd = null;

                for (int x = 0; x < table.Rows.Count; x++)
                {
                    string decryptedPassword = EBisEncryption.DoActualWork(false, table.Rows[x]["inspect_password"].ToString(), TechPasswordKey);

                    if (decryptedPassword == Code)
                    {
                        // The procedure must return an initials column next to inspect_password;
                        // it is read by name.
                        retval = table.Rows[x]["initials"].ToString();
                        break;
                    }
                }

                table.Dispose();
                table = null;

                return retval;
            }
            // not encrypted, handle here
            else
            {
                // Plain branch: the procedure receives the code as @code and resolves the initials
                // in the database.
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 50);
                cmd2.Parameters["@code"].Value = Code;
                return AccessSP.String_SP(ConnectionString, "Users_GetInitialsForTechInspector", cmd2);
            }
            #endregion Get the encrypted password users...
        }

        /// <summary>
        /// Initials by username rather than by inspector code, so no encryption branch is needed.
        /// </summary>
        public static string GetInitials(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.String_SP(ConnectionString, "Users_GetInitials", cmd);
        }

        public static double GetTechnicianRate(string ConnectionString, string TechnicianName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = TechnicianName;
            return AccessSP.Double_SP(ConnectionString, "Users_GetTechnicianRate", cmd);
        }

        /// <summary>
        /// Training flag for the technician, keyed by username.
        /// </summary>
        public static bool IsInTraining(string ConnectionString, string TechnicianName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = TechnicianName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_GetIsTraining", cmd);
        }

        /// <summary>
        /// Returns the number read by Users_GetIANum as a string.
        /// </summary>
        public static string GetIAorAMPNumber(string ConnectionString, string TechnicianName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = TechnicianName;
            return AccessSP.String_SP(ConnectionString, "Users_GetIANum", cmd);
        }

        /// <summary>
        /// Builds a TechnicianAccess from one row of Users_SelectTechLogInOutInfo. When no row
        /// comes back, the object is returned as left by ClearTechnicianAccess, and UserName is not
        /// set.
        /// </summary>
        public static TechnicianAccess GetTechnicianAccessInfo(string ConnectionString, string UserName)
        {
            TechnicianAccess ta = new TechnicianAccess();
            // Passed by ref, so ClearTechnicianAccess works on this very variable. It sets the
            // defaults that remain in place when the table is empty.
            ClearTechnicianAccess(ref ta);

            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            DataTable table = AccessSP.Table_SP(ConnectionString, "Users_SelectTechLogInOutInfo", cmd);
            if (table.Rows.Count > 0)
            {
                // Only the first row is used; extra rows are ignored.
                DataRow dr = table.Rows[0];

                ta.AdminMenu = Convert.ToBoolean(dr["admin_menu"]);
                ta.AllowTimeOverrides = Convert.ToBoolean(dr["time_over"]);
                ta.ChangeOtherTechs = Convert.ToBoolean(dr["chg_tech_info"]);
                ta.Initials = dr["initials"].ToString();
                ta.InspectPassword = dr["inspect_password"].ToString();
                ta.IsTechnician = Convert.ToBoolean(dr["is_tech"]);
                ta.RateAnHour = Convert.ToDouble(dr["rate"]);
                // UserName is copied from the argument, not from the row, so it keeps the caller's
                // spelling.
                ta.UserName = UserName;
            }
            return ta;
        }
        #endregion Get certain information about the user...

        #region Edit/View/Create security...

        /// <summary>
        /// Returns two flags for editing after inspection. Index 0 is always read from column 0;
        /// index 1 is read from column 1 only when IsParts is false. For example, IsParts true with
        /// row (true, true) gives [true, false].
        /// </summary>
        public static bool[] CanUserEditWhenInspected(string ConnectionString, string UserName, bool IsParts, bool IsRepairOrder)
        {
            bool[] retv = new bool[2];
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            cmd.Parameters.Add("@is_part", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_part"].Value = IsParts;
            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;
            DataTable table = AccessSP.Table_SP(ConnectionString, "Users_GetIfEditWhenInspected", cmd);

            // Both flags default to false, so an empty result denies both.
            retv[0] = false;
            retv[1] = false;

            if (table.Rows.Count != 0)
            {
                retv[0] = Convert.ToBoolean(table.Rows[0][0]);
                // Parts requests leave the second flag false, so callers must not read index 1 as
                // meaningful for parts.
                if (!IsParts)
                    retv[1] = Convert.ToBoolean(table.Rows[0][1]);
            }

            table.Dispose();
            table = null;

            return retv;
        }

        /// <summary>
        /// Returns six fuel-invoice flags copied in column order from the first row. The procedure
        /// must return at least six columns, and index x in the array matches column x.
        /// </summary>
        public static bool[] GetSecurity_FuelInvoiceCreate(string ConnectionString, string UserName)
        {
            bool[] retv = new bool[6];
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;

            DataTable table = AccessSP.Table_SP(ConnectionString, "Users_GetFuelInvoiceSecurity", cmd);

            // All six default to false, which is the answer when the user has no row.
            retv[0] = false;
            retv[1] = false;
            retv[2] = false;
            retv[3] = false;
            retv[4] = false;
            retv[5] = false;

            if (table.Rows.Count != 0)
            {
                // Fixed count of 6, tied to the array size above. Adding a column to the procedure
                // needs both changed together.
                for (int x = 0; x < 6; x++)
                    retv[x] = Convert.ToBoolean(table.Rows[0][x]);
            }
            cmd.Dispose();
            cmd = null;

            table.Dispose();
            table = null;
            return retv;
        }

        /// <summary>
        /// Check if a user can add a part to a WO/RO.  The Second boolean is to see if the user can bill the customer without an mparts connection.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// ADDING PART Checks
        /// ExtraPartSecurity = add part to a quote/invoice without mparts
        /// <returns></returns>
        public static bool CanUserAddPartToWORO(string ConnectionString, string UserName, bool IsRepairOrder, bool DoNotLookAtMPartsEditAccess)
        {
            // Starts false, so an empty first result set or an early exception denies adding the
            // part.
            bool retv = false;
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;
            //Check Security
            DataSet ds = new DataSet();
            // Expects at least two result sets: table 0 holds the base add permission for WO or
            // RO, and table 1 the flag for adding without MParts.
            ds = AccessSP.DataSet_SP(ConnectionString, "Users_SecurityForAddingPartToWORO", cmd);
            try
            {
                if (ds.Tables[0].Rows.Count > 0)      //See if you can add a wo or ro
                    retv = Convert.ToBoolean(ds.Tables[0].Rows[0][0]);

                // When DoNotLookAtMPartsEditAccess is true, only table 0 decides. Otherwise table
                // 1 can turn an allowed true into false, for example table 0 true and table 1
                // false gives false.
                if (!DoNotLookAtMPartsEditAccess)
                {
                    // Table 1 is only consulted after table 0 has allowed the action. A denied
                    // base permission can never be raised to true by it.
                    if (retv)                             //See if can add to a quote without mparts
                        if (ds.Tables[1].Rows.Count > 0)
                            retv = Convert.ToBoolean(ds.Tables[1].Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            // Any exception inside the try is swallowed, so retv keeps whatever value it held at
            // that point, which may already be true from table 0.
            return retv;
        }

        /// <summary>
        /// Check if a user can deduct a part to a WO/RO
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <param name="IsRepairOrder"></param>
        /// <returns></returns>
        public static bool CanUserDeductPartFromWORO(string ConnectionString, string UserName, bool IsRepairOrder)
        {
            // Starts false; an empty first table or an exception before any assignment gives
            // false.
            bool retv = false;
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;

            //Check Security
            DataSet ds = new DataSet();
            // Uses the same procedure as CanUserAddPartToWORO, but reads up to three result sets:
            // base access in table 0, the deduct flag in table 1 and the edit-MParts flag in table
            // 2.
            ds = AccessSP.DataSet_SP(ConnectionString, "Users_SecurityForAddingPartToWORO", cmd);
            try
            {
                if (ds.Tables[0].Rows.Count > 0)      //See if has access to view wo and ro
                    retv = Convert.ToBoolean(ds.Tables[0].Rows[0][0]);

                // Deduct is only possible when base access is granted. Table 1 decides next, and
                // table 2 is a fallback when table 1 says no. For example, (true, false, true)
                // gives true and (true, false, false) gives false.
                if (retv)
                {
                    if (ds.Tables[1].Rows.Count > 0)      //See if have the deduct checked on the user.
                        retv = Convert.ToBoolean(ds.Tables[1].Rows[0][0]);

                    // If table 1 had no rows, retv is still true from table 0 and table 2 is
                    // skipped.
                    if (!retv)
                        if (ds.Tables[2].Rows.Count > 0)      //See if have the edit mparts checked on the user.
                            retv = Convert.ToBoolean(ds.Tables[2].Rows[0][0]);
                }
            }
            catch (Exception)
            {
            }
            // Exceptions, such as a missing result set, are swallowed, and retv keeps its last
            // assigned value.
            return retv;
        }

        public static bool CanUserAddContinuedItems(string ConnectionString, string UserName, bool IsRepairOrder)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;
            return AccessSP.Boolean_SP(ConnectionString, "Users_CanAddWORO_ContinuedItems", cmd);
        }

        /// <summary>
        /// Flag read from Users_LimitCAction_Use for the username.
        /// </summary>
        public static bool WORO_HasLimitedCActionUsage(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_LimitCAction_Use", cmd);
        }

        /// <summary>
        /// Item billing info technically overrides an mparts from overwriting the information.  This is used only in adding part, deleting part, or editing a part dialog.
        /// This bool is returned in the above cm actions and refers to whether or not the User has security to edit the billing information.
        /// </summary>
        /// <param name="ConnectionString"></param>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public static bool[] WORO_CanEditItemBillingInfo(string ConnectionString, string UserName)
        {
            // Returns the first two columns of Users_CantEditBillingInfo as they are; this method
            // does not invert them. Both default to false when the table is empty.
            bool[] retv = new bool[2];
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            DataTable table = AccessSP.Table_SP(ConnectionString, "Users_CantEditBillingInfo", cmd);
            cmd.Dispose();
            cmd = null;

            retv[0] = false;
            retv[1] = false;

            if (table.Rows.Count > 0)
            {
                // A direct (bool) cast, not Convert.ToBoolean, so the column must hold a real bit
                // value: DBNull or an integer column would throw InvalidCastException.
                retv[0] = (bool)table.Rows[0][0];
                retv[1] = (bool)table.Rows[0][1];
            }

            table.Dispose();
            table = null;
            return retv;
        }

        /// <summary>
        /// Quote-specific billing-info edit flag, read as one bool and returned after the command
        /// is disposed.
        /// </summary>
        public static bool WORO__Item_AllowBillingInfoEdit_OnQuotes(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            bool retv = AccessSP.Boolean_SP(ConnectionString, "Users_Security_OverrideBillingInfoEdit_Quote", cmd);
            cmd.Dispose();
            cmd = null;
            return retv;
        }

        /// <summary>
        /// Edit permission for MParts, keyed by username.
        /// </summary>
        public static bool CanUserEditMParts(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_Security_EditingMParts", cmd);
        }

        /// <summary>
        /// Edit permission for customers, keyed by username.
        /// </summary>
        public static bool CanUserEditCustomers(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_Security_EditingCustomers", cmd);
        }

        /// <summary>
        /// Create permission for MParts, read from Users_Security_CreatingMParts.
        /// </summary>
        public static bool CanUserCreateMParts(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_Security_CreatingMParts", cmd);
        }

        /// <summary>
        /// Edit permission for OTC, read from Users_Security_EditingOTC.
        /// </summary>
        public static bool CanUserEditOTC(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_Security_EditingOTC", cmd);
        }

        /// <summary>
        /// View permission for purchase orders, keyed by username.
        /// </summary>
        public static bool CanUserViewPO(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_Security_ViewPO", cmd);
        }

        /// <summary>
        /// Purchase-order number change permission, read from Users_Security_ChangePONumbers.
        /// </summary>
        public static bool PO__ChangeNumbers(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_Security_ChangePONumbers", cmd);
        }

        public static bool CanUserViewOTC(string ConnectionString, string UserName)
        {
            // Uses the generic BaseRecord.Security_Get_Info path instead of a stored procedure. It
            // asks the Users table, matched on username, for the single column view_otc, and index
            // 0 is that column's flag.
            return BaseRecord.Security_Get_Info(ConnectionString, "Users", "username", UserName, new string[] { "view_otc" })[0];
        }

        public static bool CanUserCreatePO(string ConnectionString, string UserName)
        {
            // Create permission for purchase orders, read from Users_Security_CreatePO.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            return AccessSP.Boolean_SP(ConnectionString, "Users_Security_CreatePO", cmd);
        }

        /// <summary>
        /// Flag read from Users_AllowLogin_NoTClock for the username. The command is disposed
        /// before the value is returned.
        /// </summary>
        public static bool WO_AllowLogin_WhenNotActiveOnTimeClock(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;
            bool retv = AccessSP.Boolean_SP(ConnectionString, "Users_AllowLogin_NoTClock", cmd);
            cmd.Dispose();
            return retv;
        }
        #endregion Edit/View/Create security...
        #endregion Public Functions
    }
}
