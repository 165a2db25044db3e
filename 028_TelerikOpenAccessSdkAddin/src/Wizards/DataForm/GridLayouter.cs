/*
 * Adds a data-bound grid to a form under design, either the older DataGrid with a table style or a
 * DataGridView. Every control and column is made through the designer host, so it is sited in the
 * designer's container rather than only added to the form. One text column is added for each
 * PropertyDescriptor, bound by Name and headed by DisplayName. The grid is then bound to the
 * ObjectView and docked to fill the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;

using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.RT;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// Lays out the "all objects in one grid" styles: one grid bound to the ObjectView, with a
	/// column for each selected member.
	/// </summary>
	internal class GridLayouter : FormLayouter
	{
		public static void CompleteForm(IDesignerHost formDesigner, System.Windows.Forms.Form form, ObjectView ov, IList props)
		{
			DataGrid ctrl = (DataGrid) formDesigner.CreateComponent(typeof(DataGrid), "grid");
			ctrl.Dock = DockStyle.Fill;
			ctrl.CaptionVisible = false;
			DataGridTableStyle style = (DataGridTableStyle) formDesigner.CreateComponent(typeof(DataGridTableStyle));
			foreach(PropertyDescriptor pd in props)
			{
				DataGridTextBoxColumn column = (DataGridTextBoxColumn) formDesigner.CreateComponent(typeof(DataGridTextBoxColumn));
				column.MappingName = pd.Name;
				column.HeaderText = pd.DisplayName;
				style.GridColumnStyles.Add(column);
			}
			ctrl.TableStyles.Add(style);
			ctrl.DataSource = ov;
			form.Controls.Add(ctrl);
		}

		public static void CompleteFormWithDataGridView(IDesignerHost formDesigner, System.Windows.Forms.Form form, ObjectView ov, IList props)
		{
			DataGridView ctrl = (DataGridView) formDesigner.CreateComponent(typeof(DataGridView), "grid");
			ctrl.Dock = DockStyle.Fill;
			// Without this, the DataGridView would add a column for every bindable property of the
			// source as well as the listed ones.
			ctrl.AutoGenerateColumns = false;
			foreach(PropertyDescriptor pd in props)
			{
				DataGridViewTextBoxColumn column = (DataGridViewTextBoxColumn) formDesigner.CreateComponent(typeof(DataGridViewTextBoxColumn));
				column.DataPropertyName = pd.Name;
				column.HeaderText = pd.DisplayName;
				ctrl.Columns.Add(column);
			}
			ctrl.DataSource = ov;
			form.Controls.Add(ctrl);
		}
	}
}
