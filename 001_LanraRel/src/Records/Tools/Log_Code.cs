namespace LanraRel.Records.Tools
{
	/// <summary>
	/// The event code Tool passes to Security_Base.LogDatabaseTransaction: 1 after an add,
	/// 2 on delete, 3 on save, 4 on a plain load.
	/// </summary>
	public enum Log_Code
	{
		Added = 1,
		Deleted = 2,
		Edited = 3,
		Viewed = 4
	}
}
