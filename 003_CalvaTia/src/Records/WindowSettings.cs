using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CalvaTia.Records
{
	/// <summary>
	/// Window settings class used to remember the settings of a user's window positions.
	/// </summary>
	public class WindowSettings
	{
		/// <summary>Constructor</summary>
		public WindowSettings()
		{ }

		/// <summary>Gets the settings of a user's window and sets that window to the new position (for a form with just a top and left).  NOTE: No errors are thrown, the function is smart enough to handle screen drastic coordinates that may happen accidentally.</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to get settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <param name="form">The form object to position and resize.</param>
		public static void GetWindowSettings_AndSet(string ConnectionString, string UserName, string BaseFieldName, Form form)
		{
			// Only left and top are applied; the form size is left alone.
			int[] pos = GetWindowSettings(ConnectionString, UserName, BaseFieldName);

			form.Left = pos[0];
			form.Top = pos[1];
		}

		/// <summary>Gets the settings of a user's window (for a form with just a top and left).  NOTE: No errors are thrown, the function is smart enough to handle screen drastic coordinates that may happen accidentally.</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to get settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <returns>An int[] with index 0 as the position from the left, and index 1 as the position from the top.</returns>
		public static int[] GetWindowSettings(string ConnectionString, string UserName, string BaseFieldName)
		{
			int[] returnValue = new int[2];

			try
			{
				if (BaseFieldName.Length > 0)
				{
					// A trailing underscore is added when missing, so "Options" and "Options_"
					// both map to the columns Options_l and Options_t.
					if (BaseFieldName.IndexOf("_", BaseFieldName.Length - 1, 1) == -1)
					{
						BaseFieldName = BaseFieldName + "_";
					}

					// The base name goes straight into the SQL text as part of column names, so it
					// must be an exact column prefix on Users_Windows.
					string strSQL = "SELECT t1." + BaseFieldName + "l, t1." + BaseFieldName + "t FROM Users_Windows as t1, Users as t2 WHERE t2.username = @username AND t1.related_id = t2.id";
					SqlConnection conn = new SqlConnection(ConnectionString);
					conn.Open();
					SqlCommand command = new SqlCommand(strSQL, conn);
					command.Parameters.AddWithValue("@username", UserName);
					SqlDataReader reader = command.ExecuteReader();

					try
					{
						// When the user has no Users_Windows row, Read returns false and GetInt32
						// throws InvalidOperationException; a missing column throws SqlException.
						// Either way a row is created and zeros returned.
						reader.Read();
						returnValue[0] = reader.GetInt32(0);
						returnValue[1] = reader.GetInt32(1);
						reader.Close();
					}
					catch (System.InvalidOperationException ex)
					{
						/// The user doesn't have this record yet - so lets try to create one, and then set our return values back to zero
						reader.Close();
						// The reader is closed first because the same connection is reused to
						// insert the record.
						AddWindowsRecord(conn, UserName);
						returnValue[0] = 0;
						returnValue[1] = 0;
					}
					catch (System.Data.SqlClient.SqlException ex)
					{
						/// The user doesn't have this record yet - so lets try to create one, and then set our return values back to zero
						reader.Close();
						AddWindowsRecord(conn, UserName);
						returnValue[0] = 0;
						returnValue[1] = 0;
					}

					conn.Close();
					conn.Dispose();
					conn = null;
					command.Dispose();
					command = null;
					reader.Close();
					reader = null;
				}
				else
				{
					returnValue[0] = 0;
					returnValue[1] = 0;
				}

				///make sure the left and top are not wildly negative (in case someone accidentally sets their window to a bad position)
				if (returnValue[0] < 0)
				{
					returnValue[0] = 0;
				}
				if (returnValue[1] < 0)
				{
					returnValue[1] = 0;
				}

				return returnValue;
			}
			catch (Exception ex)
			{
				// Any other error, such as a failed connection, gives position 0,0 and no
				// exception.
				returnValue[0] = 0;
				returnValue[1] = 0;
				return returnValue;
			}
		}

		/// <summary>Gets the settings of a user's window and sets that window to the new position and size (for a form with lists).  NOTE: No errors are thrown, the function is smart enough to handle screen drastic coordinates that may happen accidentally.</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to get settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <param name="form">The form object to position and resize.</param>
		public static void GetWindowSettings_Lists_AndSet(string ConnectionString, string UserName, string BaseFieldName, Form form)
		{
			int[] pos = GetWindowSettings_Lists(ConnectionString, UserName, BaseFieldName);

			form.Left = pos[0];
			form.Top = pos[1];
			// The stored size is only applied when it is larger than the form's minimum size, so a
			// zero width or height from a new record leaves the designer size in place.
			if (pos[2] > form.MinimumSize.Width)
			{
				form.Width = pos[2];
			}
			if (pos[3] > form.MinimumSize.Height)
			{
				form.Height = pos[3];
			}
		}

		/// <summary>Gets the settings of a user's window (for a form with lists).  NOTE: No errors are thrown, the function is smart enough to handle screen drastic coordinates that may happen accidentally.</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to get settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <returns>An int[] with index 0 as the position from the left, index 1 as the position from the top, index 2 as the width, and index 3 as the height.</returns>
		public static int[] GetWindowSettings_Lists(string ConnectionString, string UserName, string BaseFieldName)
		{
			int[] returnValue = new int[4];

			try
			{
				if (BaseFieldName.Length > 0)
				{
					// Same naming rule as the position-only version: "Options" reads Options_l,
					// Options_t, Options_w and Options_h.
					if (BaseFieldName.IndexOf("_", BaseFieldName.Length - 1, 1) == -1)
					{
						BaseFieldName = BaseFieldName + "_";
					}

					string strSQL = "SELECT t1." + BaseFieldName + "l, t1." + BaseFieldName + "t, t1." + BaseFieldName + "w, t1." + BaseFieldName + "h FROM Users_Windows as t1, Users as t2 WHERE t2.username = @username AND t1.related_id = t2.id";
					SqlConnection conn = new SqlConnection(ConnectionString);
					conn.Open();
					SqlCommand command = new SqlCommand(strSQL, conn);
					command.Parameters.AddWithValue("@username", UserName);
					SqlDataReader reader = command.ExecuteReader();

					try
					{
						// Width and height are read as well, so all four columns must exist for
						// the base name or the whole read falls into the SqlException path.
						reader.Read();
						returnValue[0] = reader.GetInt32(0);
						returnValue[1] = reader.GetInt32(1);
						returnValue[2] = reader.GetInt32(2);
						returnValue[3] = reader.GetInt32(3);
						reader.Close();
					}
					catch (System.InvalidOperationException ex)
					{
						/// The user doesn't have this record yet - so lets try to create one, and then set our return values back to zero
						reader.Close();
						AddWindowsRecord(conn, UserName);
						returnValue[0] = 0;
						returnValue[1] = 0;
						returnValue[2] = 0;
						returnValue[3] = 0;
					}
					catch (System.Data.SqlClient.SqlException ex)
					{
						/// The user doesn't have this record yet - so lets try to create one, and then set our return values back to zero
						reader.Close();
						AddWindowsRecord(conn, UserName);
						returnValue[0] = 0;
						returnValue[1] = 0;
						returnValue[2] = 0;
						returnValue[3] = 0;
					}

					conn.Close();
					conn.Dispose();
					conn = null;
					command.Dispose();
					command = null;
					reader.Close();
					reader = null;
				}
				else
				{
					returnValue[0] = 0;
					returnValue[1] = 0;
					returnValue[2] = 0;
					returnValue[3] = 0;
				}

				///make sure the left, top, width and height are not wildly negative (in case someone accidentally sets their window to a bad position)
				if (returnValue[0] < 0)
				{
					returnValue[0] = 0;
				}
				if (returnValue[1] < 0)
				{
					returnValue[1] = 0;
				}
				if (returnValue[2] < 0)
				{
					returnValue[2] = 0;
				}
				if (returnValue[3] < 0)
				{
					returnValue[3] = 0;
				}

				return returnValue;
			}
			catch (Exception ex)
			{
				// Only left and top are reset here; width and height keep whatever was read before
				// the error, or 0.
				returnValue[0] = 0;
				returnValue[1] = 0;
				return returnValue;
			}
		}

		/// <summary>Deletes a plethora of windows records for a particular user (so that you don't kill the users database by storing a lot of settings to the users_window table).</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to delete the windows settings for.</param>
		public static void DeleteWindowsRecord(string ConnectionString, string UserName)
		{
			SqlConnection conn = new SqlConnection(ConnectionString);
			conn.Open();
			// Removes every Users_Windows row linked to the user, so the next read creates a fresh
			// row with all values 0.
			SqlCommand command = new SqlCommand("DELETE FROM Users_Windows WHERE Users_Windows.id IN (SELECT t1.id FROM Users_Windows as t1, Users as t2 WHERE t2.username = @username AND t1.related_id = t2.id)", conn);
			command.Parameters.AddWithValue("@username", UserName);
			command.ExecuteNonQuery();
			conn.Close();
			conn.Dispose();
			conn = null;
			command.Dispose();
			command = null;
		}

		/// <summary>Adds a windows record for a username</summary>
		/// <param name="conn">The SqlConnection string to use</param>
		/// <param name="UserName">The username to add the record for.</param>
		private static void AddWindowsRecord(System.Data.SqlClient.SqlConnection conn, string UserName)
		{
			long lngID = 0;

			try
			{
				SqlCommand command = new SqlCommand("SELECT id FROM Users WHERE username = @username", conn);
				command.Parameters.AddWithValue("@username", UserName);
				// ExecuteScalar gives null for an unknown user and Convert gives 0 for that, so
				// the insert below is skipped.
				lngID = Convert.ToInt32(command.ExecuteScalar());
				command.Dispose();
				command = null;
			}
			catch (System.InvalidOperationException ex)
			{
				//user doesn't exist
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				//user doesn't exist
			}

			if (lngID > 0)
			{
				try
				{
					/// user exists
					/// so lets configure a record in the user windows settings table (making sure we don't make a duplicate one), and then put in a record
					DataSet dataSet = new DataSet();
					SqlDataAdapter myAdaptor = new SqlDataAdapter("", conn);
					myAdaptor.SelectCommand.CommandType = CommandType.Text;
					// Existing rows for this user are fetched first, so a second call never adds a
					// duplicate row.
					myAdaptor.SelectCommand.CommandText = "SELECT * FROM Users_Windows WHERE related_id = '" + lngID + "'";
					myAdaptor.Fill(dataSet);

					if (dataSet.Tables[0].Rows.Count == 0)
					{
						DataRow row;

						row = dataSet.Tables[0].NewRow();
						row["related_id"] = lngID;

						// Columns from index 2 on are filled with default values; columns 0 and 1
						// are taken to be id and related_id.
						for (int i = 2; i < dataSet.Tables[0].Columns.Count; i++)
						{
							CalvaTia.Records.BaseRecord.SetField(row, i, false);
						}

						dataSet.Tables[0].Rows.Add(row);

						// The command builder creates the INSERT that Update needs from the SELECT
						// above.
						SqlCommandBuilder cb = new SqlCommandBuilder(myAdaptor);
						myAdaptor.Update(dataSet);
						dataSet.AcceptChanges();

						myAdaptor.Dispose();
						myAdaptor = null;

						dataSet.Dispose();
						dataSet = null;
					}
				}
				catch (System.InvalidOperationException ex)
				{
				}
				catch (System.Data.SqlClient.SqlException ex)
				{
				}
			}
		}

		/// <summary>Sets the settings of a user's window (for a form with just top and left)</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to get settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <param name="left">The position of the window from the left (noted in pixels)</param>
		/// <param name="top">The position of the window from the top (noted in pixels)</param>
		public static void SetWindowSettings(string ConnectionString, string UserName, string BaseFieldName, int left, int top)
		{
			// An empty base name skips the update entirely, without an error.
			if (BaseFieldName.Length > 0 && BaseFieldName.IndexOf("_", BaseFieldName.Length - 1, 1) == -1)
			{
				BaseFieldName = BaseFieldName + "_";
			}

			if (BaseFieldName.Length > 0)
			{
				// An update with no matching row changes nothing; the row is only created by the
				// read methods.
				string strSQL = "UPDATE Users_Windows SET " + BaseFieldName + "l = " + left.ToString() + ", " + BaseFieldName + "t = " + top.ToString() + " WHERE Users_Windows.id = (SELECT t1.id FROM Users_Windows as t1, Users as t2 WHERE t2.username = @username AND t1.related_id = t2.id)";

				try
				{
					SqlConnection conn = new SqlConnection(ConnectionString);
					conn.Open();
					SqlCommand command = new SqlCommand(strSQL, conn);
					command.Parameters.AddWithValue("@username", UserName);
					command.ExecuteNonQuery();
					command.Dispose();
					command = null;
					conn.Close();
					conn.Dispose();
					// Errors are swallowed, so a failed save never reaches the caller.
					conn = null;
				}
				catch (Exception ex) {}
			}
		}

		/// <summary>Sets the settings of a user's window (for a form with just top and left)</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to set settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <param name="form">The form object to get the position from (to set on the window).</param>
		public static void SetWindowSettings(string ConnectionString, string UserName, string BaseFieldName, Form form)
		{
			SetWindowSettings(ConnectionString, UserName, BaseFieldName, form.Left, form.Top);
		}

		/// <summary>Sets the settings of a user's window (for a form with left, top, width and height)</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to set settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <param name="form">The form object to get the position and size from (to set on the window).</param>
		public static void SetWindowSettings_Lists(string ConnectionString, string UserName, string BaseFieldName, Form form)
		{
			SetWindowSettings_Lists(ConnectionString, UserName, BaseFieldName, form.Left, form.Top, form.Width, form.Height);
		}

		/// <summary>Sets the settings of a user's window (for a form with left, top, width and height)</summary>
		/// <param name="ConnectionString">The SqlConnection string to use</param>
		/// <param name="UserName">The username to set settings for</param>
		/// <param name="BaseFieldName">Typically the name of the task that can be derived from the form name.  For example if the form was "frmOptions", the BaseFieldName would be "Options".</param>
		/// <param name="left">The position of the window from the left (noted in pixels)</param>
		/// <param name="top">The position of the window from the top (noted in pixels)</param>
		/// <param name="width">The width (noted in pixels)</param>
		/// <param name="height">The height (noted in pixels)</param>
		public static void SetWindowSettings_Lists(string ConnectionString, string UserName, string BaseFieldName, int left, int top, int width, int height)
		{
			try
			{
				if (BaseFieldName.Length > 0)
				{
					if (BaseFieldName.IndexOf("_", BaseFieldName.Length - 1, 1) == -1)
					{
						BaseFieldName = BaseFieldName + "_";
					}

					string strSQL = "UPDATE Users_Windows SET " + BaseFieldName + "l = " + left.ToString() + ", " + BaseFieldName + "t = " + top.ToString() + ", " + BaseFieldName + "w = " + width.ToString() + ", " + BaseFieldName + "h = " + height.ToString() + " WHERE Users_Windows.id = (SELECT t1.id FROM Users_Windows as t1, Users as t2 WHERE t2.username = @username AND t1.related_id = t2.id)";
					SqlConnection conn = new SqlConnection(ConnectionString);
					conn.Open();
					SqlCommand command = new SqlCommand(strSQL, conn);
					command.Parameters.AddWithValue("@username", UserName);
					command.ExecuteNonQuery();
					command.Dispose();
					command = null;
					conn.Close();
					conn.Dispose();
					conn = null;
				}
			}
			catch (Exception ex) {}
		}
	}
}
