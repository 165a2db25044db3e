/*
 * Keeps a web page's Register and Assembly directives in step with its WebPageFileModel.
 * DoLoadModels scans the page text with DirectiveRegex, splits each match's attribute text into
 * key/value pairs and builds one RegisterDirective or AssemblyDirective per match. DoSaveModels
 * runs only for a model-driven file that has a model; it finds the model directives whose text the
 * page lacks and inserts them as one block after the page's first directive.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
	/// <summary>
	/// Reads the Register and Assembly directives of a web page (.aspx, .ascx, .master) into its
	/// <see cref="WebPageFileModel"/> and writes the directives the page lacks back to it.
	/// </summary>
	public class VsWebPageFileModelsManager : VsProjectFileModelsManager
	{
		/// <summary>
		/// Case-insensitive; the \b after the name keeps words such as "RegisterX" from matching,
		/// and the attributes group runs up to the next '%'.
		/// </summary>
		private static readonly Regex DirectiveRegex = new Regex(@"<%@\s*(?<name>Register|Assembly)\b(?<attributes>[^%]*)%>", RegexOptions.IgnoreCase);
		/// <summary>
		/// Only double-quoted values are captured; a key with a single-quoted or bare value is not
		/// read.
		/// </summary>
		private static readonly Regex AttributeRegex = new Regex(@"(?<key>\w+)\s*=\s*""(?<value>[^""]*)""");
		private static readonly Regex FirstDirectiveRegex = new Regex(@"<%@[^%]*%>");

		public override void DoLoadModels(VsProjectFile projectFile)
		{
			VsWebPageFile file = this.GetFile(projectFile);
			WebPageFileModel model = new WebPageFileModel();
			// A page with null content is read as empty text and yields an empty model.
			foreach (Match directive in DirectiveRegex.Matches(file.StringContent ?? string.Empty))
			{
				// Keys compare without regard to case, so "src" fills Source as well; an attribute
				// name given twice in one directive makes ToDictionary throw.
				var attributes = AttributeRegex.Matches(directive.Groups["attributes"].Value).Cast<Match>()
					.ToDictionary(m => m.Groups["key"].Value, m => m.Groups["value"].Value, StringComparer.OrdinalIgnoreCase);
				string value;
				if (directive.Groups["name"].Value.Equals("Register", StringComparison.OrdinalIgnoreCase))
				{
					RegisterDirective register = new RegisterDirective();
					// Attributes the directive lacks are left null; the page's Src attribute is
					// stored as Source.
					register.Assembly = attributes.TryGetValue("Assembly", out value) ? value : null;
					register.Namespace = attributes.TryGetValue("Namespace", out value) ? value : null;
					register.Source = attributes.TryGetValue("Src", out value) ? value : null;
					register.TagName = attributes.TryGetValue("TagName", out value) ? value : null;
					register.TagPrefix = attributes.TryGetValue("TagPrefix", out value) ? value : null;
					model.RegisterDirectives.Add(register);
				}
				else
				{
					// The regex admits only Register and Assembly, so every other match here is an
					// Assembly directive.
					AssemblyDirective assembly = new AssemblyDirective();
					assembly.Name = attributes.TryGetValue("Name", out value) ? value : null;
					assembly.Source = attributes.TryGetValue("Src", out value) ? value : null;
					model.AssemblyDirectives.Add(assembly);
				}
			}

			file.InternalSetModel(model);
		}

		/// <summary>
		/// Directives of the model that the page does not hold yet are written after the page's
		/// first directive (or at its start).
		/// </summary>
		public override void DoSaveModels(VsProjectFile projectFile)
		{
			VsWebPageFile file = this.GetFile(projectFile);
			if (file.DefaultContentSource != DefaultContentSource.Model || file.Model == null)
				return;

			string content = this.TextFileManager.LoadFile(file.FullPath) ?? string.Empty;
			StringBuilder missing = new StringBuilder();
			foreach (object directive in file.Model.RegisterDirectives.Cast<object>().Concat(file.Model.AssemblyDirectives))
			{
				// A directive counts as present when its ToString text occurs anywhere in the
				// page, ignoring case.
				string text = directive.ToString();
				if (content.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0)
					missing.AppendLine(text);
			}

			if (missing.Length == 0)
				return;

			Match first = FirstDirectiveRegex.Match(content);
			// With content "<%@ Page %>\r\n<html>" the block goes right after "%>", led by a new
			// line and with its trailing one trimmed, so the page's own line break still separates
			// it from "<html>"; with no directive at all, the block keeps its trailing new line
			// and goes at position 0.
			int position = first.Success ? first.Index + first.Length : 0;
			string insert = first.Success ? Environment.NewLine + missing.ToString().TrimEnd() : missing.ToString();
			this.TextFileManager.SaveFile(file.FullPath, content.Insert(position, insert));
		}

		private VsWebPageFile GetFile(VsProjectFile projectFile)
		{
			VsWebPageFile file = projectFile as VsWebPageFile;
			if (file == null)
				throw new InvalidOperationException(string.Format("You cannot use '{0}' to initialize project item of type '{1}", this.GetType().ToString(), projectFile.GetType().ToString()));
			return file;
		}
	}
}
