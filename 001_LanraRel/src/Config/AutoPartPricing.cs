using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using CalvaTia.Data;

namespace LanraRel.Config
{
    /// <summary>
    /// Tiered rules that set part retail prices from cost for one location, using separate stored
    /// procedures for online pricing.
    /// </summary>
    public class AutoPartPricing
    {
        private SqlDataAdapter da = null;
        private string dbString = "";
        private string strLocID = "";
        private bool IsOnlinePricing = false;

        public DataTable dtList = null;

        //This routines takes advantage of the database design.
        //We will always have a definition for (0..999999.99) and (999999.99...999999.99)

        //Constructor
        public AutoPartPricing(string ConnectionString, string LocationID, bool IsOnlinePricing)
        {
            dbString = ConnectionString;
            strLocID = LocationID;
            this.IsOnlinePricing = IsOnlinePricing;
            string strSelectSP = "Options_AutoPartPricing_SelectAll";

            if (IsOnlinePricing)
            {
                strSelectSP = "Options_AutoPartPricing_Online_Select";
            }

            //Get The Table And Insert Structure
            da = new SqlDataAdapter("", dbString);
            dtList = new DataTable();

            da.SelectCommand.CommandText = strSelectSP;
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add("@loc_id", strLocID);
            da.Fill(dtList);
        }

        public void DisposeEverything()
        {
            dbString = "";
            dbString = null;
            strLocID = "";
            strLocID = null;
            da.Dispose();
            da = null;
            dtList.Dispose();
            dtList = null;
        }

        //Saving Changes...okay because synonym forces a db lock.
        public void SaveChanges()
        {
            try
            {
                TryToRemoveNulls();
                TryToRemoveAllZeroRows();
                SqlCommandBuilder cbbuild = new SqlCommandBuilder(da);
                da.Update(dtList);
                dtList.AcceptChanges();
                cbbuild.Dispose();
                cbbuild = null;
            }
            catch (DBConcurrencyException x)
            {
                //DataAdapter This.Da returns 0.
                //DataTable This.DtList has Rows Count > 0
                //However, no rows were affected since no change was needed.
                //Therefore, although nothing wrong, an error is thrown.
                if (x.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                {
                    //Error: "No changes were saved."
                    throw new ApplicationException("db668");
                }
                else if (x.Message.IndexOf("DeleteCommand") >= 0)
                {
                    //Error: "You cannot delete this row."
                    throw new ApplicationException("db669");
                }
                else
                {
                    throw new ApplicationException("Error Saving Record\r\n" + x.Message + "\r\n" + x.StackTrace);
                }
            }
        }

        //In case of a power/software error half way saving we don't want any locked nulls.
        private void TryToRemoveNulls()
        {
            try
            {
                for (int r = 0; r < dtList.Rows.Count; r++)
                {
                    if (dtList.Rows[r].RowState == DataRowState.Deleted)
                    {
                        continue;
                    }

                    // Column 0 is skipped, which is presumably the key. Null loc_id gets this
                    // instance's location, and any other null column gets 0.
                    for (int c = 1; (c < dtList.Columns.Count); c++)
                    {
                        if ((dtList.Rows[r][c] == System.DBNull.Value))
                        {
                            if ((dtList.Columns[c].ColumnName == "loc_id"))
                            {
                                dtList.Rows[r][c] = strLocID;
                            }
                            else
                            {
                                dtList.Rows[r][c] = 0;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void TryToRemoveAllZeroRows()
        {
            //Added 2/1/06 to remove rows in the grid that were not filled out
            //(i.e., no data specified by the user and not the original rows that the grid starts out with).

            try
            {
                // The loop runs backwards so that removing a row does not shift the rows still to
                // be checked. Deleted rows are skipped because reading their fields would throw.
                for (int i = dtList.Rows.Count - 1; i >= 0; i--)
                {
                    System.Data.DataRow dr = dtList.Rows[i];
                    if (dr.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }

                    // A row with min, max and percentage all 0 is dropped from the table instead
                    // of being marked deleted, so no delete is sent for it.
                    if (Convert.ToDouble(dr["min_amount"]) == 0 && Convert.ToDouble(dr["max_amount"]) == 0 && Convert.ToDouble(dr["percentage"]) == 0)
                    {
                        //This is likely a row added by the user and the info was not specified...so delete it from the data table.
                        dtList.Rows.Remove(dr);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Computes the retail price from cost in the stored procedure, which is also given the
        /// manually entered retail.
        /// </summary>
        public static double GetAutoRetail(string ConnectionString, string LocationID, double Cost, double ManualRetail)
        {
            SqlCommand mysql = new SqlCommand();
            mysql.Parameters.Add("@loc_id", LocationID);
            mysql.Parameters.Add("@cost", Cost);
            mysql.Parameters.Add("@retail", ManualRetail);

            return AccessSP.Double_SP(ConnectionString, "Options_AutoPartPricing_CalculateRetail", mysql);
        }

    }
}
