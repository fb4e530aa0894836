/*
 * Reads the newest UpgradeInfo row (highest id) and returns its build number, build date and log
 * date as three strings, using the connection string stored at construction; each call opens and
 * closes its own connection.
 */
using System;
using System.Data.SqlClient;

namespace LanraRel.Config
{   
    /// <summary>
    /// Classe para retornar número de versão, data da versão e data de Upgrade.
    /// </summary>
    public class GetVersionInfo
    {
        
        private string dbString;
        public GetVersionInfo(string ConnectionString)
        { 
            dbString = ConnectionString;
        }
        
        /// <summary>
        /// Method retorna número de versão, data da versão e data de Upgrade. 
        /// </summary>
        /// <returns>String[]</returns>
        public string[] VersionInfo()
        {
            // Index 0 holds build_num, 1 build_date and 2 date_log, matching the SELECT column
            // order.
            string[] versionInfo = new string[3];
            
            SqlConnection sqlCon = new SqlConnection(dbString);
            sqlCon.Open();
            SqlCommand cmd = new SqlCommand("SELECT top 1 build_num, build_date, date_log FROM UpgradeInfo ORDER BY id DESC", sqlCon);
            SqlDataReader dr = cmd.ExecuteReader();
            // The result of Read is not checked; on an empty table, reading dr[0] throws
            // InvalidOperationException, which the catch below turns into three empty strings.
            dr.Read();
            
            try
            {
            	versionInfo[0] = Convert.ToString(dr[0]);
            	versionInfo[1] = Convert.ToString(dr[1]);
            	versionInfo[2] = Convert.ToString(dr[2]);
            }
            catch (System.InvalidOperationException)
            {
            	versionInfo[0] = "";
            	versionInfo[1] = "";
            	versionInfo[2] = "";
            }
            catch (System.Data.SqlClient.SqlException)
            {
            	versionInfo[0] = "";
            	versionInfo[1] = "";
            	versionInfo[2] = "";
            }

            // The reader is closed before its connection.
            dr.Close();
            sqlCon.Close();
            
            sqlCon.Dispose();
            cmd.Dispose();
            
            return versionInfo;
        }
    }
}
