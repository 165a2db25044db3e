using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	public class MdValueInt:MdValue
	{
		public MdValueInt(System.String text):base(text)
		{
		}
		
		/// <summary>
		/// An empty value (null) counts as valid. Only Int32 parse format errors make it invalid.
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
				// Overflowing numbers raise OverflowException, which is not caught here.
				return false;
			}
		}
	}
}
