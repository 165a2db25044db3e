/*
 * Represents a field nested inside another field as an EMBEDDED extension element placed under the
 * parent field's element. Its name is read from that element, and its qualified names are built by
 * prefixing the parent's names, following the parent chain upward. Most settings come from
 * extensions on its own element. When an extension is absent, the getter falls back to
 * defaultField. Setters that go through fixDefaultString store a value only when it differs from
 * what defaultField already provides. Persistence modifier and primary-key state are fixed, and
 * their setters, like the collection, key and value type setters, do nothing.
 */
namespace TeldaTor.DataObjects.tools.workbench.model
{
	using TeldaTor.metadata;
	using Telerik.OpenAccess.Sdk.Dom;

	[System.Serializable()]
	public class MdEmbeddedField:MdField
	{
      internal MdField parent; // parent property, e.g. property x._y -> 'parent'=='x', 'this'=='y'
      /// <summary>
      /// Source of inherited settings: getters that find no own extension return this field's
      /// value, and setters compare against it to decide whether anything needs storing. It may be
      /// null, in which case fallbacks resolve to null or false.
      /// </summary>
      internal MdField defaultField;
  
      /// <summary>
      /// Only records the parent; defaultField stays null until setDefaultField is called.
      /// </summary>
      public MdEmbeddedField(MdField parent)
      {
         this.parent = parent;
      }

      public virtual MdField getDefaultField()
      {
         return defaultField;
      }

      public virtual void  setDefaultField(MdField defaultField)
      {
         this.defaultField = defaultField;
      }

      public override void  init(MdClass mdClass, MdElement element)
      {
         base.init(mdClass, element);
         // After base initialisation, ties the element to the enclosing field's element as its
         // virtual parent.
         element.setVirtualParent(parent.getElement());
         element.setEmptyExtValueCount(3);
      }

      protected internal override MdElement createElement()
      {
         // Creates the element as an EMBEDDED extension under the parent field's element, so
         // nested fields form a chain of extensions mirroring the parent.child path.
         MdElement e = XmlUtils.createExtension(Key.EMBEDDED, parent.getElement());
         return e;
      }

      
      /// <summary>
      /// The name is kept in the extension's value attribute, which setName writes as well.
      /// </summary>
      public override string getName()
      {
         return element.getAttributeValue(XmlUtils.ATTRIB_VALUE);
      }
      
      public override void  setName(string name)
      {
         element.setAttribute(XmlUtils.ATTRIB_VALUE, name);
      }

      
      /// <summary>
      /// Joins the parent's name and this name with a dot, recursing through embedded parents; e.g.
      /// parent QName "A.x" and name "y" give "A.x.y". The mini and short forms below follow the
      /// same pattern.
      /// </summary>
      public override string getQName()
      {
         return parent.getQName() + "." + getName();
      }

      
      public override string getMiniQName()
      {
         return parent.getMiniQName() + "." + getName();
      }

      
      public override string getShortQName()
      {
         return parent.getShortQName() + "." + getName();
      }

      /// <summary>
      /// Uses base.getMiniQName, bypassing the parent-prefixed override in this class. Both name
      /// and type text pass through cleanupHTML before being wrapped in markup.
      /// </summary>
      public override string getMiniClassDef()
      {
         System.Text.StringBuilder buf = new System.Text.StringBuilder();
         buf.Append("<html><b><code>&nbsp;&nbsp;");
         buf.Append(cleanupHTML(base.getMiniQName()));
         buf.Append("&nbsp;&nbsp;");
         buf.Append(cleanupHTML(base.getGenericTypeStr()));
         buf.Append("</code></b>");
         buf.Append("</body></html>");
         return buf.ToString();
      }


      /// <summary>
      /// Embedded fields always report the persistent modifier, and the matching setters ignore
      /// their input, so this cannot be changed.
      /// </summary>
      public override int getPersistenceModifierInt()
      {
         return MDStaticUtils.PERSISTENT;
      }
      
      public override void  setPersistenceModifierInt(int pm)
      {
         // cannot write
      }

      
      public override string getPersistenceModifierStr()
      {
         return MDStaticUtils.toPersistenceModifierString(MDStaticUtils.PERSISTENT);
      }

