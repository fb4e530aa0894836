namespace LanraRel.Records.PO
{
	/// <summary>
	/// The file formats PO_Totals_Multiple.Export_POTotals is asked for: XML writes the table in a
	/// DataSet named EBis3, CSV writes it with a header row, Quickbooks is refused.
	/// </summary>
	public enum ExportFormats
	{
		XML,
		CSV,
		Quickbooks
	}
}
