/*
 * Turns error codes and raw error texts into messages for the user. A code such as sec101 or db108
 * is trimmed, lowercased and matched against a fixed table of cases. Any other text is searched
 * for known fragments of SQL Server, file system, printing and data-table errors, and the first
 * fragment found picks the message. When nothing matches, GetErrorMessage(string, bool) either
 * returns an empty string or falls back to the generic message built by GetErrorMessage(string,
 * string), which GetErrorMessage_Detailed also uses so that it can attach a stack trace.
 */
using System;

namespace LanraRel.Messages
{
	/// <summary>
	/// Summary description for ErrorMessages.
	/// </summary>
	public class ErrorMessages
	{
		public ErrorMessages()
		{
		}

		/// <summary>
		/// Builds the generic message for an unrecognized error: a fixed heading, the given text
		/// under [Message], and StackTrace under [Additional Info]. Either part may be empty; the
		/// fallback at the end of the lookup passes an empty trace.
		/// </summary>
		public static string GetErrorMessage(string ErrMessage, string StackTrace)
		{
			string Message= "A non-defined error has occurred in EBis.\r\n\r\n" +
			"[Message]\r\n" +
			ErrMessage + "\r\n\r\n[Additional Info]\r\n" + StackTrace;

			return Message;
		}

		/// <summary>
		/// Tries the code table and fragment search first, asking for an empty string when nothing
		/// matches, and only then builds the generic message with the stack trace. For ErrNum
		/// "db100" the known text is returned and StackTrace is dropped; for unknown text the
		/// result carries both.
		/// </summary>
		public static string GetErrorMessage_Detailed(string ErrNum, string StackTrace)
		{
			string strMsg = LanraRel.Messages.ErrorMessages.GetErrorMessage(ErrNum, true);
			// An empty string can only mean that no case matched, since every recognized case
			// returns non-empty text.
			if(strMsg == "")
				return LanraRel.Messages.ErrorMessages.GetErrorMessage(ErrNum, StackTrace);
			else
				return strMsg;
		}

