/*
 * Stock adjustment report span: one day, all, or a range.
 */
using System;


namespace LanraRel.Records.MasterParts
{
    public enum Enum_StockAdjustReport { Day, All, Range };
}
