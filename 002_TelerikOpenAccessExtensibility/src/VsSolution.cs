/*
 * Root of the in-memory solution model. The solution's Name, FileName and FileExtension are all
 * derived from the FullPath given at construction. It owns a list of solution items and applies
 * the same add and delete rules that VsProject uses for its items: children are attached as New
 * with this solution's Service and this solution as parent. Deleting a New child removes it, while
 * deleting an older child only flags it Deleted. Dispose and ResetState cascade to every non-null
 * child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsSolution : VsSolutionModelObject, ISolution
    {
        private List<VsSolutionItem> solutionItems;

        /// <summary>
        /// The path is stored without validation, and the derived name properties read it on each
        /// call.
        /// </summary>
        public VsSolution(string fullPath)
        {
            this.FullPath = fullPath;
            this.solutionItems = new List<VsSolutionItem>();
        }

        #region ISolution Members

        /// <summary>
        /// For example, FullPath C:\S\Shop.sln gives Name Shop, FileName Shop.sln and FileExtension
        /// .sln.
        /// </summary>
        public virtual string Name
        {
            get { return PathUtility.Instance.GetFileNameWithoutExtension(FullPath); }
        }

        public virtual string FileName
        {
            get { return PathUtility.Instance.GetFileName(FullPath); }
        }

        public virtual string FileExtension
        {
            get { return PathUtility.Instance.GetExtension(FullPath); }
        }

        public virtual string FullPath
        {
            get; protected set;
        }

        /// <summary>
        /// Live list, including items flagged Deleted; callers check State to skip those.
        /// </summary>
        public virtual IEnumerable<ISolutionItem> SolutionItems
        {
            get
            {
                return this.solutionItems;
            }
        }

        /// <summary>
        /// Null throws ArgumentNullException. A non-VsSolutionItem or an instance that is already
        /// present throws InvalidOperationException.
        /// </summary>
        public virtual void AddSolutionItem(ISolutionItem solutionItem)
        {
            if (null == solutionItem)
            {
                throw new ArgumentNullException("solutionItem", "The given parameter cannot be null.");
            }

            VsSolutionItem item = (solutionItem as VsSolutionItem);
            if (item == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                    "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.", 
                    "solutionItem", typeof(VsSolutionItem).ToString(), solutionItem.GetType()));
            }

            if (this.solutionItems.Contains(item))
            {
                throw new InvalidOperationException("The given item cannot be added, because it is already available in the collection");
            }

            // The name comparison ignores case and skips items flagged Deleted, so a project named
            // like a deleted one can be added.
            if (this.solutionItems.Any(t=>t.Name != null && t.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted))
            {
                throw new InvalidOperationException("The given item cannot be added, because an item with the same name already exists in the collection");
            }

            // Attaching the item gives it this solution's Service and parent, which
            // VsSolutionItem.FullPath then uses to build its path.
            item.State = SolutionModelState.New;
            item.Service = this.Service;
            item.Solution = this;
            this.solutionItems.Add(item);
        }

        /// <summary>
        /// Returns false when the item is absent. A New item is removed and the result of Remove is
        /// returned. Any other item stays listed, is flagged Deleted, and true is returned.
        /// </summary>
        public virtual bool DeleteSolutionItem(ISolutionItem solutionItem)
        {
            VsSolutionItem item = (solutionItem as VsSolutionItem);
            if (item == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                    "Expected parameter '{0}' of type '{1}'. Actual type '{2}'.",
                    "solutionItem", typeof(VsSolutionItem).ToString(), solutionItem.GetType()));
            }

            if (!this.solutionItems.Contains(item))
            {
                return false;
            }

            if (item.State == SolutionModelState.New)
            {
                return this.solutionItems.Remove(item);
            }

            item.State = SolutionModelState.Deleted;
            return true;
        }

        public virtual bool DeleteSolutionItem(string name)
        {
            // Matches the first item by name ignoring case, skipping items already marked Deleted.
            VsSolutionItem item = this.solutionItems.FirstOrDefault(t => t.Name != null && t.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && t.State != SolutionModelState.Deleted);
            // A null name or no live match returns false and changes nothing.
            if (item == null)
            {
                return false;
            }

            if (item.State == SolutionModelState.New)
            {
                return this.solutionItems.Remove(item);
            }

            item.State = SolutionModelState.Deleted;
            return true;
        }
        #endregion

        #region IDispose/INotify members

        /// <summary>
        /// Items are disposed and removed back to front so the indexes stay valid; the list is then
        /// dropped, so SolutionItems returns null afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (this.solutionItems != null)
                {
                    for (int i = this.solutionItems.Count - 1; i >= 0; i--)
                    {
                        VsSolutionItem t = this.solutionItems[i];
                        if (t != null)
                        {
                            t.Dispose();
                            this.solutionItems.RemoveAt(i);
                        }
                    }

                    this.solutionItems = null;
                }
            }
        }

        /// <summary>
        /// The base state is reset first, then every non-null item, including items flagged
        /// Deleted.
        /// </summary>
        internal override void ResetState()
        {
            base.ResetState();

            if (this.solutionItems != null)
            {
                for (int i = 0; i < this.solutionItems.Count; i++)
                {
                    VsSolutionItem t = this.solutionItems[i];
                    if (t != null)
                    {
                        t.ResetState();
                    }
                }
            }
        }

        #endregion
    }
}
