/*
 * Exposes the charge, tax and billing fields of a work order as typed properties over the first
 * row of the first table in the shared DataSet ds. Every getter returns a default ("", false or 0)
 * when no table or row is loaded, and the boolean and numeric getters write a default back into
 * the row when the cell cannot be converted. Every setter runs the same three guards in the same
 * order (work order lock, record lock, edit permission), then any length or numeric check, then
 * writes row 0 and raises IsDirty. State comes from the rest of the partial class: ds, IsDirty,
 * bWOIsLocked, IsLocked, objSec and IsNumeric. Fuel_TotalAmount is the one derived value and is
 * computed on each read instead of being stored.
 */
using System;
using System.Data.SqlClient;

namespace LanraRel.Records.WO
{
	public partial class Overview : EBisGeneral_Record
	{
		#region Tax
		/// <summary>
		/// Reads and writes column tax_ship_in_osr. The getter returns false when ds has no table
		/// or the table has no row, so callers can read it before a record is loaded.
		/// </summary>
		public bool Tax_ShipIn_OSR
		{
			get{
				try{
					// Both emptiness checks sit inside the try, but they return before any row is
					// touched, so the catch below only runs when row 0 exists and its indexing is
					// valid.
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					// Convert.ToBoolean throws InvalidCastException on a DBNull cell, and that is
					// how a null column reaches the catch. A text value that cannot be parsed
					// raises FormatException instead, which is not caught here.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_ship_in_osr"]);
				}catch(System.InvalidCastException){
					// Writes false back so later reads convert cleanly. This write skips the lock
					// and permission guards and leaves IsDirty unchanged.
					ds.Tables[0].Rows[0]["tax_ship_in_osr"]=false;
					return false;
				}
			}set{
				// Guard order is fixed: work order lock (db700), then record lock (ui100), then
				// edit permission (sec100). The first failing guard sets the error code, so a
				// locked work order reports db700 even for a user without edit rights.
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

                if (objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				// Unlike the getter, the setter indexes row 0 without checking the table or row
				// count, so a record must be loaded first.
				ds.Tables[0].Rows[0]["tax_ship_in_osr"]=value;
				// IsDirty is set only after the store succeeds. A guard that throws leaves both
				// the cell and IsDirty as they were.
				IsDirty = true;
			}
		}
		/// <summary>
		/// Same read, repair and guard pattern, on column tax_epa. It is stored apart from EPA_Use
		/// and the EPA amount, so setting one never changes the others.
		/// </summary>
		public bool Tax_EPACharge
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_epa"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_epa"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_epa"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_oil, independent of Oil_Use, Oil_Twin and Oil_Single_Amount.
		/// </summary>
		public bool Tax_OilAnalysis
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_oil"]);
				}catch(System.InvalidCastException){
					// A DBNull tax_oil becomes false in the row without raising IsDirty.
					ds.Tables[0].Rows[0]["tax_oil"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_oil"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_pilot, kept separately from Pilot_Services_Use and Pilot_Services_Amount.
		/// </summary>
		public bool Tax_PilotServices
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_pilot"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_pilot"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_pilot"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_misc, kept separately from the Misc_Charges_* fields.
		/// </summary>
		public bool Tax_MiscCharges
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_misc"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_misc"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_misc"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_shop. Nothing here links it to Shop_Supplies_Use or the shop supplies method.
		/// </summary>
		public bool Tax_ShopSupplies
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_shop"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_shop"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_shop"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_fuel, independent of Fuel_Charge.
		/// </summary>
		public bool Tax_Fuel
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_fuel"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_fuel"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_fuel"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_tire, independent of Tire_Use and Tire_Number.
		/// </summary>
		public bool Tax_TireDisposal
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_tire"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_tire"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_tire"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_cores. Tax_Cores_Credit below uses its own column, so each of the two flags
		/// must be set on its own.
		/// </summary>
		public bool Tax_Cores
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_cores"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_cores"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_cores"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column tax_cores_credit, separate from tax_cores.
		/// </summary>
		public bool Tax_Cores_Credit
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_cores_credit"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tax_cores_credit"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_cores_credit"]=value;
				IsDirty = true;
			}
		}
		#endregion

