/*
 * Computes the tax on an OTC invoice from per-category totals and returns it in an OTCTaxInfo
 * along with two display strings: the taxed category names and a per-category subtotal listing.
 * Both methods follow the same pattern. Each category whose flag is set adds its total to a
 * running taxable sum and appends ", Name" and "\r\nName = amount" to the strings. The leading
 * separators are then stripped, headings are prefixed, and the sum goes to Tax.FigureOutActualTax.
 * FigureOutTax_Usage takes its flags and a single percentage from an OTC_UsageTax and clamps the
 * result to its minimum and maximum. FigureOutTax takes its flags and rates from an OTC_Overview
 * and applies no clamp.
 */
using System;
using System.Data.SqlClient;

using CalvaTia.Text;
using LanraRel.Config;

namespace LanraRel.Records.OTC
{
	/// <summary>
	/// Summary description for CalcTax.
	/// </summary>
	public class CalcTax
	{
		public CalcTax()
		{

		}


		public static OTCTaxInfo FigureOutTax_Usage(OTC_UsageTax u, 
												double TotalParts, 
												double TotalShipIn, 
												double TotalShipOut, 
												double TotalAOG, 
												double TotalHaz, 
												double TotalDropShip, 
												double TotalMisc)
		{
			double TaxableSum = 0;
			OTCTaxInfo myTaxInfo;
            myTaxInfo = new OTCTaxInfo();
			

			myTaxInfo.ItemsTaxed = "";
			myTaxInfo.TaxableAmountBreakdown = "";
			myTaxInfo.TotalTax = 0;

			//if the tax percentage is zero then ignore this...
			if (u.Tax_Percentage == 0)
			{
				// A zero percentage returns blank strings and zero tax before any category is
				// examined, so Min_Amount is never applied in that case.
				return myTaxInfo;
			}

			//check for aog
			if (u.AOG == true)
			{
				// Amounts are added as given, so a negative total lowers the taxable sum. The
				// order of these checks, not the order of the arguments, fixes the order of names
				// in the strings.
				TaxableSum = TaxableSum + TotalAOG;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", AOG";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nAOG = " + String.Format("{0:N}", TotalAOG);
			}

			//check for drop ship
			if (u.Drop_Ship == true)
			{
				TaxableSum = TaxableSum + TotalDropShip;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", DropShip";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nDropShip = " + String.Format("{0:N}", TotalDropShip);
			}
			
			//check for hazardous
			if (u.Hazardous == true)
			{
				TaxableSum = TaxableSum + TotalHaz;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Hazardous";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nHazardous = " + String.Format("{0:N}", TotalHaz);
			}

			//check for misc charges
			if (u.Misc_Charges == true)
			{
				TaxableSum = TaxableSum + TotalMisc;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Misc Charges";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nMisc Charges = " + String.Format("{0:N}", TotalMisc);
			}
			
			//check for parts
			if (u.Parts == true)
			{
				TaxableSum = TaxableSum + TotalParts;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Parts";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nParts = " + String.Format("{0:N}", TotalParts);
			}
			
			//check for ship in
			if (u.Shipping_In == true)
			{
				TaxableSum = TaxableSum + TotalShipIn;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Ship In";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nShip In = " + String.Format("{0:N}", TotalShipIn);
			}
			
			//check for ship out
			if (u.Shipping_Out == true)
			{
				TaxableSum = TaxableSum + TotalShipOut;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Ship Out";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nShip Out = " + String.Format("{0:N}", TotalShipOut);
			}

			//remove the first comma
			try
			{
				// Every category appends a leading ", ", so only the first separator has to be
				// stripped: with Parts and Ship In set, ", Parts, Ship In" becomes "Parts, Ship
				// In". If the check throws, the text is left as it was.
				if (TextFuncs.Left(myTaxInfo.ItemsTaxed, 2) == ", ")
				{
					myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed.Substring(2);
				}
			}
			catch (Exception)
			{}

			//add message 'taxed items'
			if (myTaxInfo.ItemsTaxed != "")
			{
				// The heading is added only when at least one category flag was set.
				myTaxInfo.ItemsTaxed = "Taxed Items:\r\n" + myTaxInfo.ItemsTaxed;
			}

			//remove the first blank row
			try
			{
				if (TextFuncs.Left(myTaxInfo.TaxableAmountBreakdown, 2) == "\r\n")
				{
					// Each breakdown line starts with "\r\n", so dropping the first two characters
					// removes the blank first line. With Parts 100 and Ship In 20, the text reads
					// "Parts = 100.00\r\nShip In = 20.00" (N format under an en-US culture).
					myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown.Substring(2);
				}
			}
			catch (Exception)
			{}

			//add message 'taxable subtotals'
			if (myTaxInfo.TaxableAmountBreakdown != "")
			{
				myTaxInfo.TaxableAmountBreakdown = "Taxable Subtotals (Before Tax):\r\n" + myTaxInfo.TaxableAmountBreakdown;
			}


            // The usage rule always uses the "Standard" method with the percentage as its only
            // rate, passing zero for the lower rate, upper rate and break. With Parts 100 and Ship
            // In 20, TaxableSum is 120.
            myTaxInfo.TotalTax = Tax.FigureOutActualTax(TaxableSum, "Standard", 
                u.Tax_Percentage, 0, 0, 0);


			//check to see if the tax total falls on the limits
			if (myTaxInfo.TotalTax < u.Min_Amount && u.Min_Amount > 0)
			{
				// Reached only when Min_Amount is positive and the computed tax is below it;
				// because of the else-if, the maximum is then not checked. With a Min_Amount of 5,
				// a computed 3 becomes 5, even when no category was taxed.
				myTaxInfo.TotalTax = u.Min_Amount;
			}
			else if (myTaxInfo.TotalTax > u.Max_Amount && u.Max_Amount > 0)
			{
				// A Max_Amount of zero or less disables the upper limit; with a Max_Amount of 50,
				// a computed 60 becomes 50.
				myTaxInfo.TotalTax = u.Max_Amount;
			}


			return myTaxInfo;
		}

