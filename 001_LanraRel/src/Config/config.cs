/*
 * Declares plain value types, delegates and enums that carry settings, user rights, company
 * details and list sort choices; none of them holds logic. All struct fields are public, and an
 * unset struct has null strings, zero numbers and false flags.
 */
using System;
using System.Windows.Forms;

using LanraRel.Security;

namespace LanraRel.Config {
	public struct BasicInspectInfo {
		public string UserName;
		public string Initials;
		public bool IsInspector;
		public bool InspectParts;
		public bool AlwaysInspectParts;
		public bool ApprovePOs;
		public bool IsAdministrator;
		public bool LimitedInspector;
		public bool IsRII;
	}

	public struct CAMP_Preferences {
		public string Username;
		public string Password;
		public string URL_Aircraft;
		public string URL_WO;
		public bool Import_ATACodes;
		public bool Import_ATACodes_LimitToNNumber;
	}


	public struct CompanyInformation {
		public string CompanyName;
		public string RepairStation;
		public string Address1;
		public string Address2;
		public string Address3;
		public string Address1_ShipTo;
		public string Address2_ShipTo;
		public string Address3_ShipTo;
		public string City;
		public string State;
		public string Zip;
		public string Zip_ShipTo;
		public string Country;
		public string Phone;
		public string Fax;
		public string Email;
		public string Email_OTC;
		public string Email_PO;
		public string TaxIDInfo;
	}

	/// <summary>
	/// Handlers receive both the old and the new name, so they can find records still stored under
	/// the old one.
	/// </summary>
	public delegate void ChangedCompanyName(string Old_CompanyName, string New_CompanyName);
	/// <summary>
	/// Adds the old and new location ids, so a handler can tell which location's name changed.
	/// </summary>
	public delegate void ChangedMultipleLocationCompanyName(
		string Old_CompanyName, string New_CompanyName,
		string Old_LocId, string New_LocId);

	public struct CurrentEmailForGARRITIX {
		public bool ShouldAsk;
		public string CurrentEmail;
	}

	/// <summary>
	/// Column is a column index and IsDescending the direction, so an unset value means column 0,
	/// ascending.
	/// </summary>
	public struct ListSorts_Settings {
		public int Column;
		public bool IsDescending;
	}

	/// <summary>
	/// Values start at 1, so default(ListSorts_Type), which is 0, names no member. Cores members
	/// run from 1 to 28.
	/// </summary>
	public enum ListSorts_Type {
		Cores_All_Open = 1,
		Cores_All_Sent,
		Cores_All_Credited,
		Cores_All_All,
		Cores_Vend_Open,
		Cores_Vend_Sent,
		Cores_Vend_Credited,
		Cores_Vend_All,
		Cores_Cust_Open,
		Cores_Cust_Sent,
		Cores_Cust_Credited,
		Cores_Cust_All,
		Cores_PN_Open,
		Cores_PN_Sent,
		Cores_PN_Credited,
		Cores_PN_All,
		Cores_OTC_Open,
		Cores_OTC_Sent,
		Cores_OTC_Credited,
		Cores_OTC_All,
		Cores_WO_Open,
		Cores_WO_Sent,
		Cores_WO_Credited,
		Cores_WO_All,
		Cores_RO_Open,
		Cores_RO_Sent,
		Cores_RO_Credited,
		Cores_RO_All,

		/// <summary>
		/// Each group restarts at a fixed value. PO members run from 40 to 51 and OTC members from
		/// 70 to 81, so adding a member to an earlier group shifts no value in a later one while it
		/// stays below the next start.
		/// </summary>
		PO_Parts_Open = 40,
		PO_Parts_Ordered,
		PO_Parts_All,
		PO_Service_Open,
		PO_Service_Ordered,
		PO_Service_All,
		PO_All_All,
		PO_All_Open,
		PO_All_Ordered,
		PO_ForVendor,
		PO_ForPartNumber,
		PO_TrackingNumber,

		OTC_Quotes_Newest = 70,
		OTC_Quotes_All,
		OTC_Invoices_Open,
		OTC_Invoices_All,
		OTC_Invoices_Processed,
		OTC_Invoices_WaitingForParts,
		OTC_Invoices_Review,
		OTC_Invoices_Unpaid,
		OTC_Invoices_ForCustomer,
		OTC_Quotes_ForCustomer,
		OTC_Invoices_ForPart,
		OTC_POs_ForCustomer,

	}

	/// <summary>
	/// Which Label is selected
	/// </summary>
	public enum DymoLabel_WhichOne {
		/// <summary>
		/// Members count from 0, so an unset value is Dymo_30336_2p125x1, not NoneSelected, which
		/// is 4.
		/// </summary>
		Dymo_30336_2p125x1,
		Dymo_30252_Address,
		Dymo_30252_Address_Barcode,
		Dymo_30256_NoBarcodes,
		NoneSelected,
	}

	/// <summary>
	/// Access Type
	/// </summary>
	public enum AccessType {
		/// <summary>
		/// An unset AccessType equals Parts, not None, which is 4.
		/// </summary>
		Parts = 0,
		Technician_Normal,
		Technician_Inspector,
		System_Administrator,
		None,
	}
}
