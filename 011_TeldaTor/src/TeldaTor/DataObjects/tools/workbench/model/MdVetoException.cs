/*
 * Serializable exception carrying an optional message, derived from SystemException.
 */
using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	[Serializable]
	public class MdVetoException:System.SystemException
	{
		public MdVetoException(System.String msg):base(msg)
		{
		}
		
		public MdVetoException():base()
		{
		}
	}
}
