using System;
using System.Data;
using System.Data.SqlClient;

using LanraRel.lorvorio;
using CalvaTia.Data;

namespace LanraRel.Config
{
	/// <summary>
	/// Class GARRITIXComm provides a way to communicate to the back end GARRITIX.
	/// </summary>
	public class GARRITIXComm
	{
		#region Support Function (Yearly Database Analysis)

		/// <summary>
		/// Method YearlyInvoice_ShouldDownload returns whether or not the 
		/// program should attempt to download the information to an 
		/// yearly invoice for this customer.
		/// </summary>
		public static bool YearlyInvoice_ShouldDownload(string ConnectionString) {
			SqlCommand cmd = new SqlCommand();
			string strSpReturn = AccessSP.String_SP(ConnectionString, "GARRITIX_Logging_CheckForYearlyInvoice", cmd);
			cmd.Dispose();
			cmd = null;

			// The comparison is exact and case-sensitive. Any other reply, including an empty one,
			// means no download.
			if (strSpReturn == "download") {
				return true;
			} else {			
				return false;
			}
		}

		/// <summary>
		/// Method YearlyInvoice_LogDownloaded logs that it was downloaded on the 
		/// back end via an SP.
		/// </summary>
		public static void YearlyInvoice_LogDownloaded(string ConnectionString, string EBisUsername) {
			SqlCommand cmd = new SqlCommand();
			// A username longer than 50 characters is limited to the size of this parameter.
			cmd.Parameters.Add("@ebis_user", SqlDbType.VarChar		,50	  );

			//Fill in the default information for this processing
			cmd.Parameters["@ebis_user"].Value	 	        = EBisUsername;

			//Run the SP and return the logging.
			AccessSP.NonQuery(ConnectionString, "GARRITIX_Logging_MakeSupportLog", cmd);
			cmd.Dispose();
			cmd = null;
		}


		#endregion

		#region Support Function (Current Email Address Update / Initial Setup)

		/// <summary>
		/// Method CurrentEmail_ShouldAsk is a method that determine whether or not this function
		/// should ask the user if they would like to have thier email updated.
		/// </summary>
		public static CurrentEmailForGARRITIX CurrentEmail_ShouldAsk(string ConnectionString
				 , bool IsAtStartup) {
			CurrentEmailForGARRITIX clsReturnValue = new CurrentEmailForGARRITIX();
			clsReturnValue.CurrentEmail   = "";
			// By default nothing is asked and the e-mail is empty. Any failure below returns these
			// defaults.
			clsReturnValue.ShouldAsk	 = false;

			try {
				// At startup the server is first asked whether a check is due, and the web service
				// is only called when it answers "ask".
				if (IsAtStartup) {
					//Check to see if we need to check for the email address
					//On initial load of the program.
					SqlCommand cmd = new SqlCommand();
					string strSpReturn = AccessSP.String_SP(ConnectionString, "GARRITIX_Logging_CheckCurrentEmail", cmd);
					cmd.Dispose();
					cmd = null;

					//Determine if we need to ask if they've changed it.
					if (strSpReturn == "ask") {
						clsReturnValue.ShouldAsk	  = true;
					}
				}

				// When not at startup, the web service is always called. In that case ShouldAsk
				// stays false and only CurrentEmail is filled in.
				if (!IsAtStartup || clsReturnValue.ShouldAsk) {
					//In this first if the IsAtStartup is false then
					//we will always need to check with the server so we check for it.
					//in the second portion we are in late stages checking for it.

					//Load up Company Info
					CompanyInfo clsCompanyInfo = new CompanyInfo(ConnectionString);
					clsCompanyInfo.Load();
					// Without a company record no request is made, so CurrentEmail stays empty.
					if (clsCompanyInfo.DidFindRecord) {
						//We need to key off of this so we can properly find
						//and do all the logic.

						//Make a request to GARRITIX server.
						GetInfo clsGetValue = new GetInfo();

						try {
							//Set the proxy fields if there.
							SqlCommand cmd = new SqlCommand();
							// Only the first row of Options_All is read. An empty value means the
							// web service goes without a proxy.
							string strProxyServer = AccessSP.Manual_Query_String(ConnectionString, "SELECT TOP 1 proxy_server FROM Options_All", cmd);
							string[] strBypassList = {};

							if (strProxyServer != "") {
								// The true argument makes local addresses skip the proxy.
								System.Net.WebProxy loP = new System.Net.WebProxy(strProxyServer, true, strBypassList);
								clsGetValue.Proxy = loP;
							}
						}
						catch (Exception) {
						}

						//Collect the email address via webservice for 
						//the selected dealership.
						string strTemp = clsGetValue.CurrentEmail_GetOnFile( clsCompanyInfo.CompanyName
																, clsCompanyInfo.City
																, clsCompanyInfo.Serial
																, clsCompanyInfo.Licensed
																, clsCompanyInfo.Support_end
																, clsCompanyInfo.Email);
						
						//Find out what the return was.
						if (strTemp.IndexOf("[OK]") != -1) {
							//replace just ok to the below.
							clsReturnValue.CurrentEmail = strTemp.Replace("[OK] ", "");
						}
						clsGetValue.Dispose();
						clsGetValue = null;
					}
					// This runs whether or not a record was found, but an exception thrown earlier
					// skips it.
					clsCompanyInfo.DisposeEverything();
					clsCompanyInfo = null;
				}
			} catch (Exception ex) {
				// Errors are only written to the console, and the caller gets the default result.
				Console.WriteLine("Error in CurrentEmail_ShouldAsk: " + ex.Message);
			}
			return clsReturnValue;
		}

		/// <summary>
		/// Method CurrentEmail_LogUpdated logs that it was updated on the back end via an SP.
		/// </summary>
		public static void CurrentEmail_LogUpdated(string ConnectionString, string EBisUsername, 
				string EmailAddress) {
			try {
				SqlCommand cmd = new SqlCommand();
			
				//Setup the paramters.
				cmd.Parameters.Add("@ebis_user", SqlDbType.VarChar		,50	  );
				cmd.Parameters.Add("@email", SqlDbType.VarChar			,100  );

				//Fill in the default information for this processing
				cmd.Parameters["@ebis_user"].Value	 	        = EBisUsername;
				cmd.Parameters["@email"].Value					= EmailAddress;

				//Run the SP and return the logging.
				AccessSP.NonQuery(ConnectionString, "GARRITIX_Logging_LogCurrentEmail", cmd);
				cmd.Dispose();
				cmd = null;
			} catch (Exception ex) {
				// A failed log write is only reported to the console and is never passed on to the
				// caller.
				Console.WriteLine("Error in CurrentEmail_LogUpdated: " + ex.Message);
			}
		}
		#endregion
	}
}
