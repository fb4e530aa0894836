/*
 * Holds one location's and company's work-order and repair-order rate settings, read and written
 * through stored procedures called via AccessSP. An instance is built with a connection string,
 * location and company. Load fills its fields from the first row of Options_Rates_Select and
 * clears the dirty flag. The property setters mark it dirty, and Save writes back only when
 * something changed and a row was found. The static helpers query the same store without an
 * instance, each picking a "Work Order"/"Repair Order" string, an @is_ro flag or a procedure name
 * from IsRepairOrder.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CalvaTia.Data;
using System.Data.SqlClient;

namespace LanraRel.Config
{
    /// <summary>
    /// Used to load and save rates from the database.
    /// </summary>
    public class Rates
    {
        /// <summary>
        /// Set once in the constructor and passed to every instance query; the static methods take
        /// their own arguments instead.
        /// </summary>
        private string dbString;
        private string glbLocNow;
        private string strCompName;

        /// <summary>
        /// Only stores the arguments; no query runs until Load is called.
        /// </summary>
        public Rates(string ConnectionString, string LocationID, string CompanyName)
        {
            dbString = ConnectionString;
            glbLocNow = LocationID;
            strCompName = CompanyName;
        }

        /// <summary>
        /// Loads rates from database.
        /// </summary>
        public void Load()
        {
            // The command only carries the parameters handed to AccessSP, which is given the
            // procedure name and connection string separately.
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", glbLocNow);
            sqlcmd.Parameters.Add("@company_name", strCompName);

            DataTable dt = AccessSP.Table_SP(dbString, "Options_Rates_Select", sqlcmd);
            // Only the first returned row is read; further rows are ignored. The casts are
            // unboxing casts, so a DBNull value or a column of another numeric type throws
            // InvalidCastException.
            if (dt.Rows.Count > 0)
            {
                lngID = (long)dt.Rows[0]["id"];
                bIsRO = (bool)dt.Rows[0]["use_rates_ro"];
                bIsWO = (bool)dt.Rows[0]["use_rates_wo"];
                dWOEstRate = (double)dt.Rows[0]["wo_est_rate"];
                dROEstRate = (double)dt.Rows[0]["ro_est_rate"];
                dWOHrs = (double)dt.Rows[0]["wo_min_hours"];
                dROHrs = (double)dt.Rows[0]["ro_min_hours"];
            }
            else
            {
                // An id of 0 means no stored row, which makes Save skip the update; the other
                // fields keep whatever values they held before.
                lngID = 0;
            }

            // Cleared after either branch so freshly loaded values are not treated as pending
            // changes.
            bIsDirty = false;
        }

        /// <summary>
        /// Saves rates if allowed.
        /// </summary>
        public void Save()
        {
            // Both checks are needed: without a loaded row there is no id to update, and without a
            // change the update would be a needless round trip.
            if (bIsDirty && lngID != 0)
            {
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.Parameters.Add("@id", lngID);
                sqlcmd.Parameters.Add("@use_rates_wo", bIsWO);
                sqlcmd.Parameters.Add("@use_rates_ro", bIsRO);
                sqlcmd.Parameters.Add("@wo_est_rate", dWOEstRate);
                sqlcmd.Parameters.Add("@ro_est_rate", dROEstRate);
                sqlcmd.Parameters.Add("@wo_min_hours", dWOHrs);
                sqlcmd.Parameters.Add("@ro_min_hours", dROHrs);

                AccessSP.NonQuery(dbString, "Options_Rates_Update", sqlcmd);
            }
        }

        /// <summary>
        /// Returns the rate list for one order type, chosen by a type string rather than a boolean
        /// parameter.
        /// </summary>
        public static DataTable WORO_Rates(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder)
        {
            string strType = "Work Order";
            if (IsRepairOrder) strType = "Repair Order";

            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@company_name", CompanyName);
            sqlcmd.Parameters.Add("@rate_type", strType);

            return AccessSP.Table_SP(ConnectionString, "Options_WORO_Rates_List", sqlcmd);
        }

        /// <summary>
        /// Every setter marks the object dirty, even when the new value equals the old one, so Save
        /// will then issue the update.
        /// </summary>
        public bool RepairOrder_UseRates
        {
            get { return bIsRO; }
            set { bIsRO = value; bIsDirty = true; }
        }

        public bool WorkOrder_UseRates
        {
            get { return bIsWO; }
            set { bIsWO = value; bIsDirty = true; }
        }

        public double WorkOrder_MinHours
        {
            get { return dWOHrs; }
            set { dWOHrs = value; bIsDirty = true; }
        }

        public double WorkOrder_EstRate
        {
            get { return dWOEstRate; }
            set { dWOEstRate = value; bIsDirty = true; }
        }

        public double RepairOrder_MinHours
        {
            get { return dROHrs; }
            set { dROHrs = value; bIsDirty = true; }
        }

        public double RepairOrder_EstRate
        {
            get { return dROEstRate; }
            set { dROEstRate = value; bIsDirty = true; }
        }

        /// <summary>
        /// Row id read by Load; 0 means no row was found or Load has not run.
        /// </summary>
        private long lngID;
        private bool bIsRO;
        private bool bIsWO;
        private double dWOHrs;
        private double dROHrs;
        private double dWOEstRate;
        private double dROEstRate;
        private bool bIsDirty;

        /// <summary>
        /// Reads straight from the database, so unsaved property changes on a Rates instance are
        /// not reflected here.
        /// </summary>
        public static double TechnicianRates_GetMinHours(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@company_name", CompanyName);
            sqlcmd.Parameters.Add("@is_ro", IsRepairOrder);

            return AccessSP.Double_SP(ConnectionString, "Options_Rates_GetMinHours", sqlcmd);
        }

        public static double TechnicianRates_GetEstimatedRate(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@company_name", CompanyName);
            sqlcmd.Parameters.Add("@is_ro", IsRepairOrder);

            return AccessSP.Double_SP(ConnectionString, "Options_Rates_GetEstRate", sqlcmd);
        }

        /// <summary>
        /// The order type selects which procedure runs, rather than being passed as a parameter.
        /// </summary>
        public static bool IsUsingRates(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder)
        {
            string strVal = "Options_Rates_IsUsingRate_WO";
            if (IsRepairOrder) strVal = "Options_Rates_IsUsingRate_RO";

            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@company_name", CompanyName);

            return AccessSP.Boolean_SP(ConnectionString, strVal, sqlcmd);
        }

        public static bool AreAnyRates(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder)
        {
            string strType = "Work Order";
            if (IsRepairOrder) strType = "Repair Order";

            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@company_name", CompanyName);
            sqlcmd.Parameters.Add("@rate_type", strType);

            // Any positive count gives true; a count of 0 gives false.
            int iCount = 0;
            iCount = AccessSP.Int_SP(ConnectionString, "Options_WORO_Rates_Count", sqlcmd);
            if (iCount > 0) return true;
            return false;
        }

        public static double[] GetRateInfo(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder, string RateName)
        {
            string strType = "Work Order";
            if (IsRepairOrder) strType = "Repair Order";

            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@company_name", CompanyName);
            sqlcmd.Parameters.Add("@rate_type", strType);
            sqlcmd.Parameters.Add("@rate_name", RateName);

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_WORO_Rates_GetRateInfo", sqlcmd);

            // Both slots start at 0, so a rate with no matching row yields {0, 0}.
            double[] dReturn = new double[2];
            dReturn[0] = 0;
            dReturn[1] = 0;

            if (dt.Rows.Count > 0)
            {
                dReturn[0] = System.Convert.ToDouble(dt.Rows[0][0]);
                dReturn[1] = System.Convert.ToDouble(dt.Rows[0][1]);
            }

            return dReturn;
        }

        public static bool DoesRateExist(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder, string RateName)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@company_name", CompanyName);
            sqlcmd.Parameters.Add("@is_ro", IsRepairOrder);
            sqlcmd.Parameters.Add("@rate_name", RateName);

            return AccessSP.Boolean_SP(ConnectionString, "Options_WORO_Rates_IfExist", sqlcmd);
        }
    }
}
