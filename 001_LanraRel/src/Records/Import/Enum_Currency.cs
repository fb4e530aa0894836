/*
 * Progress callback with status text, current record and total records.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public delegate void dlgUpdateStatus(string Info, int OnRecord, int TotalRecords);
}
