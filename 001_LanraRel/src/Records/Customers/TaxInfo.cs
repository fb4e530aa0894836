/*
 * Customer tax flag plus a county name and whether that county always applies.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Customers
{
    public struct TaxInfo
    {
        public bool IsTaxable;
        public string County;
        public bool CountyAlwaysUse;

    }
}
