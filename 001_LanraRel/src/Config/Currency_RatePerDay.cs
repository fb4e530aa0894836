/*
 * Stores, deletes, reads and converts daily currency rates through stored procedures, and can
 * refresh them from the ECB daily XML feed. Each static method builds a SqlCommand with typed
 * parameters and hands it to AccessSP. On the instance path, Currencies_GetActual asks the
 * database whether an automatic run is due, downloads the feed into StartupPath, and the
 * download's finished event calls Currency_ProcessDownloadedFile. That method writes a rate for
 * each listed currency other than the default, using the dbString field set earlier by
 * Currencies_GetActual. Errors on this path are not rethrown but passed to HandleError.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Web;
using CalvaTia.Records;

namespace LanraRel.Config
{
	public class Currency_RatePerDay
	{
      /// <summary>
      /// Raised with the error text only when AutoGet_LogErrorsToPath is empty.
      /// </summary>
      public event GeneralDelegate_String Error_AutoCurrencyGet;
      /// <summary>
      /// Set by Currencies_GetActual and read later by the download callback, so that call must
      /// come first.
      /// </summary>
      string dbString;
      /// <summary>
      /// Folder for error files; while empty, errors go to the Error_AutoCurrencyGet event instead.
      /// </summary>
      public string AutoGet_LogErrorsToPath = "";

		public Currency_RatePerDay()
		{
		}

      public static DataTable List_Items(string ConnectionString)
      {
         SqlCommand cmd = new SqlCommand();

         DataTable dtListing = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Currencies_Daily004", cmd);

         cmd.Dispose(); cmd = null;
         return dtListing;
      }

      /// <summary>
      /// Any nonzero int from the procedure counts as true, and zero as false.
      /// </summary>
      public static bool Currencies_Daily_TryToAutoUpdate(string ConnectionString)
      {
         int result = 0;
         SqlCommand cmd = new SqlCommand();
         result = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "Currencies_Daily_AutoRun", cmd);
         cmd.Dispose();  cmd = null; 

         if (result != 0) {return true;}
         return false;
      }

      /// <summary>
      /// Date arrives as text for a DateTime parameter, so it must be in a form the conversion can
      /// parse; Symbol is declared as 5 characters.
      /// </summary>
      public static void Add_Rate_FromWeb(string ConnectionString, string Symbol, double Rate, string Date)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@Symbol", System.Data.SqlDbType.VarChar, 5);
         cmd.Parameters.Add("@Rate", System.Data.SqlDbType.Float, 8);
         cmd.Parameters.Add("@Date", System.Data.SqlDbType.DateTime, 8);
         //input parameters
         cmd.Parameters["@Symbol"].Value = Symbol;
         cmd.Parameters["@Rate"].Value = Rate;
         cmd.Parameters["@Date"].Value = Date;

         CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Currencies_Daily_UpdateFromWeb", cmd);

         cmd.Dispose(); cmd = null;
      }



      public static void Add_Rate(string ConnectionString, string Currency_Name, double Rate, string DateOverride)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@currency_name", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@rate", System.Data.SqlDbType.Float, 8);
         cmd.Parameters.Add("@date_override", System.Data.SqlDbType.DateTime, 8);
         //input parameters
         cmd.Parameters["@currency_name"].Value = Currency_Name;
         cmd.Parameters["@rate"].Value = Rate;
         // An empty override is sent as DBNull, because an empty string cannot be converted to
         // DateTime.
         if (DateOverride != "")
         {
            cmd.Parameters["@date_override"].Value = DateOverride;
         }
         else
         {
            cmd.Parameters["@date_override"].Value = System.DBNull.Value;
         }

         CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Currencies_Daily001", cmd);

         cmd.Dispose(); cmd = null;
      }

      /// <summary>
      /// Removes one rate row by its int id.
      /// </summary>
      public static void Delete_Rate(string ConnectionString, int ID)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
         //input parameters
         cmd.Parameters["@id"].Value = ID;

         CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Currencies_Daily002", cmd);

         cmd.Dispose(); cmd = null;
      }

      public static double Get_Rate(string ConnectionString, string CurrencyName, string Date)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@currency_name", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@date", System.Data.SqlDbType.DateTime, 8);
         //input parameters
         cmd.Parameters["@currency_name"].Value = CurrencyName;
         cmd.Parameters["@date"].Value = Date;

         // The procedure's double result is returned unchanged.
         double returnValue = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Currencies_Daily003", cmd);

         cmd.Dispose(); cmd = null;
         return returnValue;
      }

      /// <summary>
      /// The four Convert_Rate overloads differ in whether currencies are given by name or by int
      /// ID and whether a date or a location and PO number pick the rate; each calls its own
      /// procedure.
      /// </summary>
      public static double Convert_Rate(string ConnectionString, double Value, string From_CurrencyName, string To_CurrencyName, string Date)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@start_value", System.Data.SqlDbType.Float, 8);
         cmd.Parameters.Add("@from_currency_name", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@to_currency_name", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@date", System.Data.SqlDbType.DateTime, 8);
         //input parameters
         cmd.Parameters["@start_value"].Value = Value;
         cmd.Parameters["@from_currency_name"].Value = From_CurrencyName;
         cmd.Parameters["@to_currency_name"].Value = To_CurrencyName;
         cmd.Parameters["@date"].Value = Date;

         double calcedValue = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Currencies_CalculateRate", cmd);

         cmd.Dispose(); cmd = null;
         return calcedValue;
      }

      public static double Convert_Rate(string ConnectionString, double Value, int From_CurrencyLCID, int To_CurrencyLCID, string Date)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@start_value", System.Data.SqlDbType.Float, 8);
         cmd.Parameters.Add("@from_currency_lcid", System.Data.SqlDbType.Int, 4);
         cmd.Parameters.Add("@to_currency_lcid", System.Data.SqlDbType.Int, 4);
         cmd.Parameters.Add("@date", System.Data.SqlDbType.DateTime, 8);
         //input parameters
         cmd.Parameters["@start_value"].Value = Value;
         cmd.Parameters["@from_currency_lcid"].Value = From_CurrencyLCID;
         cmd.Parameters["@to_currency_lcid"].Value = To_CurrencyLCID;
         cmd.Parameters["@date"].Value = Date;

         double calcedValue = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Currencies_CalculateRate2", cmd);

         cmd.Dispose(); cmd = null;
         return calcedValue;
      }

      /// <summary>
      /// Location and PO number are sent in place of a date, both as strings of up to 50
      /// characters.
      /// </summary>
      public static double Convert_Rate(string ConnectionString, double Value, string From_CurrencyName, string To_CurrencyName, string LocationID, string PONumber)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@start_value", System.Data.SqlDbType.Float, 8);
         cmd.Parameters.Add("@from_currency_name", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@to_currency_name", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@po_num", System.Data.SqlDbType.VarChar, 50);
         //input parameters
         cmd.Parameters["@start_value"].Value = Value;
         cmd.Parameters["@from_currency_name"].Value = From_CurrencyName;
         cmd.Parameters["@to_currency_name"].Value = To_CurrencyName;
         cmd.Parameters["@loc_id"].Value = LocationID;
         cmd.Parameters["@po_num"].Value = PONumber;

         double calcedValue = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Currencies_CalculateRate3", cmd);

         cmd.Dispose(); cmd = null;
         return calcedValue;
      }

      public static double Convert_Rate(string ConnectionString, double Value, int From_CurrencyLCID, int To_CurrencyLCID, string LocationID, string PONumber)
      {
         SqlCommand cmd = new SqlCommand();
         cmd.Parameters.Add("@start_value", System.Data.SqlDbType.Float, 8);
         cmd.Parameters.Add("@from_currency_lcid", System.Data.SqlDbType.Int, 4);
         cmd.Parameters.Add("@to_currency_lcid", System.Data.SqlDbType.Int, 4);
         cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
         cmd.Parameters.Add("@po_num", System.Data.SqlDbType.VarChar, 50);
         //input parameters
         cmd.Parameters["@start_value"].Value = Value;
         cmd.Parameters["@from_currency_lcid"].Value = From_CurrencyLCID;
         cmd.Parameters["@to_currency_lcid"].Value = To_CurrencyLCID;
         cmd.Parameters["@loc_id"].Value = LocationID;
         cmd.Parameters["@po_num"].Value = PONumber;

         double calcedValue = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Currencies_CalculateRate4", cmd);

         cmd.Dispose(); cmd = null;
         return calcedValue;
      }

      public void Currencies_GetActual(string ConnectionString, string StartupPath)
      {
         dbString = ConnectionString;
         //db check if need to get
         try
         {
            if (Currencies_Daily_TryToAutoUpdate(dbString))
            {
               // Ten hex characters from a new GUID, for example 3f2a9c1b0d.xml, so separate runs
               // write to separate files.
               string tmpFileName = System.Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10) + ".xml";
               string tmpURL = "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";

               DownloadFile myDownloader;
               try
               {
                  myDownloader = new DownloadFile();
                  // The handler is attached before Download so that a finished download is passed
                  // on for parsing.
                  myDownloader.Finished_Download += new FinishedDownload(Currency_ProcessDownloadedFile);
                  myDownloader.PathToDownloadTo = StartupPath;
                  myDownloader.FileURL = tmpURL;
                  myDownloader.Download("", tmpFileName);
               }
               catch (Exception ex)
               {
                  // This inner catch covers the download; the outer one covers the database check,
                  // and both only report.
                  HandleError("Error in downloading currency info: " + ex.Message);
               }
            }
         }
         catch (Exception ex)
         {
            HandleError("Error in submitting currency request: " + ex.Message);
         }
      }

      private void Currency_ProcessDownloadedFile(string FilePath)
      {
         // Saved so the finally block can put the caller's culture back.
         int tmpCurrenctLCID = System.Globalization.CultureInfo.CurrentCulture.LCID;
         try
         {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(1033);
            DataSet dsCurrency = new DataSet();
            string tmpSymbol = "";
            string tmpDate = "";
            double tmpRate = 0;

            // The next line keeps only the text from the first "<Cube time" through the end of the
            // first "</Cube>", with the length computed as the end index minus the start index
            // plus the seven characters of the closing tag.
            string xmlText = CalvaTia.FileIO.ReadTextFile.ReadFile(FilePath);
            //keep only the rates block
            xmlText = xmlText.Substring(xmlText.IndexOf("<Cube time"), xmlText.IndexOf("</Cube>") - xmlText.IndexOf("<Cube time") + "</Cube>".Length);

            System.IO.StringReader xmlReader = new System.IO.StringReader(xmlText);

            // The schema is inferred from the fragment; the code below reads Tables[0] and expects
            // currency and rate columns.
            dsCurrency.ReadXml(xmlReader);

            //Get default currency symbol
            string defaultSymbol = Currency_Default.GetDefault_Symbol(dbString).ToUpper();

            //Get currencies that we need information for
            DataTable dtCurrencies = Currency.ListAllCurrencies(dbString);


            // After the cut above, "<Cube time=" is at index 0, so the index of "'>" serves as the
            // length: for "<Cube time='" (12 characters) followed by a 10-character date and "'>",
            // the index is 22, Substring(0, 22) keeps the prefix and the date, and Replace strips
            // the prefix.
            tmpDate = xmlText.Substring(xmlText.IndexOf("<Cube time="), xmlText.IndexOf("'>"));
            tmpDate = tmpDate.Replace("<Cube time='", "");

            DataView dvCurrency = new DataView(dsCurrency.Tables[0]);

            // Each listed currency is looked up in the feed; the default currency is skipped, and
            // so is any symbol the feed does not contain, which then gets no rate.
            for (int i = 0; i < dtCurrencies.Rows.Count; i++)
            {
               // The currency list's "Rate" column holds the symbol that is matched against the
               // feed's currency attribute.
               tmpSymbol = dtCurrencies.Rows[i]["Rate"].ToString();
               if (tmpSymbol != defaultSymbol)
               {
                  dvCurrency.RowFilter = "currency = '" + tmpSymbol + "'";
                  if (dvCurrency.Count != 0)
                  {
                     // Only the first matching row is used, parsed under the 1033 culture set
                     // above.
                     tmpRate = Convert.ToDouble(dvCurrency[0]["rate"]);
                     Add_Rate_FromWeb(dbString, tmpSymbol, tmpRate, tmpDate);
                  }
               }
            }
            try
            {
               // Reached only when every rate was written; a failed delete is ignored, and after
               // an earlier error the file stays in StartupPath.
               System.IO.File.Delete(FilePath);
            }
            catch (Exception) { }
         }
         catch (Exception ex)
         {
            HandleError("Error in processing currency request: " + ex.Message);
         }
         finally
         {
            // Runs on success and on error alike, so the thread does not keep the 1033 culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(tmpCurrenctLCID);
         }
      }

      private void HandleError(string msg)
      {
         // A log path takes precedence over the event; with neither a path nor a subscriber, the
         // message is dropped.
         if (AutoGet_LogErrorsToPath != "")
         {
            // Each error gets its own file, named CurrencyRetrieveError_ plus ten GUID hex
            // characters and .txt.
            CalvaTia.FileIO.WriteCSV.WriteStringToFile(AutoGet_LogErrorsToPath + "\\CurrencyRetrieveError_" + System.Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10) + ".txt", msg);
         }
         else if (Error_AutoCurrencyGet != null)
         {
            Error_AutoCurrencyGet(msg);
         }
      }
	}
}
