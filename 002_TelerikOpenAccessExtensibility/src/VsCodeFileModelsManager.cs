/*
 * Handles code files after the base manager has read them: loading only checks that the model
 * really is a code file, since the base class has already filled in its text and bytes. Saving
 * checks the type too and refuses a code file whose default source is the model.
 */
using System;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	public class VsCodeFileModelsManager : VsProjectFileModelsManager
	{
		#region Virtual
		public override void DoLoadModels(VsProjectFile projectFile)
		{
			VsCodeFile codeFile = projectFile as VsCodeFile;
			if (codeFile == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to initialize directory item of type '{1}", this.GetType().ToString(), projectFile.GetType().ToString()));
		}

		public override void DoSaveModels(VsProjectFile projectFile)
		{
			VsCodeFile codeFile = projectFile as VsCodeFile;
			if (codeFile == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to initialize directory item of type '{1}", this.GetType().ToString(), projectFile.GetType().ToString()));

			// The base class calls this only for sources other than String and Bytes, so Model
			// throws and any other value returns without writing.
			if (codeFile.DefaultContentSource == DefaultContentSource.Model)
			{
				throw new InvalidOperationException(string.Format("DefaultContentSource.Model mode is not supported!"));
			}
		}
		#endregion
	}
}
