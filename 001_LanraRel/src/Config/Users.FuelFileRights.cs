/*
 * Exposes per-user permission flags as bool properties, each backed by one column of the first row
 * of ds.Tables[0], and adds two static lookups that run stored procedures through AccessSP. Every
 * property follows one pattern. The getter returns false when that table has no rows, converts the
 * column with Convert.ToBoolean, and on an InvalidCastException writes false into the column and
 * returns false. The setter throws an ApplicationException while IsLocked is true; otherwise it
 * stores the value and sets IsDirty. All properties share that single row, so it must exist before
 * any setter is called, and the two static methods use only their arguments and never touch it.
 */
using System;
using System.Data;

using CalvaTia.Data;

using LanraRel.Records;
using LanraRel.Security;

namespace LanraRel.Config
{
	public partial class Users : EBisGeneral_Record
	{
		#region Properties

		/// <summary>
		/// Fuel Marketer View Truck Info List
		/// </summary>
		public bool Fuel_ViewTruckInfoList
		{
			// The getter reads the same row the setter writes, so a value just assigned is
			// returned by the next get without any reload. Only InvalidCastException is caught
			// here. A column name the row does not have makes the DataRow indexer throw
			// ArgumentException, and a stored string other than True or False makes
			// Convert.ToBoolean throw FormatException; both leave the getter.
			get
			{
				try
				{
					// An empty table yields false rather than an exception, so a record with no
					// loaded row reads as lacking every one of these rights.
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						// Convert.ToBoolean keeps a stored bool as it is, treats any nonzero
						// number as true and parses the strings True and False in any letter case.
						// For example, a column holding 1 returns true and 0 returns false, while
						// DBNull.Value throws InvalidCastException and lands in the catch below.
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_viewtruckinfo"]);
					}
				}
				catch (System.InvalidCastException)
				{
					// The catch replaces the value that could not be cast, such as DBNull, with
					// false in the row itself, so later reads take the normal path and return
					// false. This write does not set IsDirty.
					ds.Tables[0].Rows[0]["fuel_viewtruckinfo"] = false;
					return false;
				}
			}
			// The setter never compares with the current value, so assigning the value already
			// stored still marks the record dirty.
			set
			{
				// The lock check runs first, so on a locked record the ApplicationException with
				// message ui100 is thrown before the row is written, and both the old value and
				// IsDirty stay as they were.
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					// The setter has no row-count check like the getter's. With zero rows, Rows[0]
					// throws IndexOutOfRangeException, so a row must exist before any of these
					// rights is assigned.
					ds.Tables[0].Rows[0]["fuel_viewtruckinfo"] = value;
					// IsDirty is set only after the column write has succeeded, so an assignment
					// that throws leaves the record unmarked.
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Move Inventory
		/// </summary>
		public bool Fuel_Move
		{
			// Reads and writes fuel_move under the same empty-row, conversion and lock rules
			// described for the first property.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_move"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_move"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_move"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Cycle Tanks
		/// </summary>
		public bool Fuel_Cycle
		{
			// If fuel_cycle holds DBNull, the first read returns false and leaves false in the
			// row, even if the record is never saved afterwards.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_cycle"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_cycle"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_cycle"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Marketer Edit AC Discounts
		/// </summary>
		public bool Fuel_EditCustomerDiscounts
		{
			// The backing column fuel_ac_edit_discounts is not derived from the property name, so
			// renaming either side means updating this string literal in all three places it
			// appears.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_ac_edit_discounts"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_ac_edit_discounts"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_ac_edit_discounts"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Marketer see totals in email
		/// </summary>
		public bool Fuel_ViewTotals
		{
			// Reading this flag can itself change ds when the stored value cannot be cast, so even
			// a screen that only displays rights may alter the row.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_viewtotals"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_viewtotals"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_viewtotals"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Sumping Source Tanks
		/// </summary>
		public bool Fuel_Sumping
		{
			// A getter on an empty table returns false here too, while the setter on the same
			// empty table throws, so reads and writes differ in what they require.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_sumping"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_sumping"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_sumping"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Option to allow Touching of fuel costs
		/// </summary>
		public bool Fuel_EditFuelCosts
		{
			// The backing column is fuel_entercosts, a name that differs from the property.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_entercosts"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_entercosts"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_entercosts"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Option to allow retail price batch updating
		/// </summary>
		public bool Fuel_BatchRetailUpdate
		{
			// If fuel_batchretailupdate holds the string false, Convert.ToBoolean parses it and
			// the getter returns false without reaching the catch.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_batchretailupdate"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_batchretailupdate"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_batchretailupdate"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Marketer Create Invoice
		/// </summary>
		public bool Fuel_Invoice_Create
		{
			// The invoice rights starting here each read their own column, and none is computed
			// from another, so granting edit or delete does not by itself grant view.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_create"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_create"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_create"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Marketer Edit Invoice
		/// </summary>
		public bool Fuel_Invoice_Edit
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_edit"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_edit"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_edit"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Marketer Edit Billing Info
		/// </summary>
		public bool Fuel_Invoice_EditBillingInfo
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_edit_bill_info"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_edit_bill_info"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_edit_bill_info"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Marketer Hide Costs
		/// </summary>
		public bool Fuel_Invoice_HideCosts
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_hide_costs"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_hide_costs"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_hide_costs"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Marketer Delete Invoice
		/// </summary>
		public bool Fuel_Invoice_Delete
		{
			// Delete is a separate column from create and edit, so it is stored and checked on its
			// own.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_delete"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_delete"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_delete"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Marketer View Invoice
		/// </summary>
		public bool Fuel_Invoice_View
		{
			// An empty table reports false for view as for every other right, whatever the invoice
			// columns hold in other records.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_view"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_view"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_view"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel Invoice Status
		/// </summary>
		public bool Fuel_Invoice_Status
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_status"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_status"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_status"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Fuel add a setnonset
		/// </summary>
		public bool Fuel_Invoice_AddSetNonSetItems
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_add_setnonset"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_add_setnonset"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_add_setnonset"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Cannot edit the start meter
		/// </summary>
		public bool Fuel_Invoice_CannotEditStartMeter
		{
			// Backed by fuel_invoice_nostart. The getter applies no inversion, so true is exactly
			// the stored flag despite the negative wording of the property name.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_nostart"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_nostart"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_nostart"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Do not deduct MP (Environmental) from total
		/// </summary>
		public bool Fuel_Invoice_Deduct_MP
		{
			// The fuel_invoice_deduct_mp flag is passed through unchanged. Nothing here deducts
			// anything or inverts the value, whatever the summary's wording.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_deduct_mp"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_deduct_mp"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_deduct_mp"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Do not deduct fuel from total
		/// </summary>
		public bool Fuel_Invoice_Deduct_Fuel
		{
			// Uses the same pass-through, no-inversion rule as Fuel_Invoice_Deduct_MP, for the
			// fuel_invoice_deduct_fuel column.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_deduct_fuel"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_deduct_fuel"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_deduct_fuel"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Cannot end and search from the retail screen
		/// </summary>
		public bool Fuel_Invoice_Limit_Truck
		{
			// Backed by fuel_invoice_limit_to_truck, whose name differs from the property name.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_limit_to_truck"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_limit_to_truck"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_limit_to_truck"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Use the cold UI over the old UI
		/// </summary>
		public bool Fuel_Invoice_UseColdUI
		{
			// Backed by fuel_invoice_cold_ui. An empty table or an uncastable value makes this
			// read false.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_invoice_cold_ui"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fuel_invoice_cold_ui"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["fuel_invoice_cold_ui"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Tools Pics
		/// </summary>
		public bool Tools_Pics
		{
			// The acc_ columns use mixed case. When a DataRow is indexed by name and no exact
			// match exists, it falls back to a case-insensitive match, so these literals still
			// resolve against lower-case column names.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Tools_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Tools_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Tools_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Tools Files
		/// </summary>
		public bool Tools_Files
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Tools_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Tools_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Tools_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Cores Pics
		/// </summary>
		public bool Cores_Pics
		{
			// Pics and Files are separate columns for each area, so a user can be given one
			// without the other.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Cores_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Cores_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Cores_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Cores Files
		/// </summary>
		public bool Cores_Files
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Cores_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Cores_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Cores_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// MParts Pricing Markup
		/// </summary>
		public bool MP_DoAllPricingMarkup
		{
			// Unlike MP_Pics and MP_Files, this right is backed by mparts_doall_markup, with no
			// acc_ prefix.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["mparts_doall_markup"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["mparts_doall_markup"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["mparts_doall_markup"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite MParts Pics
		/// </summary>
		public bool MP_Pics
		{
			// Same acc_ naming and rules as the Tools and Cores pairs above.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_MP_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_MP_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_MP_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Option to view MParts snapshot screen from the DOT Inspection
		/// </summary>
		public bool MP_Snapshot_View
		{
			// Snapshot view and snapshot create read separate columns, so a user may hold either
			// right without the other.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_snapshot_view"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["mp_snapshot_view"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["mp_snapshot_view"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Option to create an MParts Snapshot
		/// </summary>
		public bool MP_Snapshot_Create
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_snapshot_create"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["mp_snapshot_create"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["mp_snapshot_create"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite MParts Files
		/// </summary>
		public bool MP_Files
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_MP_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_MP_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_MP_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Option to change PO numbers
		/// </summary>
		public bool PO_ChangeNumbers
		{
			// Backed by the abbreviated column po_chgnums.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["po_chgnums"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["po_chgnums"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["po_chgnums"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Parts to tech option...
		/// </summary>
		public bool PO_AssignPartsToTech
		{
			// Despite the PO_ prefix on the property, the backing column is parts_assign_tech.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_assign_tech"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["parts_assign_tech"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["parts_assign_tech"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite PO Pics
		/// </summary>
		public bool PO_Pics
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_PO_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_PO_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_PO_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite PO Files
		/// </summary>
		public bool PO_Files
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_PO_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_PO_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_PO_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite AC Pics
		/// </summary>
		public bool AC_Pics
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_AC_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_AC_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_AC_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite AC Files
		/// </summary>
		public bool AC_Files
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_AC_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_AC_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_AC_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Can duplicate Helicopter Compliance to another pad
		/// </summary>
		public bool AC_DuplicateHelicopterCompliance
		{
			// Backed by acc_AC_DuplicateComplianceHeli, whose word order differs from the property
			// name.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_AC_DuplicateComplianceHeli"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_AC_DuplicateComplianceHeli"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_AC_DuplicateComplianceHeli"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Allow Pro/Suite users to duplicate appliances and advanced directives from one unit to
		/// another
		/// </summary>
		public bool AC_DuplicateADsAppliances
		{
			// Backed by ac_duplicate_ad_appliances, which is lower case and lacks the acc_ prefix
			// used by AC_Pics and AC_Files.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["ac_duplicate_ad_appliances"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ac_duplicate_ad_appliances"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["ac_duplicate_ad_appliances"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite OTC Pics
		/// </summary>
		public bool OTC_Pics
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_OTC_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_OTC_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_OTC_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite OTC Files
		/// </summary>
		public bool OTC_Files
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_OTC_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_OTC_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_OTC_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Cust Pics
		/// </summary>
		public bool Cust_Pics
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Cust_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Cust_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Cust_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Cust Files
		/// </summary>
		public bool Cust_Files
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Cust_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Cust_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Cust_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Vendor Files
		/// </summary>
		public bool Vendor_Files
		{
			// The vendor columns are abbreviated to acc_Vend_Files and acc_Vend_Pics. Here Files
			// is declared before Pics, the reverse of the other pairs, which does not change
			// behavior.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Vend_Files"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Vend_Files"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Vend_Files"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// EBis Pro/Suite Vendor Pics
		/// </summary>
		public bool Vendor_Pics
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["acc_Vend_Pics"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["acc_Vend_Pics"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["acc_Vend_Pics"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Work Orders- Can't reopen a work order after status complete
		/// </summary>
		public bool WO_Status_No_Reopen
		{
			// A true value in wo_status_no_reopen is only returned; this property does not itself
			// stop a work order from reopening.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_status_no_reopen"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["wo_status_no_reopen"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["wo_status_no_reopen"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// RO- Can't reopen an RO after status complete
		/// </summary>
		public bool RO_Status_No_Reopen
		{
			// Same pass-through behavior as WO_Status_No_Reopen, for the ro_status_no_reopen
			// column.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_status_no_reopen"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ro_status_no_reopen"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["ro_status_no_reopen"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Time Clock - Make Adjustments
		/// </summary>
		public bool TimeClock_MakeAdjustments
		{
			// Backed by tclock_adjustments and follows the same read and write rules as every
			// other flag here.
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					else
					{
						return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_adjustments"]);
					}
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tclock_adjustments"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new System.ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["tclock_adjustments"] = value;
					IsDirty = true;
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// List all users who are allowed to recieve/invoice cores for a location.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="LocationID">location id...</param>
		/// <returns></returns>
		public static DataTable List_Users_ReceiveCores(string ConnectionString,
																										string LocationID)
		{
			// Builds a command that carries only the parameter. AccessSP.Table_SP receives the
			// connection string, the procedure name and this command, and its table is returned as
			// is.
			System.Data.SqlClient.SqlCommand _Command;
			_Command = new System.Data.SqlClient.SqlCommand();
			// The parameter is declared as VarChar of size 50, and SqlClient sends at most that
			// many characters of a longer LocationID.
			_Command.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			_Command.Parameters["@loc_id"].Value = LocationID;

			// No filtering or reshaping happens here, so the rows and columns returned are exactly
			// what Users_CoresReceiveBy produces.
			return AccessSP.Table_SP(ConnectionString, "Users_CoresReceiveBy", _Command);
		}

		/// <summary>
		/// Check to see if the passed code has admin access (inspector access)
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="Code"></param>
		/// <returns></returns>
		public static bool DoesCodeHaveAdminAccess(string ConnectionString,
																							 string Code)
		{
			bool _RT;
			// Options_All.EncryptedPasswords chooses the branch. When it returns true, the stored
			// codes are fetched and converted in this process before comparing; otherwise the
			// plain code is sent to Users_IsCodeAdmin for the database to check.
			if (Options_All.EncryptedPasswords(ConnectionString))
			{
				string _Decrypted;
				_RT = false;

				System.Data.SqlClient.SqlCommand _Command;
				_Command = new System.Data.SqlClient.SqlCommand();
				DataTable _Table;
				// Users_IsCodeAdmin_Encrypt is called with no parameters, so in this branch the
				// code is never sent to the database. Every candidate row comes back and is
				// checked in the loop below.
				_Table = AccessSP.Table_SP(ConnectionString, "Users_IsCodeAdmin_Encrypt", _Command);

				_Command.Dispose();
				_Command = null;

				// Rows are tried in order, and the loop stops at the first match; with an empty
				// table _RT stays false. For example, if the second of three rows converts to the
				// passed Code, the third row is never converted.
				for (int i = 0;i < _Table.Rows.Count;++i)
				{
					// Each inspect_password goes through EBisEncryption.DoActualWork with false as
					// its first argument. ToString turns a DBNull value into an empty string
					// before the call.
					_Decrypted = EBisEncryption.DoActualWork(false, _Table.Rows[i]["inspect_password"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
					// String == is an ordinal, case-sensitive comparison, so a Code that differs
					// only in letter case does not match.
					if (_Decrypted == Code)
					{
						_RT = true;
						break;
					}
				}

				// Only the boolean leaves the method, so the table is released before returning in
				// this branch.
				_Table.Dispose();
				_Table = null;

				return _RT;
			}
			else
			{
				System.Data.SqlClient.SqlCommand _Command;
				_Command = new System.Data.SqlClient.SqlCommand();
				// The code is sent as a VarChar(50) parameter rather than being joined into SQL
				// text, and a longer code is cut to 50 characters when sent.
				_Command.Parameters.Add("@code", SqlDbType.VarChar, 50);
				_Command.Parameters["@code"].Value = Code;

				int _OT;
				_OT = AccessSP.Int_SP(ConnectionString, "Users_IsCodeAdmin", _Command);
				// Only an exact result of 1 from Int_SP counts as admin access; 0, 2 or a negative
				// value all return false.
				if (_OT == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		#endregion
	}
}
