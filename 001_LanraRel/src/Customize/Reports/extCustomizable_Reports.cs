/*
 * Extension methods that shift an index between two numberings by one: column 3 maps to 2, and 2
 * maps back to 3.
 */
namespace LanraRel.Customize.Reports
{
    public static class extCustomizable_Reports
    {
        public static int ColIndex_To_FieldInfoID(this Customizable_Reports x,int ColIndex)
        {
            return ColIndex - 1;
        }
        public static int FieldInfoID_To_ColIndex(this Customizable_Reports x, int ColIndex)
        {
            return ColIndex + 1;
        }
    }
    
}
