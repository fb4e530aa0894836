namespace LanraRel.Camp_WO {

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetWorkOrdersCompletedEventHandler(object sender, GetWorkOrdersCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void GetWODetailsCompletedEventHandler(object sender, GetWODetailsCompletedEventArgs e);

}
