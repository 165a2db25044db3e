/*
 * Property-grid editor that opens the type mapping dialog modally for the selected backend.
 * EditValue uses the property's name to choose between the ADO and CLR mapping lists. It loads the
 * list from the project behind the PropertyTable's Tag and titles the dialog. On OK it only sets
 * the table's IsDirty flag, since the grid edits the list entries directly. Any exception,
 * including a failed cast of Instance or Tag, goes to ExceptionHelper.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserControls;
using Telerik.OpenAccess.Sdk.Design.BackendConfiguration;
using Telerik.OpenAccess.Sdk.Design.UIBinding;

namespace Telerik.OpenAccess.Sdk.Addin.BackendConfiguration.TypeMapping
{
	/// <summary>
	/// Invokes the TypeMappingForm when the UITypeEditor for the CapabilityMapping and
	/// TypeMapping properties. Part of the DTE.
	/// </summary>
	internal class TypeMappingUIEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			// Without a context, descriptor and instance there is no table or project to load
			// from, so no dialog opens.
			if (context != null && context.PropertyDescriptor != null && context.Instance != null)
			{
				try
				{
					PropertyDescriptor descriptor = context.PropertyDescriptor;
					PropertyTable table = (PropertyTable)context.Instance;
					string backend = (string)table["backend"];
					System.Collections.ArrayList arr;
					TypeMappingForm typeMappingForm = null;
					Telerik.OpenAccess.Sdk.IDEMetaData.IMdProject project = MdProjectHelper.GetMdProject((VAProject)table.Tag);
					if (descriptor.Name == PropertiesManagerBase.ADOMappingProperty)
					{
						//ADO mapping. Not editable!
						arr = TypeMappingHelper.getADOTypeMappings(project);
						typeMappingForm = new TypeMappingForm(arr, false);
					}
					else
					{
						arr = TypeMappingHelper.getCLRTypeMappings(project, ((VAProject)table.Tag).LanguageSupport);
						typeMappingForm = new TypeMappingForm(arr, true);
					}
					// The title joins display name and backend; for example, a backend value B
					// gives "DisplayName - B".
					typeMappingForm.Text = descriptor.DisplayName + " - " + backend;
					if (typeMappingForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						table.IsDirty = true;
					}
				}
				catch(Exception e)
				{
					ExceptionHelper.HandleException(e);
				}
			}
			// The base editor returns the value unchanged, so the property keeps its value and
			// changes are signalled only through IsDirty.
			return base.EditValue (context, provider, value);
		}
	}
}
