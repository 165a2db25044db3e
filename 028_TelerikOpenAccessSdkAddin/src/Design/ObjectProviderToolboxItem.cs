/*
 * Toolbox item that runs the object-provider dialog when an ObjectProvider is placed on a
 * designer. CreateComponentsCore passes an empty slot to ObjectProviderDesigner.RaiseDialog, which
 * fills it on OK with a provider created in the host's container.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Drawing.Design;
using System.Security.Permissions;

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
    [Serializable, ComVisible(true)]
    [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
    [PermissionSetAttribute(SecurityAction.InheritanceDemand, Name = "FullTrust")]
    public class ObjectProviderToolboxItem : ToolboxItem
	{




       
        #region Constructor
        public ObjectProviderToolboxItem()
		{
		}


		protected ObjectProviderToolboxItem(SerializationInfo info, StreamingContext context) 
		{
			// The serialization constructor restores the item's state through Deserialize.
			Deserialize(info, context);
		}

		#endregion



		#region Methods


		protected override IComponent[] CreateComponentsCore(IDesignerHost host)
		{
            IComponent[] iarr  = new IComponent[1];

            DialogResult res= ObjectProviderDesigner.RaiseDialog(host, iarr);


		    // Cancel yields an empty array, so nothing is added. Otherwise the project gets a
		    // reference to the assembly that contains ObjectView.
		    if (res == DialogResult.Cancel)
		    {
		        iarr = new IComponent[0];
		    }
		    else
		    {
                ITypeResolutionService tservice = (ITypeResolutionService)host.GetService(typeof(ITypeResolutionService));
                tservice.ReferenceAssembly(typeof(ObjectView).Assembly.GetName());
		    }



		    return iarr;
     }



		protected override void Deserialize(SerializationInfo info, StreamingContext context)
		{
            base.Deserialize(info, context);
		}



		protected override void Serialize(SerializationInfo info, StreamingContext context)
		{
            base.Serialize(info, context);
		}




		#endregion


	}

  
}
