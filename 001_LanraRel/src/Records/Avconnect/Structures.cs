/*
 * Two value types hold results: AVC_AircraftInfo pairs aircraft identity and a subscriber flag
 * with error text, and AVC_InvoiceOrLB pairs a loaded DataSet with file path, name, error text,
 * flags and ID.
 */
using System.Data;

namespace LanraRel.Records.Avconnect
{
    public struct AVC_AircraftInfo
    {
        public int ID;
        public string MakeModel;
        public string Serial;
        public string TailNumber;
        public bool IsSubscriber;
        public string Error;
    }

    public struct AVC_InvoiceOrLB
    {
        public DataSet ds;
        public string file_FullPath;
        public string file_JustName;
        public string file_Error;
        public bool hasData;
        public string descriptor;
        public bool isLogBook;
        public int fileID;
    }
}
