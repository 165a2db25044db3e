/*
 * Drives the wizard's opening page. It supplies a fixed title and an empty short name, and on each
 * activation it lets the base class run first and then asks its view to refresh. It keeps no
 * settings and reads nothing from the session itself.
 */
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.L2SConverter.UI.Views;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.L2SConverter.UI.ViewModels
{
    public class StartViewModel : PartViewModel<IStartView>
    {
        #region Fields

        private const string StartViewTitle = "LINQ to SQL Conversion Wizard";

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless form builds and uses its own StartView.
        /// </summary>
        public StartViewModel()
            : this(new StartView())
        {
        }

        public StartViewModel(IStartView view) : base(view)
        {
        }

        #endregion

        #region Properties

        public override string Title
        {
            get
            {
                return StartViewModel.StartViewTitle;
            }
        }

        public override string ShortName
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region Overrides of PartViewModel<IStartViewModel,IStartView>

        public override void Activate(IStoreDataContainer session)
        {
            // RefreshState is called after base activation has finished.
            base.Activate(session);
            View.RefreshState();
        }

        #endregion
    }
}
