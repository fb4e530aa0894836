using System;
using System.Xml;

namespace LanraRel.Camp_AC {
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void LogOffCompletedEventHandler(object sender, LogOffCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void LogInCompletedEventHandler(object sender, LogInCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetValidAircraftDetailsWithChildCompletedEventHandler(object sender, GetValidAircraftDetailsWithChildCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetValidAircraftDetailsCompletedEventHandler(object sender, GetValidAircraftDetailsCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetValidAircraftCompletedEventHandler(object sender, GetValidAircraftCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void UpdateAircraftContactDateCompletedEventHandler(object sender, UpdateAircraftContactDateCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetLatestAircraftTimesCompletedEventHandler(object sender, GetLatestAircraftTimesCompletedEventArgs e);

	/// <remarks/>
	[System.Serializable]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://campsystems.com")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
	public enum PROFILE_TYPE {
		
		/// <remarks/>
		AIRCRAFT,
		
		/// <remarks/>
		APU,
		
		/// <remarks/>
		ENGINE,
		
		/// <remarks/>
		PROPELLER,
		
		/// <remarks/>
		UNDEFINED,
		
		/// <remarks/>
		OTHER,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="CampIntegrationGenSoap", Namespace="http://campsystems.com")]
	public class CampIntegrationGen : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		private bool useDefaultCredentialsSetExplicitly;
		
		/// <remarks/>
		public CampIntegrationGen() {
			this.Url = global::LanraRel.Properties.Settings.Default.LanraRel_Camp_AC_CampIntegrationGen;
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
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://campsystems.com/LogIn", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com")]
		public string LogIn(AuthenticationInfo oAuthenticationInfo) {
			object[] results = this.Invoke("LogIn", new object[] {
						oAuthenticationInfo});
			return ((string)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://campsystems.com/LogOff", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com")]
		public object LogOff(string sSecurityKey) {
			object[] results = this.Invoke("LogOff", new object[] {
						sSecurityKey});
			return ((object)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://campsystems.com/GetValidAircraft", RequestNamespace="http://campsystems.com", ResponseNamespace="http://campsystems.com")]
		public Aircraft[] GetValidAircraft(string sSecurityKey) {
			object[] results = this.Invoke("GetValidAircraft", new object[] {
						sSecurityKey});
			return ((Aircraft[])(results[0]));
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
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://campsystems.com")]
	public class Aircraft {
		
		private string regNoField;
		
		private string modelNameField;
		
		private string serialField;
		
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
		public string modelName {
			get {
				return this.modelNameField;
			}
			set {
				this.modelNameField = value;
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
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class LogOffCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal LogOffCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class LogInCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal LogInCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetValidAircraftDetailsWithChildCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal GetValidAircraftDetailsWithChildCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetValidAircraftDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal GetValidAircraftDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetValidAircraftCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal GetValidAircraftCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class UpdateAircraftContactDateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal UpdateAircraftContactDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetLatestAircraftTimesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal GetLatestAircraftTimesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}
}
