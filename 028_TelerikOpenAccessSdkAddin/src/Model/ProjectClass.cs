/*
 * Wraps a project code element as a class or struct entry with a kind, names and, for persistent
 * types, a sorted field list. The constructor asks VSMetadata whether the type is persistent and
 * whether it implements Telerik.OpenAccess.IObjectId. The ObjectId check runs last, so it
 * overrides the class or struct kind. CompareTo sorts entries by kind, then by display name, then
 * by full name.
 */
using System;
using System.Collections;
using System.Diagnostics;
using EnvDTE;
using EnvDTE80;
using System.Resources;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
	/// <summary>
	/// This structure represents a persistent class or struct.
	/// </summary>
	[DebuggerDisplay("ProjectClass {fullName}")]
	internal class ProjectClass : IProjectClassOrField, IComparable
	{
		/// <summary>
		/// Values skip 2, and CompareTo orders by these numbers, so persistent classes come first
		/// and ObjectId types come last.
		/// </summary>
		public enum ClassTypes { PersistentClass = 0, TransientClass = 1, PersistentStruct = 3, TransientStruct = 4, ObjectId = 5 };

		readonly private ClassTypes classType;
		readonly private string displayName;
		readonly private string fullName;
		readonly private string namespaceName;
		/// <summary>
		/// Keyed by field display name, and stays null unless the type is persistent.
		/// </summary>
		readonly SortedList fields;

		private VSMetadata vsMetadata;

		public ProjectClass(VSCodeElement element, VAProject project)
		{
			vsMetadata = new VSMetadata(project, element);

			this.displayName = element.Name;
			this.fullName = element.FullName;
			this.namespaceName = element.GetFullNameSpace();
			bool isClass = element.IsClass();

			if (isClass)
				classType = ProjectClass.ClassTypes.TransientClass;
			else
				classType = ProjectClass.ClassTypes.TransientStruct;

			if (vsMetadata.IsClassOrStructPersistent())
			{
				if (isClass)
					classType = ProjectClass.ClassTypes.PersistentClass;
				else
					classType = ProjectClass.ClassTypes.PersistentStruct;

				ArrayList vsFields = element.GetFields();

				fields = new SortedList(vsFields.Count);

				foreach (VSCodeElement vsField in vsFields)
				{					
					ProjectClassField field = new ProjectClassField(vsField.Name, vsField.FullName, vsField.IsTransient);
					// SortedList.Add throws ArgumentException if two fields share a display name.
					fields.Add(field.DisplayName, field);
				}				
			}

			// Checked after the persistence step, so an ObjectId type may already have its fields
			// filled.
			if (vsMetadata.Implements("Telerik.OpenAccess.IObjectId"))
			{
				classType = ProjectClass.ClassTypes.ObjectId;
				displayName = displayName + " [ID]";
			}
		}

		public SortedList Fields
		{
			get
			{
				return fields;
			}
		}
	
		public string FullName
		{
			get
			{
				return fullName;
			}
		}
		public string DisplayName
		{
			get
			{
				return displayName;
			}
		}

		public ProjectClass.ClassTypes ClassType
		{
			get
			{
				return classType;
			}
		}
		public string Namespace
		{
			get
			{
				return namespaceName;
			}
		}

		public override string ToString()
		{
			return FullName;
		}
				
		public bool Implements(Type t)
		{
			return vsMetadata.Implements(t.FullName);
		}

		/// <summary>
		/// A PersistentClass (0) against a TransientStruct (4) returns -1. With equal kinds the
		/// display names decide, then the full names. A greater kind or a non-ProjectClass argument
		/// returns 1.
		/// </summary>
		public int CompareTo(object obj)
		{
			ProjectClass other = obj as ProjectClass;

			if (other != null)
			{
				if (this.ClassType < other.ClassType)
					return -1;
				else if (other.ClassType == this.ClassType)
				{
					int result = this.DisplayName.CompareTo(other.DisplayName);
					if (result == 0)
						result = this.FullName.CompareTo(other.FullName);
					return result;
				}
			}

			return 1;
		}
	}
}
