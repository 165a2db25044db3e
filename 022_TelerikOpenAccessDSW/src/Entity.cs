using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Represents a domain service entity. 
    /// 
    /// This entity is associated with a specific persistent type and contains a list of properties to be included. 
    /// </summary>
    public class Entity : INotifyPropertyChanged
    {
        /// <summary>
        /// Entries are appended by AddValidationError and removed all together by
        /// ClearValidationErrors. HasErrors is derived from this list, and it gates every setter
        /// below.
        /// </summary>
        readonly List<string> validationErrors = new List<string>();
        MetaPersistentType persistentType;
        List<Property> properties;
        bool generate;
        bool insert;
        bool update;
        bool delete;
        Property feedTitle;
        Property feedDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="Entity" /> class
        /// for the specified persistent type, and contains a list of properties to be included.
        /// </summary>
        /// <param name="type">The persistent type for which to generate an entity.</param>
        /// <param name="properties">List of properties to be included.</param>
        public Entity(MetaPersistentType type, List<Property> properties) : this()
        {
            this.PersistentType = type;
            this.Properties = properties;

            // type must not be null. It is dereferenced here, so a null type throws before
            // Generate or any operation flag is set.
            if (type.Table is Telerik.OpenAccess.Metadata.Relational.MetaView)
            {
                this.IsView = true;
            }

            // Order matters. IsView and Generate must be settled first, because the Insert, Update
            // and Delete setters are ignored unless their Enabled checks, which read both, are
            // true. Generate itself only takes effect while there are no validation errors, which
            // holds for a new instance.
            this.Generate = true;
            // For a ReadOnly type the Insert setter is ignored and Insert stays false. Likewise
            // Update and Delete stay false for ReadOnly or InsertOnly types.
            this.Insert = !this.IsView && this.GenerateEnabled;
            this.Update = !this.IsView && this.GenerateEnabled;
            this.Delete = !this.IsView && this.GenerateEnabled;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Entity"/> class.
        /// </summary>
        protected Entity()
        {
        }

        /// <summary>
        /// Gets the associated persistent type.
        /// </summary>
        /// <value>The persistent type.</value>
        public virtual MetaPersistentType PersistentType
        {
            get
            {
                return this.persistentType;
            }
            protected set
            {
                // Casting to object forces a reference comparison, bypassing any overloaded
                // equality operator. The event fires only when a different instance is assigned.
                if ((object)value != (object)this.persistentType)
                {
                    this.persistentType = value;
                    this.OnPropertyChanged("PersistentType");
                }
            }
        }

        /// <summary>
        /// Gets the properties to be included in the domain service.
        /// </summary>
        /// <value>The properties.</value>
        public virtual List<Property> Properties
        {
            get
            {
                return this.properties;
            }
            protected set
            {
                if ((object)value != (object)this.properties)
                {
                    this.properties = value;
                    this.OnPropertyChanged("Properties");
                    // PrimitiveProperties is derived from Properties, so listeners are told it
                    // changed too.
                    this.OnPropertyChanged("PrimitiveProperties");
                }
            }
        }

        /// <summary>
        /// List of the persistent type properties that are primitive.
        /// </summary>
        public virtual List<Property> PrimitiveProperties
        {
            get
            {
                // A new list is built on every read, and it is empty when Properties is null.
                // Adding to the result does not change the entity.
                if (this.Properties == null)
                {
                    return new List<Property>();
                }
                return this.Properties.Where(x => x.IsPrimitive).ToList();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether code should be generated for the persistent type.
        /// </summary>
        /// <value><c>true</c> if code should be generated; otherwise, <c>false</c>.</value>
        public virtual bool Generate
        {
            get
            {
                return this.generate;
            }
            set
            {
                // While validation errors exist, or no persistent type is set, the setter ignores
                // assignments in both directions. This is why AddValidationError switches Generate
                // off before recording the error.
                if (this.GenerateEnabled && value != this.generate)
                {
                    this.generate = value;
                    // The Enabled flags below depend on Generate. The stored Insert, Update and
                    // Delete values are kept as they are.
                    this.OnPropertyChanged("Generate");
                    this.OnPropertyChanged("InsertEnabled");
                    this.OnPropertyChanged("UpdateEnabled");
                    this.OnPropertyChanged("DeleteEnabled");
                    this.OnPropertyChanged("FeedTitleEnabled");
                    this.OnPropertyChanged("FeedDescriptionEnabled");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the persitent type can be generated.
        /// </summary>
        /// <value><c>true</c> if this Entity can generate; otherwise, <c>false</c>.</value>
        public virtual bool GenerateEnabled
        {
            get
            {
                return !this.HasErrors && this.PersistentType != null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether add methods should be generated for the persistent type.
        /// </summary>
        /// <value><c>true</c> if add methods should be generated; otherwise, <c>false</c>.</value>
        public virtual bool Insert
        {
            get
            {
                return this.insert;
            }
            set
            {
                if (this.InsertEnabled && value != this.insert)
                {
                    this.insert = value;
                    this.OnPropertyChanged("Insert");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the methods that alter data can be generated.
        /// </summary>
        /// <value><c>true</c> if this instance can alter data; otherwise, <c>false</c>.</value>
        public virtual bool InsertEnabled
        {
            get
            {
                // Conditions are evaluated left to right. Generate and GenerateEnabled are false
                // without a persistent type, so DataAccessKind is read only when PersistentType is
                // non-null. Keep that check last.
                return !this.IsView && !this.HasErrors && this.Generate && this.GenerateEnabled && this.PersistentType.DataAccessKind != DataAccessKind.ReadOnly;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether update methods should be generated for the persistent type.
        /// </summary>
        /// <value><c>true</c> if update methods should be generated; otherwise, <c>false</c>.</value>
        public virtual bool Update
        {
            get
            {
                return this.update;
            }
            set
            {
                if (this.UpdateEnabled && value != this.update)
                {
                    this.update = value;
                    this.OnPropertyChanged("Update");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the methods that alter data can be generated.
        /// </summary>
        /// <value><c>true</c> if this instance can alter data; otherwise, <c>false</c>.</value>
        public virtual bool UpdateEnabled
        {
            get
            {
                // Update needs a type that is neither ReadOnly nor InsertOnly. Delete reuses this
                // rule unchanged.
                return !this.IsView && !this.HasErrors && this.Generate && this.GenerateEnabled && this.PersistentType.DataAccessKind != DataAccessKind.ReadOnly && this.PersistentType.DataAccessKind != DataAccessKind.InsertOnly;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether delete methods should be generated for the persistent type.
        /// </summary>
        /// <value><c>true</c> if delete methods should be generated; otherwise, <c>false</c>.</value>
        public virtual bool Delete
        {
            get
            {
                return this.delete;
            }
            set
            {
                if (this.DeleteEnabled && value != this.delete)
                {
                    this.delete = value;
                    this.OnPropertyChanged("Delete");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the methods that alter data can be generated.
        /// </summary>
        /// <value><c>true</c> if this instance can alter data; otherwise, <c>false</c>.</value>
        public virtual bool DeleteEnabled
        {
            get
            {
                return this.UpdateEnabled;
            }
        }

        /// <summary>
        /// Gets or sets member of the associated persistent type to be used for the feed title.
        /// </summary>
        /// <value>The feed title property.</value>
        public virtual Property FeedTitle
        {
            get
            {
                return this.feedTitle;
            }
            set
            {
                // A null value clears the feed title, but only while FeedTitleEnabled is true.
                // Otherwise the assignment is silently ignored.
                if (this.FeedTitleEnabled && (object)value != (object)this.feedTitle)
                {
                    this.feedTitle = value;
                    this.OnPropertyChanged("FeedTitle");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the feed title can be set.
        /// </summary>
        /// <value><c>true</c> if the feed title can be set; otherwise, <c>false</c>.</value>
        public virtual bool FeedTitleEnabled
        {
            get
            {
                return this.Generate && this.GenerateEnabled;
            }
        }

        /// <summary>
        /// Gets or sets member of the associated persistent type to be used for the feed description.
        /// </summary>
        /// <value>The feed description property.</value>
        public virtual Property FeedDescription
        {
            get
            {
                return this.feedDescription;
            }
            set
            {
                if (this.FeedDescriptionEnabled && (object)value != (object)this.feedDescription)
                {
                    this.feedDescription = value;
                    this.OnPropertyChanged("FeedDescription");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the feed description can be set.
        /// </summary>
        /// <value><c>true</c> if the feed description can be set; otherwise, <c>false</c>.</value>
        public virtual bool FeedDescriptionEnabled
        {
            get
            {
                return this.FeedTitleEnabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this the associated persistent type is a database view.
        /// </summary>
        /// <value><c>true</c> if this instance is view; otherwise, <c>false</c>.</value>
        public bool IsView
        {
            get;
            protected set;
        }

        #region Validation Members

        /// <summary>
        /// Gets the validation errors that describe why the associated persistent type was not included for generation.
        /// </summary>
        public virtual IEnumerable<string> ValidationErrors
        {
            get
            {
                return this.validationErrors;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are validation errors associated with the entity.
        /// </summary>
        /// <value><c>true</c> if this instance has errors; otherwise, <c>false</c>.</value>
        public virtual bool HasErrors
        {
            get
            {
                return this.ValidationErrors.Any();
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Method
        /// <summary>
        /// Adds the validation error to the entity.
        /// </summary>
        /// <param name="error">The error message to be added.</param>
        public virtual void AddValidationError(string error)
        {
            // This must run before the error is added. Once HasErrors is true, the Generate setter
            // ignores every assignment, and Generate would stay true.
            this.Generate = false;
            this.validationErrors.Add(error);
            // The Insert, Update and Delete setters are gated off once errors exist, so the fields
            // are written directly and the notifications are raised by hand. FeedTitle and
            // FeedDescription keep their values.
            this.update = false;
            this.delete = false;
            this.insert = false;
            this.OnPropertyChanged("Insert");
            this.OnPropertyChanged("Update");
            this.OnPropertyChanged("Delete");
            this.OnPropertyChanged("ValidationErrors");
            this.OnPropertyChanged("HasErrors");
            this.OnPropertyChanged("GenerateEnabled");
            this.OnPropertyChanged("FeedTitleEnabled");
            this.OnPropertyChanged("FeedDescriptionEnabled");
        }

        /// <summary>
        /// Removes any validataion error to the entity.
        /// </summary>
        public virtual void ClearValidationErrors()
        {
            // Clearing first re-enables the Generate setter. Generate still stays false if
            // PersistentType is null.
            this.validationErrors.Clear();
            this.Generate = true;
            this.update = this.UpdateEnabled;
            this.delete = this.DeleteEnabled;
            this.insert = this.InsertEnabled;
            this.OnPropertyChanged("Insert");
            this.OnPropertyChanged("Update");
            this.OnPropertyChanged("Delete");
            this.OnPropertyChanged("ValidationErrors");
            this.OnPropertyChanged("HasErrors");
            this.OnPropertyChanged("GenerateEnabled");
            this.OnPropertyChanged("FeedTitleEnabled");
            this.OnPropertyChanged("FeedDescriptionEnabled");
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local avoids a race where the last handler unsubscribes
            // between the null check and the call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
