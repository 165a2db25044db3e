/*
 * Migrates a reverse-mapped project. Besides the base items, it schedules each persistent type's
 * class and mapping files and the reversemapping.config for removal. It always adds an RlinqItem
 * that writes the model to a .rlinq file. Building the list also drops from the shared metamodel
 * any type whose class file is not listed in the project.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using EnvDTE;

using EnvDTE80;

using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration.Framework;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class ReverseMappedProjectItem : ProjectItem
	{

		public ReverseMappedProjectItem(UpdateContext context, Project project)
			: base(context, project)
		{ }

		protected override IList<UpdateItem> GetItemsForUpdate()
		{
			// The base method returns a List, which the as cast relies on. It also sets
			// MetaModel.Name, which GetRlinqProjectItem below reads for the file name.
			List<UpdateItem> itemsForUpdate = base.GetItemsForUpdate() as List<UpdateItem>;

			IList<UpdateItem> classItems = GetClassItems();

			itemsForUpdate.AddRange(classItems);

			// Include must equal reversemapping.config exactly, case included, so a file in a
			// subfolder is not matched.
			XmlNode reverseMappingItemGroup = projectFile.SelectSingleNode("//descendant::msbuild:ItemGroup/msbuild:*[@Include = 'reversemapping.config']", UpdateContext.ConfigFileManager);
			if (reverseMappingItemGroup != null)
			{
                string relativePath = reverseMappingItemGroup.Attributes["Include"].Value;
                string fullPath = GetFullPath(relativePath);
				ReversemappingConfigItem reversemapItem = new ReversemappingConfigItem(UpdateContext, fullPath, reverseMappingItemGroup);
				itemsForUpdate.Add(reversemapItem);
			}

			RlinqItem rlinqItem = GetRlinqProjectItem();
			itemsForUpdate.Add(rlinqItem);

			return itemsForUpdate;
		}

		private IList<UpdateItem> GetClassItems()
		{
			List<UpdateItem> list = new List<UpdateItem>();

			string projectExtension = GetClassFileExtension();

			string fileName = null;
			OpenAccessClassItem classItem = null;

			int count = UpdateContext.MetaModel.PersistentTypes.Count;
			// Walks backwards so RemoveAt(i) leaves the indexes still to visit unchanged: with
			// types A, B, C and no B file listed, C is kept, B is removed and A is still at index
			// 0.
			for (int i = count - 1; i > -1; i--)
			{
				MetaPersistentType persistentType = UpdateContext.MetaModel.PersistentTypes[i];
				fileName = persistentType.Name + projectExtension;

				// The Include must equal the type name plus extension exactly, such as Order.cs. A
				// class kept in a folder does not match, and its type is removed.
				string xpath = String.Format("//descendant::msbuild:ItemGroup/msbuild:Compile[@Include= '{0}']", fileName);
				XmlNode classNode = projectFile.SelectSingleNode(xpath, UpdateContext.ConfigFileManager);

				if (classNode != null)
				{
					classItem = CreateClassProjectItem(classNode);
					list.Add(classItem);
				}
				else
				{
					UpdateContext.MetaModel.PersistentTypes.RemoveAt(i);
					continue;
				}

				fileName = persistentType.Name + ".Telerik.OpenAccess" + projectExtension;
				xpath = String.Format("//descendant::msbuild:ItemGroup/msbuild:Compile[@Include= '{0}']", fileName);
				XmlNode classMapNode = projectFile.SelectSingleNode(xpath, UpdateContext.ConfigFileManager);
				if (classMapNode != null)
				{
					classItem = CreateClassProjectItem(classMapNode);
					list.Add(classItem);
				}
			}

			return list;
		}

		private OpenAccessClassItem CreateClassProjectItem(XmlNode node)
		{
			XmlAttribute includeAttribute = node.Attributes["Include"];

			if (includeAttribute == null)
			{
				return null;
			}

			string relativePath = node.Attributes["Include"].Value;
			string fullPath = GetFullPath(relativePath);

			return new OpenAccessClassItem(UpdateContext, fullPath, node);
		}

		private RlinqItem GetRlinqProjectItem()
		{
			string fullPath = System.IO.Path.Combine(ProjectDirectory, String.Format("{0}.rlinq", UpdateContext.MetaModel.Name));
			RlinqItem rlinqItem = new RlinqItem(UpdateContext, fullPath);

			return rlinqItem;
		}

	}
}
