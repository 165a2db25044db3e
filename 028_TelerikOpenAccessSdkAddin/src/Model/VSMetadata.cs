using System.Collections;
using System.Runtime.InteropServices;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    // Represents an entity of the meta-data model.
    internal class VSMetadata
    {
        /// <summary>
        /// Leaves project, element and kind unset; Kind stays at the enum's default until
        /// DteCodeElement is assigned.
        /// </summary>
        public VSMetadata()
        {
        }

        public VSMetadata(VAProject theProject, VSCodeElement theCodeElement)
        {
            this.project = theProject;
            this.CodeElement = theCodeElement;
            // Kind is captured once here. Assigning CodeElement later does not refresh it; only
            // the DteCodeElement setter does.
            kind = codeElement.DteCodeElement.Kind;
            fullname = codeElement.DteCodeElement.FullName;
        }

        public VSMetadata(VAProject theProject, CodeElement theCodeElement)
        {
            this.project = theProject;
            this.DteCodeElement = theCodeElement;
            this.kind = this.DteCodeElement.Kind;
        }

        // il project contenete quindi posso non cercarlo.
        public VAProject Project
        {
            get { return project; }
            set { project = value; }
        }
        private VAProject project;

        public VSCodeElement CodeElement
        {
            get { return codeElement; }
            set { codeElement = value; }
        }
        private VSCodeElement codeElement;

        public CodeElement DteCodeElement
        {
            get
            {
                if (codeElement == null)
                    return null;
                return codeElement.DteCodeElement;
            }
            set
            {
                // Reuses the existing wrapper when there is one, so other holders of that
                // VSCodeElement see the new element too.
                if (codeElement != null)
                    codeElement.DteCodeElement = value;
                else
                    codeElement = new VSCodeElement(value);

                // Assigning null keeps the previous Kind rather than clearing it.
                if (value != null)
                {
                    this.kind = value.Kind;
                    this.fullname = value.FullName;
                }
            }
        }

        public String Fullname { get { return fullname; } }
        private String fullname = "";
        public bool ParentPersistentClass
        {
            get { return parentPersistentClass; }
            set { parentPersistentClass = value; }
        }
        private bool parentPersistentClass = false;

        public VSMetadata Parent
        {
            // Builds a new wrapper on every call, so two reads never return the same instance.
            // DteCodeElement must be non-null here.
            get
            {
                // return not null only for kind = variable
                if (DteCodeElement.Kind != vsCMElement.vsCMElementVariable)
                    return null;
                // Create new VSMetadata instance
                CodeVariable cVar = (CodeVariable)DteCodeElement;
                VSMetadata instance = new VSMetadata(this.Project, cVar.Parent as CodeElement);
                return instance;
            }
        }

        public vsCMElement Kind
        {
            get { return this.kind; }
        }
        private vsCMElement kind;

        public bool IsEmbeddedField
        {
            get { return isEmbeddedField; }
            set { isEmbeddedField = value; }
        }
        private bool isEmbeddedField;

        /// <summary>
        /// Scans only the project's top-level code elements, without recursing, and takes the first
        /// match on both kind and full name. If nothing matches, or there is no project, the
        /// current element is kept.
        /// </summary>
        public void SyncWithCodeModel()
        {
            if (Project != null)
            {
                foreach (CodeElement dceCurrent in Project.DteProject.CodeModel.CodeElements)
                {
                    if (dceCurrent.Kind == this.kind && dceCurrent.FullName == this.fullname)
                    {
                        this.codeElement = new VSCodeElement(dceCurrent);
                        break;
                    }
                }
            }
        }

        public string GetFullNameSpace()
        {
            return this.codeElement.GetFullNameSpace();
        }


        /// <summary>
        /// Check if 
        /// - variable: parent belongs to the set (structure, class)
        /// - structure or class
        /// 
        /// Check if
        /// - parent has vsCMInfoLocationProject location
        /// - parent is persistent
        /// </summary>
        public bool CheckPersClassStruct()
        {
            // CodeElement must be non-null. Types in the project count only when some part carries
            // the persistent marker; external types are always accepted; anything else returns
            // false.
            VSCodeElement element = this.CodeElement;

            if (element.Kind == vsCMElement.vsCMElementClass ||
                element.Kind == vsCMElement.vsCMElementStruct)
            {
                // In VC# the metadata that defines the type, doesn't have the InfoLocation information.
                // Ignore types defined inside the assembly.
                if (element.DteCodeElement.InfoLocation == vsCMInfoLocation.vsCMInfoLocationProject)
                {
                    if (IsClassOrStructPersistent())
                        return true;
                }
                else if (element.DteCodeElement.InfoLocation == vsCMInfoLocation.vsCMInfoLocationExternal)
                {
                    // External types (from an assembly) are OK to be added into the model.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A partial type is persistent when any of its parts carries the marker, not only the part
        /// this instance wraps.
        /// </summary>
        public Boolean IsClassOrStructPersistent()
        {
            Boolean result = false;
            // check if parent has PersistentAttribute
            result = HasAttribute(AttributeCategory.Persistent);
            if (result == false)
            {
                bool isPartial = false;
                CodeElements partsCol = null;
                if (DteCodeElement is CodeClass2)
                {
                    CodeClass2 cCurrClass = (CodeClass2)DteCodeElement;
                    isPartial = (cCurrClass.DataTypeKind == vsCMDataTypeKind.vsCMDataTypeKindPartial);
                    if (isPartial)
                        partsCol = cCurrClass.Parts;
                }
                else if (DteCodeElement is CodeStruct2)
                {
                    CodeStruct2 cCurrStruct = (CodeStruct2)DteCodeElement;
                    isPartial = (cCurrStruct.DataTypeKind == vsCMDataTypeKind.vsCMDataTypeKindPartial);
                    if (isPartial)
                        partsCol = cCurrStruct.Parts;
                }

                if (isPartial)
                {
                    // the class is a partial class and does not have the PersistentAttribute 
                    // for the current part, search the remaining parts
                    CodeElement cCurrElement = null;
                    foreach (CodeElement element in partsCol)
                    {
                        // Only skips work; if the COM references differ, the current part is
                        // simply tested again with the same result.
                        if (element == DteCodeElement)
                            continue; // skip (we already tested the current part)

                        cCurrElement = element;
                        // create a new VSMetadata instance
                        VSMetadata toTest = new VSMetadata(this.Project, cCurrElement);
                        result = toTest.HasAttribute(AttributeCategory.Persistent);
                        if (result == true)
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The element must be a variable, otherwise the cast throws.
        /// </summary>
        public Boolean CheckParentTypeIsPersistent()
        {
            // The current variable is not persistent yet.
            // Check if the current variable is inside a persistent struct or class.
            // Parent object has to exist; we already tested it.
            CodeVariable dcev = (CodeVariable)DteCodeElement;
            VSMetadata instance = new VSMetadata(this.Project, dcev.Parent as CodeElement);
            return instance.IsClassOrStructPersistent();
        }

        #region pips for reference type

        /// <summary>
        /// pip for to-one, to-many
        /// Check if InDefaultFetchGroup = "true"
        /// alternative: no fetch group declared
        /// </summary>
        public Boolean ReferenceType_IsInDefaultFetchGroup()
        {
            // Embedded fields and instances without an element always return false. Otherwise the
            // DefaultFetchGroup attribute must be present, with the value "true" in any case or an
            // empty value.
            if (this.codeElement != null && !this.isEmbeddedField) // to-one, to-many
            {
                if (!HasVariableDefaultFetchGroup())
                    return false;
                string fetchGroup = this.GetDefaultFetchGroupValue();
                if (EqualsIgnoreCase(fetchGroup, "true") || fetchGroup == "")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Ordinal and culture-independent; two nulls compare equal.
        /// </summary>
        private static bool EqualsIgnoreCase(string a, string b)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(a, b);
        }

        /// <summary>
        /// pip for to-one, to-many, inverse(2), value(*)
        /// Test DeleteAction attribute
        /// alternative: no delete action attribute value
        /// </summary>
        public Boolean ReferenceType_IsCascadeDelete()
        {
            // bool.ToString yields "True" or "False", so this returns true exactly when a
            // DeleteAction attribute is present.
            string deleteAction = this.HasAttribute(AttributeCategory.DeleteAction).ToString();
            if (EqualsIgnoreCase(deleteAction, "true") || deleteAction == "")
                return true;
            return false;
        }

        #endregion
        #region attribute layer
        // Update an existing attributeValue or set a new one if it does not exists
        // if attributeValue != null => set values
        // else => remove the Attribute from the code
        /// <summary>
        /// Set values for an attribute or remove it from the code
        /// </summary>
        /// <param name="category"> type of Attribute </param>
        /// <param name="attributeValue"> new values </param>
        internal bool UpdateAttribute(AttributeCategory category,

            string attributeValue)
        {
            // A null value becomes a null array, which makes UpdateAttributes remove every
            // attribute of the category.
            string[] attributeValues = null;
            if (attributeValue != null)
            {
                attributeValues = new string[] { attributeValue };
            }
            return this.UpdateAttributes(category, attributeValues);
        }

        /// <summary>
        /// Extracts the name of the fetchgroup from an existing fetchfield attribute
        /// </summary>
        public string extractFetchGroupName(string oldAttribute)
        {
            // Returns the trimmed text between the first two double quotes, e.g. "  grp ", 3 gives
            // grp (start 0, end 7, substring of length 6). With fewer than two quotes it returns
            // null. Only the lowered copy is searched; the result keeps the original case.
            if (oldAttribute == null)
                return null;

            string ofi = oldAttribute.ToLower();
            int start = ofi.IndexOf('"');
            if (start == -1) return null;
            int end = ofi.IndexOf('"', start + 1);
            if (start == -1 || end == -1) return null;

            string fieldName = oldAttribute.Substring(start + 1, end - start - 1).Trim();
            return fieldName;
        }

        /// <summary>
        /// Update all attributeValues for the attribute
        /// if attributeValue != null => set values
        /// else => remove the Attribute from the code
        /// </summary>
        /// <param name="category">type of Attribute</param>
        /// <param name="attributeValues"> array of values</param>
        internal bool UpdateAttributes(AttributeCategory category,
            string[] attributeValues)
        {
            try
            {
                // delete all occurence of the attribute (of passed category)
                if ((attributeValues == null) || (attributeValues.Length != 1))
                {
                    // try to avoid exception (seems to be a bug).
                    // delete all the attributes: the newValues is null but there are still some FetchFieldAttributes
                    DeleteAttribute(category, true /* deleteAll */);
                }

                // add or update newValues
                if ((attributeValues != null) && (attributeValues.Length > 0))
                {
                    // After the bulk delete, several values must each become a new attribute;
                    // without forceAdd each one would overwrite the first.
                    Boolean forceAdd = (attributeValues.Length > 1);
                    for (int i = 0; i < attributeValues.Length; i++)
                    {
                        // FetchField values are matched by group name instead of by category, so
                        // one field can hold one attribute per group.
                        if (category == AttributeCategory.FetchField)
                            AddOrUpdateFetchFieldAttribute(attributeValues[i]);
                        else
                            AddOrUpdateAttribute(category, attributeValues[i], forceAdd);
                    }
                }
            }
            catch (COMException)
            {
                // This exception happens sometimes after calling attribute.Delete()
                // Don't know why.
                return false;
            }
            return true;
        }

        private int DeleteAttribute(AttributeCategory category, Boolean deleteAll)
        {
            int count = 0;
            CodeAttribute attributeCollection = null;
            // Re-reads the code model on every pass because the previous Delete changed it. With
            // deleteAll false at most one attribute is removed.
            do
            {
                attributeCollection = this.GetAttribute(category);

                if (attributeCollection == null)
                    break;
                attributeCollection.Delete();
                count = count + 1;

            } while (deleteAll == true);

            return count;
        }

        private void AddOrUpdateAttribute(AttributeCategory category,
            string attrValue, Boolean forceAdd)
        {
            CodeAttribute attribute = null;
            if (!forceAdd)
            {
                attribute = this.GetAttribute(category);
            }
            if (category == AttributeCategory.DeleteAction)
            {
                // DeleteAction is always written without arguments, whatever value the caller
                // passes.
                attrValue = null;
            }

            if (attribute != null)
                // exists, update attribute
                attribute.Value = attrValue;
            else
            {
                // A transient member may carry no other persistence marker, so every attribute
                // whose full name starts with Telerik.OpenAccess. (any case) is removed before the
                // Transient one is added.
                if (category == AttributeCategory.Transient)
                {
                    // Collected first so the deletes do not alter the collection being enumerated.
                    ArrayList atributesToRemove = new ArrayList();
                    foreach (CodeAttribute atribute in this.CodeElement.GetAttributesOfCodeElement())
                    {
                        if (atribute.FullName.ToUpper().StartsWith("Telerik.OpenAccess.".ToUpper(), StringComparison.Ordinal))
                        {
                            atributesToRemove.Add(atribute);
                        }
                    }
                    for (int i = atributesToRemove.Count - 1; i >= 0; i--)
                    {
                        CodeAttribute atribute = (CodeAttribute)atributesToRemove[i];
                        atribute.Delete();
                    }
                }
                // call correct AddAttribute method
                string fullAttributeName = AttributeManager.GetAttributeName(category, true, false/*all versions*/);
                attribute = this.CodeElement.AddAttribute(fullAttributeName, attrValue);
            }
        }

        private void AddOrUpdateFetchFieldAttribute(string attrValue)
        {
            // Get hold of all of the existing FetchField attributes
            IEnumerable fetchFields = this.GetAttributes(AttributeCategory.FetchField);

            // Check if we have to add the FetchField attribute (i.e. if we don't have anything to update)
            bool add = true;

            // Every existing attribute of the same group is updated, not just the first. Names
            // compare case-sensitively, and a value without a quoted group name never matches, so
            // it is always added.
            foreach (CodeAttribute attribute in fetchFields)
            {
                // Extract the fetch group name from the value
                string currFetchGroup = this.extractFetchGroupName(attribute.Value.ToString());
                string newFetchGroup = this.extractFetchGroupName(attrValue);

                // Check if we found an existing fetch group that matches 
                if (currFetchGroup != null && currFetchGroup.Equals(newFetchGroup))
                {
                    // Update it.
                    attribute.Value = attrValue;

                    // Don't add since we did the update
                    add = false;
                }
            }

            // Actually add if needed
            if (add)
            {
                // Build the name of the attribute depending on the language; C#/VB
                string fullAttributeName = AttributeManager.GetAttributeName(AttributeCategory.FetchField, true, false/*all versions*/);

                // Call AddAttribute
                this.CodeElement.AddAttribute(fullAttributeName, attrValue);
            }
        }

        /// <summary>
        /// Delete the FetchFieldAttribute inside of the Attribute using the old API to add Attributes, this is
        /// needed to remove the Scalar list Attributes from the method mappings
        /// </summary>
        private void DeleteFetchFieldAttribute2005(string[] newAttributes)
        {
            // GetAttributes returns a separate list, so deleting inside the loop does not disturb
            // the enumeration. An attribute is deleted when its group name matches any of the
            // given values.
            IEnumerable attributes = this.GetAttributes(AttributeCategory.FetchField);

            // Delete if we have anything to delete
            if (newAttributes != null && newAttributes.Length > 0)
            {
                for (int i = 0; i < newAttributes.Length; i++)
                {
                    attributes = this.GetAttributes(AttributeCategory.FetchField);
                    foreach (CodeAttribute2 cAttribute in attributes)
                    {
                        // Extract the fetch group name                        
                        string currFetchGroup = this.extractFetchGroupName(cAttribute.Value.ToString());
                        string newFetchGroup = this.extractFetchGroupName(newAttributes[i]);
                        // Check if we found an existing fetch group that matches 
                        if (currFetchGroup != null && currFetchGroup.Equals(newFetchGroup))
                        {
                            // Delete it.
                            cAttribute.Delete();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns the CodeAttribute of the type "category" for the current meta-data model entity if exists,
        /// otherwise return null
        /// </summary>
        internal CodeAttribute GetAttribute(AttributeCategory category)
        {
            // Returns only the first match, found by short attribute name; null when there is no
            // element.
            if (CodeElement != null)
            {
                foreach (CodeAttribute attribute in CodeElement.GetAttributesOfCodeElement())
                {
                    if (AttributeManager.IsAttribute(category, attribute.Name))
                    {
                        return attribute;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns if this meta-data entity has an attribute of the passed category
        /// </summary>
        internal Boolean HasAttribute(AttributeCategory category)
        {
            CodeAttribute attribute = GetAttribute(category);
            return (attribute != null);
        }

        /// <summary>
        /// Returns the value of the attribute of the type "category" for the current meta-data model entity if exists,
        /// otherwise return ""
        /// </summary>
        internal string GetAttributeValue(AttributeCategory category)
        {
            // Missing attribute and attribute with an empty value both yield "", so callers cannot
            // tell them apart here.
            CodeAttribute attribute = GetAttribute(category);
            if (attribute != null)
            {
                return attribute.Value;
            }
            else
            {
                return ("");
            }
        }
        #endregion
        /// <summary>
        /// Returns the type of the Collection variable
        /// </summary>
        public string GetItemTypeValue()
        {
            // The element must be a variable, otherwise the cast throws.
            CodeTypeRef2 TypeRef = (CodeTypeRef2)((CodeVariable)this.codeElement.DteCodeElement).Type;

            if (TypeRef.IsGeneric == true)
            {
                string tType = TypeRef.AsFullName;
                char openT = '<';
                char closeT = '>';
                if (project.IsVB())
                {
                    openT = '(';
                    closeT = ')';
                }
                // Takes the text between the first opening and the last closing bracket, so
                // nesting is kept: List<Order> gives Order, and Dictionary<string, List<int>>
                // gives string, List<int>. A bracket at index 0 or an unmatched pair gives "".
                int pos1 = tType.IndexOf(openT);
                int pos2 = tType.LastIndexOf(closeT);
                if (pos1 > 0 && pos2 > pos1)
                    return tType.Substring(pos1 + 1, pos2 - pos1 - 1);
                return "";
            }
            else
            {
                // Non-generic collections rely on the ItemType attribute, falling back to "".
                CodeAttribute attribute = GetAttribute(AttributeCategory.ItemType);
                if (attribute != null)
                    return attribute.Value;
                return "";
            }

        }

        public string GetDefaultFetchGroupValue()
        {

            CodeAttribute attribute = GetAttribute(AttributeCategory.DefaultFetchGroup);
            if (attribute != null)
            {
                return attribute.Value;
            }
            else
            {
                return ("");
            }
        }

        public Boolean HasVariableDefaultFetchGroup()
        {

            CodeAttribute attribute = GetAttribute(AttributeCategory.DefaultFetchGroup);
            return (attribute != null);
        }

        public Boolean IsVariableTransient()
        {
            CodeAttribute attribute = GetAttribute(AttributeCategory.Transient);
            return (attribute != null);
        }

        public Boolean IsVariableAutoValue()
        {
            CodeAttribute attribute = GetAttribute(AttributeCategory.AutoValue);
            return (attribute != null);
        }

        public Boolean IsVariableSerializeToBlob()
        {
            CodeAttribute attribute = GetAttribute(AttributeCategory.SerializeToBlob);
            return (attribute != null);
        }

        public Boolean HasVariableItemType()
        {

            CodeAttribute attribute = GetAttribute(AttributeCategory.ItemType);
            return (attribute != null);
        }

        /// <summary>
        /// Read all the attributes of the current element
        /// Return the name and the values
        /// </summary>
        public void ReadAllAttributes(ref string[] attributeName, ref string[] attributeFullName, ref string[] attributeValue)
        {
            // The three arrays are parallel: index i describes the same attribute in each.
            IEnumerable attributes = this.CodeElement.GetAttributesOfCodeElement();

            ArrayList namesAL = new ArrayList();
            ArrayList fullNamesAL = new ArrayList();
            ArrayList valuesAL = new ArrayList();

            foreach (CodeAttribute attribute in attributes)
            {
                namesAL.Add(attribute.Name);
                fullNamesAL.Add(attribute.FullName);
                valuesAL.Add(attribute.Value);
            }

            attributeName = (string[])namesAL.ToArray(typeof(string));
            attributeFullName = (string[])fullNamesAL.ToArray(typeof(string));
            attributeValue = (string[])valuesAL.ToArray(typeof(string));

        }

        /// <summary>
        /// Read all the Attributes of one category: return the name (of the type), the FullName and the Value
        /// </summary>
        internal void ReadAttributesAccordingName(ref string[] attributeName, ref string[] attributeFullName,
                                                ref string[] attributeValue, AttributeCategory category)
        {
            // First pass counts, second fills, so the arrays are sized exactly; both passes assume
            // the attribute list does not change in between.
            int linesAttrib = 0;

            // count the attributes of the category
            IEnumerable attributes = CodeElement.GetAttributesOfCodeElement();
            foreach (CodeAttribute attribute in attributes)
            {
                string attribName = attribute.Name;
                if (AttributeManager.IsAttribute(category, attribName))
                {
                    linesAttrib = linesAttrib + 1;
                }
            }

            // read the values of the category
            string extractName; // full name of attribute
            // With no matching attribute the caller's arrays are left untouched.
            if (linesAttrib > 0)
            {
                attributeName = new string[linesAttrib];
                attributeFullName = new string[linesAttrib];
                attributeValue = new string[linesAttrib];

                int index = 0;
                foreach (CodeAttribute attribute in attributes)
                {
                    extractName = attribute.Name;
                    if (AttributeManager.IsAttribute(category, extractName))
                    {
                        attributeName[index] = extractName;
                        try
                        {
                            // FullName can throw from the code model; the short name is stored
                            // instead so the slot is never left null.
                            attributeFullName[index] = attribute.FullName;
                        }
                        catch (COMException)
                        {
                            // possible problem with VS, no attribute full name
                            attributeFullName[index] = extractName;
                        }
                        attributeValue[index] = attribute.Value;
                        index = index + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Against codeElement.getLineOfAttribute(),  this function only runs on the attributes of the codeElement, 
        /// against the whole (filecodemodel) attributes.
        /// </summary>
        public int GetLineOfAttribute(VSCodeElement codeElement, string searchString, ref int attributeOffset)
        {
            // Only the VB path reports a line; for other languages this stays -1 even when the
            // attribute is found.
            int lineStartAttribute = -1;

            bool fFound = false;

            attributeOffset = -1;

            // check if the current element is a code type
            if (codeElement.IsCodeType)
            {
                try
                {
                    foreach (CodeAttribute attribute in codeElement.GetAttributesOfCodeElement())
                    {
                        // Matches on the attribute's first comma-separated argument with quotes
                        // and spaces trimmed.
                        string[] strings = attribute.Value.Split(",".ToCharArray());
                        string extractName = StringHelper.TrimQuotesAndSpaces(strings[0]);
                        if (extractName != null && extractName == searchString)
                        {
                            if (this.Project.IsVB())
                            {
                                lineStartAttribute = attribute.StartPoint.Line;
                            }
                            fFound = true;
                            break;
                        }
                        // Counts non-matching attributes before the hit. Starting from -1 and
                        // adding one on success, a match at index 2 yields -1 + 2 + 1 = 2, the
                        // zero-based position.
                        attributeOffset = attributeOffset + 1;
                    }
                }
                catch (System.Exception)
                {
                }

            }

            if (!fFound)
            {
                attributeOffset = -1;
            }
            else
            {
                attributeOffset = attributeOffset + 1;
            }

            return lineStartAttribute;
        }

        internal Boolean Implements(String p)
        {
            CodeElement element = this.CodeElement.DteCodeElement;
            // Only classes are checked; structs and other kinds always return false. Full names
            // compare exactly, including case.
            CodeClass cd = element as CodeClass;
            if (cd != null)
            {

                foreach (CodeElement ca in cd.ImplementedInterfaces)
                {
                    if (ca.FullName.Equals(p))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public VSMetadata getField(string fieldName)
        {
            VSCodeElement element = codeElement.GetField(fieldName);
            VSMetadata result = new VSMetadata(this.Project, element);
            return result;
        }
        /// <summary>
        /// How to update the FetchField attribute with the new AttributeManager? I think we shouldn't use this function
        /// with the new AttributeManager
        /// </summary>
        internal Boolean DeleteFetchFieldAttribute(AttributeCategory category, string[] attributeValues)
        {
            // Runs the deletion when the category is present, or for VB elements with a known
            // language even without it; the result tells whether deletion ran.
            if (this.HasAttribute(category) ||
                (this.Project.IsVB() && this.CodeElement.Language != null))
            {
                // if VB OR (HasAttribute) then 
                this.DeleteFetchFieldAttribute2005(attributeValues);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get all the attributes which are from the passed category
        /// </summary>
        internal IEnumerable GetAttributes(AttributeCategory category)
        {
            // Returns a new list, so callers may delete attributes while iterating it; null when
            // there is no element.
            if (CodeElement != null)
            {
                IEnumerable attributes = CodeElement.GetAttributesOfCodeElement();
                ArrayList result = new ArrayList();
                foreach (CodeAttribute attribute in attributes)
                {
                    if (AttributeManager.IsAttribute(category, attribute.Name))
                    {
                        result.Add(attribute);
                    }
                }
                return result;
            }
            return null;
        }
    }
}
