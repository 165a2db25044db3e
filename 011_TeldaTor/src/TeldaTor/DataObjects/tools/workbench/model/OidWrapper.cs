/*
 * Holds an object id alongside its display string, both set through setters; ToString returns the
 * display string, which is null until setDisplayString is called.
 */
using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	public class OidWrapper
	{
		private System.Object oid;
		private System.String displayString;
		
		public virtual System.Object getOid()
		{
			return oid;
		}
		
		public virtual void  setOid(System.Object oid)
		{
			this.oid = oid;
		}
		
		public virtual System.String getDisplayString()
		{
			return displayString;
		}
		
		public virtual void  setDisplayString(System.String displayString)
		{
			this.displayString = displayString;
		}
		
		public override System.String ToString()
		{
			return getDisplayString();
		}
	}
}
