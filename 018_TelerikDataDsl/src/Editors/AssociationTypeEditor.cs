using System;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using System.Drawing.Design;
using Telerik.Data.Extensibility;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl.Editors
{
    /// <summary>
    /// Opens the association editor service for the association in the property grid. The edited
    /// value is returned unchanged.
    /// </summary>
    internal class AssociationTypeEditor : ObjectSelectorEditor
    {
        /// <summary>
        /// Launches the association editor when the editor is activated.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {            
            // The association comes from the descriptor context; when there is none, or it has no
            // target domain model or bridge, nothing is opened.
            Association association = AssociationTypeConverter.GetAssociationFromContext(context);
            if (association != null)
            {
                if (association.Target.DomainModel != null && association.Target.DomainModel.Bridge != null)
                {
                    var state = association.Target.DomainModel.Bridge.DslServiceLocator.GetService<IDslEditorService>();                    
                    state.GetAssociationEditor(association);                    
                }
            }
            // Any change is made by the editor service, not by this return value.
            return value;
        }

        /// <summary>
        /// Returns the edit style UITypeEditorEditStyle of: Modal, for this EDM item type editor.
        /// </summary>        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