		#region Customer PO
		/// <summary>
		/// Customer_PO is read through ToString, so a DBNull cell reads as "", the same as a
		/// missing table or row. Unlike the boolean getters, nothing is written back.
		/// </summary>
		public string Customer_PO
		{
			get{
				if(ds.Tables.Count == 0)return "";
				if(ds.Tables[0].Rows.Count==0)return "";
				return ds.Tables[0].Rows[0]["customer_po"].ToString();
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				// Length is checked before trimming. For example, 48 characters plus 2 trailing
				// spaces makes 50 and is rejected with ui101, although only 48 would be stored. A
				// null value throws NullReferenceException here, after the three guards have
				// passed.
				if(value.Length>=50)
					throw new System.ApplicationException("ui101");

				// Stored trimmed, so a read-back can be shorter than what was assigned.
				ds.Tables[0].Rows[0]["customer_po"]=value.Trim();
				IsDirty = true;
			}
		}
		#endregion

		#region Terms
		/// <summary>
		/// Column terms. It has the same empty handling, 50-character untrimmed limit and trimming
		/// as Customer_PO.
		/// </summary>
		public string Terms
		{
			get{
				if(ds.Tables.Count == 0)return "";
				if(ds.Tables[0].Rows.Count==0)return "";
				return ds.Tables[0].Rows[0]["terms"].ToString();
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");

				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				// Any value of 50 or more characters, counted before Trim, fails with ui101 and
				// leaves the cell unchanged.
				if(value.Length>=50)
					throw new System.ApplicationException("ui101");
				
				ds.Tables[0].Rows[0]["terms"]=value.Trim();
				IsDirty = true;
			}
		}
		#endregion

