namespace Telerik.Data.Dsl
{
	#region HelpKeywordHelperBase

	/// <summary>
	/// Defines a HelpKeywordHelperBase component for the <see cref="EntityDiagramsDomainModel"/> domain model.
	/// </summary>
	public abstract class EntityDiagramsHelpKeywordHelperBase
	{
		#region Member variables

		/// <summary>
		/// Keys are a type's full name, or the implementation class full name plus "/" plus a role
		/// or property name. Values are help keywords.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> helpKeywords;

		#endregion

		/// <summary>
		/// Initializes the help keyword table.
		/// </summary>
		protected virtual void Initialize()
		{
			// This replaces any existing table with an empty one. An override that adds entries
			// must do so after calling this.
			this.helpKeywords = new System.Collections.Generic.Dictionary<string, string>(0);
		}

		#region Helper properties

		/// <summary>
		/// Gets the collection of HelpKeywords to be used in construction.
		/// </summary>
		protected System.Collections.Generic.IDictionary<string, string> HelpKeywords
		{
			get
			{
				// Creating the table here leaves the field non-null. A later lookup then never
				// calls Initialize, so its entries are never added.
				if (this.helpKeywords == null)
				{
					this.helpKeywords = new System.Collections.Generic.Dictionary<string, string>(10);
				}
				return this.helpKeywords;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the help keyword for the type of the given model element.
		/// </summary>
		public virtual string GetHelpKeyword(Microsoft.VisualStudio.Modeling.ModelElement modelElement)
		{
			if (modelElement == null)
			{
				throw new global::System.ArgumentNullException("modelElement");
			}
			// Initialize runs lazily and only once, on the first lookup that finds no table.
			if (this.helpKeywords == null)
			{
				this.Initialize();
			}
			string keyword;
			// An element type with no entry gives an empty string, never null.
			return (this.helpKeywords.TryGetValue(modelElement.GetType().FullName, out keyword)) ? keyword : string.Empty;
		}

		/// <summary>
		/// Gets the help keyword for the given domain role.
		/// </summary>
		public virtual string GetDomainRoleHelpKeyword(Microsoft.VisualStudio.Modeling.DomainRoleInfo domainRole)
		{
			if (domainRole == null)
			{
				throw new global::System.ArgumentNullException("domainRole");
			}
			if (this.helpKeywords == null)
			{
				this.Initialize();
			}
			string keyword;
			// The key uses the relationship class and role name, e.g.
			// "Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes/PropertyBase".
			return (this.helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out keyword)) ? keyword : string.Empty;
		}

		/// <summary>
		/// Gets the help keyword for the given domain property.
		/// </summary>
		public virtual string GetDomainPropertyHelpKeyword(Microsoft.VisualStudio.Modeling.DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null)
			{
				throw new global::System.ArgumentNullException("domainProperty");
			}
			if (this.helpKeywords == null)
			{
				this.Initialize();
			}
			string keyword;
			// The key uses the declaring domain class, not the element's runtime type. A property
			// inherited by a subclass therefore keeps its base class key.
			return (this.helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out keyword)) ? keyword : string.Empty;
		}

		#endregion
	}

	#endregion

	#region HelpKeywordHelper

	/// <summary>
	/// Provides help keywords for domain specific types.
	/// </summary>
	public class EntityDiagramsHelpKeywordHelper : EntityDiagramsHelpKeywordHelperBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		protected EntityDiagramsHelpKeywordHelper()
		{
		}

		#region Singleton support

		/// <summary>
		/// Provides default access to this helper.
		/// </summary>
		public static EntityDiagramsHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}

		#endregion
	}

	#endregion
}
