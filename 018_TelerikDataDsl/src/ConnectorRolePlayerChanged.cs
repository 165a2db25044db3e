/*
 * Keeps connector shapes consistent after an end of a link is reassigned, for five link types at
 * top-level commit. Every presentation of the changed link is visited. Binary link shapes on
 * entity diagrams are either rewired to the node shapes the diagram now resolves for the link's
 * ends, or deleted when an end is gone or has no shape on that diagram.
 */
namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Rule that reconnects or removes connector shapes when a role player of the underlying link changes.
	/// </summary>
	[RuleOn(typeof(CommentReferencesInterfaces), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Inheritance), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Implementation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesMetaClasses), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Association), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule
	{
		/// <summary>
		/// Handles the change of a role player of a link.
		/// </summary>
		/// <param name="e">RolePlayerChangedEventArgs.</param>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			// One link may be shown by several shapes, for example on different diagrams, so each
			// is handled separately.
			ReadOnlyCollection<PresentationViewsSubject> links = PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);
			foreach (PresentationViewsSubject link in links)
			{
				BinaryLinkShape linkShape = link.Presentation as BinaryLinkShape;
				if (linkShape == null)
				{
					continue;
				}

				EntityDiagramsDiagram diagram = linkShape.Diagram as EntityDiagramsDiagram;
				if (diagram == null)
				{
					continue;
				}

				if (e.NewRolePlayer != null)
				{
					NodeShape fromShape;
					NodeShape toShape;
					// The diagram decides which node shapes currently stand for the link's source
					// and target.
					diagram.GetSourceAndTargetForConnector(linkShape, out fromShape, out toShape);
					if (fromShape != null && toShape != null)
					{
						// Writes only when the end actually differs.
						if (!object.Equals(fromShape, linkShape.FromShape))
						{
							linkShape.FromShape = fromShape;
						}

						if (!object.Equals(linkShape.ToShape, toShape))
						{
							linkShape.ToShape = toShape;
						}
					}
					else
					{
						// With either end missing on this diagram, the connector cannot be drawn,
						// so it is removed.
						linkShape.Delete();
					}
				}
				else
				{
					// A null new role player means the link lost an end.
					linkShape.Delete();
				}
			}
		}
	}
}
