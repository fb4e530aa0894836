/*
 * Reads text files and cuts strings into lines and comma-separated fields. Each parsing method
 * takes its text by ref, returns the first piece and leaves the rest in the variable, so callers
 * loop until the string is empty. The column counters do this with ReadColumnFromLine. The file
 * helpers catch every exception and return whatever value they had reached, which is 0 or "" when
 * the file cannot be opened.
 */
using System;
using System.IO;


namespace CalvaTia.FileIO
{
	public class ReadLine
	{
		public ReadLine()
		{
		}
		
		///<summary>Gets number of columns separated by commas at the top of a file</summary>
		public static int NumberOfColumns(string FullFilePath)
		{
			int ReturnValue=0;
			try
			{
				StreamReader sr = new StreamReader(FullFilePath);
				string FileText="";
				//grab the first line and put in FileText
				FileText=sr.ReadLine();
				// Fields are counted by using up the first line one column at a time, so each call
				// has to shorten FileText or the loop never ends. An empty first line gives 0.
				while(FileText!="")
				{
					ReadLine.ReadColumnFromLine(ref FileText);
					ReturnValue+=1;
				}
				sr.Close();
				sr=null;
			}
			catch(Exception)
			{
			}    
			return ReturnValue;
		}

		public static int NumberOfColumns_InLine(string FullLine)
		{
			int ReturnValue=0;
			try
			{
				string FileText=FullLine;
				// For "a,b,c" the calls return a, then b, then c, and the count is 3.
				while(FileText!="")
				{
					ReadLine.ReadColumnFromLine(ref FileText);
					ReturnValue+=1;
				}
			}
			catch(Exception)
			{
			}    
			return ReturnValue;
		}


		///<summary>Gets number of lines in a file</summary>
		///+doesn't fail+
		public static int NumberOfLines(string FullFilePath)
		{
			int ReturnValue=0;

			try
			{
				StreamReader sr = new StreamReader(FullFilePath);
			
				// Counts until ReadLine returns null, so a trailing newline at the end of the file
				// does not add an extra empty line.
				while(sr.ReadLine()!=null)
				{
					ReturnValue+=1;
				}
			
				sr.Close();
				sr=null;

				return ReturnValue;
			}
			catch(Exception)
			{
			}    
			return ReturnValue;
		}

		///<summary>Gets the first line of a file</summary>
		/// Will return "" if error
		///+doesn't fail+
		public static string ReadFullLine_FromFile(string FullFilePath)
		{
			string ReturnValue="";

			try
			{
				StreamReader sr = new StreamReader(FullFilePath);
			
				// An empty file gives null here rather than "", because ReadLine returns null at
				// the end of the stream.
				ReturnValue=sr.ReadLine();
			
				sr.Close();
				sr=null;

				return ReturnValue;
			}
			catch(Exception)
			{
			}    
			return ReturnValue;
		}

		///<summary>Gets the whole file.</summary>
		///+doesn't fail+
		public static string ReadToEnd_FromFile(string FullFilePath)
		{
			string ReturnValue="";

			try
			{
				StreamReader sr = new StreamReader(FullFilePath);
			
				ReturnValue=sr.ReadToEnd();
			
				sr.Close();
				sr=null;

				return ReturnValue;
			}
			catch(Exception)
			{
			}    
			return ReturnValue;
		}

		///<summary>gets and removes a line from the string</summary>
		///+doesn't fail+
		public static string ReadFullLine(ref string FullLine)
		{
			string ReturnValue="";
			int IndexLocation=0;

			// Only CRLF ends a line, and a lone \n or \r before it is deleted from the result
			// instead of starting a new line. So "a\nb\r\nc" returns "ab" and leaves "c".
			IndexLocation=FullLine.IndexOf("\r\n");
			if(IndexLocation==-1)
			{
				ReturnValue=FullLine;
				FullLine="";
			}
			else
			{
				ReturnValue=FullLine.Substring(0,IndexLocation);
				ReturnValue=ReturnValue.Replace("\n","").Replace("\r","");
				FullLine=FullLine.Substring(IndexLocation+2);
			}
			return ReturnValue;

		}

