/*
 * Removes an obsolete class file from a project. Its Compile element is taken out of the in-memory
 * project document, and the file is deleted from disk.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using EnvDTE;
using EnvDTE80;

using Telerik.Data.Dsl;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Tools.MappingMigration;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class OpenAccessClassItem : UpdateItem
	{
		private XmlNode classNode;

		public OpenAccessClassItem(UpdateContext context, string fullPath, XmlNode classNode)
			: base(context, fullPath)
		{
			this.classNode = classNode;
		}

		public override void Update()
		{
			// The node belongs to the shared project document, so the removal reaches disk when
			// the project item saves that document. A node already detached is skipped.
			if (classNode != null && classNode.ParentNode != null)
			{
				XmlNode itemGroup = classNode.ParentNode;
				itemGroup.RemoveChild(classNode);
			}

			// A missing file is skipped; only UnauthorizedAccessException is logged.
			if (File.Exists(FullPath))
			{
				try
				{
					File.Delete(FullPath);
					LogEvent(EventType.Info, FullPath, String.Format("Deleting the {0} class file.", FullPath));
				}
				catch (UnauthorizedAccessException ex)
				{
					LogEvent(EventType.Error, FullPath, ex.Message);
				}
			}
		}

		protected override string GetDescription()
		{
			StringBuilder description = new StringBuilder(base.GetDescription());
			string text = String.Format("\n\n- The {0} file will be removed from the file system.\n", FileName);
			description.Append(text);

			return description.ToString();
		}
	}
}