		/// <summary>
		/// Never returns an empty string: input that matches nothing ends in the generic message
		/// with no stack trace.
		/// </summary>
		public static string GetErrorMessage(string ErrNum)
		{
			return LanraRel.Messages.ErrorMessages.GetErrorMessage(ErrNum, false);
		}
		/// <summary>
		/// ErrNum must not be null, because Trim is called on it first. Codes are compared after
		/// trimming and lowercasing, so " SEC101 " finds the sec101 case, while the fragment tests
		/// in the default branch use the untrimmed ErrNum.
		/// </summary>
		public static string GetErrorMessage(string ErrNum, bool ReturnNothingIfNotExist)
		{
			// Suffix appended only to some permission messages; sec666, sec100.1, sec104 and
			// several others are returned without it.
			string additional = "\r\n\r\nPlease contact your administrator if you feel you have reached this error by mistake.";
			switch (ErrNum.Trim().ToLower())
			{
				//Security Errors
				case "sec666":
					return "You entered an invalid Username or Password, or this account has been disabled.  Please try again.";
				case "sec100":
					return "You do not have access to edit this field." + additional;
				// Codes with a suffix such as .1 or noreopen are separate cases matched as whole
				// strings, so sec100.1 never falls back to the sec100 text.
				case "sec100.1":
					return "You do not have access to to edit Master Parts records, which is needed to complete this operation.";
				case "sec101":
					return "You do not have access to delete this record." + additional;
				case "sec102":
					return "You do not have access to create a new record." + additional;
				case "sec103":
					return "You do not have access to view this information." + additional;
				case "sec104":
					return "You must have administrative access in order to use this feature.";
				case "sec104.1":
					return "You must have administrative access and Admin \"Delete All\" access in order to use this feature.";
				case "sec105":
					return "You do not have access to change the status of this item." + additional;
				case "sec105noreopen":
					return "You do not have access to reopen this item." + additional;
				case "sec106":
					return "You do not have \"create\"access, therefore this quote cannot be converted.";
				case "sec109":
					// Unlike the other sec codes, this one reports a lock set by the accounting
					// integration rather than a missing permission, so it points the user to
					// accounting instead of to an administrator.
					return " This item has been completely locked by the accounting integration, and cannot be reopened.\r\n\r\nPlease notify accounting regarding any changes that need to be made.";
				case "sec107":
					// Lists every access right the import needs, so the user can check all of them
					// at once.
					return "You do not have the proper access to import a W/O or R/O.  Please make sure the following access is granted to your account:\r\n\r\nAll 'Create' and 'Edit' access for a Work Order\r\nAll 'Create' and 'Edit' access for a Repair Order (even if you do not have the module)\r\n'Create' and 'Edit' for Customers\r\n'Create' and 'Edit' for Aircraft";
                case "sec108":
                    return "The code entered does not have technician inspector access.";

				//Record Locking Errors
				case "sec200":
					// Record locking codes start at sec200 and reuse the sec prefix.
					return "The record is locked and cannot be edited.  Please unlock the record and try again.";
					//UI Errors
				case "ui100":
					return "This field is locked and cannot be edited.";
				case "ui101":
					return "The max # of characters has been entered.";
				case "ui102":
					return "The value entered is not a valid number.";
				case "ui103":
					return "Invalid data was entered into this field.";
                    
                //ui500: Show Prop fields on W/O Aircraft
                case "ui500":
                    return "The current type of aircraft is 'Jet' and therefore there are no Prop fields available.";

                //ui600:  cannot display this field on the list because it can contain alot of data
                case "ui600":
                    return "This field cannot be displayed on the list because it can contain too much information.";

				//Database Errors
				case "db100":
					return "No record was found for the requested item.";
				case "db101":
					return "This record already exists and therefore cannot be added again.";
				// Aircraft-specific variant of db101, chosen by its own code rather than by
				// anything the caller passes besides the code.
				case "db101-ac":
					return "This aircraft already exists for this customer and therefore cannot be added again.";
				case "db102":
					return "The record was not updated.";
				case "db103":
					return "The record was not inserted.";
				case "db104":
					return "Please enter correct information into all fields and try again.";
				case "db105":
					return "The record was not deleted due to an error that occurred.";
				case "db106":
					return "This item could not be renamed for an unknown reason.";
				case "db107":
					// Returned when an item is shared with other locations. The message directs
					// the user to the Admin Menu to remove it.
					return "This item could not be deleted because it is used by other loations.\r\nThis item can only be removed from the Admin Menu.";
				case "db108":
					return "This item could not be added or updated because it would cause a duplicate entry.";

					//Specific Database Task Errors
				case "db200":
					return "Please enter a valid identifier for this company.";
				case "db201":
					return "The specified item could not be deleted because it does not exist.";

				case "db400":
					return "The main supplier record could not be found.";

				case "db500":
					return "The serial number already exists for this part number.";
				case "db501":
					return "The parts file does not exist for the specified supplier.";
				case "db502":
					return "The part could not be found for the specified supplier.";
				case "db503":
					return "The part number does not exist, and therefore cannot be added.";

				case "db600":
					return "The destination is not valid.";
				case "db601":
					return "The process cannot be completed because the OTC invoice does not have a status of \"Open\".";


				// The db666 to db670 group covers connection settings, an empty database and
				// changes made at the same time by another user.
				case "db666":
					return "The connection you have entered in Database Connection Preferences is not valid.";
				case "db667":
					return "No records exist in the database.";
				case "db668":
					return "The record could not be updated because it was recently modified or deleted by another user.  Please try again later.";
				case "db669":
					return "The record could not be deleted because it may have been deleted by another user.";
				case "db670":
					return "Invalid information was entered and therefore the task cannot be completed.";

				case "db700":
					return "The item is locked.  Make sure that the status is \"Open\" and it has not been inspected.";
				case "db701":
					return "An invalid technician code was entered, therefore the process cannot be completed.";
				case "db702":
					// Names the user preference and the access right on which changing another
					// technician's data depends.
					return "The current technician has invalid security access to make the desired changes.\r\n\r\nPossible solutions include:\r\nMake sure the current logged in username has 'Change Other Tech Info' checked in their user prefs.\r\nThe user may not have 'Add Time Overrides' access.";
				case "db703":
					return "You are trying to delete a Parts Kit.  Please remove the individual Parts Kit records first.";
				case "db704":
					return "The technician is already logged in under another item.";
				case "db705":
					return "The sign-off cannot be added because a sign-off already exists for this item."; 
				case "db706":
					return "An invalid inspector code was entered.";
				case "db707":
					return "This field cannot be edited because it is a kit overview record.";
				case "db708":
					return "EBis could not find the main R/O record, therefore a sub-R/O could not be created.";
				case "db709":
					return "A grouping cannot be added to an item that has a labor kit name.";
				case "db710":
					return "The specified labor kit name already exists and cannot be added again.";
					
				case "db800":
					return "The selected Purchase Order does not have a status of \"Open\", therefore the operation could not be completed.";
				
				case "db300":
					return "The custom filter could not be created.  Please try again.";
				case "db301":
					return "The summary field could not be added to the custom report.";
				case "db302":
					return "EBis could not find the aircraft record and therefore this operation cannot continue.";
					
				//Config Errors
				case "cfg100":
					// Config codes report exceeded limits on locations and company names.
					return "You have exceeded the allowed amount of locations.";
				case "cfg102":
					return "You have exceeded the allowed amount of company names.";
                case "cfg103":
                    // Reported when the schema XML file needed for custom lists is missing from
                    // the main program directory.
                    return "The EBisSchema.xml file is missing.  This file must be placed in the main EBis directory.\r\n\r\nThis file is required for making Custom Lists.";
					//Report Errors
				case "rpt100":
					return "One or more fields you selected for this report no longer exist.  Please reconfigure this custom report and try again.";
				case "rpt101":
					return "The report name selected is invalid.";

				// Text that matches no code is searched by substring in a fixed order, and the
				// first test that succeeds decides the result. A text containing two known
				// fragments therefore gets the message of the earlier test.
				default:
                    // Checked before the else-if chain and with case sensitivity, so any text
                    // containing (404) Not Found maps to the connection message whatever else it
                    // says.
                    if (ErrNum.IndexOf("(404) Not Found") != -1)
                    {
                        return "A connection could not be made with the server.  Please try again later.";
                    }

					// Tests written with ToLower ignore case. The others, such as the
					// process-in-use and disk-space tests, need the exact capitalization of the
					// original text.
					if(ErrNum.ToLower().IndexOf("cannot set zoom to page") != -1  || ErrNum.ToLower().IndexOf("margins are too large") != -1)
					{
						// Page zoom and margin failures from viewing or printing share one message
						// about the margin range.
						return "The margins are not in the specified range.\r\nIf you are viewing or printing a log book label, try using \"0.2\" or similiar numbers for all margins.\r\n\r\nIf printing another report, please change your default printer to a standard printer and try again.";				
					}
					else if(ErrNum.ToString().IndexOf("it is being used by another process") != -1)
					{
						// The caller's text is not included here, so the user is only told to
						// close the file.
						return "This operation cannot continue because the file specified is currently in use by another process.\r\n\r\nPlease close the specified file and try again.";				
					}
					else if (ErrNum.ToLower().IndexOf("path specified could not be found") != -1  
							|| ErrNum.ToLower().IndexOf("part of the path") != -1  
							|| (ErrNum.ToLower().IndexOf("access to the path") != -1 && ErrNum.ToLower().IndexOf("is denied") != -1))
					{
						// Any of three path fragments selects this message; the third requires
						// both "access to the path" and "is denied". The raw text is appended so
						// the user can see which path failed.
						return "EBis is trying to access a location that could not be accessed.  If you are accessing stored photos or files, please make sure the computer has a valid network connection, the path exists, and you have valid user access.\r\n\r\nIf using Windows 7 or 8, try entering the full path, i.e. \\\\SERVER\\EBisShared\r\ninstead of the mapped drive letter set in View > Preferences > General tab.\r\n\r\nIf errors persist, please contact your IT department.\r\n\r\nAdditional Info:\r\n" + ErrNum;
					}
					else if (ErrNum.IndexOf("not enough space on the disk") != -1)
					{
						return "The operation could not continue because there is not enough space on the disk.\r\n\r\nPlease contact your administrator.";				
					}
					else if(ErrNum.IndexOf("INSERT statement conflicted with COLUMN FOREIGN KEY constraint 'FK_MParts_PerLoc'. The conflict occurred in database 'EBis3', table 'MParts', column 'part_number'") != -1)
					{
						// Matches one foreign key conflict on the master parts table exactly,
						// including the constraint, database, table and column names, so any
						// difference in that text skips this branch.
						return "EBis could not save the parts record because the general Master Parts record could not be found.\r\nPlease re-open Master Parts and try again.";
						
					}
					else if(ErrNum.ToLower().IndexOf("sql server not found") != -1
						|| ErrNum.ToLower().IndexOf("sql server does not exist") != -1 
						|| ErrNum.ToLower().IndexOf("general network error") != -1)
					{
						
						// Connection failures are found through any of three lowercase fragments.
						// The raw text follows "Reason:" so the underlying cause is kept.
						return "EBis could not connect to your SQL Server and complete this operation.\r\n\r\n"
							+ "Please restart EBis.  If the problem persists, contact your SQL System Administrator.\r\n\r\nReason:\r\n" + ErrNum;
					}
					else if(ErrNum.IndexOf("transport-level error has occurred when receiving results from the server") != -1)
					{
						// A transport-level error while receiving results is reported as a lost
						// network connection, with the raw text appended.
						return "EBis has lost its connection to the network.  " +
							"Please make sure your network connection is valid and try again.  " +
							"If problems persist, please contact your network administrator.\r\n\r\n[Additional Info]\r\n" + ErrNum;
					}
					else if(ErrNum.ToLower().IndexOf("could not find stored procedure") != -1)
					{
						// A missing stored procedure and, in the next branch, an invalid object
						// name return the same step-by-step database upgrade instructions.
						return "An error occurred trying to run a stored procedure that is missing from the database.  Pleave have your system administrator do the following:\r\n\r\nMake sure all users are not in EBis 3.\r\n\r\nGo to the server computer.\r\n\r\nGo to the c:\\Program Files\\EBis 3 folder.\r\n\r\nDouble-click on the \"UpgradeDB3.exe\" file.\r\n\r\nType in the server information and password and press \"Connect\".\r\n\r\nThen press the \"Show Advanced Options\" link.\r\n\r\nType in 3150 next to \"Update Fields >= Version\".\r\nDO NOT check the \"Do Complete Upgrade...\" option, and DO NOT press the \"Clear All Stored Procedures\" link.\r\n\r\nOnce you have typed in 3150, press the \"Upgrade Database Structure\" button, \r\nand it will perform the necessary upgrades to your database.\r\n\r\nOnce this has been completed, press OK at the message that appears and you can continue to use EBis.";
					}
					else if(ErrNum.ToLower().IndexOf("invalid object name") != -1)
					{
						return "An error occurred trying to access a table or record.  Pleave have your system administrator do the following:\r\n\r\nMake sure all users are not in EBis 3.\r\n\r\nGo to the server computer.\r\n\r\nGo to the c:\\Program Files\\EBis 3 folder.\r\n\r\nDouble-click on the \"UpgradeDB3.exe\" file.\r\n\r\nType in the server information and password and press \"Connect\".\r\n\r\nThen press the \"Show Advanced Options\" link.\r\n\r\nType in 3150 next to \"Update Fields >= Version\".\r\nDO NOT check the \"Do Complete Upgrade...\" option, and DO NOT press the \"Clear All Stored Procedures\" link.\r\n\r\nOnce you have typed in 3150, press the \"Upgrade Database Structure\" button, \r\nand it will perform the necessary upgrades to your database.\r\n\r\nOnce this has been completed, press OK at the message that appears and you can continue to use EBis.";
					}
					else if(ErrNum.IndexOf("The log file for database") != -1 && ErrNum.IndexOf("is full") != -1)
					{
						// Both fragments are required, so a full log file message is recognized
						// whichever database it names.
						return "Your database log file is full.  Please download:\r\nhttp://www.sellaren.com/support/Clear_Transaction_Log.zip\r\n\r\nand follow the instructions in the zip file.";
					}
					else if(ErrNum.ToLower().IndexOf("failed to open") != -1 && ErrNum.ToLower().IndexOf("printer") != -1)
					{
						// Both "failed to open" and "printer" are required, so other open failures
						// fall through to later tests.
						return "EBis can not access the printer.\r\nIf it is a network printer, make sure full access has been granted for the Windows user account.\r\nIf this problem persists, try printing to a printer connected to this local computer.\r\n\r\nAdditional Error Information:\r\n" + ErrNum;
					}
					else if(ErrNum.ToLower().IndexOf("method not found") != -1)
					{
						// This branch and the next two return identical restart instructions for a
						// missing method, a parameter that was not supplied, or too many
						// arguments, each followed by the raw text.
						return "EBis is missing a function that was included in an upgrade.\r\n\r\nPlease close EBis, and restart it:\r\nWhen the \"Initializing... Press the SHIFT key to configure or wait for start\" message appears, press the CTRL key.\r\nThis will force copy the newest files from the server.\r\n\r\nAdditional Error Information:\r\n" + ErrNum;
					}
					else if(ErrNum.ToLower().IndexOf("expects parameter") != -1 && ErrNum.ToLower().IndexOf("which was not supplied") != -1)
					{
						return "EBis is missing a function that was included in an upgrade.\r\n\r\nPlease close EBis, and restart it:\r\nWhen the \"Initializing... Press the SHIFT key to configure or wait for start\" message appears, press the CTRL key.\r\nThis will force copy the newest files from the server.\r\n\r\nAdditional Error Information:\r\n" + ErrNum;
					}
					else if(ErrNum.ToLower().IndexOf("procedure or function") != -1 && ErrNum.ToLower().IndexOf("has too many arguments specified") != -1)
					{
						return "EBis is missing a function that was included in an upgrade.\r\n\r\nPlease close EBis, and restart it:\r\nWhen the \"Initializing... Press the SHIFT key to configure or wait for start\" message appears, press the CTRL key.\r\nThis will force copy the newest files from the server.\r\n\r\nAdditional Error Information:\r\n" + ErrNum;
					}
					else if(ErrNum.IndexOf("SQL Server does not exist or access denied.") != -1)
					{
						return "This task could not be completed because EBis could not connect to the database server at this time.\r\n\r\nPlease check the connection to your network and try again.  Please go here for more information:\r\nhttp://support.microsoft.com/?id=328306\r\n\r\n[Additional Information]\r\nSQL Server does not exist or access denied.";
					}
					else if(ErrNum.IndexOf("Timeout expired.  The timeout period elapsed prior to completion of the operation or the server is not responding.") != -1)
					{
						// The timeout text is matched exactly, including the double space after
						// its first sentence, and the message repeats that fixed text instead of
						// appending ErrNum.
						return "This task could not be completed because the database server was too busy.  Please try again in a moment.\r\n\r\n[Additional Information]\r\nTimeout expired.  The timeout period elapsed prior to completion of the operation or the server is not responding.";
					}
                    else if (ErrNum.IndexOf("This may have occurred because all pooled connections were in use and max pool size was reached") != -1)
                    {
                        // Pool exhaustion gets the same busy-server wording as the timeout, but
                        // the full original text is appended.
                        return "This task could not be completed because the database server was too busy.  Please try again in a moment.\r\n\r\n[Additional Information]\r\n" + ErrNum;
                    }
					else if(ErrNum.IndexOf("Tried to access printer") != -1)
					{
						// Printer settings failure, with the original text appended.
						return "This report could not be printed because the selected printer cannot be used with the needed settings.\r\n\r\n[Additional Information]\r\n" + ErrNum;
					}
					else if(ErrNum.Length >= 6 && ErrNum.Substring(0,6) == "Column" && ErrNum.IndexOf("does not belong to table") != -1)
					{
						// The length guard keeps Substring(0,6) from throwing on text shorter than
						// six characters. Only text that begins with "Column" (case-sensitive) and
						// mentions "does not belong to table" reaches this branch.
						return "EBis is missing a field that is required to run.  Please close EBis and re-run the UpgradeDB3.exe application.\r\n\r\nIf the problem persists, please contact SellaRen.\r\n\r\n[Additional Info]\r\n" + ErrNum;
					}
					else if(ErrNum.IndexOf("There is no row at position 0") != -1)
					{
						// This branch and the next cover DataTable rows that are missing or
						// deleted, so the user is told to reopen or reload.
						return "The record could not be found to complete this operation.  Please re-open the item and try again.";
					}
					else if(ErrNum.IndexOf("Deleted row information cannot be accessed through the row") != -1)
					{
						return "The record you are attempting to access cannot be found.  Please reload the screen and try again.";
					}
					else if(ReturnNothingIfNotExist==true)
					{
						// Callers that pass true use the empty string as a no-match signal, as
						// GetErrorMessage_Detailed does.
						return "";
					}
					else
					{
						// The empty string argument selects the string overload, so the result is
						// the generic message with ErrNum as its text and no additional info. For
						// example, "xyz" gives the heading, xyz under [Message], and an empty
						// [Additional Info] section.
						return LanraRel.Messages.ErrorMessages.GetErrorMessage(ErrNum, "");
					}
			}
		}
	}
}
