/*
 * Writes a default one-row database configuration to EBis.ini in the given folder as the DataSet's
 * XML, encrypted unless DoNotEncrypt is true. All of the work happens in the constructor, so
 * creating the object writes the file.
 */
using System;
using System.Data;
using System.IO;

using LanraRel.Security;

namespace LanraRel.Config {
	public class CreateConfigFile {
		public CreateConfigFile(bool DoNotEncrypt, string ApplicationStartupPath) {

			DataTable T = new DataTable("Configuration");
			T.Columns.Add("server", Type.GetType("System.String"));
			T.Columns.Add("username", Type.GetType("System.String"));
			T.Columns.Add("password", Type.GetType("System.String"));
			T.Columns.Add("catalog", Type.GetType("System.String"));
			T.Columns.Add("library", Type.GetType("System.String"));
			T.Columns.Add("is_terminal", Type.GetType("System.Boolean"));
			T.Columns.Add("disable_pooling", Type.GetType("System.Boolean"));

			// The row never sets library, so it stays DBNull and is left out of the XML that
			// GetXml produces.
			DataRow R = T.NewRow();
			R["server"] = "";
			R["username"] = "sa";
			R["password"] = "";
			R["catalog"] = "EBis3";
			R["is_terminal"] = false;
			R["disable_pooling"] = false;
			T.Rows.Add(R);


			DataSet DS_TMP = new DataSet();
			DS_TMP.DataSetName = "EBis_Config";

			DS_TMP.Tables.Add(T);

			string Sent = DS_TMP.GetXml();

			if (!DoNotEncrypt) {
				Sent = EBisEncryption.DoActualWork(true, Sent, "CONFIG_ENCRYPTION_KEY_PLACEHOLDER");
			}

			// The false argument truncates any existing file instead of appending to it.
			StreamWriter SW = new StreamWriter(ApplicationStartupPath + "\\EBis.ini", false);
			SW.Write(Sent);
			SW.Close();
		}
	}
}
