using EnvDTE;
using Telerik.OpenAccess.Design;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;
using Telerik.VS.Data.Design.Wizards;
using UI = Telerik.OpenAccess.Design;

namespace Telerik.VS.Data.Design.NextStepAction
{
	/// <summary>
	/// Describes the nextstepactions for the model-first wizard.
	/// </summary>
	public class NextAction_NewModelClass : NextStepAction_Base
	{
		#region Construction

		/// <summary>
		/// Default ctor.
		/// </summary>
		public NextAction_NewModelClass()
			: base()
		{
		}


		/// <summary>
		/// Ctor that sets details specific for model-first scenario.
		/// </summary>
		public NextAction_NewModelClass(string modelNamespace, string designerSurfaceName, IModelFirstCreationParams templateParams)
			: base()
		{
			ModelNamespace = modelNamespace;
			DesignerSurfaceName = designerSurfaceName;
			ModelFirstCreationParams = templateParams;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Model namespace.
		/// </summary>
		public string ModelNamespace
		{
			get;
			set;
		}


		/// <summary>
		/// Designer surface (.rlinq) name.
		/// </summary>
		public string DesignerSurfaceName
		{
			get;
			set;
		}


		/// <summary>
		/// ModelFirstCreationParams.
		/// </summary>
		public IModelFirstCreationParams ModelFirstCreationParams
		{
			get;
			set;
		}


		#endregion

		#region Public methods

		/// <summary>
		/// Formats the despription message
		/// according to the info from the
		/// model-first wizard.
		/// </summary>
		public override string GetDecription()
		{
			string description = string.Empty;
			// Needs ModelFirstCreationParams and its TemplateFileName to be set; the parameterless
			// constructor leaves ModelFirstCreationParams null.
			string templateName = ModelFirstCreationParams.TemplateFileName.LocalPath.ToString();
			string actionDescription = "Use code generator {0} to generate model ({1}) and mapping {2} from the model definition {3}";
			// Placeholders are filled by position: template path, model namespace, then
			// OtherClasses and ClassName from the base class. Reordering the arguments changes the
			// text without any error.
			description = string.Format(actionDescription, templateName, ModelNamespace, OtherClasses, ClassName);

			return description;
		}



		/// <summary>
		/// Create description for undone action.
		/// </summary>
		public override string GetUndoDescription()
		{
			string msg = "Undone: Create Code using Template";
			return msg;
		}

		#endregion
	}
}
