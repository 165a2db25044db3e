/*
 * Describes what reverse engineering should do for one database table and its mapped class:
 * create, remove, rename or update, plus an internal cancel mark. CalculateActions compares the
 * actions from an earlier mapping with the current ones, matched by table name, and turns the
 * current list into the final set. The file name properties derive class and designer file names
 * from the class names.
 */
using System;
using System.Collections;

using Telerik.OpenAccess.DbSchema;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility
{
	internal class ReverseAction
	{
		public const int CREATE = 1;
		public const int REMOVE = 2;
		public const int RENAME = 3;
		public const int UPDATE = 4;
		/// <summary>
		/// Private marker set by MarkCancelled; CalculateActions removes such entries before
		/// returning the list.
		/// </summary>
		private const int CANCEL = 5;
		private GenClass clazz;

		private int action;
		private readonly string tableName;
		private readonly string className;
		private string oldClassName;

		internal static ReverseAction MakeCreateAction(string tableName, string className)
		{
			return new ReverseAction(CREATE, tableName, className, null);
		}

		internal static ReverseAction MakeRemoveAction(string tableName, string oldClassName)
		{
			return new ReverseAction(REMOVE, tableName, null, oldClassName);
		}

		internal static ReverseAction MakeRenameAction(string tableName, string className, string oldClassName)
		{
			return new ReverseAction(RENAME, tableName, className, oldClassName);
		}

		private ReverseAction(int _action, string _tableName, string _className, string _oldClassName)
		{
			action = _action;
			tableName = _tableName;
			className = _className;
			oldClassName = _oldClassName;
		}

		public GenClass GenClass
		{
			get { return clazz; }

			set { clazz = value; }
		}

		internal string DesignerFileName
		{
			get { return ClassFileName + ".Telerik.OpenAccess"; }
		}

		internal string ClassFileName
		{
			get
			{
				// Removal actions have no class name, so the old one is used;
				// "Shop.Model.Customer" gives "Customer", and a name without a dot is returned
				// whole because LastIndexOf yields -1.
				string resultClassName = className ?? oldClassName;
				int lastDot = resultClassName.LastIndexOf('.');
				string simpleName = resultClassName.Substring(lastDot + 1);
				return simpleName;
			}
		}

		internal string OldClassFileName
		{
			get
			{
				int lastDot = oldClassName.LastIndexOf('.');
				string simpleName = oldClassName.Substring(lastDot + 1);
				return simpleName;
			}
		}
		internal string OldDesignerFileName
		{
			get { return OldClassFileName + ".Telerik.OpenAccess"; }
		}

		internal int Action
		{
			get { return action; }
		}

		internal string TableName
		{
			get { return tableName; }
		}

		internal string ClassName
		{
			get { return className; }
		}

		internal string OldClassName
		{
			get { return oldClassName; }
		}

		internal static ArrayList CalculateActions(ArrayList initialClasses, ArrayList mappedClasses)
		{
			if (initialClasses != null)
			{
				ReverseAction newAction;
				foreach (ReverseAction ra in initialClasses)
				{
					// An earlier table missing from the current list gets a remove action; a match
					// keeps the same class as UPDATE or, with a different class name, becomes
					// RENAME carrying the old name, for example table Orders mapped to Order
					// before and to Orders now.
					newAction = Find(mappedClasses, ra.TableName);
					if (newAction == null)
					{
						// the class was removed
						mappedClasses.Add(MakeRemoveAction(ra.TableName, ra.ClassName));
					}
					else if (newAction.Action != CANCEL)
					{
						if (ra.ClassName.Equals(newAction.ClassName))
						{
							newAction.action = ReverseAction.UPDATE;
						}
						else
						{
							newAction.action = ReverseAction.RENAME;
							newAction.oldClassName = ra.ClassName;
						}
					}
				}
			}

			// Walking backwards keeps the remaining indices valid while cancelled entries are
			// removed.
			for (int i = mappedClasses.Count - 1; i >= 0; i--)
			{
				if (((ReverseAction)mappedClasses[i]).Action == CANCEL)
				{
					mappedClasses.RemoveAt(i);
				}
			}

			return mappedClasses;
		}

		/// <summary>
		/// The table must be in classes; Find returns null otherwise.
		/// </summary>
		internal static void MarkCancelled(ArrayList classes, string tableName)
		{
			ReverseAction ra = Find(classes, tableName);
			ra.action = CANCEL;
		}
		
		internal static ReverseAction Find(ArrayList list, string tableName)
		{
			foreach (ReverseAction ra in list)
			{
				if (ra.TableName.Equals(tableName))
				{
					return ra;
				}
			}

			return null;
		}

		#region Object overrides

		public override string ToString()
		{
			return ClassName + " - " + Action;
		}
		#endregion

	}
}
