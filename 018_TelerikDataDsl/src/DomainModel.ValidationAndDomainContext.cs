/*
 * Adds to DomainModel a lazily created DslBridge, three validation methods that run on menu, save
 * and open, and upkeep of the DomainContext's entity sets. Two validators read only the Types
 * collection and catch duplicate names and base-type cycles. The third hands the bridge's
 * MetadataContainer to OpenAccess MetaModelValidation, primed with settings gathered from the
 * bridge, and shows the details in the bridge's result view. The context methods keep one
 * EntitySetProperty per DomainClass, matching class Namespace and Name to endpoint Namespace and
 * Type, and add, find, rename or remove endpoints as classes change.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Domain model for Visualization of OpenAccess metadata.
	/// </summary>
	[CLSCompliant(true)]
	[ValidationState(ValidationState.Enabled)]
	public partial class DomainModel : DomainModelBase
	{
		#region Bridge
		/// <summary>
		/// Provides access to DSL Designer internals.
		/// </summary>
		/// <value>The bridge.</value>
		public DslBridge Bridge
		{
			// Created on first read and reused afterwards, so all readers of this property share
			// one bridge.
			get
			{
				if (bridge == null)
					bridge = new DslBridge(this);
				return bridge;
			}
		}
		private DslBridge bridge;
		#endregion

		public string ModelFileFullName { get; set; }

		public bool DocumentLoaded { get; set; }

		#region Validation methods

		#region ValidateTypeUniqueName

		/// <summary>
		/// Class name must be unique across all classes and interfaces in the model
		/// </summary>
		[ValidationMethod(ValidationCategories.Menu | ValidationCategories.Save | ValidationCategories.Open)]
		private void ValidateTypeUniqueName(ValidationContext context)
		{
			// Maps each name to the first type seen with it. The key is Name alone, so equal names
			// in different namespaces also clash. For types A, B, A, A, the second and third A
			// each log an error naming the first A and themselves.
			Dictionary<string, DomainType> baseDefinitions = new Dictionary<string, DomainType>();

			foreach (DomainType type in this.Types)
			{
				DomainType duplicate = null;

				if (baseDefinitions.TryGetValue(type.Name, out duplicate))
				{
					string formattedString = string.Format(CultureInfo.CurrentUICulture, Telerik.Data.Dsl.Validation.Resource.DuplicateTypeError, type.Name);
					context.LogError(formattedString, "ClassDiagramError 01", duplicate, type);
				}
				else
				{
					baseDefinitions[type.Name] = type;
				}
			}
		}

		#endregion

		[ValidationMethod(ValidationCategories.Menu | ValidationCategories.Save | ValidationCategories.Open)]
		private void RunValidationFramework(ValidationContext context)
		{
			// The context is not used here; results go to the bridge's result view instead.
			this.RunOpenAccessValidationAndFocusErrorList(bridge);
		}

		/// <summary> Runs the validation framework and returns the validation result </summary>
		/// <returns> The validation result. If the bridge is not valid returns null. </returns>
		public Telerik.OpenAccess.Metadata.IValidationResult RunOpenAccessValidation(DslBridge bridge)
		{
			// A null result means nothing was validated, because there was no bridge or no
			// metadata container.
			if (bridge == null)
				return null;

			Telerik.OpenAccess.Metadata.MetadataContainer container = bridge.MetaModel;

			if (container == null)
				return null;

			var metaModelValidation = GetValidationResult(bridge, container);

			// Replaces the view's earlier details with this run's, tagged with the DSL model's
			// file name. Without a view or a DSL model, the result is still returned but shown
			// nowhere.
			if (bridge.ValidationResultView != null && bridge.DslModel != null)
			{
				bridge.ValidationResultView.ClearValidationDetails();
				bridge.ValidationResultView.RegisterValidationDetail(metaModelValidation.Details, bridge.DslModel.ModelFileFullName);
			}

			return metaModelValidation;
		}

		/// <summary>
		/// Runs the validation framework and focuses the error list
		/// </summary>
			public void RunOpenAccessValidationAndFocusErrorList(DslBridge bridge)
		{
			var metaModelValidation = this.RunOpenAccessValidation(bridge);

			// A non-null result implies a non-null bridge, so the check below can dereference it.
			// The view is focused only when there are details.
			if (metaModelValidation == null || metaModelValidation.Details.Count == 0)
				return;

			if (bridge.ValidationResultView != null)
				bridge.ValidationResultView.BringValidationDetailsIntoView();
		}

		/// <summary>
		/// Builds a fresh validator on each call. The bridge must be non-null, because its
		/// OnModelChanged becomes the rule provider's model-changed callback.
		/// </summary>
		public Telerik.OpenAccess.Metadata.IValidationResult GetValidationResult(DslBridge bridge, Telerik.OpenAccess.Metadata.MetadataContainer container)
		{
			Telerik.OpenAccess.Metadata.MetaModelValidation validation = new Telerik.OpenAccess.Metadata.MetaModelValidation();

			var provider = new Telerik.OpenAccess.Metadata.DefaultValidationRuleProvider();
			provider.ModelChangedAction = bridge.OnModelChanged;
			validation.ValidationRuleProvider = provider;
			validation.DataContainer = this.InitializeValidationDataContainer(bridge);

			return validation.Validate(container);
		}

		/// <summary>
		/// Fills the store data container with the project settings.
		/// </summary>
		private Telerik.OpenAccess.Metadata.IStoreDataContainer InitializeValidationDataContainer(DslBridge bridge)
		{
			// Stays empty when there is no bridge. Otherwise each setting is added only when its
			// source exists, while the CLR type list and the default mapping helper are always
			// set.
			Telerik.OpenAccess.Metadata.IStoreDataContainer container = new Telerik.OpenAccess.Metadata.StoreDataContainer();

			if (bridge == null)
				return container;

			ModelSettings modelSettings = bridge.ModelSettings;

			if (modelSettings != null)
			{
				BackendConfigurationSettings configSettings = modelSettings.BackendConfigurationSettings;

				if (configSettings != null && configSettings.BackendConfiguration != null)
					container.SetData(Telerik.OpenAccess.Metadata.ValidationDataKeys.BackendSettings, configSettings.BackendConfiguration);

				Telerik.OpenAccess.Metadata.ModelNamingSettings namingSettings = modelSettings.NamingSettings;

				if (namingSettings != null)
				{
					container.SetData(Telerik.OpenAccess.Metadata.ValidationDataKeys.ProjectLanguage, namingSettings.ProjectLanguage);
					container.SetData(Telerik.OpenAccess.Metadata.ValidationDataKeys.NamingStrategy, new Telerik.OpenAccess.Metadata.DefaultNamingStrategy(namingSettings));
				}
			}

			if (bridge.Worker != null && bridge.Worker.Context != null)
			{
				Telerik.OpenAccess.Metadata.ITypeResolver resolver = bridge.TypeResolver;

				if (resolver != null)
					container.SetData(Telerik.OpenAccess.Metadata.ValidationDataKeys.TypeResolver, resolver);
			}

			List<Type> supportedTypes = new List<Type>(bridge.GetSupportedPrimitiveTypes());
			container.SetData(Telerik.OpenAccess.Metadata.ValidationDataKeys.ClrTypes, supportedTypes);
			container.SetData(Telerik.OpenAccess.Metadata.ValidationDataKeys.DefaultMappingHelper, bridge.DefaultMappingInterface);
			return container;
		}

		/// <summary>
		/// check that no loops exists in the generalization links.
		/// </summary>
		[ValidationMethod(ValidationCategories.Menu | ValidationCategories.Save | ValidationCategories.Open)]
		private void ValidateNoGeneralizationLoops(ValidationContext context)
		{
			try 
			{
				// Used as a set of types whose base chain is fully checked; the string values
				// carry nothing.
				Dictionary<DomainType, string> doneNodes = new Dictionary<DomainType, string>();

				foreach (DomainType toCheck in this.Types)
				{
					if (toCheck != null && !doneNodes.ContainsKey(toCheck))
						this.ValidationHelperNoGeneralizationLoops(toCheck, new Stack<DomainType>(), doneNodes);
				}
			} catch (ValidationLoopException ex)
			{
				// ah - no loops allowed - add a context error message
				NamedElement toBeAffectedFigure = ex.Problem;

				// The first loop found aborts the whole walk through the exception, so one run
				// logs at most one loop error.
				string formattedString = string.Format(CultureInfo.CurrentCulture, Telerik.Data.Dsl.Validation.Resource.ValidationNoLoop, "Generalization", toBeAffectedFigure.Name);
				context.LogError(formattedString, "ValidateModelClassGeneralizationLoop", toBeAffectedFigure);
			}
		}

		/// <summary>
		/// Walks depth-first up BaseType, with currentPath holding the chain so far. For A based on
		/// B, B on C and C on A, it pushes A, B and C, then finds A already on the path and throws
		/// with A as the problem type.
		/// </summary>
		private void ValidationHelperNoGeneralizationLoops(DomainType toCheck, Stack<DomainType> currentPath, Dictionary<DomainType, string> doneNodes)
		{
			if (currentPath.Contains(toCheck))
				throw new ValidationLoopException(toCheck);
			else
			{
				if (!doneNodes.ContainsKey(toCheck))
				{
					currentPath.Push(toCheck);

					if (toCheck.BaseType != null)
						this.ValidationHelperNoGeneralizationLoops(toCheck.BaseType, currentPath, doneNodes);

					currentPath.Pop();
					// Done types are skipped on later walks from other types, so each chain is
					// expanded only once.
					doneNodes[toCheck] = ""; // to mark that we are doneNode!
				}
			}
		}
		#endregion
		#region Domain Context section

		/// <summary>
		/// An existing context is first cleared of endpoints whose class is gone, and a missing one
		/// is created empty. The update pass then adds an endpoint for each class that lacks one.
		/// </summary>
		internal void InitializeDomainContext()
		{
			if (this.DomainContext != null)
				this.CleanDomainContext();
			else
				this.EnsureDomainContext();

			this.UpdateDomainContext();
		}

		internal void UpdateDomainContext()
		{
			// Make sure DomainClass elements are InEndpoints of the current DomainContext
			foreach (DomainType type in this.Types)
			{
				// Types that are not a DomainClass give null here. Lookup and add both return null
				// for null, so those types get no endpoint.
				DomainClass entity = type as DomainClass;
				EntitySetProperty endpoint = this.FindDomainContextEndpointByType(entity);

				if (endpoint == null)
					endpoint = this.AddDomainContextEndpoint(entity);
			}
		}

		internal void CleanDomainContext()
		{
			// Orphans are collected first and removed afterwards, so EntitySets is not changed
			// while it is being enumerated.
			List<EntitySetProperty> toRemove = new List<EntitySetProperty>();
			DomainContainer domainContext = this.DomainContext;

			foreach (EntitySetProperty endpoint in domainContext.EntitySets)
			{
				DomainClass entity = this.FindDomainClassByContextEndpoint(endpoint);

				if (entity == null)
					toRemove.Add(endpoint);
			}

			foreach (var endpoint in toRemove)
			{
				domainContext.EntitySets.Remove(endpoint);
			}
		}

		/// <summary>
		/// Try to create DomainContext if it is NULL
		/// </summary>
		/// <returns>Returns true if a new DomainContext is created and false if DomainContext is not NULL</returns>
		public bool EnsureDomainContext()
		{
			return EnsureDomainContext(this);
		}

		/// <summary>
		/// Try to create DomainContext if it is NULL
		/// </summary>
		/// <param name="model">The Domain Model that contains the requested Context</param>
		/// <returns>Returns true if a new DomainContext is created and false if DomainContext is not NULL</returns>
		internal static bool EnsureDomainContext(DomainModel model)
		{
			// Returns false and changes nothing for a null model or for one that already has a
			// context. The new container copies the model's Name and Namespace only at creation.
			if (model == null || model.DomainContext != null)
				return false;

			// The DomainContext should be null
			DomainContainer newDomainContext = new DomainContainer(model.Store);
			newDomainContext.Name = model.Name;
			newDomainContext.Namespace = model.Namespace;
			model.DomainContext = newDomainContext;
			return true;
		}

		/// <summary>
		/// Returns the first DomainClass whose Namespace equals the endpoint's Namespace and whose
		/// Name equals its Type, or null, which CleanDomainContext treats as an orphan.
		/// </summary>
		internal DomainClass FindDomainClassByContextEndpoint(EntitySetProperty endpoint)
		{
			foreach (DomainType type in this.Types)
			{
				DomainClass entity = type as DomainClass;

				if (entity != null)
				{
					string fullName = string.Empty;
					string @namespace = string.Empty;
					string name = string.Empty;

					Telerik.OpenAccess.Metadata.ModelStringHelper.SplitFullNameToNameAndNamespace(endpoint.Type, out fullName, out @namespace, out name);

					if (entity.Namespace == endpoint.Namespace &&
						entity.Name == endpoint.Type)
						return entity;
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the endpoint as it was before a change. For a Name change it searches by the old
		/// name in the class's current namespace; for a Namespace change it searches by the current
		/// name in the old namespace. Renaming Order to Invoice looks up the endpoint whose Type is
		/// Order.
		/// </summary>
		internal EntitySetProperty FindDomainContextEndpointByType(DomainClass @class, Guid propertyId, object newValue, object oldValue)
		{
			string @namespace = string.Empty;
			string name = string.Empty;

			if (propertyId == NamedElement.NameDomainPropertyId)
			{
				name = oldValue as string;
				@namespace = @class.Namespace;
			}
			else if (propertyId == DomainElement.NamespaceDomainPropertyId)
			{
				name = @class.Name;
				@namespace = oldValue as string;
			}

			return this.FindDomainContextEndpointByType(@namespace, name);
		}

		internal EntitySetProperty FindDomainContextEndpointByType(DomainClass @class)
		{
			if (@class == null)
				return null;

			return this.FindDomainContextEndpointByType(@class.Namespace, @class.Name);
		}

		/// <summary>
		/// Scans linearly for the first exact Namespace and Type match, or returns null;
		/// DomainContext must already exist.
		/// </summary>
		internal EntitySetProperty FindDomainContextEndpointByType(string @namespace, string name)
		{
			foreach (EntitySetProperty endpoint in DomainContext.EntitySets)
			{
				if (@namespace == endpoint.Namespace &&
					name == endpoint.Type)
					return endpoint;
			}
			return null;
		}

		internal EntitySetProperty DeleteDomainContextEndpoint(DomainClass @class)
		{
			EntitySetProperty endpoint = this.FindDomainContextEndpointByType(@class);

			if (endpoint != null)
				DomainContext.EntitySets.Remove(endpoint);

			return endpoint;
		}

		internal EntitySetProperty AddDomainContextEndpoint(DomainClass @class)
		{
			if (@class == null)
				return null;

			// The endpoint joins the context only when the class's ElementType is DomainClass, but
			// it is returned either way.
			EntitySetProperty endpoint = new EntitySetProperty(@class.Store);

			if (@class.ElementType == ElementType.DomainClass)
			{
				endpoint.Name = GetValidEntitySetName(@class.Name, DomainContext.EntitySets.Select(x => x.Name));
				endpoint.Type = @class.Name;
				endpoint.Namespace = @class.Namespace;

				DomainContext.EntitySets.Add(endpoint);
			}

			return endpoint;
		}

		internal void UpdateDomainContextEndpoint(DomainClass @class, Guid propertyId, object newValue, object oldValue)
		{
			EntitySetProperty endpoint = this.FindDomainContextEndpointByType(@class, propertyId, newValue, oldValue);

			if (endpoint == null)
				return;

			string newValueStr = newValue as string;

			if (propertyId == NamedElement.NameDomainPropertyId)
			{
				// A rename recomputes both Name and Type from the new class name. The name list
				// still holds this endpoint's own old name, which therefore counts as taken.
				endpoint.Name = GetValidEntitySetName(newValueStr, DomainContext.EntitySets.Select(x => x.Name));
				endpoint.Type = newValueStr;
			}
			else if (propertyId == DomainElement.NamespaceDomainPropertyId)
			{
				// A namespace change moves only Namespace; Name and Type stay as they are.
				endpoint.Namespace = newValueStr;
			}
		}

		/// <summary>
		/// Pluralizes the input with the OpenAccess Inflector. If the result is already taken,
		/// DefaultNamingStrategy supplies a number-suffixed variant instead.
		/// </summary>
		private static string GetValidEntitySetName(string input, IEnumerable<string> existingNames)
		{
			var suggestedName = Telerik.OpenAccess.Metadata.Inflector.Pluralize(input);

			if (existingNames.Contains(suggestedName))
				return Telerik.OpenAccess.Metadata.DefaultNamingStrategy.SuggestNameWithANumberSuffix(suggestedName, existingNames);
			else
				return suggestedName;
		}
		#endregion
	}
}
