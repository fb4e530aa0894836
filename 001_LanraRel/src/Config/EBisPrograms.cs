namespace LanraRel.Config
{
	/// <summary>
	/// The program number stamped in a record's last program field when it is saved; other
	/// records write the same 1 as a plain int.
	/// </summary>
	public enum EBisPrograms
	{
		ProgramEBis = 1
	}
}
