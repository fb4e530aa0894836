namespace LanraRel.GARRITIX_Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void SendGeneric_MessageCompletedEventHandler(object sender, SendGeneric_MessageCompletedEventArgs e);
}
