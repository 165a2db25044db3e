/*
 * Describes a dictionary-valued field backed by IDictionary and Hashtable, with separate key and
 * value GenTypes that default to Object. Changing either part regenerates the owning field. The
 * name, template parameters, imports and mapping fields are all assembled from both parts. A null
 * key or value falls back to 'object' in parameters and to an empty side in the name.
 */
using System.Collections;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type
{
	
	#region Using directives

	using System;
	using System.Collections.Generic;
	using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
	using TeldaTor.DataObjects.tools.workbench.model;
	using Telerik.OpenAccess.Sdk.Template;
	using Telerik.OpenAccess.Reflect;
	using Telerik.OpenAccess.RT;
	using Telerik.OpenAccess.Sdk.RT;

	#endregion

	/// <summary>
	/// Summary description for GenMapType.
	/// </summary>
	public class GenMapType : GenCollectionType
	{

		/// <summary>
		/// Both parts start as Object, so a new map describes an object-to-object mapping until the
		/// setters change them.
		/// </summary>
		internal GenType key = new GenDefaultType(typeof(Object));
		internal GenType value_Renamed = new GenDefaultType(typeof(Object));
        private const string OBJECT_CLS_NAME = "object";
		
		public GenMapType(GenField genField) : base(ClassHelper.FromClass(typeof(System.Collections.IDictionary)), ClassHelper.FromClass(typeof(System.Collections.Hashtable)))
		{
			setGenField(genField);
			declareTemplateDir = "templates/classgen/fields/map/declaration/";
			accessTemplateDir = "templates/classgen/fields/map/access/";
			declareTemplateDescr = "Building the Map declaration";
			accessTemplateDescr = "Building the Map access methods";
		}

        
        public virtual GenType getKey()
		{
			return key;
		}
        
        
        /// <summary>
        /// Regenerates the owning field after the swap, so the field must already have been
        /// attached by the constructor.
        /// </summary>
        public virtual void  setKey(GenType key)
		{
			this.key = key;
			getGenField().generate();
            this.checkClassPk(key);
		}
        
        
        public virtual GenType getValue()
		{
			return this.value_Renamed;
		}
        
        
        public virtual void  setValue(GenType value)
		{
			this.value_Renamed = value;
			getGenField().generate();
            this.checkClassPk(key);
		}
        
        /// <summary>
        /// Key imports and then value imports are appended to the fresh list from the base class.
        /// </summary>
        public override System.Collections.IList getImportStr()
		{
			System.Collections.IList importStr = base.getImportStr();
			if (key != null)
			{
                global::SupportClass.ICollectionSupport.AddAll(importStr, key.getImportStr());
			}
			if (value_Renamed != null)
			{
                global::SupportClass.ICollectionSupport.AddAll(importStr, value_Renamed.getImportStr());
			}
			return importStr;
		}
    
        
        public override void  putParams(System.Collections.IDictionary props)
		{
            // A null key or value yields type 'object' and the name 'key' or 'value'. When both
            // type names match, '2' is appended to the value's name before fixFieldName, so the
            // two generated names differ; e.g. two parts both named 'string' derive their names
            // from 'string' and 'string2'.
            string keyTypeName = (key == null) ? GenMapType.OBJECT_CLS_NAME : key.getName();
			props["keyType"] = (key == null) ? GenMapType.OBJECT_CLS_NAME : keyTypeName;
            props["keyName"] = (key == null) ? "key" : WorkbenchUtils.fixFieldName(keyTypeName, false);
            string valTypeName = (value_Renamed == null) ? GenMapType.OBJECT_CLS_NAME : value_Renamed.getName();
            props["valueType"] = (value_Renamed == null) ? GenMapType.OBJECT_CLS_NAME : valTypeName;
			if (keyTypeName.Equals(valTypeName)) {
                valTypeName += "2";
            }
            props["valueName"] = (value_Renamed == null) ? "value" : WorkbenchUtils.fixFieldName(valTypeName, false);
        }
        
        
        /// <summary>
        /// E.g. a key named K and a value named V give 'map: K--&gt;V'.
        /// </summary>
        public override string getName()
		{
			return "map: " + (key == null?"":key.getName()) + "-->" + (value_Renamed == null?"":value_Renamed.getName());
		}
        


        /// <summary>
        /// The owner class's fields come first, tagged 'Owner'. Then come the key's entries, with
        /// GenField items wrapped as 'Key', and then the value's entries, wrapped as 'Value'.
        /// Non-GenField items are added unchanged. Unlike GenListType, the map itself is not added.
        /// </summary>
        public override System.Collections.IList getMappingFields(GenField genField)
        {
            System.Collections.ArrayList mappingFields = new System.Collections.ArrayList(4);
            if (genField.getGenClass() != null) {
                System.Collections.IEnumerator clsIter = genField.getGenClass().getMappingFields(genField).GetEnumerator();
                while (clsIter.MoveNext()) {
                    GenField fld = (GenField)clsIter.Current;
                    mappingFields.Add(new FieldMappingWrapper(fld, "Owner"));
                }
            }
            if (key != null) {
                System.Collections.IEnumerator keyIter = key.getMappingFields(genField).GetEnumerator();
                while (keyIter.MoveNext()) {
                    Object o = keyIter.Current;
                    if (o is GenField) {
                        mappingFields.Add(new FieldMappingWrapper((GenField) o, "Key"));
                        continue;
                    }
                    mappingFields.Add(o);
                }
            }
            if (value_Renamed != null) {
                System.Collections.IEnumerator valIter = value_Renamed.getMappingFields(genField).GetEnumerator();
                while (valIter.MoveNext()) {
                    Object o = valIter.Current;
                    if (o is GenField) {
                        mappingFields.Add(new FieldMappingWrapper((GenField) o, "Value"));
                        continue;
                    }
                    mappingFields.Add(o);
                }
            }
            return mappingFields;
        }
    }
}
