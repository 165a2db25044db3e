/*
 * Wraps one fetch-group metadata element of a class and keeps a list of field wrappers in step
 * with that element's children. A constructor adopts an existing element or builds a new one, and
 * then analyze rebuilds the list. Field entries whose names contain '#' are merged into one
 * wrapper per base name, holding a value side and a key side. The mutators move or remove child
 * elements, update the list and mark the element dirty. A group held as an extension element,
 * named by its value attribute, is turned into a full fetch-group element by setName or
 * upgradeFetchGroup.
 */
using System;
using Telerik.OpenAccess.Sdk.Dom;
using System.Collections;
using  TeldaTor.metadata;
using Telerik.OpenAccess.Sdk.IDEMetaData;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	public class MdFetchGroup:IMdFetchGroup
	{
		/// <summary>
		/// The owning class supplies the list of sibling groups and the element that new group
		/// elements are attached to as a virtual parent.
		/// </summary>
		private MdClass mdClass;
		/// <summary>
		/// This is either a fetch-group element named by its name attribute or an extension element
		/// named by its value attribute.
		/// </summary>
		private MdElement element;
		
		/// <summary>
		/// Holds one MdFetchGroupField per field; analyze clears and rebuilds it from the element's
		/// children.
		/// </summary>
		private System.Collections.ArrayList fieldList = new System.Collections.ArrayList();
		
		public MdFetchGroup(MdClass mdClass, MdElement element)
		{
			this.mdClass = mdClass;
			this.element = element;
			analyze();
		}
		
		public MdFetchGroup(MdClass mdClass, System.String name)
		{
			this.mdClass = mdClass;
			if (name != null)
				createElement(name);
			analyze();
		}
		
		/// <summary>
		/// Picks the first free name "new" plus a number, starting at the group count plus one;
		/// with two groups it tries "new3", then "new4" if "new3" is taken.
		/// </summary>
		public MdFetchGroup(MdClass mdClass)
		{
			System.String name = null;
			this.mdClass = mdClass;
			int id = mdClass.getFetchGroupList().Count;
			do 
			{
				name = "new" + (id + 1);
				id++;
			}
			while (this.mdClass._getFetchGroup(name) != null);
			createElement(name);
			analyze();
		}
		
		private void  analyze()
		{
			fieldList.Clear();
			// Each extension that carries a value attribute becomes a field wrapper with no key
			// element.
			IList exts = XmlUtils.findExtensions(element, 5);
			IList fields = element.getChildren(MDStatics.DOM_FIELD);
			System.Collections.IEnumerator iter = exts.GetEnumerator();
			MdElement elt;
			MdElement mke;
			while (iter.MoveNext())
			{
				elt = (MdElement) iter.Current;
				mke = null;
				if (elt.getAttributeValue(MDStatics.DOM_VALUE) != null)
				{
					fieldList.Add(new MdFetchGroupField(this, elt, mke));
				}
			}
			// Maps each base name to its wrapper, so the value row and the key row of one map
			// field end up in a single wrapper.
			System.Collections.Hashtable map = new System.Collections.Hashtable();
			iter = fields.GetEnumerator();
			while (iter.MoveNext())
			{
				MdElement field = (MdElement) iter.Current;
				MdElement kfield = null;
				MdFetchGroupField fgfield = null;
				System.String fieldname = field.getAttributeValue(MDStatics.DOM_NAME);
				if (fieldname.IndexOf('#') == - 1)
				{
					fgfield = new MdFetchGroupField(this, field, kfield);
					fieldList.Add(fgfield);
				}
				else
				{
					// Splitting on '#' and '.' turns "items#k" into basename "items" and addition
					// "k".
					SupportClass.Tokenizer st = new SupportClass.Tokenizer(fieldname, "#.", false);
					System.String basename = st.NextToken();
					System.String addition = null;
					if (st.HasMoreTokens())
					{
						addition = st.NextToken();
					}
					fgfield = (MdFetchGroupField) map[basename];
					if (fgfield == null)
					{
						// When the first row seen is the key row, the wrapper is created with only
						// its key side and a null value element.
						if (addition.Equals(MDStatics.DOM_KEY))
						{
							kfield = field;
							field = null;
						}
						fgfield = new MdFetchGroupField(this, field, kfield);
						map[basename] = fgfield;
						fieldList.Add(fgfield);
					}
					else
					{
						// A later row with the same base name fills in whichever side is still
						// missing.
						if (addition.Equals(MDStatics.DOM_KEY))
						{
							fgfield.setMapKeyElement(field);
						}
						else
						{
							fgfield.setElement(field);
						}
					}
				}
			}
		}
		
		public virtual MdClass getMdClass()
		{
			return mdClass;
		}
		
		public virtual MdElement getElement()
		{
			return element;
		}
		
		/// <summary>
		/// Detaches any current element from its parent before replacing it. The new element is
		/// only linked to the class element as a virtual parent and is not added as its content.
		/// </summary>
		public virtual void createElement(System.String name)
		{
			if (element != null)
			{
				element.getParent().removeContent(element);
			}
			element = new MdElement(MDStatics.DOM_FETCHGROUP);
			element.setVirtualParent(mdClass.getElement());
			XmlUtils.setAttribute(element, MDStatics.DOM_NAME, name);
		}

		public virtual System.String getName()
		{
			// The value attribute takes precedence, so extension-style groups report their value
			// rather than a name attribute.
			if (element.getAttributeValue(MDStatics.DOM_VALUE) != null)
				return element.getAttributeValue(MDStatics.DOM_VALUE);
			return element.getAttributeValue(MDStatics.DOM_NAME);
		}
		
		public virtual void  setName(System.String name)
		{
			if (element.getAttributeValue(MDStatics.DOM_VALUE) != null)
			{
				// upgrade to fetchgroup
				// save extensions
				IList exts = XmlUtils.findExtensions(element, 5);
				foreach (object obj in element.getChildren(MDStatics.DOM_FIELD))
					exts.Add(obj);
				createElement(name);
				analyze();
				System.Collections.IEnumerator iter = exts.GetEnumerator();
				while (iter.MoveNext())
				{
					MdElement here = (MdElement) iter.Current;
					// Only collected items with a value attribute are carried over, as new field
					// wrappers whose next groups are read from the old item; the others are
					// dropped.
					if (here.getAttributeValue(MDStatics.DOM_VALUE) != null)
					{
						string next = XmlUtils.getExtension(here, 7);
						string nextKey = XmlUtils.getExtension(here, 8);
						MdFetchGroupField added = new MdFetchGroupField(this, here.getAttributeValue(MDStatics.DOM_VALUE));
						addField(added);
						added.setNextFetchGroup(next);
						added.setNextKeyFetchGroup(nextKey);
					}
				}
			}
			else
			{
				// Checks every group in the class list, including this one if it is listed. The
				// exception is thrown before any attribute changes.
				for (int i = mdClass.getFetchGroupList().Count - 1; i >= 0; i--)
				{
					MdFetchGroup check = (MdFetchGroup)mdClass.getFetchGroupList()[i];
					if (check.getName() != null)
					{
						if (check.getName().Equals(name))
						{
							throw new System.ArgumentOutOfRangeException("name", name, "Duplicate name given");
						}
					}
				}
				element.setAttribute(MDStatics.DOM_NAME, name);
			}
			XmlUtils.makeDirty(element);
		}

		public virtual IList getFieldList()
		{
			return fieldList;
		}

		public virtual void  addField(MdFetchGroupField f)
		{
			// When the value element exists, only it is moved under this group; the key element is
			// moved only when there is no value element.
			if (f.getElement() != null)
			{
				Parent parent = f.getElement().getParent();
				if (parent != element)
				{
					if (parent != null)
					{
						if (parent is Document)
							((Document) parent).removeContent(f.getElement());
						else
							((Element) parent).removeContent(f.getElement());
					}
					element.addContent(f.getElement());
				}
			}
			else
			{
				Parent parent = f.getMapKeyElement().getParent();
				if (parent != element)
				{
					if (parent != null)
					{
						if (parent is Document)
							((Document) parent).removeContent(f.getMapKeyElement());
						else
							((Element) parent).removeContent(f.getMapKeyElement());
					}
					element.addContent(f.getMapKeyElement());
				}
			}
			// Nothing checks whether f is already listed, so adding it twice lists it twice.
			XmlUtils.makeDirty(element);
			fieldList.Add(f);
		}
		
		public virtual void  removeField(MdFetchGroupField f)
		{
			element.removeContent(f.getElement());
			element.removeContent(f.getMapKeyElement());
			XmlUtils.makeDirty(element);
			fieldList.Remove(f);
		}
		
		public virtual MdFetchGroupField findField(System.String name)
		{
			// Scans from the end, so the last matching wrapper wins; wrappers with a null name are
			// skipped.
			for (int i = fieldList.Count - 1; i >= 0; i--)
			{
				MdFetchGroupField f = (MdFetchGroupField) fieldList[i];
				System.String fieldName = f.getName();
				if (fieldName != null)
				{
					if (fieldName.Equals(name))
						return f;
				}
			}
			return null;
		}
		
		public override System.String ToString()
		{
			return getName();
		}
		
		public virtual void  upgradeFetchGroup()
		{
			// Does nothing unless the element is an extension.
			if (element.getName().Equals(MDStatics.DOM_EXTENSION))
			{
				System.String name = getName();
				createElement(name);
				// Iterates over a copy, because addField appends to fieldList inside the loop.
				System.Collections.ArrayList oldList = (System.Collections.ArrayList) fieldList.Clone();
				fieldList.Clear();
				System.Collections.IEnumerator iter = oldList.GetEnumerator();
				while (iter.MoveNext())
				{
					MdFetchGroupField mdField = (MdFetchGroupField) iter.Current;
					System.String fieldname = mdField.getName();
					// The next-group and depth values are read before upgradeObject and written
					// back after it, so the upgraded field keeps them.
					System.String nextfg = mdField.getNextFetchGroup();
					System.String nextkeyfg = mdField.getNextKeyFetchGroup();
					System.String nextdepth = mdField.getNextFetchDepth();
					System.String keydepth = mdField.getNextKeyFetchDepth();
					mdField.upgradeObject(fieldname);
					mdField.setNextFetchGroup(nextfg);
					mdField.setNextKeyFetchGroup(nextkeyfg);
					mdField.setNextFetchDepth(nextdepth);
					mdField.setNextKeyFetchDepth(keydepth);
					addField(mdField);
				}
				XmlUtils.makeDirty(element);
			}
		}

		/// <summary>
		/// A row name equal to the field name adds a whole field, unless the field is already
		/// present. Otherwise the row is a '#' map row.
		/// </summary>
		public virtual void _addFetchGroupField(IMdField field, string gridNameForMap)
		{
			MdField f = (MdField)field;
			if (f.getName().Equals(gridNameForMap))
			{
				int category=f.getCategory();
                // A CATEGORY_MAP field is skipped when the grid row name equals the bare field name; such
                // fields are added only through their '#' rows.
                if (category == MdStatics.CATEGORY_MAP || findField(f.getName()) != null)
					return ;
				MdFetchGroupField fgField = new MdFetchGroupField(this, f.getName());
				addField(fgField);
				return ;
			}
			if (findField(f.getName())==null)
			{
				// No wrapper exists yet, so one is created from the row name.
				MdFetchGroupField fgField = new MdFetchGroupField(this, gridNameForMap,false);
				addField(fgField);
				return ;
			}
			
			MdFetchGroupField fgf = (MdFetchGroupField)getMdFetchGroupField(f);
			// An existing wrapper gets the side named by the row, either the key side for a "#key"
			// row or the value side, but only if that side is missing.
			if (gridNameForMap.IndexOf("#key")!=-1)
			{
				if (fgf.getMapKeyElement()==null)
				{
					fgf.createHashKeyElement(gridNameForMap);
				}
				return ;
			}
			if (fgf.getElement()==null)
			{
				fgf.createElement(gridNameForMap);
			}
		}

		public virtual void _removeFetchGroupField(IMdField field, string gridNameForMap)
		{
			MdField f=(MdField)field;
			MdFetchGroupField fgField = (MdFetchGroupField)getMdFetchGroupField(field);
			if (fgField==null)
			{
				return ;
			}
			// Fields other than CATEGORY_MAP are removed whole, while a map loses only the side named
			// by the grid row.
			if (f.getCategory()!=MdStatics.CATEGORY_MAP)
			{
				removeField(fgField);
			}else if(gridNameForMap.IndexOf("#key")!=-1)
			{
				element.removeContent(fgField.getMapKeyElement());
				fgField.setMapKeyElement(null);
			}
			else
			{
				element.removeContent(fgField.getElement());
				fgField.setElement(null);
			}
			XmlUtils.makeDirty(element);
			// For a map, the wrapper stays listed until both of its sides are gone. For other
			// fields it was already removed by removeField.
			if (fgField.getMapKeyElement()==null&&fgField.getElement()==null)
			{
				fieldList.Remove(fgField);
			}
		}

		public virtual IMdFetchGroupField getMdFetchGroupField(IMdField field)
		{
			MdField f = (MdField)field;
			// Scans forward and returns the first wrapper whose name matches, while findField
			// returns the last match.
			System.Collections.IEnumerator iter = fieldList.GetEnumerator();
			while (iter.MoveNext())
			{
				MdFetchGroupField fgField=(MdFetchGroupField)iter.Current;
				if (fgField.getName().Equals(f.getName()))
				{
					return fgField;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the wrapper only if the requested side exists. For example, asking for the key
		/// side of a field with no key element gives null.
		/// </summary>
		public virtual IMdFetchGroupField _getField(string name, bool isHasKey)
		{
			MdFetchGroupField f=findField(name);
			if (f!=null)
			{
				if (isHasKey&&f.getMapKeyElement()!=null)
				{
					return f;
				}
				if (!isHasKey&&f.getElement()!=null)
				{
					return f;
				}
			}
			return null;
		}

		public virtual void setSaveElement(bool saveElement)
		{
			element.SaveElement=saveElement;
		}
	}
}
