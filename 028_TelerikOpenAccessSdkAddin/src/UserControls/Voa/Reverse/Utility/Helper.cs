/*
 * Static helpers that read and write the reverse-engineering model (classes, fields, collection
 * and map types, references) for the mapping controls, and produce code text with optional XML
 * metadata. Getters return null, an empty array or a placeholder and log through Error instead of
 * throwing. Setters return true only when the model really changed, which lets callers skip
 * rebuilding their UI. Error writes to the console only, so a wrong field action is reported but
 * processing continues.
 */
using System;
using System.Collections;
using System.Data.Common;
using Telerik.OpenAccess.Sdk.Dom.output;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.Sdk.Tree;
using Telerik.OpenAccess.Sdk.Dom;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility
{
    class Helper
    {
        /// <summary>
        /// Created lazily on first use by GetMetaData and then shared by every later call.
        /// </summary>
        static XMLOutputter outputter;

        internal static Object[] GetClasses(GenField field)
        {
            // Copies the model's class list into an array so it can go straight to
            // ComboBox.Items.AddRange.
            Object[] result = new Object[field.getAllClasses().Count];
            field.getAllClasses().CopyTo(result, 0);
            return result;
        }

        internal static GenField GetField(GenClass clazz, String name)
        {
            // Linear search with an exact, case-sensitive name match. The first match wins; no
            // match logs and returns null.
            foreach (GenField field in clazz.getFields())
            {
                if (field.getName().Equals(name)) return field;
            }
            Helper.Error("Field " + name + " not found for class", clazz);
            return null;
        }

        /// <summary>
        /// Returns the display text for a tree node: the column short name, the mapped column name
        /// (or the field name when no column is set), the table's canonical name, or the procedure
        /// name. Unknown node types are logged and get a fixed placeholder string.
        /// </summary>
        internal static String GetNodeName(TreeNode node)
        {
            if (node is TreeColumn)
            {
                return ((TreeColumn)node).getJdbcColumn().getShortName();
            }
            else if (node is GenField)
            {
                GenField field = (GenField)node;
                if (field.Column != null) return field.Column.name;
                return field.getName();
            }
            else if (node is TreeLevel2)
            {
                return ((TreeLevel2)node).TableNode.Table.getCanonicName();
            }
            else if (node is ProcedureNode)
            {
                return (((ProcedureNode)node).Name);
            }
            else Helper.Error("Unknown node type ", node);
            return "xxxxxxxxxxxxxxx";
        }

        internal static string GetNodeToolTip(TreeNode node)
        {
            string toolTipText = "";
            IEnumerator errors = null;
            // Only GenField and TreeLevel2 nodes carry errors. Any other node gets an empty
            // tooltip.
            if (node is GenField) errors = ((GenField)node).GetErrors().GetEnumerator();
            else if (node is TreeLevel2) errors = ((TreeLevel2)node).GetErrors().GetEnumerator();
            if (errors != null)
            {
                while (errors.MoveNext())
                {
                    Exception e = (Exception)errors.Current;
                    toolTipText += e.Message + "\n";
                }
                // Each message is followed by a newline, so Trim removes the one after the last
                // message. For two errors "A" and "B" the result is "A\nB".
                toolTipText = toolTipText.Trim();
            }
            return toolTipText;
        }

        internal static GenField GetMappingField(GenField field)
        {
            // Returns the field whose mapping should be edited. For a many-to-many field without
            // its own JDBC table, and for action value 3, this is the referenced field; otherwise
            // it is the field itself.
            int act = field.getAction();
            if (act == GenField.ACTION_CREATE_M2M)
            {
                if (field.isCreateMany2Many() && field.getJdbcTable() == null)
                {
                    return field.getRefField();
                }
                // else - no mapping table
            }
            else if (act == 3)
            {
                return field.getRefField();
            }
            return field;
        }

        internal static Object[] ToArray(IList l)
        {
            Object[] result = new Object[l.Count];
            l.CopyTo(result, 0);
            return result;
        }

        internal static Object[] GetPickList(GenField field)
        {
            return ToArray(field.Model.TypeResolver.GetTypesForField(field));
        }

        internal static Object[] GetColumnPickList(IList mapping)
        {
            // The pick list comes only from the column of the first mapping entry. A null or empty
            // mapping logs an error and yields an empty array.
            if (mapping != null && mapping.Count > 0) return ToArray(((FieldColMapper)mapping[0]).getColumn().getPickList());
            Helper.Error("No mapping or empty mapping", null);
            return new object[] { };
        }

        internal static IList GetFieldColumnMapping(GenField field)
        {
            IList fieldcolmapper = field.getMapping();
            // Returns a new ArrayList copy, so callers can change the list without touching the
            // field's own mapping list.
            if (fieldcolmapper != null) return new ArrayList(fieldcolmapper);
            Helper.Error("No field column mappings found for field", field);
            return new ArrayList();
        }

        internal static GenClass GetOwnerClass(GenField field)
        {
            return field.getGenClass();
        }

        internal static bool SetOwnerClass(GenField field, GenClass owner)
        {
            // Compares by reference. Reassigning the current owner returns false, so callers do
            // not rebuild.
            if (field.getGenClass() == owner) return false;
            field.setGenClass(owner);
            return true;
        }

        internal static GenType GetLinkTableValueType(GenField linkField)
        {
            // The action check only logs. The method then reads the element type of the field's
            // GenListType, or returns null when the type is missing or is not a list.
            if (linkField.getAction() != GenField.ACTION_CREATE_M2M)
            {
                Helper.Error("Wrong field type, expected link table field", linkField);
            }
            GenType type = linkField.getGenType();
            if (type == null) return null;
            if (!(type is GenListType))
            {
                Helper.Error("Wrong field type, expected list type", type);
                return null;
            }
            return ((GenListType)type).getGenType();
        }

        internal static bool SetLinkTableValueType(GenField linkField, GenType newtype)
        {
            if (linkField.getAction() != GenField.ACTION_CREATE_M2M)
            {
                Helper.Error("Wrong field type, expected link table field", linkField);
            }
            GenType type = linkField.getGenType();
            if (type == null)
            {
                Helper.Error("Field type is undefined", linkField);
                return false;
            }
            if (!(type is GenListType))
            {
                Helper.Error("Wrong field type, expected list type", type);
                return false;
            }
            // The element type is replaced only when GenTypeChanged reports a difference, and the
            // return value tells the caller whether to refresh.
            GenType oldtype = ((GenListType)type).getGenType();
            if (GenTypeChanged(oldtype, newtype))
            {
                ((GenListType)type).setGenType(newtype);
                return true;
            }
            return false;
        }

        internal static GenType GetMapTableKeyType(GenField mapField)
        {
            // The key, value and setter methods below share one pattern: check for
            // ACTION_MAP_DICTIONARY (log only), require a GenMapType (else null or false), then
            // read or replace one side of it.
            if (mapField.getAction() != GenField.ACTION_MAP_DICTIONARY)
            {
                Helper.Error("Wrong field type, expected map field", mapField);
            }
            GenType type = mapField.getGenType();
            if (type == null) return null;
            if (!(type is GenMapType))
            {
                Helper.Error("Wrong field type, expected map type", type);
                return null;
            }
            return ((GenMapType)type).getKey();
        }

        internal static bool SetMapTableKeyType(GenField mapField, GenType newtype)
        {
            if (mapField.getAction() != GenField.ACTION_MAP_DICTIONARY)
            {
                Helper.Error("Wrong field type, expected map field", mapField);
            }
            GenType type = mapField.getGenType();
            if (type == null)
            {
                Helper.Error("Field type is undefined for field", mapField);
                return false;
            }
            if (!(type is GenMapType))
            {
                Helper.Error("Wrong field type, expected map type", type);
                return false;
            }
            GenType oldtype = ((GenMapType)type).getKey();
            if (GenTypeChanged(oldtype, newtype))
            {
                ((GenMapType)type).setKey(newtype);
                return true;
            }
            return false;
        }

        internal static GenType GetMapTableValueType(GenField mapField)
        {
            if (mapField.getAction() != GenField.ACTION_MAP_DICTIONARY)
            {
                Helper.Error("Wrong field type, expected map field", mapField);
            }
            GenType type = mapField.getGenType();
            if (type == null) return null;
            if (!(type is GenMapType))
            {
                Helper.Error("Wrong field type, expected map type", type);
                return null;
            }
            return ((GenMapType)type).getValue();
        }

        internal static bool SetMapTableValueType(GenField mapField, GenType newtype)
        {
            if (mapField.getAction() != GenField.ACTION_MAP_DICTIONARY)
            {
                Helper.Error("Wrong field type, expected map field", mapField);
            }
            GenType type = mapField.getGenType();
            if (type == null)
            {
                Helper.Error("Wrong field type, expected map type", type);
                return false;
            }
            if (!(type is GenMapType))
            {
                Helper.Error("Wrong field type, expected map type", type);
                return false;
            }
            GenType oldtype = ((GenMapType)type).getValue();
            if (GenTypeChanged(oldtype, newtype))
            {
                ((GenMapType)type).setValue(newtype);
                return true;
            }
            return false;
        }

        internal static GenField GetLinkTableInverseField(GenField field)
        {
            // Logs when the field is neither a column reference nor a many-to-many field, but
            // returns getRefField either way.
            if ((field.getAction() != GenField.ACTION_CREATE_REF_BY_COLUMN) &&
                (field.getAction() != GenField.ACTION_CREATE_M2M))
            {
                Helper.Error("Wrong field type, expected reference or link table field", field);
            }
            return field.getRefField();
        }

        internal static GenField CreateRefField(GenClass clazz)
        {
            // The new field is named "ref1" ("ref" is a reserved word) and starts with no column.
            GenField gf = new GenField(clazz, "ref", null);
            // Marks the new field to be generated as a reference built from a column.
            gf.setAction(GenField.ACTION_CREATE_REF_BY_COLUMN);
            return gf;
        }

        internal static void RemoveRefField(GenField field)
        {
            // The field is detached from its class and its action reset. The object itself is not
            // deleted, so callers holding it can still read it.
            field.setAction(GenField.ACTION_NONE);
            field.setGenClass(null);
        }

        /// <summary>
        /// Traced in order: the same reference gives false; exactly one null gives true; different
        /// runtime classes give true; GenDefaultType instances compare by ToString text; anything
        /// else uses Equals.
        /// </summary>
        private static bool GenTypeChanged(GenType oldType, GenType newType)
        {
            if (newType == oldType) return false;
            if (oldType == null || newType == null) return true;
            if (oldType.GetType() != newType.GetType()) return true;
            if (newType is GenDefaultType) return !newType.ToString().Equals(oldType.ToString());
            return !newType.Equals(oldType);
        }

        internal static void Error(String msg, Object cause)
        {
            Console.WriteLine("Error: " + msg + ": " + cause);
        }

        internal static string GetFieldCode(GenField genField, bool includeMetadata)
        {
            // A null field produces empty code text instead of an error.
            if (genField == null) return "";
            string code = genField.getFieldCode();
            if (!includeMetadata) return code;
            return code + GetMetaData(genField.getElement());
        }

        internal static string GetClassCode(GenClass genClass, bool includeMetadata, ReverseProperties props)
        {
            String[] fileCodes = ReverseEngineering.GenerateClassCode(genClass, props);
            // When generation returns more than one file, the second one is shown. A single result
            // uses the first. The array must not be empty.
            string currentCode = (fileCodes.Length > 1) ? fileCodes[1] : fileCodes[0];
            if (!includeMetadata) return currentCode;
            return currentCode + GetMetaData(genClass.getElement());
        }

        private static string GetMetaData(Element element)
        {
            if (outputter == null) outputter = new XMLOutputter(Format.getPrettyFormat());
            // The XML is wrapped in a block comment so it can be appended to generated code as
            // plain text.
            return "\n\n/****** Mapping Metadata ******\n\n" + outputter.outputString(element) + "\n*/";
        }

        internal static void BackupFile(string fileName, string backupPath)
        {
            int i = 0;
            // A non-empty fileName is joined to backupPath with a backslash; otherwise backupPath
            // is the file's own path.
            if (!String.IsNullOrEmpty(fileName))
                backupPath = backupPath + "\\" + fileName;
            String namebase = (backupPath) + ".bak";
            String res = namebase;
            // Picks the first free name: "a.cs.bak", then "a.cs.bak1", "a.cs.bak2" and so on.
            while (System.IO.File.Exists(res))
            {
                res = namebase + (++i).ToString();
            }
            // The original file is moved, not copied, so it no longer exists under its old name
            // after this call.
            System.IO.File.Move(backupPath, res);
        }
    }
}
