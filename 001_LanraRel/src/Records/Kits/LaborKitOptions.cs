namespace LanraRel.Records.Kits
{
	/// <summary>
	/// How a labor kit shows on estimates and invoices (stored in display_option): 0 follows the
	/// preferences, 1 combines the kit's items into one, 2 shows every item.
	/// </summary>
	public enum LaborKitOptions
	{
		USE_PREFERENCES = 0,
		COMBINE_ALL_ITEMS_INTO_ONE = 1,
		SHOW_ALL_ITEMS_NO_MATTER_WHAT = 2,
	}
}
