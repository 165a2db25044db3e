/*
 * Wraps one Visual Studio code-model element and answers what the add-in asks about it: display
 * names, reflection-style type names with '+' for nesting, namespace, list image index,
 * attributes, fields, and whether it is persistent, transient or generic. Every member reads the
 * single element held in DteCodeElement and casts it to the specific EnvDTE interface that its
 * Kind implies, with no caching, so each call queries the live code model. For partial classes and
 * structs, attributes are gathered from every part. For classes exposed as CodeClass2, fields are
 * gathered from every part, so members declared in other files are included. Attribute reading and
 * adding support only classes, structs, interfaces and variables; other kinds raise
 * AttributeGeneratorException.
 */
using System;
using System.Collections;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Design.Core;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    class VSCodeElement
    {
        /// <summary>
        /// Backing store for DteCodeElement; only IsCodeType and CodeType check it for null, every
        /// other member dereferences it directly.
        /// </summary>
        EnvDTE.CodeElement codeElement;

        public VSCodeElement(EnvDTE.CodeElement theCodeElement) 
        {
            DteCodeElement = theCodeElement;
        }

        /// <summary>
        /// The cast requires the object to also implement CodeElement; otherwise it throws
        /// InvalidCastException.
        /// </summary>
        public VSCodeElement(EnvDTE.CodeType codetype)
        {
            DteCodeElement = (CodeElement)codetype;
        }
         
        public CodeElement DteCodeElement
        {
            get
            {
                return codeElement;
            }
            set
            {
                this.codeElement = value;
            }
        }

        public vsCMElement Kind
        {
            get
            {
                return codeElement.Kind;
            }
        }

        /// <summary>
        /// For a C# type, returns its name relative to its namespace with nesting dots turned into
        /// '+', e.g. FullName "A.B.Outer.Inner" in namespace "A.B" gives "Outer+Inner"; non-type
        /// elements and VB types return the plain Name.
        /// </summary>
        public string Name
        {
            get
            {
                CodeType codeType = CodeType;
              
                if (codeType == null || codeType.Language == (CodeModelLanguageConstants.vsCMLanguageVB))
                {
                    return codeElement.Name;
                }
  
                string fullName = codeElement.FullName;
                // A null or empty full name is returned as is, which keeps Substring below from
                // running on it.
                if (string.IsNullOrEmpty(fullName))
                {
                    return fullName;
                }

                string fullNamespace = null;
                if (codeType.Namespace != null)
                {
                    fullNamespace = codeType.Namespace.FullName;
                }

                if (!string.IsNullOrEmpty(fullNamespace))
                {
                    // Skips the namespace plus its separating dot, assuming the full name starts
                    // with the namespace; with no namespace the whole dotted name is kept, so
                    // "Outer.Inner" becomes "Outer+Inner".
                    fullName = fullName.Substring(fullNamespace.Length + 1);
                }

                return fullName.Replace('.', '+');
            }
        }

        /// <summary>
        /// Same rewriting as Name but keeps the namespace with a normal dot, e.g. "A.B.Outer.Inner"
        /// in namespace "A.B" gives "A.B.Outer+Inner", the form reflection uses for nested types.
        /// </summary>
        public string FullName
        {
            get
            {
                CodeType codeType = CodeType;

                if (codeType == null || codeType.Language == CodeModelLanguageConstants.vsCMLanguageVB)
                {
                    return codeElement.FullName;
                }

                string fullName = codeElement.FullName;
                if (string.IsNullOrEmpty(fullName))
                {
                    return fullName;
                }

                string fullNamespace = null;
                if (codeType.Namespace != null)
                {
                    fullNamespace = codeType.Namespace.FullName;
                }

                // A type in the global namespace has all its dots replaced, since no prefix needs
                // to stay dotted.
                if (string.IsNullOrEmpty(fullNamespace))
                {
                    return fullName.Replace('.', '+');
                }

                fullName = fullName.Substring(fullNamespace.Length + 1);
                return fullNamespace + "." + fullName.Replace('.', '+');
            }
        }

        public string Language
        {
            get
            {
                return codeElement.Language;
            }
        }

        public bool IsCodeType
        {
            get
            {
                return (DteCodeElement != null) && DteCodeElement.IsCodeType;
            }
        }

        /// <summary>
        /// Returns the element as a CodeType only when it is a type; for a null element or a member
        /// such as a field it returns null, which is what sends Name and FullName to their plain
        /// branch.
        /// </summary>
        public CodeType CodeType
        {
            get
            {
                if ((DteCodeElement != null) && DteCodeElement.IsCodeType)
                {
                    return (CodeType)DteCodeElement;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns an empty string for non-type elements and for types whose Namespace is null.
        /// </summary>
        public string GetFullNameSpace()
        {
            string namespaceString = "";
            if (codeElement.IsCodeType)
            {
                EnvDTE.CodeType codeType = (EnvDTE.CodeType)codeElement;
                CodeNamespace cns = codeType.Namespace;
                if (cns != null)
                {
                    namespaceString = cns.FullName;
                }
            }
            return namespaceString;
        }
        
        /// <summary>
        /// Only variables are handled: returns the containing type when the parent is a type,
        /// otherwise null; every other kind also yields null.
        /// </summary>
        public CodeType GetParentCodeTypeOfElement()
        {
            CodeType codeType = null;
            CodeElement parentCodeElement;

            switch (codeElement.Kind)
            {
                case vsCMElement.vsCMElementVariable:
                    parentCodeElement = (EnvDTE.CodeElement)((EnvDTE.CodeVariable)codeElement).Parent;
                    if (parentCodeElement.IsCodeType)
                    {
                        codeType = (CodeType)parentCodeElement;
                    }
                    break;
            }

            return codeType;
        }

        public int GetCodeElementImageIndex()
        {
            // Kinds without a case fall back to this index; variables and parameters share index
            // 17.
            int imageIndex = 20;
            switch (codeElement.Kind)
            {
                case vsCMElement.vsCMElementNamespace:
                    imageIndex = 9;
                    break;
                case vsCMElement.vsCMElementClass:
                    imageIndex = 10;
                    break;
                case vsCMElement.vsCMElementInterface:
                    imageIndex = 11;
                    break;
                case vsCMElement.vsCMElementDelegate:
                    imageIndex = 12;
                    break;
                case vsCMElement.vsCMElementStruct:
                    imageIndex = 13;
                    break;
                case vsCMElement.vsCMElementEnum:
                    imageIndex = 14;
                    break;
                case vsCMElement.vsCMElementFunction:
                    imageIndex = 15;
                    break;
                case vsCMElement.vsCMElementProperty:
                    imageIndex = 16;
                    break;
                case vsCMElement.vsCMElementVariable:
                    imageIndex = 17;
                    break;
                case vsCMElement.vsCMElementParameter:
                    imageIndex = 17;
                    break;
                default:
                    break;

            }
            return imageIndex;
        }

        /// <summary>
        /// Opens the element's project item in code view, brings the window forward and puts the
        /// caret at the start of the element. Any exception, such as from a missing ProjectItem, is
        /// swallowed, so a failure simply leaves the editor unchanged.
        /// </summary>
        public void ActivateSourceFile()
        {
            try
            {
                Window window = codeElement.ProjectItem.Open(Constants.vsViewKindCode);
                if (window != null)
                {
                    window.Activate();
                    
                    TextPoint textPoint = codeElement.GetStartPoint(vsCMPart.vsCMPartWhole);
                    TextSelection selection = textPoint.Parent.Selection;
                    // Passing false collapses the selection onto the point instead of extending
                    // it.
                    selection.MoveToPoint(textPoint, false);
                }
            }
            catch (Exception)
            {
            }
        } 

        /// <summary>
        /// Return type differs by path: partial classes and structs yield an ArrayList merged from
        /// all parts, other supported kinds yield the element's CodeElements collection; callers
        /// should only enumerate it. Unsupported kinds throw rather than returning an empty set.
        /// </summary>
        public IEnumerable GetAttributesOfCodeElement()
        {
            CodeElements attributeElements = null;
            switch (codeElement.Kind)
            {
                case vsCMElement.vsCMElementClass:
                    if (codeElement is EnvDTE80.CodeClass2 && ((EnvDTE80.CodeClass2)codeElement).DataTypeKind == EnvDTE80.vsCMDataTypeKind.vsCMDataTypeKindPartial)
                    {
                        ArrayList attributes = new ArrayList();
                        EnvDTE80.CodeClass2 codeClass = (EnvDTE80.CodeClass2)codeElement;
                        // Each part is cast to CodeType to read its own Attributes, so attributes
                        // declared in any file of the partial type are collected.
                        foreach (CodeElement partElement in codeClass.Parts)
                        {
                            CodeType partType = (CodeType)partElement;
                            foreach (CodeAttribute codeAttribute in partType.Attributes)
                            {
                                attributes.Add(codeAttribute);
                            }
                        }
                        return attributes;
                    }
                    attributeElements = ((CodeClass)codeElement).Attributes;
                    break;

                case vsCMElement.vsCMElementStruct:
                    if (codeElement is EnvDTE80.CodeStruct2 && ((EnvDTE80.CodeStruct2)codeElement).DataTypeKind == EnvDTE80.vsCMDataTypeKind.vsCMDataTypeKindPartial)
                    {
                        ArrayList attributes = new ArrayList();
                        EnvDTE80.CodeStruct2 codeStruct = (EnvDTE80.CodeStruct2)codeElement;
                        foreach (CodeElement partElement in codeStruct.Parts)
                        {
                            CodeType partType = (CodeType)partElement;
                            foreach (CodeAttribute codeAttribute in partType.Attributes)
                            {
                                attributes.Add(codeAttribute);
                            }
                        }
                        return attributes;
                    }
                    attributeElements = ((CodeStruct)codeElement).Attributes;
                    break;

                case vsCMElement.vsCMElementVariable:
                    // The Kind check guarantees this cast succeeds, so the result is never null
                    // here.
                    attributeElements = (codeElement as EnvDTE.CodeVariable).Attributes;
                    break;

                case vsCMElement.vsCMElementInterface:
                    attributeElements = ((CodeInterface)codeElement).Attributes;
                    break;

                default:
                    throw new AttributeGeneratorException("CodeElement '" + codeElement.Kind + "' not supported", null);
            }

            return attributeElements;
        }

        /// <summary>
        /// Supports the same four kinds as GetAttributesOfCodeElement and throws
        /// AttributeGeneratorException for any other kind; returns the CodeAttribute the code model
        /// created.
        /// </summary>
        public CodeAttribute AddAttribute(string attrKey, string attrValue)
        {
            CodeAttribute codeAttribute = null;

            object pObject = null;
            switch (codeElement.Kind)
            {
                case vsCMElement.vsCMElementClass:
                    codeAttribute = ((CodeClass)codeElement).AddAttribute(attrKey, attrValue, pObject);
                    break;
                case vsCMElement.vsCMElementVariable:
                    codeAttribute = ((CodeVariable)codeElement).AddAttribute(attrKey, attrValue, pObject);
                    break;
                case vsCMElement.vsCMElementStruct:
                    codeAttribute = ((CodeStruct)codeElement).AddAttribute(attrKey, attrValue, pObject);
                    break;
                case vsCMElement.vsCMElementInterface:
                    codeAttribute = ((CodeInterface)codeElement).AddAttribute(attrKey, attrValue, pObject);
                    break;
                default:
                    throw new AttributeGeneratorException("CodeElement '" + codeElement.Kind + "' not supported", null);
            }

            return codeAttribute;
        }

        /// <summary>
        /// Create a string from CodeElement.
        /// Can be used in lists
        /// </summary>
        public string GetCodeElementName(bool withTypeName)
        {
            // Only Class, Variable, Interface and Struct get a kind prefix when withTypeName is
            // true, e.g. a class Foo gives "Class: Foo"; other listed kinds return Name, while
            // vsCMElementOther and unlisted kinds return FullName.
            string retString = string.Empty;
         
            switch (codeElement.Kind)
            {
                case vsCMElement.vsCMElementOther:
                    retString = codeElement.FullName;
                    break;

                case vsCMElement.vsCMElementClass:
                    if (withTypeName)
                    {
                        retString = "Class: ";
                    }
                    retString = retString + ((CodeClass)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementFunction:
                    retString = ((CodeFunction)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementVariable:
                    if (withTypeName)
                    {
                        retString = "Variable: ";
                    }
                    retString = retString + ((CodeVariable)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementProperty:
                    retString = ((CodeProperty)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementNamespace:
                    retString = ((CodeNamespace)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementParameter:
                    retString = ((CodeParameter)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementAttribute:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementInterface:
                    if (withTypeName)
                    {
                        retString = "Interface: ";
                    }
                    retString = retString + ((CodeInterface)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementDelegate:
                    retString = ((CodeDelegate)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementEnum:
                    retString = ((CodeEnum)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementStruct:
                    if (withTypeName)
                    {
                        retString = "Struct: ";
                    }
                    retString = retString + ((CodeStruct)codeElement).Name;
                    break;

                case vsCMElement.vsCMElementEvent:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementUDTDecl:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementDeclareDecl:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementUnion:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementImplementsStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementInheritsStmt:
                    retString = codeElement.Name;
                    break;
                case vsCMElement.vsCMElementFunctionInvokeStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementAssignmentStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementLocalDeclStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementOptionStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementMap:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementMapEntry:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementModule:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementVBAttributeStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementVBAttributeGroup:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementEventsDeclaration:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementDefineStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementPropertySetStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementTypeDef:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementIncludeStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementMacro:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementIDLImport:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementIDLImportLib:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementIDLCoClass:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementUsingStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementIDLLibrary:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementImportStmt:
                    retString = codeElement.Name;
                    break;

                case vsCMElement.vsCMElementVCBase:
                    retString = codeElement.Name;
                    break;

                default:
                    retString = codeElement.FullName;
                    break;
            }

            return retString;
        }

        /// <summary>
        /// Creat tge of a codeElemnt. Only valid for vsCMElementVariable and vsCMElementClass
        /// </summary>
        public string GetTypeOfCodeElement()
        {
            // Classes return their full name, variables return their declared type as written by
            // CodeTypeRef.AsString; any other kind returns an empty string.
            string retString = "";

            switch (codeElement.Kind)
            {
                case vsCMElement.vsCMElementClass:
                    retString = ((CodeClass)codeElement).FullName;
                    break;

                case vsCMElement.vsCMElementVariable:
                    CodeVariable codevar = codeElement as CodeVariable;
                    CodeTypeRef ctr = codevar.Type;
                    retString = ctr.AsString;
                    break;
            }

            return retString;
        }

        /// <summary>
        /// Non-classes return false without reading attributes. The match is an exact comparison of
        /// the attribute Name with "Persistent", unlike IsTransient which delegates the check to
        /// AttributeManager. Attributes on every part of a partial class count.
        /// </summary>
        internal bool IsPersistentClass()
        {
            if(IsClass()){
                foreach(EnvDTE.CodeElement attribute1 in this.GetAttributesOfCodeElement())
                {
                    if(attribute1.Name.Equals("Persistent")){
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Has no kind guard, so reading it on an element other than a class, struct, variable or
        /// interface throws AttributeGeneratorException from GetAttributesOfCodeElement. True as
        /// soon as any attribute name is accepted by AttributeManager as a Transient attribute.
        /// </summary>
        internal bool IsTransient
        {
            get
            {
                foreach (EnvDTE.CodeElement attribute1 in this.GetAttributesOfCodeElement())
                {
                    if (AttributeManager.IsAttribute(AddinDefs.AttributeCategory.Transient, attribute1.Name))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Determine whether the code element is a class.
        /// </summary>
        internal bool IsClass()
        {
            return (this.codeElement.Kind == vsCMElement.vsCMElementClass);
        }

        /// <summary>
        /// Passing a null name puts GetAllOrFindOneField in collect mode; the out value is always
        /// null then and is discarded.
        /// </summary>
        internal ArrayList GetFields()
        {
            VSCodeElement dummy;
            return this.GetAllOrFindOneField(null, out dummy);
        }

        /// <summary>
        /// Runs in two modes. With name null it returns every variable member of the class. With a
        /// name it returns null and sets found to the first variable whose Name or FullName equals
        /// it, or leaves found null. A non-class yields an empty list and null found in both modes.
        /// </summary>
        internal ArrayList GetAllOrFindOneField(string name, out VSCodeElement found)
        {
            found = null;
            if(!this.IsClass()){
                return new ArrayList();
            }
            // The list exists only in collect mode; in search mode result stays null, so both the
            // early return on a match and the final return hand back null.
            ArrayList result = name==null ? new ArrayList(50) : null;
            CodeType clazz = this.CodeType;
            // CodeClass2 exposes Parts, letting fields declared in other files of a partial class
            // be found; older code model objects fall back to the members of the single type
            // below.
            EnvDTE80.CodeClass2 clazzz = clazz as EnvDTE80.CodeClass2;
            VSCodeElement e;
            if (clazzz!=null)
            {
                foreach (EnvDTE.CodeElement part in clazzz.Parts)
                {
                    clazz = (CodeType)part;
                    foreach (EnvDTE.CodeElement varCodeElement in clazz.Members)
                    {
                        // Only fields count; properties, methods, nested types and other members
                        // are skipped.
                        if (varCodeElement.Kind != vsCMElement.vsCMElementVariable)
                            continue;
                        e = new VSCodeElement(varCodeElement);
                        if(name==null)
                        {
                            result.Add(e);
                        } 
                        else if (name.Equals(e.Name) || name.Equals(e.FullName))
                        {
                            // A field is not a type, so Name and FullName give the code model's
                            // plain values; a field id in class NS.Order therefore matches either
                            // "id" or "NS.Order.id".
                            found = e;
                            return result;
                        }
                    }
                }
            }
            else
            {
                // Same scan as the partial branch, over the one type's members only.
                foreach (EnvDTE.CodeElement varCodeElement in clazz.Members)
                {
                    if (varCodeElement.Kind != vsCMElement.vsCMElementVariable)
                        continue;
                    e = new VSCodeElement(varCodeElement);
                    if(name==null)
                    {
                        result.Add(e);
                    } 
                    else if (name.Equals(e.Name) || name.Equals(e.FullName))
                    {
                        found = e;
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when the element is not a class or no field matches.
        /// </summary>
        internal VSCodeElement GetField(string fieldName)
        {
            VSCodeElement result;
            GetAllOrFindOneField(fieldName, out result);
            return result;
        }


        /// <summary>
        /// Only classes exposed as CodeClass2 can report genericity; anything else, including a
        /// class without that interface, returns false.
        /// </summary>
        internal bool IsGenericClass()
        {
            if(IsClass()){
                CodeType clazz = this.CodeType;
                if(clazz is EnvDTE80.CodeClass2){
                    return ((EnvDTE80.CodeClass2)clazz).IsGeneric;
                }
            }
            return false;
        }
    }
}
