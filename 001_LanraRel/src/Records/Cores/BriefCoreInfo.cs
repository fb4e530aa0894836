/*
 * Summarizes one core record; a default value has Exists false, Core_ID 0 and null strings.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Cores
{
    public struct BriefCoreInfo
    {
        public bool Exists;
        public long Core_ID;
        public string PartNumber;
        public string Status;
        public double Qty;
        public string CustomerName;
    }
}
