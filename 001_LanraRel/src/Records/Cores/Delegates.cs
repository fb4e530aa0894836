/*
 * Callback shape that hands a listener the new core status text.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Cores
{
        public delegate void ChangedCoreStatus(string NewStatus);
}
