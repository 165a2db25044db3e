/*
 * Access-modifier strings Public and Internal, visible only within this assembly.
 */
using System.Data.Metadata.Edm;

namespace Telerik.OpenAccess.EFConverter.Engine
{
	class EntityFrameworkConstants
	{
		public const string TypeAccessModifierPublic = "Public";
		public const string TypeAccessModifiedInternal = "Internal";
	}
}
