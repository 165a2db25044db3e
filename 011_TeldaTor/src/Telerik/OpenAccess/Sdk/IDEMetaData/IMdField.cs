// The IDE metadata layer's field interfaces (Telerik.OpenAccess.Sdk.IDEMetaData), written from their callers.
using System.Collections;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;

namespace Telerik.OpenAccess.Sdk.IDEMetaData
{
    /// <summary>
    /// A persistent field's metadata: its category, persistence modifier, inverse and mapping.
    /// </summary>
    public interface IMdField
    {
        string getName();
        string getQName();
        int getCategory();
        CMWField getField();
        CMWClass _getFieldType();
        int _getFieldComponentTypeCode();
        IMdClass _getMdClass();
        IMdClass _getColElementTypeMdClass();
        int getPersistenceModifierInt();
        void setPersistenceModifierInt(int pm);
        void clearManaged();
        string getInverseStr();
        void setInverseStr(string s);
        IMdField _getInverseField();
        IMdField _getFieldWeAreInverseFor();
        IMdValue _getInverseOneToMany();
        void _setInverseOneToMany(IMdValue v);
        IMdValue _getOtherSideOfManyToMany();
        void _setOtherSideOfManyToMany(IMdValue v);
        IMdValue _getJdbcUseJoin();
        void _setJdbcUseJoin(IMdValue v);
        IMdValue _getJdbcConstraint();
        void _setJdbcConstraint(IMdValue v);
        IMdValue _getJdbcLinkTableName();
        void _setJdbcLinkTableName(IMdValue v);
        IMdValue _getDependent();
        void _setDependent(IMdValue v);
        IMdValue _getKeysDependent();
        void _setKeysDependent(IMdValue v);
        IMdRelationalRef _getJdbcRef();
        IMdColumn _getCol();
        IMdValue GetBehavior();
        void SetBehavior(IMdValue v);
        void _initMdLinkTable(IMdLinkTable t);
        bool _removeLinkTable();
        bool _isFetchGroupField(IMdFetchGroup fgp, bool isHasKey);
        bool isAutoSetCreated();
        void setAutoSetCreated(bool on);
        bool isAutoSetModified();
        void setAutoSetModified(bool on);
    }

    /// <summary>
    /// A column of the IDE metadata.
    /// </summary>
    public interface IMdColumn
    {
        IMdValue _getColumnName();
        void _setColumnName(IMdValue v);
        IMdValue _getJdbcType();
        void _setJdbcType(IMdValue v);
        IMdValue _getSqlType();
        void _setSqlType(IMdValue v);
        IMdValue _getLength();
        void _setLength(IMdValue v);
        IMdValue _getScale();
        void _setScale(IMdValue v);
    }

    /// <summary>
    /// A link (join) table of a collection field.
    /// </summary>
    public interface IMdLinkTable
    {
        Hashtable _getLinkTableCols();
        IMdValue _getJdbcDoNotCreateTable();
        void _setJdbcDoNotCreateTable(IMdValue v);
        IMdValue _getJdbcUseJoin();
        void _setJdbcUseJoin(IMdValue v);
        IMdValue _getJdbcConstraint();
        void _setJdbcConstraint(IMdValue v);
    }

    /// <summary>
    /// The reference mapping of a field: the classes it may point to, each with its class id.
    /// </summary>
    public interface IMdRelationalRef
    {
        void _addValidClass(IMdClass c);
        void _removeValidClass(IMdClass c);
        bool _isValidClass(IMdClass mdClass);
        IMdValue _getValidClassId(IMdClass clazz);
        void _setValidClassId(IMdClass clazz, IMdValue v);
        IMdColumn[] _getRefCols();
    }

    /// <summary>
    /// An index of a class: its name, fields and flags.
    /// </summary>
    public interface IMdIndex
    {
        string getIndexName();
        void addField(string name);
        void removeField(string name);
        bool _isIndexField(string name);
        IMdValue _getUnique();
        void _setUnique(IMdValue value);
        IMdValue _getClustered();
        void _setClustered(IMdValue value);
        void setSaveElement(bool saveElement);
    }
}
