/*
 * Loads text template files for service generation and fills in their placeholders. A template is
 * taken from the engine's custom template folder when that file exists, otherwise from the default
 * DSW or DTO root combined with a language subfolder, and a missing default template throws. The
 * loaded text then has its $...$ tokens replaced with assembly locations and include file paths.
 * Each include path also prefers a same-named file in the custom includes folder. Only C# and
 * Visual Basic are accepted; every other language throws.
 */
using System;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.ExceptionHandling;

namespace Telerik.OpenAccess.DSW
{
	public static class ServiceGenerationEngineExtensions
	{
		public static string GetDtoTemplateContent(this IServiceGenerationEngine engine, string templateFileName, Telerik.OpenAccess.Extensibility.Contracts.Language language)
		{
			// Differs from GetTemplateContent only in falling back to the DTO templates root
			// instead of the DSW root.
			return GetTemplateContent(engine, templateFileName, language, engine.DtoTemplatesRootFolder);
		}

		public static string GetTemplateContent(this IServiceGenerationEngine engine, string templateFileName, Telerik.OpenAccess.Extensibility.Contracts.Language language)
		{
			return GetTemplateContent(engine, templateFileName, language, engine.DswTemplatesRootFolder);
		}
		
		private static string GetTemplateContent(IServiceGenerationEngine engine, string templateFileName, Telerik.OpenAccess.Extensibility.Contracts.Language language, string templateRootPath)
		{
			// Try load the template from the custom template folder.
			string templatePath = PathUtility.Instance.Combine(engine.CustomTemplatesRootFolder, templateFileName);
			if (!PathUtility.Instance.ExistsFile(templatePath))
			{
				// Since custom template is not overrided try load the template from the default template folder.
				string defaultTemplateRootPath = GetTemplateRootPath(engine, language, templateRootPath);
				templatePath = PathUtility.Instance.Combine(defaultTemplateRootPath, templateFileName);
				// Only the default path is checked; the custom path was already confirmed to
				// exist.
				CheckPath(templatePath);
			}

			string templateContent = PathUtility.Instance.GetFileContentString(templatePath);
			// The language still matters for a custom template, because the include paths are
			// resolved per language and an unsupported language throws there.
			return ReplaceTokens(engine, language, templateContent);
		}

		private static string ReplaceTokens(IServiceGenerationEngine engine, Telerik.OpenAccess.Extensibility.Contracts.Language language, string content)
		{
			// Empty or null content returns an empty string without resolving any paths.
			if (string.IsNullOrEmpty(content))
			{
				return string.Empty;
			}

			string dtoLanguageTemplateRootPath = GetTemplateRootPath(engine, language, engine.DtoTemplatesRootFolder);
			string dswLanguageTemplateRootPath = GetTemplateRootPath(engine, language, engine.DswTemplatesRootFolder);

			string dtoIncludesPath = GetIncludesPath(dtoLanguageTemplateRootPath);
			string dswIncludesPath = GetIncludesPath(dswLanguageTemplateRootPath);

			// The first two includes come from the DTO language folder and the other three from
			// the DSW language folder; each may be overridden from the custom includes folder.
			string generalIncludeFilePath = GetActualIncludePath(TextTemplateIncludeFileNames.General, dtoIncludesPath, engine);
			string specificIncludeFilePath = GetActualIncludePath(TextTemplateIncludeFileNames.Specific, dtoIncludesPath, engine);
			string generalDswIncludeFilePath = GetActualIncludePath(TextTemplateIncludeFileNames.GeneralDsw, dswIncludesPath, engine);
			string generalRestIncludeFilePath = GetActualIncludePath(TextTemplateIncludeFileNames.GeneralRest, dswIncludesPath, engine);
			string serviceStackIncludeFilePath = GetActualIncludePath(TextTemplateIncludeFileNames.GeneralServiceStack, dswIncludesPath, engine);

			// The four assembly tokens become file locations of loaded assemblies, so templates
			// can reference them by path; a token missing from the template is left as it is.
			content = content.Replace("$TextTemplatingHostAssembly$", typeof(Telerik.OpenAccess.CodeGeneration.CodeClass).Assembly.Location)
																							.Replace("$DswAssembly$", typeof(Entity).Assembly.Location)
																							.Replace("$CodeGenerationAssembly$", typeof(Telerik.OpenAccess.CodeGeneration.CSharp.CSharpExtensions).Assembly.Location)
																							.Replace("$OpenAccessAssembly$", typeof(Telerik.OpenAccess.Metadata.MetaPersistentType).Assembly.Location)
																							.Replace("$GeneralIncludeFilePath$", generalIncludeFilePath)
																							.Replace("$SpecificIncludeFilePath$", specificIncludeFilePath)
																							.Replace("$GeneralDswIncludeFilePath$", generalDswIncludeFilePath)
																							.Replace("$GeneralRestIncludeFilePath$", generalRestIncludeFilePath)
																							.Replace("$ServiceStackIncludeFilePath$", serviceStackIncludeFilePath);

			return content;
		}

		/// <summary>
		/// With the custom root R, an existing file R/Includes-folder/name wins; otherwise the name
		/// is joined to the given includes path, whether or not that file exists.
		/// </summary>
		private static string GetActualIncludePath(string templateName, string includesPath, IServiceGenerationEngine engine)
		{
			string customIncludesPath = GetIncludesPath(engine.CustomTemplatesRootFolder);
			string customIncludeFilePath = PathUtility.Instance.Combine(customIncludesPath, templateName);
			if (PathUtility.Instance.ExistsFile(customIncludeFilePath))
			{
				return customIncludeFilePath;
			}
			else
			{
				return PathUtility.Instance.Combine(includesPath, templateName);
			}
		}

		private static void CheckPath(string templatePath)
		{
			if (!PathUtility.Instance.ExistsFile(templatePath))
			{
				throw new InvalidOperationException(string.Format(ExceptionMessages.TemplatePathDoesNotExists, templatePath));
			}
		}

		private static string GetIncludesPath(string templateRootPath)
		{
			return PathUtility.Instance.Combine(templateRootPath, TextTemplateIncludeRootFolders.Includes);
		}

		#region Helper Methods

		/// <summary>
		/// The root path is returned with the language folder appended, for example the DSW root
		/// plus the C# folder for Language.CSharp, while Language.Unknown reaches the default
		/// branch and throws.
		/// </summary>
		internal static string GetTemplateRootPath(IServiceGenerationEngine engine, Telerik.OpenAccess.Extensibility.Contracts.Language language, string templatesRootPath)
		{
			switch (language)
			{
				case Telerik.OpenAccess.Extensibility.Contracts.Language.CSharp:
					templatesRootPath = PathUtility.Instance.Combine(templatesRootPath, LanguageTextTemplatesRootFolders.CSharp);
					break;
				case Telerik.OpenAccess.Extensibility.Contracts.Language.VisualBasic:
					templatesRootPath = PathUtility.Instance.Combine(templatesRootPath, LanguageTextTemplatesRootFolders.VisualBasic);
					break;
				default:
					throw new InvalidOperationException(string.Format(ExceptionMessages.TemplateGenerationNotSupported, language.ToString()));
			}

			return templatesRootPath;
		} 
		#endregion
	}
}
