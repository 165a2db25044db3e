/*
 * Presents fields, methods and constructors of classes in the design-time code model (EnvDTE) as
 * the OpenAccess Reflect interfaces, and does the same for classes that already have a compiled
 * counterpart. The CMW* classes each hold either an EnvDTE element or a compiled reflection
 * object. Source-backed instances answer metadata questions, while compiled-backed ones can be
 * invoked. The Designtime* adapters keep a CMW* delegate in `del` and forward calls to it. On the
 * way they convert between CMWClass and Reflect.Class: convArray and FromCodeModelClass resolve
 * classes by name through the static cache in DesigntimeClass.forName, and clearCache removes the
 * cached entries that come from source code so that later lookups reload them. Invocation
 * arguments are unwrapped in two steps: DesigntimeClass becomes CMWClass, and CMWConstructor then
 * turns that into System.Type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;
using TeldaTor.metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Sdk.CodeModelWrapper
{
    #region CMWConstructor class

    /// <summary>
    /// Holds either an EnvDTE constructor or a reflection ConstructorInfo, one per instance
    /// depending on which constructor built it; only the ConstructorInfo form can create objects.
    /// </summary>
    public sealed class CMWConstructor
    {
        EnvDTE.CodeFunction codeFunctionBehind;
        /// <summary>
        /// Null when the instance was built from a CodeFunction; newInstance tests this field to
        /// decide whether invocation is possible at all.
        /// </summary>
        System.Reflection.ConstructorInfo constructorBehind;

        public CMWConstructor(EnvDTE.CodeFunction constructor)
        {
            this.codeFunctionBehind = constructor;
        }

        public CMWConstructor(System.Reflection.ConstructorInfo constructor)
        {
            this.constructorBehind = constructor;
        }

        public CMWClass[] getParameterTypes()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Class arguments, which DesigntimeConstructor hands on as CMWClass, are turned into the
        /// System.Type of their compiled class before the call. A wrapper without a compiled type raises
        /// ArgumentException. A null args array is passed through unchanged.
        /// </summary>
        public object newInstance(object[] args)
        {
            // A source-only constructor has no compiled form, so it falls through to the exception
            // at the end.
            if ( constructorBehind != null )
            {
                if (args != null)
                {
                    // A new array is built so the caller's array is left untouched while class
                    // wrappers are swapped for types.
                    object[] old_args = args;
                    args = new object[old_args.Length];
                    for(int i = 0; i < old_args.Length; ++i)
                    {
                        if ( old_args[i] is CMWClass)
                        {
                            // Example: args {wrapperForOrder, 5} become {the compiled Type of
                            // Order, 5}; non-wrapper values are copied as they are.
                            Type convtype = ((CMWClass)old_args[i]).getClassBehind().ToType();
                            if ( convtype == null )
                                throw new ArgumentException();

                            args[i] = convtype;
                        }
                        else
                        {
                            args[i] = old_args[i];
                        }
                    }
                    
                }
                // A null args array reaches Invoke unchanged, as the summary states.
                return constructorBehind.Invoke(args);
            }
            throw new System.Exception("Cannot instantiate a user defined class.");
        }

        public int getModifiers()
        {
            throw new System.NotSupportedException();
        }

        public string getName()
        {
            throw new System.NotSupportedException();
        }
    }

    #endregion

    #region CMWField class

    /// <summary>
    /// Describes a field in one of two forms: a source form with a CodeVariable, owner and type
    /// wrappers, used for metadata queries, or a compiled form with a Reflect.Field, used only by
    /// getInt.
    /// </summary>
    public sealed class CMWField
    {
        internal readonly string name;
        private readonly CMWClass fieldType;
        private readonly int modifiers;
        private readonly CMWClass ownerType;
        private CodeVariable codeVariable;
        private readonly global::Telerik.OpenAccess.Reflect.Field fieldBehind;

        /// <summary>
        /// Source form: the owner is required by the collection, map and primary-key queries, and
        /// codeVariable is required by the attribute and init-expression members.
        /// </summary>
        public CMWField(
            string name,
            CodeVariable codeVariable,
            CMWClass fieldType,
            int modifiers,
            CMWClass ownerType)
        {
            this.name = name;
            this.codeVariable = codeVariable;
            this.fieldType = fieldType;
            this.modifiers = modifiers;
            this.ownerType = ownerType;
            this.fieldBehind = null;
        }

        /// <summary>
        /// Compiled form: owner and type stay null, so the owner-based queries throw
        /// NotSupportedException and getType returns null; codeVariable stays null, so
        /// getInitExpression returns null and replaceCodeVariableText does nothing.
        /// </summary>
        internal CMWField(
            string name,
            global::Telerik.OpenAccess.Reflect.Field field,
            int modifiers)
        {
            this.name = name;
            this.fieldType = null;
            this.modifiers = modifiers;
            this.ownerType = null;
            this.fieldBehind = field;
        }

        public string getName()
        {
            return name;
        }

        public CMWClass getType()
        {
            return fieldType;
        }

        public int getModifiers()
        {
            return modifiers;
        }

        public void setCollectionItemType(string typeName)
        {
            throw new System.NotImplementedException("todo");
        }

        public void setMapKeyType(string typeName)
        {
            throw new System.NotImplementedException("todo");
        }

        public void setMapValueType(string typeName)
        {
            throw new System.NotImplementedException("todo");
        }

        /// <summary>
        /// Asks Utils for the element type names of this field (looked up by name on the owner's
        /// CodeType); the first entry is taken as the item type, and an empty array gives null.
        /// </summary>
        public string getCollectionItemType()
        {
            if (ownerType == null)
            {
                throw new System.NotSupportedException();
            }

            string[] typeArray = Telerik.OpenAccess.Sdk.CodeModelWrapper.Utils.getItemTypeArray(this.ownerType.getCodeType(), this.name);

            if (typeArray.Length > 0)
            {
                return typeArray[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A key type exists only when Utils reports at least two type names. Example: {"K","V"}
        /// returns "K", while a one-entry collection array returns null.
        /// </summary>
        public string getMapKeyType()
        {
            if (ownerType == null)
            {
                throw new System.NotSupportedException();
            }
            string[] typeArray = Telerik.OpenAccess.Sdk.CodeModelWrapper.Utils.getItemTypeArray(this.ownerType.getCodeType(), this.name);

            if (typeArray.Length > 1)
            {
                return typeArray[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as getMapKeyType, but returns the second entry: {"K","V"} returns "V".
        /// </summary>
        public string getMapValueType()
        {
            if (ownerType == null)
            {
                throw new System.NotSupportedException();
            }
            string[] typeArray = Telerik.OpenAccess.Sdk.CodeModelWrapper.Utils.getItemTypeArray(this.ownerType.getCodeType(), this.name);

            if (typeArray.Length > 1)
            {
                return typeArray[1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the primary-key status on the owner by field name, not on this object.
        /// </summary>
        public bool isPrimaryKeyField()
        {
            if (ownerType == null)
            {
                throw new System.NotSupportedException();
            }
            return ownerType.isPrimaryKeyField(name);
        }

        /// <summary>
        /// The value read through the compiled field is unboxed to int, so a boxed value of another
        /// type throws InvalidCastException.
        /// </summary>
        public int getInt(object obj)
        {
            if (fieldBehind == null)
            {
                throw new System.NotSupportedException();
            }
            return (int) fieldBehind.get(obj);
        }

        /// <summary>
        /// Example: owner "Shop.Order" and field "id" give "Shop.Order.id"; without an owner only
        /// the bare name is returned.
        /// </summary>
        public override string ToString()
        {
            if (ownerType != null)
            {
                return (ownerType.getName() + "." + name);
            }
            return name;
        }

        /// <summary>
        /// Produces one Hashtable per attribute text returned by Utils, in the same order. Each
        /// table maps an argument name to its fetch group.
        /// </summary>
        public System.Collections.ArrayList GetFetchFieldAttribute()
        {
            System.Collections.ArrayList fetchAttribueList = new System.Collections.ArrayList();
            
            System.Collections.ArrayList fetchFieldAttribute = Utils.GetFetchFieldAttribute(codeVariable);
            string name = null;
            string fetchGroup = null;
            for (int k = 0; k < fetchFieldAttribute.Count; k++)
            {
                System.Collections.Hashtable fetchAttribue = new System.Collections.Hashtable();
                // Splits one attribute's argument text at commas; each token is either a
                // positional value or a name=value pair.
                SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(fetchFieldAttribute[k].ToString(), ",", false);
                string currentField = null;
                while (tokenizer.HasMoreTokens())
                {
                    currentField = tokenizer.NextToken();
                    // A token without '=' is positional: its group is extracted by Utils and
                    // stored under the MDStatics.DOM_NAME key.
                    if (-1 == currentField.IndexOf('='))
                    {
                        name = global::TeldaTor.metadata.MDStatics.DOM_NAME;
                        fetchGroup = Utils.extractFetchGroup(currentField);
                    }
                    else
                    {
                        // The name is the text before ":=" when present, otherwise before "=".
                        // Example: `Group := "x"` gives "Group".
                        name = currentField.Substring(0, (-1 != currentField.IndexOf(":=") ? currentField.IndexOf(":=") : currentField.IndexOf("="))).Trim();
                        // The value starts after the first quote if there is one and stops before
                        // the last character. Example: `Group = "detail"` has its quote at index
                        // 8, so the value spans 9 to 14, which is "detail". Without a quote it
                        // runs from after the first '=' to the end and is trimmed, so
                        // `Group=detail` gives "detail".
                        fetchGroup = currentField.Substring(((-1 != currentField.IndexOf("\"")) ? currentField.IndexOf("\"") + 1 : currentField.IndexOf('=') + 1), ((-1 != currentField.IndexOf("\"")) ? (currentField.Length


 - 1) : currentField.Length) - ((-1 != currentField.IndexOf("\"")) ? currentField.IndexOf("\"") + 1 : currentField.IndexOf('=') + 1)).Trim();
                    }

                    // Pairs with an empty name or an empty group are dropped; when a name repeats,
                    // the Hashtable indexer keeps the last value.
                    if (null != name && name.Length > 0 && null != fetchGroup && fetchGroup.Length > 0)
                    {
                        fetchAttribue[name] = fetchGroup;
                    }
                }
                // A table is added even when every token was dropped, so the list length always
                // equals the attribute count.
                fetchAttribueList.Add(fetchAttribue);
            }

            return fetchAttribueList;
        }

        public bool isTransient()
        {
            // Tests the bit with value 128 of the stored modifiers.
            return ((((modifiers) & 128)) != 0);
        }

        public bool isPublic()
        {
            // Tests the bit with value 1 of the stored modifiers.
            return ((((modifiers) & 1)) != 0);
        }

        /// <summary>
        /// A null fieldTypeName skips the type check; otherwise the declared type's FullName must
        /// match exactly, or the result is null. Passing the check returns Utils.getCodeElementText
        /// for the variable's element.
        /// </summary>
        public string getInitExpression(string fieldTypeName)
        {
            if (null != codeVariable)
            {
                CodeType codeType = codeVariable.Type.CodeType;
                if (null != codeType)
                {
                    if (null != fieldTypeName && !(codeType.FullName.Equals(fieldTypeName)))
                        return null;

                    return Utils.getCodeElementText((CodeElement)codeVariable);
                }
            }

            return null;
        }

        /// <summary>
        /// Writes only on an exact FullName match, so a null fieldTypeName never writes, because
        /// Equals(null) is false.
        /// </summary>
        public void setInitExpression(string initExpression, string fieldTypeName)
        {
            if (null != codeVariable)
            {
                CodeType codeType = codeVariable.Type.CodeType;
                if (null != codeType && codeType.FullName.Equals(fieldTypeName))
                {
                    codeVariable.InitExpression = initExpression;
                }
            }
        }

        /// <summary>
        /// Replaces the variable's whole source span, from StartPoint to EndPoint, with the given
        /// text, using the tabs/spaces replace option; a null variable or text does nothing.
        /// </summary>
        public void replaceCodeVariableText(string text)
        {
            if (codeVariable == null || text == null)
                return;

            TextPoint start = codeVariable.StartPoint;
            TextPoint end = codeVariable.EndPoint;

            EditPoint editPoint = start.CreateEditPoint();
            editPoint.ReplaceText(end, text, (int) vsEPReplaceTextOptions.vsEPReplaceTextTabsSpaces);
        }
    }

    #endregion

    #region CMWMethod class

    /// <summary>
    /// Holds either an EnvDTE CodeFunction or a Reflect.Method; each constructor sets one field and
    /// nulls the other.
    /// </summary>
    public sealed class CMWMethod
    {
        private EnvDTE.CodeFunction codeFunctionBehind;
        private global::Telerik.OpenAccess.Reflect.Method methodBehind;

        public CMWMethod(EnvDTE.CodeFunction method)
        {
            this.codeFunctionBehind = method;
            this.methodBehind = null;
        }

        public CMWMethod(global::Telerik.OpenAccess.Reflect.Method method)
        {
            this.methodBehind = method;
            this.codeFunctionBehind = null;
        }

        /// <summary>
        /// Parameter types are available only for the compiled form, each wrapped through
        /// CMWClass.wrap; any failure during wrapping is rethrown as NotSupportedException.
        /// </summary>
        public CMWClass[] getParameterTypes()
        {
            try
            {
                if ( this.methodBehind != null )
                {
                    global::Telerik.OpenAccess.Reflect.Class[] methodParamTypes = this.methodBehind.getParameterTypes();
                    CMWClass[] result = new CMWClass[ methodParamTypes.Length ];
                    for ( int k = 0; k < methodParamTypes.Length; k++ )
                    {
                        result[k] = CMWClass.wrap(methodParamTypes[k]);
                    }

                    return result;
                }
            }
            catch (System.Exception)
            {
                throw new System.NotSupportedException();
            }

            throw new System.NotSupportedException();
        }

        public CMWClass getReturnType()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Only the compiled form can be invoked; arguments reach the Reflect.Method exactly as
        /// given.
        /// </summary>
        public object invoke(object obj, object[] args)
        {
            if ( this.methodBehind != null )
            {
                return this.methodBehind.invoke(obj, args);
            }

            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The compiled form reports its own modifiers; the source form builds them from IsShared
        /// and Access through CMWClass.getModifier, passing false for the two other flags.
        /// </summary>
        public int getModifiers()
        {
            if ( this.methodBehind != null )
            {
                return this.methodBehind.getModifiers();
            }

            bool bShared = codeFunctionBehind.IsShared;
            vsCMAccess vsAccess = codeFunctionBehind.Access;

            return Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass.getModifier(bShared, false, false, vsAccess);
        }

        /// <summary>
        /// The source name takes precedence; the compiled method is consulted only when no
        /// CodeFunction is held.
        /// </summary>
        public string getName()
        {
            if (codeFunctionBehind != null)
            {
                return codeFunctionBehind.Name;
            }
            else
            {
                return this.methodBehind.getName();
            }
        }
    }

    #endregion

    #region DesigntimeClass class

    /// <summary>
    /// Adapts a CMWClass to Reflect.Class; identity comes from the class name, and its hash is
    /// captured at construction.
    /// </summary>
    public sealed class DesigntimeClass : Telerik.OpenAccess.Reflect.Class
    {
        internal readonly CMWClass del;
        /// <summary>
        /// Hash of the name at construction time; Equals compares it with the current name's hash
        /// to detect a renamed class.
        /// </summary>
        private readonly int hc;
        
        public DesigntimeClass(CMWClass del)
        {
            this.del = del;
            this.hc = del.getName().GetHashCode();
        }

        /// <summary>
        /// Static cache shared by all lookups, keyed by the exact string passed to forName, so a
        /// partial name and a full name get separate entries.
        /// </summary>
        private static readonly Dictionary<string, DesigntimeClass> cache = new Dictionary<string, DesigntimeClass>(101);
        /// <summary>
        /// Removes only entries whose class, or whose component type, has a source CodeType;
        /// compiled-only entries stay. Keys are collected first because removing from a Dictionary
        /// while enumerating it throws InvalidOperationException.
        /// </summary>
        public static void clearCache()
        {
            List<string> deletableKeys = new List<string>(cache.Count);
            foreach (string key in cache.Keys)
            {
                DesigntimeClass wClass = cache[key];
                if (wClass.del.getCodeType() != null || (wClass.del.getComponentType() != null && wClass.del.getComponentType().getCodeType() != null))
                {
                    deletableKeys.Add(key);
                }
            }
            foreach (string key in deletableKeys)
            {
                cache.Remove(key);
            }
        }

        /// <summary>
        /// A cache hit returns the same instance; a miss searches all code models, caches the
        /// result under the requested name, or throws an Exception whose message is the class name.
        /// </summary>
        public static global::Telerik.OpenAccess.Reflect.Class forName(string className, bool isPartialClassName)
        {
            DesigntimeClass result;
            if (cache.TryGetValue(className, out result))
            {
                return result;
            }

            CodeModel[] codeModels = CMWClass.getCodeModels();
            CMWClass impl = CMWClass.loadClass(className, codeModels, isPartialClassName, null);

            if (null != impl)
            {
                result = new DesigntimeClass(impl);
                cache[className] = result;
                return result;
            }
            throw new System.Exception(className);
        }

        /// <summary>
        /// Resolves by name through forName rather than wrapping cmClass directly, so the result
        /// wraps whatever class is cached or loaded under that name; an empty name throws.
        /// </summary>
        public static global::Telerik.OpenAccess.Reflect.Class FromCodeModelClass(CMWClass cmClass)
        {
            string className = cmClass.getName();
            if (className.Length == 0)
            {
                throw new System.Exception(className);
            }
            global::Telerik.OpenAccess.Reflect.Class convertedClass = forName(className, false);

            return convertedClass;
        }

        public object getWrapped()
        {
            return del;
        }


        public string getName()
        {
            return del.getName();
        }

        /// <summary>
        /// A null array becomes an empty one; each element must be a DesigntimeClass, or the cast
        /// throws InvalidCastException.
        /// </summary>
        internal static CMWClass[] convArray(global::Telerik.OpenAccess.Reflect.Class[] arguments)
        {
            CMWClass[] arg = null;
            if (arguments != null)
            {
                arg = new CMWClass[arguments.Length];
                for (int i = 0; i < arguments.Length; i++)
                    arg[i] = ((DesigntimeClass)arguments[i]).del;
            }
            else
            {
                arg = new CMWClass[0];
            }
            return arg;
        }

        /// <summary>
        /// If any element fails to resolve, the whole result is an empty array rather than a
        /// partial one.
        /// </summary>
        internal static global::Telerik.OpenAccess.Reflect.Class[] convArray(CMWClass[] arguments)
        {
            try
            {
                global::Telerik.OpenAccess.Reflect.Class[] args = null;
                if (arguments != null)
                {
                    args = new global::Telerik.OpenAccess.Reflect.Class[arguments.Length];
                    for (int i = 0; i < arguments.Length; i++)
                        args[i] = FromCodeModelClass(arguments[i]);
                }
                else
                {
                    args = new global::Telerik.OpenAccess.Reflect.Class[0];
                }

                return args;
            }
            catch (System.Exception)
            {
                return new global::Telerik.OpenAccess.Reflect.Class[0];
            }
        }

        public global::Telerik.OpenAccess.Reflect.Method getMethod(string name, global::Telerik.OpenAccess.Reflect.Class[] arguments)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Only a class with a compiled counterpart can be instantiated; getConstructor(null)
        /// requests the no-argument constructor, and a null result is reported with the class name.
        /// </summary>
        public object newInstance()
        {
            if (del.getClassBehind() != null)
            {
                global::Telerik.OpenAccess.Reflect.Constructor ctor = del.getClassBehind().getConstructor(null);
                if (null == ctor)
                {
                    throw new System.Exception("no no-args ctor found in " + del.getName());
                }
                return ctor.newInstance(new object[] { });
            }
            throw new System.Exception("Cannot instantiate a user defined class.");
        }

        public global::Telerik.OpenAccess.Reflect.Field getField(string name)
        {
            lock (this)
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Whatever del.getDeclaredField returns is wrapped, so the result is never null itself.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Field getDeclaredField(string name)
        {
            global::Telerik.OpenAccess.Reflect.Field ret;
            lock (this)
            {
                ret = new DesigntimeField(del.getDeclaredField(name));
            }
            return ret;
        }

        /// <summary>
        /// Null entries from del keep their index and stay null in the result, so the two arrays
        /// line up.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Field[] getFields()
        {
            global::Telerik.OpenAccess.Reflect.Field[] ret;
            lock (this)
            {
                CMWField[] fields = del.getFields();
                ret = new global::Telerik.OpenAccess.Reflect.Field[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i] != null)
                    {
                        ret[i] = new DesigntimeField(fields[i]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Unlike getFields, every entry is wrapped, including null ones.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Field[] getDeclaredFields()
        {
            global::Telerik.OpenAccess.Reflect.Field[] ret;
            lock (this)
            {
                CMWField[] flds = del.getDeclaredFields();
                ret = new global::Telerik.OpenAccess.Reflect.Field[flds.Length];
                for (int i = 0; i < flds.Length; i++)
                {
                    ret[i] = new DesigntimeField(flds[i]);
                }
            }
            return ret;
        }

        public object getClassLoader()
        {
            return null;
        }

        /// <summary>
        /// If any argument class fails to resolve, convArray gives an empty array, so the lookup
        /// runs with no parameter types.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Method getDeclaredMethod(string name, global::Telerik.OpenAccess.Reflect.Class[] arguments)
        {
            return new DesigntimeMethod(del.getDeclaredMethod(name, convArray(arguments)), this);
        }

        /// <summary>
        /// other must be a DesigntimeClass; any other Reflect.Class throws InvalidCastException.
        /// </summary>
        public bool isAssignableFrom(global::Telerik.OpenAccess.Reflect.Class other)
        {
            return del.isAssignableFrom(((DesigntimeClass)other).del);
        }

        /// <summary>
        /// A missing component type and a resolution failure both give null.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Class getComponentType()
        {
            global::Telerik.OpenAccess.Reflect.Class result;
            try
            {
                CMWClass compType = del.getComponentType();
                result = (compType == null) ? null : FromCodeModelClass(compType);
            }
            catch (System.Exception)
            {
                result = null;
            }
            return result;
        }

        public bool isInterface()
        {
            return del.isInterface();
        }

        public global::Telerik.OpenAccess.Reflect.Class[] getInterfaces()
        {
            throw new System.NotSupportedException();
        }

        public global::Telerik.OpenAccess.Reflect.Constructor getConstructor(global::Telerik.OpenAccess.Reflect.Class[] args)
        {
            return new DesigntimeConstructor(del.getConstructor(convArray(args)), this);
        }

        public global::Telerik.OpenAccess.Reflect.Constructor getDeclaredConstructor(global::Telerik.OpenAccess.Reflect.Class[] args)
        {
            return new DesigntimeConstructor(del.getDeclaredConstructor(convArray(args)), this);
        }

        /// <summary>
        /// A missing superclass and a failed lookup by name both give null.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Class getSuperclass()
        {
            global::Telerik.OpenAccess.Reflect.Class result;
            try
            {
                CMWClass type = del.getSuperclass();
                result = (type == null) ? null : FromCodeModelClass(type);
            }
            catch (System.Exception)
            {
                result = null;
            }
            return result;
        }

        public global::Telerik.OpenAccess.Reflect.Method[] getMethods()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Each method is wrapped with this adapter as its declaring class, keeping the same order.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Method[] getDeclaredMethods()
        {
            CMWMethod[] cmarr = del.getDeclaredMethods();
            global::Telerik.OpenAccess.Reflect.Method[] darr = new global::Telerik.OpenAccess.Reflect.Method[cmarr.Length];
            for (int i = 0; i < cmarr.Length; i++)
            {
                darr[i] = new DesigntimeMethod(cmarr[i], this);
            }
            return darr;
        }

        public bool isPrimitive()
        {
            return del.isPrimitive();
        }

        public bool isArray()
        {
            return del.isArray();
        }

        public bool isAbstract()
        {
            return del.isAbstract();
        }

        public bool isPublic()
        {
            return del.isPublic();
        }

        public int getModifiers()
        {
            return del.getModifiers();
        }

        public bool isInstance(object o)
        {
            throw new System.NotSupportedException();
        }

        public override string ToString()
        {
            return del.ToString();
        }

        /// <summary>
        /// Equality is by class name against either a DesigntimeClass or a CMWClass. If the wrapped
        /// name's hash no longer matches hc (for example, created as "A.B" and now reporting
        /// "A.C"), it throws instead of answering. Any other type gives false.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == this)
            {
                return true;
            }
            if (other != null)
            {
                var fn = del.getName();
                if (hc != fn.GetHashCode())
                {
                    throw new System.InvalidOperationException("Name of class " + del.getName() + " was changed, causing hash table problems.");
                }
                if (other is DesigntimeClass)
                {
                    return fn.Equals(((DesigntimeClass)other).getName());
                }
                if (other is CMWClass)
                {
                    return fn.Equals(((CMWClass)other).getName());
                }
            }
            return false;
        }

        /// <summary>
        /// Fixed at construction so the object stays findable as a hash key even if it is asked
        /// later.
        /// </summary>
        public override int GetHashCode()
        {
            return hc;
        }

        public System.Type ToType()
        {
            return del.ToType();
        }

        public bool IsDotNetCollection()
        {
            return del.IsDotNetCollection();
        }

        public bool IsDotNetDictionary()
        {
            return del.IsDotNetDictionary();
        }

        public bool IsDotNetOrderedCollection()
        {
            return del.IsDotNetOrderedCollection();
        }

        public bool IsStruct()
        {
            return del.IsStruct();
        }

        public Array newArrayInstance(int length)
        {
            return del.newArrayInstance(length);
        }
        public bool IsPersistentStruct()
        {
            throw new NotSupportedException();
        }

        public bool IsGenericType()
        {
            return del.IsGenericType();
        }

        /// <summary>
        /// Resolution errors are swallowed and return null, like getComponentType.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Class GetGenericTypeDefinition()
        {
            global::Telerik.OpenAccess.Reflect.Class result;
            try
            {
                CMWClass genericTypeDef = del.GetGenericTypeDefinition();
                result = (genericTypeDef == null) ? null : FromCodeModelClass(genericTypeDef);
            }
            catch (System.Exception)
            {
                result = null;
            }
            return result;
        }

        public bool isEnum()
        {
            return del.isEnum();
        }

        /// <summary>
        /// Resolution errors are swallowed and return null, like getComponentType.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Class GetUnderlyingType()
        {
            global::Telerik.OpenAccess.Reflect.Class result;
            try
            {
                CMWClass underlyingType = del.GetUnderlyingType();
                result = (underlyingType == null) ? null : FromCodeModelClass(underlyingType);
            }
            catch (System.Exception)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Reference identity only; instances from forName for the same key are the same object
        /// while the cache entry lives.
        /// </summary>
        public bool EqualsSameType(global::Telerik.OpenAccess.Reflect.Class other)
        {
            return (this == other);
        }
    }

    #endregion

    #region DesigntimeConstructor class

    /// <summary>
    /// Forwards to a CMWConstructor; the declaring class is stored as given and returned unchanged.
    /// </summary>
    public sealed class DesigntimeConstructor : global::Telerik.OpenAccess.Reflect.Constructor
    {
        private CMWConstructor del;
        private global::Telerik.OpenAccess.Reflect.Class declClass;

        internal DesigntimeConstructor(CMWConstructor del, global::Telerik.OpenAccess.Reflect.Class declClass)
        {
            this.del = del;
            this.declClass = declClass;
        }

        public global::Telerik.OpenAccess.Reflect.Class getDeclaringClass()
        {
            return this.declClass;
        }

        public int getModifiers()
        {
            return this.del.getModifiers();
        }

        public string getName()
        {
            return this.del.getName();
        }

        /// <summary>
        /// Parameter types go through convArray, so a resolution failure yields an empty array.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Class[] getParameterTypes()
        {
            return DesigntimeClass.convArray(this.del.getParameterTypes());
        }

        /// <summary>
        /// First step of argument unwrapping: DesigntimeClass becomes its CMWClass, which
        /// CMWConstructor.newInstance then turns into a System.Type. Example: the adapter for Order
        /// becomes its CMWClass, then typeof Order.
        /// </summary>
        public object newInstance(object[] args)
        {
            if (args != null)
            {
                object[] old_args = args;
                args = new object[old_args.Length];
                for (int i = 0; i < old_args.Length; ++i)
                {
                    if (old_args[i] is DesigntimeClass)
                        args[i] = ((DesigntimeClass)old_args[i]).del;
                    else
                        args[i] = old_args[i];
                }
            }

            return this.del.newInstance(args);
        }
    }

    #endregion

    #region DesigntimeField class

    /// <summary>
    /// Forwards to a CMWField; only the name, modifiers, getInt and getType reach the wrapped
    /// field.
    /// </summary>
    public sealed class DesigntimeField : global::Telerik.OpenAccess.Reflect.Field
    {
        internal CMWField del;
        
        public DesigntimeField(CMWField del)
        {
            this.del = del;
        }

        public object getWrapped()
        {
            return del;
        }

        public string getName()
        {
            return del.getName();
        }

        public long getLong(object obj)
        {
            throw new System.NotSupportedException();
        }

        public int getInt(object obj)
        {
            return del.getInt(obj);
        }

        public void set(object o1, object o2)
        {
            throw new System.NotSupportedException();
        }

        public object get(object o)
        {
            throw new System.NotSupportedException();
        }

        public int getModifiers()
        {
            return del.getModifiers();
        }

        /// <summary>
        /// For a compiled-form field del.getType() is null, and FromCodeModelClass then throws
        /// NullReferenceException; this is caught, so the result is null. Failed name lookups also
        /// return null.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Class getType()
        {
            global::Telerik.OpenAccess.Reflect.Class res = null;
            try
            {
                res = DesigntimeClass.FromCodeModelClass(del.getType());
            }
            catch (System.Exception)
            {
                res = null;
            }
            return res;
        }

        public global::Telerik.OpenAccess.Reflect.Class getDeclaringClass()
        {
            throw new System.NotSupportedException();
        }

        public override string ToString()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Compares the wrapped CMWField with the other field's wrapped object. CMWField does not
        /// override Equals, so this is reference equality of the wrapped objects.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other is global::Telerik.OpenAccess.Reflect.Field)
            {
                return del.Equals(((global::Telerik.OpenAccess.Reflect.Field)other).getWrapped());
            }

            return del.Equals(other);
        }

        public override int GetHashCode()
        {
            return del.GetHashCode();
        }

        /// <summary>
        /// Always true, whatever the wrapped field's modifiers say.
        /// </summary>
        public bool isPublic()
        {
            return true;
        }
    }

    #endregion

    #region DesigntimeMethod class

    /// <summary>
    /// Forwards to a CMWMethod, together with the declaring-class adapter supplied by
    /// DesigntimeClass.
    /// </summary>
    public sealed class DesigntimeMethod : global::Telerik.OpenAccess.Reflect.Method
    {
        private CMWMethod del;
        private global::Telerik.OpenAccess.Reflect.Class declClass;

        internal DesigntimeMethod(CMWMethod del, global::Telerik.OpenAccess.Reflect.Class declClass)
        {
            this.del = del;
            this.declClass = declClass;
        }

        public global::Telerik.OpenAccess.Reflect.Class getDeclaringClass()
        {
            return declClass;
        }

        public int getModifiers()
        {
            return this.del.getModifiers();
        }

        public string getName()
        {
            return this.del.getName();
        }

        public global::Telerik.OpenAccess.Reflect.Class[] getParameterTypes()
        {
            return DesigntimeClass.convArray(this.del.getParameterTypes());
        }

        /// <summary>
        /// The return type is resolved by name through forName; a lookup failure is rethrown as
        /// TypeLoadException with the original exception as the inner one.
        /// </summary>
        public global::Telerik.OpenAccess.Reflect.Class getReturnType()
        {
            if (del == null)
                throw new NullReferenceException("del");
            CMWClass retType = this.del.getReturnType();
            if (retType == null)
                throw new NullReferenceException("del.getReturnType()");

            try
            {
                return DesigntimeClass.forName(retType.getName(), false);
            }
            catch (System.Exception e)
            {
                throw new TypeLoadException("Unexpected classNotFound occurred : " + e.Message, e);
            }
        }

        /// <summary>
        /// DesigntimeClass arguments are swapped for their CMWClass in a new array, leaving the
        /// caller's array untouched, before CMWMethod.invoke runs.
        /// </summary>
        public object invoke(object obj, object[] args)
        {
            if (args != null)
            {
                object[] old_args = args;
                args = new object[old_args.Length];
                for (int i = 0; i < old_args.Length; ++i)
                {
                    if (old_args[i] is DesigntimeClass)
                        args[i] = ((DesigntimeClass)old_args[i]).del;
                    else
                        args[i] = old_args[i];
                }
            }

            return del.invoke(obj, args);
        }
    }

    #endregion
}