		/// <summary>
		/// Backed by column service_quote, not a column named after the property. It has the same
		/// 50-character limit and trimming.
		/// </summary>
		public string Service_Quote_Number
		{
			get{
				if(ds.Tables.Count == 0)return "";
				if(ds.Tables[0].Rows.Count==0)return "";
				return ds.Tables[0].Rows[0]["service_quote"].ToString();
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");
				
				if(value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["service_quote"]=value.Trim();
				IsDirty = true;
			}
		}

		#region EPA
		/// <summary>
		/// Column epa_use. A null cell reads as false and is repaired to false in the row.
		/// </summary>
		public bool EPA_Use
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["epa_use"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["epa_use"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["epa_use"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column epa_twin. It is set independently of epa_use; no rule here requires one before
		/// the other.
		/// </summary>
		public bool EPA_Twin
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["epa_twin"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["epa_twin"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["epa_twin"]=value;
				IsDirty = true;
			}
		}

		public double EPA_Single_Amount
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["epa_single_amount"]);
				}catch(System.InvalidCastException){
					// The repair writes the int 0 into the cell, and the DataTable converts it to
					// the column's type. The write skips the guards and does not touch IsDirty.
					ds.Tables[0].Rows[0]["epa_single_amount"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				// IsNumeric runs only after the three guards, so a rejected amount on a locked
				// record still reports db700 or ui100 first. A rejection throws ui102 and leaves
				// the cell unchanged.
				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["epa_single_amount"]=value;
				IsDirty = true;
			}
		}
		#endregion

		#region Oil
		/// <summary>
		/// Column oil_use, same pattern as EPA_Use.
		/// </summary>
		public bool Oil_Use
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["oil_use"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["oil_use"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["oil_use"]=value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Column oil_twin, set independently of oil_use.
		/// </summary>
		public bool Oil_Twin
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["oil_twin"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["oil_twin"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["oil_twin"]=value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Column oil_single_amount. It has the same 0 default, null repair and ui102 check as
		/// EPA_Single_Amount.
		/// </summary>
		public double Oil_Single_Amount
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["oil_single_amount"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["oil_single_amount"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["oil_single_amount"]=value;
				IsDirty = true;
			}
		}
		#endregion

		#region Misc Charges
		/// <summary>
		/// Column misc_charges_use. It does not clear or require Misc_Charges_Amount or
		/// Misc_Charges_Notes.
		/// </summary>
		public bool Misc_Charges_Use
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["misc_charges_use"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["misc_charges_use"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["misc_charges_use"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column misc_charges_amount. It returns 0 with no record and repairs a null cell to 0.
		/// </summary>
		public double Misc_Charges_Amount
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["misc_charges_amount"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["misc_charges_amount"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");
				
				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["misc_charges_amount"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column misc_charges_notes. The getter returns "" both for a missing row and for a null
		/// cell.
		/// </summary>
		public string Misc_Charges_Notes
		{
			get{
				if(ds.Tables.Count == 0)return "";
				if(ds.Tables[0].Rows.Count==0)return "";
				return ds.Tables[0].Rows[0]["misc_charges_notes"].ToString();
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");
				
				// The limit is far above the 50-character fields; values of 1073741823 characters
				// or more, counted before Trim, are rejected with ui101.
				if(value.Length>=1073741823)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["misc_charges_notes"]=value.Trim();
				IsDirty = true;
			}
		}
		#endregion

		#region Pilot Services
		/// <summary>
		/// Column pilot_services_use, same boolean pattern.
		/// </summary>
		public bool Pilot_Services_Use
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["pilot_services_use"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["pilot_services_use"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["pilot_services_use"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column pilot_services_amount. It has the 0 default, null repair and ui102 check of the
		/// other amounts.
		/// </summary>
		public double Pilot_Services_Amount
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["pilot_services_amount"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["pilot_services_amount"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				
				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["pilot_services_amount"]=value;
				IsDirty = true;
			}
		}
		#endregion
		
		#region Shop Supplies
		/// <summary>
		/// Column shop_supplies_use, same boolean pattern.
		/// </summary>
		public bool Shop_Supplies_Use
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["shop_supplies_use"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["shop_supplies_use"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");


				ds.Tables[0].Rows[0]["shop_supplies_use"]=value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Column shop_supplies_method, which has its own default.
		/// </summary>
		public string Shop_Supplies_Method
		{
			get{
				if(ds.Tables.Count == 0)return "";
				if(ds.Tables[0].Rows.Count==0)return "";
				// A DBNull cell also gives "" through ToString, so it takes the same defaulting
				// path as an empty string.
				string sTemp = ds.Tables[0].Rows[0]["shop_supplies_method"].ToString();
				if(sTemp == ""){
					// Reading alone writes "Manual" and sets IsDirty, so only viewing this
					// property can leave the record marked as changed. This write bypasses the
					// lock and permission guards that the setter enforces.
					ds.Tables[0].Rows[0]["shop_supplies_method"] = "Manual";
					IsDirty = true;
				}
				// Reads the cell again instead of returning sTemp, so that after defaulting the
				// caller gets "Manual" rather than "".
				return ds.Tables[0].Rows[0]["shop_supplies_method"].ToString();
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				// The 50-character limit applies before trimming. Assigning "" is allowed, but the
				// next read turns it back into "Manual".
				if(value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["shop_supplies_method"]=value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column shop_supplies_num, not a column matching the property name.
		/// </summary>
		public double Shop_Supplies_Number
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supplies_num"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["shop_supplies_num"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["shop_supplies_num"]=value;
				IsDirty = true;
			}
		}

		// next 4 for shop supplies percent
		public string Shop_Supplies_Percentage_Method
		{
			// Column shop_supp_percent_method. Unlike Shop_Supplies_Method, an empty cell is
			// returned as "" and never defaulted.
			get{
				if(ds.Tables.Count == 0)return "";
				if(ds.Tables[0].Rows.Count==0)return "";
				return ds.Tables[0].Rows[0]["shop_supp_percent_method"].ToString();
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(value.Length>=50)
					throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["shop_supp_percent_method"]=value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column shop_supp_percent_above. It has the 0 default, null repair and ui102 check.
		/// </summary>
		public double Shop_Supplies_Percent_Above
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supp_percent_above"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["shop_supp_percent_above"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				 if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["shop_supp_percent_above"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column shop_supp_percent_below. It is stored apart from the above and breakoff values,
		/// and this code enforces no ordering between them.
		/// </summary>
		public double Shop_Supplies_Percent_Below
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supp_percent_below"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["shop_supp_percent_below"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["shop_supp_percent_below"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column shop_supp_percent_breakoff. It has the same 0 default and repair as the other two
		/// percent fields.
		/// </summary>
		public double Shop_Supplies_Percent_Breakoff
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shop_supp_percent_breakoff"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["shop_supp_percent_breakoff"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				 if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["shop_supp_percent_breakoff"]=value;
				IsDirty = true;
			}
		}
		#endregion

		#region Fuel
		/// <summary>
		/// Column fuel_charge. It is stored apart from tax_fuel and from the gallon fields used by
		/// Fuel_TotalAmount.
		/// </summary>
		public bool Fuel_Charge
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_charge"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["fuel_charge"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["fuel_charge"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Column fuel_gallon_number, one input to Fuel_TotalAmount.
		/// </summary>
		public double Fuel_Gallon_Number
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					// A null gallon count is repaired to 0 here, which also makes Fuel_TotalAmount
					// 0 for that read.
					return Convert.ToDouble(ds.Tables[0].Rows[0]["fuel_gallon_number"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["fuel_gallon_number"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["fuel_gallon_number"]=value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Column fuel_gallon_price, the other input to Fuel_TotalAmount.
		/// </summary>
		public double Fuel_Gallon_Price
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["fuel_gallon_price"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["fuel_gallon_price"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["fuel_gallon_price"]=value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Read-only and recomputed on every access from the two gallon properties; it is never
		/// stored in ds. With no record loaded both inputs read 0, so the total is 0.
		/// </summary>
		public double Fuel_TotalAmount
		{
			get{
				// Rounds the product to cents. For example, 12.5 gallons at 3.199 gives 39.9875,
				// which becomes 39.99. Math.Round with a digit count uses round-half-to-even, so
				// an exact midpoint such as 0.125 becomes 0.12, not 0.13.
				return Math.Round(this.Fuel_Gallon_Number * this.Fuel_Gallon_Price,2);
			}
		}
		#endregion

		#region Tires
		/// <summary>
		/// Column tire_use, same boolean pattern.
		/// </summary>
		public bool Tire_Use
		{
			get{
				try{
					if(ds.Tables.Count==0)return false;
					if(ds.Tables[0].Rows.Count==0)return false;
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tire_use"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tire_use"]=false;
					return false;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tire_use"]=value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Column tire_number. It is held as a double, so this code does not reject fractional
		/// counts, and a null cell is repaired to 0.
		/// </summary>
		public double Tire_Number
		{
			get{
				try{
					if(ds.Tables.Count==0)return 0;
					if(ds.Tables[0].Rows.Count==0)return 0;
					return Convert.ToDouble(ds.Tables[0].Rows[0]["tire_number"]);
				}catch(System.InvalidCastException){
					ds.Tables[0].Rows[0]["tire_number"]=0;
					return 0;
				}
			}set{
				if(bWOIsLocked)
					throw new System.ApplicationException("db700");//WO Locked

				if(IsLocked)
					throw new System.ApplicationException("ui100");
				
				if(objSec.CanEdit == false)
					throw new System.ApplicationException("sec100");

				// The value is still checked with IsNumeric after the guards, and a rejection
				// throws ui102 and leaves the cell unchanged.
				if(!IsNumeric(value))
					throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["tire_number"]=value;
				IsDirty = true;
			}
		}
		#endregion
	}
}
