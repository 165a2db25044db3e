using System;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	
	
	/// <summary> Defines node names of the JDO meta-data.
	/// </summary>
	/// <seealso cref="MdModel">
	/// </seealso>
	public class ModelConstants
	{
		public const System.String PACKAGE_NODE_NAME = "namespace";
		public const System.String JDO_NODE_NAME = "mapping";
	}
}
