/*
 * Lets the user reorder a DomainType's properties in its compartment shape with Alt+Up or
 * Alt+Down. The key handler finds the property behind the focused row and calls MoveMemberUp or
 * MoveMemberDown, both of which call MoveMember with an offset of -1 or 1. MoveMember moves the
 * item inside its own store transaction and returns the new index, which the handler uses to
 * reselect the moved row.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
    public class SortingAndFilteringHelper
    {
        public static int MoveMemberUp<TMember>(Store store, LinkedElementCollection<TMember> members, TMember member) where TMember : ModelElement
        {
            return MoveMember(store, members, member, -1);
        }

        public static int MoveMemberDown<TMember>(Store store, LinkedElementCollection<TMember> members, TMember member) where TMember : ModelElement
        {
            return MoveMember(store, members, member, 1);
        }

        /// <summary>
        /// Returns -1 for a null member and the unchanged index when the move would leave the list,
        /// for example index 0 moved up gives -1, so 0 is returned and no transaction is opened;
        /// otherwise it returns the new index.
        /// </summary>
        public static int MoveMember<TMember>(Store store, LinkedElementCollection<TMember> members, TMember member, int indexOffset) where TMember : ModelElement
        {
            if (member == null)
                return -1;

            int oldIndexOfMember = members.IndexOf(member);
            int newIndexOfMember = oldIndexOfMember + indexOffset;

            if (newIndexOfMember < 0 || newIndexOfMember >= members.Count)
                return oldIndexOfMember;

            using (Transaction t = store.TransactionManager.BeginTransaction("ChangeItemOrder"))
            {
                members.Move(oldIndexOfMember, newIndexOfMember);
                t.Commit();
            }

            return newIndexOfMember;
        }

        public static void ProccessCompartmentShapeMemberReordering(CompartmentShape context, DiagramKeyEventArgs e)
        {
            if (!e.Alt)
                return;

            var presentationContext = context as PresentationElement;
            var type = presentationContext.ModelElement as DomainType;
            var reorderingItem = ((System.Collections.ArrayList)e.TargetItem.RepresentedElements)[0];

            // Keys are ignored unless the shape shows a DomainType and the focused item is not
            // itself a DomainType.
            if (type == null || reorderingItem is DomainType)
                return;

            int titleIndex = -1;
            var initMember = reorderingItem as Property;

            if (e.KeyCode == Keys.Up)
            {
                titleIndex = MoveMemberUp(context.Store, type.Properties, initMember);
            }
            else if (e.KeyCode == Keys.Down)
            {
                titleIndex = MoveMemberDown(context.Store, type.Properties, initMember);
            }
            else
                return;

            // -1 comes back when the focused item is not a Property, so no row is reselected.
            if (titleIndex != -1)
            {
                EntityDiagramsDiagram.UpdateSelection(context.Diagram, e.TargetItem.Shape, e.TargetItem.Field,
                    new ListItemSubField(titleIndex));
            }
        }
    }
}
