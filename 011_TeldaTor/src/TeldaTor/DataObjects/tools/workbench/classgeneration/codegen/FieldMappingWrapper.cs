/*
 * Pairs a GenField with an optional type string and renders them as mapping descriptions. Equality
 * and hashing are built from both parts, so two wrappers over equal fields and equal types match
 * as keys in sets or dictionaries.
 */
using System;
using System.Text;
using TeldaTor.DataObjects.design;
using TeldaTor.DataObjects.tools.workbench.classgeneration;
using TeldaTor.DataObjects.tools.workbench.model;
using TeldaTor.metadata;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.IDEMetaData.impl;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{
    public class FieldMappingWrapper : GenMapper
    {


        private readonly GenField genField;
        private readonly String type;

        public FieldMappingWrapper(GenField genField, String type)
        {
            this.genField = genField;
            this.type = type;
        }

        /// <summary>
        /// With no field, the bare type is returned, which may itself be null. Otherwise the
        /// field's description gets the type appended in parentheses: a description "x" with type
        /// "int" gives "x (int)".
        /// </summary>
        public virtual String getMappingDescr()
        {
            if (genField == null)
            {
                return this.type;
            }
            StringBuilder buffer = new StringBuilder(genField.getMappingDescr());
            if (this.type != null)
            {
                buffer.Append(" (");
                buffer.Append(this.type);
                buffer.Append(")");
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Uses only the field's name and ignores type, so it requires a non-null genField.
        /// </summary>
        public virtual String getMappingShortDescr()
        {
            return genField.getName();
        }

        public virtual GenField getGenField()
        {
            return genField;
        }

        public virtual String getType()
        {
            return this.type;
        }

        /// <summary>
        /// Both parts compare null-safely: two nulls match, a null against a non-null does not, and
        /// otherwise Equals decides.
        /// </summary>
        public override bool Equals(System.Object o)
        {
            if (this == o) return true;
            if (o is FieldMappingWrapper) {
                FieldMappingWrapper that = (FieldMappingWrapper) o;
                if (genField != null ? !genField.Equals(that.genField) : that.genField != null) return false;
                if (this.type != null ? !this.type.Equals(that.type) : that.type != null) return false;

                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            int result = genField != null ? genField.GetHashCode() : 0;
            // The field hash is scaled by 29 and the type hash added; a null part contributes 0,
            // which keeps this consistent with Equals.
            result = 29 * result + (this.type != null ? this.type.GetHashCode() : 0);
            return result;
        }
    }
}
