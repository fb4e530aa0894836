/*
 * Holds one pre-order line: the OrderFrom contact, the part with its retail price and quantity,
 * the destination and the logged time. In a default instance LoadedRecord is false, IDs are zero
 * and strings are null.
 */
using System;

namespace LanraRel.Records.MasterParts.PartStore
{
   public struct PreOrder_PartInfo
    {
        public bool LoadedRecord;
        public string OrderFrom;
        public string OrderFrom_PhoneNumber;
        public long OrderFrom_ID;
        public long ID_Main;
        public long ID_Part;
        public string PartNumber;
        public string Description;
        public double Retail;
        public double Qty;
        public string Destination;
        public string Destination_Number;
        public int Destination_Item;
        public DateTime Date_Logged;
    }
}
