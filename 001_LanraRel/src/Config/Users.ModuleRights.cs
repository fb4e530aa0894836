/*
 * Exposes a user record's module rights and preference flags as boolean properties, each backed by
 * one named column of the first row of the first table in the record's DataSet ds. Every getter
 * returns false when that table has no rows. Otherwise it converts the cell with
 * System.Convert.ToBoolean. When the cell cannot be cast, it writes false back into the cell and
 * returns false. Every setter first checks IsLocked and throws ApplicationException("ui100") when
 * it is set; otherwise it stores the value in the cell and sets IsDirty, so a row must be loaded
 * before any assignment, and only row 0 is ever read or written.
 */
using System;
namespace LanraRel.Config
{
	/// <summary>
	/// Summary description for EbisUsers.
	/// </summary>
	public partial class Users : LanraRel.Records.EBisGeneral_Record
	{
		#region Properties
        #region Maintenance Viewpoint


        /// <summary>
        /// Backed by the edit_mv column. Every property below repeats this exact shape: a guarded
        /// read, a write-back fallback in the catch, and a lock-checked write. Each repeats its
        /// column name in three places (the read, the catch write-back and the setter), so a column
        /// rename has to change all three, or the getter and setter will address different columns.
        /// </summary>
        public bool Edit_mv
        {
            get
            {
                // The try wraps only the conversion path. A column name with no match in the table
                // makes the row indexer throw ArgumentException, which the InvalidCastException
                // catch below does not take, so it reaches the caller.
                try
                {
                    // The zero-row test runs before Rows[0] is touched, so an empty table yields
                    // false instead of IndexOutOfRangeException. Extra rows beyond the first are
                    // ignored. Convert.ToBoolean returns a stored bool as is, turns numeric 1 into
                    // true and 0 into false, and parses the strings "True" or "false". A string
                    // such as "yes" raises FormatException, which is not caught here.
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_mv"]);
                }
                catch (InvalidCastException)
                {
                    // A DBNull cell makes Convert.ToBoolean throw InvalidCastException, so a null
                    // column lands here. Writing false back means the next read takes the normal
                    // path and returns false without throwing. This write-back does not set
                    // IsDirty, and it runs even on a locked record, because IsLocked is tested
                    // only in the setter.
                    this.ds.Tables[0].Rows[0]["edit_mv"] = false;
                    return false;
                }
            }
            // Unlike the getter, the setter has no zero-row guard. With an empty table, Rows[0]
            // throws IndexOutOfRangeException, so callers must have a row in place before
            // assigning any flag in this class.
            set
            {
                // The lock test comes before the write, so on a locked record the cell and IsDirty
                // both stay unchanged when the exception is thrown. "ui100" is passed through as
                // the message exactly as written.
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["edit_mv"] = value;
                // IsDirty is raised only after the cell write has succeeded. It is raised even
                // when the new value equals the old one: assigning true over a stored true still
                // marks the record dirty.
                this.IsDirty = true;
            }
        } // Edit_mv


