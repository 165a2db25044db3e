/*
 * Backs a property-grid view and a modal browser for the fetch groups and fetch plans of
 * persistent classes. FieldFetchGroups presents one field as a grid component whose properties are
 * FieldName plus one boolean FetchGroupPropertyDescriptor per fetch group of the owning class.
 * Toggling a cell adds the field to that group or removes it, then writes or deletes fetch-field
 * attributes or marks the group for element saving, depending on a solution option, and finally
 * saves the project. FetchPlan is a small named value object compared by name alone.
 * FetchPlanBrowser compiles the chosen project's metadata into static state, shows FetchPlanForm
 * modally, and answers lookups from that state. GetFetchGroups reads a cache that only
 * GetUserDefinedFetchGroups fills.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;
using System.ComponentModel;
using TeldaTor.metadata;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Debug;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using System.Reflection;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
    /// <summary>
    /// Grid component for one field. Fields of category CategoryHash are addressed as name plus
    /// "#key" or "#value", chosen by isHashKey, so each half is toggled separately.
    /// </summary>
    class FieldFetchGroups : ICustomTypeDescriptor
    {
        private const int CategoryHash = 9;

        private IMdField mdField;
        private IMdClass mdClass;
        private bool isHashKey;
        private VSMetadata metadata;

        public FieldFetchGroups(IMdField _mdField, IMdClass _mdClass, bool _isHasKey, VSMetadata _metadata)
        {
            mdField = _mdField;
            mdClass = _mdClass;
            isHashKey = _isHasKey;
            metadata = _metadata;
        }

        public string FieldName
        {
            get { 

              // Example: a CategoryHash field "items" with isHashKey true gives "items#key" and
              // with false gives "items#value". A field of any other category gives just "items".
              if (mdField.getCategory() != CategoryHash) {
                return mdField.getName();
              }
              else {
                if (isHashKey) {
                  return mdField.getName() +"#key";
                }
                else {
                  return mdField.getName()+"#value";
                }
              }
            }
        }

        #region ICustomTypeDescriptor Members

        public TypeConverter GetConverter()
        {
          return TypeDescriptor.GetConverter(this);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
          return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
          return TypeDescriptor.GetEvents(this, null, true);
        }

        public string GetComponentName() 
        {
          return TypeDescriptor.GetComponentName(this, true); 
        }

        /// <summary>
        /// Returning this makes the grid pass this object as the component to each descriptor,
        /// which casts it back to FieldFetchGroups.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) 
        {
          return this;
        }

        public AttributeCollection GetAttributes() 
        {
          return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// All fetch groups defined in the current Class will have their respective list of properties defined in the Field Decorations Grid.
        /// MDFetchGroupTypeDescriptor or ICTD Implementation perform the following actions:
        /// 1. Get all fetch Groups from the current Class
        /// 2. Add MdProperties in IList.
        /// 3. Create FetchGroupPropertyDescriptor objects and Add them to PropertyDescriptorCollection - propsInFG.
        /// 4. Add PropertyDescriptors specific to Field Name in TypeDescriptor in propsInFG also.
        /// 5. Return the description of fetchgroups
        /// </summary>
        /// <param name="attributes">Attributes given by the user to specify the description on the Grid properties.</param>
        /// <returns>List of respective Fetch Group Properties and Type Descriptors</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
          //retrieve all fetchGroup defined in the Class
          IList propList = mdClass.getFetchGroupList();
          //Create the Type Descriptors for the FieldName
          PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this.GetType());
          // FieldName is the only public property of this type, so baseProps holds one entry. With
          // three fetch groups the array has four slots. The attributes argument is not used for
          // filtering.
          PropertyDescriptor[] newListOfProps = new PropertyDescriptor[propList.Count + baseProps.Count];

          //Add Typedescriptors and then add Fetch Group properties
          baseProps.CopyTo(newListOfProps, 0);

          IEnumerator enumerator = propList.GetEnumerator();
          // Slot 0 holds the FieldName descriptor copied above, so fetch group descriptors fill
          // slots 1 to propList.Count.
          int i = 1;
          while (enumerator.MoveNext())
          {
            IMdFetchGroup field = (IMdFetchGroup)(enumerator.Current);

            // Create a new property descriptor for the current item and add
            // it to the properties collection.
            FetchGroupPropertyDescriptor pd =
                    new FetchGroupPropertyDescriptor(field,metadata);
            newListOfProps[i++] = pd;
          }

          // Finally return the list of properties.
          PropertyDescriptorCollection propsInFG =
                    new PropertyDescriptorCollection(newListOfProps);
          return propsInFG;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
          return this.GetProperties(new Attribute[0]);
        }

        /// <summary>
        /// No custom editor is offered for the component as a whole.
        /// </summary>
        public object GetEditor(Type editorBaseType) 
        {
          return null;
        }

        public PropertyDescriptor GetDefaultProperty() 
        {
          return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public EventDescriptor GetDefaultEvent() 
        {
          return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public String GetClassName() 
        {
          return TypeDescriptor.GetClassName(this, true);
        }
        #endregion

        public IMdClass GetMdClass() {
          return mdClass;
        }

        public IMdField GetMdField() {
          return mdField;
        }

        public bool GetIsKey() {
          return isHashKey;
        }
    }

    /// <summary>
    /// A class that derives from PropertyDescriptor which takes care of either turning the FetchGroup field to true during SetValue()
    /// </summary>
    class FetchGroupPropertyDescriptor : PropertyDescriptor
    {        
      /// <summary>
      /// Same value as in FieldFetchGroups; used to decide whether key information is written into
      /// the attribute.
      /// </summary>
      private const int CategoryHash = 9;

      /// <summary>
      /// should typically be OIDs, but can also be defaults or 
      /// all other fetch groups defined by the class itself.
      /// </summary>
      private IMdFetchGroup fetchGroup;
      private VSMetadata metadata;

      /// <summary>
      /// The descriptor's name is the fetch group name, so each grid column is labelled by its
      /// group. It carries no attributes.
      /// </summary>
      public FetchGroupPropertyDescriptor(IMdFetchGroup _fetchGroup, VSMetadata _metadata)
            : base(_fetchGroup.getName(), null)
        {
            fetchGroup = _fetchGroup;
            metadata = _metadata;
        }

      public IMdFetchGroup GetFetchGroup() {
        return fetchGroup;
      }

        #region PropertyDescriptor specific

      public override bool CanResetValue(object component)
      {
        return false;
      }
      
      public override Type ComponentType
        {
          get { return typeof(Component); }
        }
      
      /// <summary>
      /// Membership is read live from the field model for this group, on the key or value side
      /// given by the row's flag. A component of any other type fails the cast.
      /// </summary>
      public override object GetValue(object component)
      {
        FieldFetchGroups fgc = (FieldFetchGroups)component;
        return fgc.GetMdField()._isFetchGroupField(fetchGroup, fgc.GetIsKey());
      }

      public override void SetValue(object component, object value)
      {
          //This check is useful when the value is not changed. In that case we will not set value of isFetchGroupField.
          try
          {
              //This check is useful when the value is not changed. In that case we will not set value of isFetchGroupField.
              if ((bool) GetValue(component) == (bool) value)
              {
                  // Skipping unchanged values avoids rewriting attributes and re-saving the
                  // project when the grid commits a value the user did not change.
                  return;
              }
              IMdField field = ((FieldFetchGroups) component).GetMdField();

              // The cast to bool requires a boolean value, which matches PropertyType for a
              // non-null fetch group.
              AddRemoveFetchGroupField((FieldFetchGroups) component, field, (bool) value);
          }
          catch (Exception e)
          {
              // Errors are routed to ExceptionHelper instead of reaching the property grid.
              ExceptionHelper.HandleException(e);
          }
      }

      /// <summary>
      /// Boolean gives true/false editing in the grid. String is returned only when there is no
      /// fetch group.
      /// </summary>
      public override Type PropertyType
      {
        get {
          if (fetchGroup == null) {
            return typeof(String);
          } else {
            return typeof(bool);
          }
        }
      }

     public override bool IsReadOnly
      {
        get { return false; }
      }

      public override void ResetValue(object component)
      {
      }

      public override bool ShouldSerializeValue(Object component)
      {
        return false;
      }
      #endregion
      
      /// <summary>
      /// Works in three stages: update the fetch group model, bring fetch-field attributes in line
      /// with saveFetchGroupUsingAttrib, then save the project. Exceptions from any stage go to
      /// ExceptionHelper.
      /// </summary>
      private void AddRemoveFetchGroupField(FieldFetchGroups fgc, IMdField field, bool val)
      {
        string fieldName = fgc.FieldName;
        // Example: "items#key" becomes "items". The metadata lookup uses the plain name, while
        // _addFetchGroupField and _removeFetchGroupField are given the suffixed name.
        if (fieldName.IndexOf("#") != -1)
        {
            int pos = fgc.FieldName.IndexOf("#");
            fieldName = fgc.FieldName.Substring(0, pos);
        }
        VSMetadata mdField = metadata.getField(fieldName);
        try {                    
          // Element saving is switched on exactly when attribute saving is off.
          fetchGroup.setSaveElement(!metadata.Project.Solution.Options.saveFetchGroupUsingAttrib);
          if (val) {
            fetchGroup._addFetchGroupField(field, fgc.FieldName);
            // The group field is found by its plain name plus the key flag, not by the suffixed
            // name.
            IMdFetchGroupField mdFetchGroupField = fetchGroup._getField(fgc.GetMdField().getName(), fgc.GetIsKey());
            if (mdFetchGroupField != null) {
              // In attribute mode every field of the group first receives a missing attribute. A
              // CategoryHash field then has its attribute rewritten, with key entries included
              // when isKeySet is true.
              if (metadata.Project.Solution.Options.saveFetchGroupUsingAttrib) {
                //Fix for CR42639.
                AddAndDeleteFetchFieldAttributes(fetchGroup, true);
                // For HashKey
                if (field.getCategory() == CategoryHash) {
                  FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mdField, true, GetFetchFieldAttrProperties(fetchGroup, mdFetchGroupField, mdFetchGroupField.isKeySet()));
                }
              }
              else {
                // In element mode any existing fetch-field attributes of the group's fields are
                // removed.
                AddAndDeleteFetchFieldAttributes(fetchGroup, false);
              }
            }
          }
          else {
            // Removal acts only when the field is found. Attributes are written before
            // _removeFetchGroupField runs, because the writes read the field's key, value and path
            // settings.
            IMdFetchGroupField mdFetchGroupField = fetchGroup._getField(fgc.GetMdField().getName(), fgc.GetIsKey());
            if (mdFetchGroupField != null) {
              if (metadata.Project.Solution.Options.saveFetchGroupUsingAttrib) {
                //Fix for CR42639.
                AddAndDeleteFetchFieldAttributes(fetchGroup, true);
                // For HashKey
                if (field.getCategory() == CategoryHash) {
                  // Removing the key half while the value half is still set rewrites the
                  // attribute, passing the negated isKeySet. While the key is still set, that
                  // leaves the Key entries null. With no value half set, the attribute is removed.
                  if (fgc.FieldName.IndexOf("#key") != -1) {
                    if (mdFetchGroupField.isValueSet()) {
                      FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mdField, true, GetFetchFieldAttrProperties(fetchGroup, mdFetchGroupField, !mdFetchGroupField.isKeySet()));
                    }
                    else {
                      FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mdField, false, GetFetchFieldAttrProperties(fetchGroup, mdFetchGroupField, mdFetchGroupField.isKeySet()));
                    }
                  }
                  else {
                    // Removing the value half deletes the attribute only when the key half is not
                    // set, so a remaining key membership keeps it.
                    if (mdFetchGroupField.isKeySet() == false) {
                      FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mdField, false, GetFetchFieldAttrProperties(fetchGroup, mdFetchGroupField, mdFetchGroupField.isKeySet()));
                    }
                  }
                } else {
                  // A field of any other category simply loses its attribute for this group.
                  FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mdField, false, GetFetchFieldAttrProperties(fetchGroup, mdFetchGroupField, mdFetchGroupField.isKeySet()));
                }
              }
              else {
                AddAndDeleteFetchFieldAttributes(fetchGroup, false);
              }
              //Fix for CR42639.
              fetchGroup._removeFetchGroupField(field, fgc.FieldName);
            }
          }
          // The project is saved after adds and removes alike, including when the field was not
          // found in the group.
          MdProjectHelper.SaveMdProject(metadata);
        }
        catch(Exception e)
        {
          ExceptionHelper.HandleException(e);
        }
      }

      /// <summary>
      /// Iterate through the fetch fields and remove/add the Fetch field attributes
      /// </summary>
      /// <param name="fetchGroup"></param>
      /// <param name="addFetchField"></param>
      public void AddAndDeleteFetchFieldAttributes(IMdFetchGroup fetchGroup, bool addFetchField) {
        // Walks the given group's fields. Attribute properties are built from this descriptor's
        // own group, which is the group passed by every call in this descriptor.
        IEnumerator fetchFieldListEnumerator = fetchGroup.getFieldList().GetEnumerator();
        while (fetchFieldListEnumerator.MoveNext()) {
          IMdFetchGroupField fetchGroupField = (IMdFetchGroupField)(fetchFieldListEnumerator.Current);
          VSMetadata mField = metadata.getField(fetchGroupField.getName());
          // A write happens only when the stored state differs from the wanted one. Adding skips
          // fields that already carry the attribute, and removing skips fields without it.
          bool isFetchField = FetchGroupFieldAttributeManager.ReadFetchFieldAttribute(mField, fetchGroup.getName());
          //051-033770 - Handling for Delete.
          //051-040193 - Supressing excepton when Persistence is not there. (Handling for remove Fg)
          //051-041628 - Not remove fetchfiled Attributes entirely, as they are created by defaul fetchGroup.
          if(addFetchField)
          {
            if (!isFetchField) {
              FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mField, addFetchField, GetFetchFieldAttrProperties(this.fetchGroup, fetchGroupField, fetchGroupField.isKeySet()));
            }
          }
            //Handling Remove Case.
          else if(isFetchField)
            {
              FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(mField, addFetchField, GetFetchFieldAttrProperties(this.fetchGroup, fetchGroupField, fetchGroupField.isKeySet()));

            }
        }
      }
     
      /// <summary>
      /// Builds the property table for one fetch-field attribute. Name comes from the group, and
      /// Next, Path and Depth come from the field's text values, which may be null.
      /// </summary>
      public System.Collections.IDictionary GetFetchFieldAttrProperties(IMdFetchGroup mdFetchGroup,IMdFetchGroupField mdFetchGroupField,bool isHashKey) {
      //Key:Name, Value:name; key:Next, Value:Next; key:Path, Value:path; key:Depth, Value:depth
      Hashtable ht = new Hashtable();
      ht["Name"]  = mdFetchGroup.getName();
      ht["Next"]  = mdFetchGroupField._getNextFetchGroup().getText();
      ht["Path"]  = mdFetchGroupField._getPath().getText();
      ht["Depth"] = mdFetchGroupField._getNextFetchDepth().getText();
      
      string depth = null, path = null, next = null;
      #region CId-26155 Unable to set the nextdepth for Key
      // Key entries are filled only when isHashKey is true. Otherwise KeyNext, KeyPath and
      // KeyDepth are stored as null.
      if (isHashKey) { 
        path = mdFetchGroupField._getKeyPath().getText();
        next = mdFetchGroupField._getNextKeyFetchGroup().getText();
        // Example: key depth text null gives "1". Because depth is "1", it is also written back to
        // the field with setNextKeyFetchDepth, so the model and the attribute agree. The
        // write-back also runs when the text was already "1".
        depth = mdFetchGroupField._getNextKeyFetchDepth().getText() == null ? "1" : mdFetchGroupField._getNextKeyFetchDepth().getText();
        if (depth == "1") {
          mdFetchGroupField.setNextKeyFetchDepth(depth);
        }
      }
      #endregion
      ht["KeyNext"]  = next;
      ht["KeyPath"]  = path;
      ht["KeyDepth"] = depth;
      return ht;
    }
   }

    /// <summary>
    /// Named plan holding fetch group names, a maximum depth, a limit and a dirty flag. Equals and
    /// GetHashCode use only Name, so plans with the same name are equal whatever their settings. A
    /// null name makes both throw.
    /// </summary>
    public class FetchPlan
    {
        private string name;
        private string[] fgps;
        private int maxDepth;
        private int limit;
        private bool isDirty;

        /// <summary>
        /// Leaves FetchGroups null and MaxDepth and Limit at 0.
        /// </summary>
        public FetchPlan(string _name)
        {
            name = _name;
        }

        public FetchPlan(string _name, string[] _fgps, int _maxDepth, int _limit)
        {
            name = _name;
            fgps = _fgps;
            maxDepth = _maxDepth;
            limit = _limit;
        }

        public string Name
        {
            get { return name; }
        }

        public string[] FetchGroups
        {
            get { return fgps; }
            set { fgps = value; }
        }

        public int MaxDepth
        {
            get { return maxDepth; }
            set { maxDepth = value; }
        }

        public int Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Clones the group array so later element edits on either plan do not show in the other.
        /// Name and IsDirty are not copied. The source's FetchGroups must not be null.
        /// </summary>
        public void CopyFetchPlan(FetchPlan fetchPlan)
        {
            fgps = (string[])fetchPlan.FetchGroups.Clone();
            maxDepth = fetchPlan.MaxDepth;
            limit = fetchPlan.Limit;
        }

        /// <summary>
        /// Controls that display items through ToString show the plan name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            FetchPlan fetchplan = obj as FetchPlan;
            return fetchplan != null && Name.Equals(fetchplan.Name);
        }

        public override int GetHashCode()
        {
           return Name.GetHashCode();
        }
    }

    /// <summary>
    /// Static entry point and lookup service for the fetch plan dialog. All state is static and is
    /// shared by every caller for the lifetime of the process.
    /// </summary>
    class FetchPlanBrowser
    {
        /// <summary>
        /// Field category that marks a field as a collection in GetUserDefinedFetchGroups.
        /// </summary>
        private const int CategoryCollection = 5;

        /// <summary>
        /// Cache from ClassMetaData to its list of FetchGroupMetaData. It is written only by
        /// GetUserDefinedFetchGroups and is never cleared here.
        /// </summary>
        public static IDictionary cmdFetchGroupMap = new Hashtable();
        /// <summary>
        /// One instance is reused by every browser session. Its Project and MdProject are replaced
        /// on each start.
        /// </summary>
        private static VSMetadata metadata = new VSMetadata();
        /// <summary>
        /// Set only when the project has model metadata. Otherwise it keeps its previous value, or
        /// null on first use.
        /// </summary>
        private static ClassMetaData[] cmdArray;

        public static void StartFetchPlanBrowser(VAProject project)
        {
            try
            {
                MdProjectHelper.Reset();
                // Caching is switched on here and off in the finally block. Because ShowDialog
                // blocks, caching stays on for all work the form does.
                CMWClass.enableCaching();
                metadata.Project = project;
                metadata.Project.Config.Save();
                metadata.MdProject = MdProjectHelper.GetMdProject(project);
                MdProjectHelper.CompileProjectMetadata(metadata, false, false);
                ModelMetaData modelmd = (ModelMetaData)metadata.MdProject.getModelMetaData();
                // A project with no model metadata gets an error message and no form.
                if (modelmd != null)
                {
                  cmdArray = ModelHelper.GetModelMetaData(modelmd);
                    FetchPlanForm f1 = new FetchPlanForm(metadata);
                    // The project name is appended to the form's own title.
                    f1.Text = f1.Text + " - " + project.Name;
                    f1.ShowDialog();
                }
                else
                    MessageBox.Show("Project does not contain persistent classes. Please select a different project.", "FetchPlan Browser Error");
            }
            catch (Exception e)
            {
                // Any failure, including failure to compile metadata, is reported as an unexpected
                // error instead of propagating.
                MyMessageBox.UnexpectedError("FetchPlan Browser", e);
            }
            finally
            {
                CMWClass.disableCaching();
            }
        }

        /// <summary>
        /// Returns a fresh list each call, so callers may modify it. cmdArray must be set by
        /// StartFetchPlanBrowser, or the foreach throws NullReferenceException.
        /// </summary>
        public static ArrayList GetAllPersistentClasses() {
          ArrayList cmdClassList = new ArrayList();
          foreach (ClassMetaData cmd in cmdArray) {
            cmdClassList.Add(cmd);
          }
          return cmdClassList;
        }

        /// <summary>
        /// Case-sensitive exact match on Name. The first match wins, and null means no class has
        /// that name.
        /// </summary>
        public static ClassMetaData GetClassMetaData(string className) {
          foreach (ClassMetaData cmdMD in cmdArray) {
            if (cmdMD.Name.Equals(className)) {
              return cmdMD;
            }
          }
          return null;
        }

        /// <summary>
        /// Null means the class has not been loaded into the cache yet, which differs from an empty
        /// list.
        /// </summary>
        public static ArrayList GetFetchGroups(ClassMetaData cmd)
        {
            if (cmdFetchGroupMap.Contains(cmd))
                return (ArrayList)(cmdFetchGroupMap[cmd]);
            return null;
        }

        public static FetchGroupMetaData GetFetchGroupMetaData(ClassMetaData cmd, string selectedfetchGroup) {
          ArrayList arList = GetFetchGroups(cmd);
          if (arList != null) {
            foreach (FetchGroupMetaData fgMD in arList) {
              // Only the stored name is lowercased, so callers must pass a lowercase name.
              // Example: a group "Details" is found by "details" but not by "Details".
              if (fgMD.Name.ToLower().Equals(selectedfetchGroup)) {
                return fgMD;
              }
            }
          }
          return null;
        }

        /// <summary>
        /// Field names match case-sensitively. An unknown group yields false.
        /// </summary>
        public static bool isFetchField(ClassMetaData cmd, string fieldName, string selectedFetchGroup) {
          FetchGroupMetaData fgMD = GetFetchGroupMetaData(cmd, selectedFetchGroup);
          if (fgMD != null) {
            foreach (FetchFieldMetaData field in fgMD.GetEntries()) {
              if (field.Name.Equals(fieldName)) {
                return true;
              }
            }
          }
          return false;
        }

        /// <summary>
        /// Builds FetchGroupMetaData for each user-defined fetch group of cmd, followed by the
        /// class's default group, and caches the list under cmd. Returns null when either argument
        /// is null, and an empty list when no class matches.
        /// </summary>
        public static ArrayList GetUserDefinedFetchGroups(ClassMetaData cmd, VSMetadata _metadata) {
          if (cmd != null && _metadata != null) {
            IMdClass mdClass = null;
            ArrayList cmdfetchGroupList = new ArrayList();
            IEnumerator classEnumerator = _metadata.MdProject.getAllClasses().GetEnumerator();
            ModelMetaData modelMd = (ModelMetaData)_metadata.MdProject.getModelMetaData();
            while (classEnumerator.MoveNext()) {
              mdClass = (IMdClass)(classEnumerator.Current);
              int modelLen = modelMd.classes.Length;
              for (int i = 0; i < modelLen; i++) {
                // A match needs both the model class short name and the project class name to
                // equal cmd.Name. The index i then selects the model class for field metadata and
                // the default group.
                if (modelMd.classes[i].shortName.Equals(cmd.Name) && mdClass.getName().Equals(cmd.Name)) {
                  IList fgList = mdClass.getFetchGroupList();
                  IEnumerator fgListEnumerator = fgList.GetEnumerator();
                  while (fgListEnumerator.MoveNext()) {
                    IMdFetchGroup fetchGroup = (IMdFetchGroup)(fgListEnumerator.Current);
                    string fgName = fetchGroup.getName();
                    IList fgFieldList = fetchGroup.getFieldList();
                    IEnumerator fgFieldListEnumerator = fgFieldList.GetEnumerator();
                    int numEntries = fgFieldList.Count;
                    int counter = 0;
                    // The array is sized to the field count and filled in enumeration order
                    // through counter.
                    FetchGroupField[] fgArr = new FetchGroupField[numEntries];
                    while (fgFieldListEnumerator.MoveNext()) {
                      IMdFetchGroupField fetchGroupField = (IMdFetchGroupField)(fgFieldListEnumerator.Current);
                      string[] nextFGArr = new string[1];
                      string[] nextKeyFGArr = new string[1];
                      string[] pathArr = new string[1];
                      string[] keyPathArr = new string[1];
                      string depth = null;
                      // A next fetch group takes priority over a path, so at most one of each pair
                      // is filled. Example: next "B" and path "a.b" give ["B"]. A null next with
                      // path "a.b" gives ["a.b"].
                      if (fetchGroupField._getNextFetchGroup().getText() != null) {
                        nextFGArr[0] = fetchGroupField._getNextFetchGroup().getText();
                      }
                      else if (fetchGroupField._getPath().getText() != null) {
                        pathArr[0] = fetchGroupField._getPath().getText();
                      }
                      if (fetchGroupField._getNextKeyFetchGroup().getText() != null)
                      {
                        nextKeyFGArr[0] = fetchGroupField._getNextKeyFetchGroup().getText();
                      }
                      else if (fetchGroupField._getKeyPath().getText() != null)
                      {
                        keyPathArr[0] = fetchGroupField._getKeyPath().getText();
                      }
                      // Only the depth object is checked. Null text falls back to depth 1 below,
                      // and non-numeric text makes int.Parse throw FormatException.
                      if (fetchGroupField._getNextFetchDepth()!= null)
                      {
                        depth = fetchGroupField._getNextFetchDepth().getText();
                      }
                      IMdField defField = mdClass._findField(fetchGroupField.getName());
                      bool isCollection = false;
                      // The collection flag is set only when the field exists in the class and has
                      // category CategoryCollection.
                      if (defField != null && defField.getCategory() == CategoryCollection) {
                        isCollection = true;
                      }
                      // When no next group was found, the path array is passed instead. It holds
                      // [null] if neither value was set.
                      fgArr[counter] = new FetchGroupField(modelMd.classes[i].getFieldMetaData(fetchGroupField.getName()), isCollection,
                        fetchGroupField.isKeySet(), fetchGroupField.isValueSet(), (nextFGArr[0] != null) ? nextFGArr : pathArr,
                       (nextKeyFGArr[0] != null) ? nextKeyFGArr : keyPathArr,
                        (depth != null) ? int.Parse(depth) : 1);
                      counter++;
                    }        //while (fgFieldListEnumerator.MoveNext()
                    TeldaTor.metadata.FetchGroup fg = new TeldaTor.metadata.FetchGroup(modelMd.classes[i], fgName, fgArr, true);
                    FetchGroupMetaData fgmd = new FetchGroupMetaData(cmd, fg);
                    cmdfetchGroupList.Add(fgmd);
                  }             // while (fgListEnumerator.MoveNext())
                  // The default group is appended after all user-defined groups and is taken from
                  // the model class by DFG_NAME.
                  FetchGroupMetaData defaultfgmd = new FetchGroupMetaData(cmd, modelMd.classes[i].fGroups[TeldaTor.metadata.FetchGroup.DFG_NAME]);
                  cmdfetchGroupList.Add(defaultfgmd);
                  // Each call replaces the cached entry with the newly built list.
                  cmdFetchGroupMap[cmd] = cmdfetchGroupList;
                }                    // if (modelMd.classes[i].shortName.Equals(cmd.Name) && mdClass.getName().Equals(cmd.Name))
              }        //for (int i = 0; i < modelLen; i++)
            }
            // The returned list is the same object stored in the cache, so changes to it are seen
            // by GetFetchGroups.
            return cmdfetchGroupList;
          }
          return null;
        }
    }
}
