/*
 * Builds and formats display text: multi-line address blocks, single lines of joined parts,
 * strings suited to file names, and culture-based number and currency text. MakeFullAddressInfo
 * passes each address part, and a city/state/zip line from MakeCityStateZipLine, through
 * AddLineToString; the city/state/zip line is itself assembled with AddToLine. Both joiners skip
 * empty pieces, so missing parts leave no blank lines or doubled separators. Number formatting
 * uses CultureInfo, built either from a locale id or from the current culture.
 */
using System;

namespace CalvaTia.Formatting
{
    public class Formatting
    {
        public Formatting()
        {
        }

        /// <summary>
        /// Returns the format string "#,##0.00". .NET custom formats always read "," as grouping
        /// and "." as the decimal point, and print the current culture's separators in their place.
        /// </summary>
        public static string GetNumberFormat()
        {
            //--------------------------------------------------------
            string NumberFormat;

            NumberFormat = "#,##0.00"; 

            return NumberFormat;
        } 

        //-----------------------------------------------------------------------
        //
        // MakeFullAddressInfo
        //
        //-----------------------------------------------------------------------

        public static string MakeFullAddressInfo(string Name, string Address, string Address2, string City, string State, string Zip, string Country, bool UseCountry)
        {
            string FullAddressInfo = "";
            string ts = "";

            // Empty parts are skipped, so a missing Address2 leaves no blank line. Example: "Ann",
            // "1 Main St", "" and the city line "Springfield, IL 62701" give "Ann\r\n1 Main
            // St\r\nSpringfield, IL 62701".
            FullAddressInfo = AddLineToString(FullAddressInfo, Name);
            FullAddressInfo = AddLineToString(FullAddressInfo, Address);
            FullAddressInfo = AddLineToString(FullAddressInfo, Address2);  
            ts = MakeCityStateZipLine(City, State, Zip, Country,  UseCountry);
            FullAddressInfo = AddLineToString(FullAddressInfo, ts);
            
            return FullAddressInfo;
        }

        public static string MakeFullAddressInfo(string Name, string Address, string Address2, string Address3, string City, string State, string Zip, string Country, bool UseCountry)
        {
            string FullAddressInfo = "";
            string ts = "";

            FullAddressInfo = AddLineToString(FullAddressInfo, Name);
            FullAddressInfo = AddLineToString(FullAddressInfo, Address);
            FullAddressInfo = AddLineToString(FullAddressInfo, Address2);
            FullAddressInfo = AddLineToString(FullAddressInfo, Address3);
            ts = MakeCityStateZipLine(City, State, Zip, Country,  UseCountry);
            FullAddressInfo = AddLineToString(FullAddressInfo, ts);

            return FullAddressInfo;
        }

        //-----------------------------------------------------------------------
        //
        // MakeCityStateZipLine
        //
        //-----------------------------------------------------------------------
        public static string MakeCityStateZipLine(string City, string State, string Zip, string Country, bool UseCountry)
        {
            string ReturnString = ""; 

            // if we're in the US:
            if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencySymbol == "$")
            {
                // The US layout is used when the current culture's currency symbol is "$".
                // Example: "Springfield", "IL", "62701": the ", " separator gives "Springfield,
                // IL", then the default separator adds a space, giving "Springfield, IL 62701".
                // With City empty, the line starts at the state: "IL 62701".
                ReturnString=City;
                ReturnString = AddToLine(ReturnString, State, ", "); 
                ReturnString = AddToLine(ReturnString, Zip); 
                if (UseCountry && Country != "")
                {
                    ReturnString = AddToLine(ReturnString, Country); 
                }
            }
            else
            {
                // Outside "$" cultures the postcode comes first, then City and State set off by
                // spaces.
                ReturnString = Zip;
                ReturnString = AddToLine(ReturnString, City, " "); 
                if (State != "")
                {
                    ReturnString = AddToLine(ReturnString, State, " "); 
                }
                if (UseCountry && Country != "")
                {
                    // In this layout the country is set off by two spaces.
                    ReturnString = AddToLine(ReturnString, Country, "  "); 
                }
            }
            return ReturnString;
        }

