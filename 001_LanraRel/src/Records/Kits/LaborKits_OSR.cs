using System;
using System.Data;

namespace LanraRel.Records.Kits
{
	/// <summary>
	/// An outside repair of a labor kit item (table Kits_Labor_OSR), with the same charge, cost,
	/// tax and shipping fields a work order's outside repair has.
	/// </summary>
	public class LaborKits_OSR : LaborKits_ChildRecord
	{
		public LaborKits_OSR(string ConnectionString)
			: base(ConnectionString, "Kits_Labor_OSR", "Kits_Labor_OSR_ListAllIds")
		{
		}

		/// <summary>
		/// The ids of the outside repairs of the current kit item.
		/// </summary>
		public DataTable ListItems()
		{
			return ListForItem();
		}

		public string Vendor
		{
			get { return GetText("vendor"); }
			set { SetText("vendor", value, 50); }
		}

		public string PartNumber
		{
			get { return GetText("part_number"); }
			set { SetText("part_number", value, 50); }
		}

		public string Description
		{
			get { return GetText("descrip"); }
			set { SetText("descrip", value, 3999); }
		}

		public double Labor_Charge
		{
			get { return GetDouble("labor_charge"); }
			set { SetDouble("labor_charge", value); }
		}

		public double Labor_Cost
		{
			get { return GetDouble("labor_cost"); }
			set { SetDouble("labor_cost", value); }
		}

		public double Parts_Charge
		{
			get { return GetDouble("parts_charge"); }
			set { SetDouble("parts_charge", value); }
		}

		public double Parts_Cost
		{
			get { return GetDouble("parts_cost"); }
			set { SetDouble("parts_cost", value); }
		}

		public bool Tax_Labor
		{
			get { return GetBool("tax_labor"); }
			set { SetBool("tax_labor", value); }
		}

		public bool Tax_Parts
		{
			get { return GetBool("tax_parts"); }
			set { SetBool("tax_parts", value); }
		}

		public double Ship_In
		{
			get { return GetDouble("ship_in"); }
			set { SetDouble("ship_in", value); }
		}

		public double Ship_Out
		{
			get { return GetDouble("ship_out"); }
			set { SetDouble("ship_out", value); }
		}
	}
}
