/*
 * Describes a list-valued field backed by IList and ArrayList, whose element is another GenType.
 * The name, the fieldType parameter and the imports all come from that element type, and changing
 * the element regenerates the owning field. Mapping fields combine the owning class's fields, the
 * element's fields and, for non-weak fields, the list itself.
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
    /// Summary description for GenListType.
    /// </summary>
    public class GenListType : GenCollectionType, GenMapper
    {

        private GenType genType;

        /// <summary>
        /// Stores the owning field, which setGenType later regenerates, and points the templates at
        /// the list directories.
        /// </summary>
        public GenListType(GenField genField, GenType genType)
            : base(
                ClassHelper.FromClass(typeof(System.Collections.IList)),
                ClassHelper.FromClass(typeof(System.Collections.ArrayList)))
        {
            setGenField(genField);
            this.genType = genType;
            this.declareTemplateDir = "templates/classgen/fields/list/declaration/";
            this.accessTemplateDir = "templates/classgen/fields/list/access/";
            this.declareTemplateDescr = "Building the List declaration";
            this.accessTemplateDescr = "Building the List access methods";
        }

        /// <summary>
        /// Replaces the element type, then regenerates the owning field so emitted code reflects
        /// the new type, then runs the primary-key check on it.
        /// </summary>
        public virtual void setGenType(GenType genType)
        {
            this.genType = genType;
            this.getGenField().generate();
            this.checkClassPk(genType);
        }


        public override System.Collections.IList getImportStr()
        {
            System.Collections.IList importStr = base.getImportStr();
            if (genType != null) {
                // Element imports are appended to the fresh list from the base class, so repeated
                // calls do not accumulate entries.
                global::SupportClass.ICollectionSupport.AddAll(importStr, genType.getImportStr());
            }
            return importStr;
        }
       
        public override void putParams(System.Collections.IDictionary props)
        {
            props["fieldType"] = getName();
        }

        public virtual GenType getGenType()
        {
            return this.genType;
        }
        
        
        /// <summary>
        /// Requires a non-null element type; unlike getImportStr and getMappingFields, this method
        /// has no null check.
        /// </summary>
        public override string getName()
        {
            return genType.getName();
        }
        
        
        
        /// <summary>
        /// The order is the owner class's fields tagged 'Owner', then the element's entries, then
        /// this list itself unless the field is weak. GenField items from the element are wrapped
        /// as 'Value', and any other items are added as they are. E.g. a non-weak field whose class
        /// yields one mapping field and whose element yields one GenField returns three entries.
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
            if (genType != null) {
                System.Collections.IEnumerator valIter = genType.getMappingFields(genField).GetEnumerator();
                while (valIter.MoveNext()) {
                    Object o = valIter.Current;
                    if (o is GenField) {
                        mappingFields.Add(new FieldMappingWrapper((GenField) o, "Value"));
                        continue;
                    }
                    mappingFields.Add(o);
                }
            }
            if (!genField.isWeak()) {
                mappingFields.Add(this);
            }
            return mappingFields;
        }
    
        
        public virtual string getMappingDescr()
        {
            return "Sequence Col";
        }
        
        public virtual string getMappingShortDescr()
        {
            return "Seq";
        }
    }

}
