/*
 * Connects the OpenAccessLinqDataSource control to its design-time designer. It reads and writes
 * the control's query settings and parameter collections, finds context types and their IQueryable
 * members by reflection and model metadata, and builds DataTable schemas that the designer keeps
 * in its designer state. Control values are reached through the dataSource field. View creation,
 * clone registration, designer-state storage and change events go through owner, so those members
 * need the designer constructor. RefreshSchema ties the parts together: it resolves the context
 * and table, builds a table with MakeDataTable, stores it with SaveSchema, and compares the old
 * and new view schemas to choose which owner event to raise. LoadSchema reads that cached table
 * back only while the stored context and table names still match, unless ForceSchemaRetrieval is
 * set.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.ComponentModel;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess;
#endregion

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Provides data for attaching the OpenAccessLinqDataSource control to different
    /// designer infrastructure like control designers and property editors.
    /// </summary>
    internal class OpenAccessLinqDataSourceWorker
    {
        #region Constants

        /// <summary>
        /// This is the only view name the worker accepts. GetView treats null, empty or this name
        /// in any casing as the default view, and GetViewNames lists only this name.
        /// </summary>
        public const string DefaultViewName = "DefaultView";

        /// <summary>
        /// SaveSchema stores the generated DataTable under this designer-state key, and LoadSchema
        /// reads it back from the same key.
        /// </summary>
        public const string DesignerStateDataSourceSchemaKey = "OpenAccessLinqDataSourceSchema";
        /// <summary>
        /// Key used to store the ContextTypeName in the Design state. We store the ContextTypeName
        /// so that we can determine whether the selected type has changed at any given point in time.
        /// </summary>
        public const string DesignerStateDataSourceContextTypeNameKey = "OpenAccessLinqDataSourceContextTypeName";
        /// <summary>
        /// Key used to store the TableName in the Design state. We store the TableName
        /// so that we can determine whether the selected table has changed at any given point in time.
        /// </summary>
        public const string DesignerStateDataSourceTableNameKey = "OpenAccessLinqDataSourceTableName";


        #endregion

        /// <summary>
        /// Flag to determine if the worker is forcing schema retrieval
        /// </summary>
        private bool _forceSchemaRetrieval;
        /// <summary>
        /// Owner Designer of the worker
        /// </summary>
        private OpenAccessLinqDataSourceDesigner owner;
        /// <summary>
        /// Underlying control of the designer
        /// </summary>
        private OpenAccessLinqDataSource dataSource;
        /// <summary>
        /// Stored live view of the worker
        /// </summary>


        public OpenAccessLinqDataSourceView liveView;
        /// <summary>
        /// Stored designer view of the worker
        /// </summary>

        private OpenAccessLinqDataSourceDesignerDataSourceView _view;

		#region Constructors

        /// <summary>
        /// Creates a new OpenAccessLinqDataSource designer to the owner
        /// </summary>
        /// <param name="owner">The designer which owns this worker</param>
        public OpenAccessLinqDataSourceWorker(OpenAccessLinqDataSourceDesigner owner)
            : this(owner.Component as OpenAccessLinqDataSource)
        {
            // Runs after the chained constructor has stored the component. The component is cast
            // with as, so it becomes null when the designer's component is not an
            // OpenAccessLinqDataSource. Only this constructor sets owner, which the view,
            // designer-state, clone and change-event members use.
            this.owner = owner;
        }

        /// <summary>
        /// Creates a new OpenAccessLinqDataSource for the control passed
        /// </summary>
        /// <param name="dataSource">Control for which the worker will be created</param>
        public OpenAccessLinqDataSourceWorker(OpenAccessLinqDataSource dataSource)
        {
            // This constructor leaves owner null. It suits members that touch only the control,
            // such as the property getters, GetTable and SetDataSourceState.
            this.dataSource = dataSource;
        }

		#endregion

        /// <summary>
        /// Determines if the worker can configure the control's datasource
        /// </summary>
        /// <param name="serviceProvider">Service provider where it can search services</param>
        /// <returns>true if it can configure, false otherwise</returns>
        public bool CanConfigure(IServiceProvider serviceProvider)
        {
            // Configuring needs design-time type discovery. Without a provider, or without an
            // ITypeDiscoveryService from it, there is nothing to search, so the answer is false.
            if (serviceProvider == null)
            {
                return false;
            }

            ITypeDiscoveryService typeDiscoveryService = (ITypeDiscoveryService)(serviceProvider.GetService(typeof(ITypeDiscoveryService)));
            if (typeDiscoveryService == null)
            {
                return false;
            }

            return true;
        }

        public bool CanInsertUpdateDelete()
        {
            // Delegates to the designer view for the default name. The first call therefore also
            // creates that view through owner and caches it.
            return GetView(DefaultViewName).CanModify;
        }

        public bool CanRefreshSchema(IServiceProvider serviceProvider)
        {
            // Refreshing needs both a selected context type and a selected table. Either one null
            // or empty returns false before any service is looked up; the later checks match
            // CanConfigure.
            if ((String.IsNullOrEmpty(ContextTypeName)) || (String.IsNullOrEmpty(TableName)))
            {
                return false;
            }
            if (serviceProvider == null)
            {
                return false;
            }
            ITypeDiscoveryService typeDiscoveryService = (ITypeDiscoveryService)(serviceProvider.GetService(typeof(ITypeDiscoveryService)));
            if (typeDiscoveryService == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each Clone*Parameters method copies one of the control's parameter collections through
        /// CloneParameters. It pairs with the matching Set*ParameterContents method, which replaces
        /// that collection on the control with the given parameters.
        /// </summary>
        public ParameterCollection CloneDeleteParameters()
        {
            return CloneParameters(dataSource.DeleteParameters);
        }

        public ParameterCollection CloneGroupByParameters()
        {
            return CloneParameters(dataSource.GroupByParameters);
        }

        public ParameterCollection CloneInsertParameters()
        {
            return CloneParameters(dataSource.InsertParameters);
        }

        public ParameterCollection CloneOrderByParameters()
        {
            return CloneParameters(dataSource.OrderByParameters);
        }

        public ParameterCollection CloneOrderGroupsByParameters()
        {
            return CloneParameters(dataSource.OrderGroupsByParameters);
        }

        public ParameterCollection CloneSelectParameters()
        {
            return CloneParameters(dataSource.SelectParameters);
        }

        public ParameterCollection CloneUpdateParameters()
        {
            return CloneParameters(dataSource.UpdateParameters);
        }

        public ParameterCollection CloneWhereParameters()
        {
            return CloneParameters(dataSource.WhereParameters);
        }

        /// <summary>
        /// Builds a new collection of the same length and order. Each item is cast to ICloneable,
        /// cloned, registered with owner as an original-and-clone pair, and added. An empty
        /// collection yields an empty one, and the original collection itself is not changed.
        /// </summary>
        public ParameterCollection CloneParameters(ParameterCollection original)
        {
            ParameterCollection newParams = new ParameterCollection();
            foreach (ICloneable originalParam in original)
            {
                Parameter clonedParam = (Parameter)originalParam.Clone();
                // Registration goes through owner, so cloning needs a worker made by the designer
                // constructor.
                RegisterClone(originalParam, clonedParam);
                newParams.Add(clonedParam);
            }
            return newParams;
        }

        public OpenAccessLinqDataSourceDesignerDataSourceView CreateView()
        {
            // Creates a new designer view on every call. GetView is the member that caches one.
            return new OpenAccessLinqDataSourceDesignerDataSourceView(owner);
        }
          

        /// <summary>
        /// Get DataContext types on the development work space.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        internal static IList<OpenAccessLinqDataSourceTypeItem> GetContextTypes(IServiceProvider provider)
        {
            // The candidate types come from ContextUtils using the given provider. A null result
            // is treated as no types, so callers get an empty list rather than null.
            var types = ContextUtils.GetContextCandidateTypes(provider);
          
            IList<OpenAccessLinqDataSourceTypeItem> result = new List<OpenAccessLinqDataSourceTypeItem>();

            if (types != null)
            {
                foreach (Type t in types)
                {
                    // Each CLR type is wrapped in a type item. GetContextType and
                    // IsValidEntitySetPropertyType later match the selection against that item's
                    // DisplayName.
                    OpenAccessLinqDataSourceTypeItem type = new OpenAccessLinqDataSourceTypeItem(t);
                    result.Add(type);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the selected CLR type. If the type is not found, null is returned.
        /// </summary>
        /// <returns>The selected type.</returns>
        public Type GetContextType()
        {
            // Resolves the control's ContextTypeName through the site's service provider. The
            // result is null when no candidate's display name equals it.
            return GetContextType(ContextTypeName, ServiceProvider);
        }

        /// <summary>
        /// Gets the OpenAccessContext instance from the selected DataSource type and OpenAccess instance.
        /// </summary>
        /// <returns>The selected OpenAccessContext</returns>
        internal OpenAccessContext GetContext()
        {
            Type contextType = this.GetContextType();
            try
            {
                // Creates the selected context with one string argument, so only a type with a
                // constructor that takes a single string fits this call.
                return (OpenAccessContext)Activator.CreateInstance(contextType, "FakeConnectionString");
            }
            catch
            {
                // For a resolved type, any exception from construction, including one thrown
                // inside the constructor itself, is replaced by an InvalidOperationException that
                // names the type. The original exception is not attached as the inner exception.
                string message = String.Format("The domain context of type '{0}' used by the OpenAccessLinqDataSource must have a constructor with a string parameter for the connection id.", contextType.FullName);
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Gets the Database instance for the given OpenAccessContext.
        /// </summary>
        /// <param name="context">OpenAccessContext containing the correct Database instance.</param>
        /// <returns></returns>
        internal Database GetDatabase(OpenAccessContext context)
        {
            try
            {
                // Reaches the context's object scope through the non-public instance method
                // GetScope, found by reflection, and then returns that scope's Database.
                MethodInfo scopeGetter = typeof(OpenAccessContext)
                    .GetMethod("GetScope", BindingFlags.NonPublic | BindingFlags.Instance);

                IObjectScope scope = scopeGetter.Invoke(context, null) as IObjectScope;
                return scope.Database;
            }
            catch
            {
            }
            // Any failure on that path ends here with null instead of an exception: a missing
            // method, a null or non-IObjectScope result, or an exception from the invoked method.
            return null;
        }

        /// <summary>
        /// Adds all columns to a data table. Respecting the properties in which
        /// primitive types can be added.
        /// </summary>
        /// <param name="dataTable">Table where the columns will be added.</param>
        /// <param name="tableFields">Primitive members to be added.</param>
        internal static void AddAllColumnsSelectEmpty(DataTable dataTable, IList<MetaPrimitiveMember> tableFields)
        {
            // Adds one column per primitive member, in list order and named after the member. It
            // uses the non-select-new rules of AddDataColumn, so columns keep the member's
            // read-only and identity settings.
            foreach (MetaPrimitiveMember member in tableFields)
            {
                AddDataColumn(dataTable, member, member.Name, false);
            }
        }

        /// <summary>
        /// Maps a metadata primitive member onto a DataColumn. The column joins the table before
        /// its name and type are set. Its DataType is the CLR type of the member's
        /// MetaPrimitiveType.
        /// </summary>
        internal static void AddDataColumn(DataTable table, MetaPrimitiveMember member, string columnName, bool isSelectNew)
        {
            DataColumn column = new DataColumn();
            table.Columns.Add(column);
            column.ColumnName = columnName;
            column.DataType = (member.MemberType as MetaPrimitiveType).ClrType;
            // AllowDBNull is set only when the column metadata states nullability; otherwise the
            // DataColumn default stays in place.
            if (member.Column.IsNullable.HasValue)
                column.AllowDBNull = member.Column.IsNullable.Value;

            // Columns built for a new (...) projection are marked read-only without
            // auto-increment, whatever the member's own settings are.
            if (isSelectNew)
            {
                column.ReadOnly = true;
                column.AutoIncrement = false;
            }
            else
            {
                column.ReadOnly = member.DataAccessKind == DataAccessKind.ReadOnly;
                // Auto-increment needs both an identity member and a backend-calculated column. An
                // identity whose value the backend does not compute stays a plain column.
                column.AutoIncrement = member.IsIdentity && member.Column.IsBackendCalculated;
            }
        }

        /// <summary>
        /// Looks up the GroupBy expression among the entity's properties, ignoring case, and
        /// returns the first match. GroupBy "city" matches a property named City. A null or empty
        /// GroupBy, or one that names no property, gives null.
        /// </summary>
        internal OpenAccessLinqDataSourcePropertyItem GetKeyColumn(List<OpenAccessLinqDataSourcePropertyItem> columns, string groupBy)
        {
            foreach (OpenAccessLinqDataSourcePropertyItem column in columns)
            {
                if (String.Equals(column.Name, groupBy, StringComparison.OrdinalIgnoreCase))
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the persistent type for the type of value returned by the EntitySet property
        /// </summary>
        /// <param name="contextTypeName"></param>
        /// <param name="tableName"></param>
        /// <param name="container"></param>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        internal static MetaPersistentType GetPersistentTypeForEntitySetPropertyType(string contextTypeName, string tableName, MetadataContainer container, IServiceProvider serviceProvider)
        {
            // Resolves the context by display name, finds the named property, and passes its type
            // (Item2) on. A missing context or property passes null, and that yields null.
            var selectedEntitySetPropertyInfo = GetEntitySetPropertyType(contextTypeName, tableName, serviceProvider);
            return GetPersistentTypeForEntitySetPropertyType(selectedEntitySetPropertyInfo == null ? null : selectedEntitySetPropertyInfo.Item2, container);
        }

        /// <summary>
        /// Get the persistent type for the type of value returned by the EntitySet property
        /// </summary>
        /// <param name="contextType"></param>
        /// <param name="tableName"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static MetaPersistentType GetPersistentTypeForEntitySetPropertyType(Type contextType, string tableName, MetadataContainer container)
        {
            // Same as the overload above, but starts from an already resolved context type instead
            // of a display name.
            var selectedEntitySetPropertyInfo = GetEntitySetPropertyType(contextType, tableName);
            return GetPersistentTypeForEntitySetPropertyType(selectedEntitySetPropertyInfo == null ? null : selectedEntitySetPropertyInfo.Item2, container);
        }

        /// <summary>
        /// Get the persistent type for the type of value returned by the EntitySet property
        /// </summary>
        /// <param name="propertyType"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static MetaPersistentType GetPersistentTypeForEntitySetPropertyType(Type propertyType, MetadataContainer container)
        {            
            MetaPersistentType result = null;
            // Only a closed IQueryable<T> is looked up, and the persistent type is matched on T's
            // simple Name alone. Namespaces are not compared, so the first persistent type in the
            // container with that name wins. For example, IQueryable<Customer> looks up a
            // persistent type named Customer.
            if (IsValidEntitySetPropertyType(propertyType))
            {
                string typeName = propertyType.GetGenericArguments()[0].Name;
                result = container.PersistentTypes.FirstOrDefault(t => t.Name.Equals(typeName));   
            }
            return result;
        }


        /// <summary>
        /// Get the type of the property of the selected context type by the selected table.
        /// </summary>
        /// <returns></returns>
        public Tuple<string, Type> GetEntitySetPropertyType()
        {
            // Uses the currently selected context type, and the control's ResourceSetName as the
            // property name.
            Type contextType = this.GetContextType();
            return GetEntitySetPropertyType(contextType, TableName);
        }

        /// <summary>
        /// Get the type of the property of the selected context type by the given table.
        /// </summary>
        /// <param name="contextTypeName"></param>
        /// <param name="tableName"></param>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        internal static Tuple<string, Type> GetEntitySetPropertyType(string contextTypeName, string tableName, IServiceProvider serviceProvider)
        {
            // Resolves the context type by display name first; a name that does not resolve passes
            // null on, which returns null.
            Type contextType = GetContextType(contextTypeName, serviceProvider);
            return GetEntitySetPropertyType(contextType, tableName);
        }

        /// <summary>
        /// Get the type of the property of the given context type by the selected table.
        /// </summary>
        /// <param name="contextType"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        internal static Tuple<string, Type> GetEntitySetPropertyType(Type contextType, string tableName)
        {
            // No context type means no property. This also covers a display name that did not
            // resolve.
            if (contextType == null)
            {
                return null; 
            }

            Type supportedIEnumerables;

            // Contexts derived from OpenAccessContext must expose IQueryable members, while any
            // other type may expose any IEnumerable. String is excluded below because it is itself
            // IEnumerable.
            if (typeof(OpenAccessContext).IsAssignableFrom(contextType))
            {
                supportedIEnumerables = typeof(IQueryable);
            }
            else
            {
                supportedIEnumerables = typeof(IEnumerable);
            }

            Type stringType = typeof(string);
            
            // The property is looked up by its exact, case-sensitive public name. GetTable, by
            // contrast, compares table names ignoring case.
            PropertyInfo memberProperty = contextType.GetProperty(tableName);
            if ((memberProperty != null) && (memberProperty.CanRead))
            {
                Type memberPropertyType = memberProperty.PropertyType;
                if (memberProperty.CanRead &&
                    supportedIEnumerables.IsAssignableFrom(memberPropertyType) &&
                    (!memberPropertyType.Equals(stringType)))
                {
                    // Item1 is the property name and Item2 its declared type, for example
                    // ("Customers", IQueryable<Customer>).
                    return new Tuple<string, Type>(memberProperty.Name, memberPropertyType);
                }
            }

            return null;
        }


        /// <summary>
        /// Searches for the type of the data object based on the type passed.
        /// This only works for IQueryable&lt;T&gt; types.
        /// </summary>
        /// <param name="entitySetType">Type of the IQueryable</param>
        /// <returns>T type if it is IQueryable&lt;T&gt;. Otherwise null.</returns>
        public static OpenAccessLinqDataSourceTypeItem GetEntityTypeFromEntitySetType(Type entitySetType)
        {
            // Wraps the element type for display. The result is null when the set type is null,
            // not generic or not IQueryable.
            Type entityCLRType = GetEntityCLRTypeFromEntitySetType(entitySetType);
            if (entityCLRType != null)
            {
                return new OpenAccessLinqDataSourceTypeItem(entityCLRType);
            }
            return null;
        }

        /// <summary>
        /// Searches for the type of the data object based on the type passed.
        /// This only works for IQueryable&lt;T&gt; types.
        /// </summary>
        /// <param name="entitySetType">Type of the IQueryable</param>
        /// <returns>T type if it is IQueryable&lt;T&gt;. Otherwise null.</returns>
        public static Type GetEntityCLRTypeFromEntitySetType(Type entitySetType)
        {
            if (entitySetType == null)
            {
                return null;
            }

            // Any generic type that is IQueryable counts, and its first generic argument is taken
            // as the entity type. For example, IQueryable<Order> gives Order. This is looser than
            // IsValidEntitySetPropertyType, which requires IQueryable<> itself.
            if (entitySetType.IsGenericType && typeof(IQueryable).IsAssignableFrom(entitySetType))
            {
                return entitySetType.GetGenericArguments()[0];
            }

            return null;
        }

        /// <summary>
        /// Searches the context type for IQueryable&lt;T&gt; properties.
        /// </summary>
        /// <param name="contextTypeName">Name of the type where we'll search EntitySets.</param>
        /// <param name="isSorted">Will the list be sorted?</param>
        /// <returns>Returns the list of tables found in the selected context.</returns>
        public virtual IList<Tuple<string, Type>> GetEntitySets(string contextTypeName, bool isSorted)
        {
            // The search uses the worker's current context type, resolved from ContextTypeName,
            // and keeps sets whose types use horizontal inheritance.
            return GetEntitySets(GetContextType(), isSorted, true);
        }

        /// <summary>
        /// Searches the context type for IQueryable&lt;T&gt; properties.
        /// </summary>
        /// <param name="contextType">Type where we'll search EntitySets.</param>
        /// <param name="isSorted">Will the list be sorted?</param>
        /// <returns>Returns the list of tables found in the selected context.</returns>
        public static IList<Tuple<string, Type>> GetEntitySets(Type contextType, bool isSorted, bool includeTypesWithHorizontalInheritance = true)
        {
            var result = new List<Tuple<string, Type>>();

            // A null context yields an empty list. A type that does not derive from
            // OpenAccessContext is rejected with ArgumentOutOfRangeException.
            if (contextType == null)
            {
                return result;
            }

            if (!typeof(OpenAccessContext).IsAssignableFrom(contextType))
            {
                throw new ArgumentOutOfRangeException("contextType");
            }

            // Metadata is loaded before the loop even when horizontal-inheritance types are kept.
            // A failure to load it throws InvalidOperationException from GetMetadataContainer.
            var container = GetMetadataContainer(contextType);

            // Static properties count as well as instance ones. Only public, readable properties
            // whose type is IQueryable are listed.
            foreach (var property in contextType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                // search for properties which are IQuerayble
                if (property.CanRead && typeof(IQueryable).IsAssignableFrom(property.PropertyType))
                {
                    // With includeTypesWithHorizontalInheritance false, sets whose element type is
                    // mapped with horizontal inheritance are left out.
                    if (includeTypesWithHorizontalInheritance || !IsTypeWithHorizontalInheritance(property, container))
                        result.Add(new Tuple<string, Type>(property.Name, property.PropertyType));
                }
            }

            // sort in place
            if (isSorted)
            {
                // Tuples compare by Item1 first, so the list ends up ordered by property name.
                result.Sort();
            }

            return result;
        }

        /// <summary>
        /// Only property types with exactly one generic argument are checked. That argument is
        /// matched to a persistent type by both name and namespace, and only the Horizontal
        /// inheritance strategy returns true. Non-generic set types and unmapped element types
        /// return false.
        /// </summary>
        private static bool IsTypeWithHorizontalInheritance(PropertyInfo property, MetadataContainer metadataContainer)
        {
            var propertyType = property.PropertyType;
            var typesOfTheCollection = propertyType.GetGenericArguments();

            if (typesOfTheCollection.Count() == 1)
            {
                var typeOfTheCollection = typesOfTheCollection.First();

                var metaEntityModelType = metadataContainer.PersistentTypes.FirstOrDefault(
                    mpt => string.Equals(mpt.Name, typeOfTheCollection.Name) && string.Equals(mpt.Namespace, typeOfTheCollection.Namespace));
                
                if (metaEntityModelType != null && metaEntityModelType.InheritanceStrategy == Telerik.OpenAccess.InheritanceStrategy.Horizontal)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Given a type, it will return the corresponding DbType and TypeCode for it.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="type"></param>
        internal static void SetParameterType(Parameter parameter, Type type)
        {
            // A null type leaves the parameter untouched.
            if (type == null)
            {
                return;
            }

            // Set the DbType
            parameter.DbType = GetDbTypeForType(type);

            // Set the Type
            if (parameter.DbType == DbType.Object)
            {
                // DbType.Object means the type has no dedicated DbType here, so the TypeCode
                // carries the type instead. For example, int? becomes DbType.Object with
                // TypeCode.Int32.
                parameter.Type = GetTypeCodeForType(type);
            }
            else
            {
                // Types that do have a DbType get TypeCode.Empty. For example, Guid gives
                // DbType.Guid with TypeCode.Empty, and TimeSpan gives DbType.Time with
                // TypeCode.Empty.
                parameter.Type = TypeCode.Empty;
            }
        }

        private static TypeCode GetTypeCodeForType(Type type)
        {
            // Nullable and by-ref wrappers are removed first, and the checks then run in this
            // order. For these value types and the sealed String, IsAssignableFrom amounts to type
            // equality. Anything unmatched, such as an enum, a Guid or a class, yields
            // TypeCode.Object.
            type = RemoveNullableFromType(type);

            if (typeof(Boolean).IsAssignableFrom(type))
                return TypeCode.Boolean;
            if (typeof(Byte).IsAssignableFrom(type))
                return TypeCode.Byte;
            if (typeof(Char).IsAssignableFrom(type))
                return TypeCode.Char;
            if (typeof(DateTime).IsAssignableFrom(type))
                return TypeCode.DateTime;
            if (typeof(DBNull).IsAssignableFrom(type))
                return TypeCode.DBNull;
            if (typeof(Decimal).IsAssignableFrom(type))
                return TypeCode.Decimal;
            if (typeof(Double).IsAssignableFrom(type))
                return TypeCode.Double;
            if (typeof(Int16).IsAssignableFrom(type))
                return TypeCode.Int16;
            if (typeof(Int32).IsAssignableFrom(type))
                return TypeCode.Int32;
            if (typeof(Int64).IsAssignableFrom(type))
                return TypeCode.Int64;
            if (typeof(SByte).IsAssignableFrom(type))
                return TypeCode.SByte;
            if (typeof(Single).IsAssignableFrom(type))
                return TypeCode.Single;
            if (typeof(String).IsAssignableFrom(type))
                return TypeCode.String;
            if (typeof(UInt16).IsAssignableFrom(type))
                return TypeCode.UInt16;
            if (typeof(UInt32).IsAssignableFrom(type))
                return TypeCode.UInt32;
            if (typeof(UInt64).IsAssignableFrom(type))
                return TypeCode.UInt64;

            return TypeCode.Object;
        }

        private static DbType GetDbTypeForType(Type type)
        {
            // Only DateTimeOffset, TimeSpan and Guid get a specific DbType, and TimeSpan maps to
            // DbType.Time. Every other type, including the common primitives, returns
            // DbType.Object, so SetParameterType falls back to a TypeCode.
            type = RemoveNullableFromType(type);

            if (typeof(DateTimeOffset).IsAssignableFrom(type))
                return DbType.DateTimeOffset;
            if (typeof(TimeSpan).IsAssignableFrom(type))
                return DbType.Time;
            if (typeof(Guid).IsAssignableFrom(type))
                return DbType.Guid;

            return DbType.Object;
        }

        private static Type RemoveNullableFromType(Type type)
        {
            // Nullable<T> returns T directly. Otherwise, a by-ref type (T&, as seen on ref or out
            // parameters) returns its element type, and any other type comes back unchanged.
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable<>)))
            {
                type = type.GetGenericArguments()[0];

                return type;
            }

            if (type.IsByRef)
            {
                type = type.GetElementType();
            }
            return type;
        }

        /// <summary>
        /// Hard code the values to be added to the SelectParameters, UpdateParameters, and InsertParameters
        /// collections when adding new parameter elements to the markup.
        /// </summary>
        /// <returns>The list of available parameter types.</returns>
        internal static IList<OpenAccessLinqDataSourceTypeItem> GetParameterTypes()
        {
            // Pairs each ASP.NET parameter class with the label shown in the editor; the plain
            // Parameter is labelled None. The list keeps this order.
            return new List<OpenAccessLinqDataSourceTypeItem>()
                {
                    new OpenAccessLinqDataSourceTypeItem(typeof(Parameter), "None"),
                    new OpenAccessLinqDataSourceTypeItem(typeof(CookieParameter), "Cookie"),
                    new OpenAccessLinqDataSourceTypeItem(typeof(ControlParameter), "Control"),
                    new OpenAccessLinqDataSourceTypeItem(typeof(FormParameter), "Form"),
                    new OpenAccessLinqDataSourceTypeItem(typeof(ProfileParameter), "Profile"),
                    new OpenAccessLinqDataSourceTypeItem(typeof(QueryStringParameter), "QueryString"),
                    new OpenAccessLinqDataSourceTypeItem(typeof(SessionParameter), "Session"),
                    new OpenAccessLinqDataSourceTypeItem(typeof(RouteParameter), "RouteData"),
                };
        }

        internal static string GetParameterExpression(IServiceProvider serviceProvider, Parameter parameter, Control control)
        {
            // Null inputs give an empty expression. Otherwise the helper-text flag from the full
            // overload is dropped, so callers of this overload cannot tell an expression from a
            // placeholder key.
            if (serviceProvider == null || parameter == null || control == null)
            {
                return string.Empty;
            }

            bool helperText;
            return GetParameterExpression(serviceProvider, parameter, control, out helperText);
        }

        internal static string GetControlDefaultValuePropertyName(string controlID, IServiceProvider serviceProvider, Control control)
        {
            // Finds the control with the given ID and reads its ControlValueProperty name. An
            // unknown ID, or a control without that attribute, gives an empty string.
            Control targetControl = FindControl(serviceProvider, control, controlID);
            if (targetControl != null)
            {
                return GetDefaultValuePropertyName(targetControl);
            }

            return string.Empty;
        }

        internal static Control FindControl(IServiceProvider serviceProvider, Control control, string controlIdToFind)
        {
            // An empty ID is rejected with ArgumentNullException before any lookup.
            if (String.IsNullOrEmpty(controlIdToFind))
            {
                throw new ArgumentNullException("controlIdToFind");
            }

            // The loop body runs at most once, because every path returns or breaks. It first
            // searches the container of the given control's site, and an unsited control returns
            // null at once.
            while (control != null)
            {
                if ((control.Site != null) && (control.Site.Container != null))
                {
                    IComponent component = control.Site.Container.Components[controlIdToFind];
                    if (component != null)
                    {
                        return component as Control;
                    }

                    // When the ID is not in that container, a site without an IDesignerHost ends
                    // the search with null. With a host, the search falls through to the
                    // provider's designer host below.
                    IDesignerHost host = (IDesignerHost)control.Site.GetService(typeof(IDesignerHost));
                    if (host == null)
                    {
                        return null;
                    }
                    break;
                }
                else
                {
                    return null;
                }
            }

            // Second lookup, in the container of the IDesignerHost from the given provider; this
            // is also reached when control was null from the start. A component found there that
            // is not a Control gives null.
            if (serviceProvider != null)
            {
                IDesignerHost host = (IDesignerHost)serviceProvider.GetService(typeof(IDesignerHost));
                if (host != null)
                {
                    IContainer designerHostContainer = host.Container;
                    if (designerHostContainer != null)
                    {
                        return designerHostContainer.Components[controlIdToFind] as Control;
                    }
                }
            }
            return null;
        }

        internal static string GetDefaultValuePropertyName(Control control)
        {
            // Reads ControlValuePropertyAttribute through TypeDescriptor. A missing attribute, or
            // one with an empty Name, gives an empty string.
            ControlValuePropertyAttribute attribute = (ControlValuePropertyAttribute)(TypeDescriptor.GetAttributes(control)[typeof(ControlValuePropertyAttribute)]);

            if ((attribute != null) && (!String.IsNullOrEmpty(attribute.Name)))
            {
                return attribute.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Turns a parameter into a readable source expression for the editor. isHelperText is true
        /// when the result is not an expression but a placeholder key ending in ExpressionUnknown,
        /// or a class name. Types are matched exactly with GetType(), so a subclass of any of these
        /// parameter classes takes the last branch.
        /// </summary>
        internal static string GetParameterExpression(IServiceProvider serviceProvider, Parameter p, Control control, out bool isHelperText)
        {
            if (p.GetType() == typeof(ControlParameter))
            {
                ControlParameter controlParameter = (ControlParameter)p;

                if (controlParameter.ControlID.Length == 0)
                {
                    isHelperText = true;
                    return "ParameterEditorUserControl_ControlParameterExpressionUnknown";
                }

                // A ControlParameter without a PropertyName falls back to the target control's
                // ControlValueProperty. For example, ControlID TextBox1 on a control whose value
                // property is Text gives TextBox1.Text; if neither name is known, the placeholder
                // key is returned.
                string propName = controlParameter.PropertyName;
                if (propName.Length == 0)
                {
                    // no propertyName provided - we will use the default 
                    propName = GetControlDefaultValuePropertyName(controlParameter.ControlID, serviceProvider, control);
                }

                if (propName.Length > 0)
                {
                    isHelperText = false;
                    return controlParameter.ControlID + "." + propName;
                }
                else
                {
                    // the default PropertyName of the control is not known
                    isHelperText = true;
                    return "ParameterEditorUserControl_ControlParameterExpressionUnknown";
                }
            }
            else if (p.GetType() == typeof(FormParameter))
            {
                FormParameter formParameter = (FormParameter)p;

                if (formParameter.FormField.Length > 0)
                {
                    isHelperText = false;
                    // For example, FormField email gives Request.Form("email"). The invariant
                    // culture keeps the formatting the same whatever the designer's culture is.
                    return String.Format(CultureInfo.InvariantCulture, "Request.Form(\"{0}\")", formParameter.FormField);
                }
                else
                {
                    // the FormField is not set
                    isHelperText = true;
                    return "ParameterEditorUserControl_FormParameterExpressionUnknown";
                }
            }
            else if (p.GetType() == typeof(QueryStringParameter))
            {
                QueryStringParameter queryStringParameter = (QueryStringParameter)p;

                if (queryStringParameter.QueryStringField.Length > 0)
                {
                    isHelperText = false;
                    // For example, QueryStringField id gives Request.QueryString("id"). An empty
                    // field gives the placeholder key instead.
                    return String.Format(CultureInfo.InvariantCulture, "Request.QueryString(\"{0}\")", queryStringParameter.QueryStringField);
                }
                else
                {
                    // QueryStringField is not set
                    isHelperText = true;
                    return "ParameterEditorUserControl_QueryStringParameterExpressionUnknown";
                }
            }
            else if (p.GetType() == typeof(RouteParameter))
            {
                RouteParameter routeParameter = (RouteParameter)p;

                if (routeParameter.RouteKey.Length > 0)
                {
                    isHelperText = false;
                    // For example, RouteKey productId gives Page.RouteData("productId"). An empty
                    // key gives the placeholder key.
                    return String.Format(CultureInfo.InvariantCulture, "Page.RouteData(\"{0}\")", routeParameter.RouteKey);
                }
                else
                {
                    // RouteKey is not set
                    isHelperText = true;
                    return "ParameterEditorUserControl_RouteParameterExpressionUnknown";
                }
            }
            else if (p.GetType() == typeof(CookieParameter))
            {
                CookieParameter cookieParameter = (CookieParameter)p;

                if (cookieParameter.CookieName.Length > 0)
                {
                    isHelperText = false;
                    // For example, CookieName theme gives Request.Cookies("theme").Value, which
                    // reads the cookie's value rather than the cookie itself.
                    return String.Format(CultureInfo.InvariantCulture, "Request.Cookies(\"{0}\").Value", cookieParameter.CookieName);
                }
                else
                {
                    // CookieName is not set
                    isHelperText = true;
                    return "ParameterEditorUserControl_CookieParameterExpressionUnknown";
                }
            }
            else if (p.GetType() == typeof(SessionParameter))
            {
                SessionParameter sessionParameter = (SessionParameter)p;

                if (sessionParameter.SessionField.Length > 0)
                {
                    isHelperText = false;
                    // For example, SessionField cart gives Session("cart"). An empty field gives
                    // the placeholder key.
                    return String.Format(CultureInfo.InvariantCulture, "Session(\"{0}\")", sessionParameter.SessionField);
                }
                else
                {
                    // SessionField is not set
                    isHelperText = true;
                    return "ParameterEditorUserControl_SessionParameterExpressionUnknown";
                }
            }
            else if (p.GetType() == typeof(ProfileParameter))
            {
                ProfileParameter profileParameter = (ProfileParameter)p;

                if (profileParameter.PropertyName.Length > 0)
                {
                    isHelperText = false;
                    // For example, PropertyName Region gives Profile("Region"). An empty name
                    // gives the placeholder key.
                    return String.Format(CultureInfo.InvariantCulture, "Profile(\"{0}\")", profileParameter.PropertyName);
                }
                else
                {
                    // PropertyName is not set
                    isHelperText = true;
                    return "ParameterEditorUserControl_ProfileParameterExpressionUnknown";
                }
            }
            else if (p.GetType() == typeof(Parameter))
            {
                Parameter parameter = p;

                // A plain Parameter shows its DefaultValue as the expression, and a null
                // DefaultValue shows as an empty string. Neither counts as helper text.
                if (parameter.DefaultValue == null)
                {
                    isHelperText = false;
                    return String.Empty;
                }
                isHelperText = false;
                return parameter.DefaultValue;
            }
            else
            {
                // don't recognize this object
                isHelperText = true;
                // Parameter classes not matched above, including subclasses of those classes, are
                // shown by their type name and flagged as helper text.
                return p.GetType().Name;
            }
        }

        public static IList<ControlItem> GetControlItems(IServiceProvider provider, Control control)
        {
            // The designer host is taken from the provider with as, so it is null when the
            // provider offers none. ControlItem.GetControlItems receives it as it is, and its
            // array is copied into a new list.
            IDesignerHost host = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;

            ControlItem[] items = ControlItem.GetControlItems(host, control);
            return new List<ControlItem>(items);
        }

        /// <summary>
        /// Tries to get the Type for the typeName given. 
        /// Returns null if the type isn't found.
        /// </summary>
        /// <param name="typeName">The name of the type</param>
        /// <returns>Requested type. Null if the type isn't loaded.</returns>
        public static Type GetContextType(string typeName, IServiceProvider serviceProvider)
        {
            // Rebuilds the candidate list on every call. It returns the first type whose item
            // DisplayName equals typeName exactly (ordinal, case-sensitive); no match gives null.
            IList<OpenAccessLinqDataSourceTypeItem> contexts = OpenAccessLinqDataSourceWorker.GetContextTypes(serviceProvider);
            OpenAccessLinqDataSourceTypeItem item = contexts.FirstOrDefault(
                t => t.DisplayName == typeName);
            if (item != null)
            {
                return item.Type;
            }
            return null;
        }

        public OpenAccessLinqDataSourceDesignerDataSourceView GetView(string viewName)
        {
            // Any non-empty name other than DefaultView, compared ignoring case, has no view. A
            // null or empty name means the default view.
            if (!String.IsNullOrEmpty(viewName) && !String.Equals(viewName, DefaultViewName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // The designer view is created once through owner and kept in View. Later calls return
            // the same instance until View is set to something else.
            if (View == null)
            {
                View = CreateView();
            }
            return View;
        }

        public string[] GetViewNames()
        {
            // The worker exposes a single view.
            return new string[] { DefaultViewName };
        }

        /// <summary>
        /// Non-primitive metadata types, such as references or collections, are excluded even when
        /// includeEnumerables is true. Primitive ones go on to the CLR type check.
        /// </summary>
        private static bool IncludeProperty(bool includeEnumerables, MetaType type)
        {
            return type is MetaPrimitiveType && IncludeProperty(includeEnumerables, ((MetaPrimitiveType)type).ClrType);
        }

        /// <summary>
        /// With includeEnumerables true every type passes. Otherwise only value types and string
        /// pass: int, DateTime and enums do, but a List&lt;int&gt; does not.
        /// </summary>
        private static bool IncludeProperty(bool includeEnumerables, Type type)
        {
            // only primitive types and enumerables of primitive types should be send up; however,
            // there is no simple way to determine that this property is an enumerable of a primitive type,
            // so we just check enumerables in general.
            return includeEnumerables || type.IsValueType || (type == typeof(string));
        }

        /// <summary>
        /// True only for a resolved context type that is OpenAccessContext itself or derives from
        /// it.
        /// </summary>
        public bool IsOpenAccessContext()
        {
            Type contextType = this.GetContextType();
            return
                contextType != null &&
                (contextType == typeof(OpenAccessContext) || contextType.IsSubclassOf(typeof(OpenAccessContext)));
        }

        /// <summary>
        /// Determines if a type is a primitiv type
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        internal static bool IsPrimitiveType(Type t)
        {
            // Nullable<T> is unwrapped first, so int? counts as primitive. Besides CLR primitives,
            // only string, DateTime and decimal qualify, so a Guid or an enum does not.
            Type underlyingType = Nullable.GetUnderlyingType(t);
            if (underlyingType != null)
            {
                t = underlyingType;
            }
            return t.IsPrimitive || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal);
        }

        /// <summary>
        /// Test if the type of the property of the selected context type by the selected table is valid.
        /// </summary>
        /// <returns></returns>
        public bool IsValidEntitySetPropertyType()
        {
            // Checks the control's current context and table selection.
            return this.IsValidEntitySetPropertyType(this.ContextTypeName, this.TableName, this.ServiceProvider);
        }

        /// <summary>
        /// Test if the type of the property of the given context type by the given table is valid.
        /// </summary>
        /// <param name="contextTypeName"></param>
        /// <param name="tableName"></param>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public bool IsValidEntitySetPropertyType(string contextTypeName, string tableName, IServiceProvider serviceProvider)
        {
            // use always current ContextTypeName - the stored one could be wrong            
            var contextTypeItems = GetContextTypes(this.ServiceProvider);
            // The context is matched by DisplayName among the candidates from the worker's own
            // site provider. Its sorted entity sets are then searched for an exact, case-sensitive
            // table name. No candidates, no matching context or no matching set gives false.
            if ((contextTypeItems != null && contextTypeItems.Count > 0))
            {
                var contextTypeItem = contextTypeItems.FirstOrDefault(c => c.DisplayName == contextTypeName);
                if (contextTypeItem != null)
                {
                    var entitySets = OpenAccessLinqDataSourceWorker.GetEntitySets(contextTypeItem.Type, true);
                    var ownerEntitySet = entitySets.FirstOrDefault(e => e.Item1 == tableName);
                    if (ownerEntitySet != null)
                    {
                        // The set type is turned into its element type before the persistent-type
                        // check.
                        var ownerClrType = OpenAccessLinqDataSourceWorker.GetEntityTypeFromEntitySetType(ownerEntitySet.Item2);
                        var entityClrType = ownerClrType.Type;
                        return this.IsValidPersistentType(entityClrType);
                    }
                }
            }
            return false;
        }
        
        private bool IsValidPersistentType(Type entityClrType)
        {   
            return true;
        }

        /// <summary>
        /// Determines if a property type is valid for using it with OpenAccessLinqDataSource
        /// </summary>
        /// <param name="propertyType">The table (IQueryable)</param>
        /// <returns>True if the type is a closed IQueryable&lt;T&gt;.</returns>
        public static bool IsValidEntitySetPropertyType(Type propertyType)
        {
            // Only types whose generic definition is exactly IQueryable<> pass.
            // IOrderedQueryable<T>, a concrete queryable class and the non-generic IQueryable
            // return false. The element type must also be a real type, not an open generic
            // parameter.
            if (propertyType == null || !propertyType.IsGenericType || propertyType.GetGenericTypeDefinition() != typeof(IQueryable<>))
            {
                return false;
            }

            return !propertyType.GetGenericArguments()[0].IsGenericParameter;
        }

        /// <summary>
        /// Designer-state reads go through owner. The method is virtual, so a subclass can read
        /// from another store.
        /// </summary>
        protected virtual object LoadFromDesignerState(string key)
        {
            return owner.LoadFromDesignerState(key);
        }

        /// <summary>
        /// Loads the schema stored in the designer state, if it still matches the selected context type and table.
        /// </summary>
        /// <returns></returns>
        public DataTable LoadSchema()
        {
            // Unless retrieval is forced, the cached schema counts only when the stored context
            // and table names equal the current ones, ignoring case, and any mismatch returns
            // null. When forced, or when the names match, whatever DataTable is stored under the
            // schema key is returned, or null if none is.
            if (!ForceSchemaRetrieval)
            {
                string storedContextType = LoadFromDesignerState(DesignerStateDataSourceContextTypeNameKey) as string;
                string storedTableName = LoadFromDesignerState(DesignerStateDataSourceTableNameKey) as string;
                if (!String.Equals(storedTableName, TableName, StringComparison.OrdinalIgnoreCase) ||
                    !String.Equals(storedContextType, ContextTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }
            return LoadFromDesignerState(DesignerStateDataSourceSchemaKey) as DataTable;
        }

        /// <summary>
        /// Helper method that creates a column for an aggregate expression
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="isNullable"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        internal static DataColumn MakeAggregateColumn(Type dataType, bool isNullable, string columnName)
        {
            // Aggregate columns are read-only, not unique and never auto-increment. Only the type,
            // name and nullability vary with the caller.
            return new DataColumn()
            {
                ColumnName = columnName,
                DataType = dataType,
                ReadOnly = true,
                AllowDBNull = isNullable,
                Unique = false,
                AutoIncrement = false
            };
        }

        /// <summary>
        /// Makes the data table for the given entity set
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        public DataTable MakeDataTable(OpenAccessLinqDataSourcePropertyItem endpoint)
        {
            // the DataTable name gets overwritten when it is bound (i.e. if Select New { ... } is specified in the query, the new DataTable
            // will have a name called DataTable);
            DataTable dataTable = new DataTable(endpoint.Name)
            {
                Locale = CultureInfo.InvariantCulture
            };

            // The entity type is the set's generic argument. A set type without one gives a table
            // named after the endpoint with no columns.
            Type persistentType = GetEntityCLRTypeFromEntitySetType(endpoint.Type);
            if (persistentType == null)
            {
                return dataTable;
            }

            // Metadata comes from the selected context type, and the persistent type is matched by
            // full name. With no match, the empty table is returned as well.
            MetadataContainer container = GetMetadataContainer(this.GetContextType());

            MetaPersistentType persistentMetaType = container.PersistentTypes.FirstOrDefault(t => string.Equals(t.FullName, persistentType.FullName));
            if (persistentMetaType == null)
            {
                return dataTable;
            }

            // The properties come from metadata primitive members only, unsorted, with
            // non-primitive members excluded.
            List<OpenAccessLinqDataSourcePropertyItem> properties = GetProperties(persistentMetaType, false, true);
            // Checked below: when the entity type counts as primitive, an empty Select yields no
            // schema.
            bool isPrimitiveType = IsPrimitiveType(persistentType);

            // In this case, the user specified some value in the new member expression "new (...)"
            bool isSelectNew = false;
            // Detects a new (...) projection. After trimming, Select must start with new in any
            // casing, and the trimmed rest must begin with ( and end with ). "new (Name, Count()
            // as Total)" sets isSelectNew, while "new Name" and "Name" do not.
            if(Select.Trim().StartsWith("new", StringComparison.OrdinalIgnoreCase)) 
            {
                string memberInit = Select.Trim().Substring(3).Trim();
                isSelectNew = memberInit.StartsWith("(", StringComparison.Ordinal) && memberInit.EndsWith(")", StringComparison.Ordinal);
            }

            // By normal parsing of Projections we know what columns will be selected
            OpenAccessLinqDataSourceSelectBuilder.ParseResult adjustedExpression = new OpenAccessLinqDataSourceSelectBuilder().CreateProjection(GetDataSourceState(), properties);
            // The projection is parsed from a fresh snapshot of the control (GetDataSourceState,
            // which clones every parameter collection). A null Projections list means no schema,
            // and null is returned before the empty-Select case is even considered.
            if (adjustedExpression.Projections == null)
            {
                return null;
            }

            // Add all columns - select is emparty
            if (String.IsNullOrEmpty(Select.Trim()))
            {
                // With an empty Select, every mapped property becomes a column with its own
                // read-only, identity and nullability settings.
                if (isPrimitiveType)
                {
                    return null;
                }
                AddAllColumnsSelectEmpty(dataTable, properties);
                return dataTable;
            }
            else if(!isSelectNew)
            {
                // A non-empty Select that is not a new (...) projection gets no schema here, so
                // callers receive null.
                return null;
            }


            // This holds null when GroupBy names no property (compared case-insensitively). A
            // projection of the group key then gets a read-only column of type object.
            OpenAccessLinqDataSourcePropertyItem key = GetKeyColumn(properties, GroupBy);
            // The endpoint itself types any projection of the whole element (ItField), both for
            // plain columns and for aggregates.
            OpenAccessLinqDataSourcePropertyItem itColumn = endpoint;

            foreach (OpenAccessLinqDataSourceProjection projection in adjustedExpression.Projections)
            {
                // projections have either alias which is used as a name, with function, or without it
                string columnName;
                // For example, a projection of Price aliased Total yields a column named Total,
                // while a plain Price yields Price.
                if (!string.IsNullOrEmpty(projection.Alias))
                {
                    columnName = projection.Alias;
                }
                else
                {
                    columnName = projection.Column.Name;
                }

                // Plain projections copy the column settings of a property item. The group key
                // uses the GroupBy property, ItField uses the endpoint, and anything else uses its
                // own property. isSelectNew is always true at this point, so each such column is
                // read-only.
                if (projection.AggregateFunction == OpenAccessLinqDataSourceAggregateFunctions.None)
                {
                    if (projection.Column == OpenAccessLinqDataSourceSelectBuilder.KeyField)
                    {
                        // With no GroupBy property found, a key projection becomes a nullable,
                        // read-only object column.
                        if (key != null)
                            AddDataColumn(dataTable, key, columnName, isSelectNew);
                        else
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(object), true, columnName));
                    }
                    else if (projection.Column == OpenAccessLinqDataSourceSelectBuilder.ItField)
                    {
                        AddDataColumn(dataTable, itColumn, columnName, isSelectNew);
                    }
                    else
                    {
                        AddDataColumn(dataTable, projection.Column, columnName, isSelectNew);
                    }
                }
                else if (projection.AggregateFunction == OpenAccessLinqDataSourceAggregateFunctions.Count)
                {
                    // Count is always a non-nullable int, whatever it counts.
                    dataTable.Columns.Add(MakeAggregateColumn(typeof(int), false, columnName));
                }
                else
                {
                    Type columnType;
                    bool isNullable;
                    // For ItField the aggregate takes the endpoint's type and is non-nullable;
                    // otherwise it takes the projected property's type and nullability.
                    if (projection.Column == OpenAccessLinqDataSourceSelectBuilder.ItField)
                    {
                        columnType = itColumn.Type;
                        isNullable = false;
                    }
                    else
                    {
                        columnType = projection.Column.Type;
                        isNullable = projection.Column.IsNullable;
                    }

                    // Sum keeps float, double and decimal, maps long and uint to long, and sends
                    // every other type, such as short or byte, to int. For example, Sum over a
                    // uint column gives a long column, and over an int column gives int.
                    if (projection.AggregateFunction == OpenAccessLinqDataSourceAggregateFunctions.Sum)
                    {
                        if (columnType == typeof(float))
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(float), isNullable, columnName));
                        }
                        else if (columnType == typeof(double))
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(double), isNullable, columnName));
                        }
                        else if (columnType == typeof(decimal))
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(decimal), isNullable, columnName));
                        }
                        else if ((columnType == typeof(long)) || (columnType == typeof(uint)))
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(long), isNullable, columnName));
                        }
                        else // assume: (typeof(Int16), typeof(Int32), typeof(SByte))
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(int), isNullable, columnName));
                        }
                    }
                    else if (projection.AggregateFunction == OpenAccessLinqDataSourceAggregateFunctions.Average)
                    {
                        // Average keeps float and decimal and gives double for everything else.
                        // For example, Average over an int column gives a double column.
                        if (columnType == typeof(float))
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(float), isNullable, columnName));
                        }
                        else if (columnType == typeof(decimal))
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(decimal), isNullable, columnName));
                        }
                        else
                        {
                            dataTable.Columns.Add(MakeAggregateColumn(typeof(double), isNullable, columnName));
                        }
                    }
                    else  // assume: Min or Max
                    {
                        // Any other aggregate keeps the source column's type and nullability.
                        dataTable.Columns.Add(MakeAggregateColumn(columnType, isNullable, columnName));
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Wraps ContextUtils.GetMetadataContainer, so any failure surfaces as an
        /// InvalidOperationException that names the context type. The original exception is
        /// discarded.
        /// </summary>
        private static MetadataContainer GetMetadataContainer(Type contextType)
        {
            MetadataContainer container = null;
            try
            {
                container = ContextUtils.GetMetadataContainer(contextType);
            }
            catch
            {
                string message = string.Format("OpenAccessLinqDataSource was not able to obtain metadata from context of type '{0}'. Please fix any problems available in your domain model and rebuild the solution.", contextType.Name);
                throw new InvalidOperationException(message);
            }
            return container;
        }

        /// <summary>
        /// Grouped queries expose each element as object; ungrouped ones keep the table's type.
        /// </summary>
        internal Type GetItType(OpenAccessLinqDataSourcePropertyItem table, bool isGrouped)
        {
            if (!isGrouped)
            {
                return table.Type;
            }
            else
            {
                return typeof(Object);
            }
        }
        
        /// <summary>
        /// Adds all columns to a data table. Respecting the properties in which
        /// primitive types can be added.
        /// </summary>
        /// <param name="dataTable">Table where the columns will be added.</param>
        /// <param name="columns">Primitive members to be added.</param>
        internal static void AddAllColumnsSelectEmpty(DataTable dataTable, List<OpenAccessLinqDataSourcePropertyItem> columns)
        {               
            // Only items whose IsProperty is true become columns; the others are skipped.
            foreach (OpenAccessLinqDataSourcePropertyItem column in columns)
            {
                if (column.IsProperty)
                {
                    AddDataColumn(dataTable, column, column.Name, false);
                }
            }
        }

        /// <summary>
        /// Works like the metadata variant, but copies nullability and uniqueness straight from the
        /// item. Outside a new (...) projection it also builds the table's primary key.
        /// </summary>
        internal static void AddDataColumn(DataTable table, OpenAccessLinqDataSourcePropertyItem column, string columnName, bool isSelectNew)
        {
            DataColumn dataColumn = new DataColumn();
            table.Columns.Add(dataColumn);
            dataColumn.ColumnName = columnName;
            dataColumn.DataType = column.Type;
            dataColumn.AllowDBNull = column.IsNullable;
            dataColumn.Unique = column.IsUnique;

            if (isSelectNew)
            {
                dataColumn.ReadOnly = true;
                dataColumn.AutoIncrement = false;
            }
            else
            {
                dataColumn.ReadOnly = column.IsReadOnly;
                dataColumn.AutoIncrement = column.IsIdentity;

                if (column.IsPrimaryKey)
                {
                    // Appends the column to the existing key rather than replacing it, so several
                    // key members form a composite key. For example, Id and then LineNo give
                    // PrimaryKey [Id, LineNo].
                    table.PrimaryKey = new List<DataColumn>(table.PrimaryKey) { dataColumn }.ToArray();
                }
            }
        }

        /// <summary>
        /// Gets all properties for the selected entity type.
        /// </summary>
        /// <param name="isSorted">If true, the properties will be sorted alphabetically.</param>
        /// <param name="entityType">Type for which the properties will be gotten.</param>
        /// <returns>String list containing the properties for the selected entity type.</returns>
        public static List<OpenAccessLinqDataSourcePropertyItem> GetProperties(Type entityType, bool isSorted, bool includeReferencesAndEnumerables)
        {
            // A null type gives an empty list.
            if (entityType == null)
            {
                return new List<OpenAccessLinqDataSourcePropertyItem>();
            }

            // Public instance fields come first, then public instance properties, each filtered by
            // IncludeProperty.
            var dbFields = entityType.GetFields(BindingFlags.Public | BindingFlags.Instance);
            var dbProperties = entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            var items = new List<OpenAccessLinqDataSourcePropertyItem>();

            foreach (var dbField in dbFields)
            {
                if (IncludeProperty(includeReferencesAndEnumerables, dbField.FieldType))
                {
                    items.Add(new OpenAccessLinqDataSourcePropertyItem(dbField));
                }
            }

            // Properties whose getter implements a method of an interface from a namespace
            // starting with "System." are skipped, such as Count from ICollection<T>. Interfaces
            // declared directly in the System namespace do not match that prefix.
            var systemInterfaceMethods = GetImplementedSystemInterfaceMembers(entityType);

            foreach (var dbProp in dbProperties)
            {
                var getMethod = dbProp.GetGetMethod();
                // A readable property with a non-public getter has a null getMethod here and is
                // kept if its type passes.
                if (dbProp.CanRead && 
                    (getMethod == null || !systemInterfaceMethods.Contains(getMethod))
                    && IncludeProperty(includeReferencesAndEnumerables, dbProp.PropertyType))
                {
                    items.Add(new OpenAccessLinqDataSourcePropertyItem(dbProp));
                }
            }

            if (isSorted)
            {
                items.Sort();
            }

            return items;
        }

        private static IList<MethodInfo> GetImplementedSystemInterfaceMembers(Type entityType)
        {
            // Collects every method the entity uses to implement each matching interface, through
            // the type's interface map. Explicit implementations are included too.
            var systemInterfaces = entityType
                .GetInterfaces()
                .Where(i => i.Namespace.StartsWith("System."));

            var systemInterfaceMethods = new List<MethodInfo>();

            foreach (var systemInterface in systemInterfaces)
            {
                var interfaceMapping = entityType.GetInterfaceMap(systemInterface);
                systemInterfaceMethods.AddRange(interfaceMapping.TargetMethods);
            }

            return systemInterfaceMethods;
        }

        /// <summary>
        /// Gets all properties for the selected persistent type.
        /// </summary>
        /// <param name="isSorted">If true, the properties will be sorted alphabetically.</param>
        /// <param name="entityType">Type for which the properties will be gotten.</param>
        /// <returns>String list containing the properties for the selected entity type.</returns>
        public static List<OpenAccessLinqDataSourcePropertyItem> GetProperties(MetaPersistentType entityType, bool isSorted, bool includeEnumerables)
        {
            List<OpenAccessLinqDataSourcePropertyItem> items = new List<OpenAccessLinqDataSourcePropertyItem>();
            if (entityType == null)
            {
                return items;
            }

            // Members come from MetadataWorker.GetAllPrimitiveMembers, and those without a
            // PropertyName are skipped.
            var primitiveMembers = MetadataWorker.GetAllPrimitiveMembers(entityType);
            foreach (MetaMember member in primitiveMembers)
            {
                if (!String.IsNullOrEmpty(member.PropertyName) && IncludeProperty(includeEnumerables, member.MemberType))
                {
                    items.Add(new OpenAccessLinqDataSourcePropertyItem(member));
                }
            }

            if (isSorted)
            {
                items.Sort();
            }

            return items;
        }

        /// <summary>
        /// Updates the contextType and tableType properties of the control and updates the columns collections.
        /// </summary>
        /// <param name="preferSilent"></param>
        public void RefreshSchema(bool preferSilent)
        {
            try
            {
                // The owner's data-source events stay suppressed for the whole refresh. The outer
                // finally resumes them, even after the early returns below.
                owner.SuppressDataSourceEvents();
                // The current cursor is saved and shown as a wait cursor during the work. The
                // inner finally restores it.
                System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // An unresolved context type ends the refresh. The error dialog appears only
                    // when preferSilent is false.
                    if (this.GetContextType() == null)
                    {
                        if (!preferSilent)
                        {
                            OpenAccessLinqDataSourceDesigner.ShowError(this.ServiceProvider,
                                string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                "The type '{0}' could not be loaded. If the type is located in the App_Code folder, please check that it compiles. If the type is located in a compiled assembly, please check that the assembly is referenced by the project.", 
                                this.ContextTypeName));
                        }
                        return;
                    }

                    // Get the property of the domain context the user has chosen.
                    OpenAccessLinqDataSourcePropertyItem selectedTable = this.GetTable();

                    // A table name that matches no IQueryable member ends the refresh the same
                    // way, and the message names the table.
                    if (selectedTable == null)
                    {
                        if (!preferSilent)
                        {
                            OpenAccessLinqDataSourceDesigner.ShowError(this.ServiceProvider,
                                string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                "The type '{0}' could not be loaded. If the type is located in the App_Code folder, please check that it compiles. If the type is located in a compiled assembly, please check that the assembly is referenced by the project.", 
                                this.TableName));
                        }
                        return;
                    }

                    // The view's schema from before the refresh is kept for comparison. When it is
                    // null, it is read once more with ForceSchemaRetrieval set, which skips the
                    // name check in LoadSchema, and updateCacheVault records that this happened.
                    var liveOldView = GetView(DefaultViewName);
                    var returnOldViewSchemaError = liveOldView.Schema;

                    bool updateCacheVault = false;
                    IDataSourceViewSchema liveOldViewSchema;
                    if (returnOldViewSchemaError == null)
                    {
                        ForceSchemaRetrieval = true;
                        liveOldViewSchema = liveOldView.Schema;
                        ForceSchemaRetrieval = false;
                        updateCacheVault = true;
                    }
                    else
                    {
                        liveOldViewSchema = returnOldViewSchemaError;
                    }

                    // The new schema is built from the selected table. It is stored under the
                    // resolved type's full name and the table's name, which LoadSchema later
                    // compares against.
                    SaveSchema(GetContextType().FullName, selectedTable.Name, MakeDataTable(selectedTable));

                    // The same cached designer view is asked again, so its Schema reflects the
                    // table just stored.
                    var liveNewView = GetView(DefaultViewName);
                    var liveNewViewSchema = liveNewView.Schema;

                    // When the old schema had to be forced and the two schemas are equivalent,
                    // only DataSourceChanged is raised. When they differ, SchemaRefreshed is
                    // raised instead, and equivalent schemas without a forced read raise nothing.
                    if (updateCacheVault && owner.InternalViewSchemasEquivalent(liveOldViewSchema, liveNewViewSchema))
                    {
                        owner.FireOnDataSourceChanged(EventArgs.Empty);
                    }
                    else if (!owner.InternalViewSchemasEquivalent(liveOldViewSchema, liveNewViewSchema))
                    {
                        owner.FireOnSchemaRefreshed(EventArgs.Empty);
                    }
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = cursor;
                }
            }
            finally
            {
                owner.ResumeDataSourceEvents();
            }
        }

        /// <summary>
        /// Gets the selected table.
        /// </summary>
        /// <returns></returns>
        public OpenAccessLinqDataSourcePropertyItem GetTable()
        {
            // Resolves the context type, lists its tables unsorted and returns the first whose
            // name equals TableName ignoring case. Fields are listed before properties, so a field
            // wins a name tie.
            var type = this.GetContextType();
            if (type == null)
            {
                return null;
            }

            var selectedContextType = new OpenAccessLinqDataSourceTypeItem(type);

            if (selectedContextType != null)
            {
                foreach (OpenAccessLinqDataSourcePropertyItem table in GetTables(selectedContextType, false))
                {
                    if (String.Equals(this.TableName, table.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return table;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the context type for IQueryable&lt;T&gt; properties
        /// </summary>
        /// <param name="context">Data context where we are searching for tables</param>
        /// <param name="isSorted">Will the list be sorted?</param>
        /// <returns>Returns the list of tables found in the selected context.</returns>
        public List<OpenAccessLinqDataSourcePropertyItem> GetTables(OpenAccessLinqDataSourceTypeItem context, bool isSorted)
        {
            // Unwraps the type item and searches its CLR type.
            return GetTables(context.Type, isSorted);
        }

        /// <summary>
        /// Searches the context type for IQueryable&lt;T&gt; properties.
        /// </summary>
        /// <param name="contextType">Type where we are searching for tables.</param>
        /// <param name="isSorted">Will the list be sorted?</param>
        /// <returns>Returns the list of tables found in the selected context.</returns>
        public virtual List<OpenAccessLinqDataSourcePropertyItem> GetTables(Type contextType, bool isSorted)
        {
            // A null context type gives an empty list. Unlike GetEntitySets, the context need not
            // derive from OpenAccessContext, and no metadata is loaded.
            if (contextType == null)
            {
                return new List<OpenAccessLinqDataSourcePropertyItem>();
            }

            // Public static and instance fields, and readable properties, count as tables when
            // their type is IQueryable.
            Type supportedIEnumerables = typeof(IQueryable);

            List<OpenAccessLinqDataSourcePropertyItem> result = new List<OpenAccessLinqDataSourcePropertyItem>();

            FieldInfo[] contextFields = contextType.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
            Type strType = typeof(string);

            foreach (FieldInfo memberField in contextFields)
            {
                Type memberFieldType = memberField.FieldType;
                if (supportedIEnumerables.IsAssignableFrom(memberFieldType) &&
                    (!memberFieldType.Equals(strType)))
                {
                    result.Add(new OpenAccessLinqDataSourcePropertyItem(memberField));
                }
            }

            PropertyInfo[] contextProperties = contextType.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
            foreach (PropertyInfo memberProperty in contextProperties)
            {
                Type memberPropertyType = memberProperty.PropertyType;
                if (memberProperty.CanRead &&
                    supportedIEnumerables.IsAssignableFrom(memberPropertyType) &&
                    (!memberPropertyType.Equals(strType)))
                {
                    result.Add(new OpenAccessLinqDataSourcePropertyItem(memberProperty));
                }
            }

            // sort in place
            if (isSorted)
            {
                // Sorting uses the property item's own comparison.
                result.Sort();
            }

            return result;
        }

        public void RegisterClone(object original, object clone)
        {
            // owner keeps the mapping from original to clone; this worker only forwards the pair.
            owner.RegisterClone(original, clone);
        }

        public void SaveSchema(string contextTypeName, string tableName, DataTable schema)
        {
            // Writes the schema together with the two names it was built for. LoadSchema treats
            // the schema as current only while both names still match.
            SaveToDesignerState(DesignerStateDataSourceSchemaKey, schema);
            SaveToDesignerState(DesignerStateDataSourceContextTypeNameKey, contextTypeName);
            SaveToDesignerState(DesignerStateDataSourceTableNameKey, tableName);
        }

        protected virtual void SaveToDesignerState(string key, object value)
        {
            // Designer-state writes go through owner, matching LoadFromDesignerState.
            owner.SaveDesignerState(key, value);
        }

        /// <summary>
        /// Each Set*ParameterContents method replaces one of the control's collections with the
        /// given parameters through SetParameters.
        /// </summary>
        public void SetDeleteParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.DeleteParameters, newParams);
        }

        public void SetGroupByParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.GroupByParameters, newParams);
        }

        public void SetInsertParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.InsertParameters, newParams);
        }

        public void SetOrderByParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.OrderByParameters, newParams);
        }

        public void SetOrderGroupsByParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.OrderGroupsByParameters, newParams);
        }

        public void SetSelectParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.SelectParameters, newParams);
        }

        public void SetUpdateParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.UpdateParameters, newParams);
        }

        public void SetWhereParameterContents(ParameterCollection newParams)
        {
            SetParameters(dataSource.WhereParameters, newParams);
        }

        private void SetParameters(ParameterCollection original, ParameterCollection newParams)
        {
            // Clears the target, then adds the given Parameter objects themselves rather than
            // copies. An empty source leaves the target empty.
            original.Clear();

            foreach (Parameter p in newParams)
            {
                original.Add(p);
            }
        }

        /// <summary>
        /// Writes a whole DataSourceState back to the control. Scalar values go through
        /// SetProperty. The Where, OrderBy, GroupBy, OrderGroupsBy and Select parameter collections
        /// are each cleared and refilled with the state's parameter objects; Insert, Update and
        /// Delete parameters are not touched here.
        /// </summary>
        public void SetDataSourceState(DataSourceState state)
        {
            // These two calls use the object overload, so the value is reset and set even when it
            // has not changed. The string and bool overloads below skip unchanged values.
            SetProperty("AutoGenerateWhereClause", state.AutoGenerateWhereClause);
            SetProperty("AutoGenerateOrderByClause", state.AutoGenerateOrderByClause);
            // Only this method writes the context type and entity set name;
            // SetDataSourceStateFromPropertiesGrid leaves them alone.
            SetProperty("ContextTypeName", this.ContextTypeName, state.ContextTypeName);
            SetProperty("ResourceSetName", dataSource.ResourceSetName, state.EntitySetName);
            SetProperty("Where", dataSource.Where, state.Where);
            dataSource.WhereParameters.Clear();
            foreach (Parameter p in state.WhereParameters)
            {
                dataSource.WhereParameters.Add(p);
            }
            SetProperty("OrderBy", dataSource.OrderBy, state.OrderBy);
            dataSource.OrderByParameters.Clear();
            foreach (Parameter p in state.OrderByParameters)
            {
                dataSource.OrderByParameters.Add(p);
            }
            SetProperty("GroupBy", dataSource.GroupBy, state.GroupBy);
            dataSource.GroupByParameters.Clear();
            foreach (Parameter p in state.GroupByParameters)
            {
                dataSource.GroupByParameters.Add(p);
            }
            SetProperty("OrderGroupsBy", dataSource.OrderGroupsBy, state.OrderGroupsBy);
            dataSource.OrderGroupsByParameters.Clear();
            foreach (Parameter p in state.OrderGroupsByParameters)
            {
                dataSource.OrderGroupsByParameters.Add(p);
            }
            SetProperty("Select", dataSource.Select, state.Select);
            dataSource.SelectParameters.Clear();
            foreach (Parameter p in state.SelectParameters)
            {
                dataSource.SelectParameters.Add(p);
            }
            // The Enable flags are set last, each only when it changes.
            SetProperty("EnableDelete", dataSource.EnableDelete, state.EnableDelete);
            SetProperty("EnableInsert", dataSource.EnableInsert, state.EnableInsert);
            SetProperty("EnableUpdate", dataSource.EnableUpdate, state.EnableUpdate);
        }

        /// <summary>
        /// Handles the clause settings and their parameters the same way as SetDataSourceState. It
        /// leaves ContextTypeName, ResourceSetName and the Enable flags alone, and also replaces
        /// the Insert, Update and Delete parameter collections.
        /// </summary>
        public void SetDataSourceStateFromPropertiesGrid(DataSourceState state)
        {
            SetProperty("AutoGenerateWhereClause", state.AutoGenerateWhereClause);
            SetProperty("AutoGenerateOrderByClause", state.AutoGenerateOrderByClause);
            SetProperty("Where", dataSource.Where, state.Where);
            dataSource.WhereParameters.Clear();
            foreach (Parameter p in state.WhereParameters)
            {
                dataSource.WhereParameters.Add(p);
            }
            SetProperty("OrderBy", dataSource.OrderBy, state.OrderBy);
            dataSource.OrderByParameters.Clear();
            foreach (Parameter p in state.OrderByParameters)
            {
                dataSource.OrderByParameters.Add(p);
            }
            SetProperty("GroupBy", dataSource.GroupBy, state.GroupBy);
            dataSource.GroupByParameters.Clear();
            foreach (Parameter p in state.GroupByParameters)
            {
                dataSource.GroupByParameters.Add(p);
            }
            SetProperty("OrderGroupsBy", dataSource.OrderGroupsBy, state.OrderGroupsBy);
            dataSource.OrderGroupsByParameters.Clear();
            foreach (Parameter p in state.OrderGroupsByParameters)
            {
                dataSource.OrderGroupsByParameters.Add(p);
            }
            SetProperty("Select", dataSource.Select, state.Select);
            dataSource.SelectParameters.Clear();
            foreach (Parameter p in state.SelectParameters)
            {
                dataSource.SelectParameters.Add(p);
            }

            dataSource.InsertParameters.Clear();
            foreach (Parameter p in state.InsertParameters)
            {
                this.dataSource.InsertParameters.Add(p);
            }
            this.dataSource.UpdateParameters.Clear();
            foreach (Parameter p in state.UpdateParameters)
            {
                this.dataSource.UpdateParameters.Add(p);
            }
            this.dataSource.DeleteParameters.Clear();
            foreach (Parameter p in state.DeleteParameters)
            {
                this.dataSource.DeleteParameters.Add(p);
            }
        }

        public DataSourceState GetDataSourceState()
        {
            // Takes a snapshot of the control. Every parameter collection is cloned through
            // CloneParameters, so each clone is registered with owner, and scalar settings are
            // copied as values. The snapshot can be edited and written back with
            // SetDataSourceState.
            return new DataSourceState(
                CloneWhereParameters(),
                CloneOrderByParameters(),
                CloneGroupByParameters(),
                CloneOrderGroupsByParameters(),
                CloneSelectParameters(),
                CloneInsertParameters(),
                CloneUpdateParameters(),
                CloneDeleteParameters())
            {
                ContextTypeName = this.ContextTypeName,
                EntitySetName = this.dataSource.ResourceSetName,
                Where = this.dataSource.Where,
                OrderBy = this.dataSource.OrderBy,
                GroupBy = this.dataSource.GroupBy,
                OrderGroupsBy = this.dataSource.OrderGroupsBy,
                Select = this.dataSource.Select,
                EnableDelete = this.dataSource.EnableDelete,
                EnableInsert = this.dataSource.EnableInsert,
                EnableUpdate = this.dataSource.EnableUpdate,
                AutoGenerateOrderByClause = this.dataSource.AutoGenerateOrderByClause,
                AutoGenerateWhereClause = this.dataSource.AutoGenerateWhereClause,
            };
        }

        public void SetDataSource(OpenAccessLinqDataSource dataSource)
        {
            // Replaces the control that later reads and writes go to.
            this.dataSource = dataSource;
        }


        #region Private Helpers

        private void SetProperty(string propertyName, string oldValue, string newValue)
        {
            // Uses an ordinal, case-sensitive comparison, so a change in letter case alone is
            // still written. Unchanged values are not written.
            if (String.Compare(oldValue, newValue, StringComparison.Ordinal) != 0)
            {
                SetProperty(propertyName, newValue);
            }
        }

        private void SetProperty(string propertyName, bool oldValue, bool newValue)
        {
            // Writes the flag only when it differs from the current value.
            if (oldValue != newValue)
            {
                SetProperty(propertyName, newValue);
            }
        }

        private void SetProperty(string propertyName, object newValue)
        {
            // Finds the property by name through TypeDescriptor, resets it, and then sets the new
            // value on the control.
            PropertyDescriptor prop = TypeDescriptor.GetProperties(dataSource)[propertyName];
            prop.ResetValue(this.dataSource);
            prop.SetValue(dataSource, newValue);
        }

        #endregion

        public bool AutoGenerateOrderByClause
        {
            get
            {
                return this.dataSource.AutoGenerateOrderByClause;
            }
        }

        public bool AutoGenerateWhereClause
        {
            get
            {
                return this.dataSource.AutoGenerateWhereClause;
            }
        }

        public bool CanPage
        {
            get
            {
                // Paging and sorting capabilities come from the runtime control view, not from the
                // designer view.
                return this.LiveView.CanPage;
            }
        }

        public bool CanSort
        {
            get
            {
                return this.LiveView.CanSort;
            }
        }

        private OpenAccessLinqDataSourceView LiveView
        {
            get
            {
                // The runtime view is fetched once from the control through IDataSource.GetView
                // for the default name and cached in liveView.
                if (null == this.liveView)
                {
                    this.liveView = (OpenAccessLinqDataSourceView)((IDataSource)this.dataSource).GetView(DefaultViewName);
                }
                return this.liveView;
            }
        }

        public string ContextTypeName
        {
            get
            {
                return dataSource.ContextTypeName;
            }
            set
            {
                // Ordinal comparison; on a change, the control's property is written directly and
                // DataSourceChanged is raised through owner.
                if (value != ContextTypeName)
                {
                    dataSource.ContextTypeName = value;
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public bool EnableDelete
        {
            get
            {
                return this.dataSource.EnableDelete;
            }
            set
            {
                // Unlike the string properties, the flag is written through the property
                // descriptor before DataSourceChanged is raised.
                if (value != this.EnableDelete)
                {
                    SetProperty("EnableDelete", value);
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public bool EnableInsert
        {
            get
            {
                return this.dataSource.EnableInsert;
            }
            set
            {
                if (value != this.EnableInsert)
                {
                    // Same descriptor-based write and change event as EnableDelete.
                    SetProperty("EnableInsert", value);
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public bool EnableUpdate
        {
            get
            {
                return dataSource.EnableUpdate;
            }
            set
            {
                if (value != EnableUpdate)
                {
                    // Same descriptor-based write and change event as EnableDelete.
                    SetProperty("EnableUpdate", value);
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether we want to obtain the schema (regardless of whether we have any
        /// designer state stored).
        /// </summary>
        internal bool ForceSchemaRetrieval
        {
            get { return _forceSchemaRetrieval; }
            set { _forceSchemaRetrieval = value; }
        }

        public string GroupBy
        {
            get
            {
                return this.dataSource.GroupBy;
            }
            set
            {
                // Values that differ only in letter case count as unchanged and are neither
                // written nor announced; changing City to city does nothing.
                if (!String.Equals(GroupBy, value, StringComparison.OrdinalIgnoreCase))
                {
                    this.dataSource.GroupBy = value;
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public string OrderBy
        {
            get
            {
                return this.dataSource.OrderBy;
            }
            set
            {
                // Uses the same case-insensitive change check as GroupBy.
                if (!String.Equals(OrderBy, value, StringComparison.OrdinalIgnoreCase))
                {
                    this.dataSource.OrderBy = value;
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public string OrderGroupsBy
        {
            get
            {
                return this.dataSource.OrderGroupsBy;
            }
            set
            {
                // Uses the same case-insensitive change check as GroupBy.
                if (!String.Equals(OrderGroupsBy, value, StringComparison.OrdinalIgnoreCase))
                {
                    this.dataSource.OrderGroupsBy = value;
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public string Select
        {
            get
            {
                return this.dataSource.Select;
            }
            set
            {
                // Uses the same case-insensitive change check as GroupBy. MakeDataTable reads this
                // value to decide between an all-columns schema and a projection schema.
                if (!String.Equals(Select, value, StringComparison.OrdinalIgnoreCase))
                {
                    this.dataSource.Select = value;
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public IServiceProvider ServiceProvider
        {
            get
            {
                // The control's site serves as the service provider for type discovery and error
                // dialogs.
                return dataSource.Site;
            }
        }

        public string TableName
        {
            get
            {
                return dataSource.ResourceSetName;
            }
            set
            {
                // The table name is stored as the control's ResourceSetName. Its change check is
                // ordinal, unlike GroupBy's.
                if (value != TableName)
                {
                    dataSource.ResourceSetName = value;
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        internal OpenAccessLinqDataSourceDesignerDataSourceView View
        {
            get
            {
                return _view;
            }
            set
            {
                // Backing store for the designer view cached by GetView. Setting it to null makes
                // the next GetView create a new view.
                _view = value;
            }
        }

        public string Where
        {
            get
            {
                return this.dataSource.Where;
            }
            set
            {
                // Uses the same case-insensitive change check as GroupBy.
                if (!String.Equals(this.Where, value, StringComparison.OrdinalIgnoreCase))
                {
                    dataSource.Where = value;
                    this.owner.FireOnDataSourceChanged(EventArgs.Empty);
                }
            }
        }
    }
}
