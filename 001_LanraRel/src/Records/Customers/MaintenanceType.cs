/*
 * Aircraft class choices from Single to Helicopter; Single, value 0, is the default.
 */
using System;

namespace LanraRel.Records.Customers
{
    public enum MaintenanceType
    {
        Single, Twin, Turbine, Jet, Helicopter
    }
}
