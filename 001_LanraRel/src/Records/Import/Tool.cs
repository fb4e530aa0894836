/*
 * Holds one imported tool: identity, location, calibration, due and label dates, certification,
 * maker, vendor, schedule, status and purchase date.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct Tool
    {
        public string ToolName;
        public string Description;
        public string Model;
        public string Serial;
        public string Location;
        
        /// <summary>
        /// All dates here are strings, not DateTime, as is the calibration schedule.
        /// </summary>
        public string Calibration_Date;
        public string Due_Date;
        public string Label_Date;

        public string Certification_Type;
        public string Notes;
        public string Manufacturer;
        public string Vendor;

        public string Calibration_Schedule;

        public string Calibration_Status;
        
        public string LocationID;

        public string PurchaseDate;
        public string GeneralLocation;
    }
}
