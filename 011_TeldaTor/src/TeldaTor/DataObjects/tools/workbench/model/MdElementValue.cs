using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// The element type of a collection or array without a generic argument: a class of the
	/// project, picked by name with or without the package prefix.
	/// </summary>
	public class MdElementValue:MdClassValue
	{
		public MdElementValue(System.String text, MdPackage mdPackage):base(text, mdPackage)
		{
		}
	}
}
