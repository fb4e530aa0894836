/*
 * Holds two pieces of configuration logic. VersionReporting records the running version number
 * once. It asks the local database whether the version is already logged, sends it with the
 * company name to a second, online database, and writes the local entry only after the online call
 * answers "[OK]". OTC_UsageTax is a BaseRecord over the use tax settings of one location; it is
 * loaded by location ID through a stored procedure and saved through the base class. Each of its
 * properties reads or writes one named column through the base helpers, and every setter rewraps
 * failures as ApplicationException with the original message and inner exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;

namespace LanraRel.Config
{
    public class VersionReporting
    {
        /// <summary>
        /// The online log is updated before the local one, so a failed or rejected upload leaves
        /// the local log without the version, and the whole check runs again on the next call.
        /// </summary>
        public static void UpdateVersionInfoIfNeeded(string dbString, string online_dbString, int VersionInfo, string MainCompanyName)
        {
            //check if changed
            string sError="";
            if (!IsCurrentVersionInLog(dbString, VersionInfo))
            {
                //Add it
                sError = UpdateOnlineLog(online_dbString, MainCompanyName, VersionInfo);
                // This is an exact string match: any other reply, including the "[ERROR" returned
                // on an exception, skips the local write.
                if (sError == "[OK]")
                {
                    UpdateLocalLog(dbString, VersionInfo);
                }
            }
        }

        /// <summary>
        /// Returns true when VersionReport002 reports a nonzero count for the version, e.g. 0 gives
        /// false and 2 gives true. Any exception also returns true, which makes the caller skip
        /// both updates.
        /// </summary>
        private static bool IsCurrentVersionInLog(string dbString, int VersionInfo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@version", SqlDbType.Int, 4);
                cmd.Parameters["@version"].Value = VersionInfo;
                int iCount=CalvaTia.Data.AccessSP.Int_SP(dbString, "VersionReport002",cmd);
                cmd.Dispose();
                cmd = null;
                return (iCount==0)?false:true;

            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Writes the version to the local log through VersionReport001. Failures are swallowed, so
        /// a missing local entry only shows up as another online update on a later call.
        /// </summary>
        private static void UpdateLocalLog(string dbString, int VersionInfo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@version", SqlDbType.Int, 4);
                cmd.Parameters["@version"].Value = VersionInfo;
                CalvaTia.Data.AccessSP.NonQuery(dbString, "VersionReport001",cmd);
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception)
            {
                //Do nothing with error message here - we can't log!
            }
        }

        /// <summary>
        /// Returns whatever string the UpdateVersionInfo procedure returns, or "[ERROR" if the call
        /// throws; the caller treats only the exact reply "[OK]" as success.
        /// </summary>
        private static string UpdateOnlineLog(string dbString, string MainCompanyName, int VersionInfo)
        {
            string sError = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                // The company name is sent as VarChar of size 100, and VersionInfo as a 4-byte
                // Int.
                cmd.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
                cmd.Parameters.Add("@version_number", SqlDbType.Int, 4);
                cmd.Parameters["@company_name"].Value = MainCompanyName;
                cmd.Parameters["@version_number"].Value = VersionInfo;
                sError = CalvaTia.Data.AccessSP.String_SP(dbString, "UpdateVersionInfo", cmd);                
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception)
            {
                sError = "[ERROR";
            }
            return sError;
        }
    }
    /// <summary>
    /// This class is used to manage the Use Tax Calculations - some system IDs must be Hard Coded.
    /// </summary>
    public class OTC_UsageTax : CalvaTia.Records.BaseRecord
    {
        /// <summary>
        /// The connection string is stored on the base record for later loads and saves; the
        /// Loaded_Record handler keeps Loaded_ID in step with each loaded row.
        /// </summary>
        public OTC_UsageTax(string ConnectionString)
        {
            base.Set_ConnectionString(ConnectionString);
            base.Loaded_Record += new CalvaTia.Records.GeneralDelegate(Event_Loaded_Record);
        }

        private void Event_Loaded_Record()
        {
            // Convert.ToInt32 throws OverflowException if the long id exceeds Int32.MaxValue.
            Loaded_ID = Convert.ToInt32(this.PrimaryKey);
        }

        /// <summary>
        /// Loads the settings row for LocationID, which is passed as VarChar(50) to
        /// Options_OTCUsageTax_Load.
        /// </summary>
        public void Load(string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar,50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            base.Actual_LoadInfo(true, "Options_OTCUsageTax_Load", cmd, false);
        }
        
        /// <summary>
        /// Saves through the base record; the rethrown ApplicationException keeps only the message
        /// and inner exception, not the caught exception's own stack trace.
        /// </summary>
        public void Save()
        {
            try
            {
                base.Actual_SaveInfo();
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// A read-only key taken from the id column; Event_Loaded_Record narrows it to int for
        /// Loaded_ID.
        /// </summary>
        public long PrimaryKey
        {
            get
            {
                return base.Long_Read("id");
            }
        }

        public string Location_ID
        {
            get
            {
                return base.String_Read("loc_id");
            }
            set
            {
                try
                {
                    // The length argument 50 matches the VarChar(50) size used for @loc_id in
                    // Load.
                    base.String_Write("loc_id", value, 50);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }


        /// <summary>
        /// Each Boolean flag below maps to a column with the same name in lower case, except
        /// Misc_Charges, which uses the misc column.
        /// </summary>
        public bool Parts
        {
            get
            {
                return base.Boolean_Read("parts");
            }
            set
            {
                try
                {
                    base.Boolean_Write("parts",value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public bool Shipping_In
        {
            get
            {
                return base.Boolean_Read("shipping_in");
            }
            set
            {
                try
                {
                    base.Boolean_Write("shipping_in", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public bool Shipping_Out
        {
            get
            {
                return base.Boolean_Read("shipping_out");
            }
            set
            {
                try
                {
                    base.Boolean_Write("shipping_out", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public bool AOG
        {
            get
            {
                return base.Boolean_Read("aog");
            }
            set
            {
                try
                {
                    base.Boolean_Write("aog", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public bool Drop_Ship
        {
            get
            {
                return base.Boolean_Read("drop_ship");
            }
            set
            {
                try
                {
                    base.Boolean_Write("drop_ship", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public bool Hazardous
        {
            get
            {
                return base.Boolean_Read("hazardous");
            }
            set
            {
                try
                {
                    base.Boolean_Write("hazardous", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public bool Misc_Charges
        {
            get
            {
                // The column name here is misc, not misc_charges.
                return base.Boolean_Read("misc");
            }
            set
            {
                try
                {
                    base.Boolean_Write("misc", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        /// <summary>
        /// Stored as a double in tax_percent; the setter applies no range check of its own before
        /// Double_Write.
        /// </summary>
        public double Tax_Percentage
        {
            get
            {
                return base.Double_Read("tax_percent");
            }
            set
            {
                try
                {
                    base.Double_Write("tax_percent", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public double Min_Amount
        {
            get
            {
                return base.Double_Read("min_amount");
            }
            set
            {
                try
                {
                    base.Double_Write("min_amount", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

        public double Max_Amount
        {
            get
            {
                return base.Double_Read("max_amount");
            }
            set
            {
                try
                {
                    base.Double_Write("max_amount", value);
                }
                catch (Exception e)
                {
                    throw new ApplicationException(e.Message, e.InnerException);
                }
            }
        }

    }	
}
