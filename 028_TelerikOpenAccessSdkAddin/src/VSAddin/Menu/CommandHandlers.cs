/*
 * Callback signatures for running a menu entry's command and reporting its status.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu
{
	public delegate bool CommandExecHandler(MenuEntry menuEntry);

	public delegate vsCommandStatus CommandQueryHandler(MenuEntry menuEntry);
}
