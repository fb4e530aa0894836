namespace CalvaTia.Records
{
	public delegate void GeneralDelegate();
	public delegate void GeneralDelegate_Int(int val);
	public delegate void GeneralDelegate_String(string val);
	public delegate void GeneralDelegate_Boolean(bool val);

	/// <summary>
	/// How a navigation field is compared: String values are quoted, Int values are not.
	/// </summary>
	public enum NavigationFieldType { String, Int }

	/// <summary>
	/// The numbers are those that Get_ForNavigation_FinalSQLStatement(int) takes.
	/// </summary>
	public enum NavigationDirection { MoveFirst = 1, MovePrevious = 2, MoveNext = 3, MoveLast = 4 }

	public enum TypeOfSave { Update, Insert, Delete }
}
