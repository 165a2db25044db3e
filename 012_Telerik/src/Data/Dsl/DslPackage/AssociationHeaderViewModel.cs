/*
 * Holds the association name typed into one part of a multi-step dialog and tracks whether it has
 * changed. When the part is deactivated, it copies the name into the shared AssociationDataModel,
 * which it reads from the session under the key "AssociationDataModel". Finish and Cancel clear
 * the name and the dirty flag before handing off to the base class. Validation accepts only a
 * non-empty name that passes Utils.IsValidIdentifier, and records the outcome in IsDataValid.
 */
using Telerik.OpenAccess.Common.UI;
namespace Telerik.Data.Dsl.DslPackage
{
    public class AssociationHeaderViewModel : PartViewModel<IAssociationHeaderView>
    {
        #region Constructors
        public AssociationHeaderViewModel()
            : this(new AssociationHeaderView())
        {

        }

        public AssociationHeaderViewModel(IAssociationHeaderView view)
            : base(view)
        {
        }
        #endregion
        private string associationName;
        private AssociationDataModel associationDataModel;
        private bool isDirty;
        #region PartViewModel Member
        public override void Initialize(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
        {
            AssociationDataModel associationDataModel = session.GetData<AssociationDataModel>("AssociationDataModel");
            this.associationDataModel = associationDataModel;
        }

        public override void Activate(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
        {
            base.Activate(session);
        }

        public override void Deactivate(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
        {
            base.Deactivate(session);

            // The model is fetched from the session again at this point. The name is copied as it
            // stands, even when it is empty or has not passed validation.
            AssociationDataModel associationDataModel = session.GetData<AssociationDataModel>("AssociationDataModel");

            associationDataModel.AssociationName = AssociationName;
        }

        public override void Finish()
        {
            // Clearing the name through the property marks it dirty whenever the old name was
            // non-empty, so the flag has to be reset after this line, not before it.
            this.AssociationName = string.Empty;
            this.IsDirty = false;
            base.Finish();
        }

        public override void Cancel()
        {
            this.AssociationName = string.Empty;
            this.IsDirty = false;

            base.Cancel();
        }
        #endregion

        public string AssociationName
        {
            get
            {
                return this.associationName;
            }
            set
            {
                // Only a real change stores the value, sets IsDirty and raises the notification.
                // Assigning the same string leaves the dirty flag untouched.
                if (this.associationName != value)
                {
                    this.associationName = value;
                    this.IsDirty = true;
                    OnPropertyChanged("AssociationName");
                }
            }
        }

        /// <summary>
        /// The property setter marks a changed name as dirty, and the next line replaces that with
        /// the caller's flag. For example, SetAssociationName("Orders", false) leaves IsDirty false
        /// even though the name changed.
        /// </summary>
        internal void SetAssociationName(string associationName, bool isDirty)
        {
            this.AssociationName = associationName;
            this.IsDirty = isDirty;
        }

        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
            set
            {
                this.isDirty = value;
            }
        }

        /// <summary>
        /// Both Title and ShortName return empty strings, so this part supplies no caption of its
        /// own.
        /// </summary>
        public override string Title
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ShortName
        {
            get
            {
                return string.Empty;
            }
        }

        #region Validation
        public override void Validate()
        {
            base.Validate();
            ValidateProperty("AssociationName");
        }

        /// <summary>
        /// IsDataValid is reset to true on every call, so it reflects only the latest property
        /// checked. A null or empty name fails first, then the identifier check runs, and any other
        /// property name goes straight to the base class.
        /// </summary>
        public override string ValidateProperty(string propertyName)
        {
            this.IsDataValid = true;
            if (propertyName.Equals("AssociationName"))
            {
                if (string.IsNullOrEmpty(this.AssociationName))
                {
                    this.IsDataValid = false;
                    return "You cannot create an association without a name";
                }

                if (!Utils.IsValidIdentifier(AssociationName, "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}"))
                {
                    this.IsDataValid = false;
                    return Telerik.OpenAccess.Common.UI.Properties.Resources.InvalidIdentifierMessage;
                }
            }

            return base.ValidateProperty(propertyName);
        }

        #endregion
    }
}
