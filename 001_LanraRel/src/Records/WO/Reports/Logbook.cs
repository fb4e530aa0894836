/*
 * Holds logbook printing options: a footer choice that defaults to None, and four float margins
 * stored with a flag that says whether custom margins are used.
 */
namespace LanraRel.Records.WO.Reports
{
    public enum LogBookFooterOptions
    {
        None,
        RepairStation,
        A_n_P_Number,
        IA_Number,
        AirCarrier,
        Custom
    }

    public struct LogBookCustomMargins
    {
        public bool CustomMargins_Use;
        public float CustomMargins_Left;
        public float CustomMargins_Right;
        public float CustomMargins_Top;
        public float CustomMargins_Bottom;
    }
};
