/*
 * Builds filter expressions as strings. AddToWhereStatement_AndMakeWhere turns an AddFilterType
 * and its arguments into one condition and hands it to AddToWhereStatement, which joins conditions
 * with AND through the ref string. InsertCurrentDate replaces [Date] and [Date,n] markers with
 * today's short date moved by n days, wrapped in quotes.
 */
using System;
using CalvaTia.Text;

namespace CalvaTia.Data
{
	public enum AddFilterType { IsNull, IsNotNull, NumberGreater, TextEqual, TextRange, Date_GreaterEqual, Date_LessEqual }

	public class MakeWhere
	{
		public MakeWhere()
		{
		}

		///Adds some text to existing
		///+doesn't fail+
		public static void AddToWhereStatement(ref string FullLine, string StringToAdd)
		{
			if(FullLine=="")
			{
				FullLine=StringToAdd;
			}
			else
			{
				FullLine=FullLine.Trim();
				// A trailing "and" in any letter case is cut off before appending, so "a=1 AND"
				// plus "b=2" becomes "a=1 AND b=2". Even when StringToAdd is empty, the line is
				// still trimmed and still loses that trailing and.
				if(TextFuncs.Right(FullLine,3).ToLower()=="and")
				{
					FullLine=FullLine.Substring(0,FullLine.Length-3);
				}

				if(StringToAdd!="")
				{
					FullLine=FullLine+" AND " + StringToAdd;
				}
			}
		}

		///By Default, NumberGreater=-999, TextEqualField="",TextRange_From="",TextRange_To=""
		///+doesn't fail+
		public static void AddToWhereStatement_AndMakeWhere(ref string FullLine, AddFilterType o,
			string FieldName, string TextEqualField, string TextRange_From, string TextRange_To, double NumberGreater)
		{
			string AddToLine="";

			switch(o)
			{
				case(AddFilterType.IsNull):
					AddToLine=FieldName + " IS NULL";
					break;
				case(AddFilterType.IsNotNull):
					AddToLine=FieldName + " IS NOT NULL";
					break;
				case(AddFilterType.NumberGreater):
					AddToLine=FieldName + " > " + NumberGreater.ToString();
					break;
				case(AddFilterType.TextEqual):
					//will work for numbers too
					AddToLine=FieldName + " = '"+TextEqualField.Replace("'","''")+"'";
					break;
				case(AddFilterType.TextRange):
					AddToLine=FieldName + " >= '"+TextRange_From.Replace("'","''")+"' AND "
						+FieldName + " <= '"+TextRange_To.Replace("'","''")+"zzzzzz'";
					break;
				case(AddFilterType.Date_GreaterEqual):
					AddToLine=FieldName + " >= '"+TextEqualField.Replace("'","''")+"'";
					break;
				case(AddFilterType.Date_LessEqual):
					AddToLine=FieldName + " <= '"+TextEqualField.Replace("'","''")+"'";
					break;
			}
		
			if(AddToLine!="")
			{
				AddToWhereStatement(ref FullLine,AddToLine);
			}
		}

		///<summary>Find [Date] and [Date, 46] substitution in code 9/13/07</summary>
		public static string InsertCurrentDate(string FullLine)
		{
			// Quotes around a marker are removed first ('[Date]' becomes [Date]) because the
			// replacement adds its own quotes.
			string NewLine=FullLine.Replace("'[","[").Replace("]'","]");
			// The count comes from the original FullLine, while each pass replaces the first
			// marker still left in NewLine.
			int PatternCount=TextFuncs.PatternCount(FullLine,"[Date");
			int SubPatternLoc=0;
			int Index1=0;
			int Index2=0;
			int Index2Diff=0;
			double howmanydays=0;
			string AddString="";
			string mystring="";

			for(int i=0;i<PatternCount;i++)
			{
				SubPatternLoc=NewLine.IndexOf("[Date",0);
				if(SubPatternLoc!=-1)
				{
					Index1=SubPatternLoc;
					Index2=NewLine.IndexOf("]",Index1);
					if(Index2!=-1)
					{
						Index2Diff=Index2-Index1+1;
						AddString=NewLine.Substring(Index1,Index2Diff);
						AddString=AddString.Replace("[Date,","").Replace("[Date","").Replace("]","");
						if(AddString.Trim()!="")
							howmanydays=Convert.ToDouble(AddString);
						else
							howmanydays=0;
						DateTime now=DateTime.Now;
						now=now.AddDays(howmanydays);
						mystring=now.ToShortDateString();
						NewLine=NewLine.Remove(Index1,Index2Diff);
						NewLine=NewLine.Insert(Index1,"'"+mystring+"'");
					}
				}
			}

			return NewLine;
		}

	}
}
