/*
 * Builds company header text for reports from the record that CompanyInfo.GetCompanyInformation
 * returns. MakeReportHeader_CompanyInfo yields a multi-line block and GetGeneralReport a
 * two-element pair; their shorter overloads each forward to the next longer one with false for
 * every omitted flag and, for GetGeneralReport, an empty date. Both pick address order by the
 * current culture's currency symbol: "$" gives city, state, zip, anything else puts zip before
 * city. GetReportRename reads one column of Report_Renames by name.
 */
using System;
using System.Data.SqlClient;
using System.Threading;

using CalvaTia.Data;
using LanraRel.Config;

namespace LanraRel.Reports
{
	/// <summary>
	/// Summary description for HeaderInfo.
	/// </summary>
	public class HeaderInfo
	{
		public HeaderInfo()
		{
		}

		//handles additional renaming (such as state to province)
		public static string GetReportRename(string ConnectionString, string FieldName)
		{
			string sRet = "";

			try
			{
				SqlCommand cmd = new SqlCommand();
				// The field name becomes a bracketed column with any ] doubled, so "State" queries
				// [State] from the first row of Report_Renames; any failure, such as a missing
				// column, leaves the empty string.
				sRet = CalvaTia.Data.AccessSP.Manual_Query_String(ConnectionString, "SELECT TOP 1 [" + FieldName.Replace("]", "]]") + "] FROM Report_Renames", cmd);
				cmd.Dispose();
				cmd = null;
			}
			catch(Exception)
			{ }

			return sRet;
		}

        public static string MakeReportHeader_CompanyInfo(string ConnectionString, string CompanyName, int glb_LocType, string LocationName)
		{
			return HeaderInfo.MakeReportHeader_CompanyInfo(ConnectionString, CompanyName, glb_LocType, LocationName, false);
		}

		public static string MakeReportHeader_CompanyInfo(string ConnectionString, string CompanyName, int glb_LocType, string LocationName, bool NoFax)
		{
			return HeaderInfo.MakeReportHeader_CompanyInfo(ConnectionString, CompanyName, glb_LocType, LocationName, NoFax, false);
		}

		public static string MakeReportHeader_CompanyInfo(string ConnectionString, string CompanyName, int glb_LocType, string LocationName, bool NoFax, bool IsOTC)
		{
			return HeaderInfo.MakeReportHeader_CompanyInfo(ConnectionString, CompanyName, glb_LocType, LocationName, NoFax, IsOTC, false);
		}

		public static string MakeReportHeader_CompanyInfo(string ConnectionString, string CompanyName, int glb_LocType, string LocationName, bool NoFax, bool IsOTC, bool NoRSN)
		{
			return HeaderInfo.MakeReportHeader_CompanyInfo(ConnectionString, CompanyName, glb_LocType, LocationName, NoFax, IsOTC, NoRSN, false, false, false);
		}

		public static string MakeReportHeader_CompanyInfo(string ConnectionString, string CompanyName, int glb_LocType, string LocationName, bool NoFax, bool IsOTC, bool NoRSN, bool NoEmail, bool NoTaxIDInfo, bool IsPO)
		{
			LanraRel.Config.CompanyInformation ci;
			ci = new CompanyInformation();

			ci = LanraRel.Config.CompanyInfo.GetCompanyInformation(ConnectionString, CompanyName, glb_LocType, LocationName, IsOTC);

			string sRetVal = "";
			

			// Lines are joined with CRLF and each is added only when non-empty; the repair station
			// line loses its caption when Options_All.NoRepairStationWording says so.
			if(!NoRSN)
			{
				string sRC_Text = "Repair Station No. ";
				if(Options_All.NoRepairStationWording(ConnectionString))
				{
					sRC_Text = "";
				}

				if(ci.RepairStation != "")
				{
					sRetVal = sRC_Text + ci.RepairStation + "\r\n";
				}
			}

			if(ci.Address1 != "")
			{
				sRetVal = sRetVal + ci.Address1 + "\r\n";
			}

			if(ci.Address2 != "")
			{
				sRetVal = sRetVal + ci.Address2 + "\r\n";
			}

			if(ci.Address3 != "")
			{
				sRetVal = sRetVal + ci.Address3 + "\r\n";
			}

			// Non-$ cultures put zip first and always include it; with $, City Dallas, State TX,
			// Zip 75001 and no country give "Dallas, TX 75001". Either branch ends the line with
			// CRLF.
			if(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencySymbol != "$")
			{
				sRetVal = sRetVal + ci.Zip;

				if(ci.City != "")
				{
					sRetVal = sRetVal + " " + ci.City;
				}

				if(ci.Country != "")
				{
					sRetVal = sRetVal + " " + ci.Country;
				}

				sRetVal = sRetVal + "\r\n";
			}
			else
			{
				sRetVal = sRetVal + ci.City;
				if(ci.State != "")
				{
					sRetVal = sRetVal + ", " + ci.State;
				}

				if(ci.Zip != "")
				{
					sRetVal = sRetVal + " " + ci.Zip;
				}

				if(ci.Country != "")
				{
					sRetVal = sRetVal + " " + ci.Country;
				}

				sRetVal = sRetVal + "\r\n";
			}

			if(ci.Phone != "")
			{
				sRetVal = sRetVal + "Phone: " + ci.Phone + "\r\n";
			}

			if(!NoFax && ci.Fax != "")
			{
				sRetVal = sRetVal + "Fax: " + ci.Fax + "\r\n";
			}

			// PO email wins when IsPO, then OTC email when IsOTC, then the general one; an empty
			// specific address falls through to the next. <br> markers become line breaks so
			// several addresses stack.
			if(!NoEmail)
			{
				if(IsPO && ci.Email_PO != "")
				{ 
					sRetVal = sRetVal + "Email: " + ci.Email_PO.Replace("<br>", "\r\n") + "\r\n";
				}
				else if(IsOTC && ci.Email_OTC != "")
				{ 
					sRetVal = sRetVal + "Email: " + ci.Email_OTC.Replace("<br>", "\r\n") + "\r\n";
				}
				else if(ci.Email != "")
				{
					sRetVal = sRetVal + "Email: " + ci.Email.Replace("<br>", "\r\n") + "\r\n";
				}
			}

			if(!NoTaxIDInfo && ci.TaxIDInfo != "")
			{
				sRetVal = sRetVal + ci.TaxIDInfo + "\r\n";
			}

			// The city line always appends CRLF, so the string has at least two characters here
			// and the final line break can be trimmed.
			if(sRetVal.Substring(sRetVal.Length-2) == "\r\n")
			{
				sRetVal = sRetVal.Substring(0, sRetVal.Length - 2);
			}

			return sRetVal;
		}


