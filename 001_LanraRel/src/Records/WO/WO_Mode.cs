namespace LanraRel.Records.WO
{
	/// <summary>
	/// Which kind of order a deleted-parts history row belongs to.
	/// </summary>
	public enum WO_Mode
	{
		WorkOrder = 1,
	}
}
