using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Telerik.OpenAccess;
using System.Collections;
using System.Runtime.InteropServices;
using System.CodeDom;

namespace Telerik.OpenAccess.Web.Design
{
	/// <summary>
	/// A page control that can feed a parameter: its ID and the property that supplies its value.
	/// ToString gives the ID, for display in lists.
	/// </summary>
	public class ControlItem
	{
		private string _controlID;
		private string _propertyName;

		public ControlItem(string controlID, string propertyName)
		{
			_controlID = controlID;
			_propertyName = propertyName;
		}

		public override string ToString()
		{
			return _controlID;
		}

		public string ControlID
		{
			get
			{
				return _controlID;
			}
		}

		public string PropertyName
		{
			get
			{
				return _propertyName;
			}
		}

		public static ControlItem[] GetControlItems(System.ComponentModel.Design.IDesignerHost host, System.Web.UI.Control control)
		{
			IList<IComponent> components = GetAllComponents(control, new ControlItem.IsValidComponentDelegate(ControlItem.IsValidComponent));

			List<ControlItem> items = new List<ControlItem>();
			string defaultPropertyName;
			// Controls with no default value property name are left out.
			foreach (Control component in components)
			{
				defaultPropertyName = OpenAccessLinqDataSourceWorker.GetDefaultValuePropertyName(component);
				if (!string.IsNullOrEmpty(defaultPropertyName))
				{
					items.Add(new ControlItem(component.ID, defaultPropertyName));
				}
			}
			return items.ToArray();
		}

		#region from SystemWeb.UI.Design

		/// <summary>
		/// Filter for GetAllComponents; returns true to keep a component.
		/// </summary>
		internal delegate bool IsValidComponentDelegate(IComponent component);

		// This gets all the components on the current page
		internal static IList<IComponent> GetAllComponents(IComponent component, IsValidComponentDelegate componentFilter)
		{
			List<IComponent> allComponents = new List<IComponent>();
			IComponent currentComponent;
			// The body runs at most once, because the step clears the component. A null or unsited
			// component gives an empty list.
			for (currentComponent = component; currentComponent != null && currentComponent.Site != null; currentComponent = null)
			{
				IList<IComponent> containerComponents = GetComponentsInContainer(
					currentComponent,
					componentFilter);
				allComponents.AddRange(containerComponents);

				// Make a call to the Page designer so that it adds itself as a service
				IDesignerHost host = (IDesignerHost)currentComponent.Site.GetService(typeof(IDesignerHost));
				host.GetDesigner(currentComponent);
			}
			return allComponents;
		}

		// This gets all the components that:
		// * belongs to the same container
		// * passes the given filter
		// * are not COM objects and not declared as private members
		private static IList<IComponent> GetComponentsInContainer(IComponent component, IsValidComponentDelegate componentFilter)
		{
			List<IComponent> dataSources = new List<IComponent>();

			if ((component.Site != null) && (component.Site.Container != null))
			{
				foreach (IComponent c in component.Site.Container.Components)
				{
					// Anything the filter rejects is skipped before its Modifiers are read.
					if (!componentFilter(c) || Marshal.IsComObject(c))
					{
						continue;
					}

					// It's possible to have an user control instance as a private member of another
					// user control, with the Modifiers property set to private. In this case the compiler
					// will not find a default constructor for the declared control in the user control
					// that uses it. Because of this, we need to filter these controls out. For code compatibility
					// that support user control instances as private members, we will filter out only controls, and
					// not user controls.
					PropertyDescriptor pdModifiers = TypeDescriptor.GetProperties(c)["Modifiers"];
					// Components without a Modifiers property are kept.
					if (pdModifiers != null)
					{
						MemberAttributes modifiers = (MemberAttributes)pdModifiers.GetValue(c);
						// Only the access bits are compared, so Private combined with other flags
						// such as Static still counts as private.
						if ((modifiers & MemberAttributes.AccessMask) == MemberAttributes.Private)
						{
							continue;
						}
					}

					dataSources.Add(c);
				}
			}
			return dataSources;
		}


		// Only controls with their ID set are valid.
		internal static bool IsValidComponent(IComponent component)
		{
			Control control = component as Control;
			if (control == null)
			{
				return false;
			}
			if (string.IsNullOrEmpty(control.ID))
			{
				return false;
			}
			return true;
		}
		#endregion
	}
}
