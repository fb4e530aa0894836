/*
 * Holds report criteria for technician experience: text filters, a date range as strings, and
 * export flags. CorrectiveActions is an untyped ArrayList, so its items come back as object and
 * need casting.
 */
using System.Collections;

namespace LanraRel.Records.WO.Reports
{
  public struct TechnicianExperience
    {
        public string Technician;
        public string WorkOrder;
        public string Category;
        public string ATACode;
        public string Date_From;
        public string Date_To;
        public string Make;
        public string Model;
        public System.Collections.ArrayList CorrectiveActions;
        public bool Export;
        public bool Continue;
        public string FilterList;
        public string CorrectiveActions_OnePerLine;

    }
}
