using System;

namespace CalvaTia.Text
{
	/// <summary>
	/// Class to help with common string functions in visual basic
	/// </summary>
	public class TextFuncs
	{
		/// <summary>Constructor</summary>
		public TextFuncs()
		{}

		/// <summary>Counts the number of times a certain string pattern exists in some bigger string of text.</summary>
		/// <param name="TextString">The string of text to search in.</param>
		/// <param name="StringToFind">The smaller pattern of text to count the occurrences of.</param>
		public static int PatternCount(string TextString, string StringToFind)
		{
			bool tf = true;
			int pos = 0;
			int start = 0;
			int num = 0;

			while (tf == true)
			{
				// The search goes on from one past each match, so overlapping matches count: "aa"
				// in "aaa" gives 2.
				pos = TextString.IndexOf(StringToFind, start);
				if (pos != -1)
				{
					num = num + 1;
					// IndexOf never returns a position at or beyond the length, so the loop ends
					// through the not-found path.
					if (pos >= TextString.Length)
					{
						tf = false;
					}
					else
					{
						start = pos + 1;
					}
				}
				else
				{
					tf = false;
				}
			}

			return num;
		}

		/// <summary>Converts a text of word to have the first letter as an uppercase character.</summary>
		/// <param name="Value">The word to convert.</param>
		public static string CapitalizeFirstLetter(string Value)
		{
			string temp = Value;
			// Strings of length 0 or 1 are simply upper-cased whole; a null Value makes ToUpper
			// throw, the exception is swallowed and null is returned.
			if (temp.Length > 1)
			{
				try
				{
					temp = temp.Substring(0, 1).ToUpper() + temp.Substring(1);
				}
				catch (Exception ex){ }
			}
			else
			{
				try
				{
					temp = temp.ToUpper();
				}
				catch (Exception ex){ }
			}

			return temp;
		}

		/// <summary>Converts a text of word or words to have the first letter of each word as an uppercase character.</summary>
		/// <param name="Value">The word or words to convert.</param>
		public static string CapitalizeFirstLetter_EveryWord(string Value)
		{
			bool flip = false;
			// The rest of each word is lower-cased first: "hELLO wORLD" gives "Hello World".
			string temp = Value.ToLower();

			for (int i=0;i<temp.Length;i++)
			{
				if (flip || i==0)
				{
					temp = temp.Substring(0, i) + temp.Substring(i,1).ToUpper() + temp.Substring(i + 1);
					flip = false;
				}

				// Only a space starts a new word, so text after a tab, newline or hyphen stays
				// lower case.
				if (temp.Substring(i, 1) == " ")
					flip = true;
			}

			return temp;
		}

		/// <summary>Converts a string to a decimal.</summary>
		public static decimal ConvertToDecimal(string Value)
		{
			try
			{
				return Convert.ToDecimal(Value);
			}
			catch (Exception ex)
			{
				// Any text that cannot be converted gives 0, so a real 0 and bad input look the
				// same.
				return Convert.ToDecimal(0);
			}
		}

		/// <summary>Converts a string to a short date, if not possible you are guaranteed an empty string back.</summary>
		public static string Format_ShortDate(string val)
		{
			try
			{
				DateTime tempDate = DateTime.Parse(val.ToString());
				return tempDate.ToShortDateString();
			}
			catch (Exception ex)
			{
				return "";
			}
		}

		/// <summary>Converts a string to a short date in the USA form (M/d/yyyy) whatever the computer's culture; empty string if not possible.</summary>
		public static string Format_ShortDate_USAFormat(string val)
		{
			try
			{
				DateTime tempDate = DateTime.Parse(val.ToString(), System.Globalization.CultureInfo.InvariantCulture);
				return tempDate.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				return "";
			}
		}

		/// <summary>Converts a string to an int.</summary>
		public static int ConvertToInteger(string Value)
		{
			try
			{
				return Convert.ToInt32(Value);
			}
			catch (Exception ex)
			{
				// Text that is not a whole number, or too large for an int, gives 0.
				return Convert.ToInt32(0);
			}
		}

