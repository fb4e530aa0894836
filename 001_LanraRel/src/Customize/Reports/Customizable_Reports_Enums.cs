/*
 * Lists report filter kinds and one special vendor date-range filter.
 */
using System;

namespace LanraRel.Customize.Reports
{
    public enum FilterTypes { Text, Number, Date, Boolean, None, Calculation, EBis_Calculation }
    public enum SpecialFilters { Vendors_AmountSpentDateRange }
}
