/*
 * Holds one logo setup as a plain value: file name, placement, sizing and whether to hide the
 * company name, plus two sets of override width, height and margin.
 */
namespace LanraRel.Config
{
    public struct LogoPrefs
    {
        public string FileName;
        public bool DoNotUseIfPossible;
        public Logo_Type logoType;
        public Logo_Alignment logoAlign;
        public Logo_Sizing logoSizing;
        public bool HideCompanyName;

        public float Override_Width;
        public float Override_Height;
        public float Override_Margin;

        public float Override_Width2;
        public float Override_Height2;
        public float Override_Margin2;

    }
}