		public static string ReadFullLine_HalfCarriage(ref string FullLine)
		{
			string ReturnValue="";
			int IndexLocation=0;

			// Splits on \n alone, so a \r before it stays at the end of the returned line:
			// "a\r\nb" gives "a\r" and leaves "b".
			IndexLocation=FullLine.IndexOf("\n");
			if(IndexLocation==-1)
			{
				ReturnValue=FullLine;
				FullLine="";
			}
			else
			{
				ReturnValue=FullLine.Substring(0,IndexLocation);
				ReturnValue=ReturnValue.Replace("\n","");
				FullLine=FullLine.Substring(IndexLocation+1);
			}
			return ReturnValue;

		}

		/// <SUMMARY>+doesnt fail+Used to split string by commas and remove the item</SUMMARY>
		public static string ReadColumnFromLine(ref string FullLine)
		{
			// An empty separator selects the quote-aware comma parsing.
			return ReadColumnFromLine(ref FullLine,"");
		}

		/// Turns off comma rules, just send in a character that isn't found normally
		public static string ReadColumnFromLine(ref string FullLine, string OverrideSeparator)
		{
			try
			{
				int Index=0;
				int Index2=0;
				int Index3=0;
				int Index4=0;
				int Index5=0;
				string mystring="";

				if(OverrideSeparator=="")
				{
					Index=FullLine.IndexOf("\""); //first occurance of "
					// ".",".
					Index2=FullLine.IndexOf("\"",Index+1);
					// ",-1 / ",",
					Index4=FullLine.IndexOf(",");
					// ",-1 / ,-1 / ",-1
					Index5=FullLine.IndexOf(",",Index4+1);
					//".",".
					if(Index2>0)
					{ 
						Index3=FullLine.IndexOf("\"",Index2+1);
					}
					else
						Index3=0;


					//"doesn't really exist
					if((Index>0) && Index3-Index2==1)
						Index2=FullLine.IndexOf("\",");
					// A leading comma means the first field is empty: ",b" returns "" and leaves
					// "b".
					if(Index4==0 && FullLine.Length>1)
					{
						mystring="";
						FullLine=FullLine.Substring(1);

					}
					else if((Index4==0 && Index5==-1) || (Index4==-1 && Index5==-1))
					{
						mystring=FullLine;
						FullLine="";
					}
					else if(Index<Index4 && Index2>Index4) //\" comes before ,
					{
						mystring=FullLine.Substring(1,Index2);
						FullLine=FullLine.Substring(Index2+2);
					}
					else 
					{
						mystring=FullLine.Substring(0,Index4);
						FullLine=FullLine.Substring(Index4+1);
					}
					// Single quotes are doubled, so O'Brien becomes O''Brien, then every double
					// quote is removed and the field is trimmed.
					mystring=mystring.Replace("'","''");

					mystring=mystring.Replace("\"","");
					mystring=mystring.Trim();
					if(mystring==",")
					{
						mystring="";
					}
					return mystring;
				}
				else
				{
					// This mode ignores quotes and splits at the first match of the separator,
					// then skips one character past it, so the separator is expected to be a
					// single character. Tildes are removed from the returned field.
					Index=FullLine.IndexOf(OverrideSeparator);
					if(Index==-1)
					{	
						mystring=FullLine.Replace("~","");
						FullLine="";
						return mystring;
					}
					else
					{
						mystring=FullLine.Substring(0,Index).Replace("~","");
						FullLine=FullLine.Substring(Index+1);
						return mystring;
					}
				}
				
			}
			catch(Exception e)
			{
				// Any failure is thrown again as an ApplicationException with the original
				// message. The inner exception is the caught exception's own InnerException, not
				// the caught exception.
				throw new ApplicationException(e.Message,e.InnerException);
			}			
		}

		}
}
