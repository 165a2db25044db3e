/*
 * Exposes the mapping settings of one persistent class as bindable properties, with the owning
 * PersistentUserControl receiving refresh calls. Getters read IMdValue entries from
 * metadata.MdClass and fall back to an empty string or an empty list when the class has no
 * metadata entry. Most setters change a value only when its text differs from the new one. They
 * then either save the metadata project through MdProjectHelper or rewrite the persistent
 * attribute in source through WritePersistentAttribute. Afterwards they ask the owning control to
 * rebuild the lists that depend on the change. The identity settings and the optimistic locking
 * settings feed each other, because every attribute write carries the current identity field and
 * the version field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using EnvDTE;
using System.Windows.Forms;
using System.Collections;

using Telerik.OpenAccess.Sdk.IDEMetaData;
using TeldaTor.datadictionary.metadata;
using TeldaTor.metadata;
using TeldaTor.DataObjects.tools.workbench.model;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
    internal class PersistentElement
    {
        /// <summary>
        /// Source of every value: CodeElement supplies the class name and namespace, MdClass the
        /// mapping entries, and Project.Solution.Options the version-field option.
        /// </summary>
        VSMetadata metadata;
        /// <summary>
        /// Owning control; setters call it to rebuild its id option, key generator and version
        /// field lists after changing something those lists depend on.
        /// </summary>
        readonly PersistentUserControl pcUserControl;
        /// <summary>
        /// Cached flag that starts as true and is never reread from metadata. Only the Persistent
        /// setter changes it, and only after the attribute write succeeds.
        /// </summary>
        private bool isPersistent = true;
        /// <summary>
        /// Snapshot of the solution option that keeps the version field in the attribute. It is
        /// taken in the constructor, taken again at the end of the CCField setter, and read by
        /// GetVersionFieldForAttribute.
        /// </summary>
        private bool writeVersionToAttrib = true;

        internal PersistentElement(VSMetadata metadata, PersistentUserControl perUC)
        {
            this.metadata = metadata;
            pcUserControl = perUC;
            this.writeVersionToAttrib = metadata.Project.Solution.Options.saveVersionFieldUsingAttrib;
        }

        public string Class
        {
            get
            {
                return metadata.CodeElement.Name;
            }
        }

        public string Namespace
        {
            get
            {
                return metadata.CodeElement.GetFullNameSpace();
            }
        }

        [DisplayName("Table name")]
        public string TableName
        {
            // Returns an empty string when the class has no metadata entry.
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getJdbcTableName();
                    return (value).ToString();
                }
                return "";
            }
            // Writes only when the text differs, then saves the metadata project; any exception
            // goes to ExceptionHelper instead of reaching the caller.
            set
            {
                if (metadata.MdClass != null)
                {
                    try
                    {
                        IMdValue v = metadata.MdClass._getJdbcTableName();
                        if (!(v).ToString().Equals(value))
                        {
                            v.setText(value);
                            metadata.MdClass._setJdbcTableName(v);
                            MdProjectHelper.SaveMdProject(metadata);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleException(ex);
                    }
                }
            }
        }

        public string IdentityType
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getIdentityType();
                    return (value).ToString();
                }
                return "";
            }

            // A change rewrites the attribute with empty identity field and id class arguments
            // plus the current version field, so the earlier identity choice is dropped. The
            // control then rebuilds its id and key generator lists, whose contents follow this
            // type.
            set
            {
                if (metadata.MdClass != null)
                {
                    IMdValue v = metadata.MdClass._getIdentityType();                    
                    if (!(v).ToString().Equals(value))
                    {
                        v.setText(value);                        
                        metadata.MdClass._setIdentityType(v);
                        metadata.WritePersistentAttribute(true, "", "", this.GetVersionFieldForAttribute());
                        pcUserControl.UpdateIdOptions(null);
                        pcUserControl.UpdateKeyGenerators(null);
                    }
                }
            }
        }

        /// <summary>
        /// Gives the value's pick list, or a new empty list when there is no class entry or no pick
        /// list.
        /// </summary>
        public IList IdentityTypes
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getIdentityType();
                    if (value != null && value.getPickList() != null)
                    {
                        return value.getPickList();
                    }
                }
                return new ArrayList();
            }
        }

        public string IdentityField
        {
            // For composite identity this reads the object id class; for any other identity type
            // it reads the single id field.
            get
            {
                if (metadata.MdClass != null)
                {
                    if (this.IdentityType.Equals(MDStatics.IDENTITY_COMPOSITEFIELD))
                    {
                        IMdValue value = metadata.MdClass._getObjectIdClass();
                        return (value).ToString();
                    }
                    else
                    {
                        IMdValue v = metadata.MdClass._getSingleIdField();
                        return (v).ToString();
                    }
                }
                return "";
            }
            // Returns early when the value equals the current one. For composite identity the
            // value goes whole into the id class argument. Otherwise only its last dot-separated
            // part goes into the identity field argument, e.g. "Shop.Order.orderId" becomes
            // "orderId". Key generators are refreshed afterwards.
            set
            {
                if (this.IdentityType == MDStatics.IDENTITY_COMPOSITEFIELD)
                {
                    IMdValue oldObjectIdClass = metadata.MdClass._getObjectIdClass();
                    if (oldObjectIdClass.ToString() != null && oldObjectIdClass.ToString().Equals(value))
                    {
                        return;
                    }
                    metadata.WritePersistentAttribute(true, "", value, this.GetVersionFieldForAttribute());
                }
                else
                {
                    IMdValue v = metadata.MdClass._getSingleIdField();
                    if (v.ToString() != null && v.ToString().Equals(value))
                    {
                        return;
                    }
                    string fieldName = getShortName(value);
                    metadata.WritePersistentAttribute(true, fieldName, "", this.GetVersionFieldForAttribute());
                }
                pcUserControl.UpdateKeyGenerators(null);
            }
        }

        /// <summary>
        /// Chooses the list by IdentityType in the same way as the IdentityField getter, so the
        /// offered entries match the value shown.
        /// </summary>
        public IList IdList
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = null;
                    if (this.IdentityType == MDStatics.IDENTITY_COMPOSITEFIELD)
                    {
                        value = metadata.MdClass._getObjectIdClass();
                    }
                    else
                    {
                        value = metadata.MdClass._getSingleIdField();
                    }
                    if (value != null && value.getPickList() != null)
                    {
                        return value.getPickList();
                    }
                }
                return new ArrayList();
            }
        }

        public string KeyGenerator
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getJdbcKeyGenerator();
                    return (value).ToString();
                }
                return "";
            }
            // Picking the entry equal to the value's default text stores empty text. Any other
            // differing value is stored as given, and then the project is saved.
            set
            {
                try
                {
                    IMdValue v = metadata.MdClass._getJdbcKeyGenerator();
                    if (!(v).ToString().Equals(value))
                    {
                        if (value == v.getDefText())
                        {
                            v.setText(""); // to write only if really set
                        }
                        else
                        {
                            v.setText(value);
                        }
                        metadata.MdClass._setJdbcKeyGenerator(v);                        
                        MdProjectHelper.SaveMdProject(metadata);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
        }

        public IList KeyGenerators
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getJdbcKeyGenerator();
                    if (value != null && value.getPickList() != null)
                    {
                        return value.getPickList();
                    }
                }
                return new ArrayList();
            }
        }
        /// <summary>
        /// Locking type that the CCType setter stores as empty text instead of writing it out.
        /// </summary>
        private static string CCTYPE_DEFAULT = "version";
        public string CCType
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getJdbcOptimisticLocking();
                    return (value).ToString();
                }
                return "";
            }
            // Returns early when there is no class entry or the value is unchanged; exceptions go
            // to ExceptionHelper.
            set
            {
                if (metadata.MdClass == null)
                    return;
                try
                {
                    IMdValue v = metadata.MdClass._getJdbcOptimisticLocking();
                    if ((v).ToString().Equals(value))
                    {
                        return;
                    }
                    if (value == CCTYPE_DEFAULT)
                    {
                        v.setText("");                        
                    }
                    else
                    {
                        v.setText(value);
                    }
                    // When the resulting text reads "version" and the option to keep the version
                    // field in the attribute is on, the value is marked not to be saved to the
                    // metadata file.
                    if ((v).ToString() == "version" &&
                        metadata.Project.Solution.Options.saveVersionFieldUsingAttrib)
                    {
                        v.setSaveValue(false);                       
                    }

                    // Rebuilds the attribute arguments from the identity settings. Single-field
                    // identity puts the short identity field name in the second argument and sends
                    // "<internal-pk>" as empty. Composite identity instead puts the full object id
                    // class in the third argument. The version field argument is passed empty
                    // here.
                    string id = "";
                    string version = getShortName(this.IdentityField);
                    if (version == IDFIELD_DEFAULT)
                    {
                        version = "";
                    }
                    if (this.IdentityType.Equals(MDStatics.IDENTITY_COMPOSITEFIELD))
                    {
                        id = this.IdentityField;
                        version = "";
                    }
                    // The attribute is written before the locking value is set on the class and
                    // the project is saved. Only after that does the control refresh its version
                    // field list.
                    metadata.WritePersistentAttribute(true, version, id, "");
                    metadata.MdClass._setJdbcOptimisticLocking(v);
                    
                    MdProjectHelper.SaveMdProject(metadata);
                    pcUserControl.UpdateVersionFields(null);
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
        }

        public IList CCTypes
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getJdbcOptimisticLocking();
                    if (value != null && value.getPickList() != null)
                    {
                        return value.getPickList();
                    }
                }
                return new ArrayList();
            }
        }

        /// <summary>
        /// Placeholder entries for the internal version column and the internal primary key.
        /// Setters compare selections against them and send empty text in their place.
        /// </summary>
        private static string CCFIELD_DEFAULT = "<internal-version>";
        private static string IDFIELD_DEFAULT = "<internal-pk>";

        public string CCField
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getJdbcOptimsticLockingField();
                    return (value).ToString();
                }
                return "";
            }
            // Unlike the other setters there is no unchanged-value check, so every assignment
            // rewrites the attribute and saves the project.
            set
            {
                if (metadata.MdClass == null)
                    return;
                try
                {
                    IMdValue v = metadata.MdClass._getJdbcOptimsticLockingField();
                    // The placeholder becomes empty text; any other choice is cut to its short
                    // name.
                    if (value == CCFIELD_DEFAULT)
                    {                        
                        v.setText("");                        
                    }
                    else
                    {                        
                        v.setText(getShortName(value));
                    }

                    // The chosen field goes into the attribute only when the locking type is
                    // "version" and the option is on. In that case it is also kept out of the
                    // saved metadata.
                    string versFieldForAttribute = "";
                    if (this.CCType == "version" &&
                        metadata.Project.Solution.Options.saveVersionFieldUsingAttrib)
                    {
                        v.setSaveValue(false);
                        versFieldForAttribute = v.getText();
                    }

                    metadata.MdClass._setJdbcOptimsticLockingField(v);

                    // Uses the same identity arguments as CCType, except that a composite id is
                    // passed as the short name of the id class.
                    string id = "";
                    string version = getShortName(this.IdentityField);
                    if (version == IDFIELD_DEFAULT)
                    {
                        version = "";
                    }
                    if (this.IdentityType.Equals(MDStatics.IDENTITY_COMPOSITEFIELD))
                    {
                        id = version;
                        version = "";
                    }
                    metadata.WritePersistentAttribute(true, version, id, versFieldForAttribute);
                    
                    MdProjectHelper.SaveMdProject(metadata);
                    // Refreshes the snapshot so later GetVersionFieldForAttribute calls follow the
                    // current option.
                    this.writeVersionToAttrib =
                        this.metadata.Project.Solution.Options.saveVersionFieldUsingAttrib;
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }                
            }
        }

        /// <summary>
        /// Keeps the text after the last dot, e.g. "A.B.version" gives "version"; text without a
        /// dot is returned unchanged.
        /// </summary>
        private string getShortName(string longFieldName)
        {
            int dotPos = longFieldName.LastIndexOf('.');
            if (dotPos != -1)
            {
                longFieldName = longFieldName.Substring(dotPos + 1);
            }
            return longFieldName;
        }

        /// <summary>
        /// Puts CCFIELD_DEFAULT at index 0 of the pick list so the internal version column can be
        /// chosen alongside the real fields.
        /// </summary>
        public IList CCFields
        {
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue value = metadata.MdClass._getJdbcOptimsticLockingField();
                    if (value != null && value.getPickList() != null)
                    {
                        IList fields = value.getPickList();
                        if (fields != null)
                        {
                            fields.Insert(0, CCFIELD_DEFAULT);
                            return fields;
                        }
                    }
                }
                return new ArrayList();
            }
        }


        public bool CreateTable
        {
            // Inverts the do-not-create flag: text "true" parses and gives false, while "false",
            // empty or unparsable text gives true. With no class entry the result is false.
            get
            {
                if (metadata.MdClass != null)
                {
                    IMdValue v = metadata.MdClass._getJdbcDoNotCreateTable();
                    bool tableNotCreated = true;
                    if (Boolean.TryParse((v).ToString(), out tableNotCreated) && tableNotCreated)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }                    
                }
                return false;
            }
            // Stores the negated flag in lower case, e.g. true becomes "false". The text is
            // cleared when it equals the default, then the project is saved.
            set
            {
                if (metadata.MdClass != null)
                {
                    try
                    {
                        IMdValue v = metadata.MdClass._getJdbcDoNotCreateTable();
                        v.setText((!value).ToString().ToLower());
                        if (v.getText() == v.getDefText())
                        {
                            v.setText("");
                        }
                        metadata.MdClass._setJdbcDoNotCreateTable(v);
                        MdProjectHelper.SaveMdProject(metadata);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleException(ex);
                    }
                }
            }
        }

        public bool Persistent
        {
            get
            {
                return this.isPersistent;
            }
            // Skips unchanged values. The new state is cached, and the control is notified, only
            // when WritePersistentAttribute reports success.
            set
            {
                if (this.isPersistent == value)
                {
                    return;
                }
                bool success = metadata.WritePersistentAttribute(value, "", "", "");
                if (success)
                {
                    this.isPersistent = value;
                    pcUserControl.OnPersistentStatusChanged(null);
                }
            }
        }

        /// <summary>
        /// Returns CCField only when the locking type is "version", the field is not the
        /// internal-version placeholder and the snapshot option is on. Otherwise it returns empty
        /// text, so the attribute carries no version field.
        /// </summary>
        private string GetVersionFieldForAttribute()
        {
            if (!this.CCType.Equals("version"))
            {
                return "";
            }
            string field = this.CCField;
            if (field.Equals(CCFIELD_DEFAULT))
            {
                return "";
            }
            // optimization for writing attributes
            if (!writeVersionToAttrib)
            {
                return "";
            }
            return field;
        }

        /// <summary>
        /// The class is editable only when it is marked persistent and its entry is an MdClass
        /// whose CanEdit is true; every other case reports read-only.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                if (this.Persistent)
                {
                    MdClass mdc = metadata.MdClass as MdClass;
                    if (mdc != null)
                    {
                        return !mdc.CanEdit;
                    }
                }
                return true;
            }
        }
    }
}
