/*
 * AddAssociation opens a transaction on the parent's store. With no callback it commits at once
 * and returns. Otherwise it hands the open transaction and the result to the callback, which
 * decides whether to commit.
 */
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
    internal class ModelBuilder
    {
        public delegate void UpdateAssociationDelegate(Transaction transaction, Association association);

        public static Association AddAssociation(DomainClass parent, DomainClass child)
        {
            return AddAssociation(parent, child, null);
        }

        public static Association AddAssociation(DomainClass parent, DomainClass child, UpdateAssociationDelegate updateAssociationCallBack)
        {
            Association result = null;

            using (Transaction t = parent.Store.TransactionManager.BeginTransaction("ResourceStrings.Trans_AddRelation"))
            {
                if (updateAssociationCallBack == null)
                {
                    t.Commit();
                    return result;
                }

                // This method does not commit here; the using block disposes the transaction once
                // the callback returns.
                updateAssociationCallBack(t, result);
            }

            return result;
        }
    }
}
