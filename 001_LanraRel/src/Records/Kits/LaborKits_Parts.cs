using System;
using System.Data;

namespace LanraRel.Records.Kits
{
	/// <summary>
	/// A part (or parts kit) a labor kit item needs (table Kits_Labor_Parts): the quantity, and
	/// the price used when Price_Use is set.
	/// </summary>
	public class LaborKits_Parts : LaborKits_ChildRecord
	{
		public LaborKits_Parts(string ConnectionString)
			: base(ConnectionString, "Kits_Labor_Parts", "Kits_Labor_Parts_ListAllIds")
		{
		}

		/// <summary>
		/// Adds and saves a part line on the current kit item. Does nothing while Kit_Indiv_ID is 0.
		/// </summary>
		public void AddNew(string PartNumber, string Description, double Qty, bool Is_Kit,
			double Price, bool Price_Use, bool No_AutoUpdate_Description)
		{
			AddNew();
			if (!DidFindRecord)
				return;

			this.PartNumber = PartNumber;
			this.Description = Description;
			this.Qty = Qty;
			this.Is_Kit = Is_Kit;
			this.Price = Price;
			this.Price_Use = Price_Use;
			this.No_AutoUpdate_Description = No_AutoUpdate_Description;
			SaveInfo();
		}

		/// <summary>
		/// The ids of the parts of the current kit item.
		/// </summary>
		public DataTable ListParts()
		{
			return ListForItem();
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

		public double Qty
		{
			get { return GetDouble("qty"); }
			set { SetDouble("qty", value); }
		}

		public bool Is_Kit
		{
			get { return GetBool("is_kit"); }
			set { SetBool("is_kit", value); }
		}

		public double Price
		{
			get { return GetDouble("price"); }
			set { SetDouble("price", value); }
		}

		public bool Price_Use
		{
			get { return GetBool("price_use"); }
			set { SetBool("price_use", value); }
		}

		/// <summary>
		/// When set, the description is kept when the master part's description changes.
		/// </summary>
		public bool No_AutoUpdate_Description
		{
			get { return GetBool("no_autoupdate_descrip"); }
			set { SetBool("no_autoupdate_descrip", value); }
		}
	}
}
