namespace Telerik.OpenAccess.CodeGeneration
{
    #region Using

    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Text;
#if OPENACCESS
    using Telerik.OpenAccess.Metadata;
    using Telerik.Data.Dsl;
#else
    using Telerik.OpenAccess.Metadata;
    using Telerik.Data.Dsl;
#endif
	using Microsoft.CSharp;
	using Microsoft.VisualBasic;
    using System.Globalization;

    #endregion Using

    public class LanguageContext
    {
        // we define constants for the supported languages
        public const string VbNetLanguage = "VisualBasic";
        public const string CSharpLanguage = "CSharp";

        private CodeDomProvider provider;
        private bool isVbProvider;
        private bool isCSharpProvider;
        private StringBuilder codeBuffer;
        private StringWriter writer;
        private CodeGeneratorOptions options;

        internal string SelectedLanguage;
        #region CodeDoms management

        List<CodeDom> codeDocuments;
        public List<CodeDom> CodeDocuments 
        {
            get 
            {
                if (this.codeDocuments == null)
                {
                    this.codeDocuments = new List<CodeDom>();
                }
                return this.codeDocuments; 
            }
        }

        CodeDom defaultDocument;
        public CodeDom DefaultDocument 
        {
            get 
            {
                if ((defaultDocument == null) && (this.codeDocuments.Count > 0))
                {
                    return this.codeDocuments[0];
                }
                return this.defaultDocument; 
            }
        }

        public void SetDefaultDocument(CodeDom defaultDocument)
        {
            if (defaultDocument == null)
            {
                return;
            }

            this.defaultDocument = defaultDocument;
            if (!codeDocuments.Contains(this.defaultDocument))
            {
                codeDocuments.Add(this.defaultDocument);
            }
        }
        #endregion


        public CodeDomProvider Provider 
        {
            get 
            {
                return this.provider; 
            }
        }

        public StringWriter Writer 
        {
            get { return this.writer; }
            set { this.writer = value; }
        }
        
        public static LanguageContext CreateVbContext()
        {
            return CreateContext(VbNetLanguage);
        }

        public static LanguageContext CreateCSharpContext()
        {
            return CreateContext(CSharpLanguage);
        }

        public static LanguageContext CreateContext(string language)
        {
            CodeDomProvider provider;
            LanguageContext context;

            provider = System.CodeDom.Compiler.CodeDomProvider.CreateProvider(language);
            context = new LanguageContext(provider) { SelectedLanguage = language };
            return context;
        }

        internal LanguageContext(CodeDomProvider provider)
        {
            this.provider = provider;
            if (this.provider.GetType() == typeof(CSharpCodeProvider))
            {
                isCSharpProvider = true;
            }

            if (this.provider.GetType() == typeof(VBCodeProvider))
            {
                isVbProvider = true;
            }

            if (!(isCSharpProvider || isVbProvider))
            {
                throw new ArgumentException(string.Format("Invalid parameter of type {0} used: the language is not supported.", this.provider.GetType()), "provider");
            }

            codeBuffer = new StringBuilder();
            this.writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture);

            this.options = GetCompilerOptions();

            this.codeDocuments = new List<CodeDom>();
        }

        public CodeDom CreateCodeDom()
        {
            return new CodeDom(this);
        }

        public void AddCodeDom(CodeDom dom)
        {
            this.codeDocuments.Add(dom);
        }
        public void RemoveCodeDom(CodeDom dom)
        {
            this.codeDocuments.Remove(dom);
        }

        internal CodeGeneratorOptions GetCompilerOptions()
        {
            var options = new System.CodeDom.Compiler.CodeGeneratorOptions();

            options.BlankLinesBetweenMembers = true;

            //Property: IndentString
            // Gets or sets the indentation string.
            options.IndentString = "    ";
            
            //Property: VerbatimOrder
            // Gets or sets a value indicating whether to generate the members in order. 
            // If true, the generator generates the code members in the same position 
            // as they occur in the System.CodeDom.CodeNamespace.Types member container. 
            // If false, the generator can generate code members in an order that is most effective.
            options.VerbatimOrder = true;

            // BracingStyle
            // C = a brace for each type, method, and statement block.
            options.BracingStyle = "C";

            return options;
        }

        #region Wrappers

        public virtual void GenerateCodeFromExpression(CodeExpression expression, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromExpression(expression, writer, options);
        }
        public virtual void GenerateCodeFromExpression(CodeExpression expression) 
        {
            provider.GenerateCodeFromExpression(expression, this.writer, this.options);
        }
        public virtual void GenerateCodeFromExpression(CodeExpression expression, StringWriter writer)
        {
            provider.GenerateCodeFromExpression(expression, writer, this.options);
        }

