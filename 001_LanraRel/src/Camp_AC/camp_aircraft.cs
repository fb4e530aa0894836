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
}
