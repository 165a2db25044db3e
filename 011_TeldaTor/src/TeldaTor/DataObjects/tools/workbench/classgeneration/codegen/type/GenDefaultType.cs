/*
 * Describes a field whose type is a single reflected System.Type, deriving its name, import
 * string, array and nullable flags and defining assembly once in the constructor. Basic types get
 * a '$'-prefixed name that getName resolves through the template extra mapping, re-adding '?' and
 * '[]'. putParams then strips those suffixes again, so templates receive the bare type plus
 * separate flags. Declaration and access templates come from the plain field template directories.
 */
using System.Collections;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type
{
	#region Using directives


	using System;
	using TeldaTor.DataObjects.tools.workbench.model;
	using Telerik.OpenAccess.Sdk.Template;
	using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

    #endregion

    /// <summary>
    /// Summary description for GenDefaultType.
    /// </summary>
    public class GenDefaultType : GenTypeBase, GenMapper
    {

        private System.Type type;

        // derived attributes
        private string fullName;
        private string importStr;
        private string name;
        private System.Reflection.AssemblyName assemblyName;
        private bool isArray;
        private bool isNullable;

        
		public GenDefaultType(System.Type o)
		{
			Init();
			setClass(o);
		}

		/// <summary>
		/// Sets the template paths and descriptions that GenTypeBase exposes to the generator.
		/// </summary>
		private void Init()
		{
			declareTemplateDir = "templates/classgen/fields/field/declaration/";
			accessTemplateDir = "templates/classgen/fields/field/access/";
			declareTemplateDescr = "Building the field declaration";
			accessTemplateDescr = "Building the field access methods";
		}


        private void setClass(System.Type /*!*/ aClass)
        {
            this.type = aClass;
            this.fullName = this.type.FullName;
            // The full name is the import by default. It is cleared when the short name equals it
            // and for basic types, and it is replaced by the wrapped type's full name for a
            // nullable.
            this.importStr = this.fullName; // default.
            this.name = MdUtils.getClass(this.importStr);
            if (name.Equals(importStr)) {
                importStr = null;
            }

            if (GenTypeValueEditor.IsBasicType(this.type)) {
                importStr = null;
            }
            if (this.type.IsArray) {
                this.isArray = true;
            }

            System.Type typeForAsm = this.type;
            // For Nullable<T> the wrapped type is used for the import and the assembly lookup, so
            // a nullable Int32 resolves through Int32 rather than Nullable.
            if (this.type.IsGenericType && this.type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                this.isNullable = true;
                typeForAsm = this.type.GetGenericArguments()[0];
                importStr = !string.IsNullOrEmpty(importStr) ? typeForAsm.FullName : null;
            }

            // For basic types the name is expected to end in '[]' for arrays and '?' for
            // nullables. Both suffixes are cut off, and '$' marks the rest as a key for the extra
            // mapping read in getName.
            if (GenTypeValueEditor.IsBasicType(this.type)) {
                if (this.isArray) {
                    this.name = this.name.Substring(0, this.name.Length - 2);
                }
                if (this.isNullable) {
                    this.name = this.name.Substring(0, this.name.Length - 1);
                }
                this.name = '$' + name;
            }

            if (!GenTypeValueEditor.IsBasicType(this.type) && !string.IsNullOrEmpty(typeForAsm.AssemblyQualifiedName)) {
                // The comma search starts after the type's full name, so commas inside generic
                // arguments are skipped; e.g. 'N.T, Lib' has full name 'N.T', finds the comma at
                // index 3 and leaves remainder 'Lib'. Types from mscorlib keep a null
                // assemblyName.
                int indexOfComma = typeForAsm.AssemblyQualifiedName.IndexOf(',', typeForAsm.FullName.Length);
                if (indexOfComma > -1) {
                    string remainder = typeForAsm.AssemblyQualifiedName.Substring(indexOfComma + 1).Trim();
                    this.assemblyName = remainder.StartsWith("mscorlib,") ? null : new System.Reflection.AssemblyName(remainder);
                }
            }
        }

        public virtual System.Type getTypeClass()
        {
            return this.type;
        }

        public override string getFullName()
        {
            return this.fullName;
        }

        /// <summary>
        /// Appends the assembly display name when one was found; otherwise returns just the full
        /// name.
        /// </summary>
        public string /*!*/ AssemblyQualifiedName
        {
            get 
            {
                if (this.assemblyName != null) {
                    return this.getFullName() + ',' + this.assemblyName.FullName;
                }
                return this.getFullName(); 
            }
        }

        public override System.Collections.IList getImportStr()
        {
            return WorkbenchUtils.singletonList(importStr);
        }
        
		public override string getName()
		{
            // A '$' name is looked up without its prefix. If no mapping exists, the '$'-prefixed
            // name itself is returned.
            if (name.StartsWith("$", StringComparison.Ordinal))
            {
				string mapping = (string)TemplateUtils
					.getExtraMapping(null)[name.Substring(1)];
				if (mapping != null)
				{
					if (this.isNullable) {
                        mapping += '?';
                    }
                    if (this.isArray) {
                        mapping += "[]";
                    }
					return mapping;
				}
			}
			return name;
		}

        

      
             
        public override void putParams(System.Collections.IDictionary props)
        {
            // E.g. a nullable Int32 whose mapping is 'int' reports 'int?' from getName, so
            // fieldType becomes 'int' and isNullable is true.
            string /*!*/ base0fieldType = isArray ? getName().Substring(0, getName().Length - 2) : getName();
            base0fieldType = isNullable ? base0fieldType.Substring(0, base0fieldType.Length - 1) : base0fieldType;
            props["fieldType"] = base0fieldType;
            props["isArrayType"] = isArray;
            props["isNullable"] = isNullable;
        }



        public override System.Collections.IList getMappingFields(GenField genField)
        {
            return WorkbenchUtils.singletonList(this);
        }




        public virtual void setName(string name)
        {
            this.name = name;
        }
        

        public override string ToString()
        {
            return this.getName();
        }

        public virtual string getMappingDescr()
        {
            return this.getName();
        }

        /// <summary>
        /// Unlike getMappingDescr, this returns the stored name without resolving the '$' mapping.
        /// </summary>
        public virtual string getMappingShortDescr()
        {
            return this.name;
        }

        public override System.Reflection.AssemblyName AssemblyName
        {
            get
            {
                return this.assemblyName;
            }
        }
    }
}
