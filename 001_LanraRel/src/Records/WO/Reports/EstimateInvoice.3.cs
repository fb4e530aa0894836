using System;
using System.Data;
using LanraRel.Config;
using CalvaTia.Formatting;

namespace LanraRel.Records.WO.Reports
{
	public partial class EstimateInvoice
	{
		// This method takes the caption and val to determine if val should be added to FullInfo
		// and if FullInfo should get a line separator before appending val.
		private void FilterForRO(ref string FullInfo, string caption, string val)
		{
			// An empty val adds nothing, so no caption appears alone with a blank value. A null
			// val is not equal to "", so it still gets added.
			if (val != "")
				FullInfo = Formatting.AddToLine(FullInfo, caption + ": " + val, ", ");
		}

		private string GetStatusSalesRepLead_Line()
		{
			string OtherInfo = "";
			OtherInfo = "Status: " + myOv.Status;

			if(myOv.LeadTechnician != "")
				OtherInfo = Formatting.AddToLine(OtherInfo, "Lead: " + Users.GetInitials(dbString, myOv.LeadTechnician), ", ");
			
			if(myOv.SalesPerson != "")
				OtherInfo = Formatting.AddToLine(OtherInfo, "Rep: " + Users.GetInitials(dbString, myOv.SalesPerson), ", ");
			

			return OtherInfo;
		}

		private DataTable MakeExtraTaxItemsDataTable()
		{
			DataTable dtExtraTaxItems = new DataTable("ExtraTaxInfo");
			// Columns are read by position later: 0 is name, 1 is amount, 2 is percent.
			dtExtraTaxItems.Columns.Add("name", Type.GetType("System.String"));
			dtExtraTaxItems.Columns.Add("amount", Type.GetType("System.Double"));
			dtExtraTaxItems.Columns.Add("percent", Type.GetType("System.Double"));

			return dtExtraTaxItems;
		}

		private double GetCalculatedTax_ForExtraTaxes(DataRow dr, DataTable dtExtraTaxItems, bool CustomerIsNotTaxable)
		{
			long PrimaryKey = 0;
			double dblCalculatedTax = 0, NewTax = 0; 
			// The single ExtraTax object is reloaded for each id, so its fields always hold the
			// tax currently being looped over.
			ExtraTax et = new ExtraTax(dbString, "");
		
			//I need to get the list of extra taxes here.
			DataTable dt = ExtraTax.ListNames(dbString, myOv.PrimaryKey);
			for(int i = 0 ; i < dt.Rows.Count ; i++)
			{
				// The header goes into tax_breakdown once, before the first extra tax, and only
				// when at least one extra tax is listed.
				if(i == 0)
					tax_breakdown = Formatting.AddLineToString(tax_breakdown, "***Calculated Extra Taxes***");
				
				// The cast to long needs the id column to come back as a 64-bit integer. Any other
				// type throws InvalidCastException.
				PrimaryKey = (long)dt.Rows[i]["id"];
				et.Load(PrimaryKey);
				 
				string name = et.Name;
				// Always_Tax taxes the full shop, outside and shipping totals even for exempt
				// customers. The other branch uses only the taxable totals.
				if(et.Always_Tax)
				{
					//Always tax - tax it regardless
					NewTax = et.CalculateTax(
						totLaborShop, 
						totLaborOSR, 
						totPartsShop, 
						totPartsOSR, 
						totShipIn, 
						totShipOut, 
						(double)dr["epa"], 
						(double)dr["oil_analysis"], 
						(double)dr["pilot"], 
						(double)dr["supplies"], 
						(double)dr["misc"], 
						(double)dr["fuel"],
						(double)dr["tire"]);
					dblCalculatedTax += NewTax;
					//Add to breakdown
					tax_breakdown = Formatting.AddLineToString(tax_breakdown, dt.Rows[i]["name"].ToString() + ": " + NewTax.ToString("n"));
					tax_items = Formatting.AddToLine(tax_items, dt.Rows[i]["name"].ToString(), ", ");
				}
				else if(!CustomerIsNotTaxable)
				{
					//Not always tax, but if we're still looking at it's because it is taxable. 
					NewTax = et.CalculateTax( 
						totTaxLabor, 
						totTaxLabor_OSR, 
						totTaxParts, 
						totTaxParts_OSR,
						totTaxShipIn, 
						totTaxShipOut, 
						(double)dr["epa"], 
						(double)dr["oil_analysis"], 
						(double)dr["pilot"], 
						(double)dr["supplies"], 
						(double)dr["misc"], 
						(double)dr["fuel"], 
						(double)dr["tire"]);
					dblCalculatedTax += NewTax;  
					//Add to breakdown
					tax_breakdown = Formatting.AddLineToString(tax_breakdown, dt.Rows[i]["name"].ToString() + ": " + NewTax.ToString("n"));
					tax_items = Formatting.AddToLine(tax_items, dt.Rows[i]["name"].ToString(), ", ");
				}
				else	//not taxed! Customer is exempt. 
				{
					NewTax = 0;
				}
				// A row is added for every extra tax, exempt ones included, with amount 0 and
				// their normal rate. Only taxed items go into tax_breakdown and tax_items.
				DataRow drNew = dtExtraTaxItems.NewRow();
				drNew[0] = dt.Rows[i]["name"].ToString();
				drNew[1] = NewTax;
				drNew[2] = et.Tax_Percentage;
				dtExtraTaxItems.Rows.Add(drNew);
			}
			
			return dblCalculatedTax;
		}
		

		private void CalculateTaxForItem(bool IsTaxable, string NameOfTax, double TaxableAmount)
		{
			if(IsTaxable)
			{
				// This adds up the taxable base across items and calls no tax rate.
				totTaxableAmount += TaxableAmount; 
				tax_breakdown = Formatting.AddLineToString(tax_breakdown, NameOfTax + ": " + TaxableAmount.ToString("n"));
				tax_items = Formatting.AddToLine(tax_items, NameOfTax, ", ");
			}
		}

	}
}
