/*
 * Writes the rows of a DataTable or DataView to disk as tab-separated text, quoted comma-separated
 * text or DataSet XML, and writes or appends plain strings to files. The delimited writers all
 * follow the same steps: reject a table with no columns, open a StreamWriter on the target,
 * optionally write a header line of column names, then build each row with a separator after every
 * column but the last, so no line ends in a delimiter. Failures inside their try blocks are
 * rethrown as ApplicationException with the original message. AddToString builds the same quoted,
 * comma-joined form one field at a time in a string the caller holds.
 */
using System;
using System.Data;
using System.IO; 

namespace CalvaTia.FileIO
{
	public class WriteCSV
	{
		public WriteCSV()
		{
		}

		/// <summary>
		/// Values are written as their ToString text with no quoting or escaping. Example: columns
		/// A and B with one row (1, x) give the header "A\tB" and the row "1\tx".
		/// </summary>
		public static void WriteTABFile(System.Data.DataTable dt, bool WriteHeaders, string FullFileOutput)
		{
			try
			{ 
				// This exception is thrown inside the try, so the catch below wraps it again;
				// callers still receive an ApplicationException with this message.
				if (dt.Columns.Count == 0)
				{
					throw(new System.ApplicationException("There must be at least one column to export."));
				}
  			    
				// The single-argument StreamWriter constructor creates the file, or overwrites it
				// if it already exists.
				System.IO.StreamWriter fOutput	= new System.IO.StreamWriter(FullFileOutput); 
				string line										= "";
				int i													= 0; 

				if (WriteHeaders)
				{
					// The loop stops one column short, and the last name is then added without a
					// trailing tab. The Count >= 1 test always passes here because tables with no
					// columns were rejected above.
					for (i=0; i<dt.Columns.Count-1; i++)
					{
                        line += dt.Columns[i].ColumnName + "\t";
					}   
					   
					if (dt.Columns.Count >= 1)
					{
                        line += dt.Columns[dt.Columns.Count-1].ColumnName;
					} 
					   
					fOutput.WriteLine(line); 
				}

				// loop through the rows
				for (int j=0; j<dt.Rows.Count; j++)
				{
					// line is reset for each row because it still holds the header or the previous
					// row.
					line = ""; 
					for (i=0; i<dt.Columns.Count-1; i++)
					{
                        line += dt.Rows[j][i].ToString() + "\t";
					} 

					if (dt.Columns.Count >= 1)
					{
						line += dt.Rows[j][dt.Columns.Count-1].ToString();  
					}
					 
                    fOutput.WriteLine(line); 
				} 

				fOutput.Close();
				fOutput							= null;
			}
			catch(System.Exception caught) 
			{
				// The new exception keeps the original message, but its inner exception is the
				// original's InnerException rather than the original exception itself.
				throw(new System.ApplicationException(caught.Message, caught.InnerException));
			} 
		}

        //------------------------------------------------------------------------------------

		public static void WriteCSVFile(DataTable dt, bool WriteHeaders, string FullFileOutput)
		{
			try
			{ 
				if (dt.Columns.Count == 0)
				{
					throw(new System.ApplicationException("There must be at least one column to export."));
				}
  			    
				System.IO.StreamWriter fOutput	= new System.IO.StreamWriter(FullFileOutput); 
				string line										= "";
				int i													= 0; 

				if (WriteHeaders)
				{
					for (i=0; i<dt.Columns.Count-1; i++)
					{
                        // Each header name is wrapped in double quotes and followed by a comma,
                        // except the last name, which has no trailing comma.
                        line += "\"" + dt.Columns[i].ColumnName + "\"" + ",";
					}    
					   
					if (dt.Columns.Count >= 1)
					{
						line += "\"" + dt.Columns[dt.Columns.Count-1].ColumnName + "\"";
					} 
					   
					fOutput.WriteLine(line); 
				}
				
				// loop through the rows
				for (int j=0; j<dt.Rows.Count; j++)
				{
					// initialize line each row  
					line = ""; 
					// loop through the columns for each row
                    for (i = 0; i < dt.Columns.Count - 1; i++)
					{
                        // Every field is quoted and any double quote inside it is doubled, so the
                        // value She said "hi" is written as "She said ""hi""". A DBNull value has
                        // empty ToString text and is written as "".
                        line += "\"" + dt.Rows[j][i].ToString().Replace("\"", "\"\"") + "\"" + ",";
					} 
					  
					if (dt.Columns.Count >= 1)
					{
						line = line + "\"" + dt.Rows[j][dt.Columns.Count-1].ToString().Replace("\"", "\"\"") + "\"";
					}
  
					// write the line..
					fOutput.WriteLine(line); 
				} 

				fOutput.Close();
				fOutput							= null;
			}
			catch(System.Exception caught) 
			{
                throw (new ApplicationException(caught.Message, caught.InnerException));
			}
		}

