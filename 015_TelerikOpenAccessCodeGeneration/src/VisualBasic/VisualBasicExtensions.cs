/*
 * Turns code-model elements into Visual Basic source fragments: type names, access and inheritance
 * modifiers, boolean literals, parameter declaration lists, call argument lists and attribute
 * declarations. It has the same structure as the C# helpers and sends type names through
 * LanguageHelper with a map to Visual Basic type keywords and the (Of ...) form for generic
 * arguments. Parameter declarations use the name As type order with ByVal or ByRef. Attributes are
 * written in angle brackets with := for named arguments. The only state is the type map, built
 * once in the static initializer and only read afterwards.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration.VisualBasic
{
    /// <summary>
    /// Helper class for Visual Basic related functionality.
    /// </summary>
    public static class VisualBasicExtensions
    {
        /// <summary>
        /// Wraps generic arguments as in IList(Of Order) or System.Nullable(Of System.TimeSpan);
        /// the opening text already includes the space after Of.
        /// </summary>
        const string BracketOpen = "(Of ";
        const string BracketClose = ")";

        /// <summary>
        /// Keys mirror the C# map, with both full and short CLR names; DateTime maps to Date and
        /// Byte[] maps to Byte(), and Guid is keyed only by its full name.
        /// </summary>
        static Dictionary<string, string> defaultTypePresentation = InitializeVisualBasicTypeMap();
        
        private static Dictionary<string, string> InitializeVisualBasicTypeMap()
        {
            // Add throws on a duplicate key, so a repeated full or short name would fail the
            // static initialization and make every member of this class unusable.
            return new Dictionary<string, string>()
            {
                { typeof(Nullable<>).FullName, "?"},
                { typeof(Int16).FullName, "Short" },
                { typeof(Int32).FullName, "Integer" },
                { typeof(Int64).FullName, "Long" },
                { typeof(System.UInt16).FullName, "UShort" },
                { typeof(System.UInt32).FullName, "UInteger" },
                { typeof(System.UInt64).FullName, "ULong" },
                { typeof(String).FullName, "String" },
                { typeof(Byte[]).FullName, "Byte()" },
                { typeof(Byte).FullName, "Byte" },
                { typeof(SByte).FullName, "SByte" },
                { typeof(DateTime).FullName, "Date" },
                { typeof(Decimal).FullName, "Decimal" },
                { typeof(Double).FullName, "Double" },
                { typeof(Single).FullName, "Single" },
                { typeof(Boolean).FullName, "Boolean" },
                { typeof(Guid).FullName, "Guid" },
                { typeof(Int16).Name, "Short" },
                { typeof(Int32).Name, "Integer" },
                { typeof(Int64).Name, "Long" },
                { typeof(System.UInt16).Name, "UShort" },
                { typeof(System.UInt32).Name, "UInteger" },
                { typeof(System.UInt64).Name, "ULong" },
                { typeof(String).Name, "String" },
                { typeof(Byte[]).Name, "Byte()" },
                { typeof(Byte).Name, "Byte" },
                { typeof(SByte).Name, "SByte" },
                { typeof(DateTime).Name, "Date" },
                { typeof(Decimal).Name, "Decimal" },
                { typeof(Double).Name, "Double" },
                { typeof(Single).Name, "Single" },
                { typeof(Boolean).Name, "Boolean" },
            };
        }

        /// <summary>
        /// Converts a type to the string that represents it in Visual Basic code.
        /// </summary>
        public static string ToTypeString<T>(this T codeType) where T : CodeTypeElement
        {
            // Example: System.Int32 yields Integer, a nullable over System.DateTime yields Date?,
            // and an unmapped name comes back unchanged.
            return LanguageHelper.GetCode(codeType, defaultTypePresentation, BracketOpen, BracketClose);
        }

        /// <summary>
        /// Gives the type name used for comparisons: the mapped name without the ? suffix for
        /// nullables, and Object for collections or for nullables over unmapped types.
        /// </summary>
        public static string GetComparerType<T>(this T codeType) where T : CodeTypeElement
        {
            return LanguageHelper.GetComparerType(codeType, defaultTypePresentation);
        }

        /// <summary>
        /// Converts a type access modifier to the string that represents it in Visual Basic code.
        /// </summary>
        public static string ToCode(this TypeAccessModifier accessModifier)
        {
            // Only Assembly maps to Friend; every other value, listed or not, yields Public.
            switch (accessModifier)
            {
                case TypeAccessModifier.Assembly:
                    return "Friend";
                case TypeAccessModifier.Public:
                default:
                    return "Public";
            }
        }

        /// <summary>
        /// Converts a member access modifier to the string that represents it in Visual Basic code.
        /// </summary>
        public static string ToCode(this MemberAccessModifier accessModifier)
        {
            switch (accessModifier)
            {
                case MemberAccessModifier.Assembly:
                    return "Friend";
                case MemberAccessModifier.Private:
                    return "Private";
                case MemberAccessModifier.Family:
                    return "Protected";
                case MemberAccessModifier.FamilyOrAssembly:
                    return "Protected Friend";
                case MemberAccessModifier.Public:
                default:
                    return "Public";
            }
        }

        /// <summary>
        /// Converts a member inherit modifier to the string that represents it in Visual Basic code.
        /// </summary>
        public static string ToCode(this MemberInheritanceModifier modifier)
        {
            // Each result starts with a space so it can be appended after the access keyword, e.g.
            // Public plus Override gives Public Overrides; Final gives a lone space, and None or
            // unlisted values give Overridable.
            switch (modifier)
            {
                case MemberInheritanceModifier.Abstract:
                    return " MustOverride";
                case MemberInheritanceModifier.Final:
                    return " ";
                case MemberInheritanceModifier.Override:
                    return " Overrides";
                case MemberInheritanceModifier.New:
                    return " Shadows";
                case MemberInheritanceModifier.NewAbstract:
                    return " Shadows MustOverride";
                case MemberInheritanceModifier.NewVirtual:
                    return " Shadows Overridable";
                case MemberInheritanceModifier.OverrideAbstract:
                    return " Overrides MustOverride";
                case MemberInheritanceModifier.None: 
                default: 
                    return " Overridable";
            }
        }

        /// <summary>
        /// Converts a member inherit modifier to the string that represents it in Visual Basic code.
        /// </summary>
        public static string ToCode(this TypeInheritanceModifier modifier)
        {
            // None and unlisted values give an empty string with no leading space; Final gives
            // NotInheritable and Abstract gives MustInherit, both with a leading space.
            switch (modifier)
            {
                case TypeInheritanceModifier.Abstract:
                    return " MustInherit";
                case TypeInheritanceModifier.Final:
                    return " NotInheritable";
                case TypeInheritanceModifier.None: default: return "";
            }
        }
        
        /// <summary>
        /// Converts a boolean to the string that represents it in Visual Basic code.
        /// </summary>
        public static string ToCode(this bool value)
        {
            // Lowercases bool.ToString, giving true or false.
            return value.ToString().ToLower();
        }
        
        /// <summary>
        /// Converts a function to the string that represents the function parameters in Visual Basic code.
        /// </summary>
        public static string ToClrDeclarationString<T>(this IEnumerable<T> functionParameters, bool generateRefs = true) where T : CodeParameter
        {
            StringBuilder paramString = new StringBuilder();
            bool firstParam = true;
            // A separator goes before every parameter except the first, so an empty sequence
            // yields an empty string.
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

                paramString.Append(param.ToClrDeclarationString(generateRefs));
            }
            return paramString.ToString();
        }


        /// <summary>
        /// Converts a function to the string that represents the function execution in Visaul Basic code.
        /// </summary>
        public static string ToExecutionString(this IEnumerable<CodeDomainMethodParameter> parameters, bool usePrefix = false, bool generateRefs = false)
        {
            StringBuilder paramString = new StringBuilder();
            bool firstParam = true;
            foreach (var param in parameters)
            {
                // Cursor parameters are skipped before the separator is written, so they leave no
                // extra comma; e.g. a, a cursor parameter, and c give a, c.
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

                // The prefix, when requested, is written directly before the name with nothing
                // between them, and no by-reference marker is added to any argument.
                if (usePrefix)
                {
                    paramString.Append(param.ParameterPrefix);
                }

                paramString.Append(param.Name);
            }
            return paramString.ToString();
        }

        /// <summary>
        /// Converts a function to the string that represents the function parameters in Visual Basic code.
        /// </summary>
        /// <param name="parameter">The code parameter.</param>
        /// <param name="generateRefs">if set to <c>true</c> generate 'ByRef' and 'ByVal' modifiers.</param>
        /// <returns>The string that represents the function parameters in Visual Basic code.</returns>
        public static string ToClrDeclarationString(this CodeParameter parameter, bool generateRefs = true)
        {
            string paramType = parameter.ToTypeString();
            // ByVal is the default and is written even when generateRefs is false; only with
            // generateRefs set do Out and Ref switch to ByRef, since Visual Basic has a single
            // by-reference form.
            string byModifier = "ByVal ";
            string attributeString = string.Empty;
            // Only the first attribute is rendered, and it is placed directly before the ByVal or
            // ByRef keyword with no space between.
            if (parameter.Attributes.Count > 0)
            {
                attributeString = parameter.Attributes[0].ToCode();
            }

            if (generateRefs)
            {
                switch (parameter.Direction)
                {
                    case FieldDirection.Out:
                    case FieldDirection.Ref:
                        byModifier = "ByRef ";
                        break;
                }
            }

            // Example: a Ref parameter named count of type System.Int32 with no attributes gives
            // ByRef count As Integer.
            string signature = string.Format("{0}{1}{2} As {3}", attributeString, byModifier, parameter.Name, paramType);
            return signature;
        }

        /// <summary>
        /// Converts a code attribute to a string that represents it in Visual Basic code.
        /// </summary>
        public static string ToCode(this CodeAttribute attribute)
        {
            // Builds <Name(...)> from positional values taken from the declaration's arguments,
            // followed by Name := value pairs for the non-constructor parameters.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<");
            stringBuilder.Append(attribute.Name);
            stringBuilder.Append("(");
            CodeAttributeDeclaration declarator = attribute.Declaration;
            CodePrimitiveExpression declaratorValue = null;  

            for (int i = 0; i < declarator.Arguments.Count; i++)
            {
                // An argument contributes text only when its value is a CodePrimitiveExpression,
                // and that text is looked up by name among the attribute's parameters.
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
            var nonConstructorParams = GetNonConstructorParameters(attribute);
            CodeParameter par = null;
            for (int i = 0; i < nonConstructorParams.Count; i++)
            {
                par = nonConstructorParams[i];
                if (!(par is CodeConstructorParameter))
                {
                    string name = par.Name;
                    string value = par.Value; 
                    // The value is inserted verbatim with no quoting added, so a parameter Length
                    // with Value 50 gives Length := 50.
                    string nameValuePair = name + " := " + value;
                    stringBuilder.Append(nameValuePair);
                }

                if (i < nonConstructorParams.Count - 1)
                {
                    stringBuilder.Append(", ");
                }
            }

            stringBuilder.Append(")>");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Matches by exact, case-sensitive name and returns the first match's Value; with no match
        /// the result is an empty string, which leaves an empty slot in the output.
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
                // excluded too.
                if (!(attribute.Parameters[i] is CodeConstructorParameter))
                {
                    nonCtorParams.Add(attribute.Parameters[i]);
                }
            }

            return nonCtorParams;
        }
    }
}
