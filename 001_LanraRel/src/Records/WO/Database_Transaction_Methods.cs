namespace LanraRel.Records.WO
{
	/// <summary>
	/// The event codes Security_Base.LogDatabaseTransaction takes: 1 create, 2 delete, 3 edit,
	/// 4 view (a load).
	/// </summary>
	public enum Database_Transaction_Methods
	{
		Insert = 1,
		Delete = 2,
		Update = 3,
		Load = 4,
	}
}
