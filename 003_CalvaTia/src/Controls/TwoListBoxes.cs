using System;
using System.Windows.Forms;

namespace CalvaTia.Controls
{
	/// <summary>
	/// Summary description for TwoListBoxes.
	/// </summary>
	public class TwoListBoxes
	{
		public TwoListBoxes()
		{
		}

		/// <summary>
		/// Function empowers to move items from any existing listbox to any other listbox
		/// </summary>
		/// <param name="toRemove">Listbox from where the elements to be removed.</param>
		/// <param name="toAdd">Listbox where the items to be added.</param>
		public static void AddItem(ListBox toRemove,ListBox toAdd)
		{
			int index=0;
			//Text of the item to b added
			String st=toRemove.Text;
			//Get the index of the item to b added 
			index=toAdd.FindString(st,-1);

			//If the item is not already in toAdd then add it
			if(index==-1)
			{
				toAdd.Items.Add(st);
				//Remove the item from toRemove
				toRemove.Items.Remove(st);
			}
		}

	}
}
