using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Customize.Fields;
using LanraRel.Records;

namespace LanraRel.Lists
{
	/// <summary>
	/// The predefined fields that a custom report of a section can use: alias (the label a
	/// calculation names) and fieldname (the column it stands for).
	/// </summary>
	public class PreDefined
	{
		public static DataTable Vendors(string ConnectionString)
		{
			return Fields(ConnectionString, EBis_Sections.MasterVendors);
		}

		public static DataTable MParts_General(string ConnectionString)
		{
			return Fields(ConnectionString, EBis_Sections.CustomReports_MasterParts_General);
		}

		public static DataTable MParts_Stock(string ConnectionString)
		{
			return Fields(ConnectionString, EBis_Sections.CustomReports_MasterParts_Stock);
		}

		private static DataTable Fields(string ConnectionString, EBis_Sections Section)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@for_what", SqlDbType.VarChar, 50).Value = CustomFields_GetForWhat.GetForWhat(Section);
			return AccessSP.Table_SP(ConnectionString, "CustomReports_PreDefinedFields", cmd);
		}
	}
}
