/*
 * Callback shapes for labor kit events: one passes a loaded item's ID, the rest are plain
 * notifications for items, parts, OSR and tools.
 */
namespace LanraRel.Records.Kits
{
    public delegate void LoadedNewItem( long kit_indiv_id);
    public delegate void LaborKit_UpdatedItemInfo();
    public delegate void LaborKit_UpdatedPartsInfo();
    public delegate void LaborKit_UpdatedOSRInfo();
    public delegate void LaborKit_UpdatedToolsInfo();
    public delegate void UpdatePartsOnKitList();
    
}
