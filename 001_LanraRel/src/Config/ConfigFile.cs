using System;
using System.Data;
using System.IO;

using LanraRel.Security;

namespace LanraRel.Config {
	/// <summary>
	/// Reads the EBis.ini that CreateConfigFile writes into a startup folder (the XML of data set
	/// EBis_Config, table Configuration, encrypted unless it was written with DoNotEncrypt) and
	/// builds the SQL Server connection string from its first row.
	/// </summary>
	public class ConfigFile {
		private string strPath;
		private bool bDoNotEncrypt;
		private string strConnectionString = "";

		public ConfigFile(string ApplicationStartupPath) : this(false, ApplicationStartupPath) {
		}

		public ConfigFile(bool DoNotEncrypt, string ApplicationStartupPath) {
			bDoNotEncrypt = DoNotEncrypt;
			strPath = ApplicationStartupPath;
		}

		public static string GetConnectionString(bool DoNotEncrypt, string ApplicationStartupPath) {
			ConfigFile cf = new ConfigFile(DoNotEncrypt, ApplicationStartupPath);
			cf.LoadInfo();
			return cf.ConnectionString;
		}

		public void LoadInfo() {
			// Same file name as CreateConfigFile uses.
			StreamReader SR = new StreamReader(strPath + "\\EBis.ini");
			string Sent = SR.ReadToEnd();
			SR.Close();

			if (!bDoNotEncrypt) {
				Sent = EBisEncryption.DoActualWork(false, Sent, "CONFIG_ENCRYPTION_KEY_PLACEHOLDER");
			}

			// The file holds data only, so every column comes back as a string.
			DataSet DS_TMP = new DataSet();
			DS_TMP.ReadXml(new StringReader(Sent));
			if (DS_TMP.Tables["Configuration"] == null || DS_TMP.Tables["Configuration"].Rows.Count == 0) {
				throw new ApplicationException("EBis.ini holds no configuration.");
			}
			DataRow R = DS_TMP.Tables["Configuration"].Rows[0];

			// Catalog is followed by ";" because callers cut the database name out of the string
			// up to the next ";".
			strConnectionString = "Data Source=" + Value(R, "server") +
				";Initial Catalog=" + Value(R, "catalog") +
				";User ID=" + Value(R, "username") +
				";Password=" + Value(R, "password") + ";";
			if (Value(R, "disable_pooling").ToLower() == "true") {
				strConnectionString += "Pooling=false;";
			}
		}

		private static string Value(DataRow R, string Column) {
			if (!R.Table.Columns.Contains(Column) || R[Column] == DBNull.Value) {
				return "";
			}
			return R[Column].ToString();
		}

		public string ConnectionString {
			get { return strConnectionString; }
		}
	}
}
