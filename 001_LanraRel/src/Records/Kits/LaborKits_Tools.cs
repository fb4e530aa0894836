using System;

namespace LanraRel.Records.Kits
{
	/// <summary>
	/// A tool a labor kit item needs (table Kits_Labor_Tools).
	/// </summary>
	public class LaborKits_Tools : LaborKits_ChildRecord
	{
		public LaborKits_Tools(string ConnectionString)
			: base(ConnectionString, "Kits_Labor_Tools", null)
		{
		}

		public string Tool_Name
		{
			get { return GetText("tool_name"); }
			set { SetText("tool_name", value, 50); }
		}
	}
}
