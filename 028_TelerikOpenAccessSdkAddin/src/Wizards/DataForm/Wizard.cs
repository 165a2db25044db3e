using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices; 
using InsideVSNet;
using EnvDTE; 

using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// This wizard is for adding a new data form to the project.
	/// </summary>
	[Guid("0A80F004-1C9D-418c-9E74-0B1AAE1B8455")]
	[ProgId("OpenAccessDataFormWizard80")]
	internal class Wizard : AddWizard
	{ 
		/// <summary>
		/// The default constructor
		/// </summary>
		public Wizard() : base()
		{
		} 

		/// <summary>
		/// The entrance function.
		/// </summary>
		public override void Execute( EnvDTE.DTE application )
		{
			Title = "Telerik Data Access Data Form Wizard"; 

			Page1 p1 = new Page1(); 
			AddPage(p1);
 
			Page2 p2 = new Page2(); 
			AddPage(p2);

			Page3 p3 = new Page3();
			AddPage(p3);

			Page4b p4b = new Page4b();
			AddPage(p4b);

			Page5 p5 = new Page5();
			AddPage(p5);
		}

		/// <summary>
		/// The list of selected columns.
		/// </summary>
		public IList SelectedColumns 
		{
			get
			{
				try
				{
					Page4b page = null;
					// Page index 3 is Page4b because pages are numbered in the order Execute adds
					// them (Page1 = 0 ... Page5 = 4).
					page = (Page4b) getPage( null, 3 );
					// Returns null when a grid view was chosen and its columns were left
					// unchanged; CompleteForm then takes the no-columns branch.
					if (page.ColumnsChanged || !page.IsGridView)
						return page.SelectedColumns;
				}
				catch(Exception ex)
				{
				}
				return null;
		 }
		}

		/// <summary>
		/// is GridView or TableView.
		/// </summary>
		public bool IsGridView 
		{
			get
			{
				try
				{
					Page4b page = null;
					page = (Page4b) getPage( null, 3 );
					return page.IsGridView;
				}
				catch(Exception ex)
				{
				}
				// Defaults to grid view when the page cannot be read.
				return true;
			}
		}

		/// <summary>
		/// The data form style the form should have
		/// </summary>
		public FormStyle DataFormStyle
		{
			get
			{
				Page4b page = null;
				// Unlike the other page accessors this one is not guarded, so a failure propagates
				// to the caller.
				page = (Page4b) getPage( null, 3 );
				return page.DataFormStyle;
			}
		}

		/// <summary>
		/// Worker function for work after Finish is clicked
		/// </summary>
		public override void RunWork()
		{
			IDesignerHost formDesigner = null;
			ProjectItem newItem		= null;
			Window	lastWindow				= null;

			{
				// get the user defined file name and the control type
				Page1 page = null;
				// Any failure here leaves formDesigner and lastWindow null, and the later steps
				// depend on them.
				try
				{
					page = (Page1) getPage( null, 0 );
					if (page != null)
					{
						newItem = page.AddedProjectItem;
						if (newItem != null)
						{
							// Opening the item in the designer view is what makes Window.Object an
							// IDesignerHost.
							lastWindow	= newItem.Open( 
								Constants.vsViewKindDesigner );
							
							object o = lastWindow.Object;
							formDesigner = ((IDesignerHost)(o));
						}
					}
				}
				catch(Exception ex)
				{
				}
			}
 
			// this is the helper type generation
			{
				Page2 page = null;
				try
				{
					page = (Page2) getPage( null, 1 );

					if (page.CreateNewHelper)
					{
						ProjectEnabler.GenerateHelperFile(
							theActiveProject, 
							page.HelperTypeName, 
							useContainer,
							webRefName
							);
					} 
					// The form is completed even when no new helper was generated; an exception in
					// either step skips the rest of this block silently.
					CompleteForm(formDesigner, IsGridView);
				}
				catch(Exception ex)
				{
				}
			}

			// The document is only saved when no designer transaction is open.
			if ((lastWindow != null) && (formDesigner == null || !formDesigner.InTransaction))
			{
				lastWindow.Document.Save(lastWindow.Document.FullName);
				lastWindow.Activate();
			}

			try
			{
				ITypeResolutionService trs = ((ITypeResolutionService)(formDesigner.GetService(typeof(ITypeResolutionService))));
				// Adds a reference to the ObjectView assembly so the generated form's components
				// resolve in the project.
				trs.ReferenceAssembly(typeof(ObjectView).Assembly.GetName());
			}
			catch(Exception ex)
			{
			}

			if ( addFinalBuild == true)
			{
				try
				{
					ProjectEnabler.BuildCurrentProject();
				}
				catch(Exception ex)
				{
				}
			}
		}

		private void CompleteForm(IDesignerHost formDesigner, bool IsGridView)
		{
			// this is the OV (collection) 
			ObjectView ov			= null;
			try
			{
				Page3 page = (Page3) getPage( null, 2 );

				// Creating the ObjectView with the designer's container makes it a sited component
				// of the form.
				ov = new ObjectView(formDesigner.Container);
				ov.ObjectProvider = page.AddedComponent;
				ov.RootType = page.SelectedClass;
			}
			catch(Exception ex)
			{
			}

			// this is the new DataForm (Form)
			Form form = null;

			ArrayList comps		= null;
			// Only the first Form component is filled; any others are left untouched.
			comps = DesignHelper.GetFilteredComponents(
					formDesigner, 
					null, 
					typeof(Form) );

			int count = comps.Count;
			if (count > 0)
			{
				// even if there are more don't wory and take the first one ...
				form				= ( Form ) comps[0];
			}

			if ( form != null )
			{
				// this is the columns of the first collection
				IList cols = SelectedColumns;

				if( cols != null )
				{
					switch( DataFormStyle ) 
					{
						// Edit	all members in DataGridView
						case FormStyle.ALLOBJECTINDATAGRIDVIEW:						
							// Every layout style turns on ReferencesAsCollections so that
							// reference members can be bound as lists in grids.
							if(null != ov)
								ov.ReferencesAsCollections = true;

							// this is the columns of the first collection we
							// need to form table and grid view on this collection
							GridLayouter.CompleteFormWithDataGridView(
								formDesigner, 
								form, 
								ov, 
								cols); 
							return;

						case FormStyle.ALLOBJECTINDATAGRID:
							if(null != ov)
								ov.ReferencesAsCollections = true;

							GridLayouter.CompleteForm(
								formDesigner, 
								form, 
								ov, 
								cols); 
							return ;

						// Edit one object per page
						case FormStyle.ONEOBJECTPERPAGE:
							if(null != ov)
								ov.ReferencesAsCollections = true;

							PageLayouter.CompleteForm(
								formDesigner, 
								form, 
								ov, 
								cols, 
								DataFormStyle); 
							return ;
						
						// Edit one object in page using DataGridView
						case FormStyle.ONEOBJECTPERPAGEDATAGRIDVIEW:
							if(null != ov)
								ov.ReferencesAsCollections = true;

							PageLayouter.CompleteForm(
								formDesigner, 
								form, 
								ov, 
								cols, 
								DataFormStyle); 
							return ;
					}					
				}	
				else if( null != ov && 
						 DataFormStyle == FormStyle.ONEOBJECTPERPAGEDATAGRIDVIEW )
				{
					ITypedList itl = (ITypedList) ov;
					PropertyDescriptorCollection pdc = itl.GetItemProperties(new PropertyDescriptor[] { });
					
					PageLayouter.CompleteForm(
						formDesigner, 
						form, 
						ov, 
						pdc, 
						DataFormStyle); 
				}
			}
		}
	} // class Wizard
} // namespace
