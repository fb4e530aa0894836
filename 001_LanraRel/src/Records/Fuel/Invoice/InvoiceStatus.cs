/*
 * Invoice states numbered 10 to 30 with gaps, so the default 0 matches none.
 */
using System;

namespace LanraRel.Records.Fuel.Invoice
{
    public enum InvoiceStatus {Open=10,Review=11,Billing=12,Completed=20,Void=30};
}
