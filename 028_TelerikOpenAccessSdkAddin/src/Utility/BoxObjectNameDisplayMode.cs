/*
 * Three modes for showing a name: short, full, or not applicable.
 */
namespace Telerik.OpenAccess.Sdk.Addin.Utility
{
	internal enum BoxObjectNameDisplayMode { ShortName, FullName, NotApplicable }
}
