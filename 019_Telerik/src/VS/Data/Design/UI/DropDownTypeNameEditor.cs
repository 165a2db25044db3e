/*
 * Property grid editor that offers a drop-down list of supported primitive type names for a model
 * property. GetEditStyle enables the drop-down only when CanEditValue finds that the selected
 * property maps to a primitive member of its persistent type. EditValue then shows a sorted list
 * box through the Windows Forms editor service and returns the chosen name. The type list is read
 * from the model's bridge and kept in a static list shared by all editor instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;
using Microsoft.VisualStudio.Modeling.Design;
using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;

namespace Telerik.VS.Data.Design.UI
{
    public class DropDownTypeNameEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || !CanEditValue(context))
                return UITypeEditorEditStyle.None;
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Filled only while empty, so the supported types from the first bridge seen are reused
        /// for every later model.
        /// </summary>
        static List<Type> typesList = new List<Type>();
        bool CanEditValue(ITypeDescriptorContext context)
        {
            var descriptor = context.PropertyDescriptor as ElementPropertyDescriptor;
            if (descriptor == null)
                return false;

            var property = descriptor.ModelElement as Telerik.Data.Dsl.Property;
            if (property == null)
                return false;

            var domainType = property.DomainType;
            var domainModel = domainType.DomainModel;
            MetaMember metaMember = null;
            // A method return shape has no model of its own, so the model is taken from its first
            // domain method; if there are no methods, the property is not editable.
            if (domainModel == null)
            {
                var rShape = domainType as DomainMethodReturnShape;
                if (rShape != null)
                {
                    var anyMethod = rShape.DomainMethods.FirstOrDefault();
                    if (anyMethod != null)
                    {
                        domainModel = anyMethod.DomainModel;
                    }
                }
            }
            if (domainModel != null)
            {
                var bridge = domainModel.Bridge;
                if (typesList.Count == 0)
                    typesList.AddRange(bridge.GetSupportedPrimitiveTypes());
                var persistentType = bridge.GetPersistentTypeForClass(domainType);
                metaMember = MetadataWorker.FindMetaMemberByName(property.Name, persistentType);
            }
            // False when no model was found, or when the member is missing or not primitive.
            return metaMember is MetaPrimitiveMember;
        }


        private void AddTypesToListBox(ListBox listBox, Type[] types)
        {
            foreach (Type type in types)
                listBox.Items.Add(type.Name);
        }

        /// <summary>
        /// Entries are the types' short names rather than Type objects, so a chosen value is a
        /// string. Clicking an entry closes the drop-down.
        /// </summary>
        private ListBox CreateTypeListBox(IWindowsFormsEditorService editorService)
        {
            ListBox list = new ListBox();
            AddTypesToListBox(list, typesList.ToArray());
            list.Sorted = true;
            list.Click += (sender, e) =>
            {
                if (editorService != null)
                    editorService.CloseDropDown();
            };
            return list;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object originalValue = value;
            if (context == null || provider == null || context.PropertyDescriptor == null)
                return base.EditValue(context, provider, value);

            IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null)
                return originalValue;
            ListBox list = CreateTypeListBox(editorService);

            // Preselects the current value when it matches an entry.
            list.SelectedItem = value;

            // DropDownControl blocks until the drop-down closes, so the selection read next is the
            // user's final choice.
            editorService.DropDownControl(list);

            object selectedItem = list.SelectedItem;
            // If nothing is selected, the original value is returned and the property stays
            // unchanged.
            if (object.ReferenceEquals(selectedItem, null))
            {
                return originalValue;
            }
            return selectedItem;
        }
    }
}
