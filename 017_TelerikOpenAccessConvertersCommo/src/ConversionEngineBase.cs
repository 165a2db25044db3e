using System;
using System.ComponentModel.Design.Serialization;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Base converting engine.
    /// </summary>
    public abstract class ConversionEngineBase
    {
        /// <summary>
        /// Gets or sets the OA meta model.
        /// </summary>
        /// <value>
        /// The OA meta model.
        /// </value>
        public MetadataContainer OAMetaModel { get; set; }

        /// <summary>
        /// Occurs when a table entity is converted into a entity.
        /// </summary>
        public event EventHandler<TableConversionEventArgs> TableConverted;

        /// <summary>
        /// Occurs when a view entity is converted into a entity.
        /// </summary>
        public event EventHandler<TableConversionEventArgs> ViewConverted;

        /// <summary>
        /// Occurs when a persistent type column is converted into a field.
        /// </summary>
        public event EventHandler<ColumnConversionEventArgs> ColumnConverted;

        /// <summary>
        /// Occurs when a stored procedure is converted into a method.
        /// </summary>
        public event EventHandler<StoredProcedureEventArgs> StoredProcedureConverted;

        /// <summary>
        /// Occurs when a stored procedure parameter is converted into a method parameter.
        /// </summary>
        public event EventHandler<StoredProcedureParamEventArgs> StoredProcedureParameterConverted;

        /// <summary>
        /// Occurs when an entity is converted into a persistent type.
        /// </summary>
        public event EventHandler<PersistentTypeEventArgs> PersistentTypeConverted;

        /// <summary>
        /// Occurs when a stored procedure is converted into a CRUD stored procedure.
        /// </summary>        
        public event EventHandler<TableConversionEventArgs> CrudStoredProcedureConverted;

        /// <summary>
        /// Occurs when a member (field or property) of a persistent type is converted.
        /// </summary>
        public event EventHandler<PersistentTypeMemberEventArgs> PersistentTypeMemberConverted;

        /// <summary>
        /// Performs initialization tasks of the engine.
        /// </summary>
        protected abstract void InitializeEngine(ConversionSettingsBase conversionSettings);

        /// <summary>
        /// Creates the general model settings.
        /// </summary>
        protected abstract void CreateModelSettings();

        /// <summary>
        /// Invokes TableConverted event.
        /// </summary>
        protected virtual void OnTableConverted(TableConversionEventArgs e)
        {
            if (this.TableConverted != null)
            {
                this.TableConverted(this, e);
            }
        }

        /// <summary>
        /// Invokes ViewConverted event.
        /// </summary>
        protected virtual void OnViewConverted(TableConversionEventArgs e)
        {
            if (this.ViewConverted != null)
            {
                this.ViewConverted(this, e);
            }
        }

        /// <summary>
        /// Invokes ColumnConverted event.
        /// </summary>
        protected virtual void OnColumnConverted(ColumnConversionEventArgs e)
        {
            if (this.ColumnConverted != null)
            {
                this.ColumnConverted(this, e);
            }
        }

        /// <summary>
        /// Invokes StoredProcedureConverted event.
        /// </summary>
        protected virtual void OnStoredProcedureConverted(StoredProcedureEventArgs e)
        {
            if (this.StoredProcedureConverted != null)
            {
                this.StoredProcedureConverted(this, e);
            }
        }

        /// <summary>
        /// Invokes StoredProcedureParameterConverted event.
        /// </summary>
        protected virtual void OnStoredProcedureParameterConverted(StoredProcedureParamEventArgs e)
        {
            if (this.StoredProcedureParameterConverted != null)
            {
                this.StoredProcedureParameterConverted(this, e);
            }
        }

        /// <summary>
        /// Invokes PersistentTypeConverted event.
        /// </summary>
        protected virtual void OnPersistentTypeConverted(PersistentTypeEventArgs e)
        {
            if (this.PersistentTypeConverted != null)
            {
                this.PersistentTypeConverted(this, e);
            }
        }

        /// <summary>
        /// Invokes CrudStoredProcedureConverted event.
        /// </summary>
        protected virtual void OnCrudStoredProcedureConverted(TableConversionEventArgs e)
        {
            if (this.CrudStoredProcedureConverted != null)
            {
                this.CrudStoredProcedureConverted(this, e);
            }
        }

        /// <summary>
        /// This raises PersistentTypeMemberConverted to subscribers, if there are any.
        /// </summary>
        protected virtual void OnPersistentTypeMemberConverted(PersistentTypeMemberEventArgs e)
        {
            if (this.PersistentTypeMemberConverted != null)
            {
                this.PersistentTypeMemberConverted(this, e);
            }
        }

        /// <summary>
        /// Converts the model to OpenAccess.
        /// </summary>
        /// <returns>An instance of ConversionResultBase.</returns>
        public virtual ConversionResultBase ConvertToOA(ConversionSettingsBase conversionSettings)
        {
            // The engine must be initialized with the settings before any convert step runs.
            this.InitializeEngine(conversionSettings);

            // The steps run in a fixed order. Tables come first so persistent types can be built
            // from them. CRUD procedures and navigation members then refer to types that already
            // exist, and functions come last before the result is built.
            this.CreateModelSettings();
            this.ConvertTables();
            this.ConvertPersistentTypes();
            this.ConvertCrudStoredProcedures();
            this.ConvertNavigationMembers();
            this.ConvertFunctions();
            return this.CreateConversionResult();
        }

        /// <summary>
        /// Converts the tables.
        /// </summary>
        protected abstract void ConvertTables();

        /// <summary>
        /// Creates CRUD stored procedures.
        /// </summary>
        protected abstract void ConvertCrudStoredProcedures();

        /// <summary>
        /// Converts the persistent types.
        /// </summary>
        protected abstract void ConvertPersistentTypes();

        /// <summary>
        /// Converts the navigation members.
        /// </summary>
        protected abstract void ConvertNavigationMembers();

        /// <summary>
        /// Converts the functions.
        /// </summary>
        protected abstract void ConvertFunctions();

        /// <summary>
        /// Creates the conversion result.
        /// </summary>
        /// <returns>An instance of ConversionResultBase type.</returns>
        protected abstract ConversionResultBase CreateConversionResult();
    }
}
