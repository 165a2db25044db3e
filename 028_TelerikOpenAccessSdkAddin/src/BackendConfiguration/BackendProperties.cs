using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Telerik.OpenAccess.Sdk.Addin.Config;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Design.BackendConfiguration;
using Telerik.OpenAccess.Sdk.Design.Core;
using Telerik.OpenAccess.Sdk.Design.UIBinding;

namespace Telerik.OpenAccess.Sdk.Addin.BackendConfiguration
{
	/// <summary>
	/// Shows the backend configuration of the project's connection in a property grid and writes
	/// the changes back into the project's config file: backend and driver as attributes of the
	/// backendconfiguration element, every other property that differs from its default as a child
	/// element named by its key.
	/// </summary>
	internal class BackendProperties : BackendPropertiesBase
	{
		private readonly VAProject project;

		public BackendProperties(VAProject project)
		{
			this.project = project;
		}

		public override void Execute()
		{
			VSConfig config = project.Config;
			XmlDocument doc = config.Load();
			XmlNode node = ConfigWriter.GetBackendConfigurationNode(ConfigHelper.GetRootNode(doc), ConfigHelper.GetBackendConfigurationName(project), ConfigHelper.GetBackend(project), true);

			PropertyTable table = new PropertyTable(project, null);
			foreach (string key in new ArrayList(PropertiesManager.GetProperties()))
			{
				PropertySpec spec = PropertiesManagerBase.GetProperty(key);
				table.Properties.Add(spec);
				table[key] = Read(node, spec);
			}
			table.IsDirty = false;

			using (Form form = CreateForm(table))
			{
				if (form.ShowDialog() != DialogResult.OK || !table.IsDirty)
					return;
			}
			foreach (PropertySpec spec in table.Properties)
			{
				Write(node, spec, table[spec.Name]);
			}
			config.Update(doc);
			config.Save();
		}

		private static object Read(XmlNode node, PropertySpec spec)
		{
			XmlAttribute attribute = node.Attributes[spec.Name];
			if (spec.Name == "backend")
				return attribute == null ? spec.DefaultValue : AddinDefs.GetBackendString(attribute.Value);
			if (spec.Name == "driver")
				return attribute == null ? spec.DefaultValue : attribute.Value;
			if (spec.DefaultValue is ICollection)
				return spec.DefaultValue;
			XmlNode item = ConfigWriter.GetBackendConfigItemNode(node, spec.Name, null, false, false);
			if (item == null)
				return spec.DefaultValue;
			return Convert.ChangeType(item.InnerText, Type.GetType(spec.TypeName));
		}

		private static void Write(XmlNode node, PropertySpec spec, object value)
		{
			XmlElement element = (XmlElement)node;
			if (spec.Name == "backend")
				element.SetAttribute("backend", AddinDefs.GetBackendKind((string)value));
			else if (spec.Name == "driver")
				element.SetAttribute("driver", (string)value);
			else if (!(spec.DefaultValue is ICollection))
			{
				XmlNode item = ConfigWriter.GetBackendConfigItemNode(node, spec.Name, null, false, false);
				bool isDefault = value == null || value.Equals(spec.DefaultValue);
				if (isDefault && item != null)
					node.RemoveChild(item);
				else if (!isDefault)
					ConfigWriter.GetBackendConfigItemNode(node, spec.Name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), true, true);
			}
		}

		private Form CreateForm(PropertyTable table)
		{
			Form form = new Form();
			PropertyGrid grid = new PropertyGrid();
			Button ok = new Button();
			Button cancel = new Button();
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.Location = new Point(8, 8);
			grid.Size = new Size(476, 420);
			grid.SelectedObject = table;
			ok.Anchor = cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(328, 438);
			ok.Text = "OK";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(409, 438);
			cancel.Text = "Cancel";
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			form.ClientSize = new Size(492, 470);
			form.Controls.AddRange(new Control[] { grid, ok, cancel });
			form.StartPosition = FormStartPosition.CenterParent;
			form.Text = "Backend Configuration Settings - " + project.Name;
			return form;
		}
	}
}
