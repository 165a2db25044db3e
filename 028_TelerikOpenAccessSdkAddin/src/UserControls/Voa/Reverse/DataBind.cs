using System;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
	/// <summary>
	/// This class wraps the basic information of a TreeLevel2 object that refers
	/// to a Class node. It is used to present information on classes to be
	/// generated or mapped to existing tables/views in the DataGrid.
	/// </summary>
	internal class DataBind
	{
		private const string Ignore = "Ignore";
		private const string StatusOk = "Ok";
		/// <summary>
		/// These values are positions in ClassViewMainCtrl.MapsToTypes, since MapsTo reads that
		/// list by getAction() and writes it by IndexOf, so they must match the order of that list.
		/// </summary>
		private const int ActionGenerate = 1;
		private const int ActionMap = 2;
		private const int ActionMapToExisting = 3;

		readonly TreeLevel2 classNode = null;
		readonly ReverseProperties properties; 

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="node">The TreeLevel2 ojbect</param>
		public DataBind(TreeLevel2 node, ReverseProperties properties)
		{
			this.classNode = node;
			this.properties = properties;
		}

		/// <summary>
		/// Returns "Table", if the node refers to a Table node. Returns
		/// "View", if the node refers to a View node.
		/// </summary>
		public string ObjectType
		{
			get
			{
				return (classNode.IsView) ? "View" : "Table";
			}
		}

		/// <summary>
		/// Returns the name from the database table/view from which
		/// the class is generated.
		/// </summary>
		public string TableName
		{
			get
			{
				return Helper.GetNodeName(classNode);
			}
		}


		/// <summary>
		/// Returns the name of the class (generated or mapped) as displayed in the DataGrid..
		/// <para>
		/// For a generated class, this is the current class name the user possibly changed.
		/// For a mapped class, this is the (un-editable) name of the class mapped.
		/// </para>
		/// </summary>
		public string ClassName
		{
			get
			{
				// An ignored row shows an empty class name and namespace, and both setters drop
				// edits while the row is ignored.
				if(MapsTo == Ignore)
					return "";
				return classNode.getGenClass().getName();
			}
			set
			{
				// Null, empty or whitespace-only input is dropped, so clearing the cell keeps the
				// previous name. Locked nodes also keep their name.
				if (MapsTo != Ignore && value != null && value.Trim().Length>0 && !Locked)
					classNode.getGenClass().setName(value);
			}
		}

		/// <summary>
		/// Returns the (target) Namespace of the class defined in the DataGrid.
		/// This is the namespace of the generated class.
		/// </summary>
		public string NamespaceName
		{
			get
			{
                if (MapsTo == Ignore)
					return "";
				Sdk.IDEMetaData.IMdValue packageValue = classNode.getGenClass().
					_getPackageValue();
				string packageText = packageValue.getText();
				// An empty package text falls back to the default package name of the model's
				// table root node.
				if (packageText  == null || packageText == "")
					packageText = classNode.getGenClass().Model.getTableRootNode().
						getDefaultPackageName();

				return packageText;
			}
			set
			{
                if (Locked || MapsTo.Equals(Ignore))
					return;
				GenClass genClass = classNode.getGenClass();
				Sdk.IDEMetaData.IMdValue packageValue = genClass._getPackageValue();
				// For VB the project namespace is prefixed only when both parts are non-empty and the
				// value is not it and does not already start with it. For example, "App" and "Model"
				// give "App.Model". Otherwise the value is stored as given, even when null or empty.
				if (properties.Lang == "vb" && !String.IsNullOrEmpty(value) &&
					!String.IsNullOrEmpty(properties.Namespace) && value != properties.Namespace &&
					!value.StartsWith(properties.Namespace + ".", StringComparison.Ordinal))
				{
					packageValue.setText(properties.Namespace + "." + value);
				}
				else
					packageValue.setText(value);
				genClass._setPackageValue(packageValue);
			}
		}

		/// <summary>
		/// Returns which action is selected in the DataGrid combo box standing for
		/// a class node.
		/// Sets which action is selected in the DataGrid combo box standing for
		/// a class node.
		/// </summary>
		public string MapsTo
		{
			get
			{
				// getAction() must be a valid index into MapsToTypes.
				return (string)ClassViewMainCtrl.MapsToTypes[classNode.getAction()];
			}
			set
			{
				int actionNumber = ClassViewMainCtrl.MapsToTypes.IndexOf(value);
				// Text not found in MapsToTypes is ignored and the action stays unchanged.
				if(actionNumber != -1)
				{
					classNode.setAction(actionNumber, ClassViewMainCtrl.NotifyChanges);
					// getGenField() is called only for its effect on the node, and its result is
					// discarded.
					if(classNode.getAction() == ActionMap || classNode.getAction() == ActionMapToExisting)
						classNode.getGenField();
				}
			}
		}

		/// <summary>
		/// Returns the processing status for a class node. Returns "Ok" if no
		/// errors are present, the error message otherwise.
		/// </summary>
		public string Status
		{
			get
			{
				// Any error on the node replaces "Ok" with the shared error text from
				// ClassViewMainCtrl.
				if(classNode.HasErrors())
					return ClassViewMainCtrl.StatusErrorMessage;
				
				return StatusOk;
			}
		}

		/// <summary>
		/// Returns or sets, whether the node is locked. This means, that changes are disallowed.
		/// </summary>
		public bool Locked
		{
			get
			{
				return classNode.isLocked();
			}
			set
			{
				classNode.setLocked(value);
			}
		}

		/// <summary>
		/// Returns, whether the node is marked as "generate". This means, that the class will be
		/// actually generated.
		/// </summary>
		public bool Generate
		{
			get
			{
				// Only rows whose action is generate can report true, and the setter does nothing
				// for other actions.
				if (classNode.getAction() != ActionGenerate)
					return false;
				GenClass genClass = classNode.getGenClass();
				return genClass.getGenerated();
			}
			set
			{
				GenClass genClass = classNode.getGenClass();
				if(classNode.getAction() != ActionGenerate)
					return;
				genClass.setGenerated(value);
			}
		}

		/// <summary>
		/// Returns the TreeLevel2 ojbect for the node (a Class node)
		/// </summary>
		public TreeLevel2 ClassNode
		{
			get
			{
				return this.classNode;
			}
		}
	}
}
