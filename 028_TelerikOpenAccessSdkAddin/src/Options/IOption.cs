using System;

namespace Telerik.OpenAccess.Sdk.Addin.Options
{
	/// <summary>
	/// Interface for options pages.
	/// </summary>
	internal interface IOption
	{
    	/// <summary>
    	/// A label / category in the options tree view.
    	/// </summary>
    	string Category { get; }
    
    	/// <summary>
    	/// Receives an untyped settings object that each page interprets itself.
    	/// </summary>
    	void getSettings(object settings);
	}

	public delegate void OptionsChangedHandler(object sender, EventArgs e);
}
