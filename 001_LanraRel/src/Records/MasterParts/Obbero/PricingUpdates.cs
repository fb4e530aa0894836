using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.MasterParts.Obbero
{
	/// <summary>
	/// Summary description for PricingUpdates.
	/// </summary>
	public class PricingUpdates
	{
		public bool	WriteXMLLogs = false;

		/// <summary>
		/// This event is raised in the update routine as we go through it.
		/// </summary>
		public event UpdateStatus Update_Status;

		private string errors = "";
		private string dbString;
		private string locID;

		public PricingUpdates(string ConnectionString, string LocationID)
		{
			dbString = ConnectionString;
			locID = LocationID;
		}

		private void UpdatePart(string PartNumber, double Cost, double Retail)
		{
			// Setup our parameters
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@part_number", SqlDbType.NVarChar, 50);
			cmd.Parameters.Add("@cost", SqlDbType.Float, 8);
			cmd.Parameters.Add("@retail", SqlDbType.Float, 8);

			// Add in our values
			cmd.Parameters["@part_number"].Value = PartNumber;
			cmd.Parameters["@cost"].Value = Cost;
			cmd.Parameters["@retail"].Value = Retail;

			// Execute our procedure
			AccessSP.Table_SP(dbString, "MParts_ObberoUpdate02", cmd);

			// Clean up our naughty copy
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// All errors that we found along the way while trying to update our prices!
		/// </summary>
		public string Get_Errors
		{
			get 
			{ 
				return this.errors;
			}
		}

		public void UpdateAllParts()
		{
			bool hasError = false;

			// Errors are reset per run, so Get_Errors reflects only the latest call.
			this.errors = "";

			// Get our records that may have updates
			int totalRows = 0, cnt = 0;
			SqlCommand cmd = new SqlCommand();

			// Get our needed information
			totalRows = AccessSP.Int_SP(this.dbString, "MParts_ObberoUpdate03", cmd);
			cmd.Parameters.Add("@part_number", SqlDbType.NVarChar, 50);

			string lastPartNumber = "";

			// For updatepart
			double cost = 0.00, retail = 0.00;

			// Our utility tables
			DataTable vendorParts = null;
			DataTable dt = null;

			// Work through our list
			for(int x = 0; x < totalRows && !hasError; x++)
			{
				if(vendorParts != null) vendorParts.Clear();
				if(dt != null) dt.Clear();

				// Execute the call
				cmd.Parameters["@part_number"].Value = lastPartNumber;
				vendorParts = AccessSP.Table_SP(this.dbString, "MParts_ObberoUpdate01", cmd);

				// Build our string array for our function
				string[] partNumbers = new string[vendorParts.Rows.Count];
				double[] qtys = new double[vendorParts.Rows.Count];

				for(int y = 0; y < vendorParts.Rows.Count; y++)
				{
					partNumbers[y] = vendorParts.Rows[y][0].ToString();
					// A quantity of 1 per part is enough for a pricing lookup.
					qtys[y] = 1;
				}

				// Raise the first event
				if(this.Update_Status != null) 
				{
					this.Update_Status("Retrieving Information from Obbero Server", cnt, totalRows);
				}

				// Get the stock information for these parts. We will look up the pricing in a sec
				ItemInquiry p = new ItemInquiry();
				p.WriteRawXMLLogs = WriteXMLLogs;

				// Send the request
				try 
				{
					// Rows of the result are matched to partNumbers by index, so both must keep
					// the same order and count.
					dt = p.Get_StockInformation(dbString, locID, "pricing_update", partNumbers, qtys).Tables[0];

					// Work through our list and update our local database
					for(int i = 0; i < dt.Rows.Count; i++)
					{
						// Increment our counter
						cnt++;

						// Get our data
						lastPartNumber = partNumbers[i];
						// Columns 2 and 3 hold cost and retail. A part whose cost or retail is
						// missing is skipped, not written as 0, and is named in Get_Errors.
						bool hasPrices = true;
						try {cost = Convert.ToDouble(dt.Rows[i][2]);}
						catch(Exception) 
						{
							cost = 0.00;
							hasPrices = false;
						}

						try {retail = Convert.ToDouble(dt.Rows[i][3]);}
						catch(Exception) 
						{
							retail = 0.00;
							hasPrices = false;
						}

						// Raise our event
						if(this.Update_Status != null) 
						{
							this.Update_Status(lastPartNumber, cnt, totalRows);
						}

						// Finally update our records
						if(hasPrices)
						{
							UpdatePart(lastPartNumber, cost, retail);
						}
						else
						{
							this.errors += "Part Number: " + lastPartNumber + " had no price and was not updated.\r\n\r\n";
						}
					}
				}
				catch(Exception e) 
				{
					// The first failed batch stops the whole run. Batches already written stay
					// updated, and the message lands in Get_Errors.
					hasError = true;	// End this loop

					// Add an error
					this.errors += "Part Numbers starting with: " +
						partNumbers[0] + " were not retrieved and updated.\r\n" + e.Message + 
						"\r\n\r\n";
				}
			}

			if(vendorParts != null)
			{
				vendorParts.Dispose();
				vendorParts = null;
			}

			if(dt != null)
			{
				dt.Dispose();
				dt	= null;
			}
		}
	}
}