        public virtual void GenerateCodeFromStatement(CodeStatement statement, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromStatement(statement, writer, options);
        }
        public virtual void GenerateCodeFromStatement(CodeStatement statement)
        {
            provider.GenerateCodeFromStatement(statement, this.writer, this.options);
        }
        public virtual void GenerateCodeFromStatement(CodeStatement statement, StringWriter writer)
        {
            provider.GenerateCodeFromStatement(statement, writer, this.options);
        }

        public virtual void GenerateCodeFromNamespace(System.CodeDom.CodeNamespace codeNamespace, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromNamespace(codeNamespace, writer, options);
        }
        public virtual void GenerateCodeFromNamespace(System.CodeDom.CodeNamespace codeNamespace)
        {
            provider.GenerateCodeFromNamespace(codeNamespace, this.writer, this.options);
        }
        public virtual void GenerateCodeFromNamespace(System.CodeDom.CodeNamespace codeNamespace, StringWriter writer)
        {
            provider.GenerateCodeFromNamespace(codeNamespace, writer, this.options);
        }

        public virtual void GenerateCodeFromCompileUnit(CodeCompileUnit compileUnit, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromCompileUnit(compileUnit, writer, options);
        }
        public virtual void GenerateCodeFromCompileUnit(CodeCompileUnit compileUnit)
        {
            provider.GenerateCodeFromCompileUnit(compileUnit, this.writer, this.options);
        }
        public virtual void GenerateCodeFromCompileUnit(CodeCompileUnit compileUnit, StringWriter writer)
        {
            provider.GenerateCodeFromCompileUnit(compileUnit, writer, this.options);
        }

        public virtual void GenerateCodeFromType(CodeTypeDeclaration codeType, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromType(codeType, writer, options);
        }
        public virtual void GenerateCodeFromType(CodeTypeDeclaration codeType)
        {
            provider.GenerateCodeFromType(codeType, this.writer, this.options);
        }
        public virtual void GenerateCodeFromType(CodeTypeDeclaration codeType, StringWriter writer)
        {
            provider.GenerateCodeFromType(codeType, writer, this.options);
        }

        public virtual void GenerateCodeFromMember(CodeTypeMember member, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromMember(member, writer, options);
        }
        public virtual void GenerateCodeFromMember(CodeTypeMember member)
        {
            provider.GenerateCodeFromMember(member, this.writer, this.options);
        }
        public virtual void GenerateCodeFromMember(CodeTypeMember member, StringWriter writer)
        {
            provider.GenerateCodeFromMember(member, writer, this.options);
        }
        #endregion

        
        /// <summary>
        /// The code type gives indications about required modifiers for inheritance.
        /// It produces the string that corresponds to the required modifiers.
        /// Final default for CSharp is sealed. VB uses NotInheritable.
        /// </summary>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public string GetClassInheritanceModifier(TypeInheritanceModifier modifier)
        {
            if (isCSharpProvider)
            {
                switch (modifier)
                {
                    case TypeInheritanceModifier.Abstract:
                        return " abstract";
                    case TypeInheritanceModifier.Final:
                        return " sealed";
                    case TypeInheritanceModifier.None:
                    default:         
                        return "";
                }
            }
            else if (isVbProvider)
            {
                switch (modifier)
                {
                    case TypeInheritanceModifier.Abstract:
                        return " MustInherit";
                    case TypeInheritanceModifier.Final:
                        return " NotInheritable";
                    case TypeInheritanceModifier.None:
                    default:         
                        return "";
                }
            }
            return "";
        }

        /// <summary>
        /// The code type gives indications about required modifiers for access (scope).
        /// It produces the string that corresponds to the required modifiers.
        /// Assembly produces internal (Friend in VB), Public gives Public.
        /// Default is Public.
        /// </summary>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public string GetClassAccessModifier(TypeAccessModifier modifier)
        {
            if (isCSharpProvider)
            {
                switch (modifier)
                {
	                case TypeAccessModifier.Assembly:
                        return " internal";
			        case TypeAccessModifier.Public:
                    default:
                        return " public";
                }
            }
            else if (isVbProvider)
            {
                switch (modifier)
                {
                    case TypeAccessModifier.Assembly:
                        return " Friend";
                    case TypeAccessModifier.Public:
                    default:
                        return " Public";
                }
            }
            return "";
        }

        /// <summary>
        /// The code type gives indications about required modifiers for inheritance.
        /// It produces the string that corresponds to the required modifiers.
        /// VB syntax used is MustOverride. Default is Overridable.
        /// </summary>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public string GetMemberInheritanceModifier(MemberInheritanceModifier modifier)
        {
            if (isCSharpProvider)
            {
                switch (modifier)
                {
			        case MemberInheritanceModifier.Abstract:
			    		return " abstract";
		            case MemberInheritanceModifier.Final:
			    		return " ";
	                case MemberInheritanceModifier.None:
                    default:
			    		return " virtual";
                }
            }
            else if (isVbProvider)
            {
                switch (modifier)
                {
                    case MemberInheritanceModifier.Abstract:
                        return " MustOverride";
                    case MemberInheritanceModifier.Final:
                        return " ";
                    case MemberInheritanceModifier.None:
                    default:
                        return " Overridable";
                }
            }
            return " ";
        }

