/*
 * Page header logo choices numbered 1 to 4, so the default value 0 matches none.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Customize.Reports
{
    public enum PageHeaderChoice { NoLogo = 1, SquareLogo = 2, LongLogo = 3, SuperLongLogo = 4 };
}
