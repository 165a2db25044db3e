using System.Collections;
using System.ComponentModel;
using Telerik.OpenAccess.Sdk.Design.Core;
using Telerik.OpenAccess.Sdk.Design.UIBinding;

namespace Telerik.OpenAccess.Sdk.Design.BackendConfiguration
{
	/// <summary>
	/// The choices a backend property offers in the property grid: the backends, the drivers of
	/// the chosen backend, and the documented values of the class metadata defaults. Other text can
	/// still be typed in.
	/// </summary>
	public class PropertyTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return context != null && context.PropertyDescriptor != null;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return context != null && context.PropertyDescriptor != null &&
				(context.PropertyDescriptor.Name == "backend" || context.PropertyDescriptor.Name == "driver");
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			switch (context.PropertyDescriptor.Name)
			{
				case "backend":
					return new StandardValuesCollection(AddinDefs.BackendStrings);
				case "driver":
					PropertyTable table = context.Instance as PropertyTable;
					ArrayList drivers = table == null ? null : PropertiesManagerBase.GetDrivers(table["backend"]);
					return new StandardValuesCollection(drivers ?? new ArrayList());
				case "ext.cache-strategy":
					return new StandardValuesCollection(new string[] { "no", "yes", "all" });
				case "ext.db-class-id":
					return new StandardValuesCollection(new string[] { "{hash}", "{no}" });
				default:
					PropertySpec spec = PropertiesManagerBase.GetProperty(context.PropertyDescriptor.Name);
					return new StandardValuesCollection(spec == null || spec.DefaultValue == null ? new object[0] : new object[] { spec.DefaultValue });
			}
		}
	}
}
