/*
 * Adds CMWClass overloads to the base MDStaticUtils by wrapping and unwrapping Class objects;
 * toTypeCode returns -1 when the wrapper holds no class.
 */
using Telerik.OpenAccess.Reflect;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	public abstract class MDStaticUtils : TeldaTor.metadata.MDStaticUtils
	{
		public static CMWClass _toSimpleClass(string name)
		{
			Class cls = toSimpleClass(name);
			
			return CMWClass.wrap(cls);
		}
		
		public static int toTypeCode(CMWClass cls)
		{
			Class cself = CMWClass.unwrap(cls);
			
			if (cself == null)
			{
				return -1;
			}
			else
			{
				return toTypeCode(cself);
			}
		}
	}
}
