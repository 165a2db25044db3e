// Stands in for the data-access runtime's reflection wrappers (Java-style Class and Field interfaces, their
// wrappers TypeClass and TypeField, Method, Constructor, Modifier) over .NET reflection.
using System;
using System.Reflection;

namespace Telerik.OpenAccess.Reflect
{
    public class Modifier
    {
        public const int PUBLIC = 1;
        public const int PRIVATE = 2;
        public const int PROTECTED = 4;
        public const int STATIC = 8;
        public const int FINAL = 16;
        public const int ABSTRACT = 1024;
        public const int INTERFACE = 512;

        public static bool isStatic(int modifiers)
        {
            return (modifiers & STATIC) != 0;
        }

        public static bool isFinal(int modifiers)
        {
            return (modifiers & FINAL) != 0;
        }
    }

    public interface Class
    {
        Type ToType();

        string getName();

        Class getSuperclass();

        Class getComponentType();

        Class GetGenericTypeDefinition();

        bool isAssignableFrom(Class other);

        bool isArray();

        bool isInterface();

        bool isEnum();

        bool isPrimitive();

        bool IsStruct();

        int getModifiers();

        Field[] getFields();

        Field[] getDeclaredFields();

        Method[] getDeclaredMethods();

        Method getDeclaredMethod(string name, Class[] parameterTypes);

        Constructor getConstructor(Class[] parameterTypes);

        object newInstance();
    }

    public interface Field
    {
        object getWrapped();

        string getName();

        Class getType();

        int getModifiers();

        object get(object target);
    }

    /// <summary>A Class over a runtime type.</summary>
    public class TypeClass : Class
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        private readonly Type type;

        public TypeClass(Type type)
        {
            this.type = type;
        }

        public Class getComponentType()
        {
            Type element = this.type.GetElementType();
            return element == null ? null : new TypeClass(element);
        }

        /// <summary>The declared method with that name and those parameter types, or null.</summary>
        public Method getDeclaredMethod(string name, Class[] parameterTypes)
        {
            Type[] types = parameterTypes == null ? Type.EmptyTypes : Array.ConvertAll(parameterTypes, c => c.ToType());
            MethodInfo method = this.type.GetMethod(name, All, null, types, null);
            return method == null ? null : new Method(method);
        }

        public Type ToType()
        {
            return this.type;
        }

        public string getName()
        {
            return this.type.FullName;
        }

        public Class getSuperclass()
        {
            return this.type.BaseType == null ? null : new TypeClass(this.type.BaseType);
        }

        public bool isAssignableFrom(Class other)
        {
            return other != null && this.type.IsAssignableFrom(other.ToType());
        }

        public bool isArray()
        {
            return this.type.IsArray;
        }

        public bool isInterface()
        {
            return this.type.IsInterface;
        }

        public bool isEnum()
        {
            return this.type.IsEnum;
        }

        public bool isPrimitive()
        {
            return this.type.IsPrimitive;
        }

        public bool IsStruct()
        {
            return this.type.IsValueType && !this.type.IsPrimitive && !this.type.IsEnum;
        }

        public Class GetGenericTypeDefinition()
        {
            return this.type.IsGenericType ? new TypeClass(this.type.GetGenericTypeDefinition()) : this;
        }

        public int getModifiers()
        {
            int modifiers = this.type.IsPublic || this.type.IsNestedPublic ? Modifier.PUBLIC : 0;
            if (this.type.IsAbstract && this.type.IsSealed)
            {
                modifiers |= Modifier.STATIC;
            }
            else if (this.type.IsSealed)
            {
                modifiers |= Modifier.FINAL;
            }
            else if (this.type.IsAbstract)
            {
                modifiers |= Modifier.ABSTRACT;
            }
            return this.type.IsInterface ? modifiers | Modifier.INTERFACE : modifiers;
        }

        public Field[] getFields()
        {
            return Array.ConvertAll(this.type.GetFields(All), f => new TypeField(f));
        }

        public Field[] getDeclaredFields()
        {
            return this.getFields();
        }

        public Method[] getDeclaredMethods()
        {
            return Array.ConvertAll(this.type.GetMethods(All), m => new Method(m));
        }

        public Constructor getConstructor(Class[] parameterTypes)
        {
            Type[] types = parameterTypes == null ? Type.EmptyTypes : Array.ConvertAll(parameterTypes, c => c.ToType());
            ConstructorInfo ctor = this.type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, types, null);
            return ctor == null ? null : new Constructor(ctor);
        }

        public object newInstance()
        {
            return Activator.CreateInstance(this.type, true);
        }

        public override bool Equals(object obj)
        {
            TypeClass other = obj as TypeClass;
            return other != null && other.type == this.type;
        }

        public override int GetHashCode()
        {
            return this.type.GetHashCode();
        }

        public override string ToString()
        {
            return this.getName();
        }
    }

    /// <summary>A Field over a runtime field.</summary>
    public class TypeField : Field
    {
        private readonly FieldInfo field;

        public TypeField(FieldInfo field)
        {
            this.field = field;
        }

        public object getWrapped()
        {
            return this.field;
        }

        public string getName()
        {
            return this.field.Name;
        }

        public Class getType()
        {
            return new TypeClass(this.field.FieldType);
        }

        public int getModifiers()
        {
            int modifiers = this.field.IsPublic ? Modifier.PUBLIC : this.field.IsPrivate ? Modifier.PRIVATE : Modifier.PROTECTED;
            if (this.field.IsStatic)
            {
                modifiers |= Modifier.STATIC;
            }
            if (this.field.IsInitOnly || this.field.IsLiteral)
            {
                modifiers |= Modifier.FINAL;
            }
            return modifiers;
        }

        public object get(object target)
        {
            return this.field.GetValue(target);
        }
    }

    public class Method
    {
        private readonly MethodInfo method;

        public Method(MethodInfo method)
        {
            this.method = method;
        }

        protected Method()
        {
        }

        public string getName()
        {
            return this.method.Name;
        }

        public Class[] getParameterTypes()
        {
            return Array.ConvertAll(this.method.GetParameters(), p => new TypeClass(p.ParameterType));
        }

        public int getModifiers()
        {
            int modifiers = this.method.IsPublic ? Modifier.PUBLIC : this.method.IsPrivate ? Modifier.PRIVATE : Modifier.PROTECTED;
            if (this.method.IsStatic)
            {
                modifiers |= Modifier.STATIC;
            }
            if (this.method.IsFinal)
            {
                modifiers |= Modifier.FINAL;
            }
            return modifiers;
        }

        public object invoke(object target, object[] args)
        {
            return this.method.Invoke(target, args);
        }
    }

    public class Constructor
    {
        private readonly ConstructorInfo ctor;

        public Constructor(ConstructorInfo ctor)
        {
            this.ctor = ctor;
        }

        protected Constructor()
        {
        }

        public object newInstance(object[] args)
        {
            return this.ctor.Invoke(args);
        }
    }
}
