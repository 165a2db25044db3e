/*
 * Holds a class name relative to one package, offering every class name in the project as choices.
 * Names typed with this package's prefix are shortened, and both the short and the qualified form
 * count as valid.
 */
using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	public class MdClassValue:MdValue
	{
		
		protected internal System.String packageName;

		
		public MdClassValue(System.String text, MdPackage mdPackage):base(text)
		{
            packageName = mdPackage.getName() + ".";
			initPickList(mdPackage);
		}


		protected internal virtual void  initPickList(MdPackage mdPackage)
		{
			setPickList(mdPackage.getJdoFile().getProject().getAllClassNames());
		}

		public override bool isValid()
		{
			if (!onlyFromPickList || pickList == null)
				return true;
			// With package "a.b", both "Foo" and "a.b.Foo" are accepted if either appears in the
			// pick list.
			return text == null || pickList.Contains(text) || pickList.Contains(packageName + text);
		}

		public override void  setText(System.String text)
		{
			int l = packageName.Length;
			if (text != null)
			{
				// Strips the prefix only when the last dot ends it: for package "a.b", "a.b.Foo"
				// becomes "Foo", but "a.b.c.Foo" is kept whole.
				if (text.StartsWith(packageName, StringComparison.Ordinal) && (text.LastIndexOf('.') + 1) == l)
				{
					text = text.Substring(l);
				}
			}
			base.setText(text);
		}
	}
}
