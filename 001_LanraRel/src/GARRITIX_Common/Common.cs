namespace LanraRel.GARRITIX_Common {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CommonSoap", Namespace="http://tempuri.org/")]
    public partial class Common : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback SendGeneric_MessageOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;

        public Common() {
            this.Url = "http://203.0.113.10/webservices/Common.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            } else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event SendGeneric_MessageCompletedEventHandler SendGeneric_MessageCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendGeneric_Message", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendGeneric_Message(string To, string From_Name, string From_Email, string Subject, string Body) {
            object[] results = this.Invoke("SendGeneric_Message", new object[] {
                        To,
                        From_Name,
                        From_Email,
                        Subject,
                        Body});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSendGeneric_Message(string To, string From_Name, string From_Email, string Subject, string Body, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendGeneric_Message", new object[] {
                        To,
                        From_Name,
                        From_Email,
                        Subject,
                        Body}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndSendGeneric_Message(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SendGeneric_MessageAsync(string To, string From_Name, string From_Email, string Subject, string Body) {
            this.SendGeneric_MessageAsync(To, From_Name, From_Email, Subject, Body, null);
        }
        
        /// <remarks/>
        public void SendGeneric_MessageAsync(string To, string From_Name, string From_Email, string Subject, string Body, object userState) {
            if ((this.SendGeneric_MessageOperationCompleted == null)) {
                this.SendGeneric_MessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendGeneric_MessageOperationCompleted);
            }
            this.InvokeAsync("SendGeneric_Message", new object[] {
                        To,
                        From_Name,
                        From_Email,
                        Subject,
                        Body}, this.SendGeneric_MessageOperationCompleted, userState);
        }
        
        private void OnSendGeneric_MessageOperationCompleted(object arg) {
            if ((this.SendGeneric_MessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendGeneric_MessageCompleted(this, new SendGeneric_MessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SendGeneric_MessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal SendGeneric_MessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
