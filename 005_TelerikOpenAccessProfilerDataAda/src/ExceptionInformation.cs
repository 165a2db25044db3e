/*
 * Wraps an exception for display by deriving a one-line ShortName, a Type label and the full
 * Details text from it. It records when it was created and carries an IsNew flag whose changes are
 * raised through PropertyChanged.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.ComponentModel;

    public class ExceptionInformation : INotifyPropertyChanged
    {
        private bool isNew;

        private DateTime timestamp;

        public ExceptionInformation(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            Exception = exception;
            // The prefix comes from the outer exception type, but the message comes from the
            // innermost one. For example, an InvalidOperationException wrapping an IOException
            // with message "x" gives "InvalidOperationException: x". A
            // ProfilerMissingDataException gets no prefix, only its innermost message.
            string typePrefix = Exception is ProfilerMissingDataException ? string.Empty : exception.GetType().Name + ": ";
            ShortName = typePrefix + GetInnerException(exception).Message;

            IsNew = true;
            // DateTime.Now has Local kind, so the ToLocalTime call in Timestamp returns this value
            // unchanged.
            timestamp = DateTime.Now;
        }

        /// <summary>
        /// Follows InnerException links to the deepest exception and returns the argument itself
        /// when it has no inner exception.
        /// </summary>
        private Exception GetInnerException(Exception exception)
        {
            Exception innerEx = exception;
            while (innerEx.InnerException != null)
            {
                innerEx = innerEx.InnerException;
            }

            return innerEx;
        }

        public Exception Exception
        {
            get;
            private set;
        }

        public string ShortName
        {
            get;
            private set;
        }

        public bool IsNew
        {
            get
            {
                return this.isNew;
            }

            set
            {
                if (this.isNew != value)
                {
                    this.isNew = value;
                    OnPropertyChanged("IsNew");
                }
            }
        }

        public DateTime Timestamp
        {
            get
            {
                return this.timestamp.ToLocalTime();
            }
        }

        /// <summary>
        /// The constructor rejects null, so the null branch is not reached in practice.
        /// Missing-data exceptions read as "Warning". Any other exception reads as the innermost
        /// type's name, which can differ from the outer type name used in ShortName.
        /// </summary>
        public string Type
        {
            get
            {
                if (this.Exception == null)
                {
                    return null;
                }
                else
                {
                    if (this.Exception is ProfilerMissingDataException)
                    {
                        return "Warning";
                    }

                    var innerEx = GetInnerException(this.Exception);

                    return innerEx.GetType().Name;
                }
            }
        }

        public string Details
        {
            get
            {
                if (this.Exception == null)
                {
                    return string.Empty;
                }

                return this.Exception.ToString();
            }

            // Any assigned value is discarded; Details always reflects Exception.ToString().
            set
            {
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
