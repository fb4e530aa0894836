namespace LanraRel.Customize.Reports
{
    /// <summary>
    /// The custom report designer. Its window lives in the main program; here it is the type that
    /// extCustomizable_Reports's column and field index conversions extend.
    /// </summary>
    public class Customizable_Reports
    {
    }
}
