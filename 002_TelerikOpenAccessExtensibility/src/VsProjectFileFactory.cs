using EnvDTE;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Generates a VS project file based on a given DTE (Visual Studio DTE) object.
	/// Factory methods to be implemented by child classes for generating file items of certain type.
	/// </summary>
	public abstract class VsProjectFileFactory : IVsProjectFileFactory
	{
		#region IVsProjectFileFactory Members
		/// <summary>
		/// Does no null check; a null dteProjectItem reaches DoCreate, where the subclasses here
		/// read its Name.
		/// </summary>
		public VsProjectFile Create(ProjectItem dteProjectItem)
		{
			return DoCreate(dteProjectItem);
		}
		#endregion

		#region Virtual
		protected abstract VsProjectFile DoCreate(ProjectItem dteProjectItem);
		#endregion
	}
}
