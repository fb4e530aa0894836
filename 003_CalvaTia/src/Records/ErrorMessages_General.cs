/*
 * Maps short error codes to fixed user messages. Codes beginning "ui" cover input problems and
 * codes beginning "sec" cover missing access rights.
 */
using System;

namespace CalvaTia.Records
{
	public class ErrorMessages_General
	{
		public ErrorMessages_General()
		{
		}


		public static string GetErrorMessage(string ErrorNumber)
		{
			string strRet			= "";
			// Trimming and lowercasing make " UI101 " match "ui101".
			ErrorNumber				= ErrorNumber.Trim().ToLower();

			switch(ErrorNumber)
			{
				case "ui100":
					strRet			= "This field is locked and cannot be edited.";
					break;
				case "ui101":
					strRet			= "The max number of characters has been entered.";
					break;
				case "ui102":
					strRet			= "The value entered is not a valid number.";
					break;
				case "ui103":
					strRet			= "Invalid data was entered into this field.";
					break;


				case "sec100":
					strRet			= "This user account does not have the proper access to edit information.";
					break;
				case "sec101":
					strRet			= "This user account does not have the proper access to delete a record.";
					break;
				case "sec102":
					strRet			= "This user account does not have the proper access to create a record.";
					break;
			}
			// An unknown code returns an empty string, not an exception.
			return strRet;
		}
	}
}
