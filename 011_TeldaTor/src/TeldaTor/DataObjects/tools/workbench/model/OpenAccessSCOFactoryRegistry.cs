using System;
using System.Collections;
using TeldaTor.DataObjects;
using TeldaTor.DataObjects.sco;
using TeldaTor.metadata;
using TeldaTor.util;
using Class = Telerik.OpenAccess.Reflect.Class;
using CMWClass = Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary> This class provides static methods to get the default and the valid mappings for a supported
	/// field type to a OpenAccess SCO.
	/// </summary>
	public class OpenAccessSCOFactoryRegistry:TeldaTor.DataObjects.sco.OpenAccessSCOFactoryRegistry
	{
		private OpenAccessSCOFactoryRegistry()
		{
		}
		
		/// <param name="javaType">the related supported field type
		/// </param>
		/// <returns> the name of the default SCO factory class for this supported field type
		/// 
		/// </returns>
		public static System.String getDefaultMapping(CMWClass javaType)
		{
			Class reflectClass = CMWClass.unwrap(javaType);
			if (reflectClass == null)
				return null;
			return TeldaTor.DataObjects.sco.OpenAccessSCOFactoryRegistry.getDefaultMapping(reflectClass);
		}
		
		/// <param name="fieldType">the parent SCO class of the valid SCO classes
		/// </param>
		/// <returns> a list of all mapable non-abstract derived classes of the specified SCO class
		/// 
		/// </returns>
		public static System.Collections.IList getValidSCOFactoryList(CMWClass fieldType)
		{
			Class reflectClass = CMWClass.unwrap(fieldType);
			if (reflectClass == null)
				return new ArrayList();
			return TeldaTor.DataObjects.sco.OpenAccessSCOFactoryRegistry.getValidSCOFactoryList(reflectClass);
		}
	}
}
