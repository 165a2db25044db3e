/*
 * Lays out a data form that edits one object at a time, with one row for each property.
 * CompleteForm passes each property descriptor to AddMember, which picks a builder from the
 * property type. Each builder places a label at x=16 and an editor at x=180, at y = startLoc +
 * memidx * 24. The row counter memidx is shared by reference: it grows by 1 for single-line
 * editors and by 3 or 5 for grids. FormLayouter.AdjustSize grows the form to fit each new control,
 * up to its 640 pixel limit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Reflection;

using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.RT;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{	
	internal class PageLayouter : FormLayouter
	{   
        public PageLayouter()
		{ 
		}

		/// <summary>
		/// Rows start 60 pixels down. AutoScroll lets the form scroll to rows placed beyond the
		/// height limit in AdjustSize.
		/// </summary>
		public static void CompleteForm(
			IDesignerHost formDesigner, 
			System.Windows.Forms.Form form, 
			ObjectView ov, 
			IList props,
			FormStyle formStyle)
		{
			int position = 60;
			int memidx = 0;			
			form.AutoScroll = true;

			foreach(PropertyDescriptor pd in props)
			{
				// Worked example: a string property takes y=60 and memidx becomes 1; a collection
				// then takes y=84 and memidx becomes 6; the next property lands at y=60+6*24=204.
				AddMember(formDesigner, form, ov, pd, position, ref memidx, formStyle);
			}
		}

		/// <summary>
		/// The primitive check runs first. A collection or reference property then gets a DataGrid
		/// when formStyle is ONEOBJECTPERPAGE, and a DataGridView for any other style. Any other
		/// type gets an "unsupported" label.
		/// </summary>
		public static void AddMember(
			IDesignerHost formDesigner, 
			System.Windows.Forms.Form form, 
			ObjectView ov,
			System.ComponentModel.PropertyDescriptor pd, 
			int startLoc, 
			ref int memidx,
			FormStyle formStyle
			)
		{ 
			// An exception thrown while adding one property is caught here, so the remaining
			// properties are still laid out.
			try
			{
				bool isReferenceObject = PropertyDescriptorHelper.IsReference(pd.PropertyType);
				bool isCollection = typeof(ICollection).IsAssignableFrom(pd.PropertyType);
				if (IsPrimitiveType(pd.PropertyType))
				{
					AddPrimitiveMember(formDesigner, form, ov, pd, startLoc, ref memidx);					
				}
				else if( isCollection || isReferenceObject )
				{
					if( formStyle == FormStyle.ONEOBJECTPERPAGE )
					{
						AddGridMember(formDesigner, form, ov, pd, startLoc, ref memidx, isReferenceObject);
					}
					else
					{
						AddDataGridViewMember(formDesigner, form, ov, pd, startLoc, ref memidx, isReferenceObject);
					}
				}
				else
				{
					AddUnsupported(formDesigner, form, ov, pd, startLoc, ref memidx);
				}
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Only places the caption and does not advance memidx; the caller does that after adding
		/// its editor on the same row.
		/// </summary>
		static private void AddLabel(
			IDesignerHost formDesigner, 
			System.Windows.Forms.Form form, 
			System.ComponentModel.PropertyDescriptor pd, 
			int startLoc, 
			int memidx)
		{
			int pos = startLoc + memidx * 24; 
			// Names come from startLoc + memidx, for example 60 + 2 gives "label62", so names stay
			// distinct while memidx keeps rising.
			string lblname="label" + (startLoc + memidx);
			Label l = (Label) formDesigner.CreateComponent(typeof(Label), lblname);

			l.Text = pd.Name + ":";
			l.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			l.Size = new Size (150,24);
			l.Location = new Point(16,pos); 			
			
			AdjustSize(form, l);
			form.Controls.Add(l);
		}

		static private void AddUnsupported(
			IDesignerHost formDesigner, 
			System.Windows.Forms.Form form,  
			ObjectView ov,
			System.ComponentModel.PropertyDescriptor pd, 
			int startLoc, 
			ref int memidx)
		{
			int pos = startLoc + memidx * 24; 
			AddLabel(formDesigner, form, pd, startLoc, memidx);

			// The editor column shows the full type name in place of an editor.
			string ctrname="labelUnsupported" + (startLoc + memidx);			
			Label ctrl = (Label) formDesigner.CreateComponent(typeof(Label), ctrname);
			ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			ctrl.Size = new Size (456,24);
			ctrl.Location = new Point(180,pos); 
			ctrl.Text = "unsupported Type:" + pd.PropertyType.FullName;
			
			AdjustSize(form, ctrl);
			form.Controls.Add(ctrl);
			memidx++;
		}

		static private void AddPrimitiveMember(
			IDesignerHost formDesigner, 
			System.Windows.Forms.Form form,
			ObjectView ov,
			System.ComponentModel.PropertyDescriptor pd, 
			int startLoc, 
			ref int memidx)
		{
			int pos = startLoc + memidx * 24; 
			AddLabel(formDesigner, form, pd, startLoc, memidx);

			string ctrname="edit" + (startLoc + memidx);
			// A TextBox bound to Text is the default. Only an exact bool gets a CheckBox bound to
			// Checked, so a nullable bool still gets a TextBox.
			Type t = typeof(System.Windows.Forms.TextBox);
			string prop = "Text";
			Control ctrl = null;
			if (pd.PropertyType == typeof(bool))
			{
				t = typeof(System.Windows.Forms.CheckBox);
				prop = "Checked";
			}
			
			ctrl = (Control) formDesigner.CreateComponent(t, ctrname);
			ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			ctrl.Size = new Size (456,24);
			ctrl.Location = new Point(180,pos); 
			// The tab index follows memidx, so tab order matches the top-to-bottom order of the
			// rows.
			ctrl.TabIndex = 10 + memidx;

			// Binds the editor to the property of the same name on the current object of the
			// ObjectView.
			Binding bd = new Binding(prop,ov, pd.Name);
			ctrl.DataBindings.Add(bd);

			AdjustSize(form, ctrl);
			form.Controls.Add(ctrl);
			memidx++;
		}

		static private void AddGridMember(
			IDesignerHost formDesigner, 
			System.Windows.Forms.Form form,  
			ObjectView ov,
			System.ComponentModel.PropertyDescriptor pd, 
			int startLoc, 
			ref int memidx,
			bool isReferenceObject)
		{
			// Heights are counted in 24 pixel rows: 3 rows (72 px) for a reference and 5 rows (120
			// px) for a collection.
			const int RefObjectHeight = 3;
			const int CollectionHeight = 5;
			int pos = startLoc + memidx * 24; 
			AddLabel(formDesigner, form, pd, startLoc, memidx);

			string ctrname="grid" + (startLoc + memidx);
			DataGrid ctrl = (DataGrid) formDesigner.CreateComponent(typeof(DataGrid), ctrname);			
			ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			ctrl.CaptionVisible = false;
			ctrl.AllowNavigation = false;

			int height = CollectionHeight;
			if (isReferenceObject)
			{
				height = RefObjectHeight; 
			}
			
			ctrl.Size = new Size (456, height * 24);
			ctrl.Location = new Point(180,pos); 
			ctrl.TabIndex = 10 + memidx;
			// With the ObjectView as data source and the property name as data member, the grid
			// shows the nested reference or collection of the current object.
			ctrl.DataSource = ov;
			ctrl.DataMember = pd.Name;

			AdjustSize(form, ctrl);
			form.Controls.Add(ctrl);
			// Skips as many rows as the grid covers, so the next label starts just below it.
			memidx += height;
		}	

		/// <summary>
		/// Has the same geometry and row accounting as AddGridMember, but uses a DataGridView,
		/// which has no caption or navigation settings to turn off.
		/// </summary>
		static private void AddDataGridViewMember(
			IDesignerHost formDesigner, 
			System.Windows.Forms.Form form,  
			ObjectView ov,
			System.ComponentModel.PropertyDescriptor pd, 
			int startLoc, 
			ref int memidx,
			bool isReferenceObject)
		{
			const int RefObjectHeight = 3;
			const int CollectionHeight = 5;
			int pos = startLoc + memidx * 24; 

			AddLabel(formDesigner, form, pd, startLoc, memidx);

			string ctrname="grid" + (startLoc + memidx);
			
			DataGridView ctrl = (DataGridView) formDesigner.CreateComponent(typeof(DataGridView), ctrname);			
			ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			int height = CollectionHeight;
			if (isReferenceObject)
			{
				height = RefObjectHeight; 
			}
			
			ctrl.Size = new Size(
				456, height * 24);
			ctrl.Location = new Point(180,pos); 
			ctrl.TabIndex = 10 + memidx;
			ctrl.DataSource = ov;
			ctrl.DataMember = pd.Name;

			AdjustSize(form, ctrl);
			form.Controls.Add(ctrl);
			memidx += height;
		}	
    }
}
