/*
 * Callback shapes for customer events: aircraft deleted or engine changed by registration number,
 * customer renamed with old then new name, notes presence, and plain notifications.
 */
namespace LanraRel.Records.Customers
{
    public delegate void DeletedAircraft(string RegNumber);
    public delegate void UpdatedMultiCheckBox();
    public delegate void AddedInspectionItem();
    public delegate void ChangedEngineType(string RegNumber);
    public delegate void AddedShipToAddressDescrip(string descrip);
    public delegate void RenamedCustomer(string OldName, string NewName);
    public delegate void NotesHasValue(bool HasInfo);
   
    
}
