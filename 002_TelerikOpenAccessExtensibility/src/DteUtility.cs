/*
 * Checks a file out of source control through the Visual Studio automation object before it is
 * changed, once both arguments are given and the file is known to exist.
 */
namespace Telerik.OpenAccess.Extensibility
{
  using System;
  using EnvDTE;

	public static class DteUtility
	{
    public static void CheckOutItem(EnvDTE._DTE dte, string path)
    {
      if (dte == null)
      {
        throw new ArgumentNullException("dte", "The given parameter cannot be null.");
      }
      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentException("The given parameter cannot be null or empty string.", "path");
      }
      if(!Telerik.OpenAccess.Common.UI.PathUtility.Instance.ExistsFile(path))
      {
        throw new InvalidOperationException(string.Format("The given file '{0}' cannot be found.", path));
      }
      EnvDTE.SourceControl sourceControl = dte.SourceControl;
      if (sourceControl != null)
      {
        // Only files bound to source control that are not already checked out are checked out;
        // with no SourceControl object nothing happens.
        if (sourceControl.IsItemUnderSCC(path) && !sourceControl.IsItemCheckedOut(path))
        {
          sourceControl.CheckOutItem(path);
        }
      }
    }
	}
}