		/// <summary>
		/// Determines the items that are taxed and breaks them down
		/// Also computes the value of the items taxed based on the rule (Taxable Amount)
		/// </summary>
		public static OTCTaxInfo FigureOutTax(OTC_Overview myOv, 
											double TotalPartsTaxable, 
											double TotalShipIn, 
											double TotalShipOut, 
											double TotalAOG, 
											double TotalHaz, 
											double TotalDropShip, 
											double TotalMisc,
											double TotalCores,
											double TotalCoresCredit,
                                            double RestockingFee)
		{
			// Besides the seven categories shared with FigureOutTax_Usage, this method adds Cores,
			// Cores (Credit) and Restocking Fee, checked in that order after Ship Out.
			double TaxableSum = 0;
			OTCTaxInfo myTaxInfo;
            myTaxInfo = new OTCTaxInfo();


			myTaxInfo.ItemsTaxed = "";
			myTaxInfo.TaxableAmountBreakdown = "";
			myTaxInfo.TotalTax = 0;

			//if the invoice is not taxable at all then ignore this...
			if (myOv.Taxable == false)
			{
				// A non-taxable invoice returns blank strings and zero tax, and none of the rates
				// on myOv are read.
				return myTaxInfo;
			}

			//check for aog
			if (myOv.Tax_AOG == true)
			{
				TaxableSum = TaxableSum + TotalAOG;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", AOG";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nAOG = " + String.Format("{0:N}", TotalAOG);
			}

			//check for drop ship
			if (myOv.Tax_DropShip == true)
			{
				TaxableSum = TaxableSum + TotalDropShip;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", DropShip";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nDropShip = " + String.Format("{0:N}", TotalDropShip);
			}
			
			//check for hazardous
			if (myOv.Tax_Hazardous == true)
			{
				TaxableSum = TaxableSum + TotalHaz;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Hazardous";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nHazardous = " + String.Format("{0:N}", TotalHaz);
			}

			//check for misc charges
			if (myOv.Tax_MiscCharges == true)
			{
				TaxableSum = TaxableSum + TotalMisc;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Misc Charges";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nMisc Charges = " + String.Format("{0:N}", TotalMisc);
			}
			
			//check for parts
			if (myOv.Tax_Parts == true)
			{
				TaxableSum = TaxableSum + TotalPartsTaxable;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Parts";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nParts = " + String.Format("{0:N}", TotalPartsTaxable);
			}
			
			//check for ship in
			if (myOv.Tax_ShipIn == true)
			{
				TaxableSum = TaxableSum + TotalShipIn;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Ship In";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nShip In = " + String.Format("{0:N}", TotalShipIn);
			}
			
			//check for ship out
			if (myOv.Tax_ShipOut == true)
			{
				TaxableSum = TaxableSum + TotalShipOut;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Ship Out";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nShip Out = " + String.Format("{0:N}", TotalShipOut);
			}

			//check for cores
			if (myOv.Tax_Cores == true)
			{
				TaxableSum = TaxableSum + TotalCores;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Cores";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nCores = " + String.Format("{0:N}", TotalCores);
			}

			//check for cores credit
			if (myOv.Tax_Cores_CreditInvoice == true)
			{
				// TotalCoresCredit is added as given with no change of sign, unlike the restocking
				// fee below.
				TaxableSum = TaxableSum + TotalCoresCredit;
				myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Cores (Credit)";
				myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nCores (Credit) = " + String.Format("{0:N}", TotalCoresCredit);
			}

            //check for restocking fee
            if (myOv.Tax_Restocking == true)
            {
                // The sum takes the absolute value, but the breakdown shows the signed fee: a fee
                // of -15 adds 15 to TaxableSum yet is listed as "Restocking Fee = -15.00".
                TaxableSum = TaxableSum + Math.Abs(RestockingFee);
                myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed + ", Restocking Fee";
                myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown + "\r\nRestocking Fee = " + String.Format("{0:N}", RestockingFee);
            }

			//remove the first comma
			try
			{
				if (TextFuncs.Left(myTaxInfo.ItemsTaxed, 2) == ", ")
				{
					myTaxInfo.ItemsTaxed = myTaxInfo.ItemsTaxed.Substring(2);
				}
			}
			catch (Exception)
			{}

			//add message 'taxed items'
			if (myTaxInfo.ItemsTaxed != "")
			{
				myTaxInfo.ItemsTaxed = "Taxed Items:\r\n" + myTaxInfo.ItemsTaxed;
			}

			//remove the first blank row
			try
			{
				if (TextFuncs.Left(myTaxInfo.TaxableAmountBreakdown, 2) == "\r\n")
				{
					myTaxInfo.TaxableAmountBreakdown = myTaxInfo.TaxableAmountBreakdown.Substring(2);
				}
			}
			catch (Exception)
			{}

			//add message 'taxable subtotals'
			if (myTaxInfo.TaxableAmountBreakdown != "")
			{
				myTaxInfo.TaxableAmountBreakdown = "Taxable Subtotals (Before Tax):\r\n" + myTaxInfo.TaxableAmountBreakdown;
			}


            // The invoice's own method, rate, lower and upper rates and break go to
            // Tax.FigureOutActualTax, and its result is returned as is, without the minimum and
            // maximum limits that FigureOutTax_Usage applies.
            myTaxInfo.TotalTax = Tax.FigureOutActualTax(
                                        TaxableSum, myOv.TaxMethod, 
                                        myOv.TaxRate, 
                                        myOv.TaxRate_Below, 
                                        myOv.TaxRate_Above, 
                                        myOv.TaxBreak);


			return myTaxInfo;
		}


	}
}
