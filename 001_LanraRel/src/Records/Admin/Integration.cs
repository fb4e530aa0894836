namespace LanraRel.Records.Admin
{
	/// <summary>
	/// Event numbers (what_event) that the admin clean-ups write to the integration log.
	/// 1 to 5 are the record events (create, delete, edit, view, print) of Security_Base.
	/// </summary>
	public enum Integration
	{
		MParts_UsageHistoryCleared = 10,
		MParts_InventoryCleared = 11,
		MParts_MasterParts_SupplierCleared = 12,
		MParts_MasterPartsDeleted = 13
	}

	/// <summary>
	/// Integration log event numbers for the accounting (QuickBooks) link.
	/// </summary>
	public enum QB_Integration_Keys
	{
		QBooks_Duplicated_Masters_Deleted = 20
	}
}
