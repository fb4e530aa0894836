/*
 * Loads, creates and sets up a work order or repair order header row, held in a one-table DataSet
 * that is filled by stored procedures. All three public Load overloads go through LoadInfo, which
 * saves any record already loaded and then selects by ID, by number, or by number across both
 * order kinds. When asked to create a record and nothing is found, it builds a blank row and fills
 * defaults from numbering, rates, customer, aircraft, tax and charge settings. It then inserts the
 * row, reloads it by ID unless only a blank record was wanted, and adds extra tax rows. After
 * every load it caches a security object, snapshots the loaded values and reads location options
 * before raising Loaded_NewWORO.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Security;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// Summary description for Overview.
	/// </summary>
	public partial class Overview : EBisGeneral_Record
	{
		/// <summary>
		/// Snapshots taken at the end of LoadInfo, holding the status, numbers, currency override
		/// and status notes as they were loaded.
		/// </summary>
		private string strOldStatus = "", strPrevWorkOrderNum = "", strPrevRegNumber = "", _loadedCurrencyOverride = "", _loadedStatusNotes = "";
		private string strForWOTotalsEvent = "", currency_Name = "";
		/// <summary>
		/// Fallback currency ID, used when the configured default cannot be converted to an
		/// integer.
		/// </summary>
		private int currency_ID = 1033;
		private string tblName;
		private Security_Base objSec;
		/// <summary>
		/// bLoadedSecurity and bLoadedRO form the cache key for objSec in LoadSecurityObject: it is
		/// rebuilt only when nothing is loaded yet or the order kind changes.
		/// </summary>
		private bool bWOIsLocked, bLoadedRO, bLoadedSecurity;
		private double dLoadedSpecialRate;
		private bool bLoadedSpecialRateUse;
		public bool bDoNotAllowStatusChange;
		private bool bAutoAdjust_MPartCoreQty, bAutoAddCores, bUseFloatCategory, bNoAuthYesWhenBillTypeNoCharge, bUseAD_SBCategory;
		public string CompanyName_ForReports = "";
		private string strUserName;
		private bool bLogBigTextChanges;


		public bool UseDivisions;
		public DataSet[] dsLastTotals;


		public event InsertedRecord Inserted_Record;
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;

		/// <summary>
		/// Of the events below, only Loaded_NewWORO and WO_IsNotTaxable are raised in this file,
		/// each inside a try/catch. With no handler attached the call throws
		/// NullReferenceException, which the catch absorbs.
		/// </summary>
		public event LoadedNewWORO Loaded_NewWORO;
		public event UpdatedWOROStatus Updated_WOROStatus;

		public event GeneralDelegate Updated_PrimaryCustomer;
		public event GeneralDelegate Currency_Changed;
		public event GeneralDelegate Updating_Cores;
		public event GeneralDelegate Created_CoreRecords;
		public event GeneralDelegate Done_ProcessingCores;
		public event GeneralDelegate_String Updating_CustomerTotals;
		public event GeneralDelegate Started_StatusChange;
		public event GeneralDelegate Finished_StatusChange;
		public event GeneralDelegate WO_IsNotTaxable;
		public event GeneralDelegate_String ErrorKeepingQuote;
		public event GeneralDelegate Changed_SpecialRate;


		public Overview(string ConnectionString, string UserName)
		{
			this.ds = new DataSet();
			// dbString is static on the base class, so this connection string replaces the one
			// used by every record object, not just this one.
			EBisGeneral_Record.dbString = ConnectionString;

			strUserName = UserName;
			Set_UserID(UserName);

			tblName = "WO_Overview";

			// The base class's force-save hooks are wired to reload this record by its key and to
			// save it.
			this.ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfoForForceSave);

			// GetDefaults returns the currency name at index 0 and its ID as text at index 1.
			string[] currdefault = LanraRel.Config.Currency_Default.GetDefaults(EBisGeneral_Record.dbString);
			currency_Name = currdefault[0];
			try
			{
				currency_ID = Convert.ToInt32(currdefault[1]);
			}
			catch (Exception)
			{
				currency_ID = 1033;
			}

			this.bLogBigTextChanges = LanraRel.Config.Options_All.WO__TrackDiscrepCactionChanges(ConnectionString);
		}
		/// <summary>
		/// Clears the cached strings and disposes the owned security object before the base class
		/// releases its own resources. objSec is nulled, so a later load builds a new one.
		/// </summary>
		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;

			strUserName = "";
			strUserName = null;

			strOldStatus = "";
			strOldStatus = null;
			strPrevWorkOrderNum = "";
			strPrevRegNumber = "";
			strPrevRegNumber = null;
			strPrevWorkOrderNum = null;

			strForWOTotalsEvent = "";
			strForWOTotalsEvent = null;

			if (objSec != null)
			{
				objSec.DisposeEverything();
				objSec = null;
			}
			Dispose_Everything();
		}


		#region Reload/Save Info ********************************
		/// <summary>
		/// LoadInfo saves the current record before clearing the DataSet, so a reload through here
		/// writes pending changes first.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			this.Load(PrimaryKey);
		}
		private void SaveInfoForForceSave()
		{
			this.SaveInfo();
		}

		#endregion



		/// <summary>
		/// Unlike the cached objSec, this builds and loads a new General-section security object on
		/// every call. The caller owns it and must dispose it.
		/// </summary>
		public Security_Base Get_SecurityBase()
		{
			Security_Base sec;
			if (Is_RepairOrder)
				sec = new Security_Base(EBisGeneral_Record.dbString, this.strUserName, EBis_Sections.RepairOrder_General);
			else
				sec = new Security_Base(EBisGeneral_Record.dbString, this.strUserName, EBis_Sections.WorkOrder_General);

			sec.Load();
			return sec;
		}


		#region Load Info ********************************
		public void Load(long WO_Overview_ID)
		{
			// Loads by primary key. No number, location or company is needed because the ID branch
			// of LoadInfo uses only wo_overview_id.
			LoadInfo(WO_Overview_ID, "", "", "", "", "", "", false, false, false, "", false, false);
		}
		public void Load(string wo_number, string locationid, string companyname, bool isquote, bool isro)
		{
			// Loads by number within one order kind: isro selects work order or repair order
			// through WO_Overview_Select_ByWO.
			LoadInfo(0L, wo_number, "", "", "", locationid, companyname, isquote, isro, false, "", false, false);
		}
		public void Load(string wo_number, string locationid, string companyname, bool isquote)
		{
			// Sets eitherWOorRO, so the select procedure ignores the order kind and the isro
			// argument of false has no effect on which row is found.
			LoadInfo(0L, wo_number, "", "", "", locationid, companyname, isquote, false, true, "", false, false);
		}


		private void LoadInfo(long wo_overview_id, string number, string regnumber, string primarycustomer, string billing_rate
							, string locationid, string companyname, bool isquote, bool isro, bool eitherWOorRO, string customNumber
							, bool CreateRecord, bool JustCreateBlankRecord)
		{
			// Saving before Clear keeps unsaved edits to the previous record from being lost when
			// the same object loads another one.
			if (this.IsLoaded)
			{
				this.SaveInfo();
				this.ds.Clear();
			}
			this.JustLoadedRecord();

			// The adapter is reused across loads. Clearing its parameters keeps a previous load's
			// @id or @work_order from being sent along with the new set.
			if (da == null)
				da = new SqlDataAdapter("", EBisGeneral_Record.dbString);
			else
				da.SelectCommand.Parameters.Clear();

			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			if (CreateRecord)
			{
				// Selecting ID 0 gives the table's column layout. A blank row is built only if
				// this returns no rows.
				da.SelectCommand.CommandText = "WO_Overview_Select_ByID";
				da.SelectCommand.Parameters.Add("@id", Convert.ToInt64(0));
			}
			else if (wo_overview_id != 0)
			{
				da.SelectCommand.CommandText = "WO_Overview_Select_ByID";
				da.SelectCommand.Parameters.Add("@id", wo_overview_id);
			}
			else
			{
				if (eitherWOorRO)
				{
					da.SelectCommand.CommandText = "WO_Overview_Select_ByWO_EitherWORO";
					da.SelectCommand.Parameters.Add("@work_order", number);
					da.SelectCommand.Parameters.Add("@is_quote", isquote);
					da.SelectCommand.Parameters.Add("@loc_id", locationid);
					da.SelectCommand.Parameters.Add("@company_name", companyname);
				}
				else
				{
					da.SelectCommand.CommandText = "WO_Overview_Select_ByWO";
					da.SelectCommand.Parameters.Add("@work_order", number);
					da.SelectCommand.Parameters.Add("@is_quote", isquote);
					da.SelectCommand.Parameters.Add("@is_ro", isro);
					da.SelectCommand.Parameters.Add("@loc_id", locationid);
					da.SelectCommand.Parameters.Add("@company_name", companyname);
				}
			}

			da.Fill(ds);
			this.IsLoaded = true;

			// An empty result means either that the record does not exist (FoundRecord false) or,
			// when CreateRecord is set, that one should be built.
			if (ds.Tables[0].Rows.Count == 0)
			{
				//means that we are propbably adding the record now, fill it
				if (CreateRecord)
				{
					SetFieldtoBlank blank = new SetFieldtoBlank();

					DataRow newrow = ds.Tables[0].NewRow();

					// With five columns, indices 1 to 4 receive blank values and index 0 is left
					// to the database.
					int i = 0, cnt = ds.Tables[0].Columns.Count;
					//always skip the first row, ID, because it's an identity
					for (i = 1; i < cnt; i++)
						blank.SetField(ds, newrow, i);

					// JustCreateBlankRecord inserts the blanked row as is, skipping every default
					// below.
					if (!JustCreateBlankRecord)
					{
						// Number precedence: a custom number wins, then a supplied number, then
						// the next generated one. For example customNumber "" and number ""
						// generates a number, while customNumber "A1" always uses "A1". The
						// validation call below may still return a different number.
						if (customNumber != "")
						{
							number = customNumber;
						}
						else
						{
							if (number == "")
								number = GetNextNumber_ForAdd(locationid, companyname, isquote, isro);
						}


						#region newer SP
						number = LanraRel.Config.Numbers.ValidateNextNumberBeforeCreate(EBisGeneral_Record.dbString, locationid, companyname, number, isquote,
							(isro ? LanraRel.Config.enumValidateNextNum.RepairOrder : LanraRel.Config.enumValidateNextNum.WorkOrder));
						#endregion

						newrow["work_order"] = number;
						newrow["is_quote"] = isquote;
						newrow["is_ro"] = isro;
						newrow["loc_id"] = locationid;
						newrow["company_name"] = companyname;
						newrow["status"] = "Open";

						try
						{
							// A non-empty configured status replaces "Open". A failing lookup
							// leaves "Open" in place.
							string statusoverride = LanraRel.Config.Options_All.GetNewWOStatusOverride(EBisGeneral_Record.dbString);
							if (statusoverride != "")
								newrow["status"] = statusoverride;
						}
						catch (Exception)
						{
						}

						newrow["ro_next_sub_number"] = 1;
						newrow["nnumber"] = regnumber;
						newrow["primary_customer"] = primarycustomer;
						newrow["date_created"] = Service.GetCurrentDateTime(EBisGeneral_Record.dbString, locationid);

						newrow["terms"] = LanraRel.Records.Customers.Customer.GetCustomerTerms(EBisGeneral_Record.dbString, primarycustomer);

						newrow["loc_id_accnt"] = LanraRel.Config.CompanyInfo.GetAirportIdentifier(EBisGeneral_Record.dbString);
						newrow["tech_rate_esthr_rate"] = LanraRel.Config.Rates.TechnicianRates_GetEstimatedRate(EBisGeneral_Record.dbString
							, locationid, companyname, isro);

						try
						{
							newrow["is_custom"] = (customNumber != "");
							newrow["created_by"] = lngUserID;
							newrow["created_date"] = DateTime.Now.ToString();
						}
						catch (Exception)
						{
						}

						#region Repair Order Specifications
						if (isro)
						{
							string invoicedisclaimer = LanraRel.Config.Instructions.GetDefault_ROStatement(EBisGeneral_Record.dbString, locationid);
							if (invoicedisclaimer == "")
								invoicedisclaimer = "Use Regular Disclaimer";
							newrow["invoice_disclaimer"] = invoicedisclaimer;
						}
						else
						{
							newrow["invoice_disclaimer"] = "";
						}
						#endregion

						newrow["ot_extra"] = LanraRel.Config.Options.OvertimeRate(EBisGeneral_Record.dbString, locationid);
						newrow["added_inspect_hrs"] = LanraRel.Config.Options.AddedInspectHours(EBisGeneral_Record.dbString, locationid);

						// The customer ID is looked up even for an empty customer name, but then 0
						// is stored. SetTaxInfo skips customer tax when the ID is 0.
						long customerIDForPrimary = LanraRel.Records.Customers.Customer.GetCustomerID(EBisGeneral_Record.dbString, primarycustomer);
						if (primarycustomer != "")
							newrow["primary_customer_id"] = customerIDForPrimary;
						else
							newrow["primary_customer_id"] = 0;

						newrow["sales_person"] = LanraRel.Records.Customers.Customer.GetSalesPerson(EBisGeneral_Record.dbString, customerIDForPrimary);

						newrow["gp_misc_chrg_depart"] = LanraRel.Config.Options_All.DefaultDepartmentForWORO(EBisGeneral_Record.dbString);

						newrow["wo_type"] = LanraRel.Config.Options.GetDefault_WOType(EBisGeneral_Record.dbString, locationid);


						//set billing rate
						{
							// With no billing rate, technician rates apply and billing_type and
							// billing_rate keep their blank values. Otherwise GetRateInfo returns
							// the rate at index 0 and the minimum hours at index 1.
							if (billing_rate == "")
							{
								newrow["billing_rate_method"] = "Technician Rates";
								newrow["min_hours"] = LanraRel.Config.Rates.TechnicianRates_GetMinHours(EBisGeneral_Record.dbString, locationid, companyname, isro);
							}
							else
							{
								if (isro)
									newrow["billing_rate_method"] = "R/O Rates";
								else
									newrow["billing_rate_method"] = "Aircraft Rates";
								newrow["billing_type"] = billing_rate;
								double[] ratedata = LanraRel.Config.Rates.GetRateInfo(EBisGeneral_Record.dbString, locationid, companyname, isro, billing_rate);
								newrow["billing_rate"] = ratedata[0];
								newrow["min_hours"] = ratedata[1];
							}
						}

						//set special rates
						if (!isro)
						{
							LanraRel.Records.Customers.SpecialRateInfo specialinfo = LanraRel.Records.Customers.Aircraft.GetSpecialRateInfo(EBisGeneral_Record.dbString, regnumber);

							newrow["use_special_rate"] = specialinfo.Use;
							newrow["special_rate"] = specialinfo.Rate;
						}

						try
						{
							string currencyOverride = LanraRel.Records.Customers.Customer.GetCurrencyOverride(EBisGeneral_Record.dbString, primarycustomer);
							newrow["currency_override"] = currencyOverride;
						}
						catch (Exception)
						{
						}

						#region Add Default Information

						//set tax info
						SetTaxInfo(newrow, isro);

						//set discount info
						SetCustomerDiscountInfo(newrow, isro);

						//set additional charge info
						SetAdditionalChargeInfo(newrow);
						#endregion
					}

					// Marking the row dirty and for insert makes SaveInfo write it as a new
					// record.
					ds.Tables[0].Rows.Add(newrow);

					IsDirty = true;
					WillInsert = true;
					this.SaveInfo();

					long WO_Overview_ID2 = 0;
					// A blank record takes the key straight from the insert. Otherwise the ID is
					// looked up by number and Load re-enters LoadInfo, which saves, clears ds and
					// runs all the post-load steps for the new row.
					if (JustCreateBlankRecord)
					{
						WO_Overview_ID2 = this.PrimaryKey;
						LoadSecurityObject(this.Is_RepairOrder);
					}
					else
					{
						WO_Overview_ID2 = Records.WO.Overview.GetID_FromNumber(dbString
						, locationid, companyname, number, isro);

						this.Load(WO_Overview_ID2);
					}

					// Extra tax rows need the saved primary key, so this must come after the
					// insert. It reads objSec, which LoadSecurityObject sets above, directly or
					// through the nested Load.
					this.SetExtraTaxInfo(this.PrimaryKey, locationid);

					FoundRecord = true;
					DidAdd = true;
				}
				else
					FoundRecord = false;
			}
			else
				FoundRecord = true;
			// A freshly loaded or reloaded record starts clean. After the nested Load above, the
			// steps from here on run a second time for the same row, including Loaded_NewWORO.
			IsDirty = false;

			LoadSecurityObject(this.Is_RepairOrder);

			// The loaded values are captured in fields here, after any create-and-reload, so they
			// reflect the stored row.
			this.loadedValue = PrimaryKey;
			strOldStatus = this.Status;

			dLoadedSpecialRate = this.SpecialRate;
			bLoadedSpecialRateUse = this.SpecialRate_Use;

			strPrevWorkOrderNum = WorkOrderNumber;
			strPrevRegNumber = RegNumber;

			this._loadedCurrencyOverride = this.Currency_Override;
			this._loadedStatusNotes = this.StatusNotes;

			UpdateIfWOLocked();

			LoadCoreDefaults();

			this.bDoNotAllowStatusChange = LanraRel.Config.Options.WORO_DoNotAllowStatusChange_AmongOpenItems(EBisGeneral_Record.dbString, this.LocationID);
			
			// Index 0 is the float category flag, 1 the AD/SB category flag and 2 the
			// no-authorisation flag for no-charge bill types.
			bool[] logbookfields = LanraRel.Config.Options.LogBook__UseExtraCategories(EBisGeneral_Record.dbString, this.LocationID);
			this.bUseFloatCategory = logbookfields[0];
			this.bUseAD_SBCategory = logbookfields[1];
			this.bNoAuthYesWhenBillTypeNoCharge = logbookfields[2];

			try
			{
				Loaded_NewWORO(this.PrimaryKey);
			}
			catch (Exception)
			{
			}
		}
		private void LoadCoreDefaults()
		{
			// Only indices 0 and 2 of the returned array are used here.
			bool[] coreinfo = LanraRel.Config.Options.AutoAdjustCoreInfo(EBisGeneral_Record.dbString, this.LocationID);
			this.bAutoAdjust_MPartCoreQty = coreinfo[0];
			this.bAutoAddCores = coreinfo[2];
		}


		private void LoadSecurityObject(bool IsRO)
		{
			// The section is chosen from Is_RepairOrder while the cache key uses the IsRO
			// argument. Every caller here passes Is_RepairOrder, so the two agree.
			if (!bLoadedSecurity || bLoadedRO != IsRO)
			{
				#region Load the objSec
				EBis_Sections whichpage = EBis_Sections.MasterVendors;
				whichpage = EBis_Sections.WorkOrder;
				if (this.Is_RepairOrder)
				{
					whichpage = EBis_Sections.RepairOrder;
				}

				objSec = new Security_Base(EBisGeneral_Record.dbString, strUserName, whichpage);
				objSec.Load();
				#endregion

				bLoadedSecurity = true;
				bLoadedRO = IsRO;
			}
		}
		/// <summary>
		/// Updates tax information from stats
		/// </summary>
		private void SetTaxInfo(DataRow newrow, bool IsRO)
		{
			#region Location Tax Info
			// Location tax settings are copied first, so any county override below replaces only
			// the rate fields and leaves the per-job tax flags alone.
			LanraRel.Config.Tax tax = new LanraRel.Config.Tax(EBisGeneral_Record.dbString, newrow["loc_id"].ToString());
			tax.Load();
			newrow["tax_method"] = tax.TaxMethod;
			newrow["tax_rate"] = tax.TaxRate;
			newrow["tax_above"] = tax.TaxRate_Above;
			newrow["tax_below"] = tax.TaxRate_Below;
			newrow["tax_break"] = tax.TaxRate_BreakoffAmount;

			#region Job Taxes
			newrow["tax_labor"] = tax.Labor;
			newrow["tax_labor_osr"] = tax.Labor_OSR;
			newrow["tax_parts"] = tax.Parts;
			newrow["tax_parts_osr"] = tax.Parts_OSR;
			newrow["tax_shipout"] = tax.ShipOut;
			newrow["tax_shipin"] = tax.ShipIn;
			newrow["tax_epa"] = tax.EPACharges;
			newrow["tax_oil"] = tax.OilAnalysis;
			newrow["tax_pilot"] = tax.PilotServices;
			newrow["tax_misc"] = tax.MiscCharges;
			newrow["tax_shop"] = tax.ShopSupplies;
			newrow["tax_fuel"] = tax.Fuel;
			newrow["tax_tire"] = tax.TireDisposal;
			newrow["tax_cores"] = tax.Cores;
			newrow["tax_cores_credit"] = tax.Cores_OnCredit;
			newrow["tax_ship_in_osr"] = tax.ShipIn_OSR;
			newrow["tax_ship_out_osr"] = tax.ShipOut_OSR;
			#endregion

			// taxable is set only when a customer is linked. Otherwise it keeps the blank value
			// written when the row was built.
			if (Convert.ToInt64(newrow["primary_customer_id"]) != 0)
			{
				LanraRel.Records.Customers.TaxInfo custtax = LanraRel.Records.Customers.Customer.GetTaxableInfo(EBisGeneral_Record.dbString, Convert.ToInt64(newrow["primary_customer_id"]));

				newrow["taxable"] = custtax.IsTaxable;
				if (custtax.County != "")
				{
					// The county rate applies when the location uses individual rates or the
					// customer always uses the county. It is taken only if the county lookup
					// returns a tax method.
					if (LanraRel.Config.Tax.UsingIndividualTaxRates(EBisGeneral_Record.dbString, newrow["loc_id"].ToString())
									|| (custtax.CountyAlwaysUse && custtax.County != "")
									)
					{
						LanraRel.Config.TaxedInfo taxinfo = LanraRel.Config.County.GetCountyTaxRate(EBisGeneral_Record.dbString
										, newrow["loc_id"].ToString(), custtax.County);
						if (taxinfo.TaxMethod != "")
						{
							newrow["tax_method"] = taxinfo.TaxMethod;
							newrow["tax_rate"] = taxinfo.TaxRate;
							newrow["tax_above"] = taxinfo.TaxRate_Above;
							newrow["tax_below"] = taxinfo.TaxRate_Below;
							newrow["tax_break"] = taxinfo.TaxRate_Break;
						}
					}
				}
			}

			// An untaxed order raises WO_IsNotTaxable only when the location's warning option is
			// on.
			if (!Convert.ToBoolean(newrow["taxable"]))
			{
				if (LanraRel.Config.Tax.Show_Tax_Warning(EBisGeneral_Record.dbString, newrow["loc_id"].ToString()))
				{
					try
					{
						this.WO_IsNotTaxable();
					}
					catch (Exception)
					{
					}
				}
			}

			tax.DisposeEverything();
			tax = null;
			#endregion
		}
		/// <summary>
		/// Updated with Extra Tax infortmaion, which is user defined tax infortmation
		/// </summary>
		/// <param name="WO_Overview_ID"></param>
		private void SetExtraTaxInfo(long WO_Overview_ID, string locationID)
		{
			// Each listed extra tax with an ID above 0 is loaded into one reused definition object
			// and copied onto this order. Rows with ID 0 or less are skipped.
			System.Data.DataTable dtExtraTax = LanraRel.Config.ExtraTax.ListNames(EBisGeneral_Record.dbString, locationID);

			if (dtExtraTax.Rows.Count > 0)
			{
				long id = 0;
				LanraRel.Config.ExtraTax extratax = new LanraRel.Config.ExtraTax(EBisGeneral_Record.dbString);
				// Reads objSec.UserName, so objSec must already be loaded when this runs.
				ExtraTax extrataxadding = new ExtraTax(EBisGeneral_Record.dbString, this.objSec.UserName);

				for (int x = 0; x < dtExtraTax.Rows.Count; x++)
				{
					id = Convert.ToInt64(dtExtraTax.Rows[x][0]);
					if (id > 0)
					{
						extratax.Load(id);

						extrataxadding.AddNew(extratax.ReturnInfo(), WO_Overview_ID);
					}
				}
			}

			dtExtraTax.Dispose();
			dtExtraTax = null;
		}
		/// <summary>
		/// Updates discount information, from the customer for repair orders and from the aircraft otherwise
		/// </summary>
		private void SetCustomerDiscountInfo(DataRow newrow, bool IsRO)
		{
			// The customer is loaded in both branches because use_dealer always comes from the
			// customer, even for work orders whose discounts come from the aircraft.
			long primid = (long)newrow["primary_customer_id"];

			Records.Customers.Customer cust = new LanraRel.Records.Customers.Customer(dbString, "");
			cust.Load(primid);

			#region Repair Order
			// Repair orders take discounts from the customer. Work orders take them from the
			// aircraft, and only when a registration number is present.
			if (IsRO == true)
			{
				if (cust.DidFindRecord)
				{
					newrow["labor_discount_use"] = cust.RepairOrder_LaborDiscount_Use;
					newrow["labor_discount"] = cust.RepairOrder_LaborDiscount;

					if (cust.DidFindRecord)
						newrow["use_dealer"] = cust.Use_dealer;

					newrow["parts_discount_use"] = cust.RepairOrder_PartsDiscount_Use;
					newrow["parts_discount"] = cust.RepairOrder_PartsDiscount;
					newrow["parts_discount_isovercost"] = cust.RepairOrder_PartsDiscount_OverCost;

					newrow["no_markup"] = LanraRel.Config.Options.DoNotUseMarkup(EBisGeneral_Record.dbString, newrow["loc_id"].ToString());
				}
			}
			#endregion
			else if (newrow["nnumber"].ToString() != "")
			{
				LanraRel.Records.Customers.Aircraft air = new LanraRel.Records.Customers.Aircraft(EBisGeneral_Record.dbString, "");
				air.Load(newrow["nnumber"].ToString());

				if (air.DidFindRecord)
				{
					newrow["labor_discount_use"] = air.LaborDiscount_Use;
					newrow["labor_discount"] = air.LaborDiscount;

					if (cust.DidFindRecord)
						newrow["use_dealer"] = cust.Use_dealer;

					newrow["parts_discount_use"] = air.PartsDiscount_Use;
					newrow["parts_discount"] = air.PartsDiscount;
					newrow["parts_discount_isovercost"] = air.PartsCost;


					newrow["logbook_actime_profile"] = air.ACTimes_LogBook;

					newrow["estinv_actime_profile"] = air.ACTimes_Invoice;

					// Either profile being "(Use Default)" or empty fetches the aircraft's
					// preferred defaults: index 0 for the invoice and index 1 for the logbook.
					if (air.ACTimes_LogBook == "(Use Default)" || air.ACTimes_LogBook == "" 
						|| air.ACTimes_Invoice == "(Use Default)" || air.ACTimes_Invoice == "")
					{
						string[] aircraftUse = LanraRel.Records.Customers.Aircraft_Times_Profiles.GetPrefDefaults_EstInvLogBook(
							EBisGeneral_Record.dbString, air.RegistrationNumber);

						// && binds tighter than ||, so "(Use Default)" is always replaced, even by
						// an empty default, while an empty value is replaced only when the default
						// is non-empty.
						if (air.ACTimes_Invoice == "(Use Default)" || air.ACTimes_Invoice == "" && aircraftUse[0] != "")
							newrow["estinv_actime_profile"] = aircraftUse[0];
						if (air.ACTimes_LogBook == "(Use Default)" || air.ACTimes_LogBook == "" && aircraftUse[1] != "")
							newrow["logbook_actime_profile"] = aircraftUse[1];
					}


					// An internal labor kit class bills at cost with technician rates, a 0 parts
					// discount over cost and no labor discount, overriding the values set above
					// and the billing method chosen earlier.
					if (air.LaborKit_Class.ToLower() == "internal")
					{
						newrow["override_bill_at_cost"] = true;
						newrow["billing_rate_method"] = "Technician Rates";
						newrow["parts_discount_use"] = true;
						newrow["parts_discount"] = 0;
						newrow["parts_discount_isovercost"] = true;

						newrow["labor_discount_use"] = false;
						newrow["labor_discount"] = 0;
					}


					// These flags switch off the matching tax fields that SetTaxInfo set earlier,
					// which is why the discount step runs after the tax step.
					if (air.NoTax_Parts)
					{
						newrow["tax_parts"] = false;
						newrow["tax_parts_osr"] = false;
					}
					if (air.NoTax_Labor)
					{
						newrow["tax_labor"] = false;
						newrow["tax_labor_osr"] = false;
					}

					newrow["no_markup"] = LanraRel.Config.Options.DoNotUseMarkup(EBisGeneral_Record.dbString, newrow["loc_id"].ToString());
				}

				air.DisposeEverything();
				air = null;
			}

			cust.DisposeEverything();
			cust = null;
		}
		/// <summary>
		/// Updates additional charges information from stats
		/// </summary>
		private void SetAdditionalChargeInfo(DataRow newrow)
		{
			string locationID = newrow["loc_id"].ToString();
			LanraRel.Config.AdditionalCharges stats = new LanraRel.Config.AdditionalCharges(EBisGeneral_Record.dbString);
			stats.Load(locationID);

			// istwin can be true only for work orders whose aircraft reports a "Twin" engine type.
			bool istwin = false;
			if (!Convert.ToBoolean(newrow["is_ro"])
				&& LanraRel.Records.Customers.Aircraft.TypeOfEngine(EBisGeneral_Record.dbString, newrow["nnumber"].ToString()) == "Twin")
				istwin = true;
			#region Work Orders
			if (Convert.ToBoolean(newrow["is_ro"]) == false)
			{
				newrow["epa_use"] = stats.EPA_Charge_WorkOrder;
				newrow["oil_use"] = stats.Oil_Charge_WorkOrder;
				newrow["pilot_services_use"] = stats.Pilot_Charge_WorkOrder;
				newrow["fuel_charge"] = stats.Fuel_Charge_WorkOrder;
				newrow["tire_use"] = stats.Tire_Charge_WorkOrder;
				// The per-tire amount is copied only when the tire charge is on. Otherwise it
				// keeps its blank value.
				if (stats.Tire_Charge_WorkOrder)
					newrow["tire_amount_per"] = stats.Tire_Amount;
			}
			#endregion
			#region Repair Orders
			else
			{
				newrow["epa_use"] = stats.EPA_Charge_RepairOrder;
				newrow["oil_use"] = stats.Oil_Charge_RepairOrder;
				newrow["pilot_services_use"] = stats.Pilot_Charge_RepairOrder;
				newrow["fuel_charge"] = stats.Fuel_Charge_RepairOrder;
				newrow["tire_use"] = stats.Tire_Charge_RepairOrder;
				if (stats.Tire_Charge_RepairOrder)
					newrow["tire_amount_per"] = stats.Tire_Amount;
			}
			#endregion
			// EPA and oil amounts are copied only when the charge is on. The twin flag is set only
			// then, and only for twin-engine work orders.
			if (Convert.ToBoolean(newrow["epa_use"]))
			{
				newrow["epa_single_amount"] = stats.EPA_Amount;
				if (istwin)
					newrow["epa_twin"] = true;
			}
			if (Convert.ToBoolean(newrow["oil_use"]))
			{
				newrow["oil_single_amount"] = stats.Oil_Amount;
				if (istwin)
					newrow["oil_twin"] = true;
			}

			// Any method other than "Do Not Automatically Charge" turns shop supplies on, unless
			// the customer's woro_noshopsupp flag is set. If reading the flag fails, shop supplies
			// stay on.
			if (stats.ShopSupplies_Method != "Do Not Automatically Charge")
			{
				newrow["shop_supplies_use"] = true;

				long customerID = Convert.ToInt64(newrow["primary_customer_id"]);
				try
				{
					bool nocharge = CalvaTia.Data.AccessSP.Manual_Query_Boolean(EBisGeneral_Record.dbString
						, "SELECT TOP 1 woro_noshopsupp FROM Customers WHERE id = " + customerID.ToString(), null);
					if (nocharge)
						newrow["shop_supplies_use"] = false;
				}
				catch (Exception)
				{
				}

				// A percentage-of-labor method copies the above, below and breakoff percentages
				// for fluctuating or dual-rate methods, and a single standard percentage
				// otherwise. Any other charging method falls back to manual.
				if (stats.ShopSupplies_Method == "Charge - Percentage/Labor")
				{
					newrow["shop_supplies_method"] = "% Labor";
					newrow["shop_supp_percent_method"] = stats.ShopSupplies_Percent_Method;

					if (stats.ShopSupplies_Percent_Method == "Use Fluctuating %"
						|| stats.ShopSupplies_Percent_Method == "Use Dual Rate %"
						)
					{
						newrow["shop_supp_percent_above"] = stats.ShopSupplies_Percent_Above;
						newrow["shop_supp_percent_below"] = stats.ShopSupplies_Percent_Below;
						newrow["shop_supp_percent_breakoff"] = stats.ShopSupplies_Percent_Breakoff;
					}
					else
					{
						newrow["shop_supplies_num"] = stats.ShopSupplies_Percent_Standard;
					}
				}
				else
				{
					newrow["shop_supplies_method"] = "Manual";
				}
			}
			else
			{
				newrow["shop_supplies_method"] = "Manual";
			}

			stats.DisposeEverything();
			stats = null;
		}
		#endregion
	}
}
