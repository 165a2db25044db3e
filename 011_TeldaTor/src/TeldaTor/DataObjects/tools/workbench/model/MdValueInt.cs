using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	public class MdValueInt:MdValue
	{
		public MdValueInt(System.String text):base(text)
		{
		}
		
		/// <summary>
		/// An empty value (null) counts as valid. Text that is not an Int32, in form or in range,
		/// is invalid.
		/// </summary>
		public override bool isValid()
		{
			if (text == null)
				return true;
			try
			{
				System.Int32.Parse(text);
				return true;
			}
			catch (System.FormatException)
			{
				return false;
			}
			catch (System.OverflowException)
			{
				return false;
			}
		}
	}
}