        //-----------------------------------------------------------------------
        //
        // TrimTopCarriageReturn
        //
        //-----------------------------------------------------------------------
        public static string TrimTopCarriageReturn(string ExistingString)
        {
        
            // Removes only one leading CRLF pair; a second CRLF, or a lone "\r" or "\n", is kept.
            // Strings shorter than two characters are returned as they are.
            if (ExistingString.Length >= 2)
            {
                if (ExistingString.Substring(0, 2) == "\r\n")
                {
                    return ExistingString.Substring(2);
                }
                else
                {
                    return ExistingString;
                }
            }
            else
            {
                return ExistingString;
            } 
        }

        //-----------------------------------------------------------------------
        //
        // MakeStringSafe
        //
        //-----------------------------------------------------------------------
        public static string MakeStringSafe(string val)
        {
            string ret_val;

            // Slashes and colons become hyphens, spaces and line-break characters become
            // underscores, and apostrophes and backslashes are removed. Example: "Q1/Q2 report:
            // client's" becomes "Q1-Q2_report-_clients".
            ret_val = val.Replace("/", "-");
            ret_val = ret_val.Replace(" ", "_");
            ret_val = ret_val.Replace("\'", "");
            ret_val = ret_val.Replace(":", "-");
            ret_val = ret_val.Replace("\\", "");
            ret_val = ret_val.Replace("\r", "_");
            ret_val = ret_val.Replace("\n", "_");
            ret_val = CalvaTia.Text.TextFuncs.Left(ret_val, 240);

            return ret_val;
        }

        //-----------------------------------------------------------------------
        //
        // TrimLastCharactersIfExist
        //
        //-----------------------------------------------------------------------
        public static string TrimLastCharactersIfExist(string ExistingString, string PatternToFind)
        {
           try
           {
              // When PatternToFind is longer than ExistingString, the start index is negative and
              // Substring throws; the catch then returns the input unchanged, as it does for null.
              // Example: ("1,2,", ",") gives "1,2", and ("a", "abc") gives "a".
              if (ExistingString.Substring(ExistingString.Length - PatternToFind.Length) == PatternToFind)
              {
                 return ExistingString.Substring(0, ExistingString.Length - PatternToFind.Length);
              }
              else
              {
                 return ExistingString;
              }
           }
           catch (System.Exception)
           {
              return ExistingString;
           }
        } 

        //-----------------------------------------------------------------------
        //
        // AddLineToString
        // Adds a complete line to an existing multi-line string.
        //
        //-----------------------------------------------------------------------
        public static string AddLineToString(string ExistingString, string NewCompleteLine)
        {
            return AddLineToString(ExistingString, NewCompleteLine, false);
        }

        public static string AddLineToString(string ExistingString, string NewCompleteLine, bool AddExtraLine)
        {
            try
            {
                string ret_val = "";
                // An empty new line leaves the text unchanged, and existing text that is empty or
                // only a CRLF is replaced by the new line, so the result never starts with a
                // break.
                if (NewCompleteLine == "")
                {
                    return ExistingString;
                }
                if (ExistingString == "")
                {
                    return NewCompleteLine;

                }
                if (ExistingString == "\r\n")
                {
                    // this might happen for some multi-line fields that are not initialized
                    return NewCompleteLine;
                }
                // Text that already ends in CRLF gets the new line appended directly, and
                // AddExtraLine is ignored. Otherwise one CRLF is inserted, or two when
                // AddExtraLine is set.
                if (ExistingString.Substring(ExistingString.Length - 2) == "\r\n")
                {
                    ret_val = ExistingString + NewCompleteLine;
                    return ret_val;
                }
                else if (AddExtraLine)
                {
                    ret_val = ExistingString + "\r\n" + "\r\n" + NewCompleteLine;
                    return ret_val;
                }
                else
                {
                    ret_val = ExistingString + "\r\n" + NewCompleteLine;
                    return ret_val;
                }
            }
            catch (System.Exception)
            {
                // Reached when ExistingString is null or a single character, where the Substring
                // above fails. Example: "A" plus "B" gives "A\r\nB".
                if (AddExtraLine)
                {
                    return ExistingString + "\r\n" + "\r\n" + NewCompleteLine;
                }
                else
                {
                    return ExistingString + "\r\n" + NewCompleteLine;
                }
            }
        }

