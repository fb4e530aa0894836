using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;
using LanraRel.Records.Customers;
using LanraRel.Security;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// Movement numbers Estimate.Navigate_Item takes (the same numbers as NavigationDirection).
	/// </summary>
	public class NavigateMovement
	{
		public const int MoveFirst = 1;
		public const int MovePrevious = 2;
		public const int MoveNext = 3;
		public const int MoveLast = 4;
	}

	/// <summary>
	/// The part of the work order item (WO_Estimate row) that the other pieces share: its state,
	/// events, constructor, loading and security set-up.
	/// </summary>
	public partial class Estimate : EBisGeneral_Record
	{
		#region Events
		public event InsertedRecord Event_RecordSuccessfullyInserted;
		public event UpdatedRecord Event_RecordSuccessfullySaved;
		public event DeletedItemNumber Event_RecordSuccessfullyDeleted;
		/// <summary>
		/// Raised before each save; a handler may set bCancelSave (and bCancelSaveButKeepDirty).
		/// </summary>
		public event GeneralDelegate Event_OnBeforeSave;
		/// <summary>
		/// A text column was null, so the save stopped (bStopLoad, bStopDueToTextNulls are set).
		/// </summary>
		public event GeneralDelegate Event_RecordHasTextNulls;
		public event GeneralDelegate Event_GroupNameHasChanged;
		public event GeneralDelegate Event_ChargeToHasChanged;
		public event GeneralDelegate Event_CurrencyForItemChanged;
		public event GeneralDelegate Event_CurrencyForItemChangedFinished;
		public event GeneralDelegate Event_Categories_RatesResultFound;

		private GeneralDelegate Changed_WarrantyInfo_Event;
		/// <summary>
		/// The warranty of the item was set; the items after it may need updating.
		/// </summary>
		public event GeneralDelegate Changed_WarrantyInfo { add { Changed_WarrantyInfo_Event += value; } remove { Changed_WarrantyInfo_Event -= value; } }

		private GeneralDelegate Changed_OwnerAuthorizationToNo_Event;
		/// <summary>
		/// Owner authorization was set to "No" and the item was marked rejected.
		/// </summary>
		public event GeneralDelegate Changed_OwnerAuthorizationToNo { add { Changed_OwnerAuthorizationToNo_Event += value; } remove { Changed_OwnerAuthorizationToNo_Event -= value; } }

		private GeneralDelegate Changed_FlatRateQty_Event;
		/// <summary>
		/// The flat rate quantity was set to 1 when the billing method became "Flat".
		/// </summary>
		public event GeneralDelegate Changed_FlatRateQty { add { Changed_FlatRateQty_Event += value; } remove { Changed_FlatRateQty_Event -= value; } }

		private GeneralDelegate Added_SignoffItems_Event;
		/// <summary>
		/// The sign-off rows of the item were added.
		/// </summary>
		public event GeneralDelegate Added_SignoffItems { add { Added_SignoffItems_Event += value; } remove { Added_SignoffItems_Event -= value; } }

		private ADImport_Finished AD_ImportFinished_Event;
		public event ADImport_Finished AD_ImportFinished { add { AD_ImportFinished_Event += value; } remove { AD_ImportFinished_Event -= value; } }

		private GeneralImportExport AD_ImportStarted_Event;
		public event GeneralImportExport AD_ImportStarted { add { AD_ImportStarted_Event += value; } remove { AD_ImportStarted_Event -= value; } }

		private ADImport_Update AD_ImportUpdate_Event;
		public event ADImport_Update AD_ImportUpdate { add { AD_ImportUpdate_Event += value; } remove { AD_ImportUpdate_Event -= value; } }

		private UpdatedImportStatus Import_StatusChanged_Event;
		/// <summary>
		/// Progress text of the CAMP and AvConnect imports; "" when done.
		/// </summary>
		public event UpdatedImportStatus Import_StatusChanged { add { Import_StatusChanged_Event += value; } remove { Import_StatusChanged_Event -= value; } }

		private UpdatedSpecialRateForItem Updated_SpecialRateForItem_Event;
		public event UpdatedSpecialRateForItem Updated_SpecialRateForItem { add { Updated_SpecialRateForItem_Event += value; } remove { Updated_SpecialRateForItem_Event -= value; } }
		#endregion

		#region State
		private string tblName;
		private string strUserName;
		private string strLocID = "";
		private Security_Base objSec;

		private long lngLoadedWOID;
		private string strLoadedRegNum = "";
		private bool bIsRO;
		private bool bItemIsLocked;
		private bool bWO_IsLocked;
		private bool IsDirty_ChangedStatusToFinished;

		/// <summary>
		/// Set by a handler of Event_OnBeforeSave to stop the save; bCancelSaveButKeepDirty keeps
		/// the edits pending.
		/// </summary>
		public bool bCancelSave;
		public bool bCancelSaveButKeepDirty;
		/// <summary>
		/// Suppresses Event_OnBeforeSave for the next save only.
		/// </summary>
		public bool bNoFireBeforeSave;
		/// <summary>
		/// Set when a save stopped because of null text columns.
		/// </summary>
		public bool bStopLoad;
		public bool bStopDueToTextNulls;

		// user rights and options, read at construction and when the security object is set
		private bool bGet_EditNonVitalInfoIfInspected;
		private bool bGet_NoEditBilling;
		private bool bGet_AllowBillingInfoEdit_Quotes;
		private bool bCanEditOwner;
		private bool bLogBigTextChanges;
		private bool bOnlyLogInYesItems;
		private bool bUseContractRates;
		private bool bUseDepartRates;
		private string defDepartment;
		private string defRejectCategory;
		private string defAutoRejectText;

		// values as loaded (or last saved), compared by SaveInfo and the setters
		private string strPrevWarranty = "";
		private bool strPrevWarrantyUse;
		private string strPrevGrouping = "";
		private string strPrevOwnerAuth = "";
		private string strPrevLKit = "";
		private string strPrevBillToCustomer = "";
		private string strLoadedNotes = "";
		private string strLoadedItemStatus = "";
		private string strLoadedDiscrep = "";
		private string strLoadedCAction = "";
		private int intPrevItem;
		private int intItemNumBeforeDelete;
		private int intADFirstCreatedItem;
		#endregion

		/// <summary>
		/// The security section (work order or repair order) is set on the first load or add, from
		/// the item's work order; a load that finds nothing sets the work order section.
		/// </summary>
		public Estimate(string ConnectionString, string UserName)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			tblName = "WO_Estimate";
			strUserName = UserName;
			Set_UserID(UserName);

			defDepartment = LanraRel.Config.Options_All.DefaultDepartmentForWORO(ConnectionString);
			string[] rejected = LanraRel.Config.Options_All.GetRejectedInfo(ConnectionString);
			defRejectCategory = rejected[0];
			defAutoRejectText = rejected[1];
			bLogBigTextChanges = LanraRel.Config.Options_All.WO__TrackDiscrepCactionChanges(ConnectionString);
			bOnlyLogInYesItems = LanraRel.Config.Users.WO__OnlyLogInToYesItems(ConnectionString, UserName);
			bGet_AllowBillingInfoEdit_Quotes = LanraRel.Config.Users.WORO__Item_AllowBillingInfoEdit_OnQuotes(ConnectionString, UserName);

			this.ReloadInfo_ForForceSave += new GeneralDelegate(this.ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(this.SaveInfo);
		}

		private void ReloadInfoForForceSave()
		{
			this.Load(this.PrimaryKey);
		}

		/// <summary>
		/// After this the object cannot be loaded or saved again.
		/// </summary>
		public void DisposeEverything()
		{
			tblName = null;
			strUserName = null;
			strLocID = null;
			strLoadedRegNum = null;
			if (objSec != null)
			{
				objSec.DisposeEverything();
				objSec = null;
			}
			this.Dispose_Everything();
		}

		/// <summary>
		/// Chooses the work order or repair order section, and reads the user's rights that
		/// depend on it.
		/// </summary>
		public void SetSecurityObject(bool IsRepairOrder)
		{
			bIsRO = IsRepairOrder;
			if (objSec != null)
				objSec.DisposeEverything();
			objSec = new Security_Base(dbString, strUserName,
				IsRepairOrder ? EBis_Sections.RepairOrder_General : EBis_Sections.WorkOrder_General);

			LanraRel.Config.Users user = new LanraRel.Config.Users(dbString, strUserName);
			user.Load(strUserName);
			if (IsRepairOrder)
			{
				bGet_EditNonVitalInfoIfInspected = user.RO_General_EditIfInspected_NonVitalInfo;
				bGet_NoEditBilling = user.RO_Item_NoEditBillingInfo;
			}
			else
			{
				bGet_EditNonVitalInfoIfInspected = user.WO_General_EditIfInspected_NonVitalInfo;
				bGet_NoEditBilling = user.WO_Item_NoEditBillingInfo;
			}
			user.DisposeEverything();

			bCanEditOwner = LanraRel.Config.Users.CanUserEditOwnerAuth_WORO(dbString, strUserName, IsRepairOrder);
		}

		public void Load(long WO_Estimate_ID)
		{
			LoadInfo(WO_Estimate_ID, 0, 0, false);
		}

		/// <summary>
		/// Loads the item with this item number on the work order.
		/// </summary>
		public void Load(long WO_Overview_ID, int ItemNumber)
		{
			LoadInfo(GetEstimateID_FromItemNumber(dbString, WO_Overview_ID, ItemNumber), 0, 0, false);
		}

		/// <summary>
		/// Loads by id. With CreateRecord a new item is added at the end of work order
		/// WO_Overview_ID and inserted at once (ItemNumber is not read; AddNewItem passes 0).
		/// Pending edits of the item loaded before are saved first.
		/// </summary>
		private void LoadInfo(long WO_Estimate_ID, long WO_Overview_ID, int ItemNumber, bool CreateRecord)
		{
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();

			if (da == null)
				da = new SqlDataAdapter("", dbString);
			da.SelectCommand.CommandType = CommandType.Text;
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.CommandText = "SELECT * FROM WO_Estimate WHERE id = @id";
			da.SelectCommand.Parameters.Add("@id", SqlDbType.BigInt).Value = CreateRecord ? 0 : WO_Estimate_ID;

			da.Fill(ds);
			IsLoaded = true;

			if (ds.Tables[0].Rows.Count == 0 && CreateRecord)
			{
				SetFieldtoBlank sfb = new SetFieldtoBlank();
				DataRow dr = ds.Tables[0].NewRow();
				for (int i = 1; i < ds.Tables[0].Columns.Count; i++)
				{
					sfb.SetField(ds, dr, i);
				}
				string locID = Overview.GetLocationID(dbString, WO_Overview_ID);
				bool isRO = Overview.IsRepairOrder(dbString, WO_Overview_ID);

				dr["fid"] = WO_Overview_ID;
				dr["item_num"] = GetNextItemNumber(dbString, WO_Overview_ID);
				dr["item_status"] = "Open";
				dr["billing_method"] = "Hourly";
				dr["depart"] = defDepartment;
				dr["owner_auth"] = LanraRel.Config.Options.WO__ItemAuthorizationDefaultsToYes(dbString, locID, lngUserID, isRO) ? "Yes" : "Open";
				ds.Tables[0].Rows.Add(dr);

				lngLoadedWOID = WO_Overview_ID;
				strPrevGrouping = strPrevWarranty = "";
				strPrevWarrantyUse = false;
				intPrevItem = 0;
				IsDirty = true;
				WillInsert = true;
				bNoFireBeforeSave = true;
				SaveInfo();

				FoundRecord = true;
				DidAdd = true;
			}
			else
			{
				FoundRecord = ds.Tables[0].Rows.Count != 0;
			}
			IsDirty = false;

			if (FoundRecord)
			{
				lngLoadedWOID = ForeignID;
				if (objSec == null || bIsRO != Overview.IsRepairOrder(dbString, lngLoadedWOID))
					SetSecurityObject(Overview.IsRepairOrder(dbString, lngLoadedWOID));
				strLocID = Overview.GetLocationID(dbString, lngLoadedWOID);
				strLoadedRegNum = bIsRO ? "" : Overview.GetRegistrationNumber(dbString, lngLoadedWOID);
				bUseDepartRates = LanraRel.Config.Options.WO_Departments_UseRateHr(dbString, strLocID);
				bUseContractRates = strLoadedRegNum != "" && Aircraft_Contracts.ListDepartments_ForAircraft(dbString, AccessSP.Manual_Query_Int64(dbString,
					"SELECT id FROM Aircraft WHERE nnumber = @nnumber", Aircraft.RegNumberCommand(strLoadedRegNum))).Rows.Count != 0;

				UpdateIfItemLocked();

				if (!TurnOffIntegrationLogging)
				{
					objSec.LogDatabaseTransaction("wo_estimate", PrimaryKey.ToString(), "", "", "", "", "",
						(int)(DidAdd ? ActionTaken.Add : ActionTaken.View), "");
				}
			}
			else
			{
				lngLoadedWOID = 0;
				if (objSec == null)
					SetSecurityObject(false);
				strLoadedRegNum = "";
				bItemIsLocked = false;
				bWO_IsLocked = false;
			}

			strPrevWarranty = Warranty;
			strPrevWarrantyUse = Warranty_Use;
			strPrevGrouping = Grouping;
			strPrevOwnerAuth = OwnerAuthorization;
			strPrevLKit = LaborKit_Name;
			strLoadedNotes = Notes;
			strLoadedDiscrep = Discrepancy;
			strLoadedCAction = CorrectiveAction;
			strLoadedItemStatus = ItemStatus;
			intPrevItem = ItemNumber;
			IsDirty_ChangedStatusToFinished = false;
			loadedValue = PrimaryKey;
		}
	}
}
