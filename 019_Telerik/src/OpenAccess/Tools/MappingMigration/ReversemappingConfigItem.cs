/*
 * Removes the reversemapping.config file. Its element leaves the in-memory project document, which
 * is written when the project item saves it, and the file is deleted from disk.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using Telerik.Data.Dsl;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class ReversemappingConfigItem : ConfigItem
	{
		private XmlNode reverseMappingNode;

		public ReversemappingConfigItem(UpdateContext context, string fullPath, XmlNode reverseMappingNode)
			: base(context, fullPath)
		{
			this.reverseMappingNode = reverseMappingNode;
		}

		public override void Update()
		{
			// Skips a node that is already detached from its ItemGroup.
			if(reverseMappingNode != null && reverseMappingNode.ParentNode != null)
			{
				XmlNode itemGroup = reverseMappingNode.ParentNode;
				itemGroup.RemoveChild(reverseMappingNode);
			}
			
			// Only UnauthorizedAccessException is caught and logged; other delete errors
			// propagate.
			if (File.Exists(FullPath))
			{
				try
				{
					File.Delete(FullPath);
					LogEvent(EventType.Info, FullPath, "Deleting the reversemapping.config");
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
			string text = "\n- The reverse mapping configuration file will be removed from the file system.";
			description.Append(text);

			return description.ToString();
		}

	}
}
