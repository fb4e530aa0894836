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

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Web.Services.WebServiceBinding(Name="GetInfoSoap", Namespace="http://tempuri.org/")]
    public class GetInfo : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private bool useDefaultCredentialsSetExplicitly;

        public GetInfo()
        {
            this.Url = global::LanraRel.Properties.Settings.Default.LanraRel_lorvorio_CCUpdate;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true)
                            && (this.useDefaultCredentialsSetExplicitly == false))
                            && (this.IsLocalFileSystemWebService(value) == false)))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/GetSerialInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetSerialInfo(string CompanyName, string City, string Serial, int Licensed, string Support_end)
        {
            object[] results = this.Invoke("GetSerialInfo", new object[] {
                        CompanyName,
                        City,
                        Serial,
                        Licensed,
                        Support_end});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethod("http://tempuri.org/CurrentEmail_GetOnFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CurrentEmail_GetOnFile(string CompanyName, string City, string Serial, int Licensed, string Support_end, string Email)
        {
            object[] results = this.Invoke("CurrentEmail_GetOnFile", new object[] {
                        CompanyName,
                        City,
                        Serial,
                        Licensed,
                        Support_end,
                        Email});
            return ((string)(results[0]));
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null)
                        || (url == string.Empty)))
            {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    public class CheckForUpgradeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CheckForUpgradeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    public class CurrentEmail_GetOnFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CurrentEmail_GetOnFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    public class CurrentEmail_UpdateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CurrentEmail_UpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    public class GetSerialInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetSerialInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    public class GetSupportInvoiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetSupportInvoiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    public class UpdateVersionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UpdateVersionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    public class UserRemovalCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UserRemovalCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }
}
