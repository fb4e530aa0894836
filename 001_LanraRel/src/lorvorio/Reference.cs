using System.CodeDom.Compiler;

namespace LanraRel.lorvorio
{
    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void CheckForUpgradeCompletedEventHandler(object sender, CheckForUpgradeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void CurrentEmail_GetOnFileCompletedEventHandler(object sender, CurrentEmail_GetOnFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void CurrentEmail_UpdateCompletedEventHandler(object sender, CurrentEmail_UpdateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetSerialInfoCompletedEventHandler(object sender, GetSerialInfoCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetSupportInvoiceCompletedEventHandler(object sender, GetSupportInvoiceCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateVersionInfoCompletedEventHandler(object sender, UpdateVersionInfoCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UserRemovalCodeCompletedEventHandler(object sender, UserRemovalCodeCompletedEventArgs e);
}