      /// <summary>
      /// Text and default text are the same persistent string, and the value is restricted to its
      /// pick list.
      /// </summary>
      public override MdValue getPersistenceModifier()
      {
         System.String pmStr = getPersistenceModifierStr();
         MdValue p = createMdValue(pmStr);
         p.setDefText(pmStr);
         p.setOnlyFromPickList(true);
         return p;
      }

      public override void  setPersistenceModifier(MdValue v)
      {
         // cannot write
      }

      /// <summary>
      /// An embedded field is never a key candidate: every key getter reports false or null, and
      /// every key setter is a no-op.
      /// </summary>
      public override bool isPossiblePrimaryKeyField()
      {
         return false;
      }

      public override bool isPrimaryKeyField()
      {
         return false;
      }

      public override string getPrimaryKeyStr()
      {
         return null;
      }

      public override void  setPrimaryKeyStr(string s)
      {
         // cannot write
      }
      
      public override MdValue getPrimaryKey()
      {
         MdValue p = createMdValue("false");
         p.setDefText("false");
         p.setOnlyFromPickList(true);
         return p;
      }

      public override void  setPrimaryKey(MdValue v)
      {
         // cannot write
      }

      /// <summary>
      /// Only an absent NULLVALUE extension falls through to the default field, so any stored value
      /// wins.
      /// </summary>
      public override string getNullValueStr()
      {
         var nullValue = XmlUtils.getExtension((Element) element, Key.NULLVALUE);
         if (nullValue == null && defaultField != null)
            return defaultField.getNullValueStr();

         return nullValue;
      }

      public override void  setNullValueStr(string s)
      {
         // Example: with default "x", passing "x" yields null so nothing overrides the default;
         // passing null yields "false"; passing "y" stores "y".
         System.String def = defaultField == null ? null : defaultField.getNullValueStr();
         s = fixDefaultString(def, s, "false");
         XmlUtils.setExtension(element, Key.NULLVALUE, s);
      }

      

      private string getNullIndicatorStr()
      {
         return XmlUtils.getExtension((Element) element, Key.NULLINDICATOR);
      }

      private void setNullIndicatorStr(System.String s)
      {
         XmlUtils.setExtension(element, Key.NULLINDICATOR, s);
      }

      /// <summary>
      /// Falls back to the default field's flag, or false when there is none, if no NULLINDICATOR
      /// extension exists. Otherwise only the exact text "true" counts as set.
      /// </summary>
      public override bool isNullIndicator()
      {
         bool def = (defaultField == null) ? false : defaultField.isNullIndicator();
         System.String isNull = getNullIndicatorStr();
         if (isNull == null)
            return def;
         return isNull.Equals("true");
      }

      public override void setNullIndicator(bool nullInd)
      {
         var def = (defaultField == null) ? false : defaultField.isNullIndicator();
         // Stores nothing when the request matches the inherited flag, so the field keeps
         // inheriting. Example: default false and nullInd true stores "true"; default true and
         // nullInd true stores null.
         setNullIndicatorStr((def == nullInd) ? null : (nullInd ? "true" : "false"));
      }


      /// <summary>
      /// Normalises a setter's value against the inherited default def. The result is null when s
      /// equals def, defValue when s is null but def is not, and s otherwise.
      /// </summary>
      private System.String fixDefaultString(System.String def, System.String s, System.String defValue)
      {
         if (!equals(def, s))
         {
            // value is different from default, set only if non-null
            if (s == null)
               s = defValue;
         }
         else
         {
            // value is same as default, set only if null
            s = null;
         }
         return s;
      }

      /// <summary>
      /// Null-aware equality: two nulls are equal, a single null is not, and otherwise a.Equals(b)
      /// decides.
      /// </summary>
      internal protected virtual bool equals(object a, object b)
      {
         if (a == null)
            return (b == null);
         return (b != null) && a.Equals(b);
      }

      public override MdValue getNullValue()
      {
         MdValue v = createMdValue(getNullValueStr());
         v.setPickList(PickLists.NULL_VALUE);
         v.setDefText("default");
         return v;
      }

      public override void  setNullValue(MdValue v)
      {
         setNullValueStr(v.getText());
      }

      
      public override string getDefaultFetchGroupStr()
      {
         // Same fallback pattern as the null value: the own DEFAULTFETCHGROUP extension first,
         // then the default field when that is null.
         string defaultFetchGroup = XmlUtils.getExtension((Element) element, Key.DEFAULTFETCHGROUP);
         if (defaultFetchGroup == null && defaultField != null)
            return defaultField.getDefaultFetchGroupStr();

         return defaultFetchGroup;
      }

