/*
 * Compiles a project's metadata with the IDE helper mode switched on and caching enabled, and
 * keeps the errors the compiler reports so they can be repaired afterwards. check must run before
 * fix, since check stores the project, its metadata project and the error list that fix walks. The
 * finally block restores the earlier helper mode and turns caching off whatever the compile does.
 */
using System;
using System.Collections;
using TeldaTor.DataObjects.tools.workbench.model;
using TeldaTor.util.classhelper;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserControls;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;


namespace Telerik.OpenAccess.Sdk.Addin.CheckSettings.MetadataHandler
{
	internal class CompileMetadataHandler
	{		
		private UserControls.VSMetadata metadata = new UserControls.VSMetadata();
		private IList mdErrorsList = new ArrayList();
		public CompileMetadataHandler()
		{
		}

		public IList MdErrorList
		{
			get
			{
				return mdErrorsList;
			}
		}

		/// <summary>
		/// Returns the error handlers only when compilation throws an OpenAccessException; a clean
		/// compile or any other exception leaves the list empty and returns null.
		/// </summary>
		public IList check(VAProject project)
		{
			ClassHelper.Mode mode = ClassHelper.SetMode(ClassHelper.Mode.IDE);
			try
			{
				MdProjectHelper.Reset();
				CMWClass.enableCaching();
				metadata.Project = project;
				metadata.MdProject = MdProjectHelper.GetMdProject(project);
				BuildOutput bo = new BuildOutput((EnvDTE._DTE)project.DteProject.DTE);
				bo.ClearErrorList();
				mdErrorsList = new ArrayList();
				try
				{
					metadata.MdProject.compileMetaData(false, false);
					
				}
				catch (OpenAccessException)
				{
					mdErrorsList = metadata.MdProject.getMDErrors();
					return mdErrorsList;
				}
				catch (Exception e)
				{
					GC.KeepAlive(e);
				}
				
			}
			finally
			{
				ClassHelper.SetMode(mode);
				CMWClass.disableCaching();
			}
			return null;
		}

		public Hashtable fix()
		{
			Hashtable fixedMappingErrorList = new Hashtable(); 
			if(metadata == null)
			{
				return fixedMappingErrorList;
			}
			try
			{
				// Each handler's outcome is stored under the handler itself, and the project and
				// its config are saved afterwards even when the list is empty.
				for (int i=0; i<mdErrorsList.Count; i++)
				{
					MdErrorHandler mdErrorHandler = ((MdErrorHandler)mdErrorsList[i]);
					mdErrorHandler.setProject((TeldaTor.DataObjects.tools.workbench.model.MdProject)metadata.MdProject);
					bool isFixed = mdErrorHandler.fix();
					fixedMappingErrorList.Add(mdErrorHandler, isFixed);
				}
				MdProjectHelper.SaveMdProject(metadata);
				metadata.Project.Config.Save();
			}
			catch (Exception e) 
			{
				ExceptionHelper.HandleException(e);
			} 
			return fixedMappingErrorList;
		}
	}
}
