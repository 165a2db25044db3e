/*
 * Designer for ObjectProvider components, plus the dialog flow that creates or edits them.
 * RaiseDialog fills a FormObjectProviderParameters from an existing provider, or from defaults
 * when the array holds none, and shows FormObjectProvider. On OK it writes the values back, first
 * creating the provider in the host container if needed. A Yes result from the form starts
 * generating a helper source file; on success the whole form is rebuilt with refreshed helper
 * names. The designer's single verb runs this flow for its own component and then reports the
 * change.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Data;
using Telerik.OpenAccess.RT;
using Telerik.OpenAccess.Sdk.Addin.API;


namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	[ComVisible(false)]
	public class ObjectProviderDesigner : System.ComponentModel.Design.ComponentDesigner
	{

		#region Constructors
		public ObjectProviderDesigner()
		{
		}

		#endregion





		/// <summary>
		/// icompArr[0] is the provider to edit, or null to create one, and a newly created provider
		/// is stored back into it on OK. host may be null when editing, but then no provider is
		/// created.
		/// </summary>
		internal static DialogResult RaiseDialog(IDesignerHost host,IComponent[] icompArr) 
		{

          
          
			IComponent c = null;

			if (icompArr.Length > 0 && icompArr[0] != null)
			{
						c = icompArr[0];
			}

			
            // Null when a new provider is being created.
            ObjectProvider comp=(ObjectProvider)c;

           
           
           


            DialogResult res;
            res = DialogResult.Yes;

			
			

            FormObjectProviderParameters parms = null;
           


             bool rebuildDone = false;



		    // The outer loop rebuilds the form and its parameters each time the inner loop ends
		    // with Yes, which happens after a helper file was generated successfully.
		    while (res== DialogResult.Yes)
		    {




            // init

            res=DialogResult.Retry;


			FormObjectProvider f = new FormObjectProvider();

            parms=new  FormObjectProviderParameters();


            // Helper type names are read again on each pass, so a freshly generated helper appears
            // in the list.
            parms.HelperTypeNames = RuntimeSupport.GetHelperTypeNames();


            try
            {
                // Web method names are fetched by reflection; any failure leaves ReqNames null and
                // ReqNamesIndex at -1.
                Type t = TypeResolver.ResolveTypeName("Telerik.OpenAccess.Sdk.Addin.API.RuntimeSupport", true);
                MethodInfo method = t.GetMethod("GetWebMethods");

                Object o = method.Invoke(null, new Object[] { null });
                ArrayList names =null;
                

                if (o != null && o is ArrayList)
                {
                    names = (ArrayList)o;
                    if (names.Count > 0)
                    {
                        parms.ReqNames = (String[])names.ToArray(typeof(System.String));
                        parms.ReqNamesIndex = 0;
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
                // ignore WS method discovery
            }


            if (comp != null)
			{
                   
            parms.Updating=true;


            if (comp.BaseType!=null)
			{
			  parms.SelectedClass=comp.BaseType;
			}



                parms.HelperTypeNamesIndex=0;



                // After a successful generation the last helper name is selected. Otherwise the
                // provider's current helper name is looked up, and the index stays at 0 when it is
                // absent.
                if (rebuildDone)
                {

                    parms.HelperTypeNamesIndex = parms.HelperTypeNames.Length - 1;
                }
                else if (parms.HelperTypeNames != null)
                {
                    String content = comp.ObjectContextProviderTypeName;
                    int index = 0;
                    foreach (String name in parms.HelperTypeNames)
                    {
                        if (name.Equals(content))
                        {
                            parms.HelperTypeNamesIndex = index;
                            break;
                        }
                        index += 1;
                    }
                }




            parms.UsePrivateScope=comp.UsePrivateObjectContext;


		
            parms.ResultType=comp.ResultMethod.ToString();
            parms.WhereCondition=comp.OQLStatement;

          
            
            
            parms.NamedSetName=comp.ResultName;

            


            if (parms.ReqNames != null)
            {
                // Array.IndexOf gives -1 when the provider's request name is not listed, which
                // later leaves RequestName unchanged.
                int index = Array.IndexOf(parms.ReqNames, comp.RequestName);
                parms.ReqNamesIndex = index;
            }


            
			}
			else
			{


            parms.ResultType=ObjectProvider.ResultMethodType.Query.ToString();
    
            
            // For a new provider with more than one helper name, the first name in the project's
            // default namespace is preselected. For namespace "App", "App.Helper" matches but
            // "AppData.Helper" does not, because of the trailing dot.
            if (parms.HelperTypeNames != null && parms.HelperTypeNames.Length>1)
            {

               
                String ns=null;

                try
                {
                    Type t = TypeResolver.ResolveTypeName("Telerik.OpenAccess.Sdk.Addin.API.RuntimeSupport", true);
                    MethodInfo m = t.GetMethod("GetProjectDefaultNamespace");

                    object o = m.Invoke(null, new object[] { });
                    if (o != null)
                    {

                        if ((string)o != null)
                        {

                            ns = (string)o;
                        }

                    }

                }
                catch (Exception e)
                {
                    e.ToString();
                    // ignore project type
                }

                // If the namespace cannot be found, the index stays at 0 as set by
                // InitObjectProvider.
                if (ns != null)
                {
                    String startsWith = ns + ".";
                    int found = 0;
                    foreach (String name in parms.HelperTypeNames)
                    {
                        if (name.IndexOf(startsWith) == 0)
                        {
                            parms.HelperTypeNamesIndex = found;
                            break;
                        }
                        found += 1;
                    }

                }




            }



           



            }

		  

           

            	f.SetData(parms);

                // The inner loop shows the same form again while the result is Retry; Yes means
                // the user asked for a new helper type.
                while (res == DialogResult.Retry)
                {



                    // show dialog


                    res = f.ShowDialog();

                    // save data when OK

                    f.GetData(parms);

                    if (res == DialogResult.Yes)
                    {

                        FormObjectProviderNew ffn = new FormObjectProviderNew();
                        String info = "This will create a new source file and compile it";
                        ffn.SetInfo(info);
                        // The confirmation dialog must return OK to continue; any other result
                        // goes back to the main form.
                        res = ffn.ShowDialog();
                        if (res == DialogResult.OK)
                        {
                            try
                            {
                                Type t = TypeResolver.ResolveTypeName("Telerik.OpenAccess.Sdk.Addin.API.RuntimeSupport", true);
                                MethodInfo method = t.GetMethod("GenerateHelperFileDefaultName");

                                object o = method.Invoke(null, new object[] { });
                                // A zero from the generator counts as success and restarts the
                                // outer loop. Any other value, or an exception, shows an error and
                                // returns to the main form.
                                if (o != null && (int)o == 0)
                                {
                                    rebuildDone = true;
                                    res = DialogResult.Yes;    // shows dialog again



                                }
                                else
                                {
                                    string msg = "The build failed. You have to build your project before you can select the new class type";
                                    ffn.SetError(msg);

                                    res = ffn.ShowDialog();
                                    res = DialogResult.Retry;
                                }
                            }
                            catch (Exception e)
                            {
                                ffn.SetError(e.ToString());
                                res = ffn.ShowDialog();
                                res = DialogResult.Retry;
                            }


                        }
                        else
                        {
                            res = DialogResult.Retry;
                        }


                    }





                }





			}




			// A new provider is created only on OK and only with a host, and it joins the host's
			// container.
			if (res == DialogResult.OK && comp == null && host != null)
			{
                comp = new ObjectProvider(host.Container); 

              

				if (icompArr.Length>0)
				{
					icompArr[0]=comp;
				}


			}



			if (res == DialogResult.OK && comp != null)
			{

          try
		  {
            // Wrapped because the array or index may be invalid; on failure the provider keeps its
            // previous helper type name.
            comp.ObjectContextProviderTypeName=parms.HelperTypeNames[parms.HelperTypeNamesIndex];
		  }
		  catch (Exception e)
		  {
              e.ToString();
		  }


          comp.UsePrivateObjectContext=parms.UsePrivateScope;


   
            try
            {
                // A selected object that is not a Type makes the cast throw; that is ignored and
                // BaseType is left unchanged.
                comp.BaseType = (Type)parms.SelectedClass;

            }
            catch (Exception e)
            {
                e.ToString();
            }



                // Only "Query" and "Request" map to a result method; any other string leaves
                // ResultMethod unchanged.
                if (parms.ResultType.Equals("Query"))
                {
                    comp.ResultMethod = ObjectProvider.ResultMethodType.Query;
                }
                else if (parms.ResultType.Equals("Request"))
                {
                    comp.ResultMethod = ObjectProvider.ResultMethodType.Request;
                }








                comp.ResultName=parms.NamedSetName;
                comp.OQLStatement=parms.WhereCondition;
            
                if (parms.ReqNamesIndex >= 0)
                {
                    comp.RequestName = parms.ReqNames[parms.ReqNamesIndex];
                }



			}

 


			return res;

		}
        




		#region Methods

        [PermissionSetAttribute(SecurityAction.InheritanceDemand, Name = "FullTrust")]
        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
		private void DoAction() 
		{
         

            DialogResult res;

           
            // The designer's own component is passed, so RaiseDialog edits it instead of creating
            // one and needs no host.
            IComponent[] icompArr = new IComponent[1] { this.Component };

            res = RaiseDialog(null, icompArr);


            if (res == DialogResult.OK)
            {




                ObjectProvider comp = (ObjectProvider)Component;

                // Reporting through IComponentChangeService tells the designer host the component
                // was modified; the null member and values mean the change is not tied to one
                // property.
                IComponentChangeService cgs = (IComponentChangeService)comp.Site.GetService(typeof(IComponentChangeService));

                cgs.OnComponentChanged(comp, null, null, null);


            }


		}



        [PermissionSetAttribute(SecurityAction.InheritanceDemand, Name = "FullTrust")]
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
        }



		/// <summary>
		/// Left empty, so the default action does nothing for this component.
		/// </summary>
		public override void DoDefaultAction() 
		{
          
		}



		#endregion

		
		#region Properties

		public override DesignerVerbCollection Verbs 
		{
			get 
			{
				// A new collection is built on each read; its single verb opens the edit dialog
				// through onVerb.
				DesignerVerb[] dv= new DesignerVerb[]{
                                 
                    new DesignerVerb("Modify Telerik Data Access Properties",new System.EventHandler(onVerb))};
			    return new DesignerVerbCollection(dv);
			}
		}
 

		#endregion



		#region Eventhandler

		private void onVerb(object sender, EventArgs e) 
		{
           
            
          DoAction();
		}

		#endregion



	}
}
