/*
 * Names where a core goes: work order, repair order, OTC invoice or stock.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Cores
{
    public enum CoreDestination { WorkOrder, RepairOrder, OTCInvoice, Stock };
}