      public override void  setDefaultFetchGroupStr(string s)
      {
         System.String def = defaultField == null ? null : defaultField.getDefaultFetchGroupStr();
         // If this field is in the default fetch group by default, a cleared value becomes "true",
         // otherwise "false".
         s = fixDefaultString(def, s, isDFGFieldByDefault() ? "true" : "false");
         XmlUtils.setExtension(element, Key.DEFAULTFETCHGROUP, s);
      }

      /// <summary>
      /// Walks up the parent chain, collecting each ancestor's referenced class with its
      /// superclasses. At the first non-embedded ancestor it also adds that ancestor's owning class
      /// hierarchy. Returns true as soon as this field's refClass is in the set. Example: class A
      /// has field b of type B, and b embeds c of type A. Starting from c, the walk adds B, then A
      /// as b's owner, so the result is true.
      /// </summary>
      private bool isCyclic()
      {
         if (refClass == null)
            return false;
         var parents = new SupportClass.HashSetSupport(5); // parent classes already visited going up
         // check if 'refClass' is part of the 'closure' for
         // collections, arrays, maps or embedded within collections, arrays and maps
         MdField p = this.parent;
         // The loop stops after the first non-embedded ancestor because p is set to null there,
         // but the containment check still runs for that last step.
         while (p != null)
         {
            MdClass pc = p.getRefClass(); // possibly null!
            addAllClassesToSet(pc, parents); // all classes in pc hierarchy
            if (p is MdEmbeddedField)
            {
               p = ((MdEmbeddedField) p).parent;
            }
            else
            {
               addAllClassesToSet(p.mdClass, parents); // all classes in p.mdClass hierarchy
               p = null;
            }
            if (parents.Contains(refClass))
               return true;
         }
         return false;
      }

      /// <summary>
      /// Adds the class and each superclass reached through getPcSuperclassMdClass until null. A
      /// null start adds nothing, which lets callers pass the possibly-null result of getRefClass
      /// directly.
      /// </summary>
      private void  addAllClassesToSet(MdClass refClass, SupportClass.HashSetSupport parents)
      {
         for (; refClass != null; refClass = refClass.getPcSuperclassMdClass())
         {
            parents.Add(refClass);
         }
      }

      public override void  setKeysDependent(MdValue v)
      {
         setKeysDependentStr(v.getText());
      }
      
      public override void  setKeysDependentStr(string s)
      {
         // Same default-aware storing as the null value, with "false" stored when a cleared value
         // differs from the inherited one.
         System.String def = (defaultField == null) ? null : defaultField.getKeysDependentStr();
         s = fixDefaultString(def, s, "false");
         XmlUtils.setExtension(element, Key.DEPENDENT, s);
      }

      public override string getColElementTypeStrRaw()
      {
         // Reads the COLTYPE extension and falls back to the default field only when it is absent.
         string colElementType = XmlUtils.getExtension((Element) element, Key.COLTYPE);
         if (colElementType == null && defaultField != null)
            return defaultField.getColElementTypeStrRaw();

         return colElementType;
      }

      /// <summary>
      /// The collection element, map key and map value type setters do nothing, so those types come
      /// only from stored extensions or the default field.
      /// </summary>
      public override void  setColElementType(MdValue v)
      {
         // embedded!
      }


      
      public override string getColEmbeddedElementStr()
      {
         // no embedded
         return null;
      }
      
      public override void  setColEmbeddedElementStr(string s)
      {
         // no embedded
      }

      public override string getKeyTypeStrRaw()
      {
         // Reads the key type attribute of the MAPTYPE extension; getValueTypeStrRaw reads the
         // value type attribute of the same extension, with the same fallback.
         string mapKeyType = XmlUtils.getExtension((Element) element, Key.MAPTYPE, XmlUtils.EXT_KEY_TYPE);
         if (mapKeyType == null && defaultField != null)
            return defaultField.getKeyTypeStrRaw();

         return mapKeyType;
      }

      public override void  setKeyType(MdValue v)
      {
         // embedded!
      }

      
      public override string getEmbeddedKeyStr()
      {
         // no embedded
         return null;
      }