        /// <summary>
        /// Produces the same output as the DataTable overload, but the rows come from the view, so
        /// the view's filter and sort decide which rows appear and in what order; the columns come
        /// from the underlying table.
        /// </summary>
        public static void WriteCSVFile(System.Data.DataView dv, bool WriteHeaders, string FullFileOutput)
        {
            try
            {
                if (dv.Table.Columns.Count == 0)
                {
                    throw (new System.ApplicationException("There must be at least one column to export."));
                }

                System.IO.StreamWriter fOutput = new System.IO.StreamWriter(FullFileOutput);
                string line = "";
                int i = 0;

                if (WriteHeaders)
                {
                    for (i = 0; i < dv.Table.Columns.Count - 1; i++)
                    {
                        line = line + "\"" + dv.Table.Columns[i].ColumnName + "\"" + ",";
                    }

                    if (dv.Table.Columns.Count >= 1)
                    {
                        line = line + "\"" + dv.Table.Columns[dv.Table.Columns.Count - 1].ColumnName + "\"";
                    }

                    fOutput.WriteLine(line);
                }

                // loop through the rows
                for (int j = 0; j < dv.Count; j++)
                {
                    // initialize line each row
                    line = "";
                    // loop through the columns for each row
                    for (i = 0; i < dv.Table.Columns.Count - 1; i++)
                    {
                        line = line + "\"" + dv[j][i].ToString().Replace("\"", "\"\"") + "\"" + ",";
                    }

                    if (dv.Table.Columns.Count >= 1)
                    {
                        line = line + "\"" + dv[j][dv.Table.Columns.Count - 1].ToString().Replace("\"", "\"\"") + "\"";
                    }

                    // write the line..
                    fOutput.WriteLine(line);
                }

                fOutput.Close();
                fOutput = null;
            }
            catch (System.Exception caught)
            {
                throw (new ApplicationException(caught.Message, caught.InnerException));
            }
        }

        /// <summary>
        /// Renames the caller's table. A copy of it is added to a new DataSet, so the table may
        /// already belong to another DataSet.
        /// </summary>
        public static void WriteXMLFile(System.Data.DataTable dt, string DataSet_Name, string DataTable_Name, string FullFileOutput)
        {
            dt.TableName = DataTable_Name;
            System.Data.DataSet ds = new DataSet(DataSet_Name);
            ds.Tables.Add(dt.Copy());
            // WriteXml called with only a path writes the data without an inline schema.
            ds.WriteXml(FullFileOutput);

            // The DataSet holds only a copy, so the caller's table is not attached to this
            // DataSet afterwards.
            ds.Dispose();
            ds = null;
        }

        public static void WriteStringToFile(string FullFileOutput, string StringToWrite)
        {
            try
            {
                System.IO.StreamWriter fOutput = new System.IO.StreamWriter(FullFileOutput);
                fOutput.Write(StringToWrite);
                fOutput.Close();
                fOutput = null;
            }
            catch (System.Exception caught)
            {
                throw (new ApplicationException(caught.Message, caught.InnerException));
            }
        }

        public static void AppendStringToFile(string FullFileOutput, string StringToWrite)
        {
            try
            {
                // Passing true opens the file for appending and creates it if it does not exist.
                System.IO.StreamWriter fOutput = new System.IO.StreamWriter(FullFileOutput, true);
                fOutput.Write(StringToWrite);
                fOutput.Close();
                fOutput = null;
            }
            catch (System.Exception caught)
            {
                throw (new ApplicationException(caught.Message, caught.InnerException));
            }
        }

		/// <summary>
		/// Adds one CSV field to a line the caller holds: the first field starts the line and later
		/// fields are joined by a comma, each one quoted with inner quotes doubled. Example:
		/// starting from "", adding 5 and then a"b leaves "5","a""b".
		/// </summary>
		public static void AddToString(ref string ExistingString, string StringToAdd)
		{ 
			if (ExistingString == "")
			{
				ExistingString = "\"" + StringToAdd.Replace("\"", "\"\"") + "\"";
			}
			else
			{
				ExistingString = ExistingString + "," + "\"" + StringToAdd.Replace("\"", "\"\"") + "\"";			
			} 
		}
	}
}
