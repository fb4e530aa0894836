using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


namespace LanraRel.Parts_Generic
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetPartPricingCompletedEventHandler(object sender, GetPartPricingCompletedEventArgs e);
}
