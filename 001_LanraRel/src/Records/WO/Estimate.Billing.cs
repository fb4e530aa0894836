using System;
using System.Data.SqlTypes;



using LanraRel;
using LanraRel.Security;
using LanraRel.Records.Customers;
using LanraRel.Config;



namespace LanraRel.Records.WO
{
	/// <summary>
	/// Estimate is the main Class for a Work Order Item.
	/// An estimate is a WO item
	/// </summary>
	public partial class Estimate : EBisGeneral_Record
	{

		#region Corrections

		/// <summary>
		/// The getter rounds to 2 decimals and the setter stores the same rounding, so 1.235 is
		/// stored and shown as 1.24 (.NET rounds to even on exact binary midpoints).
		/// </summary>
		public double Adjustment_Rate{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["adjust_rate"]),2);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["adjust_rate"] = 0;
					return 0;
				}
			}
			// All edit setters check the same three things in the same order: the item lock
			// (db700), the record lock (ui100), then edit permission (sec100). The first failure
			// decides which code the caller sees.
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				// IsNumeric is applied to a double, so only that helper decides which values, such
				// as NaN, are refused.
				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["adjust_rate"] = Math.Round(value,2);
				IsDirty=true;
			}
		}

		public double Adjustment_Hours{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["adjust_hrs"]),2);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["adjust_hrs"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["adjust_hrs"] = Math.Round(value,2);
				IsDirty=true;
			}
		}

		public string Adjustment_Reason{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["adjust_reason"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				// Strings of 50 characters or more are refused before trimming, so 49 characters
				// plus padding are accepted and 50 non-blank characters are not.
				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}
				ds.Tables[0].Rows[0]["adjust_reason"] = value.Trim();
				IsDirty=true;

			}
		}

		/// <summary>
		/// An item outside any labour kit is never first in a kit. Otherwise this asks the database
		/// on every read, using PrimaryKey.
		/// </summary>
		public bool IsItem_FirstItemOfKit{
			get{
				

				if (LaborKit_Name==""){
					return false;
				}

		
				// A new, unsaved item has PrimaryKey 0 when the dataset is empty.
				return LaborKit_IsItemFirstInKit(EBisGeneral_Record.dbString, PrimaryKey);
			}
		}

		public double LaborKit_LaborPrice{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["lkit_labor_price"]),2);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["lkit_labor_price"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}
				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["lkit_labor_price"] = Math.Round(value,2);
				IsDirty=true;
			}
		}

		public double LaborKit_PartsPrice{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["lkit_parts_price"]),2);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["lkit_parts_price"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}
				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["lkit_parts_price"] = Math.Round(value,2);
				IsDirty=true;
			}
		}

		public bool LaborKit_LaborPrice_Use{
			get{
				try{
					// If our dataset has no tables, return false
					if(ds.Tables.Count==0){
						return false;
					}
					
					// If our dataset has no rows, return false
					if(ds.Tables[0].Rows.Count==0){
						return false;
					}
					// Converts string result to bool
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["lkit_labor_price_use"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use false
					ds.Tables[0].Rows[0]["lkit_labor_price_use"] = false;
					return false;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}
				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				ds.Tables[0].Rows[0]["lkit_labor_price_use"] = value;
				IsDirty=true;
				
			}
		}

		public bool LaborKit_PartsPrice_Use{
			get{
				try{
					// If our dataset has no tables, return false
					if(ds.Tables.Count==0){
						return false;
					}
					
					// If our dataset has no rows, return false
					if(ds.Tables[0].Rows.Count==0){
						return false;
					}
					// Converts string result to bool
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["lkit_parts_price_use"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use false
					ds.Tables[0].Rows[0]["lkit_parts_price_use"] = false;
					return false;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}
				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				ds.Tables[0].Rows[0]["lkit_parts_price_use"] = value;
				IsDirty=true;
				
			}
		}

		
		public string OwnerAuthorization{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["owner_auth"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}
				ds.Tables[0].Rows[0]["owner_auth"] = value.Trim();
				// Only a change away from the value remembered in strPrevOwnerAuth triggers the
				// rejection steps. The getter is read back here so the comparison uses the
				// trimmed, stored value.
				if (strPrevOwnerAuth != OwnerAuthorization){
					// If it was changed to no, we should declare the item as rejected
					if (OwnerAuthorization=="No"){
						this.ItemStatus = "Rejected";
						this.LogBook_DoNotUse= true;
						this.BillingMethod = "No Charge";
						if (defRejectCategory!=""){
							this.Category = defRejectCategory;
						}

						if (this.CorrectiveAction.IndexOf(defAutoRejectText)==-1){
							// The IndexOf check above runs first on purpose. An empty
							// defAutoRejectText is found at index 0, so nothing is appended in
							// that case.
							if(defAutoRejectText!=""){
							this.CorrectiveAction = this.CorrectiveAction + " " + defAutoRejectText;
							}
						}
						
						// Send an event to update the items after this one
						try{
							// Exceptions from the Changed_OwnerAuthorizationToNo_Event handler are swallowed so that a failing
							// listener cannot undo the rejection already written to the row.
							if(this.Changed_OwnerAuthorizationToNo_Event!=null){this.Changed_OwnerAuthorizationToNo_Event();}
						}
						catch(Exception){
						}

						this.OwnerAuthorization_WasChangedByUser = true;
						// strPrevOwnerAuth is updated only on the "No" path. Any other new value
						// leaves the old one in place, so the comparison keeps firing on later
						// sets.
						strPrevOwnerAuth = OwnerAuthorization;
					}
				}

				IsDirty=true;

			}
		}

		public bool OwnerAuthorization_WasChangedByUser{
			get{
				try{
					// If our dataset has no tables, return false
					if(ds.Tables.Count==0){
						return false;
					}
					
					// If our dataset has no rows, return false
					if(ds.Tables[0].Rows.Count==0){
						return false;
					}
					// Converts string result to bool
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ownerauth_waschanged"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use false
					ds.Tables[0].Rows[0]["ownerauth_waschanged"] = false;
					return false;
				}
			}
			// No lock or security check here, so the rejection logic above can set this flag
			// whatever the lock state.
			set{
				ds.Tables[0].Rows[0]["ownerauth_waschanged"] = value;
				IsDirty=true;
			}
		}


		/// <summary>
		/// Held only in memory and never written to the dataset.
		/// </summary>
		public string BillTo_LoadedCustomerName{
			get{
				return strPrevBillToCustomer;
			}
			set{
				strPrevBillToCustomer = value;
			}
		}

		public string BillTo_CustomerName{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["bill_to"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}
				ds.Tables[0].Rows[0]["bill_to"] = value.Trim();
				IsDirty=true;

			}
		}

		public string BillingMethod{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["billing_method"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}
				ds.Tables[0].Rows[0]["billing_method"] = value.Trim();
				// Switching to "Flat" with a quantity of 0 forces the quantity to 1 so a flat rate
				// is not billed at zero. The write bypasses the FlatRate_Qty setter and its
				// checks, and Changed_FlatRateQty_Event is raised so listeners can refresh.
				if (value=="Flat" && this.FlatRate_Qty ==0){
					ds.Tables[0].Rows[0]["flat_rate_qty"] =1 ;
					if (this.Changed_FlatRateQty_Event !=null){this.Changed_FlatRateQty_Event();}
				}
				IsDirty=true;
			}
		}

		public double Estimate_Hours{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["est_hours"]),2);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["est_hours"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["est_hours"] = Math.Round(value,2);
				IsDirty=true;
			}
		}

		public double Estimate_Rate{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Convert.ToDouble(ds.Tables[0].Rows[0]["est_rate"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["est_rate"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["est_rate"] = value;
				IsDirty=true;
			}
		}

		public double FlatRate{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Convert.ToDouble(ds.Tables[0].Rows[0]["flat_rate"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["flat_rate"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["flat_rate"] = value;
				IsDirty=true;
			}
		}

		public double FlatRate_Qty{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Convert.ToDouble(ds.Tables[0].Rows[0]["flat_rate_qty"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["flat_rate_qty"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["flat_rate_qty"] = value;
				IsDirty=true;
			}
		}

		public double Shipping_In{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Convert.ToDouble(ds.Tables[0].Rows[0]["shipping_in"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["shipping_in"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["shipping_in"] = value;
				IsDirty=true;
			}
		}



		

		public double SpecialHourRate{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to double
					return Convert.ToDouble(ds.Tables[0].Rows[0]["special_hr_rate"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["special_hr_rate"] = 0;
					return 0;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["special_hr_rate"] = value;
				IsDirty=true;
			}
		}

		public bool SpecialHourRate_Use{
			get{
				try{
					// If our dataset has no tables, return false
					if(ds.Tables.Count==0){
						return false;
					}
					
					// If our dataset has no rows, return false
					if(ds.Tables[0].Rows.Count==0){
						return false;
					}
					// Converts string result to bool
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["special_hr_rate_use"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use false
					ds.Tables[0].Rows[0]["special_hr_rate_use"] = false;
					return false;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				ds.Tables[0].Rows[0]["special_hr_rate_use"] = value;
				IsDirty=true;
				
			}
		}

		public bool Item_Taxable{
			get{
				try{
					// If our dataset has no tables, return false
					if(ds.Tables.Count==0){
						return false;
					}
					
					// If our dataset has no rows, return false
					if(ds.Tables[0].Rows.Count==0){
						return false;
					}
					// Converts string result to bool
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["item_taxable"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use false
					ds.Tables[0].Rows[0]["item_taxable"] = false;
					return false;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				ds.Tables[0].Rows[0]["item_taxable"] = value;
				IsDirty=true;
				
			}
		}

		


		/// <summary>
		/// Compares the current warranty with strPrevWarranty, the value remembered elsewhere in
		/// the class.
		/// </summary>
		public bool Warranty_HasChanged{
			get{
				if (this.Warranty != this.strPrevWarranty ){
					return true;
				}
				return false;
			}
		}
	

		public string Warranty{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["warranty"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true && this.bGet_EditNonVitalInfoIfInspected==false){

					throw (new ApplicationException("db700"));
				}

				if(this.bWO_IsLocked==true){
					throw (new ApplicationException("db700"));
				}

					
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}
				ds.Tables[0].Rows[0]["warranty"] = value.Trim();
				// warranty_use follows the untrimmed value, so a value of only spaces is stored
				// empty but still marks the warranty as used.
				if (value==""){
					ds.Tables[0].Rows[0]["warranty_use"] = false;
				}
				else{
					ds.Tables[0].Rows[0]["warranty_use"] = true;
				}
				
				// Send an event to update the items after this one
				try{
					// Changed_WarrantyInfo_Event is raised on every set, even when the value is unchanged. Handler
					// exceptions are swallowed so the row stays updated.
					if(this.Changed_WarrantyInfo_Event!=null){this.Changed_WarrantyInfo_Event();}
				}
				catch(Exception){
				}

				IsDirty=true;
			}
		}

		public bool Warranty_Use{
			get{
				try{
					// If our dataset has no tables, return false
					if(ds.Tables.Count==0){
						return false;
					}
					
					// If our dataset has no rows, return false
					if(ds.Tables[0].Rows.Count==0){
						return false;
					}
					// Converts string result to bool
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["warranty_use"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use false
					ds.Tables[0].Rows[0]["warranty_use"] = false;
					return false;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true && this.bGet_EditNonVitalInfoIfInspected==false){
					throw (new ApplicationException("db700"));
				}

				if(this.bWO_IsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				ds.Tables[0].Rows[0]["warranty_use"] = value;
				IsDirty=true;
			}
		}

		public string Warranty_ClaimNumber{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["warranty_claim"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true && this.bGet_EditNonVitalInfoIfInspected==false){
					throw (new ApplicationException("db700"));
				}

				if(this.bWO_IsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}
				ds.Tables[0].Rows[0]["warranty_claim"] = value.Trim();
				IsDirty=true;

			}
		}

		public int Warranty_Status{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to int
					return Convert.ToInt16(ds.Tables[0].Rows[0]["warranty_status"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["warranty_status"] = 0;
					return 0;
				}
			}
			// Status, upcoming-link, squawk and audit fields skip the lock and security checks so
			// the system can set them on locked items.
			set{
				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["warranty_status"] = value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// Maps an upcoming-item type label to its stored code, which is 0 to 14. Both "Inspect"
		/// and "Inspection" spellings map to the same code, and unknown labels return -1.
		/// </summary>
		public int Get_TypeForUpcomingType(string val){
			// These numbers are completely useless, they are like this because you can't use a String
			//  on a Switch in C#.

			switch (val){
				case "Annual":
					return 0;
				case"ELT":
					return 1;
				case"Corrosion":
					return 2;
				case"O/2 Bottle":
					return 3;
				case"Far 91.411":
					return 4;
				case"Far 91.413":
					return 5;
				case"AD":
					return 6;
				case"Appliance/Equipment":
					return 7;
				case"Compliance: Inspect":
				case"Compliance: Inspection":
					return 8;
				case"Compliance (H): Inspect":
				case"Compliance (H): Inspection":
					return 9;
				case"Compliance: Airframe":
					return 10;
				case"Compliance (H): Airframe":
					return 11;
				case"Compliance: Engine":
					return 12;
				case"Compliance (H): Engine":
					return 13;
				case"Reg. Expires":
					return 14;

			}
			return -1;
		}

		/// <summary>
		/// Any read failure, including a missing table or row, returns -1, which matches the "not
		/// from an upcoming item" code used by Get_TypeForUpcomingType.
		/// </summary>
		public int From_Upcoming_Type{
			get{
				try{
					return Convert.ToInt32(ds.Tables[0].Rows[0]["from_upc_type"]);
				}
				catch(Exception){
					return -1;
				}
			}
			set{
				ds.Tables[0].Rows[0]["from_upc_type"] = value;
				IsDirty=true;
			}
		}

		public long From_Upcoming_ID{
			get{
				try{
					return Convert.ToInt64(ds.Tables[0].Rows[0]["from_upc_id"]);
				}
				catch(Exception){
					return -1;
				}
			}
			set{
				ds.Tables[0].Rows[0]["from_upc_id"] = value;
				IsDirty=true;
			}
		}

		public string AVConnect_SquawkID{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["avc_squawk_id"]);
			}
			set{
				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}
				ds.Tables[0].Rows[0]["avc_squawk_id"] = value.Trim();
				IsDirty=true;

			}
		}

		public string Warranty_Status_Text{
			get{
				// Only status 1 has display text; every other status shows nothing.
				if(this.Warranty_Status==1){
					return "(Waiting for approval)";
				}
				return "";
			}
		}
		public string Warranty_Notes{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["warr_notes"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				// 1073741823 is 2^30 - 1, so in practice there is no length limit short of memory.
				if (value.Length>= 1073741823){
					throw(new ApplicationException("ui101"));
				}

				ds.Tables[0].Rows[0]["warr_notes"] = value.Trim();
				IsDirty=true;
			}
		}

		public string Notes{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["item_notes"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (value.Length>= 1073741823){
					throw(new ApplicationException("ui101"));
				}

				ds.Tables[0].Rows[0]["item_notes"] = value.Trim();
				IsDirty=true;
			}
		}

		public bool ShowNotes_OnInvoice{
			get{
				try{
					// If our dataset has no tables, return false
					if(ds.Tables.Count==0){
						return false;
					}
					
					// If our dataset has no rows, return false
					if(ds.Tables[0].Rows.Count==0){
						return false;
					}
					// Converts string result to bool
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_notes"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use false
					ds.Tables[0].Rows[0]["show_notes"] = false;
					return false;
				}
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}

				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				ds.Tables[0].Rows[0]["show_notes"] = value;
				IsDirty=true;
				
			}
		}

		
		public string Department{
			get{
				// If our dataset has no tables, return an empty string
				if(ds.Tables.Count==0){
					return "";
				}
					
				// If our dataset has no rows, return an empty string
				if(ds.Tables[0].Rows.Count==0){
					return "";
				}
				// An empty department is filled with defDepartment on read, but only while the
				// work order is not to be locked. The getter marks the record dirty, so merely
				// reading Department can cause a save.
				if(ds.Tables[0].Rows[0]["depart"].ToString()=="" && this.defDepartment!="" && 
					Overview.ShouldWorkOrderBeLocked(Estimate.dbString, this.ForeignID)==false){
					ds.Tables[0].Rows[0]["depart"] = defDepartment;
					IsDirty=true;
					return defDepartment;
				}
				return Convert.ToString(ds.Tables[0].Rows[0]["depart"]);
			}
			set{
				// Check if record is locked
				if(this.bItemIsLocked==true){
					throw (new ApplicationException("db700"));
				}
				if(IsLocked==true){
					throw (new ApplicationException("ui100"));
				}
				// Check Security
				if(objSec.CanEdit==false){
					throw (new ApplicationException("sec100"));}

				if (value.Length>= 50){
					throw(new ApplicationException("ui101"));
				}

				
				string tempStr = ds.Tables[0].Rows[0]["depart"].ToString();

				ds.Tables[0].Rows[0]["depart"] = value.Trim();

				// Compares the value before the write with the re-read Department, so the rate
				// lookup runs only on a real change and only when contract or department rates are
				// enabled. Reading Department here can also fill in defDepartment when the stored
				// value is empty.
				if (tempStr != this.Department && (this.bUseContractRates || this.bUseDepartRates)){
					

					double tempSpecialRate = 0;

					// Try to get Contract Rate
					if(bUseContractRates){
						tempSpecialRate = Aircraft_Contracts.GetRate(Estimate.dbString, this.strLoadedRegNum, this.Department);
					}

					// If we didn't work the first time, try to get department rate
					if(tempSpecialRate==0){

						// See if theres a special hourly rate
						tempSpecialRate = Overview.GetSpecialRate(Estimate.dbString, 
							this.ForeignID);

						// If not, see if we can get the default rate for the Department
						if (tempSpecialRate==0 && bUseDepartRates){
							
							tempSpecialRate = WO_Departments.GetRate(Estimate.dbString, 
							this.strLocID, this.Department);
							
							
						}
						// A unique rate for the item's Category overrides whatever rate was found
						// above when it is greater than zero. This step runs only when no contract
						// rate was found.
						string[] tStrArr = Overview.GetCompanyNameAndLocation(Estimate.dbString, 
							this.ForeignID);
						double tempDouble2 = Categories_Rates.GetUniqueRateForCategory(Estimate.dbString,
							tStrArr[0],
							tStrArr[1],
							this.Category);
						if (tempDouble2 >0){
							tempSpecialRate = tempDouble2;
						}
						
					}

					

					

					// A rate of zero or less leaves SpecialHourRate and SpecialHourRate_Use
					// unchanged, so a department with no rate keeps the previous special rate.
					if (tempSpecialRate >0){
					
						// Finally, update the new rate
						this.SpecialHourRate = tempSpecialRate;
						this.SpecialHourRate_Use = true;
						if (this.Updated_SpecialRateForItem_Event !=null){
							this.Updated_SpecialRateForItem_Event();
						}

					}
				}
				IsDirty=true;
			}
		}		
		
		/// <summary>
		/// No empty-dataset or DBNull guard here: a missing row or a null value throws.
		/// </summary>
		public DateTime Last_Modified{
			get{
				return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
			}
			set{
				ds.Tables[0].Rows[0]["last_modified"] = value;
				IsDirty=true;
			}
		}
		
		public long Last_Modified_User{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to long
					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set{
				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty=true;
			}
		}
		
		public int Last_Modified_Program{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to int
					return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch(System.InvalidCastException){
					// If it fails, use 0 (zero)
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set{
				if (IsNumeric(value)==false){
					throw (new ApplicationException("ui102"));
				}
				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// Read-only here. No cast fallback is written back, so a null id just reads as 0.
		/// </summary>
		public long PrimaryKey{
			get{
				try{
					// If our dataset has no tables, return zero
					if(ds.Tables.Count==0){
						return 0;
					}
					
					// If our dataset has no rows, return zero
					if(ds.Tables[0].Rows.Count==0){
						return 0;
					}
					// Converts string result to long
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch(System.InvalidCastException){
					return 0;
				}
			}
		}

	


		#endregion

	}

}
