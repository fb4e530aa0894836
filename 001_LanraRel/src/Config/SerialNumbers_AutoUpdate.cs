/*
 * Downloads serial and licence data for the local company record through a remote GetInfo object,
 * checks it against local company, location and profile data, and then writes the new serials
 * back. Callers must run GetAndValidateSerialInfo before UpdateInfo, because UpdateInfo reads the
 * shared fields ds, retrieveError and validationError that it sets. Both methods report problems
 * as message strings instead of throwing, and they use "OK" for success. Pro X/XL location serials
 * go to the database through a stored procedure, one row at a time.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Config
{
	public class SerialNumbers_AutoUpdate
	{
		string dbString;
		/// <summary>
		/// retrieveError holds the service's result text or an exception message, and
		/// validationError holds the first mismatch found, or "OK" once validation ends without
		/// one.
		/// </summary>
		public string retrieveError = "";
		public string validationError = "";

		/// <summary>
		/// Filled by the service; the code reads the tables "results", "Main" and, if present,
		/// "ProXXL".
		/// </summary>
		public DataSet ds;

		public SerialNumbers_AutoUpdate(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		#region Private Methods
		/// <summary>
		/// True when at least one Company_MLoc row matches both city and name.
		/// </summary>
		private bool ProXXL_DoesCompanyAndCityExist(string CompanyName, string City)
		{
			string sql;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@city",City);
			cmd.Parameters.Add("@name",CompanyName);
			sql = "SELECT count(*) FROM Company_MLoc WHERE city = @city AND name = @name";
			int cnt = CalvaTia.Data.AccessSP.Manual_Query_Int(dbString,sql,cmd);
			cmd.Dispose();
			cmd = null;
			if (cnt != 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Sends one location's serials to the stored procedure Company_MLoc_UpdateSN, with typed
		/// varchar parameters.
		/// </summary>
		private void UpdateMLocSerials(string Company, string City, string Serial, string Serial_mcomp, 
			string Company2, string Extra_comp)
		{

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@company",SqlDbType.VarChar,100);
			cmd.Parameters.Add("@city",SqlDbType.VarChar,50);
			cmd.Parameters.Add("@serial",SqlDbType.VarChar,25);
			cmd.Parameters.Add("@serial_mcomp",SqlDbType.VarChar,25);
			cmd.Parameters.Add("@company2",SqlDbType.VarChar,100);
			cmd.Parameters.Add("@extra_comp",SqlDbType.VarChar,25);

			cmd.Parameters["@company"].Value = Company;
			cmd.Parameters["@city"].Value = City;
			cmd.Parameters["@serial"].Value = Serial;
			cmd.Parameters["@serial_mcomp"].Value = Serial_mcomp;
			cmd.Parameters["@company2"].Value = Company2;
			cmd.Parameters["@extra_comp"].Value = Extra_comp;

			CalvaTia.Data.AccessSP.NonQuery(dbString,"Company_MLoc_UpdateSN",cmd);

			cmd.Dispose();
			cmd = null;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The automatic form: an unchanged support date counts as a validation error.
		/// </summary>
		public void GetAndValidateSerialInfo()
		{
			GetAndValidateSerialInfo(false);
		}

		public void GetAndValidateSerialInfo(bool IsManualUpdateFromPrefs)
		{
			try
			{
				// Cleared so that messages from an earlier run do not carry over.
				retrieveError = "";
				validationError = "";

				CompanyInfo ci = new CompanyInfo(dbString);
				ci.Load();
				// With no company record nothing is fetched, so ds stays as it was and
				// validationError ends as "OK"; UpdateInfo then stops at its ds check if nothing
				// was fetched before.
				if (ci.DidFindRecord)
				{
					LanraRel.lorvorio.GetInfo gi = new LanraRel.lorvorio.GetInfo();

					// Any failure while reading the proxy setting is ignored, and the request goes
					// out without a proxy.
					try
					{
						System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
						string proxy = CalvaTia.Data.AccessSP.Manual_Query_String(dbString,"SELECT TOP 1 proxy_server FROM Options_All",cmd);
						string[] ba = new string[]{";*.*"};
						if (proxy != "")
						{
							System.Net.WebProxy proxy_ = new System.Net.WebProxy(proxy,true,ba);
							gi.Proxy = proxy_;
						}
					}
					catch (Exception)
					{
					}
					ds = gi.GetSerialInfo(ci.CompanyName,ci.City,ci.Serial,ci.Licensed,ci.Support_end);
					// Any result other than "OK" skips all checks, so validationError still ends
					// as "OK" and UpdateInfo is stopped by retrieveError.
					retrieveError = ds.Tables["results"].Rows[0]["result"].ToString();
					if (retrieveError == "OK")
					{
						if (ds.Tables.Contains("Main") && (ds.Tables["Main"].Rows.Count == 1))
						{
							DataRow dr = ds.Tables["Main"].Rows[0];
							// The checks are chained, so only the first mismatch among name, city
							// and user count is reported; the count fails only when more users are
							// licensed locally than remotely.
							if (dr["company_name"].ToString() != ci.CompanyName)
							{
								this.validationError = "Company names do not match.\r\nEBis: '"+ci.CompanyName+"', Serials: '"+dr["company_name"].ToString()+"'";
							}
							else if (dr["city"].ToString() != ci.City)
							{
								this.validationError = "Cities do not match.\r\nEBis: '"+ci.City+"', Serials: '"+dr["city"].ToString()+"'";
							}
							else if (ci.Licensed > Convert.ToInt32(dr["num_users"].ToString()))
							{
								this.validationError = "Number of user licenses is less in SellaRen's database\r\nEBis: '"+ci.Licensed+"', Serials: '"+dr["num_users"].ToString()+"'";
							}
							else
							{
								// numdays 0 fails an automatic run but passes a manual one; any
								// other value up to 2, negatives included, fails; above 2 passes.
								DateTime date1 = DateTime.Parse(ci.Support_end);
								DateTime date2 = DateTime.Parse(dr["support_expires"].ToString());
								double numdays = CalvaTia.Date.DateDifference.DateDiff("dd",date2,date1);
								if ((numdays == 0) && (!IsManualUpdateFromPrefs))
									this.validationError = "The support expiration date has not been updated in the SellaRen database.\r\nEBis: '"+ci.Support_end+"', Serials: '"+dr["support_expires"].ToString()+"'";
								else if ((numdays == 0) && (IsManualUpdateFromPrefs))
									this.validationError = "";
								else if (numdays <= 2)
									this.validationError = "The support expiration date appears to be wrong in the new serial numbers.\r\nEBis: '"+ci.Support_end+"', Serials: '"+dr["support_expires"].ToString()+"'";
							}

							// Second-company checks run only when the local record has neither Pro
							// X nor Pro XL serial.
							if (this.validationError == "")
							{
								if ((ci.Serial_ProX == "") && (ci.Serial_ProXL == ""))
								{
									// A second-company serial from the service needs a matching
									// company record to exist locally.
									if (dr["sn_company2"].ToString() != "")
									{
										Company_MCompanies cm = new Company_MCompanies(dbString);
										cm.Load(dr["company_name"].ToString(),dr["company_name2"].ToString(),false);
										if (!cm.DidFindRecord)
										{
											this.validationError = "Second company name not found in EBis\r\nSerials: '"+dr["company_name2"].ToString()+"'";
										}
									}

									// If the service reports no second company, local profiles
									// under the main company count as a mismatch.
									if ((this.validationError == "") && (dr["sn_company2"].ToString() == ""))
									{
										SqlCommand cmdProfiles = new SqlCommand();
										cmdProfiles.Parameters.Add("@main_comp",dr["company_name"].ToString());
										int cnt = CalvaTia.Data.AccessSP.Manual_Query_Int(dbString,"SELECT count(*) FROM Company_Profiles WHERE main_comp = @main_comp",cmdProfiles);
										cmdProfiles.Dispose();
										cmdProfiles = null;
										if (cnt != 0)
										{
											this.validationError = "There is a second company in EBis, but not one in the serials.";
										}
									}
								}
							}

							// This block runs even when an earlier check failed, and it may
							// replace that message.
							if (((ci.Serial_ProX != "") || (ci.Serial_ProXL != "")) && (!ds.Tables.Contains("ProXXL")))
							{
								this.validationError = "The serial numbers do not have a Pro X or Pro XL number, and your profile does.";
							}
							else if ((ci.Serial_ProX == "") && (ci.Serial_ProXL == "") && ds.Tables.Contains("ProXXL") && (ds.Tables["ProXXL"].Rows.Count > 0))
							{
								this.validationError = "The EBis serial numbers have Pro X/XL information, but your company does not.";
							}
							else if (ds.Tables.Contains("ProXXL"))
							{
								string company;
								string city;
								// Stops at the first company and city pair that is missing in
								// Company_MLoc.
								for (int x=0; x<ds.Tables["ProXXL"].Rows.Count; x++)
								{
									company = ds.Tables["ProXXL"].Rows[x]["name"].ToString();
									city = ds.Tables["ProXXL"].Rows[x]["city"].ToString();

									if (!ProXXL_DoesCompanyAndCityExist(company,city))
									{
										this.validationError = "Validation error in Pro X/XL info - cannot find company: '"+company+"', city: '"+city+"' in EBis.";
										break;
									}
								}
							}
						}
						else
						{
							this.validationError = "No main serial information was found.";
						}
					}
				}

				ci.DisposeEverything();
				ci = null;
			}
			catch (Exception ex)
			{
				// validationError may still be empty here, so it becomes "OK", and UpdateInfo is
				// stopped by this message.
				this.retrieveError = "Error processing data: "+ex.Message;
			}

			// An empty message means every check passed.
			if (this.validationError == "")
				this.validationError = "OK";
		}

		/// <summary>
		/// Refuses to write unless both errors are empty or "OK" and ds holds a Main table; it
		/// returns "OK" on success.
		/// </summary>
		public string UpdateInfo()
		{
			string retval = "";
			try
			{
				if ((this.retrieveError != "") && (this.retrieveError != "OK"))
				{
					retval = "There was an error retrieving the information, so the serials cannot be updated.";
				}
				else if ((this.validationError != "") && (this.validationError != "OK"))
				{
					retval = "There was an error validating the serial information.  Therefore, the serial information cannot be automatically updated until it passes the validation test.";
				}
				else if ((ds == null) || (!ds.Tables.Contains("Main")))
				{
					retval = "The serial information could not be found.";
				}
				else
				{
					CompanyInfo ci = new CompanyInfo(dbString);
					ci.Load();

					if (ci.DidFindRecord)
					{
						DataRow dr = ds.Tables["Main"].Rows[0];
						ci.Serial = dr["sn_maint"].ToString();
						ci.Serial_RepairOrder = dr["sn_ro"].ToString();
						ci.Serial_OTC = dr["sn_otc"].ToString();
						ci.Serial_Scheduler = dr["sn_scheduler"].ToString();
						ci.Serial_TimeClock = dr["sn_timeclock"].ToString();
						ci.Serial_MultipleCompanies = dr["sn_extracompanies"].ToString();
						ci.Serial_GreatPlains = dr["sn_sba"].ToString();
						ci.Serial_IntegrationLogging = dr["sn_qb"].ToString();
						ci.Serial_LineServices = dr["sn_lineservices"].ToString();
						ci.Serial_PartsLE = dr["sn_partsle"].ToString();
						// The date from the service is stored back in short date form.
						ci.Support_end = Convert.ToDateTime(dr["support_expires"].ToString()).ToShortDateString();
						ci.Licensed = Convert.ToInt32(dr["num_users"].ToString());
						ci.Serial_ProX = dr["sn_prox"].ToString();
						ci.Serial_ProXL = dr["sn_proxl"].ToString();

						// A second-company serial is saved only when the serial and the name are
						// both present and that company record already exists.
						if ((dr["sn_company2"].ToString() != "") && (dr["company_name2"].ToString() != ""))
						{
							Company_MCompanies cm = new Company_MCompanies(dbString);
							cm.Load(ci.CompanyName,dr["company_name2"].ToString());
							if (cm.DidFindRecord)
							{
								cm.Serial = dr["sn_company2"].ToString();
								cm.SaveInfo();
							}

							cm = null;
						}
						ci.SaveInfo();
					}

					// These are the Pro X/XL values just copied from the service, so the location
					// loop follows the new data.
					if ((ci.Serial_ProX != "") || (ci.Serial_ProXL != ""))
					{
						for (int x=0; x<ds.Tables["ProXXL"].Rows.Count; x++)
						{
							DataRow dr = ds.Tables["ProXXL"].Rows[x];
							UpdateMLocSerials(dr["name"].ToString(),dr["city"].ToString(),
								dr["serial"].ToString(),dr["sn_extracompanies"].ToString(),
								dr["name2"].ToString(),dr["sn_name2"].ToString());
						}
					}

					ci.DisposeEverything();
					ci = null;
				}

				if (retval == "")
					retval = "OK";
			}
			catch (Exception ex)
			{
				// Any exception becomes the returned message, prefixed with "Error: ".
				retval = "Error: "+ex.Message;
			}
			return retval;
		}
		#endregion
	}
}
