using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.Customers
{
	public class Aircraft : EBisGeneral_Record
	{
		public Aircraft(string ConnectionString, string UserName)
		{
		}
	}
}
