using System;

namespace LanraRel.Config
{
	/// <summary>
	/// STAND-IN: the licence-key algorithm is not in the repository and none is invented here.
	/// Every method returns a fresh value that starts with a NUL character and carries a new GUID,
	/// so no stored serial can equal it and every licence check that compares against it refuses.
	/// </summary>
	public class SerialNumbers
	{
		private static string Refuse()
		{
			return "\0" + Guid.NewGuid().ToString("N");
		}

		public static string SerialNumber(string CompanyName, string City, string SupportEnds, string Licensed) { return Refuse(); }
		public static string RepairOrders(string CompanyName, string City, string SupportEnds, string Licensed) { return Refuse(); }
		public static string Scheduler(string CompanyName, string City, string SupportEnds, string Licensed) { return Refuse(); }
		public static string OverTheCounter(string CompanyName, string City, string SupportEnds, string Licensed) { return Refuse(); }
		public static string TimeClock(string CompanyName, string City, string SupportEnds, string Licensed) { return Refuse(); }
		public static string FingerPrint(string CompanyName, string City, string SupportEnds, string Licensed) { return Refuse(); }
		public static string LineServices(string CompanyName, string City, string SupportEnds, string Licensed) { return Refuse(); }
		public static string ProX_Main(string CompanyName, string City, string SupportEnds, string Licensed, string Locations) { return Refuse(); }
		public static string ProXL_Main(string CompanyName, string City, string SupportEnds, string Licensed, string Locations) { return Refuse(); }
		public static string ProXXL_Individual(string CompanyName, string LocationName, string SupportEnds, string Licensed) { return Refuse(); }
		public static string MultiComp_Main(string CompanyName, string SupportEnds, string Licensed, string ExtraCompanies) { return Refuse(); }
		public static string MultiComp_Individual(string MainCompany, string CompanyName, string SupportEnds) { return Refuse(); }
		public static string IntegrationLogging(string CompanyName, string City) { return Refuse(); }
		public static string GreatPlains_Alnevan(string CompanyName, string City) { return Refuse(); }
	}
}
