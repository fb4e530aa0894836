/*
 * Checks and records system reminders through two stored procedures. Show_Reminder passes a
 * reminder type and a day interval to System_Reminders_Get and returns its boolean result, while
 * Update_Reminder passes the type to System_Reminders_Set. Each method builds a SqlCommand holding
 * only parameters and disposes it after the call.
 */
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Config
{
	public class SystemReminders
	{
		public static bool Show_Reminder(string ConnectionString, SystemReminder ReminderType, int Every_X_Days)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@type", SqlDbType.Int, 4);
			cmd.Parameters.Add("@every_x_days", SqlDbType.Int, 4);

			// The enum is cast to its integer value to match the Int parameter.
			cmd.Parameters["@type"].Value = (int)ReminderType;
			cmd.Parameters["@every_x_days"].Value = Every_X_Days;

			bool b = AccessSP.Boolean_SP(ConnectionString, "System_Reminders_Get", cmd);

			cmd.Dispose();
			cmd = null;

			return b;
		}

		public static void Update_Reminder(string ConnectionString, SystemReminder ReminderType)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@type", SqlDbType.Int, 4);

			cmd.Parameters["@type"].Value = (int)ReminderType;

			AccessSP.NonQuery(ConnectionString, "System_Reminders_Set", cmd);

			cmd.Dispose();
			cmd = null;
		}
	}
}
