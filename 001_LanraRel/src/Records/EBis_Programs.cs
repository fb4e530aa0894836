namespace LanraRel.Records
{
    /// <summary>
    /// The event numbers that Security_Base.LogDatabaseTransaction writes to the integration log,
    /// the same numbers the other records pass as plain ints: 1 add, 2 delete, 3 update, 4 open.
    /// </summary>
    public static class EBis_Table_Transaction
    {
        public const int AddRecord = 1;
        public const int DeleteRecord = 2;
        public const int UpdateRecord = 3;
        public const int OpenRecord = 4;
    }

    /// <summary>
    /// The program number stamped in last_program when a record is saved; the other records
    /// write the same 1 as a plain int.
    /// </summary>
    public static class EBis_Programs
    {
        public const int EBis = 1;
    }
}