      public override void  setEmbeddedKeyStr(string s)
      {
         // no embedded
      }

      public override string getValueTypeStrRaw()
      {
         string mapValueType = XmlUtils.getExtension((Element) element, Key.MAPTYPE, XmlUtils.EXT_VAL_TYPE);
         if (mapValueType == null && defaultField != null)
            return defaultField.getValueTypeStrRaw();

         return mapValueType;
      }

      public override void  setValueTypeStr(string s)
      {
         // embedded!
      }

      public override string getEmbeddedValueStr()
      {
         // no embedded
         return null;
      }

      public override void  setEmbeddedValueStr(string s)
      {
         // no embedded
      }
      
      public override string getArrayEmbeddedElementStr()
      {
         // no embedded
         return null;
      }
      
      public override void  setArrayEmbeddedElementStr(string s)
      {
         // no embedded
      }

      public override string getColOrderedStr()
      {
         // The ordered flags for collections and arrays each read the ordered attribute of their
         // own type extension before consulting the default field.
         string colOrdered = XmlUtils.getExtension((Element) element, Key.COLTYPE, XmlUtils.ATTRIB_ORDERED);
         if (colOrdered == null && defaultField != null)
            return defaultField.getColOrderedStr();

         return colOrdered;
      }

      public override string getArrayOrderedStr()
      {
         string arrayOrdered = XmlUtils.getExtension((Element) element, Key.ARRAYTYPE, XmlUtils.ATTRIB_ORDERED);
         if (arrayOrdered == null && defaultField != null)
            return defaultField.getArrayOrderedStr();

         return arrayOrdered;
      }

      public override void  setColOrderedStr(string s)
      {
         System.String def = defaultField == null ? null : defaultField.getColOrderedStr();
         // A cleared collection ordering becomes getColOrderedDefault's value unless it equals the
         // inherited one; setArrayOrderedStr uses "true" in that role instead.
         s = fixDefaultString(def, s, getColOrderedDefault() ? "true" : "false");
         XmlUtils.setExtension(element, Key.COLTYPE, XmlUtils.ATTRIB_ORDERED, s);
      }

      public override void  setArrayOrderedStr(string s)
      {
         System.String def = defaultField == null ? null : defaultField.getArrayOrderedStr();
         s = fixDefaultString(def, s, "true");
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.ATTRIB_ORDERED, s);
      }

      public override string getColInverseStr()
      {
         // Unlike the type and ordered getters, the inverse, link table, join, constraint and
         // ordering getters read only this element and never consult defaultField.
         return XmlUtils.getExtension((Element) element, Key.COLTYPE, XmlUtils.EXT_INVERSE);
      }

      public override void  setColInverseStr(string s)
      {
         XmlUtils.setExtension(element, Key.COLTYPE, XmlUtils.EXT_INVERSE, s);
      }

