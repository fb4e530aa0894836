/*
 * Exposes per-user boolean flags, each stored in its own column of row 0 of the first table in the
 * record's DataSet ds. Every getter converts the stored value with Convert.ToBoolean and returns
 * false when the table has no rows or the value is DBNull. Every setter writes into that same row
 * and raises IsDirty. All setters except the two in the My Options region first check IsLocked and
 * throw ApplicationException with message ui100 when it is set. Reads need no earlier call, but
 * any write needs at least one row in the table.
 */
using System;
using System.Data.SqlClient;
using LanraRel.Records;
using CalvaTia;
using CalvaTia.Records;

namespace LanraRel.Config
{
	/// <summary>
	/// Summary description for Users.
	/// </summary>
	public partial class Users : LanraRel.Records.EBisGeneral_Record
	{
		#region Tool Settings
		/// <summary>
		/// Backed by column edit_tools of row 0. Convert.ToBoolean maps a stored 1 or "True" to
		/// true and a stored 0 or "False" to false; string matching ignores case.
		/// </summary>
		public bool Edit_Tools
		{
			get 
			{
				try
				{
					// The count check comes first, so an empty table returns false without
					// indexing Rows[0]. Indexing an empty table would throw
					// IndexOutOfRangeException, which the InvalidCastException handler does not
					// catch.
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["edit_tools"]);
				}
				catch(System.InvalidCastException)
				{
					// Reached mainly when the column holds DBNull, whose conversion to bool throws
					// InvalidCastException. Row 0 must exist here, because the cast only runs
					// after the count check. Storing false means the next read converts without
					// error, but a read never sets IsDirty.
					this.ds.Tables[0].Rows[0]["edit_tools"] = false;
					return false;
				}
			}
			set 
			{
				// IsLocked is tested before the row is touched, so a locked record with no rows
				// throws ApplicationException rather than an index error.
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				// The setter has no row-count guard: with zero rows, Rows[0] throws
				// IndexOutOfRangeException and IsDirty keeps its old value.
				this.ds.Tables[0].Rows[0]["edit_tools"] = value;
				// IsDirty is raised only after the assignment succeeds, so a failed write leaves
				// the dirty flag unchanged.
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column view_tools. A string that is neither true nor false, ignoring case, makes
		/// Convert.ToBoolean throw FormatException, and this getter passes that exception to the
		/// caller.
		/// </summary>
		public bool View_Tools
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_tools"]);
				}
				catch(System.InvalidCastException)
				{
					// Example: if view_tools is DBNull, the first read returns false and stores
					// false, so the row holds false from then on.
					this.ds.Tables[0].Rows[0]["view_tools"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["view_tools"] = value;
				this.IsDirty = true;
			}
		}
		#endregion

