using System.Collections;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	/// <summary> This subclass of MdValue contains utility methods when parameters are
	/// given to override the default pick-list and operation of the object.
	/// 
	/// </summary>
	/// <seealso cref="MdValue">
	///
	/// </seealso>
	public class MdGenericValue:MdValue
	{
		protected internal System.String packageName;
		
		/// <summary> This constructor will set the defaultText and the pick-list
		/// to the name of the given generic type.
		/// 
		/// </summary>
		/// <param name="text">The current text value.
		/// </param>
		/// <param name="mdPackage">The current package.
		/// </param>
		/// <param name="genericType">A CMWClass with the type param in it.
		/// </param>
		public MdGenericValue(System.String text, MdPackage mdPackage, CMWClass genericType):base(text)
		{
			// The trailing '.' lets isValid and setText test the "package.Type" form.
			packageName = mdPackage.getName() + ".";
			System.String x = genericType.getName();
			setDefText(x);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(x);
			setPickList(list);
		}
		
		/// <summary> If the given text value contains a package name it must match the one given
		/// in the constructor, otherwise it must match one of the types given in the pick-list
		/// to be a valid value.
		/// </summary>
		/// <returns> <tt>true</tt> or <tt>false</tt> whether the value is valid or not.
		/// </returns>
		public override bool isValid()
		{
			// Null text is valid; otherwise the text must match either exactly or with the package
			// prefix added.
			return text == null || pickList.Contains(text) || pickList.Contains(packageName + text);
		}
		
		/// <summary> This method will test the value passed in and if the net result is that the value
		/// becomes invalid, set the text value anyway. The text will only be set to the generic
		/// name, whether it contains packages now or not.
		/// </summary>
		public override void  setText(System.String text)
		{
			int i = packageName.Length;
			// Strips the package only when no further '.' follows it. For example, with package
			// "p.", "p.T" becomes "T" but "p.q.T" is kept.
			if (text != null && text.StartsWith(packageName, System.StringComparison.Ordinal) == true && (text.LastIndexOf('.') == i - 1))
			{
				text = text.Substring(i);
			}
			base.setText(text);
		}
	}
}
