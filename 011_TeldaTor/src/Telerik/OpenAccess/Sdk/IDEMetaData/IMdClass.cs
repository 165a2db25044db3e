// The IDE metadata layer's class interface (Telerik.OpenAccess.Sdk.IDEMetaData), written from its callers.
using System.Collections;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;

namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// A persistent class's metadata: its fields, fetch groups, indexes and mapping values.
    /// </summary>
    public interface IMdClass
    {
        /// <summary>
        /// Names and package come back as plain strings; IDENTITY_COMPOSITEFIELD and
        /// IDENTITY_SINGLEFIELD are methods that also return strings, not constants.
        /// </summary>
        string getName();
        string getClsPackage();
        string IDENTITY_COMPOSITEFIELD();
        string IDENTITY_SINGLEFIELD();
        /// <summary>
        /// Both field lists are non-generic IList, so their elements arrive typed as object and
        /// each caller casts them.
        /// </summary>
        IList getFieldList();
        IList getActualFieldList();
        IMdField _findField(string name);
        void _removeField(IMdField f);
        void analyze();
        CMWClass _getCls();
        IList getFetchGroupList();
        IMdFetchGroup getFetchGroup(string name);
        /// <summary>
        /// Making a fetch group and adding it are separate calls: _getNewMdFetchGroup returns the
        /// object, and _addFetchGroup takes it in together with the saveElement flag.
        /// </summary>
        IMdFetchGroup _getNewMdFetchGroup(string name);
        void _addFetchGroup(bool saveElement, IMdFetchGroup fgToAdd);
        void _removeFetchGroup(IMdFetchGroup fg);
        IList getIndexList();
        /// <summary>
        /// unique and clustered are passed as strings, not booleans; the created index is returned
        /// to the caller.
        /// </summary>
        IMdIndex _addIndex(string name, string unique, string clustered);
        void _removeIndex(IMdIndex mdIndex);
        IMdClass _getPcSuperclassMdClass();
        bool isNoPCSuperclass();
        bool hasSubclasses();
        bool isInterfaceImplemented(CMWClass clazz);
        /// <summary>
        /// From here down, each mapping value is read and written as a whole IMdValue through a
        /// _get/_set pair.
        /// </summary>
        IMdValue _getIdentityType();
        void _setIdentityType(IMdValue v);
        IMdValue _getObjectIdClass();
        void _setObjectIdClass(IMdValue v);
        IMdValue _getSingleIdField();
        /// <summary>
        /// _setPrimaryKeyFields takes no value and has no matching getter, unlike the pairs around
        /// it.
        /// </summary>
        void _setPrimaryKeyFields();
        IMdValue _getJdbcTableName();
        void _setJdbcTableName(IMdValue v);
        IMdValue _getJdbcDoNotCreateTable();
        void _setJdbcDoNotCreateTable(IMdValue v);
        IMdValue _getJdbcKeyGenerator();
        void _setJdbcKeyGenerator(IMdValue v);
        IMdValue _getJdbcOptimisticLocking();
        void _setJdbcOptimisticLocking(IMdValue v);
        IMdValue _getJdbcOptimsticLockingField();
        void _setJdbcOptimsticLockingField(IMdValue v);
        IMdValue _getPcSuperclass();
        void _setPcSuperclass(IMdValue v);
        IMdValue _getJdbcInheritance();
        void _setJdbcInheritance(IMdValue v);
        IMdValue _getJdbcClassId();
        void _setJdbcClassId(IMdValue v);
        /// <summary>
        /// The class id has a separate bool "No" flag beside its IMdValue, read and set through
        /// this pair.
        /// </summary>
        bool isJdbcClassIdNo();
        void setJdbcClassIdNo(bool no);
        IMdValue GetClassId();
        void SetClassId(IMdValue v);
        IMdValue _getReadOnly();
        void _setReadOnly(IMdValue v);
    }
}
