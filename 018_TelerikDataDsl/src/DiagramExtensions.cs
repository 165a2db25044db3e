using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Extension methods that show or hide every binary link shape nested directly in a diagram.
	/// </summary>
	public static class DiagramExtensions
	{
		public static void ShowAllLinks(this EntityDiagramsDiagram diagram)
		{
			diagram.ShowHideAllLinks(true);
		}

		public static void HideAllLinks(this EntityDiagramsDiagram diagram)
		{
			diagram.ShowHideAllLinks(false);
		}

		private static void ShowHideAllLinks(this EntityDiagramsDiagram diagram, bool show)
		{
			// A null node shape means every nested link is included, not only links touching one
			// node.
			diagram.ShowHideAllLinks(null, show);
		}

		private static void ShowHideAllLinks(this EntityDiagramsDiagram diagram, NodeShape nodeShape,  bool show)
		{
			// Extension methods can be called on a null receiver, so the check is written out
			// here.
			if (diagram == null)
				throw new ArgumentNullException("diagram");

			var availableLinkShapes = diagram.NestedChildBinaryLinkShapes(nodeShape);

			// Show and Hide change shape state in the store, so all of them are grouped into one
			// transaction and undone together.
			using (var tran = diagram.Store.TransactionManager.BeginTransaction())
			{
				foreach (var shape in availableLinkShapes)
				{
					if (show)
					{
						// Only shapes whose visibility really changes are touched, which avoids
						// redundant changes inside the transaction.
						if (!shape.IsVisible)
						{
							shape.Show();
						}
					}
					else
					{
						if (shape.IsVisible)
						{ 
							shape.Hide();
						}
					}
				}

				// Redraws the whole diagram once, after all links are changed, not once per shape.
				diagram.Invalidate(true);
				tran.Commit();
			}
		}
	}

	/// <summary>
	/// Defines extensions methods for the ShapeElement
	/// </summary>
	public static class ShapeElementExtensions
	{
		/// <summary>
		/// Returns nested binary links in the current shape
		/// </summary>
		/// <param name="shape">The shape that contains the links</param>
		/// <returns>An enumerable of binary link shaped shape.</returns>
		public static System.Collections.Generic.IEnumerable<BinaryLinkShape> NestedChildBinaryLinkShapes(this ShapeElement shape)
		{
			// Returns all nested links with no node filter.
			return NestedChildBinaryLinkShapes(shape, null);
		}

		/// <summary>
		/// Returns nested binary links in the current shape
		/// </summary>
		/// <param name="shape">The shape that contains the links</param>        
		/// <returns>An enumerable of binary linkof the type specified by toOrFromShape parameter </returns>
		public static System.Collections.Generic.IEnumerable<BinaryLinkShape> NestedChildBinaryLinkShapes(this ShapeElement shape, NodeShape toOrFromShape)
		{
			if (shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			System.Collections.ObjectModel.Collection<BinaryLinkShape> linkBuffer = new System.Collections.ObjectModel.Collection<BinaryLinkShape>();

			// Only direct nested children are searched; links nested deeper inside other shapes
			// are not found.
			foreach (ShapeElement nestedChild in shape.NestedChildShapes)
			{
				BinaryLinkShape link = nestedChild as BinaryLinkShape;
				if (link != null)
				{
					if (toOrFromShape == null)
					{
						linkBuffer.Add(link);
					}
					else if (link.FromLinkConnectsToNode.Nodes.Equals(toOrFromShape) || link.ToLinkConnectsToNode.Nodes.Equals(toOrFromShape))
					{
						linkBuffer.Add(link);
					}
				}
			}

			// The links are copied into a buffer, so later changes to NestedChildShapes do not
			// affect the result.
			return linkBuffer.AsEnumerable();
		}
	}
}
