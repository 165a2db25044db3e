/*
 * Rewrites an existing object scope provider class from a C# or VB template, so that it gets its
 * database with metadata from the generated context class. The constructor splits the class's full
 * name into name and namespace, and for VB projects it shortens the context name. Update then
 * fills the template tokens and overwrites the file. The project language is read from
 * UpdateContext.UpdatedProject, so that must be set before the item is built.
 */
using System;
using System.IO;
using System.Text;

using EnvDTE;
using EnvDTE80;

using Telerik.VS.Data.Design.CommonHelpers;

using Telerik.OpenAccess.Converters.Common;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
	internal class ObjectScopeProviderItem : UpdateItem
	{
		/// <summary>
		/// Placeholders in the template text; every occurrence of each one is replaced in Update.
		/// </summary>
		private const string ContextNameToken = "%CONTEXTNAME%";
		private const string NameToken = "%NAME%";
		private const string NamespaceToken = "%NAMESPACE%";
		private const string ConnectionIdToken = "%CONNECTIONID%";

		private readonly string connectionStringId;
		private readonly string contextName;
		private string name;
		private string nameSpace;

		public ObjectScopeProviderItem(string fullNameOfClass, string fullPath, string connectionStringId, string contextName, UpdateContext context)
			: base(context, fullPath)
		{
			this.connectionStringId = connectionStringId;
			this.contextName = GetValidContextName(contextName, context);

			InitializeNameAndNamespace(fullNameOfClass);
		}

		/// <summary>
		/// In a VB project a leading root namespace is cut off the context name: with root
		/// namespace Shop, "Shop.Data.EntitiesModel" becomes "Data.EntitiesModel". Other languages,
		/// and names not starting with the root namespace and a dot, keep the full name.
		/// </summary>
		private string GetValidContextName(string contextName, UpdateContext updateContext)
		{
			if (IsVbNetProject(updateContext.UpdatedProject.Project))
			{
				string rootNamespace = DteHelper2.GetProjectRootNamespace(updateContext.UpdatedProject.Project);
				if (!String.IsNullOrEmpty(rootNamespace) && contextName.StartsWith(rootNamespace + "."))
				{
					contextName = contextName.Substring(rootNamespace.Length + 1);
				}

			}
			return contextName;
		}

		/// <summary>
		/// Gives false for a null project, a missing code model or an empty language. Otherwise it
		/// does a case-insensitive match against the identifier that GetObjectScopeProviderTemplate
		/// also maps to the VB template.
		/// </summary>
		private bool IsVbNetProject(Project activeProject)
		{
			if (activeProject == null)
			{
				return false;
			}

			CodeModel codeModel = activeProject.CodeModel;
			if (codeModel == null)
			{
				return false;
			}

			string language = codeModel.Language;
			if (String.IsNullOrEmpty(language))
			{
				return false;
			}

			int result = string.Compare(language, "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}", true);
			return (result == 0);
		}

		/// <summary>
		/// Splits at the last dot: "Shop.Data.ScopeProvider" gives name ScopeProvider and namespace
		/// Shop.Data. With no dot, or with empty input, both stay null.
		/// </summary>
		private void InitializeNameAndNamespace(string fullNameOfClass)
		{
			if (String.IsNullOrEmpty(fullNameOfClass))
			{
				return;
			}

			int dotIndex = fullNameOfClass.LastIndexOf('.');

			if (dotIndex > -1)
			{
				this.name = fullNameOfClass.Substring(dotIndex + 1);
				this.nameSpace = fullNameOfClass.Substring(0, dotIndex);
			}
		}

		public override void Update()
		{
			string template = GetObjectScopeProviderTemplate();

			// A null name or namespace makes Replace remove that token instead of filling it.
			template = template.Replace(ContextNameToken, contextName);
			template = template.Replace(NameToken, name);
			template = template.Replace(NamespaceToken, nameSpace);
			template = template.Replace(ConnectionIdToken, connectionStringId);

			StreamWriter writer = null;

			try
			{
				// Overwrites the whole file because append is false. Only
				// UnauthorizedAccessException is caught and logged; other write errors propagate
				// after the finally block closes the writer.
				writer = new StreamWriter(FullPath, false);
				writer.Write(template);
				LogEvent(EventType.Info, FullPath, String.Format("Editing the {0} class", FileName));
			}
			catch (UnauthorizedAccessException ex)
			{
				LogEvent(EventType.Error, FullPath, ex.Message);
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
					writer.Dispose();
				}
			}
			base.Update();
		}

		protected override string GetDescription()
		{
			StringBuilder description = new StringBuilder(base.GetDescription());
			string text = string.Format("\n\n- The implementation of the {0} class will be changed. The database instance used\n" +
				" for getting a new IObjectScope instance will be initialized with a MetadataContainer obtained from the {1} context class\n", name, contextName);

			description.Append(text);

			return description.ToString();
		}

		/// <summary>
		/// Exact string match on the project language identifier; a language matching neither
		/// identifier throws InvalidOperationException.
		/// </summary>
		private string GetObjectScopeProviderTemplate()
		{
			if (UpdateContext.UpdatedProject.ProjectLanguage == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}")
			{
				return Telerik.VS.Data.Design.Properties.Resources.ObjectScopeProviderTemplateCS;
			}
			else if (UpdateContext.UpdatedProject.ProjectLanguage == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}")
			{
				return Telerik.VS.Data.Design.Properties.Resources.ObjectScopeProviderTemplateVB;
			}

			throw new InvalidOperationException("Unknown project language.");
		}

	}
}
