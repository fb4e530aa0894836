/*
 * Maps between Warranty_PartPriceScheme values and the text stored in the part_price_scheme
 * column, for the Part_Pricing_Scheme property.
 */
using System.Data.SqlClient;
using LanraRel.Records;
using CalvaTia.Data;

namespace LanraRel.Records.WO
{
public partial class Warranty_ForWO : EBisGeneral_Record
{
    public string PartPriceScheme_ConvertToStr(Warranty_PartPriceScheme enumW)
    {
      switch(enumW)
      {
       case Warranty_PartPriceScheme.Cost       : 
           return "Part Cost";
       case Warranty_PartPriceScheme.Percent_OverCost : 
           return "Part % Over Cost";
       case Warranty_PartPriceScheme.PartsExchange		   : 
           return "Parts Exchange";
       // Any other enum value, RegularPricing included, stores "Regular Part Pricing".
       default : //regular pricing
           return "Regular Part Pricing";
      }
    }
    public Warranty_PartPriceScheme PartPriceScheme_ConvertToEnum(string str)
    {
      switch(str)
      {
       case "Part Cost"       : 
           return Warranty_PartPriceScheme.Cost;
       case "Part % Over Cost" : 
           return Warranty_PartPriceScheme.Percent_OverCost;
       case "Parts Exchange"		   : 
           return Warranty_PartPriceScheme.PartsExchange;
       // Blank or unknown text, including "Regular Part Pricing", maps to RegularPricing.
       default : //regular pricing
           return Warranty_PartPriceScheme.RegularPricing;
      }
    }
}
}
