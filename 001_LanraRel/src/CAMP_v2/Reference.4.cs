namespace LanraRel.CAMP_v2 {

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void LogOffCompletedEventHandler(object sender, LogOffCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void LogInCompletedEventHandler(object sender, LogInCompletedEventArgs e);

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
	public delegate void UpdateWorkorderResponseCompletedEventHandler(object sender, UpdateWorkorderResponseCompletedEventArgs e);
}