        /// <summary>
        /// Indicates...first does the user have access to vendor?  Second does the user have permissions to edit the approval information?
        /// </summary>
        public bool Edit_Vendor_ApprovalInfo
        {
            // Reads only vendor_edit_approval. Despite the two checks the summary describes, this
            // getter consults no separate vendor-access flag, so any such combination has to be
            // done by the caller.
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["vendor_edit_approval"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["vendor_edit_approval"] = false;
                    return false;
                }
            }
            // Same lock-then-write order as Edit_mv: a locked record throws before
            // vendor_edit_approval is touched.
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["vendor_edit_approval"] = value;
                this.IsDirty = true;
            }
        } // Edit_Vendor_ApprovalInfo

        /// <summary>
        /// Backed by view_mv and read independently of Edit_mv. Nothing here stops a row from
        /// holding edit_mv true while view_mv is false; any implication between the two is left to
        /// callers.
        /// </summary>
        public bool View_mv
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_mv"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_mv"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_mv"] = value;
                this.IsDirty = true;
            }
        } // View_mv

        /// <summary>
        /// Maps to the view_totals_wo column even though the property name ends in WORO. Renaming
        /// the property leaves the column lookup untouched, while editing the column string must be
        /// done in all three places below.
        /// </summary>
        public bool View_TotalReports_WORO
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_totals_wo"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_totals_wo"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_totals_wo"] = value;
                this.IsDirty = true;
            }
        } // View_TotalReports_WORO

        /// <summary>
        /// Backed by view_totals_otc. It is one of three view_totals_* flags in this file (wo, otc,
        /// po); each is a separate column, and no property here combines them into an overall
        /// totals right.
        /// </summary>
        public bool View_TotalReports_OTC
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_totals_otc"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_totals_otc"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_totals_otc"] = value;
                this.IsDirty = true;
            }
        } // View_TotalReports_OTC

        /// <summary>
        /// Determines whether to default the regnumber/customer name to display customer review or totals review when entering the screen.  This allows the user to view either screen without selecting the other tab.
        /// </summary>
        public bool CustomerReviewMode_Default
        {
            // Reads default_customer_review_mode. With no row loaded, or with a null cell, this
            // yields false, so callers cannot tell that case apart from a row that explicitly
            // stores false.
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["default_customer_review_mode"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["default_customer_review_mode"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["default_customer_review_mode"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// Backed by disable_ask_clipboard_export. As with every flag here, the fallback is false
        /// whatever the name's wording, so an empty table or null cell reports the disabling option
        /// as off.
        /// </summary>
        public bool DisableClipboardOnUserExport
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["disable_ask_clipboard_export"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["disable_ask_clipboard_export"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["disable_ask_clipboard_export"] = value;
                this.IsDirty = true;
            }
        } // DisableClipboardOnUserExport

        /// <summary>
        /// Backed by view_totals_po, the third totals flag alongside view_totals_wo and
        /// view_totals_otc. The closing marker below spells the name differently from the property;
        /// only the property name is visible to callers.
        /// </summary>
        public bool View_TotalReports_PO
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_totals_po"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_totals_po"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_totals_po"] = value;
                this.IsDirty = true;
            }
        } // View_totals_po
        
        /// <summary>
        /// Backed by wo_pic_access. A DBNull here is overwritten with false on first read, so later
        /// reads of the same row return false through the normal conversion path.
        /// </summary>
        public bool WORO_HasPictureAccess
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["wo_pic_access"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["wo_pic_access"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["wo_pic_access"] = value;
                this.IsDirty = true;
            }
        } // WORO_HasPictureAccess

        /// <summary>
        /// Backed by the column spelled woro_chg_nnum_or_cust. The string must match the table's
        /// column name as it stands; a name with no matching column raises ArgumentException from
        /// the row indexer rather than falling back to false.
        /// </summary>
        public bool WORO_ChangeRegNum_or_Customer
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["woro_chg_nnum_or_cust"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["woro_chg_nnum_or_cust"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["woro_chg_nnum_or_cust"] = value;
                this.IsDirty = true;
            }
        } // WORO_ChangeRegNum_or_Customer

        /// <summary>
        /// Backed by wo_no_billing_info. The stored true or false is returned as is; this class
        /// never inverts or combines it with the other billing flags.
        /// </summary>
        public bool WO_Item_NoEditBillingInfo
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["wo_no_billing_info"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["wo_no_billing_info"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["wo_no_billing_info"] = value;
                this.IsDirty = true;
            }
        } // WO_Item_NoEditBillingInfo

        /// <summary>
        /// Reads override_billinginfoedit_quotes on its own. This class never combines it with
        /// wo_no_billing_info or ro_no_billing_info, so any precedence between this flag and those
        /// two is decided by the caller.
        /// </summary>
        public bool WORO_Item_AllowBillingInfoEdit_OnQuotes
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["override_billinginfoedit_quotes"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["override_billinginfoedit_quotes"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["override_billinginfoedit_quotes"] = value;
                this.IsDirty = true;
            }
        } // WORO_Item_AllowBillingInfoEdit_OnQuotes

        /// <summary>
        /// Backed by ro_no_billing_info, the counterpart of wo_no_billing_info. The two are
        /// separate columns and can hold different values for the same user.
        /// </summary>
        public bool RO_Item_NoEditBillingInfo
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["ro_no_billing_info"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["ro_no_billing_info"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["ro_no_billing_info"] = value;
                this.IsDirty = true;
            }
        } // RO_Item_NoEditBillingInfo

        #endregion
		#region Master Parts
		/// <summary>
		/// Backed by create_mp. This property and the three that follow (delete_mp, edit_mp,
		/// view_mp) are four separate columns; none checks the others, so create may be true while
		/// view is false.
		/// </summary>
		public bool Create_mp
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_mp"]);
				}
				catch (InvalidCastException)
				{
					// Null-cell fallback for create_mp: the cell is set to false in place, and
					// IsDirty is left unchanged.
					this.ds.Tables[0].Rows[0]["create_mp"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_mp"] = value;
				this.IsDirty = true;
			}
		} // Create_masterparts

		/// <summary>
		/// Backed by delete_mp and read independently of create_mp and edit_mp.
		/// </summary>
		public bool Delete_mp
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_mp"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["delete_mp"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["delete_mp"] = value;
				this.IsDirty = true;
			}
		} // Delete_mp

		/// <summary>
		/// Backed by edit_mp. The setter stores the bool as given, and the DataColumn's own type
		/// decides how it is held in the row.
		/// </summary>
		public bool Edit_mp
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_mp"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["edit_mp"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["edit_mp"] = value;
				this.IsDirty = true;
			}
		} // Edit_mp

		/// <summary>
		/// Backed by view_mp, the last of the four mp flags. As with the others, an empty table
		/// yields false and an assignment to it throws.
		/// </summary>
		public bool View_mp
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_mp"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["view_mp"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["view_mp"] = value;
				this.IsDirty = true;
			}
		} // View_mp
		#endregion
		#region Work Orders
		/// <summary>
		/// Backed by create_wo. The wo group is split across this region and later in the class
		/// (delete_wo, edit_wo, view_wo), but all of these read the same row 0.
		/// </summary>
		public bool Create_wo
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_wo"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_wo"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_wo"] = value;
				this.IsDirty = true;
			}
		} // Create_wo
        /// <summary>
        /// Backed by noprnt_lb_ifnotcompleted. It only stores the flag: nothing in this property
        /// checks any work-order completion state, so enforcing it falls to the caller.
        /// </summary>
        public bool WO_DoNotPrintLogBooksIfWONotCompleted
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["noprnt_lb_ifnotcompleted"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["noprnt_lb_ifnotcompleted"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["noprnt_lb_ifnotcompleted"] = value;
                this.IsDirty = true;
            }
        } // WO_DoNotPrintLogBooksIfWONotCompleted

		/// <summary>
		/// Backed by status_wo. The getter returns false on an empty table, so a user record with
		/// no row loaded is treated the same as one without this right.
		/// </summary>
		public bool Status_wo
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["status_wo"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["status_wo"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["status_wo"] = value;
				this.IsDirty = true;
			}
		} // Status_wo

        /// <summary>
        /// Backed by woro_edit_acct_invoice_num, which is separate from otc_edit_acct_invoice_num
        /// below. Granting one does not grant the other.
        /// </summary>
        public bool WORO_Edit_AccountingInvoiceNumber
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["woro_edit_acct_invoice_num"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["woro_edit_acct_invoice_num"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["woro_edit_acct_invoice_num"] = value;
                this.IsDirty = true;
            }
        } // WORO_Edit_AccountingInvoiceNumber

        /// <summary>
        /// Backed by otc_edit_acct_invoice_num. It follows the same guarded read and lock-checked
        /// write as its woro counterpart.
        /// </summary>
        public bool OTC_Edit_AccountingInvoiceNumber
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["otc_edit_acct_invoice_num"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["otc_edit_acct_invoice_num"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["otc_edit_acct_invoice_num"] = value;
                this.IsDirty = true;
            }
        } // OTC_Edit_AccountingInvoiceNumber

        #endregion
		#region Repair Orders
		/// <summary>
		/// Backed by create_ro. Its sibling flags status_ro, delete_ro, edit_ro and view_ro are all
		/// separate columns of the same row.
		/// </summary>
		public bool Create_ro
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_ro"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_ro"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_ro"] = value;
				this.IsDirty = true;
			}
		} // Create_ro

        /// <summary>
        /// Backed by status_ro. A FormatException from an unparseable string in this cell is not
        /// caught and reaches the caller.
        /// </summary>
        public bool Status_ro
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["status_ro"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["status_ro"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["status_ro"] = value;
                this.IsDirty = true;
            }
        } // Status_ro

		#endregion
		#region PO
		/// <summary>
		/// Backed by create_po. The other po flags (status_po, po_status_movedown, delete_po,
		/// edit_po, view_po) appear further down and read the same row.
		/// </summary>
		public bool Create_po
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_po"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_po"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_po"] = value;
				this.IsDirty = true;
			}
		} // Create_po
		#endregion
		#region Customers
		/// <summary>
		/// Backed by create_cust. Delete, edit and view rights for customers are the separate
		/// columns delete_cust, edit_cust and view_cust further down.
		/// </summary>
		public bool Create_cust
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_cust"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_cust"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_cust"] = value;
				this.IsDirty = true;
			}
		} // Create_cust
		#endregion
		#region Stock Items/Inventory
		/// <summary>
		/// Backed by create_sch. Its delete, edit and view counterparts appear in the second Stock
		/// Items/Inventory region below.
		/// </summary>
		public bool Create_sch
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_sch"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_sch"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_sch"] = value;
				this.IsDirty = true;
			}
		} // Create_sch
		#endregion
		#region Tools
		/// <summary>
		/// Backed by create_tools. The only other tools flag in this file is delete_tools at the
		/// end.
		/// </summary>
		public bool Create_Tools
		{
			get
			{
				try
				{
					if (this.ds.Tables[0].Rows.Count == 0)
						return false;
					else
						return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_tools"]);
				}
				catch (InvalidCastException)
				{
					this.ds.Tables[0].Rows[0]["create_tools"] = false;
					return false;
				}
			}
			set
			{
                if (this.IsLocked) throw new ApplicationException("ui100");
				this.ds.Tables[0].Rows[0]["create_tools"] = value;
				this.IsDirty = true;
			}
		} // Create_Tools
		#endregion
		#region Customer TOTALS
        /// <summary>
        /// Backed by create_otc. Together with the otc flags below (delete, edit, view, status and
        /// the two acc_otc_* columns), it forms a set of separate columns that no property here
        /// cross-checks.
        /// </summary>
        public bool Create_otc
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["create_otc"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["create_otc"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["create_otc"] = value;
                this.IsDirty = true;
            }
        } // Create_otc


        #endregion

        /// <summary>
        /// Backed by delete_ro. It sits outside any named region, but it behaves exactly like
        /// Create_ro and reads the same row 0.
        /// </summary>
        public bool Delete_ro
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_ro"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["delete_ro"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["delete_ro"] = value;
                this.IsDirty = true;
            }
        } // Delete_ro

        /// <summary>
        /// Backed by edit_ro, with no dependency on view_ro: each getter looks only at its own
        /// column.
        /// </summary>
        public bool Edit_ro
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_ro"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["edit_ro"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["edit_ro"] = value;
                this.IsDirty = true;
            }
        } // Edit_ro


        /// <summary>
        /// Backed by view_ro. With zero rows it returns false before indexing, and the setter of
        /// the same property would throw in that state.
        /// </summary>
        public bool View_ro
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_ro"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_ro"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_ro"] = value;
                this.IsDirty = true;
            }
        } // View_ro

        /// <summary>
        /// Backed by delete_wo, separate from create_wo and edit_wo, so granting delete does not
        /// imply the other two.
        /// </summary>
        public bool Delete_wo
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_wo"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["delete_wo"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["delete_wo"] = value;
                this.IsDirty = true;
            }
        } // Delete_wo

        /// <summary>
        /// Backed by edit_wo. A locked record rejects changes here with the same "ui100" exception
        /// as every other setter in this class.
        /// </summary>
        public bool Edit_wo
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_wo"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["edit_wo"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["edit_wo"] = value;
                this.IsDirty = true;
            }
        } // Edit_wo


        /// <summary>
        /// Backed by view_wo. An unreadable null cell is rewritten to false during the get, so
        /// merely reading this property can change the row's contents.
        /// </summary>
        public bool View_wo
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_wo"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_wo"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_wo"] = value;
                this.IsDirty = true;
            }
        } // View_wo

        /// <summary>
        /// Maps to acc_otc_no_reopen_processed, a column whose name differs from the property's.
        /// Searches by column name will not find this property under "Status".
        /// </summary>
        public bool Status_NoReopen_Processed
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["acc_otc_no_reopen_processed"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["acc_otc_no_reopen_processed"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["acc_otc_no_reopen_processed"] = value;
                this.IsDirty = true;
            }
        } // Status_NoReopen_Processed

        /// <summary>
        /// Maps to acc_otc_cannot_edit_review. As with every flag here, the fallback is false, so a
        /// missing row or null cell reports this restriction as off rather than on.
        /// </summary>
        public bool Status_CannotEditReviewStatus
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["acc_otc_cannot_edit_review"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["acc_otc_cannot_edit_review"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["acc_otc_cannot_edit_review"] = value;
                this.IsDirty = true;
            }
        } // Status_CannotEditReviewStatus

        /// <summary>
        /// Backed by delete_otc, independent of create_otc and edit_otc.
        /// </summary>
        public bool Delete_otc
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_otc"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["delete_otc"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["delete_otc"] = value;
                this.IsDirty = true;
            }
        } // Delete_otc

        /// <summary>
        /// Backed by edit_otc, which is separate from the acc_otc_* restriction flags above.
        /// Nothing here makes one override the other.
        /// </summary>
        public bool Edit_otc
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_otc"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["edit_otc"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["edit_otc"] = value;
                this.IsDirty = true;
            }
        } // Edit_otc

        /// <summary>
        /// Backed by view_otc. The same guarded read applies: false for an empty table, false with
        /// a write-back for a DBNull cell.
        /// </summary>
        public bool View_otc
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_otc"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_otc"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_otc"] = value;
                this.IsDirty = true;
            }
        } // View_otc


        /// <summary>
        /// Backed by status_otc. It is stored separately from status_wo, status_ro and status_po,
        /// and no property combines them.
        /// </summary>
        public bool Status_otc
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["status_otc"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["status_otc"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["status_otc"] = value;
                this.IsDirty = true;
            }
        } // Status_otc

        /// <summary>
        /// Backed by status_po, which is separate from po_status_movedown below. Both are plain
        /// stored flags.
        /// </summary>
        public bool Status_PO
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["status_po"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["status_po"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["status_po"] = value;
                this.IsDirty = true;
            }
        } // Status_PO


        /// <summary>
        /// This variable was implmented because the statuses in production were mismatched so the PO Status screen and Work Order Edit (to move from Stock to WOIP) was restrictive.
        /// This is not pretty but by implmenting this you can allow users to be in the PO Status Screen to move a PO Item DOWN the line of status but not UP. 
        /// This should be rarely used and I'm not totally sure this is rock solid solution.  But the issue is if the PO Item is processed in Maintenance then it will stay in Spares IP as the status
        /// will not allow changes.  With this variable you can choose to allow user to move the item up or down in the record though in order to do this you have to be in the PO Status window.  
        /// In some cases when you moved these items from StockIP to WOIP the status was just half-ass wrong and the item would be stuck.  
        /// </summary>
        public bool Status_PO_MoveDownOnly
        {
            // Reads po_status_movedown and nothing else. Whatever the summary above says, this
            // property applies no status ordering or movement rule; it only stores and returns the
            // flag.
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["po_status_movedown"]);
                }
                catch (InvalidCastException)
                {
                    // Null-cell fallback for po_status_movedown: it forces false, the same default
                    // as an empty table.
                    this.ds.Tables[0].Rows[0]["po_status_movedown"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["po_status_movedown"] = value;
                this.IsDirty = true;
            }
        } // Status_PO_MoveDownOnly


        #region PO
        /// <summary>
        /// Backed by delete_po. This second PO region holds the delete, edit and view po flags,
        /// while create_po is in the first.
        /// </summary>
        public bool Delete_po
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_po"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["delete_po"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["delete_po"] = value;
                this.IsDirty = true;
            }
        } // Delete_po

        /// <summary>
        /// Backed by edit_po. Assigning it on an empty table throws IndexOutOfRangeException,
        /// because only the getter guards the row count.
        /// </summary>
        public bool Edit_po
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_po"]);
                }
                catch (InvalidCastException)
                {
                    // A DBNull in edit_po is replaced with false here, without raising IsDirty.
                    this.ds.Tables[0].Rows[0]["edit_po"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["edit_po"] = value;
                this.IsDirty = true;
            }
        } // Edit_po


        /// <summary>
        /// Backed by view_po. It is read independently of edit_po and delete_po.
        /// </summary>
        public bool View_po
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_po"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_po"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_po"] = value;
                this.IsDirty = true;
            }
        } // View_po
        #endregion
        #region Stock Items/Inventory
        /// <summary>
        /// Backed by delete_sch. This is the second region named Stock Items/Inventory, continuing
        /// the create_sch flag above.
        /// </summary>
        public bool Delete_sch
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_sch"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["delete_sch"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["delete_sch"] = value;
                this.IsDirty = true;
            }
        } // Delete_sch

        /// <summary>
        /// Backed by edit_sch. It follows the same shape: zero rows gives false, a null cell gives
        /// false with a write-back, and the setter checks the lock before writing.
        /// </summary>
        public bool Edit_sch
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_sch"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["edit_sch"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["edit_sch"] = value;
                this.IsDirty = true;
            }
        } // Edit_sch


        /// <summary>
        /// Backed by view_sch. As with the other view flags, nothing ties it to the matching edit
        /// or delete column.
        /// </summary>
        public bool View_sch
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_sch"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_sch"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_sch"] = value;
                this.IsDirty = true;
            }
        } // View_sch
        #endregion
        #region Customers
        /// <summary>
        /// Backed by delete_cust, read on its own and separate from create_cust.
        /// </summary>
        public bool Delete_cust
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_cust"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["delete_cust"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["delete_cust"] = value;
                this.IsDirty = true;
            }
        } // Delete_cust

        /// <summary>
        /// Backed by edit_cust. Setting it marks the record dirty even when the value is unchanged.
        /// </summary>
        public bool Edit_cust
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["edit_cust"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["edit_cust"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["edit_cust"] = value;
                this.IsDirty = true;
            }
        } // Edit_cust


        /// <summary>
        /// Backed by view_cust, the last of the customer flags. An empty table yields false.
        /// </summary>
        public bool View_cust
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["view_cust"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["view_cust"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["view_cust"] = value;
                this.IsDirty = true;
            }
        } // View_cust
        #endregion
        #region Tools
        /// <summary>
        /// Backed by delete_tools. Together with create_tools, these are the only two tools flags
        /// in this file; there are no edit or view columns for tools here.
        /// </summary>
        public bool Delete_Tools
        {
            get
            {
                try
                {
                    if (this.ds.Tables[0].Rows.Count == 0)
                        return false;
                    else
                        return System.Convert.ToBoolean(this.ds.Tables[0].Rows[0]["delete_tools"]);
                }
                catch (InvalidCastException)
                {
                    this.ds.Tables[0].Rows[0]["delete_tools"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked) throw new ApplicationException("ui100");
                this.ds.Tables[0].Rows[0]["delete_tools"] = value;
                this.IsDirty = true;
            }
        } // Delete_Tools
		#endregion

		#endregion
	}
}
