namespace LanraRel.Security
{
	/// <summary>
	/// The event numbers that Security_Base.LogDatabaseTransaction writes to the integration log,
	/// the same numbers other records pass as plain ints: 1 add, 2 delete, 3 update, 4 open.
	/// </summary>
	public enum ActionTaken
	{
		Add = 1,
		Delete = 2,
		Modify = 3,
		View = 4
	}
}
