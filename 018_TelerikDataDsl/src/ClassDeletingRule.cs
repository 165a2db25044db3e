/*
 * Keeps the domain context in step with deletions: when a DomainClass is being deleted, at
 * top-level commit, its entity-set endpoint is removed from the model's DomainContext, except
 * while the store is loading, undoing, redoing or rolling back.
 */
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Dsl;
using System.Windows.Controls;
namespace Telerik.Data.Dsl
{
    # region Delete Rule

    [RuleOn(typeof(DomainClass), FireTime = TimeToFire.TopLevelCommit)]
    internal class ClassDeletingRule : DeletingRule
    {
        public override void ElementDeleting(ElementDeletingEventArgs e)
        {
            ModelElement childElement = e.ModelElement;
            if (childElement == null)
                return;

            DomainModel model = DomainModelHasTypes.GetDomainModel(childElement as DomainType);

            if (model.Bridge.InSerializationTransaction || childElement.Store.InUndoRedoOrRollback)
                return;

            if (model.DomainContext != null)
                model.DeleteDomainContextEndpoint(childElement as DomainClass);
        }
    }

    # endregion
}
