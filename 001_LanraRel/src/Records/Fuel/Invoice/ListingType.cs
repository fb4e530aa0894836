/*
 * Invoice listing filters; All is first, so it is the default 0.
 */
using System;

namespace LanraRel.Records.Fuel.Invoice
{
    public enum ListingType { All, OpenOnly,AllOpenOnly,Void,Completed}
}