        public string GetMemberAccessModifier(MemberAccessModifier modifier)
        {
            if (isCSharpProvider)
            {
                switch (modifier)
                {
			        case MemberAccessModifier.Assembly:
			    		return "internal";
		            case MemberAccessModifier.Private:
			    		return "private";
	                case MemberAccessModifier.Family:
			    		return "protected";
                    case MemberAccessModifier.FamilyOrAssembly:
                        return "protected internal";
                    case MemberAccessModifier.Public:
                    default:
			    		return "public";
                }
            }
            else if (isVbProvider)
            {
                switch (modifier)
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

            return " ";
        }

        public static T ParseEnum<T>(string value, T defaultValue) where T : struct
        {
            try
            {
                return (T)Enum.Parse(typeof(T), value);
            }
            catch 
            {
                return defaultValue;
            }
            
        }
        
        /// <summary>
        /// Returns a string with the base class and all implemented interfaces in the language required format.
        /// </summary>
        /// <param name="codeClass"></param>
        /// <returns></returns>
        public string GetImplementedTypes(CodeClass codeClass)
        {
            string response = String.Empty;

            if (codeClass.BaseClass != null)
            {
                if (isCSharpProvider)
                {
                    response += " : " + codeClass.BaseClass.Name;
                }
                else if (isVbProvider)
                {
                    response += " Inherits " + codeClass.BaseClass.Name;
                }
            }

            if (codeClass.Implements.Count() > 0)
            {
                if (codeClass.BaseClass != null)
                {
                    if (isCSharpProvider)
                    {
                        response += ",";
                    }
                    else if (isVbProvider)
                    {
                        response += " Implements";
                    }
                }
                else
                {
                    if (isCSharpProvider)
                    {
                        response += " :";
                    }
                    else if (isVbProvider)
                    {
                        response += " Implements";
                    }
                }

                codeClass.Implements.ForEach(
                    @interface =>
                    {
                        response += " " + @interface.Name + ",";
                    }
                );

                response = response.Substring(0, response.Length - 1);
            }

            return response;
        }
        
        /// <summary>
        /// Returns a string with all implemented interface in the language required format.
        /// </summary>
        /// <param name="codeInterface"></param>
        /// <returns></returns>
        public string GetImplementedInterfaces(CodeInterface codeInterface)
        {
            string response = String.Empty;

            if (codeInterface.Implements.Count() > 0)
            {
                if (isCSharpProvider)
                {
                    response += " :";
                }
                else if (isVbProvider)
                {
                    response += " Implements";
                }

                codeInterface.Implements.ForEach(
                    @interface =>
                    {
                        response += " " + @interface.Name + ",";
                    }
                );

                response = response.Substring(0, response.Length - 1);
            }

            return response;
        }

        /// <summary>
        /// Returns indications about the method signature for the argument function, in the language suported.
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public string GetInterfaceOperationSignature(CodeFunction function)
        {
            return ExtractSignature(GetOperationSignature(function));
        }

        /// <summary>
        /// Returns indications about the method signature for the argument function, in the language suported.
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public string GetOperationSignature(CodeFunction function)
        {
            var buf = new StringBuilder();

            using (StringWriter writer = new StringWriter(buf, CultureInfo.InvariantCulture))
            {
                function.GetFullSignature(writer);
            }

            return buf.ToString();

        }

        /// <summary>
        /// Returns indications about the method signature for the argument function, in the language suported.
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public string GetPartialOperationSignature(CodeFunction function)
        {
            return ExtractSignature(GetOperationSignature(function));
        }

        /// <summary>
        /// Returns indications about the method signature for the argument function, in the language suported.
        /// </summary>
        /// <param name="codeBufferTemp"></param>
        /// <returns></returns>
        private string ExtractSignature(string codeBufferTemp)
        {
            string[] response;
            if (isCSharpProvider)
            {
                response = codeBufferTemp.Split(new string[] { "{" }, StringSplitOptions.RemoveEmptyEntries);
                if (response.Length > 0)
                {
                    return response[0];
                }
            }
            else if (isVbProvider)
            {
                response = codeBufferTemp.Split(new string[] { "End" }, StringSplitOptions.RemoveEmptyEntries);
                if (response.Length > 0)
                {
                    return response[0];
                }
            }

            return String.Empty;
        }

        public static string GetOperationParameters(IEnumerable<CodeParameter> parameters)
        {
            var buf = new StringBuilder();
            if (parameters.Count() == 0)
            {
                return "()";
            }

            string response = @"(";
            using (
                StringWriter writer = new StringWriter(buf, CultureInfo.InvariantCulture))
            {
                foreach (CodeParameter parameter in parameters)
                {
                    parameter.GetFullSignature(writer);
                    writer.Write(", ");
                }

                response += buf.ToString(0, buf.Length - 2);
            }

            response += ")";
            return response;
        }

        internal string GetClassReservedWordString()
        {
            if (isCSharpProvider)
            {
	    		return "class";
            }
            else if (isVbProvider)
            {
	    		return "Class";
            }
            return String.Empty;
        }

        internal string GetPartialReservedWordString()
        {
            if (isCSharpProvider)
            {
	    		return "partial";
            }
            else if (isVbProvider)
            {
	    		return "Partial";
            }
            return String.Empty;
        }

		internal string GetInterfaceReservedWordString()
        {
            if (isCSharpProvider)
            {
	    		return "interface";
            }
            else if (isVbProvider)
            {
	    		return "Interface";
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns the type name to be used in code, for the received string.
        /// When a different .NET language provider is available, this must be modified accordingly.
        /// </summary>
        /// <param name="type">String that specifies the type name to be resolved in the language.</param>
        /// <returns></returns>
        internal string ResolvedTypeString(string type)
        {
            return type;
        }

        public string GetIncompatibleModifiersErrorMessage(CodeProperty property, ModelSettings modelSettings, string defaultExtension, string rlinqFilePath)
        {
            var properties = property.UserData;
            var namespaceName = string.Empty;
            if (properties.Contains("NamespaceName"))
            {
                namespaceName = properties["NamespaceName"].ToString();
            }

            var className = string.Empty;
            if (properties.Contains("ClassName"))
            {
                className = properties["ClassName"].ToString();
            }

            var fullClassName = className;
            if (!string.IsNullOrEmpty(namespaceName))
            {
                fullClassName = string.Format("{0}.{1}", namespaceName, fullClassName);
            }

            var fileName = string.Format("{0}{1}", className, defaultExtension);
            var message = "Invalid settings for property '{0}' of class '{1}' generated in file '{2}'.";
			
			CodeGenerationSettings generationSettings = modelSettings.CodeGenerationSettings;
            if (generationSettings != null && !generationSettings.GenerateMultipleFiles)
            {
                var fileExtension = string.Format(".{0}", this.provider.FileExtension);
                fileName = Path.GetFileName(rlinqFilePath);
                fileName = fileName.Replace(Path.GetExtension(fileName), fileExtension);
            }

            return string.Format(message, property.Name, fullClassName, fileName);
        }

        public string GetIncompatibleModifiersErrorMessage(CodeProperty property, string rlinqFilePath)
        {
            var properties = property.UserData;
            var namespaceName = string.Empty;
            if (properties.Contains("NamespaceName"))
            {
                namespaceName = properties["NamespaceName"].ToString();
            }

            var className = string.Empty;
            if (properties.Contains("ClassName"))
            {
                className = properties["ClassName"].ToString();
            }

            var fullClassName = className;
            if (!string.IsNullOrEmpty(namespaceName))
            {
                fullClassName = string.Format("{0}.{1}", namespaceName, fullClassName);
            }

            var message = "Invalid access modifiers (inheritance and scope) for property '{0}' of class '{1}' generated. Please check property definition in your domain model, file '{2}'.";
            return string.Format(message, property.Name, fullClassName, rlinqFilePath);
        }

        public string GetPropertyErrorMessageForIncompatibleModifiers(string propertyName, string firstModifier, string secondModifier)
        {
            string messageTemplate = "property '{0}' cannot be '{1}' and '{2}' at the same time.";
            return string.Format(messageTemplate, propertyName, firstModifier, secondModifier);
        }

        public class GenericConverter
        {
            public static T Parse<T>(string sourceValue) where T : IConvertible
            {
                T result = (T)Convert.ChangeType(sourceValue, typeof(T));

                return result;
            }

            public static T Parse<T>(string sourceValue, IFormatProvider provider) where T : IConvertible
            {
                T result = (T)Convert.ChangeType(sourceValue, typeof(T), provider);

                return result;
            }

            public static T ChangeType<T>(object value)
            {
                return (T)ChangeType(typeof(T), value);
            }

            public static object ChangeType(Type type, object value)
            {
                var converter = System.ComponentModel.TypeDescriptor.GetConverter(type);

                if (converter != null)
                    return converter.ConvertFrom(value);

                return null;
            }

            public static void RegisterTypeConverter(Type type, Type typeConverter)
            {
                System.ComponentModel.TypeDescriptor.AddAttributes(type, new Attribute[] { new System.ComponentModel.TypeConverterAttribute(typeConverter) });
		}
        }
    }
}