        //-----------------------------------------------------------------------
        //
        // AddToLine
        //
        //-----------------------------------------------------------------------
        public static string AddToLine(string ExistingLine, string ItemToAdd)
        {
            return AddToLine(ExistingLine, ItemToAdd, "");
        }

        public static string AddToLine(string ExistingLine, string ItemToAdd, string SeparatorString)
        {
            string ret_val = ExistingLine;
            // A non-empty SeparatorString is always placed between the parts. With no separator, a
            // space is added only when the text does not already end in one. Example: ("Box",
            // "12") and ("Box ", "12") both give "Box 12".
            if (ret_val == "")
            {
                ret_val = ItemToAdd;
            }
            else if (ItemToAdd == "")
            {
            }
            else if (ret_val.Substring(ret_val.Length - 1) != " ")
            {
                if (SeparatorString != "")
                {
                    ret_val = ret_val + SeparatorString + ItemToAdd;
                }
                else
                {
                    ret_val = ret_val + " " + ItemToAdd;
                }
            }
            else
            {
                if (SeparatorString != "")
                {
                    ret_val = ret_val + SeparatorString + ItemToAdd;
                }
                else
                {
                    ret_val = ret_val + ItemToAdd;
                }
            }

            return ret_val;
        }

        //-----------------------------------------------------------------------
        //
        // FormatAsCurrency
        //
        //-----------------------------------------------------------------------
        public static System.String FormatAsCurrency(double number, int Currency_LCID)
        {
            // A locale id of zero falls back to 1033; any other id goes to CultureInfo, which
            // throws for an id it does not support. The "c" format uses that culture's currency
            // symbol and number of decimal digits.
            if (Currency_LCID == 0)
            {
                Currency_LCID = 1033; //1033 is US
            }
            System.Globalization.CultureInfo nfi = new System.Globalization.CultureInfo(Currency_LCID);
            return number.ToString("c", nfi);
        }

        //-----------------------------------------------------------------------
        //
        // FormatAsNumber
        //
        //-----------------------------------------------------------------------
        public static System.String FormatAsNumber(double number, int Currency_LCID)
        {
            if (Currency_LCID == 0)
            {
                Currency_LCID = 1033; //1033 is US
            }
            System.Globalization.CultureInfo nfi = new System.Globalization.CultureInfo(Currency_LCID);
            // The "n" format gives group separators and the culture's default number of decimals,
            // with no currency symbol.
            return number.ToString("n", nfi);
        }

        //-----------------------------------------------------------------------
        //
        // FormatAsNumber_WithMinLength
        // Will add leading zeroes to the front of the string until it's at 
        // least MinLength.
        //
        //-----------------------------------------------------------------------

        public static System.String FormatAsNumber_WithMinLength(double number, int MinLength)
        {
            string ret_val = "";
            // The zeros go in front of the whole ToString text, including any minus sign. Example:
            // 42 with MinLength 5 gives "00042"; if the text is already that long or longer,
            // nothing is added.
            string numberText = number.ToString();

            int zerosToAdd = MinLength - numberText.Length;
            for (int i = 0; i < zerosToAdd; i++)
            {
                ret_val = ret_val + "0";
            }

            ret_val = ret_val + numberText;

            return ret_val;
        }

        //-----------------------------------------------------------------------
        //
        // FixXMLDocument 
        // Returns the document unchanged.
        //
        //-----------------------------------------------------------------------
        public static string FixXMLDocument(string val)
        {
            return val;
        }

        //-----------------------------------------------------------------------
        //
        // FixDecimals
        //
        //-----------------------------------------------------------------------
        public static string FixDecimals(double val, string DecimalSeparator)
        {
            string ret_val = "";

            // ToString uses the current culture, and it is that culture's currency decimal
            // separator that gets replaced. Example: in a culture that uses ",", 3.5 becomes
            // "3,5", and with "." as DecimalSeparator the result is "3.5".
            ret_val = val.ToString(); 
            ret_val = ret_val.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, DecimalSeparator);

            return ret_val;
        }


    }
}
