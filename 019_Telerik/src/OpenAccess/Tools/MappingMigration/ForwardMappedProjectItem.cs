/*
 * Migrates a forward-mapped project. It uses the base project's update items plus a
 * FluentMappingItem built from the connection id and output assembly path, and saves through DTE
 * before it edits the project XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using EnvDTE;
using EnvDTE80;

using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration.Framework;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class ForwardMappedProjectItem : ProjectItem
	{
		public ForwardMappedProjectItem(UpdateContext context, Project project) :
			base(context, project)
		{ }

		protected override IList<UpdateItem> GetItemsForUpdate()
		{
			IList<UpdateItem> items = base.GetItemsForUpdate();

			FluentMappingItem fluentItem = new FluentMappingItem(UpdateContext, this.connectionID, this.assemblyPath);

			items.Add(fluentItem);

			return items;
		}

		public override void Update()
		{
			this.UpdateContext.LoggerService.LogProperty("Project", this.Project.Name);
			this.UpdateContext.LoggerService.LogProperty("Time", DateTime.Now.ToShortTimeString());

			Utils.UpdateAssemblyReferences(Project);

			foreach (UpdateItem updateItem in ChildItems)
			{
				if (updateItem.IsForUpdate)
				{
					updateItem.Update();
				}
			}

			// The DTE save writes the project to disk, and Load replaces projectFile with that
			// file, so the XML edits below start from it and the final save keeps the DTE changes.
			this.project.Save(project.FullName);
			projectFile.Load(FullPath);

			ReplaceOldEnhancerTargetsWithOpenAccessTargets();

			SynchronizeProjectReferences();
            
			this.projectFile.Save(FullPath);
		}
	}
}
