/*
 * Parses one custom-attribute declaration typed as text, in C# square brackets or VB angle
 * brackets, into a MetaCustomAttribute holding a namespace, a name and a parameter list.
 * ParseAttribute(string) resets state through InitializeParser and then runs the parameterless
 * ParseAttribute. That method strips the brackets, splits the type from its arguments at the first
 * '(' and splits the type at its last dot. It then passes the argument text through
 * GetKeyValuePairs, ParseAttributeParameters and SetDummyNamesForNamelessConstructorPrameters.
 * Results and the first error are left in the public properties rather than returned, and
 * ParsedAttribute is set only when IsDataValid is still true at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using System.CodeDom.Compiler;
using System.CodeDom;
using Microsoft.CSharp;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    class AttributeParser
    {
        /// <summary>
        /// Each non-empty parameter name is checked against both providers, so it must be a legal
        /// identifier in C# and in Visual Basic.
        /// </summary>
        CodeDomProvider providerCSharp = CodeDomProvider.CreateProvider("CSharp");
        CodeDomProvider providerVB = CodeDomProvider.CreateProvider("VisualBasic");

        /// <summary>
        /// ':' marks a named constructor argument such as "count: 5", and '=' marks a property
        /// assignment such as "Name = 1".
        /// </summary>
        static char CONSTRUCTOR_PARAMETERS_SEPARATOR = ':';
        static char PROPERTY_PARAMETERS_SEPARATOR = '=';

        public MetaCustomAttribute ParsedAttribute { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsDataValid { get; set; }
        /// <summary>
        /// Stays null until a '(' is found past the first character. It remains true only when the
        /// closing-bracket check below then fails, and it becomes false once that check passes.
        /// </summary>
        public bool? ExpectsParameters { get; set; }
        string attributeText;

        public const string ERRORMESSAGE_EMPTY_TEXTBOX = "Parse Error: attribute text is empty.";
        public const string ERRORMESSAGE_NOBRACKETS = "Parse Error: attribute text does not contain opening or closing bracket(s).";
        public const string ERRORMESSAGE_INVALID_PARAMETERNAME = "Parse Error: some of the attributes parameters was incorrect.";
        public const string ERRORMESSAGE_EMPTY_PARAMETER = "Parse Error: all parameters should have values.";

        /// <summary>
        /// Setting this alone keeps IsDataValid, ErrorMessage and ParsedAttribute from the previous
        /// run, so call InitializeParser before a new parse.
        /// </summary>
        public string AttributeText
        {
            get
            {
                return this.attributeText;
            }

            set
            {
                this.attributeText = value;
            }
        }

        public void ParseAttribute(string attributeText)
        {
            this.InitializeParser(attributeText);
            this.ParseAttribute();
        }

        /// <summary>
        /// Must run before the parameterless ParseAttribute. ParseParameters does nothing while
        /// IsDataValid is false, so a stale false from an earlier failure would silently drop every
        /// parameter.
        /// </summary>
        public void InitializeParser(string attributeText)
        {
            this.attributeText = attributeText;
            this.IsDataValid = true;
            this.ErrorMessage = string.Empty;
            this.ParsedAttribute = null;
            ExpectsParameters = null;
        }

        public void ParseAttribute()
        {
            // Whitespace-only text is rejected here, before any trimming.
            if (string.IsNullOrEmpty(this.attributeText) || string.IsNullOrWhiteSpace(this.attributeText))
            {
                this.ErrorMessage = ERRORMESSAGE_EMPTY_TEXTBOX;
                this.IsDataValid = false;
                return;
            }

            string text = this.AttributeText.Trim();
            // For "[Obsolete(\"x\")]" these trims leave "Obsolete(\"x\")". The final ')' is kept
            // so the EndsWith check below can see it.
            text = text.TrimStart(new char[] { '<', '[', ' ' });
            text = text.TrimEnd(new char[] { '>', ']', ' ' });

            int parenIndex = text.IndexOf('(');

            if (parenIndex > 0)
            {
                this.ExpectsParameters = true;
            }

            // Needs both a '(' and a ')' as the last character. Even an attribute without
            // arguments must be written as "Name()".
            if (parenIndex < 0 || (!text.EndsWith(")")))
            {
                this.ErrorMessage = ERRORMESSAGE_NOBRACKETS;
                this.IsDataValid = false;
                return;
            }
            this.ExpectsParameters = false;

            // For "System.ComponentModel.Description(\"a\")", typeToken is
            // "System.ComponentModel.Description" and the parameter text is "\"a\")" until
            // TrimLast removes the closing ')'.
            string typeToken = text.Substring(0, parenIndex).Trim();
            string attributeParametersToken = text.Substring(parenIndex + 1, text.Length - (parenIndex + 1));

            attributeParametersToken = TrimLast(attributeParametersToken);

            string attributeNamespace = string.Empty;
            string attributeName = string.Empty;

            this.ParseType(typeToken, out attributeNamespace, out attributeName);

            IList<MetaCustomAttributeParameter> parsedParameters = this.ParseParameters(attributeParametersToken.Trim());

            if (this.IsDataValid)
            {
                this.ParsedAttribute = new MetaCustomAttribute
                {
                    Name = attributeName,
                    Namespace = attributeNamespace,
                    Parameters = parsedParameters
                };
            }
        }

        string TrimLast(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return string.Empty;
            }
            return token.Substring(0, token.Length - 1);
        }

        /// <summary>
        /// Splits at the last dot, so "A.B.Name" gives namespace "A.B" and name "Name". With no
        /// dot, the namespace is empty.
        /// </summary>
        void ParseType(string typeToken, out string attributeNamespace, out string attributeName)
        {
            int dotIndex = typeToken.LastIndexOf('.');

            attributeNamespace = string.Empty;
            attributeName = string.Empty;

            if (dotIndex < 0)
            {
                attributeNamespace = string.Empty;
                attributeName = typeToken;
                return;
            }

            attributeNamespace = typeToken.Substring(0, dotIndex);
            attributeName = typeToken.Substring(dotIndex + 1); 
        }

        IList<MetaCustomAttributeParameter> ParseParameters(string attributeParametersToken)
        {
            if (this.IsDataValid)
            {
                IList<string> parameterTokens = GetKeyValuePairs(attributeParametersToken);
                var parsedParameters = this.ParseAttributeParameters(parameterTokens);
                SetDummyNamesForNamelessConstructorPrameters(parsedParameters);
                return parsedParameters;
            }

            return new List<MetaCustomAttributeParameter>();
        }

        /// <summary>
        /// Splits on commas that are outside double quotes. Each '"' toggles the in-quote flag. For
        /// "\"a, b\", Name = 1", the comma inside the quotes is skipped, which yields "\"a, b\""
        /// and "Name = 1".
        /// </summary>
        IList<string> GetKeyValuePairs(string paramters)
        {
            bool isInMetaTags = false;
            List<string> keyValuePairs = new List<string>();
            int start = 0;
            int counter = 0;

            for (int i = 0; i < paramters.Length; i++)
            {
                var character = paramters[i];

                if ((char)character == ',' && !isInMetaTags)
                {
                    var keyValuePair = paramters.Substring(start, counter - start);
                    keyValuePairs.Add(keyValuePair.Trim(new char[] { ' ', ',' }));
                    // The next segment starts at this comma, which is why each segment has ' ' and
                    // ',' trimmed from its ends.
                    start = i;
                    counter = i;
                }
                else if ((char)character == '"')
                {
                    if (isInMetaTags == true)
                        isInMetaTags = false;
                    else
                        isInMetaTags = true;
                }
                counter++;
            }
            // Empty input adds nothing, so an attribute written as "Name()" gets an empty
            // parameter list. Doubled commas produce an empty segment, which ValidateValue later
            // rejects.
            if (start < paramters.Length)
            {
                var lastKeyValuePair = paramters.Substring(start).TrimStart(new char[] { ' ', ',' });
                var trimmedKeyValuePair = lastKeyValuePair.TrimEnd(new char[] { ' ' });
                keyValuePairs.Add(trimmedKeyValuePair);
            }
            return keyValuePairs;
        }

        /// <summary>
        /// Stops at the first bad parameter and returns only those parsed so far. Because
        /// IsDataValid is now false, ParseAttribute does not build ParsedAttribute from them.
        /// </summary>
        IList<MetaCustomAttributeParameter> ParseAttributeParameters(IList<string> keyValuePairs)
        {
            List<MetaCustomAttributeParameter> parsedParameters = new List<MetaCustomAttributeParameter>();

            foreach (string nameAndValue in keyValuePairs)
            {
                string name = string.Empty;
                string value = string.Empty;
                bool isConstructorParameter = false;
                this.ParseParameterToken(nameAndValue, out name, out value, out isConstructorParameter);

                bool validationResult = ValidateParameterName(name);

                if (!validationResult)
                {
                    this.ErrorMessage = ERRORMESSAGE_INVALID_PARAMETERNAME + " Caused by: " + name;
                    this.IsDataValid = false;
                    break;
                }

                if (!this.ValidateValue(value))
                {
                    this.IsDataValid = false;
                    this.ErrorMessage = ERRORMESSAGE_EMPTY_PARAMETER;
                    break;
                }

                var parsedParameter = new MetaCustomAttributeParameter
                {
                    Name = name,
                    Value = value,
                    IsConstructorParameter = isConstructorParameter
                };

                parsedParameters.Add(parsedParameter);
            }

            return parsedParameters;
        }

        void ParseParameterToken(string parameterNameAndValue, out string name, out string value, out bool isConstructorParameter)
        {
            // A token wrapped in quotes is treated as a plain string value, so any '=' or ':'
            // inside it is not used as a separator.
            bool metatag = parameterNameAndValue.StartsWith("\"") && parameterNameAndValue.EndsWith("\"");
            isConstructorParameter = false;
            name = string.Empty;
            value = string.Empty;
            int index = parameterNameAndValue.IndexOf(PROPERTY_PARAMETERS_SEPARATOR);

            // With no '=' to split on, the token is a constructor argument. It is named if it
            // contains ':' and otherwise positional.
            if (index == -1 || (index != -1 && metatag != false))
            {
                index = parameterNameAndValue.IndexOf(CONSTRUCTOR_PARAMETERS_SEPARATOR);
                isConstructorParameter = true;
            }

            // Positional argument or quoted string: the whole token becomes the value and the name
            // stays empty.
            if (index == -1 || (index != -1 && metatag != false))//if parameter is constructor parameter or Value
            {
                name = string.Empty;
                value = parameterNameAndValue;
                return;
            }

       
            // An '=' that belongs to "==", "!=", ">=" or "<=" is part of an expression, so the
            // whole token is kept as a positional constructor value. For example, "x == y" stays
            // whole.
            if ((index+1 <parameterNameAndValue.Length && parameterNameAndValue[index] == '=' && parameterNameAndValue[index + 1] == '=')
                || ((index - 1 >= 0) && parameterNameAndValue[index - 1] == '!' && parameterNameAndValue[index] == '=')
                || ((index - 1 >= 0) && parameterNameAndValue[index - 1] == '>' && parameterNameAndValue[index] == '=')
                || ((index - 1 >= 0) && parameterNameAndValue[index - 1] == '<' && parameterNameAndValue[index] == '='))
            {
                name = string.Empty;
                value = parameterNameAndValue;
                isConstructorParameter = true;
                return;
            }

            // For "Name = 1", the name is "Name" and the value is "1". A ':' split produces a
            // named constructor argument instead.
            name = parameterNameAndValue.Substring(0, index).Trim();
            value = parameterNameAndValue.Substring(index + 1).Trim();
        }

        bool ValidateParameterName(string name)
        {
            // Positional arguments have an empty name at this point, so they pass here and are
            // named later.
            if (name.Equals(string.Empty))
            {
                return true;
            }

            bool isValid = this.providerCSharp.IsValidIdentifier(name) && this.providerVB.IsValidIdentifier(name);

            return isValid;
        }

        void SetDummyNamesForNamelessConstructorPrameters(IList<MetaCustomAttributeParameter> parsedParameters)
        {
            // Only constructor parameters with empty names are renamed, numbered in order. For
            // "(\"a\", Name = 1, 5)", the parameters become PositionalParameter0 = "\"a\"" and
            // PositionalParameter1 = "5", while Name keeps its own name.
            List<MetaCustomAttributeParameter> nameLessConstructorParameters = parsedParameters.Where(x => (x.IsConstructorParameter == true) && (string.IsNullOrEmpty(x.Name))).ToList();
            for (int i = 0; i < nameLessConstructorParameters.Count; i++)
            {
                nameLessConstructorParameters[i].Name = "PositionalParameter" + i;
            }
        }

        bool ValidateValue(string value)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                return false;
            }
            return true;
        }

    }
}
