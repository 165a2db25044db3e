/*
 * Turns code-model elements into C# source fragments: type names, access and inheritance
 * modifiers, boolean literals, parameter declaration lists, call argument lists and attribute
 * declarations. Type names go through LanguageHelper, using a shared map from CLR type names to C#
 * keywords and angle brackets around generic arguments. The parameter-list method renders each
 * parameter through the single-parameter overload. That overload renders the parameter's first
 * attribute through the attribute overload and puts its text directly in front of the parameter
 * type. The only state is the type map, built once in the static initializer and only read
 * afterwards.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration.CSharp
{
    /// <summary>
    /// Helper class for CSharp related functionality.
    /// </summary>
    public static class CSharpExtensions
    {
        /// <summary>
        /// Passed to LanguageHelper.GetCode as the delimiters around a generic argument, giving
        /// forms such as IList&lt;Order&gt; or System.Nullable&lt;System.TimeSpan&gt;.
        /// </summary>
        const string BracketOpen = "<";
        const string BracketClose = ">";

        /// <summary>
        /// Keys are CLR type names in both full form (System.Int32) and short form (Int32), so a
        /// lookup succeeds whichever form the code model stores; Guid and the open Nullable type
        /// appear only under their full names.
        /// </summary>
        static Dictionary<string, string> defaultTypePresentation = InitializeCSharpTypeMap();

        private static Dictionary<string, string> InitializeCSharpTypeMap()
        {
            // A collection initializer calls Add, which throws on a duplicate key, so a new entry
            // must not repeat an existing full or short name; such a clash would fail the static
            // initialization and make every member of this class unusable.
            return new Dictionary<string, string>()
            {
                { typeof(Nullable<>).FullName, "?" },
                { typeof(Int16).FullName, "short" },
                { typeof(Int32).FullName, "int" },
                { typeof(Int64).FullName, "long" },
                { typeof(System.UInt16).FullName, "ushort" },
                { typeof(System.UInt32).FullName, "uint" },
                { typeof(System.UInt64).FullName, "ulong" },
                { typeof(String).FullName, "string" },
                { typeof(Byte[]).FullName, "byte[]" },
                { typeof(Byte).FullName, "byte" },
                { typeof(SByte).FullName, "sbyte" },
                { typeof(DateTime).FullName, "DateTime" },
                { typeof(Decimal).FullName, "decimal" },
                { typeof(Double).FullName, "double" },
                { typeof(Single).FullName, "float" },
                { typeof(Boolean).FullName, "bool" },
                { typeof(Guid).FullName, "Guid" },
                { typeof(Int16).Name, "short" },
                { typeof(Int32).Name, "int" },
                { typeof(Int64).Name, "long" },
                { typeof(System.UInt16).Name, "ushort" },
                { typeof(System.UInt32).Name, "uint" },
                { typeof(System.UInt64).Name, "ulong" },
                { typeof(String).Name, "string" },
                { typeof(Byte[]).Name, "byte[]" },
                { typeof(Byte).Name, "byte" },
                { typeof(SByte).Name, "sbyte" },
                { typeof(DateTime).Name, "DateTime" },
                { typeof(Decimal).Name, "decimal" },
                { typeof(Double).Name, "double" },
                { typeof(Single).Name, "float" },
                { typeof(Boolean).Name, "bool" },
            };
        }

        /// <summary>
        /// Converts a type to the string that represents it in CSharp code.
        /// </summary>
        public static string ToTypeString<T>(this T codeType) where T : CodeTypeElement
        {
            // Example: a non-generic element whose Type is System.Int32 yields int, a nullable
            // generic over System.DateTime yields DateTime?, and an element with an unmapped Type
            // comes back unchanged.
            return LanguageHelper.GetCode(codeType, defaultTypePresentation, BracketOpen, BracketClose);
        }

        /// <summary>
        /// Gives the type name used for comparisons: like ToTypeString but without the ? suffix for
        /// nullables, and Object for collections and for nullables over types missing from the map.
        /// </summary>
        public static string GetComparerType<T>(this T codeType) where T : CodeTypeElement
        {
            return LanguageHelper.GetComparerType(codeType, defaultTypePresentation);
        }

        /// <summary>
        /// Converts a type access modifier to the string that represents it in CSharp code.
        /// </summary>
        public static string ToCode(this TypeAccessModifier accessModifier)
        {
            // Only Assembly maps to internal; Public and any other value fall back to public.
            switch (accessModifier)
            {
                case TypeAccessModifier.Assembly:
                    return "internal";
                case TypeAccessModifier.Public:
                default:
                    return "public";
            }
        }

        /// <summary>
        /// Converts a member access modifier to the string that represents it in CSharp code.
        /// </summary>
        public static string ToCode(this MemberAccessModifier accessModifier)
        {
            switch (accessModifier)
            {
                case MemberAccessModifier.Assembly:
                    return "internal";
                case MemberAccessModifier.Private:
                    return "private";
                case MemberAccessModifier.Family:
                    return "protected";
                case MemberAccessModifier.FamilyOrAssembly:
                    return "protected internal";
                // Any value not listed above, including Public, yields public.
                case MemberAccessModifier.Public:
                default:
                    return "public";
            }
        }

        /// <summary>
        /// Converts a member inherit modifier to the string that represents it in CSharp code.
        /// </summary>
        public static string ToCode(this MemberInheritanceModifier modifier)
        {
            // Each result starts with a space so it can be appended straight after the access
            // keyword, e.g. Public plus Override gives public override; Final yields a lone space,
            // and None or any unlisted value yields virtual.
            switch (modifier)
            {
                case MemberInheritanceModifier.Abstract:
                    return " abstract";
                case MemberInheritanceModifier.Final:
                    return " ";
                case MemberInheritanceModifier.Override:
                    return " override";
                case MemberInheritanceModifier.New:
                    return " new";
                case MemberInheritanceModifier.NewAbstract:
                    return " new abstract";
                case MemberInheritanceModifier.NewVirtual:
                    return " new virtual";
                case MemberInheritanceModifier.OverrideAbstract:
                    return " override abstract";
                case MemberInheritanceModifier.None: 
                default: 
                    return " virtual";
            }
        }

        /// <summary>
        /// Converts a member inherit modifier to the string that represents it in CSharp code.
        /// </summary>
        public static string ToCode(this TypeInheritanceModifier modifier)
        {
            // Unlike the member version, None and unlisted values return an empty string with no
            // leading space, so public plus None stays public while Final gives public sealed.
            switch (modifier)
            {
                case TypeInheritanceModifier.Abstract:
                    return " abstract";
                case TypeInheritanceModifier.Final:
                    return " sealed";
                    case TypeInheritanceModifier.None: default: return "";
            }
        }

        /// <summary>
        /// Converts a boolean to the string that represents it in CSharp code.
        /// </summary>
        public static string ToCode(this bool value)
        {
            // bool.ToString gives True or False, which is lowercased to the C# literals true and
            // false.
            return value.ToString().ToLower();
        }

        /// <summary>
        /// Converts a function to the string that represents the function parameters in CSharp code.
        /// </summary>
        public static string ToClrDeclarationString<T>(this IEnumerable<T> functionParameters, bool generateRefs = true) where T : CodeParameter
        {
            StringBuilder paramString = new StringBuilder();
            bool firstParam = true;
            // A separator is written before every parameter except the first, so an empty sequence
            // yields an empty string and a single parameter yields no comma.
            foreach (T p in functionParameters)
            {
                CodeParameter param = p as CodeParameter;

                if (!firstParam)
                {
                    paramString.Append(", ");
                }
                else
                {
                    firstParam = false;
                }

                // Each parameter is rendered by the single-parameter overload below, with
                // generateRefs passed through unchanged.
                paramString.Append(param.ToClrDeclarationString(generateRefs));
            }
            return paramString.ToString();
        }

        /// <summary>
        /// Converts a function to the string that represents the function execution in CSharp code.
        /// </summary>
        public static string ToExecutionString(this IEnumerable<CodeDomainMethodParameter> parameters, bool usePrefix = false, bool generateRefs = false)
        {
            StringBuilder paramString = new StringBuilder();
            bool firstParam = true;
            foreach (var param in parameters)
            {
                // Cursor parameters are skipped before the separator logic runs, so they leave no
                // stray comma; e.g. a, a cursor parameter, and c give a, c.
                if (param.IsCursor)
                {
                    continue;
                }

                if (!firstParam)
                {
                    paramString.Append(", ");
                }
                else
                {
                    firstParam = false;
                }

                // An out parameter is written with ref in the call when generateRefs is set; if
                // usePrefix is also set, the prefix goes between ref and the name.
                if (generateRefs && param.IsOutParameter)
                {
                    paramString.Append("ref ");
                }

                if (usePrefix)
                {
                    paramString.Append(param.ParameterPrefix);
                }
                
                paramString.Append(param.Name);
            }
            return paramString.ToString();
        }

        /// <summary>
        /// Converts a function to the string that represents the function parameters in CSharp code.
        /// </summary>
        /// <param name="parameter">The code parameter.</param>
        /// <param name="generateRefs">if set to <c>true</c> generate ref' and 'out' modifiers.</param>
        /// <returns>The string that represents the function parameters in CSharp code.</returns>
        public static string ToClrDeclarationString(this CodeParameter parameter, bool generateRefs = true)
        {
            // Type text comes from ToTypeString, so mapped CLR types become keywords such as int
            // or string.
            string paramType = parameter.ToTypeString();

            string attributeString = string.Empty;
            // Only the first attribute is rendered, and its text is placed directly before the
            // type with no space between, right after the closing bracket that ToCode writes.
            if (parameter.Attributes.Count > 0)
            {
                attributeString = parameter.Attributes[0].ToCode();                
            }

            if (generateRefs)
            {
                // Ref and Out prepend the matching keyword to the type; In and any other direction
                // leave the type unchanged.
                switch (parameter.Direction)
                {
                    case FieldDirection.Ref:
                        paramType = "ref " + paramType;
                        break;
                    case FieldDirection.Out:
                        paramType = "out " + paramType;
                        break;
                    default:
                        break;
                }
            }
            
            // Example: an Out parameter named count of type System.Int32 with no attributes gives
            // out int count.
            string signature = string.Format("{0}{1} {2}", attributeString, paramType, parameter.Name);
            return signature;
        }
        
        /// <summary>
        /// Converts a code attribute to a string that represents it in CSharp code.
        /// </summary>
        public static string ToCode(this CodeAttribute attribute)
        {
            // Builds [Name(...)] from two sources in order: first the declaration's arguments as
            // positional values, then the attribute's non-constructor parameters as Name = value
            // pairs.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            stringBuilder.Append(attribute.Name);
            stringBuilder.Append("(");
            CodeAttributeDeclaration declarator = attribute.Declaration;
            CodePrimitiveExpression declaratorValue = null;
            for (int i = 0; i < declarator.Arguments.Count; i++)
            {
                // An argument contributes text only when its value is a CodePrimitiveExpression,
                // and that text is taken from the attribute parameter with the same name, not from
                // the expression itself.
                declaratorValue = declarator.Arguments[i].Value as CodePrimitiveExpression;
                if (declaratorValue != null)
                {
                    string paramValue = GetParameterValue(attribute, declarator.Arguments[i]);
                    stringBuilder.Append(paramValue);
                }

                // Comma placement in this loop is based on the count of attribute.Parameters, not
                // on the number of declaration arguments.
                if (i < attribute.Parameters.Count - 1) 
                {
                    stringBuilder.Append(", ");
                }
            }

            // Named arguments come from the parameters that are not CodeConstructorParameter, in
            // their original order.
            IList<CodeParameter> nonConstructorParams = GetNonConstructorParameters(attribute);
            CodeParameter par = null;
            for (int i = 0; i < nonConstructorParams.Count; i++)
            {
                par = nonConstructorParams[i];
                if (!(par is CodeConstructorParameter))
                {
                    string name = par.Name;
                    string value = par.Value;
                    // The value is inserted verbatim, with no quoting or escaping added here; e.g.
                    // a parameter Length with Value 50 gives Length = 50.
                    string nameValuePair = name + " = " + value;
                    stringBuilder.Append(nameValuePair);                    
                }

                if (i < nonConstructorParams.Count - 1)
                {
                    stringBuilder.Append(", ");
                }
            }

            stringBuilder.Append(")]");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Matches by exact, case-sensitive name and returns the first match's Value; an argument
        /// with no matching parameter yields an empty string, which leaves an empty slot in the
        /// output.
        /// </summary>
        private static string GetParameterValue(CodeAttribute attribute, CodeAttributeArgument codeAttributeArgument)
        {
            foreach (var codeParameter in attribute.Parameters)
            {
                if (codeParameter.Name == codeAttributeArgument.Name)
                {
                    return codeParameter.Value;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns only the non constructor parameters from code attribute
        /// </summary>
        /// <param name="attribute">The attribute instance</param>
        /// <returns>IList of code parameters</returns>
        private static IList<CodeParameter> GetNonConstructorParameters(CodeAttribute attribute) 
        {
            var nonCtorParams = new List<CodeParameter>();
            for (int i = 0; i < attribute.Parameters.Count; i++)
            {
                // The type test is done at run time, so subclasses of CodeConstructorParameter are
                // excluded as well.
                if (!(attribute.Parameters[i] is CodeConstructorParameter))
                {
                    nonCtorParams.Add(attribute.Parameters[i]);
                }
            }

            return nonCtorParams;                
        }
    }
}
