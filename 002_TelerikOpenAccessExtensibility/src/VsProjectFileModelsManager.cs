/*
 * Loads and saves file content for a project file model. LoadModels reads the file both as text
 * and as bytes into the model, then lets the subclass do type-specific work. SaveModels writes
 * back only the form named by the file's default content source and hands any other source to the
 * subclass. Text and binary I/O go through two helper managers created in the constructor, which
 * subclasses may replace through the protected setters.
 */
using System;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Loads VS project file items from the file system. 
	/// Provides functionality for loading all project file specific data.
	/// </summary>
	public abstract class VsProjectFileModelsManager : IVsProjectFileModelsManager
	{
		#region Constructor(s)
		protected VsProjectFileModelsManager()
		{
			TextFileManager = new TextFileManager();
			BinaryFileManager = new BinaryFileManager();
		}
		#endregion

		protected TextFileManager TextFileManager { get; set; }
		protected BinaryFileManager BinaryFileManager { get; set; }

		#region IVsProjectFileModelsManager Members
		public void LoadModels(VsProjectFile projectFile)
		{
			if (projectFile == null)
			{
				throw new ArgumentNullException("projectFile", "The given parameter cannot be null.");
			}

			// A missing file is not an error: the model keeps whatever content it had and
			// DoLoadModels is not called.
			if (!PathUtility.Instance.ExistsFile(projectFile.FullPath))
			{
				return;
			}

			// Both forms come from the same path, so a load reads the file twice and the model
			// holds its text and its bytes side by side.
			projectFile.InternalSetStringContent(TextFileManager.LoadFile(projectFile.FullPath));
			projectFile.InternalSetBytesContent(BinaryFileManager.LoadFile(projectFile.FullPath));

			DoLoadModels(projectFile);
		}

		public void SaveModels(VsProjectFile projectFile)
		{
			if (projectFile == null)
			{
				throw new ArgumentNullException("projectFile", "The given parameter cannot be null.");
			}

			switch (projectFile.DefaultContentSource)
			{
				case DefaultContentSource.String:
					// Null content of the chosen form means nothing is written and the file on
					// disk is left as it was.
					if (projectFile.StringContent != null)
					{
						TextFileManager.SaveFile(projectFile.FullPath, projectFile.StringContent);
					}
					break;
				case DefaultContentSource.Bytes:
					if (projectFile.BytesContent != null)
					{
						BinaryFileManager.SaveFile(projectFile.FullPath, projectFile.BytesContent);
					}
					break;
				default:
					DoSaveModels(projectFile);
					break;
			}
		}
		#endregion

		#region Virtual
		public abstract void DoLoadModels(VsProjectFile projectFile);
		public abstract void DoSaveModels(VsProjectFile projectFile);
		#endregion
	}
}
