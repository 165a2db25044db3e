/*
 * Keeps diagram compartments in step with the links that attach properties to their owning types.
 * When a DomainTypeHasProperties, ClassHasImplementedProperties or ClassHasNavigationalProperties
 * link is added, the owning element is looked up and each ClassShape or InterfaceShape presenting
 * it has the matching compartment rebuilt or repainted. The static Get... helpers map a link or a
 * member to a zero- or one-element collection of owners, UpdateCompartments walks those owners'
 * presentation shapes, and the change, delete and role-player rules reuse all of them. The rule is
 * declared initially disabled and fires at top-level commit.
 */
namespace Telerik.Data.Dsl
{
	#region Using directives

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	#endregion

	#region ClassHasNavigationalProperties, CompartmentItemAddRule
	/// <summary>
	/// AddRule CompartmentItemAddRule for DomainRelationship ClassHasNavigationalProperties. 
	/// Tracks additions of ClassHasNavigationalProperties and tells compartments to update their contents.
	/// </summary>
	[RuleOn(typeof(ClassHasNavigationalProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(DomainTypeHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ClassHasImplementedProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemAddRule : AddRule
	{
		/// <summary>
		/// Called when ClassHasNavigationalProperties is added.
		/// </summary>
		/// <param name="e">ElementAddedEventArgs</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// The store's callback always asks for a full rebuild of the compartment contents, not
			// just a repaint.
			ElementAdded(e, false);
		}
		/// <summary>
		/// With repaintOnly true the affected shapes are only invalidated; with false their
		/// compartment mapping is re-run to recompute the items.
		/// </summary>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// Because the rule fires at commit, the link may already have been deleted later in
			// the same transaction, and then there is nothing to refresh.
			if (e.ModelElement.IsDeleted)
			{
				return;
			}

			// A DomainTypeHasProperties link matches both this branch and the InterfaceShape
			// branch below; UpdateCompartments filters by shape type, so each pass only touches
			// shapes of its own kind.
			if (e.ModelElement is DomainTypeHasProperties)
			{
				ICollection targets = GetDomainClassForClassShapeAttributesCompartmentFromLastLink((DomainTypeHasProperties)e.ModelElement);
				UpdateCompartments(targets, typeof(ClassShape), "AttributesCompartment", repaintOnly);
			}

			if (e.ModelElement is ClassHasImplementedProperties)
			{
				ICollection targets = GetDomainClassForClassShapeImplementationsCompartmentFromLastLink((ClassHasImplementedProperties)e.ModelElement);
				UpdateCompartments(targets, typeof(ClassShape), "ImplementationsCompartment", repaintOnly);
			}


			if (e.ModelElement is ClassHasNavigationalProperties)
			{
				ICollection targets = GetDomainClassForClassShapeNavigationCompartmentFromLastLink((ClassHasNavigationalProperties)e.ModelElement);
				UpdateCompartments(targets, typeof(ClassShape), "NavigationCompartment", repaintOnly);
			}



			if (e.ModelElement is DomainTypeHasProperties)
			{
				ICollection targets = GetInterfaceForInterfaceShapePropertiesCompartmentFromLastLink((DomainTypeHasProperties)e.ModelElement);
				UpdateCompartments(targets, typeof(InterfaceShape), "PropertiesCompartment", repaintOnly);
			}
		}

		/// <summary>
		/// Wraps the link's DomainType in an array, or returns an empty array when it is null, so
		/// callers can iterate without a null check; a link with no DomainType yields a zero-length
		/// array and UpdateCompartments does nothing.
		/// </summary>
		internal static ICollection GetDomainClassForClassShapeAttributesCompartmentFromLastLink(DomainTypeHasProperties root)
		{
			DomainType modelElement = root.DomainType;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}

		/// <summary>
		/// Member-based counterpart, used when a Property itself changes rather than its link; the
		/// owner is read from the property's DomainType.
		/// </summary>
		internal static ICollection GetDomainClassForClassShapeAttributesCompartment(Property root)
		{
			DomainType modelElement = root.DomainType;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}

		internal static ICollection GetDomainClassForClassShapeImplementationsCompartmentFromLastLink(ClassHasImplementedProperties root)
		{
			DomainClass modelElement = root.DomainClass;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}

		/// <summary>
		/// Here the owner comes from the member's Implementor, whereas the link-based variant reads
		/// the link's DomainClass.
		/// </summary>
		internal static ICollection GetDomainClassForClassShapeImplementationsCompartment(ImplementedProperty root)
		{
			DomainClass modelElement = root.Implementor;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}


		internal static ICollection GetDomainClassForClassShapeNavigationCompartmentFromLastLink(ClassHasNavigationalProperties root)
		{
			DomainClass modelElement = root.DomainClass;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}

		internal static ICollection GetDomainClassForClassShapeNavigationCompartment(NavigationalProperty root)
		{
			DomainClass modelElement = root.DomainClass;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}


		internal static ICollection GetInterfaceForInterfaceShapePropertiesCompartmentFromLastLink(DomainTypeHasProperties root)
		{
			DomainType modelElement = root.DomainType;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}

		internal static ICollection GetInterfaceForInterfaceShapePropertiesCompartment(Property root)
		{
			DomainType modelElement = root.DomainType;
			if (null == modelElement)
			{
				return new ModelElement[0];
			}
			return new ModelElement[] { modelElement };
		}



		/// <summary>
		/// For each owner, fetches its presentation elements and keeps only CompartmentShape
		/// instances whose type is shapeType or derives from it; other presentations are skipped,
		/// and an empty elements collection does nothing.
		/// </summary>
		internal static void UpdateCompartments(IEnumerable elements, Type shapeType, string compartmentName, bool repaintOnly)
		{
			foreach (ModelElement element in elements)
			{
				LinkedElementCollection<PresentationElement> presentations = PresentationViewsSubject.GetPresentation(element);
				foreach (PresentationElement presentaton in presentations)
				{
					CompartmentShape compartmentParent = presentaton as CompartmentShape;
					if (null != compartmentParent && shapeType.IsAssignableFrom(compartmentParent.GetType()))
					{
						if (repaintOnly)
						{
							// Invalidate only schedules a redraw; the compartment's item list is
							// not recomputed.
							compartmentParent.Invalidate();
						}
						else
						{
							// This corresponds to the "CompartmentMappings" element in the DSL definition.
							foreach (CompartmentMapping mapping in compartmentParent.GetCompartmentMappings())
							{
								// We need to find the particular mapping
								// that should be refreshed.
								if (mapping.CompartmentId == compartmentName)
								{
									// Rebuilds this compartment's items from the model; break
									// stops at the first mapping whose CompartmentId equals
									// compartmentName exactly (ordinal, case-sensitive), and if
									// none matches the shape is left unchanged.
									mapping.InitializeCompartmentShape(compartmentParent);
									break;
								}
							}
						}
					}
				}
			}
		}
	}
	#endregion // ClassHasNavigationalProperties
}
