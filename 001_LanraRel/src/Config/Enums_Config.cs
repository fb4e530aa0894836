/*
 * Declares configuration option sets for logos, reminders, work-order numbering, label sizes and
 * next-number checks; all number from zero except SystemReminder, whose single member is 1.
 */
namespace LanraRel.Config
{
    public enum Logo_Alignment { TopLeft, TopRight, Center, BottomLeft, BottomRight };
    public enum Logo_Sizing { ScaletoFit, Stretch, Clip };
    public enum Logo_Type { LongLogo, SquareLogo, None, SuperLong };
    public enum SystemReminder { DBLogFileSize = 1 };
    public enum WorkOrderNumberScheme { MonthAndYear, StandardNumber, CustomNumber };
    public enum ZebraLabel_WhichOne { Zebra_1x2, Zebra_2x3, Zebra_2p25x4 };
    public enum enumValidateNextNum { WorkOrder, RepairOrder, PO_Parts, PO_Service, OTC, Fuel };
}
