namespace LanraRel.Records.Cores
{
	/// <summary>
	/// The event codes Cores passes, as plain ints, to Security_Base.LogDatabaseTransaction:
	/// 1 after an add, 2 on delete, 3 on save, 4 on a plain load.
	/// </summary>
	public class DatabaseTransactionType
	{
		public const int Add = 1;
		public const int Del = 2;
		public const int Edit = 3;
		public const int View = 4;
	}
}