		/// <summary>Gets the left side of a string up to a certain length (the visual basic left function).</summary>
		/// <param name="TextString">The whole string of text to get a substring from.</param>
		/// <param name="length">The length of the string to get.</param>
		public static string Left(string TextString, int length)
		{
			try
			{
				// A length longer than the string returns the whole string; a negative length
				// throws in Substring and the original string is returned.
				if (TextString.Length < length)
					return TextString;
				else
					return TextString.Substring(0, length);
			}
			catch (Exception ex)
			{
				return TextString;
			}
		}

		/// <summary>Gets the right side of a string up to a certain length (the visual basic right function).</summary>
		/// <param name="TextString">The whole string of text to get a substring from.</param>
		/// <param name="length">The length of the string to get.</param>
		public static string Right(string TextString, int length)
		{
			try
			{
				if (TextString.Length < length)
					return TextString;
				else
					return TextString.Substring(TextString.Length - length);
			}
			catch (Exception ex)
			{
				return TextString;
			}
		}

		/// <summary>Test to see if a value is a valid date.</summary>
		/// <param name="Date">The date to test.</param>
		public static bool IsDate(string Date)
		{
			try
			{
				DateTime.Parse(Date);
				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		/// <summary>Test to see if a value is a valid number.</summary>
		/// <param name="Value">The number to test.</param>
		public static bool IsNumeric(string Value)
		{
			try
			{
				// Uses the current culture, so separators follow the user's regional settings;
				// null converts to 0 and counts as numeric.
				Convert.ToDouble(Value);
				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		/// <summary>Gets the next word based on a starting position.</summary>
		/// <param name="TextString">The whole string of text to get the next word from.</param>
		/// <param name="StartPosition">The position to start at.</param>
		public static string GetWord(string TextString, int StartPosition)
		{
			if (TextString.Length < StartPosition)
			{
				return TextString;
			}

			// When there is no space at or after the start, the rest of the text is returned with
			// any closing bracket removed.
			if (TextString.LastIndexOf(" ") < StartPosition)
			{
				if (TextString.LastIndexOf(")") > StartPosition)
					return TextString.Substring(StartPosition).Replace(")", "");
				else
					return TextString.Substring(StartPosition);
			}

			int bracketPos = TextString.IndexOf(")", StartPosition);
			int lineBreakPos = TextString.IndexOf("\r\n", StartPosition);
			int spacePos = TextString.IndexOf(" ", StartPosition);

			if (bracketPos > StartPosition)
			{
				// A closing bracket ends the word when it comes before the next line break, if
				// any, and before the next space.
				if ((bracketPos < lineBreakPos || lineBreakPos == -1) && bracketPos < spacePos)
				{
					return TextString.Substring(StartPosition, bracketPos - StartPosition);
				}
			}

			if (lineBreakPos > StartPosition)
			{
				if (lineBreakPos < TextString.IndexOf(" ", StartPosition))
					return TextString.Substring(StartPosition, lineBreakPos - StartPosition);
			}

			// spacePos is at or after the start here because the last space lies at or after it.
			return TextString.Substring(StartPosition, spacePos - StartPosition);
		}

		/// <summary>Gets the file name from a full URL address.  For example: http://somesite.com/folder/subfolder/file.asp would return file.asp</summary>
		public static string FileName_FromFullWebAddress(string FullURL)
		{
			try
			{
				// Text with no slash returns whole, since LastIndexOf gives -1 and the substring
				// starts at 0.
				return FullURL.Substring(FullURL.LastIndexOf("/") + 1);
			}
			catch (Exception ex)
			{
				return "";
			}
		}

		/// <summary>Removes the backslash charecter off the end of a file path string</summary>
		public static string FilePath_RemoveLastBackslash(string Path)
		{
			try
			{
				if (Path.Length > 0)
				{
					// Only one trailing backslash is removed: "C:\Dir\\" becomes "C:\Dir\".
					if (CalvaTia.Text.TextFuncs.Right(Path, 1) == "\\")
					{
						Path = Path.Substring(0, Path.Length - 1);
					}
				}

				return Path;
			}
			catch (Exception ex)
			{
				return Path;
			}
		}
	}
}
