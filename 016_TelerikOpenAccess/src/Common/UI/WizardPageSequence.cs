using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The pages of a wizard in order and the current one. The pages after the current one can be
    /// replaced when a choice on the current page decides how the wizard goes on.
    /// </summary>
    internal class WizardPageSequence
    {
        private readonly List<IViewModelRegistration> initialPages;
        private List<IViewModelRegistration> pages;
        private int current;

        public WizardPageSequence(IEnumerable<IViewModelRegistration> pages)
        {
            this.initialPages = new List<IViewModelRegistration>(pages);
            this.ResetSequence();
        }

        public IViewModelRegistration CurrentPage
        {
            get { return this.current < this.pages.Count ? this.pages[this.current] : null; }
        }

        public bool CanMoveToNextPage
        {
            get { return this.current < this.pages.Count - 1; }
        }

        public bool CanMoveToPreviousPage
        {
            get { return this.current > 0; }
        }

        /// <summary>
        /// Finishing is possible on the last page.
        /// </summary>
        public bool CanFinishWizard
        {
            get { return this.pages.Count > 0 && !this.CanMoveToNextPage; }
        }

        public IViewModelRegistration NextPage()
        {
            if (this.CanMoveToNextPage)
            {
                this.current++;
            }
            return this.CurrentPage;
        }

        public IViewModelRegistration PreviousPage()
        {
            if (this.CanMoveToPreviousPage)
            {
                this.current--;
            }
            return this.CurrentPage;
        }

        /// <summary>
        /// Back to the first page, with the pages the sequence was created with.
        /// </summary>
        public void ResetSequence()
        {
            this.pages = new List<IViewModelRegistration>(this.initialPages);
            this.current = 0;
        }

        /// <summary>
        /// The given pages follow the current one instead of those that followed it.
        /// </summary>
        public void ChangeNextViewModelSequence(IEnumerable<IViewModelRegistration> nextPages)
        {
            this.pages.RemoveRange(this.current + 1, this.pages.Count - this.current - 1);
            this.pages.AddRange(nextPages);
        }
    }
}
