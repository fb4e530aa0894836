namespace LanraRel.Records
{

    /// <summary>
    /// RecordDeletedID comes with the success flag.
    /// </summary>
    public delegate void DidDeleteRecord(bool val, long RecordDeletedID);
    public delegate void InsertedRecord(long id);
    public delegate void InsertedRecord_String(string val); //main use for Vendor name, Customer name, Part Number
    public delegate void UpdatedRecord(long id);
    public delegate void UpdatedRecord_String(string val); //main use for Vendor name, Customer name
    public delegate void DeletedRecord(long id);
    public delegate void DeletedRecord_String(string val); //main use for Vendor name, Customer name
    public delegate void NavigateToRecord(long id);
    public delegate void LoadedRecord( );
    public delegate void DidInsertRecord(bool val);
    public delegate void DidAddRecord(bool val);
    public delegate void DidSaveRecord(bool val);


    
    /// <summary>
    /// Raised with the new state.
    /// </summary>
    public delegate void IsDirtyChanged(bool val);
    public delegate void IsLockedChanged(bool val);


}
