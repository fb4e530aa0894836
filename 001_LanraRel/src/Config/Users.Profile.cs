/*
 * Wraps one user record, held as row 0 of the first table in ds, in typed properties, and adds
 * static helpers that call user stored procedures through AccessSP. String getters return "" when
 * that table has no rows. Boolean getters turn a missing or unconvertible value into false, and
 * some of them also write false back into the row. Most setters check IsLocked, reject strings
 * that are too long for their field, store the trimmed value and set IsDirty, so row 0 must exist
 * before any setter runs. Password getters decrypt through EBisEncryption only when both
 * encryptedPasswords and the row's own flag are true, and password setters store plain text and
 * clear that flag.
 */
namespace LanraRel.Config {
    using CalvaTia.Data;
    using LanraRel.Records;
    using LanraRel.Records.WO;
    using LanraRel.Security;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    
    public partial class Users : EBisGeneral_Record {
        
        /// <summary>
        /// Finds the username that goes with a login password, using one of two paths chosen by
        /// Options_All.EncryptedPasswords. When passwords are encrypted, the match is made here in
        /// C# against decrypted values, and the result is "" if nothing matches. Otherwise the
        /// procedure receives the password as a parameter and does the matching itself.
        /// </summary>
        public static string Get_Username_FromLoginPassword(string ConnectionString, string password) {
            if (Options_All.EncryptedPasswords(ConnectionString)) {
                string userName = "";
                SqlCommand command = new SqlCommand();
                // No parameters are added, so every row the procedure returns is a candidate and
                // the loop below does the filtering.
                DataTable table = AccessSP.Table_SP(ConnectionString, "Users_GetUsername_FromLoginPassword_Encrypt", command);
                command.Dispose();
                command = null;
                // Rows are checked in the order the procedure returns them, and the loop stops at
                // the first exact, case-sensitive match. If two rows decrypt to the same password,
                // the earlier row's username wins. With no match, userName stays "".
                for (int i = 0; (i < table.Rows.Count); i = (i + 1)) {
                    // This is the same EBisEncryption call, with the same arguments, that the
                    // Password and InspectorPassword getters use, so a login check and a profile
                    // read turn a stored value into the same text.
                    string decrypted = EBisEncryption.DoActualWork(false, table.Rows[i]["password"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
                    if ((decrypted == password)) {
                        userName = table.Rows[i]["username"].ToString();
                        break;
                    }
                }
                // Only the matched username string is kept, so the table is disposed before
                // returning.
                table.Dispose();
                table = null;
                return userName;
            }
            // Plain-text path: the password is sent as a VarChar parameter of size 50 and the
            // procedure does the match. Whatever String_SP returns is passed straight back to the
            // caller, including when no user matches.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@password", SqlDbType.VarChar, 50);
            cmd.Parameters["@password"].Value = password;
            string retVal = AccessSP.String_SP(ConnectionString, "Users_GetUsername_FromLoginPassword", cmd);
            cmd.Dispose();
            cmd = null;
            return retVal;
        }
        
        /// <summary>
        /// Reads four default values for Username from the first row of Users_GetDefaultCategory
        /// and returns them by column position 0 to 3, so the procedure's select order decides
        /// which slot holds what. If no row comes back, the caller still gets four empty strings.
        /// Rows after the first are ignored.
        /// </summary>
        public static string[] WO__Category_Override(string ConnectionString, string Username) {
            // Pre-filling every slot with "" lets callers index all four without null checks,
            // whether or not a row was found.
            string[] strArray = new string[4];
            strArray[0] = "";
            strArray[1] = "";
            strArray[2] = "";
            strArray[3] = "";
            SqlCommand command = new SqlCommand();
            command.Parameters.Add("@username", SqlDbType.VarChar, 50);
            command.Parameters["@username"].Value = Username;
            DataTable table = AccessSP.Table_SP(ConnectionString, "Users_GetDefaultCategory", command);
            command.Dispose();
            command = null;
            if ((table.Rows.Count > 0)) {
                // ToString on a DBNull cell gives "", so a null column also ends up as an empty
                // string. The row must have at least four columns, or the positional indexing
                // throws.
                strArray[0] = table.Rows[0][0].ToString();
                strArray[1] = table.Rows[0][1].ToString();
                strArray[2] = table.Rows[0][2].ToString();
                strArray[3] = table.Rows[0][3].ToString();
            }
            return strArray;
        }
        
        /// <summary>
        /// Returns Boolean_SP's answer from Users_WO_OnlyLogInYesItems for Username. It asks the
        /// database through the procedure and does not read wo_login_yes_only from a loaded row,
        /// which is where WORO_OnlyLogInToAuthorizedItems looks.
        /// </summary>
        public static bool WO__OnlyLogInToYesItems(string ConnectionString, string Username) {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = Username;
            bool retVal = AccessSP.Boolean_SP(ConnectionString, "Users_WO_OnlyLogInYesItems", cmd);
            cmd.Dispose();
            cmd = null;
            return retVal;
        }
        
        private static void UpdateTables_ChangedUserName(string ConnectionString, string OldName, string NewName) {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@oldname", SqlDbType.VarChar, 50);
            cmd.Parameters["@oldname"].Value = OldName;
            cmd.Parameters.Add("@newname", SqlDbType.VarChar, 50);
            cmd.Parameters["@newname"].Value = NewName;
            AccessSP.NonQuery(ConnectionString, "UserNameChanged_UpdateTables", cmd);
        }
        
        public int UserCount(string LocationID) {
            string selectCommandText;
            bool byLocation = false;
            if (((LocationID.ToLower() == "all") 
                        || (LocationID.Length == 0))) {
                selectCommandText = "SELECT count(username) as tc FROM Users";
            }
            else {
                selectCommandText = "SELECT count(username) as tc FROM Users WHERE loc_id = @loc_id";
                byLocation = true;
            }
            // The adapter is built from a connection string, so it makes its own connection, and
            // Fill opens and closes that connection around the query.
            SqlDataAdapter adapter = new SqlDataAdapter(selectCommandText, dbString);
            if (byLocation) {
                // The parameter is added only in the filtered case, the only text that contains
                // @loc_id. AddWithValue sends the location as a string, whatever type loc_id has
                // in the table.
                adapter.SelectCommand.Parameters.AddWithValue("@loc_id", LocationID);
            }
            DataSet dataSet = new DataSet();
            adapter.Fill(dataSet);
            adapter.Dispose();
            // A count query always returns exactly one row, even when nothing matches, so Rows[0]
            // exists and the result can be 0. count(username) does not count rows whose username
            // is null.
            int count = Convert.ToInt32(dataSet.Tables[0].Rows[0]["tc"]);
            dataSet.Clear();
            dataSet.Dispose();
            return count;
        }
        
        /// <summary>
        /// Gives the count of every row in Users, the same as passing "all".
        /// </summary>
        public int UserCount() {
            return UserCount("all");
        }
        
        /// <summary>
        /// True once the loaded row has a non-empty username. If the first table has no rows,
        /// Username returns "" and this returns false. ds must hold at least one table, because
        /// Username reads Tables[0] without checking.
        /// </summary>
        public bool DidLoadRecord {
            get {
                if ((Username.Length > 0)) {
                    return true;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Returns the id column of row 0 as a long. It returns 0 when there is no table, no row,
        /// or a value that Convert.ToInt64 cannot cast, such as DBNull, so 0 means no key. A
        /// non-numeric string raises FormatException, which is not caught here.
        /// </summary>
        public long PrimaryKey {
            get {
                try {
                    if ((ds.Tables.Count == 0)) {
                        return 0;
                    }
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return 0;
                    }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
                }
                catch (InvalidCastException ) {
                    return 0;
                }
            }
        }
        
        public string Username {
            get {
                // Only the row count is checked, so a missing table throws here instead of
                // returning "".
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["username"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // The length is checked before Trim, so spaces count. A 49-character name with one
                // trailing space has length 50 and is rejected, even though only 49 characters
                // would be stored.
                if ((value.Length >= 50)) {
                    throw new ApplicationException("ui101");
                }
                // Writes straight into row 0, so the row must already exist.
                ds.Tables[0].Rows[0]["username"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string Password {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                // Both conditions must hold: encryptedPasswords for this instance and the row's
                // pass_encrypt flag. Because && short-circuits, pass_encrypt is not read when
                // encryptedPasswords is false. When encryptedPasswords is true, a DBNull flag
                // makes Convert.ToBoolean throw.
                if ((encryptedPasswords 
                            && Convert.ToBoolean(ds.Tables[0].Rows[0]["pass_encrypt"]))) {
                    string str = ds.Tables[0].Rows[0]["password"].ToString();
                    return EBisEncryption.DoActualWork(false, str, "ENCRYPTION_KEY_PLACEHOLDER");
                }
                return ds.Tables[0].Rows[0]["password"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // Accepts up to 399 characters, measured before trimming.
                if ((value.Length >= 400)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["password"] = value.Trim();
                // Every password change also stamps pwd_last_update with the value from
                // Service.GetCurrentDateTime for this database.
                ds.Tables[0].Rows[0]["pwd_last_update"] = Service.GetCurrentDateTime(dbString, "");
                // The value just stored is plain text, so pass_encrypt is set to false to keep the
                // getter from decrypting it. isDirtyPassword records that the password itself
                // changed, separately from IsDirty for the row.
                ds.Tables[0].Rows[0]["pass_encrypt"] = false;
                isDirtyPassword = true;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Stamps pwd_last_update without changing the password. Unlike the Password setter, it
        /// skips the IsLocked check and leaves pass_encrypt and isDirtyPassword as they are.
        /// </summary>
        public void Password_SetLastUpdate() {
            IsDirty = true;
            ds.Tables[0].Rows[0]["pwd_last_update"] = Service.GetCurrentDateTime(dbString, "");
        }
        
        public string Default_Company {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["default_company"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // The limit for this field is 100, so at most 99 characters are accepted before
                // trimming.
                if ((value.Length >= 100)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["default_company"] = value.Trim();
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Properties built like this one read their column inside a try that catches every
        /// exception, so a missing row, a missing column or DBNull all read as false. Their setters
        /// check neither IsLocked nor whether row 0 exists.
        /// </summary>
        public bool WO_AllowDeductParts_WhenAdd {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_allowpartsdeduction_onadd"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["wo_allowpartsdeduction_onadd"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Same catch-all read as WO_AllowDeductParts_WhenAdd. Writing either true or false sets
        /// IsDirty, even if the value is unchanged.
        /// </summary>
        public bool Rpt_TwoPageView {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["rpt_twopageview"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["rpt_twopageview"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Backed by the wo_hideallrates_rpts column, so the getter and setter must keep naming
        /// that same column.
        /// </summary>
        public bool WO_HideEstimatedHours {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_hideallrates_rpts"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["wo_hideallrates_rpts"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Read and written through wo_item_auth_yes. The RO counterpart below uses
        /// ro_item_auth_yes, so the two flags are stored independently.
        /// </summary>
        public bool WO_OwnerAuthYes_Default {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_item_auth_yes"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["wo_item_auth_yes"] = value;
                IsDirty = true;
            }
        }
        
        public bool RO_OwnerAuthYes_Default {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_item_auth_yes"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["ro_item_auth_yes"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Uses wo_edithrs_ifoverest, and RO_Override_LimitHrsWorkedOverEstimate uses
        /// ro_edithrs_ifoverest. Each follows the catch-all read pattern.
        /// </summary>
        public bool WO_Override_LimitHrsWorkedOverEstimate {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_edithrs_ifoverest"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["wo_edithrs_ifoverest"] = value;
                IsDirty = true;
            }
        }
        
        public bool RO_Override_LimitHrsWorkedOverEstimate {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_edithrs_ifoverest"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["ro_edithrs_ifoverest"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Reads default_category from the loaded row. This is separate from the static
        /// WO__Category_Override, which asks a procedure for its values.
        /// </summary>
        public string WOCategory_Override {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["default_category"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // Under 50 characters before trimming, the same limit as Username.
                if ((value.Length >= 50)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["default_category"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string WODepartment_Override {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["default_department"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                if ((value.Length >= 50)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["default_department"] = value.Trim();
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Stored in default_category_ro, a different column from the default_category used by
        /// WOCategory_Override.
        /// </summary>
        public string ROCategory_Override {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["default_category_ro"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                if ((value.Length >= 50)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["default_category_ro"] = value.Trim();
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Backed by default_department_ro, with the same lock check, 50-character limit and
        /// trimming as the other override fields.
        /// </summary>
        public string RODepartment_Override {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["default_department_ro"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                if ((value.Length >= 50)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["default_department_ro"] = value.Trim();
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// A catch-all Boolean backed by view_sma_log. It has no IsLocked check, so it can be
        /// changed on a locked record.
        /// </summary>
        public bool View_Accounting_Log_SMA {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_sma_log"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["view_sma_log"] = value;
                IsDirty = true;
            }
        }
        
        public bool WO_DoNotView_TimeReportCost {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_no_view_timereport_cost"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["wo_no_view_timereport_cost"] = value;
                IsDirty = true;
            }
        }
        
        public bool WORO_BigExport {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_big_export"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["woro_big_export"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// otc_allowpartsdeduction_onadd and otc_edit_deduct, used by the next property, are
        /// separate columns, so allowing deduction on add says nothing about edit.
        /// </summary>
        public bool OTC_AllowDeductParts_WhenAdd {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_allowpartsdeduction_onadd"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["otc_allowpartsdeduction_onadd"] = value;
                IsDirty = true;
            }
        }
        
        public bool OTC_AllowDeductParts_WhenEdit {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_edit_deduct"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["otc_edit_deduct"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// The limit here is 25, so at most 24 characters before trimming. Name_Last uses the same
        /// limit.
        /// </summary>
        public string Name_First {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["first_name"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                if ((value.Length >= 25)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["first_name"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string Name_Last {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["last_name"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                if ((value.Length >= 25)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["last_name"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string TimeClock_Code {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["timeclock_code"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // Up to 99 characters before trimming.
                if ((value.Length >= 100)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["timeclock_code"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string EmployeeID {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["employee_id"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // This check uses > rather than >=, so exactly 50 characters is accepted here,
                // while fields such as EmailAddress reject 50. A 51-character value throws ui101.
                if ((value.Length > 50)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["employee_id"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string Initials {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["initials"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // At most 9 characters, measured before trimming.
                if ((value.Length >= 10)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["initials"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string EmailAddress {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["email"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // Under 50 characters before trimming. SMTPServer below has the same limit.
                if ((value.Length >= 50)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["email"] = value.Trim();
                IsDirty = true;
            }
        }
        
        public string SMTPServer {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                return ds.Tables[0].Rows[0]["smtpserver"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                if ((value.Length >= 50)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["smtpserver"] = value.Trim();
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// A second pattern starts here: an empty table reads as false, and an
        /// InvalidCastException, as raised for a DBNull value, writes false into the column and
        /// returns false. That write-back changes the row without setting IsDirty. Other
        /// exceptions, such as a missing column, are not caught. Unlike the catch-all group, the
        /// setter checks IsLocked.
        /// </summary>
        public bool Is_Technician {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_tech"]);
                }
                catch (InvalidCastException ) {
                    // After this write the column holds false, so later reads convert without
                    // reaching the catch.
                    ds.Tables[0].Rows[0]["is_tech"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["is_tech"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Follows the same write-back pattern as Is_Technician, using is_general_account.
        /// </summary>
        public bool Is_General_Login {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_general_account"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["is_general_account"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["is_general_account"] = value;
                IsDirty = true;
            }
        }
        
        public bool Is_Training {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_training"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["is_training"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["is_training"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Back to the catch-all read: any exception gives false, and the setter has no IsLocked
        /// check.
        /// </summary>
        public bool WO_AllowLogin_WhenNotInTimeClock {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["allow_login_no_tclock"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["allow_login_no_tclock"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Backed by wo_login_yes_only on the loaded row. WO__OnlyLogInToYesItems gets its answer
        /// from a procedure instead, so the two are read from different places.
        /// </summary>
        public bool WORO_OnlyLogInToAuthorizedItems {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_login_yes_only"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["wo_login_yes_only"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Uses the write-back pattern. A null ac_times_only is replaced with false the first time
        /// it is read.
        /// </summary>
        public bool Update_AircraftTimes_Only {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["ac_times_only"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["ac_times_only"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["ac_times_only"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// check_upgrades and upgrade_only_notify, used by the next property, are stored and locked
        /// separately, and each defaults to false when null.
        /// </summary>
        public bool CheckForAutoUpgrades {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["check_upgrades"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["check_upgrades"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["check_upgrades"] = value;
                IsDirty = true;
            }
        }
        
        public bool Upgrade_OnlyNotifyNewVersionAvailable {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["upgrade_only_notify"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["upgrade_only_notify"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["upgrade_only_notify"] = value;
                IsDirty = true;
            }
        }
        
        public bool Does_Integration_Editing {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["does_integration"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["does_integration"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["does_integration"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// A write-back Boolean. colorful_ui, and link_color_blue in the next property, are
        /// independent columns.
        /// </summary>
        public bool Colorful_UI {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["colorful_ui"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["colorful_ui"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["colorful_ui"] = value;
                IsDirty = true;
            }
        }
        
        public bool UseBlueLinks {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["link_color_blue"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["link_color_blue"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["link_color_blue"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Backed by limit_caction_use. Both reading a null value and setting the property go
        /// through row 0, so the row must exist for either path to write.
        /// </summary>
        public bool Limited_CorrectiveAction_Access {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["limit_caction_use"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["limit_caction_use"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["limit_caction_use"] = value;
                IsDirty = true;
            }
        }
        
        public bool Use_Messenger {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_messenger"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["use_messenger"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["use_messenger"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// From here through Notify_Vendor_ApprovalExpiring, the notification flags use the
        /// catch-all read and have no IsLocked check on set.
        /// </summary>
        public bool Parts_ReceiveAllPartsRequests {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["receive_parts_request_msgs"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["receive_parts_request_msgs"] = value;
                IsDirty = true;
            }
        }
        
        public bool Notify_MP_ExpiredParts {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_mp_expired"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["notify_mp_expired"] = value;
                IsDirty = true;
            }
        }
        
        public bool Notify_MP_ExpiringParts {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_mp_expiring"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["notify_mp_expiring"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Reads notify_mp_minlevels. Any failure reads as false, which callers cannot tell apart
        /// from a stored false.
        /// </summary>
        public bool Notify_MP_MinLevels {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_mp_minlevels"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["notify_mp_minlevels"] = value;
                IsDirty = true;
            }
        }
        
        public bool Notify_Tools_Expired {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_tools_expired"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["notify_tools_expired"] = value;
                IsDirty = true;
            }
        }
        
        public bool Notify_Tools_Expiring {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_tools_expiring"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["notify_tools_expiring"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Backed by notify_vendor_approval, and built the same way as the other notification
        /// flags.
        /// </summary>
        public bool Notify_Vendor_ApprovalExpiring {
            get {
                try {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_vendor_approval"]);
                }
                catch (Exception ) {
                    return false;
                }
            }
            set {
                ds.Tables[0].Rows[0]["notify_vendor_approval"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Returns to the write-back pattern with an IsLocked check, backed by
        /// obbero_autoorder_msg.
        /// </summary>
        public bool Parts_ReceiveObberoAutoOrderMsgs {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["obbero_autoorder_msg"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["obbero_autoorder_msg"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["obbero_autoorder_msg"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Stored in is_tech_allloc, a separate column from is_tech, so this flag and Is_Technician
        /// can hold different values.
        /// </summary>
        public bool Is_Technician_AllLocations {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_tech_allloc"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["is_tech_allloc"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["is_tech_allloc"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// is_inspect, limit_wo_signoffs and inspect_rii are three separate write-back columns,
        /// each set and locked on its own.
        /// </summary>
        public bool Inspector_Technician {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_inspect"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["is_inspect"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["is_inspect"] = value;
                IsDirty = true;
            }
        }
        
        public bool Inspector_LimitSignoffs {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["limit_wo_signoffs"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["limit_wo_signoffs"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["limit_wo_signoffs"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// A null tech_noaddnametoservice reads as false and is replaced in the row without marking
        /// it dirty.
        /// </summary>
        public bool Technician_NoAddNameToService {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tech_noaddnametoservice"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["tech_noaddnametoservice"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["tech_noaddnametoservice"] = value;
                IsDirty = true;
            }
        }
        
        public bool Inspector_RII {
            get {
                try {
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["inspect_rii"]);
                }
                catch (InvalidCastException ) {
                    ds.Tables[0].Rows[0]["inspect_rii"] = false;
                    return false;
                }
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                ds.Tables[0].Rows[0]["inspect_rii"] = value;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Works like Password but on inspect_password, gated by inspect_pass_encrypt together with
        /// encryptedPasswords. A DBNull inspect_pass_encrypt throws when encryptedPasswords is
        /// true.
        /// </summary>
        public string InspectorPassword {
            get {
                if ((ds.Tables[0].Rows.Count == 0)) {
                    return "";
                }
                if ((encryptedPasswords 
                            && Convert.ToBoolean(ds.Tables[0].Rows[0]["inspect_pass_encrypt"]))) {
                    string str = ds.Tables[0].Rows[0]["inspect_password"].ToString();
                    return EBisEncryption.DoActualWork(false, str, "ENCRYPTION_KEY_PLACEHOLDER");
                }
                return ds.Tables[0].Rows[0]["inspect_password"].ToString();
            }
            set {
                if (IsLocked) {
                    throw new ApplicationException("ui100");
                }
                // Up to 399 characters before trimming, the same limit as Password.
                if ((value.Length >= 400)) {
                    throw new ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["inspect_password"] = value.Trim();
                // Unlike the Password setter, this one does not stamp pwd_last_update. It clears
                // inspect_pass_encrypt, because the stored value is now plain text. It then sets
                // three flags: bHasChangedInspectPass, which InspectorPassword_HasChanged exposes,
                // isDirtyInspectPassword and IsDirty.
                ds.Tables[0].Rows[0]["inspect_pass_encrypt"] = false;
                bHasChangedInspectPass = true;
                isDirtyInspectPassword = true;
                IsDirty = true;
            }
        }
        
        /// <summary>
        /// Reports whether InspectorPassword has been set on this instance. The setter lets callers
        /// reset the flag directly, and doing so changes neither the row nor IsDirty.
        /// </summary>
        public bool InspectorPassword_HasChanged {
            get {
                return bHasChangedInspectPass;
            }
            set {
                bHasChangedInspectPass = value;
            }
        }
    }
}
