/*
 * After a NavigationalProperty is added and committed, copies IsManaged onto it from the bridge's
 * matching navigation metadata member.
 */
using Microsoft.VisualStudio.Modeling; // AddRule
using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl
{
	[RuleOn(typeof(NavigationalProperty), FireTime = TimeToFire.TopLevelCommit)] // AddRule
	internal class NavigationalPropertyAddRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			base.ElementAdded(e);

			NavigationalProperty element = e.ModelElement as NavigationalProperty;
			if (element == null)
			{
				return;
			}

			DomainClass mappedDomainClass = element.DomainClass;
			// A missing link from the property to its class, model or bridge ends the rule without
			// changing the element.
			if (mappedDomainClass == null || mappedDomainClass.DomainModel == null || mappedDomainClass.DomainModel.Bridge == null)
			{
				return;
			}
			DslBridge bridge = mappedDomainClass.DomainModel.Bridge;
			MetaNavigationMember metaMember = bridge.GetMetaMemberForNavigationalProperty(element);
			// If no metadata member is found, IsManaged keeps the value it already had.
			if (metaMember == null)
			{
				return;
			}
			element.IsManaged = metaMember.IsManaged;
		}
	}
}