		#region Aircraft Settings
		/// <summary>
		/// Column create_ac. Any nonzero stored number converts to true, so 2 or -1 reads true and
		/// 0 reads false.
		/// </summary>
		public bool Create_Aircraft
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["create_ac"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_ac"] = false;
					return false;
				}
			}
			// Assigning the value that is already stored still marks the record dirty, because
			// nothing compares old and new before the write.
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_ac"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column delete_ac. If the table has no such column, the row indexer throws
		/// ArgumentException, and neither accessor handles it.
		/// </summary>
		public bool Delete_Aircraft
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["delete_ac"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["delete_ac"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["delete_ac"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column edit_ac. The getter's only side effect is the DBNull-to-false write in its
		/// handler.
		/// </summary>
		public bool Edit_Aircraft
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["edit_ac"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["edit_ac"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["edit_ac"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column view_ac. If ds is null or holds no tables, the NullReferenceException or
		/// IndexOutOfRangeException from ds.Tables[0] escapes both accessors.
		/// </summary>
		public bool View_Aircraft
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_ac"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["view_ac"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["view_ac"] = value;
				this.IsDirty = true;
			}
		}
		#endregion

		#region Core Settings
		/// <summary>
		/// Column create_cores. No getter in this class reads any column but its own, so this flag
		/// is independent of the other core flags.
		/// </summary>
		public bool Create_Cores
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["create_cores"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_cores"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_cores"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column delete_cores. Example: with false stored and IsLocked false, assigning true
		/// writes true to row 0 and sets IsDirty, and the next read returns true.
		/// </summary>
		public bool Delete_Cores
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["delete_cores"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["delete_cores"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["delete_cores"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column edit_cores. Each accessor indexes Rows[0] anew on every call, so if the table's
		/// rows are replaced, the flag reflects whichever row is first at that moment.
		/// </summary>
		public bool Edit_Cores
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["edit_cores"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["edit_cores"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["edit_cores"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column view_cores. The getter returns false for an empty table, for a stored value that
		/// converts to false, and for DBNull; callers cannot tell these cases apart from the
		/// result.
		/// </summary>
		public bool View_Cores
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_cores"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["view_cores"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["view_cores"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column receive_cores, handled like its neighbours. A locked record can still be read,
		/// since only the setter checks IsLocked.
		/// </summary>
		public bool ReceiveCores
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["receive_cores"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["receive_cores"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["receive_cores"] = value;
				this.IsDirty = true;
			}
		}
		#endregion

		#region WORO Settings
		/// <summary>
		/// Column import_export_wos. Code that reads the table directly must use this column name,
		/// not the property name.
		/// </summary>
		public bool Import_Export_WOROs
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["import_export_wos"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["import_export_wos"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["import_export_wos"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_parts_default_qtyused_0. A user row with no value here reads as false, the
		/// same as an explicit false.
		/// </summary>
		public bool WORO_Parts_DefaultToQtyUsedZero
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_parts_default_qtyused_0"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_parts_default_qtyused_0"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_parts_default_qtyused_0"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column edit_actionitems, read and written with the same lock check and DBNull handling
		/// as the flags above.
		/// </summary>
		public bool Edit_ActionItems
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["edit_actionitems"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["edit_actionitems"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["edit_actionitems"] = value;
				this.IsDirty = true;
			}
		}
		#endregion

		#region Miscellaneous Settings
		/// <summary>
		/// Column admin_delete_all. The getter reports only what is stored; granting or enforcing
		/// the flag is left to the code that reads it.
		/// </summary>
		public bool Allow_Admin_Deletes
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["admin_delete_all"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["admin_delete_all"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["admin_delete_all"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column pwd_unlock. Reading with an empty table returns false without modifying ds.
		/// </summary>
		public bool Admin_UnlockUsers
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["pwd_unlock"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["pwd_unlock"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["pwd_unlock"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column mparts_batch_price_update. Writing it while IsLocked is set throws before ds is
		/// touched, so the stored value stays as it was.
		/// </summary>
		public bool MParts_Batch_Price_Update
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["mparts_batch_price_update"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["mparts_batch_price_update"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["mparts_batch_price_update"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column mp_vendorprice_add. It is stored separately from the matching delete flag below,
		/// so setting one leaves the other as it was.
		/// </summary>
		public bool MParts_VendorPricing_Add
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_vendorprice_add"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["mp_vendorprice_add"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["mp_vendorprice_add"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column mp_vendorprice_delete. A value that converts to false and a DBNull both read as
		/// false; only the DBNull case rewrites the row.
		/// </summary>
		public bool MParts_VendorPricing_Delete
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_vendorprice_delete"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["mp_vendorprice_delete"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["mp_vendorprice_delete"] = value;
				this.IsDirty = true;
			}
		}
		#endregion
		
		#region My Options Settings
		/// <summary>
		/// Column log_stock_chgs. This getter has no row-count check and catches every Exception.
		/// An empty table, a missing column, DBNull or an unparsable string therefore all read as
		/// false, and nothing is written back to the row.
		/// </summary>
		public bool LogStockChanges_ByDefault
		{
			get 
			{
				try
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["log_stock_chgs"]);
				}
				catch (Exception) { return false; }
			}
			// This setter has no IsLocked test, so it succeeds on a locked record. It still needs
			// row 0 to exist and throws IndexOutOfRangeException otherwise.
			set 
			{ 
				this.ds.Tables[0].Rows[0]["log_stock_chgs"] = value; 
				this.IsDirty = true; 
			}
		}
		/// <summary>
		/// Column chk_msgs_when_login_timer, with the same catch-all read and unlocked write as the
		/// property above. Example: a stored "yes" reads false here, whereas in the locked flags
		/// the FormatException would reach the caller.
		/// </summary>
		public bool CheckMessages_WhenLogIntoTimer
		{
			get 
			{ 
				try
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["chk_msgs_when_login_timer"]);
				}
				catch (Exception) { return false; }
			}
			set 
			{ 
				this.ds.Tables[0].Rows[0]["chk_msgs_when_login_timer"] = value; 
				this.IsDirty = true; 
			}
		}
		/// <summary>
		/// Column wo_general_create. From here on the accessors go back to the locked pattern:
		/// count check, InvalidCastException handler and ui100 guard.
		/// </summary>
		public bool WO_General_Create
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_general_create"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_general_create"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_general_create"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_general_edit. It is stored separately from ro_general_edit further down, so
		/// the two are read and set independently.
		/// </summary>
		public bool WO_General_Edit
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_general_edit"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_general_edit"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_general_edit"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_general_delete. After a successful set, IsDirty stays true; nothing in this
		/// class clears it.
		/// </summary>
		public bool WO_General_Delete
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_general_delete"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_general_delete"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_general_delete"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_general_owner. As with the other flags, a missing row reads false but a write
		/// with a missing row throws.
		/// </summary>
		public bool WO_General_OwnerAuthorization
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_general_owner"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_general_owner"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_general_owner"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_general_editwheninspect. Its non-vital companion below uses a different
		/// column, and neither property reads the other's value.
		/// </summary>
		public bool WO_General_EditIfInspected
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_general_editwheninspect"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_general_editwheninspect"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_general_editwheninspect"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_general_editwheninspect_nonvit. This getter returns only what is stored,
		/// without combining it with WO_General_EditIfInspected.
		/// </summary>
		public bool WO_General_EditIfInspected_NonVitalInfo
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_general_editwheninspect_nonvit"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_general_editwheninspect_nonvit"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_general_editwheninspect_nonvit"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_general_editwheninspect_nonvit, the separately stored counterpart of the
		/// property above.
		/// </summary>
		public bool RO_General_EditIfInspected_NonVitalInfo
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_general_editwheninspect_nonvit"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_general_editwheninspect_nonvit"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_general_editwheninspect_nonvit"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_parts_create. Example: a stored numeric 0 reads false and leaves the row
		/// untouched, while DBNull reads false and becomes false in the row.
		/// </summary>
		public bool WO_Parts_Create
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_parts_create"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_parts_create"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_parts_create"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_parts_edit. It is independent of wo_parts_editwheninspect; the getter never
		/// checks the other flag.
		/// </summary>
		public bool WO_Parts_Edit
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_parts_edit"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_parts_edit"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_parts_edit"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_parts_chgpn. Its counterpart ro_parts_chgpn is read and written separately
		/// just below.
		/// </summary>
		public bool WO_Parts_ChangePN
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_parts_chgpn"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_parts_chgpn"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_parts_chgpn"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_parts_chgpn. The lock check and dirty marking are the same as for the matching
		/// column above.
		/// </summary>
		public bool RO_Parts_ChangePN
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_parts_chgpn"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_parts_chgpn"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_parts_chgpn"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_parts_delete. If the setter throws ApplicationException because the record is
		/// locked, the flag and IsDirty both keep their prior values.
		/// </summary>
		public bool WO_Parts_Delete
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_parts_delete"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_parts_delete"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_parts_delete"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_parts_editwheninspect. Reading it while locked is allowed and returns the
		/// stored value.
		/// </summary>
		public bool WO_Parts_EditIfInspected
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_parts_editwheninspect"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_parts_editwheninspect"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_parts_editwheninspect"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_parts_nodeduct. The getter returns the stored value as is, so true here means
		/// the column holds true or a nonzero number.
		/// </summary>
		public bool WO_Parts_DenyDeductingPartsFromAddEdit
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_parts_nodeduct"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_parts_nodeduct"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_parts_nodeduct"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column wo_part_overrideqtyused. Note the singular part in the column name, unlike the
		/// wo_parts_ columns.
		/// </summary>
		public bool WO_Parts_AllowQtyUsedOverride
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_part_overrideqtyused"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["wo_part_overrideqtyused"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["wo_part_overrideqtyused"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_part_overrideqtyused, handled exactly as its counterpart above.
		/// </summary>
		public bool RO_Parts_AllowQtyUsedOverride
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_part_overrideqtyused"]);
				}
				catch (System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_part_overrideqtyused"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_part_overrideqtyused"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_parts_nodeduct. It is stored apart from wo_parts_nodeduct, so the two must be
		/// set one by one.
		/// </summary>
		public bool RO_Parts_DenyDeductingPartsFromAddEdit
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_parts_nodeduct"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_parts_nodeduct"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_parts_nodeduct"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_general_create. A DBNull read rewrites only this column of row 0; other
		/// columns keep whatever they held.
		/// </summary>
		public bool RO_General_Create
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_general_create"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_general_create"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_general_create"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_general_edit. Like every locked setter, assigning it while IsLocked is set
		/// throws ApplicationException with message ui100.
		/// </summary>
		public bool RO_General_Edit
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_general_edit"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_general_edit"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_general_edit"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_general_delete. On an empty table the getter returns false but the setter
		/// throws IndexOutOfRangeException, so callers must load a row before writing.
		/// </summary>
		public bool RO_General_Delete
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_general_delete"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_general_delete"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_general_delete"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_general_owner, the separately stored counterpart of wo_general_owner.
		/// </summary>
		public bool RO_General_OwnerAuthorization
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_general_owner"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_general_owner"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_general_owner"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_general_editwheninspect. It is independent of its non-vital variant earlier in
		/// the class.
		/// </summary>
		public bool RO_General_EditIfInspected
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_general_editwheninspect"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_general_editwheninspect"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_general_editwheninspect"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_parts_create, read through the same count check and DBNull handler as the
		/// flags above.
		/// </summary>
		public bool RO_Parts_Create
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_parts_create"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_parts_create"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_parts_create"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_parts_edit. Example: a stored "FALSE" reads false, because the string
		/// comparison ignores case.
		/// </summary>
		public bool RO_Parts_Edit
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_parts_edit"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_parts_edit"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_parts_edit"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_parts_delete. A read never throws for DBNull or an empty table, but a stored
		/// unparsable string does throw.
		/// </summary>
		public bool RO_Parts_Delete
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_parts_delete"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_parts_delete"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_parts_delete"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column ro_parts_editwheninspect. The handler stores false before returning, so an
		/// IsDirty check done right after the read does not show that the row changed.
		/// </summary>
		public bool RO_Parts_EditIfInspected
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_parts_editwheninspect"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["ro_parts_editwheninspect"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["ro_parts_editwheninspect"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column fuel_setup_create. It shares no state with the other fuel flags apart from row 0
		/// itself.
		/// </summary>
		public bool Fuel_Setup_Create
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_setup_create"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["fuel_setup_create"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["fuel_setup_create"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column fuel_setup_edit. Setting it on a locked record throws before the row is written.
		/// </summary>
		public bool Fuel_Setup_Edit
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_setup_edit"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["fuel_setup_edit"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["fuel_setup_edit"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column fuel_setup_view. Reading returns false until row 0 holds a value that converts to
		/// true.
		/// </summary>
		public bool Fuel_Setup_View
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_setup_view"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["fuel_setup_view"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["fuel_setup_view"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column fuel_directupdateqtys. The property name and column name differ, so direct table
		/// access must use the column name.
		/// </summary>
		public bool Fuel_Setup_DirectlyEditStockQtys
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_directupdateqtys"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["fuel_directupdateqtys"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["fuel_directupdateqtys"] = value;
				this.IsDirty = true;
			}
		}
		/// <summary>
		/// Column fuel_setup_delete, following the same locked pattern: reads fall back to false,
		/// and writes need an unlocked record and an existing row 0.
		/// </summary>
		public bool Fuel_Setup_Delete
		{
			get 
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return false;
					else  
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_setup_delete"]);
				}
				catch(System.InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["fuel_setup_delete"] = false;
					return false;
				}
			}
			set 
			{
				if (this.IsLocked) throw new System.ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["fuel_setup_delete"] = value;
				this.IsDirty = true;
			}
		}
		#endregion
	}
}
