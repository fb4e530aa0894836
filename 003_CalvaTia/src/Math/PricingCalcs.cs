/*
 * Pricing formulas for markup, dealer price and discounted retail, each a static method that takes
 * plain numbers and returns a double with no shared state. Percentages are fractions, so 0.25
 * means 25%. DoNotUseMarkup switches between a markup over cost and a margin taken from retail.
 */
using System;

namespace CalvaTia.Math
{
    public class PricingCalcs
    {
        public PricingCalcs()
        {
        }

        public static double GetMarkup(bool DoNotUseMarkup, double GeneralCost, double ManualRetail)
        {
            double insideGetMarkup = 0;

            // A zero cost or retail returns 0 before either division can run.
            if (GeneralCost == 0 || ManualRetail == 0)
            {
                insideGetMarkup = 0;
            }
            else if (DoNotUseMarkup)
            {
                // Markup over cost: cost 80 and retail 100 give 100/80 - 1 = 0.25.
                insideGetMarkup = ((ManualRetail / GeneralCost) - 1);
            }
            else
            {
                // Margin on retail: cost 80 and retail 100 give 1 - 80/100 = 0.2.
                insideGetMarkup = (1 - (GeneralCost / ManualRetail));
            }

            return insideGetMarkup;
        }

        public static double GetDealerPrice(bool DoNotUseMarkup, bool DealerPriceIsOverCost, double GeneralCost, double ManualRetail, double DealerPercent)
        {
            double insideGetDealerPrice = 0;

            if (DealerPercent == 0)
            { //0 percent thus 0
                insideGetDealerPrice = 0;
            }
            else if (DealerPriceIsOverCost)
            {
                if (DoNotUseMarkup)
                {
                    // Cost 80 at 0.25 gives 80 * 1.25 = 100.
                    insideGetDealerPrice = GeneralCost * (1 + DealerPercent);
                }
                else
                {//ERROR IF 100 PERCENT  THEN DEVIDE BY 0
                    if (DealerPercent == 1)
                    {
                        insideGetDealerPrice = 0;
                    }
                    else
                    {
                        // Reverses a margin: cost 80 at 0.2 gives 80 / 0.8 = 100.
                        insideGetDealerPrice = GeneralCost / (1 - DealerPercent);
                    }

                }
            }
            else
            {
                // Discount off retail: retail 100 at 0.1 gives 90.
                insideGetDealerPrice = (ManualRetail - (DealerPercent * ManualRetail));
            }

            // Zero from any branch, including a zero percent or a percent of exactly 1, falls back
            // to the manual retail price.
            if (insideGetDealerPrice == 0)
            {
                return ManualRetail;
            }
            else
            {
                return insideGetDealerPrice;
            }
        }

        /// <summary>
        /// Rounds an amount to cents with halves going up (away from zero), not to the even cent:
        /// 2.345 gives 2.35. Goes through decimal so a double such as 2.345 is not read as 2.3449999.
        /// </summary>
        public static double RoundAvoidingBankersCrap(double Value)
        {
            return (double)System.Math.Round((decimal)Value, 2, MidpointRounding.AwayFromZero);
        }

        public static double RetailAfterDiscountOff(double RetailPrice, bool UseDiscount, double DiscountPercent)
        {

            if (UseDiscount)
            {
                // Math.Round on a double with no mode rounds midpoints to even, unlike
                // RoundAvoidingBankersCrap. Retail 100 at 0.15 gives 85.
                return System.Math.Round(RetailPrice - (RetailPrice * DiscountPercent), 2);
            }
            else
            {
                return RetailPrice;
            }

        }

    }


}
