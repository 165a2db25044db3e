/*
 * Reads the exception list from the shared session in Initialize and notifies the view. Finish
 * then walks the same list and sets IsNew to false on each entry. Finish relies on Initialize
 * having run first, because Exceptions is null until then.
 */
namespace Telerik.OpenAccess.Profiler
{
    using System.Collections.Generic;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.ProfilerDataAdapter;

    /// <summary>
    /// The captured exceptions, kept in the session under "Exceptions". Showing them marks them
    /// as seen (no longer new).
    /// </summary>
    public class ExceptionsViewModel : PartViewModel<IExceptionsView>
    {
        public const string SessionKey = "Exceptions";

        public ExceptionsViewModel() : this(new ExceptionsView()) { }

        public ExceptionsViewModel(IExceptionsView view) : base(view) { }

        public IList<ExceptionInformation> Exceptions { get; private set; }

        public override void Initialize(IStoreDataContainer session)
        {
            // Whatever the session holds under SessionKey is used as is; if it is null, Finish
            // returns without changes.
            this.Exceptions = session.GetData<IList<ExceptionInformation>>(SessionKey);
            OnPropertyChanged("Exceptions");
        }

        public override void Finish()
        {
            if (this.Exceptions == null)
            {
                return;
            }

            foreach (ExceptionInformation exception in this.Exceptions)
            {
                // The flag is changed on the entries themselves, so any other holder of these
                // objects sees them as no longer new.
                exception.IsNew = false;
            }
        }

        public override string Title
        {
            get { return "Exceptions"; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }
    }
}
