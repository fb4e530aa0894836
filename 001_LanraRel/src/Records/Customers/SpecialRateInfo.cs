/*
 * A use flag with its rate; a default value has Use false and Rate 0.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Customers
{
    public struct SpecialRateInfo
    {
        public bool Use;
        public double Rate;
    }
}
