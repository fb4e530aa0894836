namespace LanraRel.Camp_WO {

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetWorkOrdersCompletedEventHandler(object sender, GetWorkOrdersCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetWODetailsCompletedEventHandler(object sender, GetWODetailsCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="CampIntegrationWrkSoap", Namespace="http://campsystems.com")]
	public class CampIntegrationWrk : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		private bool useDefaultCredentialsSetExplicitly;
		
		/// <remarks/>
		public CampIntegrationWrk() {
			this.Url = global::LanraRel.Properties.Settings.Default.LanraRel_CAMP_WO_CampIntegrationWrk;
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
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://campsystems.com/GetWorkOrders", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com")]
		public Workorder GetWorkOrders(string sSecurityKey, Aircraft oAircraft) {
			object[] results = this.Invoke("GetWorkOrders", new object[] {
						sSecurityKey,
						oAircraft});
			return ((Workorder)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://campsystems.com/GetWODetails", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com")]
		public Workorder GetWODetails(string sSecurityKey, Aircraft oAircraft, string sWorkorderNbr) {
			object[] results = this.Invoke("GetWODetails", new object[] {
						sSecurityKey,
						oAircraft,
						sWorkorderNbr});
			return ((Workorder)(results[0]));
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
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://campsystems.com")]
	public class Aircraft {
		
		private string modelNameField;
		
		private string regNoField;
		
		private string serialField;
		
		/// <remarks/>
		public string modelName {
			get {
				return this.modelNameField;
			}
			set {
				this.modelNameField = value;
			}
		}
		
		/// <remarks/>
		public string regNo {
			get {
				return this.regNoField;
			}
			set {
				this.regNoField = value;
			}
		}
		
		/// <remarks/>
		public string serial {
			get {
				return this.serialField;
			}
			set {
				this.serialField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://campsystems.com")]
	public class Workorder {
		
		private WorkorderHeaderInfo[] workorderHeaderInfoField;
		
		/// <remarks/>
		public WorkorderHeaderInfo[] workorderHeaderInfo {
			get {
				return this.workorderHeaderInfoField;
			}
			set {
				this.workorderHeaderInfoField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://campsystems.com")]
	public class WorkorderHeaderInfo {
		
		private string workorderNbrField;
		
		private string jobTypeField;
		
		private System.DateTime dateOpenedField;
		
		private System.DateTime dateClosedField;
		
		private string workorderStatusField;
		
		private WorkorderDetailInfo[] workorderDetailInfoField;
		
		/// <remarks/>
		public string workorderNbr {
			get {
				return this.workorderNbrField;
			}
			set {
				this.workorderNbrField = value;
			}
		}
		
		/// <remarks/>
		public string jobType {
			get {
				return this.jobTypeField;
			}
			set {
				this.jobTypeField = value;
			}
		}
		
		/// <remarks/>
		public System.DateTime dateOpened {
			get {
				return this.dateOpenedField;
			}
			set {
				this.dateOpenedField = value;
			}
		}
		
		/// <remarks/>
		public System.DateTime dateClosed {
			get {
				return this.dateClosedField;
			}
			set {
				this.dateClosedField = value;
			}
		}
		
		/// <remarks/>
		public string workorderStatus {
			get {
				return this.workorderStatusField;
			}
			set {
				this.workorderStatusField = value;
			}
		}
		
		/// <remarks/>
		public WorkorderDetailInfo[] workorderDetailInfo {
			get {
				return this.workorderDetailInfoField;
			}
			set {
				this.workorderDetailInfoField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://campsystems.com")]
	public class WorkorderDetailInfo {
		
		private string taskNbrField;
		
		private string descriptionField;
		
		private string correctiveActionField;
		
		private string manHoursField;
		
		/// <remarks/>
		public string taskNbr {
			get {
				return this.taskNbrField;
			}
			set {
				this.taskNbrField = value;
			}
		}
		
		/// <remarks/>
		public string description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		/// <remarks/>
		public string correctiveAction {
			get {
				return this.correctiveActionField;
			}
			set {
				this.correctiveActionField = value;
			}
		}
		
		/// <remarks/>
		public string manHours {
			get {
				return this.manHoursField;
			}
			set {
				this.manHoursField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetWorkOrdersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal GetWorkOrdersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetWODetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal GetWODetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}
}
