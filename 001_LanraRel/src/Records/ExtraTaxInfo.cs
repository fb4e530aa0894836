/*
 * Describes one extra tax: its name, a flag per charge kind it covers, an always-tax flag, and a
 * percentage with minimum and maximum amounts.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records
{
    public struct ExtraTaxInfo
    {
        public string NameOfTax;
        public bool Labor;
        public bool Labor_OSR;
        public bool Parts;
        public bool Parts_OSR;
        public bool ShipOut;
        public bool ShipIn;
        public bool EPACharges;
        public bool OilAnalysis;
        public bool PilotServices;
        public bool ShopSupplies;
        public bool MiscCharges;
        public bool Fuel;
        public bool TireDisposal;
        public bool AlwaysTax;

        /// <summary>
        /// The rate and its amount bounds are doubles, 0 by default.
        /// </summary>
        public double Percentage;
        public double MinAmount;
        public double MaxAmount;
    }
}