		public static string[] GetGeneralReport(string ConnectionString, string CompanyName, int glb_LocType, string LocationName)
		{
			return HeaderInfo.GetGeneralReport(ConnectionString, CompanyName, glb_LocType, LocationName, "");
		}

		public static string[] GetGeneralReport(string ConnectionString, string CompanyName, int glb_LocType, string LocationName, string DateToShow)
		{
			return HeaderInfo.GetGeneralReport(ConnectionString, CompanyName, glb_LocType, LocationName, DateToShow, false);
		}

		public static string[] GetGeneralReport(string ConnectionString, string CompanyName, int glb_LocType, string LocationName, string DateToShow, bool IsForOTC)
		{
			return HeaderInfo.GetGeneralReport(ConnectionString, CompanyName, glb_LocType, LocationName, DateToShow, IsForOTC, false);
		}

		/// <summary>
		/// Element 0 holds company name, phone, optional fax and a date; element 1 holds repair
		/// station and the address on one line.
		/// </summary>
		public static string[] GetGeneralReport(string ConnectionString, string CompanyName, int glb_LocType, string LocationName, string DateToShow, bool IsForOTC, bool NoDateToShow)
		{
			string[] sRetVal = new string[2];

			LanraRel.Config.CompanyInformation ci;
			ci = new CompanyInformation();

			ci = LanraRel.Config.CompanyInfo.GetCompanyInformation(ConnectionString, CompanyName, glb_LocType, LocationName, IsForOTC);

			sRetVal[0] = CompanyName + " - Phone: " + ci.Phone;
			if(ci.Fax != "")
			{
				sRetVal[0] = sRetVal[0] + ", Fax: " + ci.Fax;
			}
			// NoDateToShow or DateToShow "none" omit the date; an empty DateToShow uses
			// DateTime.Now in current culture format, otherwise the given text is used as is.
			if(!NoDateToShow) //should we show the date?
			{
				if(DateToShow != "none")
				{
					if(DateToShow != "")
					{
						sRetVal[0] = sRetVal[0] + " - " + DateToShow;
					}
					else
					{
						sRetVal[0] = sRetVal[0] + " - " + System.DateTime.Now.ToString();
					}
				}
			}

			if(ci.RepairStation != "")
			{
				sRetVal[1] = "Repair Station #: " + ci.RepairStation + " - ";
			}
			else
			{
				sRetVal[1] = "";
			}

			// Fields here are joined without emptiness checks, so with $ an empty state gives
			// "City,  Zip" with two spaces.
			if(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencySymbol != "$")
			{
				sRetVal[1] = sRetVal[1] + CombineAddressLinesIntoOne(ci.Address1, ci.Address2, ci.Address3) + ", " + ci.Zip + " " + ci.City;
				if(ci.Country != "")
				{
					sRetVal[1] = sRetVal[1] + "  " + ci.Country;
				}
			}
			else
			{
				sRetVal[1] = sRetVal[1] + CombineAddressLinesIntoOne(ci.Address1, ci.Address2, ci.Address3) + ", " + ci.City + ", " + ci.State + " " + ci.Zip;
				if(ci.Country != "")
				{
					sRetVal[1] = sRetVal[1] + "  " + ci.Country;
				}
			}

			return sRetVal;
		}

		/// <summary>
		/// Joins the non-empty address lines with ", " separators through Formatting.AddToLine,
		/// starting from Address1.
		/// </summary>
		private static string CombineAddressLinesIntoOne(string Address1, string Address2, string Address3)
		{
			string sRet = "";
			if(Address1 != "")
			{
				sRet = Address1;
			}

			if(Address2 != "")
			{
				sRet = CalvaTia.Formatting.Formatting.AddToLine(sRet, Address2, ", ");
			}

			if(Address3 != "")
			{
				sRet = CalvaTia.Formatting.Formatting.AddToLine(sRet, Address3, ", ");
			}

			return sRet;
		}
	}
}