      public override void  setArrayInverseStr(string s)
      {
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.EXT_INVERSE, s);
      }

      public override string getColInverseJdbcIndexStr()
      {
         return XmlUtils.getExtension((Element) element, Key.COLTYPE, XmlUtils.EXT_INVERSE, XmlUtils.EXT_JDBC_INDEX);
      }

      public override string getArrayInverseJdbcIndexStr()
      {
         return XmlUtils.getExtension((Element) element, Key.ARRAYTYPE, XmlUtils.EXT_INVERSE, XmlUtils.EXT_JDBC_INDEX);
      }

      // protected subprojs

      protected internal override void  setArrayInverseJdbcIndexStr(string s)
      {
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.EXT_INVERSE, XmlUtils.EXT_JDBC_INDEX, s);
      }

      // protected subprojs

      protected internal override void  setColInverseJdbcIndexStr(string s)
      {
         XmlUtils.setExtension(element, Key.COLTYPE, XmlUtils.EXT_INVERSE, XmlUtils.EXT_JDBC_INDEX, s);
      }

      public override string getJdbcColLinkTableNameStr()
      {
         return XmlUtils.getExtension((Element) element, Key.COLTYPE, XmlUtils.EXT_LINKTABLE, XmlUtils.EXT_JDBC_LINK_TABLE_NAME);
      }

      public override MdElement getLinkTableElement()
      {
         // Looks for a LINKTABLE extension placed directly on the element first, then for one
         // inside the COLTYPE extension. Returns null if neither exists.
         MdElement e = XmlUtils.findExtension((Element) element, Key.LINKTABLE); // context: placed directly
         if (e == null)
         {
            // embedded in coltype

            MdElement coll = XmlUtils.findExtension((Element) element, Key.COLTYPE); // context: collection
            if (coll != null)
            {
               e = XmlUtils.findExtension((Element) coll, Key.LINKTABLE);
            }
         }

         return e;
      }

      public override void  setJdbcColLinkTableName(MdValue v)
      {
         XmlUtils.setExtension(element, Key.COLTYPE, XmlUtils.EXT_LINKTABLE, XmlUtils.EXT_JDBC_LINK_TABLE_NAME, v.getText());
      }

      public override MdValue getArrayOrdered()
      {
         // Reads the array ordered attribute directly, with no default-field fallback, and offers
         // a boolean pick list whose default text is "true".
         MdValue v = createMdValue(XmlUtils.getExtension((Element) element, Key.ARRAYTYPE, XmlUtils.ATTRIB_ORDERED));
         v.setPickList(PickLists.BOOLEAN);
         v.setDefText("true");
         return v;
      }

      public override void  setArrayOrdered(MdValue v)
      {
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.ATTRIB_ORDERED, v.getText());
      }

      public override string getArrayInverseStr()
      {
         return XmlUtils.getExtension((Element) element, Key.ARRAYTYPE, XmlUtils.EXT_INVERSE);
      }

      public override void  setArrayInverse(MdValue v)
      {
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.EXT_INVERSE, v.getText());
      }

      public override MdValue getArrayInverseJdbcIndex()
      {
         MdValue v = new MdValue(XmlUtils.getExtension((Element) element, Key.ARRAYTYPE, XmlUtils.EXT_INVERSE, XmlUtils.EXT_JDBC_INDEX));
         v.setPickList(PickLists.NO);
         v.setDefText("{auto}");
         v.setOnlyFromPickList(false);
         return v;
      }

      public override void  setArrayInverseJdbcIndex(MdValue v)
      {
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.EXT_INVERSE, XmlUtils.EXT_JDBC_INDEX, v.getText());
      }

      public override string getJdbcArrayLinkTableNameStr()
      {
         return XmlUtils.getExtension((Element) element, Key.ARRAYTYPE, XmlUtils.EXT_LINKTABLE, XmlUtils.EXT_JDBC_LINK_TABLE_NAME);
      }

      public override void  setJdbcArrayLinkTableName(MdValue v)
      {
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.EXT_LINKTABLE, XmlUtils.EXT_JDBC_LINK_TABLE_NAME, v.getText());
      }

      
      public override string getJdbcMapLinkTableNameStr()
      {
         return XmlUtils.getExtension((Element) element, Key.MAPTYPE, XmlUtils.EXT_LINKTABLE, XmlUtils.EXT_JDBC_LINK_TABLE_NAME);
      }
      
      public override void  setJdbcMapLinkTableName(MdValue v)
      {
         XmlUtils.setExtension(element, Key.MAPTYPE, XmlUtils.EXT_LINKTABLE, XmlUtils.EXT_JDBC_LINK_TABLE_NAME, v.getText());
      }

      public override void  setJdbcUseJoinStr(System.String s)
      {
         XmlUtils.setExtension(element, Key.JDBCUSEJOIN, s);
      }
      
      public override string getJdbcUseJoinStr()
      {
         return XmlUtils.getExtension((Element) element, Key.JDBCUSEJOIN);
      }
      
      public override MdValue getFetchGroup()
      {
         // The pick list holds every fetch group name of the owning class in list order; the
         // stored FETCHGROUP extension supplies the current text.
         MdValue v = createMdValue(XmlUtils.getExtension((Element) element, Key.FETCHGROUP));
         System.Collections.IList l = mdClass.getFetchGroupList();
         int n = l.Count;
         System.Collections.ArrayList pickList = new System.Collections.ArrayList(n);
         for (int i = 0; i < n; i++)
         {
            MdFetchGroup fetchGroup = (MdFetchGroup) l[i];
            pickList.Add(fetchGroup.getName());
         }
         v.setPickList(pickList);
         return v;
      }

      public override void  setFetchGroupStr(string s)
      {
         XmlUtils.setExtension(element, Key.FETCHGROUP, s);
      }

      public override string getJdbcConstraintStr()
      {
         return XmlUtils.getExtension((Element) element, Key.JDBCCONSTRAINT);
      }

      public override void  setJdbcConstraintStr(string s)
      {
         XmlUtils.setExtension(element, Key.JDBCCONSTRAINT, s);
      }

      public override MdElement getCollectionArrayOrMapElement()
      {
         // Uses findOrCreateExtension, so even a read can add a COLTYPE, ARRAYTYPE or MAPTYPE
         // extension to the element. Categories other than these three return null.
         switch (category)
         {
            case COLLECTION:
               return XmlUtils.findOrCreateExtension(element, Key.COLTYPE);
            case ARRAY:
               return XmlUtils.findOrCreateExtension(element, Key.ARRAYTYPE);
            case MAP:
               return XmlUtils.findOrCreateExtension(element, Key.MAPTYPE);
         }
         return null;
      }

      // ---- ORDERING (new) ----

      public override string getColOrderingStr()
      {
         return XmlUtils.getExtension((Element) element, Key.COLTYPE, XmlUtils.MD_ORDER_BY);
      }
      
      public override void  setColOrderingStr(string s)
      {
         XmlUtils.setExtension(element, Key.COLTYPE, XmlUtils.MD_ORDER_BY, s);
      }

      public override string getArrayOrderingStr()
      {
         return XmlUtils.getExtension((Element) element, Key.ARRAYTYPE, XmlUtils.MD_ORDER_BY);
      }
      
      public override void  setArrayOrderingStr(string s)
      {
         XmlUtils.setExtension(element, Key.ARRAYTYPE, XmlUtils.MD_ORDER_BY, s);
      }
      
      public override MdValue getOrdering()
      {
         // Only collections and non-embedded arrays expose an ordering; embedded arrays and all
         // other categories report NA.
         switch (category)
         {
            
            case COLLECTION: 
               return getOrdering(Key.COLTYPE);
            
            case ARRAY: 
               if (isEmbedded())
                  return MdValue.NA;
               return getOrdering(Key.ARRAYTYPE);
            
            default: 
               return MdValue.NA;
            
         }
      }
      
      public override void  setOrdering(MdValue v)
      {
         // Writes only for the collection and array categories; any other category returns without
         // change.
         switch (category)
         {
            
            default: 
               return ;
            
            case COLLECTION: 
               setOrdering(Key.COLTYPE, v);
               break;
            
            case ARRAY: 
               setOrdering(Key.ARRAYTYPE, v);
               break;
            }
      }
      
      private MdValue getOrdering(int key)
      {
         // Picks the default text from the ordered setting. If the explicit or the default ordered
         // flag is true, the text is "{order by index in list}" when the effective flag is true
         // and "{none}" otherwise. The effective flag is the explicit one when text is present,
         // else the default. An explicit true also colours the value red. Example: explicit flag
         // false with text present and default true gives "{none}" in the default colour.
         MdValue v = createMdValue(XmlUtils.getExtension((Element) element, key, XmlUtils.MD_ORDER_BY));
         MdValue ordered = getOrdered();
         bool ordered_bool = ordered.getBool();
         bool ordered_defBool = ordered.getDefBool();
         bool ordered_effectiveBool = ordered.getText() == null?ordered_defBool:ordered_bool;
         if (ordered_bool || ordered_defBool)
         {
            // list case
            v.setDefText(ordered_effectiveBool?"{order by index in list}":"{none}");
            if (ordered_bool)
               v.setColor(System.Drawing.Color.Red);
         }
         else
         {
            // other case
            v.setDefText("{none}");
            // Outside the list case, the value accepts free text rather than only pick-list
            // entries.
            v.setOnlyFromPickList(false);
         }
         return v;
      }
      
      private void  setOrdering(int key, MdValue v)
      {
         XmlUtils.setExtension(element, key, XmlUtils.MD_ORDER_BY, v.getText());
      }

		// -------------
		// subprojects!
		// -------------
		
		protected internal override MdElement findOrCreateLinkTableElement(System.String type)
		{
			// Finds or creates the type extension, then the link table under it. The default field
			// is consulted only if that lookup returns null. If findExtension does not yet see a
			// link table under the type extension, the returned element is attached with
			// addContent so that later lookups find it.
			MdElement link_argkey = XmlUtils.findOrCreateExtension(element, type);
			// look for iternal link table, then default field extension
			MdElement e = XmlUtils.findOrCreateExtension(link_argkey, XmlUtils.EXT_LINKTABLE);
			if (e == null && defaultField != null)
			{
				return defaultField.findOrCreateLinkTableElement(type);
			}
			else
			{
				if (XmlUtils.findExtension(link_argkey, XmlUtils.EXT_LINKTABLE) == null)
				{
					link_argkey.addContent(e);
				}
				return e;
			}
		}

      public override bool isManaged()
      {
         // Returns false when there is no collection, array or map element. Otherwise the MANAGED
         // extension decides, with only "true" counting, and isManagedByDefault applies when that
         // extension is absent.
         var mdElement = getCollectionArrayOrMapElement();
         if (mdElement == null)
            return false;

         var managed = XmlUtils.getExtension((Element) mdElement, Key.MANAGED);

         if (managed == null)
            return isManagedByDefault();
         return "true".Equals(managed);
      }

      public override void  setManaged(bool on)
      {
         MdElement coll = getCollectionArrayOrMapElement();
         if (coll == null)
            return ;
         XmlUtils.setExtension(coll, Key.MANAGED, on?"true":"false");
      }

      public override void clearManaged()
      {
         MdElement coll = getCollectionArrayOrMapElement();
         if (coll == null)
            return;
         // The cast selects the string overload of setExtension for the null value.
         XmlUtils.setExtension(coll, Key.MANAGED, (string) null);
      }



      public override MdClassNameValue getScoFactory()
      {
         MdClassNameValue v = new MdClassNameValue(XmlUtils.getExtension((Element) element, Key.SCOFACTORY));
         // Default text and pick list come from the data store for this field's type, and only
         // when the class has a data store; without one, the value carries just the stored text.
         MdDataStore ds = mdClass.getMdDataStore();
         if (ds != null)
         {
            v.setDefText(ds.getDefaultSCOFactory(fieldType));
            v.setPickList(ds.getValidSCOFactoryList(fieldType));
         }
         v.setOnlyFromPickList(false); // additional external classes may be defined in project config
         return v;
      }

      public override void setScoFactory(MdClassNameValue v)
      {
         XmlUtils.setExtension(element, Key.SCOFACTORY, v.getText());
      }

      public override System.String getExternalizerStr()
      {
         System.String e = XmlUtils.getExtension((Element) element, Key.EXTERNALIZER);
         if (e == null && defaultField != null)
            return defaultField.getExternalizerStr();

         return e;
      }

      public override void setExternalizerStr(System.String s)
      {
         if (s != null)
            setPersistenceModifierInt(MDStaticUtils.PERSISTENT); // always set pm if external
         XmlUtils.setExtension(element, Key.EXTERNALIZER, s);
         analyze();
      }

      protected internal override FieldMetaData findFieldMetaDataImpl(ClassMetaData classMetaData)
      {
         // When the parent already has field metadata, looks this field up among the parent's
         // embedded entries by name and returns that result, even if it is null. Only when the
         // parent has no metadata does it use the base lookup on the class metadata.
         FieldMetaData parentFmd = parent.fmd;
         if (parentFmd != null)
         {
            FieldMetaData fmd = parentFmd.findEmbeddedFmd(getName());
            return fmd;
         }
         return base.findFieldMetaDataImpl(classMetaData);
      }

      public virtual MdField getParentField()
      {
         return this.parent;
      }

       public override bool _removeLinkTable()
        {
            // Removes LINKTABLE extensions from the ARRAYTYPE or COLTYPE extension that matches
            // the category, returning true only if one was present. Maps and other categories
            // always return false.
            MdElement ext = null;
            if (category == ARRAY)
            {
                ext = XmlUtils.findExtension((Element) element, Key.ARRAYTYPE);
            }
            if( category == COLLECTION)
            {
                 ext = XmlUtils.findExtension((Element) element, Key.COLTYPE);
            }
            if (ext != null)
            {
                MdElement e = XmlUtils.findExtension((Element) ext, Key.LINKTABLE);
                if (e != null)
                {
                    XmlUtils.removeExtensions(ext, Key.LINKTABLE);
                    return true;
                }
            }
            return false;
        }
	}
}
