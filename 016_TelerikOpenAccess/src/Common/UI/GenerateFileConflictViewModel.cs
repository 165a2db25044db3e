using Telerik.OpenAccess.Common.UI;
using static Telerik.OpenAccess.Common.UI.Utils;
using System.Windows.Input;
using System.IO;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Backs the dialog that asks whether to overwrite an existing generated file. Callers read
    /// ReplaceConfirmed and DoForAllConflicts after it closes.
    /// </summary>
    public class GenerateFileConflictViewModel : ViewModelBase<IGenerateFileConflictView>
    {
        #region Fields

        private bool doForAllConflicts;
        private string filePath;
        private ICommand replaceConfirmedCommand;
        private ICommand replaceRejectedCommand;
        private string replaceTitle;
        private string replaceDescription;
        private string dontReplaceTitle;
        private string dontReplaceDescription;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The option texts go straight into the fields, so no change notifications are raised
        /// before the view binds.
        /// </summary>
        public GenerateFileConflictViewModel(IGenerateFileConflictView view, string replaceTitle, string replaceDescription, 
            string dontReplaceTitle, string dontReplaceDescription) : base(view)
        {
            this.replaceTitle = replaceTitle;
            this.replaceDescription = replaceDescription;
            this.dontReplaceTitle = dontReplaceTitle;
            this.dontReplaceDescription = dontReplaceDescription;            
        }

        #endregion

        /// <summary>
        /// Specify the title for the replace option.
        /// </summary>
        public virtual string ReplaceTitle
        {
            get { return this.replaceTitle; }

            set
            {
                if (value != this.replaceTitle)
                {
                    this.replaceTitle = value;
                    OnPropertyChanged("ReplaceTitle");
                }
            }
        }

        /// <summary>
        /// Specify the description for the replace option.
        /// </summary>
        public virtual string ReplaceDescription
        {
            get { return this.replaceDescription; }

            set
            {
                if (value != this.replaceDescription)
                {
                    this.replaceDescription = value;
                    OnPropertyChanged("ReplaceDescription");
                }
            }
        }

        /// <summary>
        /// Specify the title for the do not replace option.
        /// </summary>
        public virtual string DontReplaceTitle
        {
            get { return this.dontReplaceTitle; }

            set
            {
                if (value != this.dontReplaceTitle)
                {
                    this.dontReplaceTitle = value;
                    OnPropertyChanged("DontReplaceTitle");
                }
            }
        }

        /// <summary>
        /// Specify the description for the do not replace option.
        /// </summary>
        public virtual string DontReplaceDescription
        {
            get { return this.dontReplaceDescription; }

            set
            {
                if (value != this.dontReplaceDescription)
                {
                    this.dontReplaceDescription = value;
                    OnPropertyChanged("DontReplaceDescription");
                }
            }
        }

        /// <summary>
        /// Specify whether this choice applies to all conflicts.
        /// </summary>
        public virtual bool DoForAllConflicts
        {
            get { return this.doForAllConflicts; }

            set
            {
                if (value != this.doForAllConflicts)
                {
                    this.doForAllConflicts = value;
                    OnPropertyChanged("DoForAllConflicts");
                }
            }
        }

        /// <summary>
        /// Path to the file which is being replaced.
        /// See also <see cref="FileName"/> and <see cref="FileNameWithoutExtension"/> properties.
        /// </summary>
        public virtual string FilePath
        {
            get { return this.filePath; }

            set
            {
                if (value != this.filePath)
                {
                    this.filePath = value;
                    OnPropertyChanged("FilePath");

                    // FileName and FileNameWithoutExtension have no fields of their own and are
                    // derived from FilePath. Their change must be raised here, or bound text keeps
                    // showing the old name.
                    OnPropertyChanged("FileName");
                    OnPropertyChanged("FileNameWithoutExtension");
                }
            }
        }

        /// <summary>
        /// The name of the file which is being replaced (e.g. Invoice.cs)
        /// See also <seealso cref="FilePath"/> property.
        /// </summary>
        public virtual string FileName
        {
            get { return PathUtility.Instance.GetFileName(this.FilePath); }
        }

        /// <summary>
        /// The name of the file which is being replaced without its extension (e.g. Invoice)
        /// See also <seealso cref="FilePath"/> property.
        /// </summary>
        public virtual string FileNameWithoutExtension
        {
            get { return PathUtility.Instance.GetFileNameWithoutExtension(this.FilePath); }
        }

        /// <summary>
        /// Whether the replace option has been chosen.
        /// </summary>
        public virtual bool ReplaceConfirmed { get; protected set; }        

        public ICommand ReplaceConfirmedCommand
        {
            get
            {
                // Created on first access and cached, so the view always binds to the same command
                // instance.
                if (this.replaceConfirmedCommand == null)
                    this.replaceConfirmedCommand = new RelayCommand(p => 
                        this.OnReplaceConfirmed());
                return this.replaceConfirmedCommand;
            }
        }

        public ICommand ReplaceRejectedCommand
        {
            get
            {
                if (this.replaceRejectedCommand == null)
                    this.replaceRejectedCommand = new RelayCommand(p => 
                        this.OnReplaceRejected());
                return this.replaceRejectedCommand;
            }
        }

        /// <summary>
        /// ReplaceConfirmed is set before DialogResult, so the answer is already in place when the
        /// view reacts to the result.
        /// </summary>
        protected virtual void OnReplaceConfirmed()
        {
            this.ReplaceConfirmed = true;
            this.View.DialogResult = true;
        }

        /// <summary>
        /// DialogResult is true here as well, so it only says that an answer was given; replace
        /// versus keep must be read from ReplaceConfirmed.
        /// </summary>
        protected virtual void OnReplaceRejected()
        {
            this.ReplaceConfirmed = false;
            this.View.DialogResult = true;
        }        
    }
}
