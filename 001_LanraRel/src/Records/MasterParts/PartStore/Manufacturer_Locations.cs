using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts.PartStore{
	/// <summary>
	/// Summary description for Manufacturer_Locations.
	/// </summary>
	public class Manufacturer_Locations
	{
		public Manufacturer_Locations()
		{			
		}
		
		//Mooney
		public string MOONEY_LOCATION {   get{ return "http://localhost/PartsExpress_Generic/Parts.asmx";   }   }
	}
}
