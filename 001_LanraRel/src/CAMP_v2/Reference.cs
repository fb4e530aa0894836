namespace LanraRel.CAMP_v2 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CAMPIntegrationSoap", Namespace="http://campsystems.com")]
    public class CAMPIntegration : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetWorkorderRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateWorkorderResponseOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogInOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogOffOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public CAMPIntegration() {
            this.Url = global::LanraRel.Properties.Settings.Default.LanraRel_CAMP_v2_CAMPIntegration;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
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
        public event GetWorkorderRequestCompletedEventHandler GetWorkorderRequestCompleted;
        
        /// <remarks/>
        public event UpdateWorkorderResponseCompletedEventHandler UpdateWorkorderResponseCompleted;
        
        /// <remarks/>
        public event LogInCompletedEventHandler LogInCompleted;
        
        /// <remarks/>
        public event LogOffCompletedEventHandler LogOffCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://campsystems.com/GetWorkorderRequest", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("WorkPackageTaskCodesResponse", IsNullable=true)]
        public WORKPACAKGETASKCODESRESPONSE GetWorkorderRequest(string sSecurityKey, WORKPACAKGETASKCODESREQUEST oRequest) {
            object[] results = this.Invoke("GetWorkorderRequest", new object[] {
                        sSecurityKey,
                        oRequest});
            return ((WORKPACAKGETASKCODESRESPONSE)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetWorkorderRequest(string sSecurityKey, WORKPACAKGETASKCODESREQUEST oRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetWorkorderRequest", new object[] {
                        sSecurityKey,
                        oRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public WORKPACAKGETASKCODESRESPONSE EndGetWorkorderRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WORKPACAKGETASKCODESRESPONSE)(results[0]));
        }
        
        /// <remarks/>
        public void GetWorkorderRequestAsync(string sSecurityKey, WORKPACAKGETASKCODESREQUEST oRequest) {
            this.GetWorkorderRequestAsync(sSecurityKey, oRequest, null);
        }
        
        /// <remarks/>
        public void GetWorkorderRequestAsync(string sSecurityKey, WORKPACAKGETASKCODESREQUEST oRequest, object userState) {
            if ((this.GetWorkorderRequestOperationCompleted == null)) {
                this.GetWorkorderRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWorkorderRequestOperationCompleted);
            }
            this.InvokeAsync("GetWorkorderRequest", new object[] {
                        sSecurityKey,
                        oRequest}, this.GetWorkorderRequestOperationCompleted, userState);
        }
        
        private void OnGetWorkorderRequestOperationCompleted(object arg) {
            if ((this.GetWorkorderRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetWorkorderRequestCompleted(this, new GetWorkorderRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://campsystems.com/UpdateWorkorderResponse", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateScheduledMaintenanceResponse", Namespace="http://campsysResponse.com", IsNullable=true)]
        public ScheduledMaintenance1 UpdateWorkorderResponse(string sSecurityKey, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://campsys.com", IsNullable=true)] ScheduledMaintenance ScheduledMaintenance) {
            object[] results = this.Invoke("UpdateWorkorderResponse", new object[] {
                        sSecurityKey,
                        ScheduledMaintenance});
            return ((ScheduledMaintenance1)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateWorkorderResponse(string sSecurityKey, ScheduledMaintenance ScheduledMaintenance, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateWorkorderResponse", new object[] {
                        sSecurityKey,
                        ScheduledMaintenance}, callback, asyncState);
        }
        
        /// <remarks/>
        public ScheduledMaintenance1 EndUpdateWorkorderResponse(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ScheduledMaintenance1)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateWorkorderResponseAsync(string sSecurityKey, ScheduledMaintenance ScheduledMaintenance) {
            this.UpdateWorkorderResponseAsync(sSecurityKey, ScheduledMaintenance, null);
        }
        
        /// <remarks/>
        public void UpdateWorkorderResponseAsync(string sSecurityKey, ScheduledMaintenance ScheduledMaintenance, object userState) {
            if ((this.UpdateWorkorderResponseOperationCompleted == null)) {
                this.UpdateWorkorderResponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateWorkorderResponseOperationCompleted);
            }
            this.InvokeAsync("UpdateWorkorderResponse", new object[] {
                        sSecurityKey,
                        ScheduledMaintenance}, this.UpdateWorkorderResponseOperationCompleted, userState);
        }
        
        private void OnUpdateWorkorderResponseOperationCompleted(object arg) {
            if ((this.UpdateWorkorderResponseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateWorkorderResponseCompleted(this, new UpdateWorkorderResponseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://campsystems.com/LogIn", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogIn(AuthenticationInfo oAuthenticationInfo) {
            object[] results = this.Invoke("LogIn", new object[] {
                        oAuthenticationInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLogIn(AuthenticationInfo oAuthenticationInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LogIn", new object[] {
                        oAuthenticationInfo}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndLogIn(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LogInAsync(AuthenticationInfo oAuthenticationInfo) {
            this.LogInAsync(oAuthenticationInfo, null);
        }
        
        /// <remarks/>
        public void LogInAsync(AuthenticationInfo oAuthenticationInfo, object userState) {
            if ((this.LogInOperationCompleted == null)) {
                this.LogInOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogInOperationCompleted);
            }
            this.InvokeAsync("LogIn", new object[] {
                        oAuthenticationInfo}, this.LogInOperationCompleted, userState);
        }
        
        private void OnLogInOperationCompleted(object arg) {
            if ((this.LogInCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogInCompleted(this, new LogInCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://campsystems.com/LogOff", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object LogOff(string sSecurityKey) {
            object[] results = this.Invoke("LogOff", new object[] {
                        sSecurityKey});
            return ((object)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLogOff(string sSecurityKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LogOff", new object[] {
                        sSecurityKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public object EndLogOff(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }
        
        /// <remarks/>
        public void LogOffAsync(string sSecurityKey) {
            this.LogOffAsync(sSecurityKey, null);
        }
        
        /// <remarks/>
        public void LogOffAsync(string sSecurityKey, object userState) {
            if ((this.LogOffOperationCompleted == null)) {
                this.LogOffOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogOffOperationCompleted);
            }
            this.InvokeAsync("LogOff", new object[] {
                        sSecurityKey}, this.LogOffOperationCompleted, userState);
        }
        
        private void OnLogOffOperationCompleted(object arg) {
            if ((this.LogOffCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogOffCompleted(this, new LogOffCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class WORKPACAKGETASKCODESREQUEST {
        
        private HDR_Segment hDR_SegmentField;
        
        private AID_Segment aID_SegmentField;
        
        /// <remarks/>
        public HDR_Segment HDR_Segment {
            get {
                return this.hDR_SegmentField;
            }
            set {
                this.hDR_SegmentField = value;
            }
        }
        
        /// <remarks/>
        public AID_Segment AID_Segment {
            get {
                return this.aID_SegmentField;
            }
            set {
                this.aID_SegmentField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class HDR_Segment {
        
        private string cHGField;
        
        private string rOCField;
        
        private string rONField;
        
        private string oPRField;
        
        private string wHOField;
        
        private string rDTField;
        
        private string rSDField;
        
        /// <remarks/>
        public string CHG {
            get {
                return this.cHGField;
            }
            set {
                this.cHGField = value;
            }
        }
        
        /// <remarks/>
        public string ROC {
            get {
                return this.rOCField;
            }
            set {
                this.rOCField = value;
            }
        }
        
        /// <remarks/>
        public string RON {
            get {
                return this.rONField;
            }
            set {
                this.rONField = value;
            }
        }
        
        /// <remarks/>
        public string OPR {
            get {
                return this.oPRField;
            }
            set {
                this.oPRField = value;
            }
        }
        
        /// <remarks/>
        public string WHO {
            get {
                return this.wHOField;
            }
            set {
                this.wHOField = value;
            }
        }
        
        /// <remarks/>
        public string RDT {
            get {
                return this.rDTField;
            }
            set {
                this.rDTField = value;
            }
        }
        
        /// <remarks/>
        public string RSD {
            get {
                return this.rSDField;
            }
            set {
                this.rSDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://campsystems.com")]
    public class AuthenticationInfo {
        
        private string userNameField;
        
        private string passwordField;
        
        /// <remarks/>
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="LNK_Segment", Namespace="http://campsysResponse.com")]
    public class LNK_Segment1 {
        
        private string oEIField;
        
        private string mTNField;
        
        /// <remarks/>
        public string OEI {
            get {
                return this.oEIField;
            }
            set {
                this.oEIField = value;
            }
        }
        
        /// <remarks/>
        public string MTN {
            get {
                return this.mTNField;
            }
            set {
                this.mTNField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="HCD_Segment", Namespace="http://campsysResponse.com")]
    public class HCD_Segment2 {
        
        private string hRIField;
        
        private string oSTField;
        
        /// <remarks/>
        public string HRI {
            get {
                return this.hRIField;
            }
            set {
                this.hRIField = value;
            }
        }
        
        /// <remarks/>
        public string OST {
            get {
                return this.oSTField;
            }
            set {
                this.oSTField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ScheduledMaintenanceDetails", Namespace="http://campsysResponse.com")]
    public class ScheduledMaintenanceDetails2 {
        
        private HCD_Segment2 hCD_SegmentField;
        
        private LNK_Segment1 lNK_SegmentField;
        
        /// <remarks/>
        public HCD_Segment2 HCD_Segment {
            get {
                return this.hCD_SegmentField;
            }
            set {
                this.hCD_SegmentField = value;
            }
        }
        
        /// <remarks/>
        public LNK_Segment1 LNK_Segment {
            get {
                return this.lNK_SegmentField;
            }
            set {
                this.lNK_SegmentField = value;
            }
        }
    }
}
