/*
 * Gives Visual Studio designer support for persistent classes: a toolbox item that creates an
 * ObjectView component through a dialog, and converters that list the persistent classes. The list
 * comes from PersistentClassesProvider, either as Type objects or as full-name strings.
 * TypeDescription and PropertyDescription are serializable records describing a type and its
 * properties, with member types kept as full-name strings. GetPersistentClasses is the shared
 * source of class lists for both converters.
 */
#region Using directives.

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Reflection;
using EnvDTE;
using VSLangProj;
using Microsoft.Win32;
using Microsoft.VisualStudio.OLE.Interop;

using Microsoft.VisualStudio.Shell.Interop;

using Telerik.OpenAccess.Xsd;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Visitor;
using Telerik.OpenAccess.Metadata.Write;

using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Design.Exceptions;

#endregion

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	#region ObjectViewToolboxItem

	/// <summary>
	/// Summary description for ObjectViewToolboxItem.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    public class ObjectViewToolboxItem : ToolboxItem
	{
        #region Constructors

        /// <summary>
        /// The parameterless constructor is for creating the item directly. The serialization
        /// constructor below is used when the item is restored from a stored toolbox.
        /// </summary>
        public ObjectViewToolboxItem()
        {
        }

        protected ObjectViewToolboxItem(SerializationInfo info, StreamingContext context)
        {
            // State is restored through the Deserialize override, which passes straight through to
            // ToolboxItem.
            Deserialize(info, context);
        }

        #endregion

        /// <summary>
        /// The one-element array goes to ObjectViewDesigner.RaiseDialog. On Cancel it is swapped
        /// for an empty array, so no component is created. Otherwise the array is returned as it
        /// is.
        /// </summary>
        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            // this is the logic that gets activated when the ToolBox Item is clicked
                        
            IComponent[] retVal = new IComponent[1];

            DialogResult result = ObjectViewDesigner.RaiseDialog(host, retVal);

            if(result == DialogResult.Cancel)
                retVal = new IComponent[0];
            else
            {				
                // add a reference to the assembly that this control is in
                ITypeResolutionService trs = (ITypeResolutionService)host.GetService(typeof(ITypeResolutionService));
                // The component's type lives in the ObjectView assembly, so the project must
                // reference that assembly for the created component to resolve.
                trs.ReferenceAssembly(typeof(ObjectView).Assembly.GetName());
            }
                
            return retVal;
        }

        // add serialization support for this object
        protected override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            // Only the base ToolboxItem state is serialized; this class adds no fields of its own.
            base.Deserialize(info, context);
        }
        protected override void Serialize(SerializationInfo info, StreamingContext context)
        {
            base.Serialize(info, context);
        }

	}
	#endregion

	#region PersistentClassTypeConverter

    [ComVisible(false)]
    public class PersclassTypeConverter : TypeListConverter
    {

        /// <summary>
        /// Builds an array one longer than the provider's list: slot 0 holds typeof(void) as a
        /// "none" entry, and the classes follow in the provider's sorted order. For example, three
        /// persistent classes give an array of length 4.
        /// </summary>
        internal static Type[] GetPersistentClasses()
        {
            Type[] allClasses = null;
            try
            {
                System.Collections.IList items = Telerik.OpenAccess.RT.PersistentClassesProvider.GetClassesSorted();
                int firstIndex = 1;
                int count = items.Count + firstIndex;
                allClasses = new Type[count];
                if (firstIndex > 0)
                {
                    allClasses[0] = typeof(void);
                }
                if (items.Count > 0)
                {

                    for (int i = 0; i < items.Count; i++)
                    {
                        // Each list item is turned into its Type through
                        // PersistentClassesProvider.Value.
                        allClasses[i + firstIndex] = (Type)Telerik.OpenAccess.RT.PersistentClassesProvider.Value(items[i]);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // On failure the error goes to the output window and task list instead of
                // propagating, and the user is asked to build the solution.
                VSAddin.OpenAccessAddin80.Output.WriteOutputWindowAndTaskList("An error was encountered while obtainining the Persistent types defined in the solution." +
                "Please build the projects in the solution and try again.\r\n\r\n" + ex);
            }
            // After a failure, the return is null if the provider call failed before allocation,
            // or a partly filled array if a later step threw.
            return allClasses;
        }

        /// <summary>
        /// The class list is read once, when the converter is constructed, and handed to
        /// TypeListConverter.
        /// </summary>
        public PersclassTypeConverter() : base(GetPersistentClasses())
        {
        }
    }

    /// <summary>
    /// Offers the same persistent classes as a dropdown of full type names, with System.Void first,
    /// taken from slot 0.
    /// </summary>
    internal class StringListConverter : TypeConverter
    {
        TypeConverter.StandardValuesCollection values;
        protected StringListConverter()
        {
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The collection is built on first request and cached in the field, so later calls do
            // not query the provider again.
            if (values == null)
            {
                try
                {
                    Type[] types = PersclassTypeConverter.GetPersistentClasses();
                    // This local shadows the field of the same name, which is why the assignment
                    // below uses this.values.
                    ArrayList values = new ArrayList(types.Length);
                    for (int i = 0; i < types.Length; i++)
                    {
                        values.Add(types[i].FullName);
                    }
                    this.values = new TypeConverter.StandardValuesCollection(values);
                }
                catch (System.Exception ex)
                {
                    VSAddin.OpenAccessAddin80.Output.WriteOutputWindowAndTaskList("Error in StringListConverter:\r\n\r\n" + ex);
                    // A null or partly filled class array makes the loop above throw. In that case
                    // an empty collection is cached, and the dropdown stays empty for this
                    // converter's lifetime.
                    this.values = new TypeConverter.StandardValuesCollection(new ArrayList());
                }

            }

            return this.values;
        }

        /// <summary>
        /// Exclusive: the property accepts only values from the list, not free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
    }

	#endregion

	#region PropertyDescription

	/// <summary>
	/// Immutable record of one property. Every value is set in the constructor and exposed only
	/// through getters.
	/// </summary>
	[Serializable]
	public class PropertyDescription
	{
		private readonly string name;
		private readonly string typeName, itemTypeName, keyTypeName, valueTypeName;
		private readonly bool readOnly, identity, version;
		private readonly string aliasFor;

		/// <summary>
		/// tname, itname, ktname and vtname are the full names of the property's type, item type,
		/// key type and value type. roFlag sets IsReadOnly.
		/// </summary>
		internal PropertyDescription(string name, string tname, string itname,string ktname, string vtname, bool identity, bool version, bool roFlag, string aliasedFor)
		{
			this.name = name;
			this.typeName = tname;
			this.itemTypeName = itname;
			this.keyTypeName = ktname;
			this.valueTypeName = vtname;
			readOnly = roFlag;
			this.identity = identity;
			this.version = version;
			this.aliasFor = aliasedFor;
		}

		public String Name
		{
			get { return name; }
		}
		public String TypeName
		{
			get { return typeName; }
		}
		public String ItemTypeName
		{
			get { return itemTypeName; }
		}
		public String KeyTypeName
		{
			get{ return keyTypeName; }
			}
		public String ValueTypeName
		{
			get { return valueTypeName; }
		}
		public Boolean IsReadOnly
		{
			get { return readOnly; }
		}			
		
		public Boolean IsIdentiy
		{
			get { return identity; }
		}

		public Boolean IsVersion
		{
			get { return version; }
			}
			
		public String AliasFor
		{
			get { return aliasFor; }
		}

	}

	#endregion	

	#region TypeDescription

	[Serializable]
	public class TypeDescription
	{
		private readonly string name;
		/// <summary>
		/// The list is created once and never replaced; AddProperty appends to it.
		/// </summary>
		private readonly ArrayList properties = new ArrayList();
		private readonly bool isValueType, isICollection, isIDictionary;

		public TypeDescription(string name, bool isValueType, bool isICollection, bool isIDictionary)
		{
			this.name = name;
			this.isValueType = isValueType;
			this.isICollection = isICollection;
			this.isIDictionary = isIDictionary;
		}

		/// <summary>
		/// Stores FullName of every passed type, so none of the Type arguments may be null.
		/// </summary>
		public void AddProperty(string name2, Type type, Type itemType, Type keyType, Type valueType,bool identity , bool version,bool isReadOnly, string aliasFor)
		{
			properties.Add(new PropertyDescription(name2, type.FullName, itemType.FullName, keyType.FullName, valueType.FullName, identity, version, isReadOnly, aliasFor));	
		}
		
		/// <summary>
		/// For non-collection properties, System.Object is recorded as the item, key and value type
		/// name.
		/// </summary>
		public void AddProperty(string nameParam, Type type, bool identity , bool version,bool isReadOnly, string aliasFor)
			{
				this.AddProperty(nameParam, type, typeof(object), typeof(object),typeof(object),identity,version, isReadOnly, aliasFor);
			}	
			
			public String Name
			{
				get { return name; }
			}
		/// <summary>
		/// Returns the live list, so callers can add or remove entries directly.
		/// </summary>
		public ArrayList Properties
			{
				get { return properties; }
			}
		public Boolean IsValueType
			{
				get { return isValueType;}
			}
		public Boolean IsICollection
			{
				get { return isICollection; }
			}
		public Boolean IsIDictionary
			{
				get { return isIDictionary; }
			}
	
	}
	#endregion
	
}
