using System;
using System.Collections;
using Tokenizer = SupportClass.Tokenizer;
using TeldaTor.metadata;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary> A fetch group field wraps an MdElement,
	/// or two if the field is a map.
	/// 
	/// </summary>
	public class MdFetchGroupField:Telerik.OpenAccess.Sdk.IDEMetaData.IMdFetchGroupField
	{
		/// <summary>
		/// Owning fetch group; used for the class lookups, for re-parenting new elements and for
		/// upgradeFetchGroup.
		/// </summary>
		private MdFetchGroup mdFetchGroup;
		/// <summary>
		/// Primary (value) element. It is null for a key-only map field, and most getters then
		/// return null.
		/// </summary>
		private MdElement element;
		/// <summary>
		/// Map key element. It is null for simple fields, and isKeySet reports whether it exists.
		/// </summary>
		private MdElement hashKeyElement;
		
		/// <summary>
		/// Wraps elements that already exist; either element may be null, but getName returns null
		/// when both are.
		/// </summary>
		public MdFetchGroupField(MdFetchGroup mdFetchGroup, MdElement element, MdElement hashKeyElement)
		{
			this.mdFetchGroup = mdFetchGroup;
			this.element = element;
			this.hashKeyElement = hashKeyElement;
		}
		
		/// <summary> Create a new simple field.
		/// In order to create a map field, this constructor must be called
		/// with a name that ends with '#key'.
		/// When saving, the an attribute with the passed in name is added to the fetchgroup
		/// XML.
		/// </summary>
		/// <param name="mdFetchGroup">the fetchgroup
		/// </param>
		/// <param name="name">the field name </param>
		public MdFetchGroupField(MdFetchGroup mdFetchGroup, String name)
		{
			// The fetch group is upgraded before the new element is given it as a virtual parent.
			mdFetchGroup.upgradeFetchGroup();
			element = new MdElement(MDStatics.DOM_FIELD);
			this.mdFetchGroup = mdFetchGroup;
			element.setVirtualParent(mdFetchGroup.getElement());
			XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name);
		}
		
		/// <summary> Create a new simple or map field depending on the value
		/// of the isMap flag. When saving the first Element is added to the
		/// Fetchgroup xml with an attribute value equal to the value of the passed in
		/// name. If isMap is true, then an extra Element is added with a name
		/// attribute value equal to the name passed in + '#key'. The user may then
		/// continue to create a map field by using these Elements as handles, but the
		/// field will only appear in the xml after the appropriate setter is called on
		/// one of the fields that have been created as placeholders.
		/// </summary>
		/// <param name="mdFetchGroup">the fetchgroup
		/// </param>
		/// <param name="name">the field name
		/// </param>
		/// <param name="isMap">
		///</param>
		public MdFetchGroupField(MdFetchGroup mdFetchGroup, String name, bool isMap)
		{
			mdFetchGroup.upgradeFetchGroup();
			this.mdFetchGroup = mdFetchGroup;
			// A map field gets two elements, "name#value" and "name#key". For example, "items"
			// yields "items#value" and "items#key".
			if (isMap)
			{
				element = new MdElement(MDStatics.DOM_FIELD);
				element.setVirtualParent(mdFetchGroup.getElement());
				XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name + "#value");
				
				hashKeyElement = new MdElement(MDStatics.DOM_FIELD);
				hashKeyElement.setVirtualParent(mdFetchGroup.getElement());
				XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_NAME, name + "#key");
			}
			else
			{
				// A name containing "#key" becomes a key-only field, so element stays null and
				// getters that need it return null.
				if (name.IndexOf("#key") != - 1)
				{
					// we're creating a field that represents the key only
					hashKeyElement = new MdElement(MDStatics.DOM_FIELD);
					hashKeyElement.setVirtualParent(mdFetchGroup.getElement());
					XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_NAME, name);
				}
				else
				{
					element = new MdElement(MDStatics.DOM_FIELD);
					element.setVirtualParent(mdFetchGroup.getElement());
					XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the primary element for a group that is already upgraded. Any previous element
		/// reference is replaced, not edited.
		/// </summary>
		virtual public void  upgradeObject(String name)
		{
			//same as MdFetchGroupField(MdFetchGroup mdFetchGroup, String name)
			//but does not call upgradeFetchGroup
			element = new MdElement(MDStatics.DOM_FIELD);
			element.setVirtualParent(mdFetchGroup.getElement());
			XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name);
		}
		
		
		
		/// <summary> Returns the fetch group of this field.</summary>
		virtual public MdFetchGroup getMdFetchGroup()
		{
			return mdFetchGroup;
		}
		/// <summary> Returns the primary element of this field.</summary>
		virtual public MdElement getElement()
		{
			return element;
		}
		
		/// <summary> Returns the second element of this field,
		/// if the field is a map field.
		/// May return null if the field is not a map field.
		/// </summary>
		virtual public MdElement getMapKeyElement()
		{
			return hashKeyElement;
		}
		
		virtual public void  setElement(MdElement e)
		{
			element = e;
		}
		
		virtual public void  setMapKeyElement(MdElement e)
		{
			hashKeyElement = e;
		}
		
		/// <summary>
		/// Strips the decoration added by the setters, so "items#value.a.b" and "items.a" both give
		/// "items". A DOM_VALUE attribute takes precedence over the name.
		/// </summary>
		virtual public String getName()
		{
			if (element != null)
			{
				// name of a map value field
				if (element.getAttribute(MDStatics.DOM_VALUE) != null)
				{
					return element.getAttributeValue(MDStatics.DOM_VALUE);
				}
				else if (element.getAttribute(MDStatics.DOM_NAME) != null && element.getAttributeValue(MDStatics.DOM_NAME).IndexOf('#') != - 1)
				{
					// allow the user to update the field name, by removing the
					// '#value' part here and adding it in setName()
					String tmp = element.getAttributeValue(MDStatics.DOM_NAME);
					Tokenizer st = new Tokenizer(tmp, "#", true);
					return st.NextToken();
				}
				else if (element.getAttributeValue(MDStatics.DOM_NAME).IndexOf('.') != - 1)
				{
					// allow the user to update the field name, by removing the
					// '.something' part here and adding it in setName()
					String tmp = element.getAttributeValue(MDStatics.DOM_NAME);
					Tokenizer st = new Tokenizer(tmp, ".", true);
					return st.NextToken();
				}
				else
				{
					return element.getAttributeValue(MDStatics.DOM_NAME);
				}
			}
			else if (hashKeyElement != null)
			{
				if (hashKeyElement.getAttributeValue(MDStatics.DOM_NAME).IndexOf('.') != - 1)
				{
					// allow the user to update the field name, by removing the
					// '.something' part here and adding it in setName()
					String tmp = hashKeyElement.getAttributeValue(MDStatics.DOM_NAME);
					// Both '#' and '.' act as delimiters, so "items#key.a" gives "items".
					Tokenizer st = new Tokenizer(tmp, "#.", true);
					return st.NextToken();
				}
				else
				{
					// allow the user to update the name by removing the '#key' part
					// and adding it in setName()
					String tmp = hashKeyElement.getAttributeValue(MDStatics.DOM_NAME);
					Tokenizer st = new Tokenizer(tmp, "#", true);
					return st.NextToken();
				}
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Requires a non-null element. A key-only field throws here, and when DOM_VALUE is present
		/// the name itself is left unchanged.
		/// </summary>
		virtual public void  setName(String name)
		{
			if (element.getAttribute(MDStatics.DOM_VALUE) != null)
			{
				mdFetchGroup.upgradeFetchGroup();
			}
			else
			{
				element.setAttribute(MDStatics.DOM_NAME, name);
				if (hashKeyElement != null)
				{
					// The key element receives the name with the "#key" suffix.
					hashKeyElement.setAttribute(MDStatics.DOM_NAME, name + "#key");
				}
			}
			XmlUtils.makeDirty(element);
		}
		
		/// <summary>
		/// The extension value wins over the DOM_FETCHGROUP attribute when both are present.
		/// </summary>
		virtual public String getNextFetchGroup()
		{
			if (element != null)
			{
				if (XmlUtils.getExtension(element, MDStatics.EXT_NEXT_FETCHGROUP) != null)
				{
					return XmlUtils.getExtension(element, MDStatics.EXT_NEXT_FETCHGROUP);
				}
				else if (element.getAttribute(MDStatics.DOM_FETCHGROUP) != null)
				{
					return element.getAttributeValue(MDStatics.DOM_FETCHGROUP);
				}
			}
			return null;
		}
		
		/// <summary>
		/// Ignored for fields the class resolves as SIMPLE. An unresolved name (null field) is
		/// still written.
		/// </summary>
		virtual public void  setNextFetchGroup(String v)
		{
			String name = getName();
			MdField field = mdFetchGroup.getMdClass().findField(name);
			if (field != null && field.getCategory() == MDStatics.SIMPLE)
			{
				return ;
			}
			// An empty value is passed to setAttribute to clear the attribute; element must be
			// non-null here.
			if (XmlUtils.isEmpty(v))
			{
				XmlUtils.setAttribute(element, MDStatics.DOM_FETCHGROUP, v);
			}
			else
			{
				if (element != null)
				{
					if (element.getName().Equals(MDStatics.DOM_EXTENSION))
					{
						// if we're working with an upgraded fetchgroup, then
						XmlUtils.setExtension(element, MDStatics.EXT_NEXT_FETCHGROUP, v);
					}
					else
					{
						// For a MAP field whose name has no '#', the name is rewritten to
						// "name#value" before the fetch group is stored.
						if (field != null && field.getCategory() == MDStatics.MAP && element.getAttributeValue(MDStatics.DOM_NAME).IndexOf('#') == - 1)
						{
							// allow the user to enter just a classname as the field name
							// we add '#value' to it here.
							XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name + "#value");
						}
						XmlUtils.setAttribute(element, MDStatics.DOM_FETCHGROUP, v);
					}
				}
				else
				{
					// add a new field to the fetchgroup
					element = new MdElement(MDStatics.DOM_FIELD);
					element.setVirtualParent(mdFetchGroup.getElement());
					XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name + "#value");
					XmlUtils.setAttribute(element, MDStatics.DOM_FETCHGROUP, v);
				}
			}
		}
		
		virtual public String getNextKeyFetchGroup()
		{
			if (element != null && XmlUtils.getExtension(element, MDStatics.EXT_NEXT_KEY_FETCHGROUP) != null)
			{
				return XmlUtils.getExtension(element, MDStatics.EXT_NEXT_KEY_FETCHGROUP);
			}
			else if (hashKeyElement != null)
			{
				return hashKeyElement.getAttributeValue(MDStatics.DOM_FETCHGROUP);
			}
			return null;
		}
		
		/// <summary>
		/// Allowed only for MAP fields or names the class does not resolve.
		/// </summary>
		virtual public void  setNextKeyFetchGroup(String v)
		{
			String name = getName();
			MdField field = mdFetchGroup.getMdClass().findField(name);
			if (field != null && field.getCategory() != MDStatics.MAP)
			{
				return ;
			}
			if (element != null)
			{
				if (element.getName().Equals(MDStatics.DOM_EXTENSION))
				{
					// if we're working with an upgraded fetchgroup, then
					XmlUtils.setExtension(element, MDStatics.EXT_NEXT_KEY_FETCHGROUP, v);
					return ;
				}
				else if (XmlUtils.isEmpty(v))
				{
					if (hashKeyElement != null)
					{
						// delete the key
						XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_FETCHGROUP, v);
						return ;
					}
				}
				else
				{
					// The first non-empty key fetch group creates a "name#key" element, which the
					// write at the end of the method then fills.
					if (hashKeyElement == null)
					{
						// create a key
						hashKeyElement = new MdElement(MDStatics.DOM_FIELD);
						hashKeyElement.setVirtualParent(mdFetchGroup.getElement());
						XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_NAME, name + "#key");
					}
				}
			}
			// When element is null, an existing key element is still updated, including with an
			// empty value.
			if (hashKeyElement != null)
			{
				// update the key
				XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_FETCHGROUP, v);
			}
		}
		
		/// <summary> Gets or sets 1 or two: 1-to-1 fetch or eager fetch</summary>
		virtual public MdValue getJdbcUseJoin()
		{
			MdValue mdValue = new MdValue(XmlUtils.getExtension(element, MDStatics.EXT_JDBC_USE_JOIN));
			mdValue.setPickList(PickLists.JDBC_USE_JOIN);
			mdValue.setDefText("field");
			return mdValue;
		}
		
		virtual public void  setJdbcUseJoin(MdValue v)
		{
			XmlUtils.setExtension(element, MDStatics.EXT_JDBC_USE_JOIN, v.getText());
		}
		
		/// <summary> Gets or sets 1 or two: 1-to-1 fetch or eager fetch</summary>
		virtual public MdValue getJdbcUseKeyJoin()
		{
			MdValue mdValue = new MdValue(XmlUtils.getExtension(element, MDStatics.EXT_JDBC_USE_KEY_JOIN));
			mdValue.setPickList(PickLists.JDBC_USE_JOIN);
			mdValue.setDefText("field");
			return mdValue;
		}
		
		virtual public void  setJdbcUseKeyJoin(MdValue v)
		{
			XmlUtils.setExtension(element, MDStatics.EXT_JDBC_USE_KEY_JOIN, v.getText());
		}
		
		virtual public String getNextFetchDepth()
		{
			if (element != null)
			{
				return element.getAttributeValue(MDStatics.DOM_FETCHDEPTH);
			}
			return null;
		}
		
		virtual public void  setNextFetchDepth(String v)
		{
			if (element != null)
			{
				// Extension-based entries trigger an upgrade of the whole group before the
				// attribute is written.
				if (element.getName().Equals(MDStatics.DOM_EXTENSION))
				{
					// if we're working with an upgraded fetchgroup, then
					// add attribute to the xml and update the fetchgroup
					mdFetchGroup.upgradeFetchGroup();
				}
				if (XmlUtils.isEmpty(v))
				{
					XmlUtils.setAttribute(element, MDStatics.DOM_FETCHDEPTH, v);
				}
				else
				{
					String name = getName();
					MdField field = mdFetchGroup.getMdClass().findField(name);
					// Non-empty depths are stored only for resolved non-SIMPLE fields, while empty
					// values always clear the attribute.
					if (field != null && field.getCategory() != MDStatics.SIMPLE)
					{
						XmlUtils.setAttribute(element, MDStatics.DOM_FETCHDEPTH, v);
					}
				}
			}
		}
		
		virtual public String getNextKeyFetchDepth()
		{
			if (hashKeyElement != null)
			{
				return hashKeyElement.getAttributeValue(MDStatics.DOM_FETCHDEPTH);
			}
			return null;
		}
		
		virtual public void  setNextKeyFetchDepth(String v)
		{
			if (element != null && element.getName().Equals(MDStatics.DOM_EXTENSION))
			{
				// if we're working with an upgraded fetchgroup, then
				// add the attribute to the xml, and upgrade the fetchgroup
				mdFetchGroup.upgradeFetchGroup();
			}
			if (hashKeyElement != null)
			{
				if (XmlUtils.isEmpty(v))
				{
					XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_FETCHDEPTH, v);
				}
				else
				{
					String name = getName();
					MdField field = mdFetchGroup.getMdClass().findField(name);
					// A non-empty key depth is written only when the field resolves as MAP;
					// unresolved names are skipped, unlike setNextFetchDepth.
					if (field != null && field.getCategory() == MDStatics.MAP)
					{
						XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_FETCHDEPTH, v);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns everything after the first dot, or null when there is none. For example, "a.b.c"
		/// gives "b.c" and "a" gives null.
		/// </summary>
		virtual public String getPath()
		{
			// FetchGroup.NoTraverse
			// is only valid for fields other than the first field in the name
			if (element != null)
			{
				String tmp = element.getAttributeValue(MDStatics.DOM_NAME);
				
				// Delimiters are not returned as tokens here, so the pieces are joined again with
				// '.'.
				Tokenizer st = new Tokenizer(tmp, ".", false);
				// we ignore the first token in the list since it represents the
				// first field in the name.
				st.NextToken();
				String path = null;
				IList comp = new ArrayList();
				while (st.HasMoreTokens())
				{
					tmp = st.NextToken();
					comp.Add(tmp);
				}
				if (comp.Count > 0)
				{
					path = (String) comp[0];
					for (int i = 1; i <= comp.Count - 1; i++)
					{
						path = path + '.' + (String) comp[i];
					}
				}
				return path;
			}
			return null;
		}
		
		/// <summary>
		/// Same rule as getPath applied to the key name: "m#key.x.y" gives "x.y".
		/// </summary>
		virtual public String getKeyPath()
		{
			// FetchGroup.NoTraverse
			// is only valid for fields other than the first field in the name
			if (hashKeyElement != null && hashKeyElement.getAttributeValue(MDStatics.DOM_NAME).IndexOf('.') != - 1)
			{
				String tmp = hashKeyElement.getAttributeValue(MDStatics.DOM_NAME);
				Tokenizer st = new Tokenizer(tmp, ".", false);
				// we ignore the first token in the list since it represents the
				// first field in the name.				
				st.NextToken();
				String path = null;
				IList comp = new ArrayList();
				while (st.HasMoreTokens())
				{
					tmp = st.NextToken();
					comp.Add(tmp);
				}
				if (comp.Count > 0)
				{
					path = (String) comp[0];
					for (int i = 1; i <= comp.Count - 1; i++)
					{
						path = path + '.' + (String) comp[i];
					}
				}
				return path;
			}
			return null;
		}
		
		
		/// <summary>
		/// Replaces everything after the first '.' with v, and an empty v drops the path. A MAP
		/// name without '#' becomes "name#value.v". isMapField is not read.
		/// </summary>
		virtual public void setPath(String v, bool isMapField)
		{
			if (element != null)
			{
				String path = element.getAttributeValue(MDStatics.DOM_NAME);
				// The tokenizer is created with returnDelims set to true, but only the first token
				// (the part before the first '.') is read.
				Tokenizer st = new Tokenizer(path, ".", true);
				String tmp = null;
				path = st.NextToken();
				// to allow the user to enter just a classname as the field name
				String name = this.getName();
				MdField field = mdFetchGroup.getMdClass().findField(name);
				if (field != null && field.getCategory() == MDStatics.MAP && path.IndexOf('#') == - 1)
				{
					if (XmlUtils.isEmpty(v))
					{
						tmp = path;
					}
					else
					{
						tmp = path + "#value." + v;
					}
				}
				else
				{
					if (XmlUtils.isEmpty(v))
					{
						tmp = path;
					}
					else
					{
						tmp = path + '.' + v;
					}
				}
				element.setAttribute(MDStatics.DOM_NAME, tmp);
				XmlUtils.makeDirty(element);
			}
		}
		
		/// <summary>
		/// Keeps the part before the first '.' and appends v. With no key element, a new one named
		/// "name#key.v" is created, even when v is empty.
		/// </summary>
		virtual public void  setKeyPath(String v)
		{
			if (hashKeyElement != null)
			{
				String key = hashKeyElement.getAttributeValue(MDStatics.DOM_NAME);
				Tokenizer st = new Tokenizer(key, ".", true);
				String tmp = null;
				key = st.NextToken();
				if (XmlUtils.isEmpty(v))
				{
					tmp = key;
				}
				else
				{
					tmp = key + '.' + v;
				}
				hashKeyElement.setAttribute(MDStatics.DOM_NAME, tmp);
				XmlUtils.makeDirty(hashKeyElement);
			}
			else
			{
				hashKeyElement = new MdElement(MDStatics.DOM_FIELD);
				hashKeyElement.setVirtualParent(mdFetchGroup.getElement());
				XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_NAME, this.getName() + "#key." + v);
			}
		}
		
		//utility method to check if an element represents a simple field.
		virtual public bool checkForSimpleField(String name)
		{
			MdField field = mdFetchGroup.getMdClass().findField(name);
			if (field != null && field.getCategory() == MDStatics.SIMPLE)
			{
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// The editor value is read-only for SIMPLE fields; the same rule applies to every _get
		/// wrapper below.
		/// </summary>
		public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue _getNextFetchGroup()
		{
			MdValue v = new MdValue(getNextFetchGroup());
			if (checkForSimpleField(getName()))
			{
				v.setReadOnly(true);
			}
			else
			{
				v.setReadOnly(false);
			}
			return v;
		}
		
		public virtual void  _setNextFetchGroup(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v)
		{
			// saveValue marks the owning group's element for saving before the change is applied.
			if (v.saveValue() && mdFetchGroup.getElement() != null)
			{
				mdFetchGroup.getElement().SaveElement = true;
			}
			setNextFetchGroup(((MdValue) v).getText());
		}
		
		public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue _getNextKeyFetchGroup()
		{
			MdValue v = new MdValue(getNextKeyFetchGroup());
			if (checkForSimpleField(getName()))
			{
				v.setReadOnly(true);
			}
			else
			{
				v.setReadOnly(false);
			}
			return v;
		}
		
		public virtual void  _setNextKeyFetchGroup(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v)
		{
			if (v.saveValue() && mdFetchGroup.getElement() != null)
			{
				mdFetchGroup.getElement().SaveElement = true;
			}
			setNextKeyFetchGroup(((MdValue) v).getText());
		}
		
		
		public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue _getNextFetchDepth()
		{
			MdValue v = new MdValue(getNextFetchDepth());
			if (checkForSimpleField(getName()))
			{
				v.setReadOnly(true);
			}
			else
			{
				v.setReadOnly(false);
			}
			v.setDefText("");
			return v;
		}
		
		public virtual void  _setNextFetchDepth(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v)
		{
			if (v.saveValue() && mdFetchGroup.getElement() != null)
			{
				mdFetchGroup.getElement().SaveElement = true;
			}
			setNextFetchDepth(((MdValue) v).getText());
		}
		
		public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue _getNextKeyFetchDepth()
		{
			MdValue v = new MdValue(getNextKeyFetchDepth());
			if (checkForSimpleField(getName()))
			{
				v.setReadOnly(true);
			}
			else
			{
				v.setReadOnly(false);
			}
			return v;
		}
		
		public virtual void  _setNextKeyFetchDepth(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v)
		{
			if (v.saveValue() && mdFetchGroup.getElement() != null)
			{
				mdFetchGroup.getElement().SaveElement = true;
			}
			setNextKeyFetchDepth(((MdValue) v).getText());
		}
		
		public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue _getPath()
		{
			MdValue v = new MdValue(getPath());
			if (checkForSimpleField(getName()))
			{
				v.setReadOnly(true);
			}
			else
			{
				v.setReadOnly(false);
			}
			return v;
		}
		
		public virtual void  _setPath(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v, bool isMapField)
		{
			if (v.saveValue() && mdFetchGroup.getElement() != null)
			{
				mdFetchGroup.getElement().SaveElement = true;
			}
			// A path is accepted only while no next fetch group is set. Otherwise setPath(null)
			// strips any existing path, because the two are exclusive.
			if (getNextFetchGroup() == null)
			{
				if (isMapField)
				{
					setPath(((MdValue) v).getText(), true);
				}
				else
				{
					setPath(((MdValue) v).getText(), false);
				}
			}
			else
			{
				setPath(null, false);
			}
		}
		
		
		public virtual Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue _getKeyPath()
		{
			MdValue v = new MdValue(getKeyPath());
			if (checkForSimpleField(getName()))
			{
				v.setReadOnly(true);
			}
			else
			{
				v.setReadOnly(false);
			}
			return v;
		}
		
		public virtual void  _setKeyPath(Telerik.OpenAccess.Sdk.IDEMetaData.IMdValue v)
		{
			if (v.saveValue() && mdFetchGroup.getElement() != null)
			{
				mdFetchGroup.getElement().SaveElement = true;
			}
			// Same exclusivity for the key: a key fetch group clears the key path.
			if (getNextKeyFetchGroup() == null)
			{
				setKeyPath(((MdValue) v).getText());
			}
			else
			{
				setKeyPath(null);
			}
		}
		
		/// <summary>
		/// Replaces any existing key element; name is used verbatim, with no "#key" suffix added.
		/// </summary>
		virtual public MdElement createHashKeyElement(String name)
		{
			hashKeyElement = new MdElement(MDStatics.DOM_FIELD);
			hashKeyElement.setVirtualParent(mdFetchGroup.getElement());
			XmlUtils.setAttribute(hashKeyElement, MDStatics.DOM_NAME, name);
			return hashKeyElement;
		}
		
		/// <summary>
		/// Replaces the value element; name is stored exactly as given.
		/// </summary>
		virtual public MdElement createElement(String name)
		{
			element = new MdElement(MDStatics.DOM_FIELD);
			element.setVirtualParent(mdFetchGroup.getElement());
			XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name);
			return element;
		}
		
		virtual public bool isKeySet()
		{
			return (hashKeyElement != null);
		}
		
		virtual public bool isValueSet()
		{
			return (element != null);
		}
		
	}
}
