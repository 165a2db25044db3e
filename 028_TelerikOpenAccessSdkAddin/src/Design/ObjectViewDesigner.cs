/*
 * Designer for ObjectView components; its static RaiseDialog creates or edits a view through
 * FormOV. It lists the ObjectProvider components the host offers and lets the user pick one plus a
 * root type. It can also create a provider on the fly through ObjectProviderDesigner.RaiseDialog.
 * On OK the chosen provider and root type are written to the view, which is first created in the
 * host container if the array held none.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
    [ComVisible(false)]
	public class ObjectViewDesigner : System.ComponentModel.Design.ComponentDesigner
	{

        public ObjectViewDesigner()
		{
		}





        [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name = "FullTrust")]
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
        }


        public override void DoDefaultAction()
        {
      

         
        }


		#region internal static methods
		internal static DialogResult RaiseDialog(IDesignerHost host,IComponent[] icompArr) 
		{

			ObjectView comp = null;

			if (icompArr.Length > 0 && icompArr[0] != null)
			{
				comp=(ObjectView)icompArr[0];
			}
			
			//fix for bug with new object provider
			DialogResult res= System.Windows.Forms.DialogResult.Yes;
			FormOVParameters parms=null;
			bool objectProviderAdded=false;
			// The FormOV New button returns Yes; the inner loop then ends and the outer loop
			// rebuilds the form with a freshly queried component list.
			while(res==System.Windows.Forms.DialogResult.Yes)
			{
				res=DialogResult.Retry;
				FormOV f=new FormOV();
      
				ArrayList list= DesignHelper.GetFilteredComponents(host,comp,typeof(ObjectProvider));
				parms=new FormOVParameters(list);

				if (comp != null)
				{
					parms.Updating=true;
					if (comp.RootType!=null)
					{
						parms.SelectedClass=comp.RootType;
					}
					if (comp.ObjectProvider!=null)
					{
						parms.SelectedComponent=comp.ObjectProvider;
					}
				}

				// After a provider was added, the last entry of the rebuilt list is selected.
				if(objectProviderAdded)
					parms.SelectedComponentIndex=parms.Components.Count-1;

				f.SetData(parms);

				while(res==System.Windows.Forms.DialogResult.Retry)
				{
					// show dialog

					res=f.ShowDialog();

					// save data when OK

					f.GetData(parms);

					if(res==System.Windows.Forms.DialogResult.Yes)
					{
						IComponent o=null;
						IComponent[] icompArrNew=new IComponent[1];
						DialogResult res2=new DialogResult();
						// Only a non-null created provider sets objectProviderAdded; a Cancel
						// leaves it unchanged.
						res2=ObjectProviderDesigner.RaiseDialog(host,icompArrNew);
						if(res2==System.Windows.Forms.DialogResult.Cancel)
							icompArrNew=null;
						else
							o=icompArrNew[0];

						// same data handling as for OK
						if(o!=null)
						{
							objectProviderAdded=true;
						}
					}
				}
			}

			if (res == DialogResult.OK && comp == null && host != null)
			{		
				comp= new ObjectView(host.Container); 
				if (icompArr.Length>0)
				{
					icompArr[0]=comp;
				}
			}

			if (res == DialogResult.OK && comp != null)
			{
				// Each assignment is wrapped on its own, so a failed cast on one still lets the
				// other be applied.
				try
				{
					comp.ObjectProvider= (ObjectProvider)parms.SelectedComponent;
				}
				catch(Exception e)
				{
					e.ToString();
				}
				try
				{
					comp.RootType=(Type) parms.SelectedClass; 
				}
				catch(Exception e)
				{
					e.ToString();
				}
			}
        
			return res; 
		}

		#endregion
	}
}
