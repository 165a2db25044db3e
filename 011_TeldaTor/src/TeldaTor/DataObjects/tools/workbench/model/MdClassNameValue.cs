/*
 * A class-name value shown through MdUtils.putClassNameFirst, falling back to defText when no text
 * is set. Its validity can be forced off or checked against a pick list.
 */
using System;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	public class MdClassNameValue:MdValue
	{
		public MdClassNameValue()
		{
		}

		public MdClassNameValue(string text) : base(text)
		{
		}

		public override string ToString()
		{
			if (text == null)
			{
				return MdUtils.putClassNameFirst(defText);
			}
			return MdUtils.putClassNameFirst(text);
		}
		
		public virtual bool isInvalid()
		{
			return invalid;
		}
		
		public virtual void  setInvalid(bool invalid)
		{
			this.invalid = invalid;
		}
		
		/// <summary>
		/// When limited to the pick list, a name passes if it is listed exactly, or if the part
		/// after MdUtils.packageEndIndex is listed. A negative index allows only the exact match.
		/// </summary>
		public override bool isValid()
		{
			if (invalid)
				return false;
			
			if (!onlyFromPickList || pickList == null || text == null)
				return true;
			
			if (pickList.Contains(text))
				return true;
			
			int i = MdUtils.packageEndIndex(text);
			if (i < 0)
				return false;
			return pickList.Contains(text.Substring(i + 1));
		}
		private bool invalid;
	}
}
