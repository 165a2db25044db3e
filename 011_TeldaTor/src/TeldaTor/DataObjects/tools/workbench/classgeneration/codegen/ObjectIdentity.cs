#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using Telerik.OpenAccess.Sdk.Template;
using Telerik.OpenAccess.Sdk.Template;
using TeldaTor.DataObjects.tools.workbench.model;

#endregion

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen
{

    /// <summary>
    /// Summary description for ObjectIdentity.
    /// </summary>
    public sealed class ObjectIdentity
    {
        /// <summary>
        /// Maps each allowed identity field type to the text that opens its parse call in generated
        /// code. An empty string means getConverterStr emits a special form or no call at all.
        /// </summary>
        private static readonly IDictionary<Type, string> converters;

        /// <summary>
        /// One identity field, holding its declared type and its name.
        /// </summary>
        private class TypeField
        {
            internal readonly Type/*!*/type; internal readonly string/*!*/name;
            public TypeField(Type/*!*/ type, String/*!*/ name) { this.type = type; this.name = name; }
            /// <summary>
            /// True only for Nullable&lt;T&gt;. Callers use it to strip the trailing '?' from the
            /// short type name.
            /// </summary>
            public bool IsNullable { get { return this.type.IsGenericType && this.type.GetGenericTypeDefinition() == typeof(Nullable<>); } }
        }

        /// <summary> The identity class name. Default is "ID" </summary>
        private string/*!*/name = "ID";

        /// <summary> The identity class full name, as provided by the user. </summary>
        private string/*?*/fullName;

        /// <summary> The fields to be in the identity class, in the order of their declaration. </summary>
        private readonly List<TypeField>/*!*/fields;

        /// <summary> Indent level, in space characters. Default is 4 spaces. </summary>
        private int indent = 4;

        public ObjectIdentity()
        {
            fields = new System.Collections.Generic.List<TypeField>();
        }

        public String getName()
        {
            return this.name;
        }

        public void setName(String /*!*/ nameParam)
        {
            this.name = nameParam;
        }

        public String getFullName()
        {
            return this.fullName;
        }

        public void setFullName(String /*!*/ fullNameParam)
        {
            this.fullName = fullNameParam;
        }

        public int getIndent()
        {
            return indent;
        }

        public void setIndent(int /*!*/ indentParam)
        {
            this.indent = indentParam;
        }

        /**
         * Add the field, preserving the declaration order
         * 
         * @param nameParam Name of the field to declare in the identity class
         */
        public void addField(Type /*!*/ type, String /*!*/ nameParam)
        {
            // Only types with a converter entry can take part in an identity, because the
            // generated constructor must parse each one back out of a string.
            if (!converters.ContainsKey(type))
            {
                StringBuilder sb = new StringBuilder("Unexpected object identity field type: ");
                sb.Append(type.Name).Append("\nWas expecting one of: ");
                foreach (Type t in converters.Keys)
                {
                    sb.Append(t.FullName).Append(", ");
                }
                // Removes the trailing ", " after the last type in the list. The dictionary is
                // never empty, so there is always something to remove.
                sb.Length -= 2;
                sb.Append(".");
                throw new Exception(sb.ToString());
            }
            fields.Add(new TypeField(type, nameParam));
        }

        /// <summary>
        /// Merges one field declaration per identity field, then merges the whole identity class.
        /// Props is changed in place, so its per-field keys keep the values of the last field.
        /// </summary>
        public string/*!*/getClassCodeTemplated(TreeGenModel /*!*/ model, IDictionary /*!*/ props)
        {
            ArrayList/*<String>*/ oidFieldDecls = new ArrayList(fields.Count); ArrayList oidFields = new ArrayList(fields.Count);
            foreach (TypeField tf in this.fields)
            {
                props["oidFieldName"] = tf.name;
                props["isNullable"] = tf.IsNullable;
                string typeName = MdUtils.getClass(tf.type.FullName);
                // Drops the '?' so that the "$" mapping key matches the non-nullable name. The
                // template then gets nullability from isNullable.
                if (tf.IsNullable) {
                    typeName = typeName.Substring(0, typeName.Length - 1);
                }
                props["oidFieldType"] = "$" + typeName;
                string/*!*/ oidFieldDecl = TemplateUtils.templateMerge(
                model.getTemplateDir() + "/templates/classgen/objectid/fielddecl",
                "template for object id field decl", props);
                oidFieldDecls.Add(oidFieldDecl); oidFields.Add(tf.name);
            }
            props["oidFieldDecls"] = oidFieldDecls;
            props["oidFields"] = oidFields;
            // Both code blocks are indented 16 spaces so they line up with the class body that the
            // template produces.
            props["hashcodeCode"] = getHashcodeCode(16);
            props["ctorCode"] = getCtorCode(16);
            string/*!*/ oidBody = TemplateUtils.templateMerge(
                model.getTemplateDir() + "/templates/classgen/objectid",
                "template for object id", props);
            return oidBody;
        }

        /**
         * @return Returns the code of the class constructor with the default indent
         */
        internal string/*?*/getCtorCode(int numIndent)
        {
            StringBuilder/*!*/ sb = new StringBuilder();
            int countDown = this.fields.Count;
            foreach (TypeField tf in this.fields)
            {
                // The separator is sought past a Guid's own hyphens and past a value's first
                // character (a number's minus sign); a string may be empty, so its search starts at p.
                string skip = tf.type == typeof(Guid) || tf.type == typeof(Guid?) ? " + 36" : tf.type == typeof(string) || tf.type == typeof(Object) ? "" : " + 1";
                sb.Append(' ', numIndent).Append("i = s.IndexOf($HYPHEN, p").Append(skip).Append(")$EOL\r\n");
                sb.Append(' ', numIndent).Append("$(UNDERSCORE)").Append(tf.name);
                // The last field reads to the end of the string and does not move p. Other values
                // that contain a hyphen (a string, a date in some cultures) can therefore only be
                // placed last.
                bool hasNext = 0 != --countDown;
                sb.Append(" = ").Append(getConverterStr(tf.type, hasNext)).Append("$EOL\r\n");
                if (hasNext)
                {
                    sb.Append(' ', numIndent).Append("p = i + 1$EOL\r\n");
                }
            }
            return sb.ToString();
        }

        /**
         * @return Returns the code for hashcode calc for the fields.
         */
        internal string/*!*/getHashcodeCode(int numIndent)
        {
            StringBuilder/*!*/ sb = new StringBuilder(128);
            foreach (TypeField tf in this.fields)
            {
                sb.Append(' ', numIndent).Append("result = 29 * result + ")
                    .Append("$(UNDERSCORE)").Append(tf.name);
                sb.Append(".GetHashCode()$(EOL)\r\n");
            }
            return sb.ToString();
        }

        /**
         * Get the string for string-to-<type> conversion specific to the <code>type</code>
         * @param type Data type being convered from String.
         * @param hasNext Boolean indicating if there's more stuff to be parsed
         */
        private static string getConverterStr(Type/*!*/ type, bool hasNext)
        {
            // A char field reads only the single character at p. The segment length is ignored.
            if (type == typeof(char))
            {
                return "s.ToCharArray(p,1)[0]";
            }
            if (type == typeof(bool))
            {
                // The bool comparison lowercases the hyphen-bounded segment. The last segment
                // is lowercased the same way.
                return "\"true\" == (s.Substring(p" + (hasNext ? ", i-p)).ToLower()" : ")).ToLower()");
            }
            // String and object fields take the raw substring and need no conversion.
            if (type == typeof(string) || type == typeof(Object))
            {
                return "s.Substring(p" + (hasNext ? ", i-p)" : ")");
            }
            string conv;
            converters.TryGetValue(type, out conv);
            // A type with no entry gets a plain "(" so the closing parentheses still balance.
            if (null == conv)
            {
                conv = "(";
            }
            return conv + "s.Substring(p" + (hasNext ? ", i-p))" : "))");
        }

        /// <summary>
        /// Validates that given type can be a part of an ObjectId class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="errorMsg">The error MSG to return.</param>
        /// <returns>Boolean indicating of the type can be part of a ObjectId</returns>
        internal static bool ValidatePKField(Type type, out string errorMsg)
        {
            if (!converters.ContainsKey(type))
            {
                StringBuilder sb = new StringBuilder("Unexpected object identity field type: ");
                sb.Append(type.Name).Append("\nWas expecting one of: ");
                foreach (Type t in converters.Keys)
                {
                    sb.Append(t.FullName).Append(", ");
                }
                sb.Length -= 2;
                sb.Append(".");
                errorMsg = sb.ToString();
                return false;
            }
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Nullable types map to the same parser as their underlying type.
        /// </summary>
        static ObjectIdentity()
        {
            converters = new Dictionary<Type, string>();
            converters[typeof(int)] = "System.Int32.Parse(";
            converters[typeof(int?)] = "System.Int32.Parse(";
            converters[typeof(sbyte)] = "System.SByte.Parse(";
            converters[typeof(sbyte?)] = "System.SByte.Parse(";
            converters[typeof(byte)] = "System.Byte.Parse(";
            converters[typeof(byte?)] = "System.Byte.Parse(";
            converters[typeof(short)] = "System.Int16.Parse(";
            converters[typeof(short?)] = "System.Int16.Parse(";
            converters[typeof(long)] = "System.Int64.Parse(";
            converters[typeof(long?)] = "System.Int64.Parse(";
            converters[typeof(double)] = "System.Double.Parse(";
            converters[typeof(double?)] = "System.Double.Parse(";
            converters[typeof(float)] = "System.Single.Parse(";
            converters[typeof(float?)] = "System.Single.Parse(";
            converters[typeof(char)] = "";
            converters[typeof(string)] = "";
            converters[typeof(object)] = ""; // weid mapping to Object for Schema identities.
            converters[typeof(bool)] = "";
            converters[typeof(Guid)] = "new System.Guid(";
            converters[typeof(Guid?)] = "new System.Guid(";
            converters[typeof(DateTime)] = "System.DateTime.Parse(";
            converters[typeof(DateTime?)] = "System.DateTime.Parse(";
            converters[typeof(decimal)] = "System.Decimal.Parse(";
            converters[typeof(decimal?)] = "System.Decimal.Parse(";
        }
    }
}
