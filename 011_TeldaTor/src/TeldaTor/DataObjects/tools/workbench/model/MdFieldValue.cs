using System;
using System.Collections;
using TeldaTor.metadata;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	
	/// <summary> This subclass of MdValue implements a set of valid values depending
	/// on the given parameters. The values returned for some parameters may also have
	/// been edited by the user.
	/// 
	/// </summary>
	/// <seealso cref="MdValue">
	///
	/// </seealso>
	public class MdFieldValue:MdValue
	{
		protected internal MdClass mdClass;
		
		/// <summary> Construct an MdFieldValue object.
		/// 
		/// </summary>
		/// <param name="text">The current text to be used.
		/// </param>
		/// <param name="mdClass">The MdClass to use when retrieving fields.
		/// </param>
		/// <param name="type">The type of value, the possible values of which are:
		/// complex, simple, array, map or collection.
		/// </param>
		/// <param name="col">Should collection and array fields be included?
		/// </param>
		public MdFieldValue(System.String text, MdClass mdClass, System.String type, bool col):base(text)
		{
			this.mdClass = mdClass;
			// A single type is wrapped in an array; primary key fields are always excluded by this
			// overload.
			initPickList(mdClass, new System.String[]{type}, col, true);
			setText();
		}
		
		
		/// <summary> Construct an MdFieldValue object.
		/// 
		/// </summary>
		/// <param name="text">The current text to be used.
		/// </param>
		/// <param name="mdClass">The MdClass to use when retrieving fields.
		/// </param>
		/// <param name="types">The types of value, the possible values of which are:
		/// complex, simple, array, map or collection.
		/// </param>
		/// <param name="col">Should collection and array fields be included?
		/// </param>
		public MdFieldValue(System.String text, MdClass mdClass, System.String[] types, bool col):base(text)
		{
			this.mdClass = mdClass;
			initPickList(mdClass, types, col, true);
			setText();
		}
		
		
		/// <summary> Construct an MdFieldValue object.
		/// 
		/// </summary>
		/// <param name="text">The current text to be used.
		/// </param>
		/// <param name="mdClass">The MdClass to use when retrieving fields.
		/// </param>
		/// <param name="types">The types of value, the possible values of which are:
		/// complex, simple, array, map or collection.
		/// </param>
		/// <param name="col">Should collection and array fields be included?
		/// </param>
		/// <param name="excludePkFields">Should the primary key fields be excluded from the list?
		/// </param>
		public MdFieldValue(System.String text, MdClass mdClass, System.String[] types, bool col, bool excludePkFields):base(text)
		{
			this.mdClass = mdClass;
			initPickList(mdClass, types, col, excludePkFields);
			setText();
		}
		
		private  void  initPickList(MdClass mdClass, System.String[] types, bool col, bool excludePkFields)
		{
			// Without a class, the pick list is set to PickLists.EMPTY, so setText can still
			// safely call Contains on it.
			if (mdClass == null)
			{
				setPickList(PickLists.EMPTY);
				return ;
			}
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			// Walks up the superclass chain, so inherited fields are also offered.
			for (MdClass curr = mdClass; curr != null; curr = curr.getPcSuperclassMdClass())
			{
				System.Collections.IList fields = curr.getFieldList();
				int size = fields.Count;
				for (int i = 0; i < size; i++)
				{
					MdField field = (MdField) fields[i];
					// MdSpecialField entries are never offered.
					if (field is MdSpecialField)
					{
						continue;
					}
					if (excludePkFields && field.isPrimaryKeyField())
					{
						continue;
					}
					System.String y = field.getTypeStr();
					if (isIn(y, types))
					{
						list.Add(field.getName());
					}
					else if (col)
					{
						// With col set, collections and non-embedded arrays are added even when
						// their type is not in types.
						switch (field.category)
						{
							
							case MDStatics.COLLECTION: 
								list.Add(field.getName());
								break;
							
							case MDStatics.ARRAY: 
								if (field.isEmbedded())
								{
									// do not allow interfacetypes for embedded arrays
									continue;
								}
								list.Add(field.getName());
								break;
							
							default: 
								break;
							
						}
					}
				}
			}
			// Sorted by name, so an inherited field is interleaved with the class's own fields and
			// not listed after them.
			list.Sort();
			setPickList(list);
		}
		
		
		private static bool isIn(System.String y, System.String[] x)
		{
			if (y != null && x != null)
			{
				for (int i = x.Length - 1; i >= 0; i--)
				{
					if (y.Equals(x[i]))
						return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Expands a short name to the first list entry whose text after the last '.' matches. For
		/// example, "Bar" becomes "a.Bar". Unmatched text is kept unchanged.
		/// </summary>
		private  void  setText()
		{
			if (text == null)
				return ;
			if (!pickList.Contains(text))
			{
				for (int i = 0, size = pickList.Count; i < size; i++)
				{
					System.String x = (System.String) pickList[i];
					int j = x.LastIndexOf('.');
					if (j != - 1)
					{
						System.String y = x.Substring(j + 1);
						if (text.Equals(y))
						{
							setText(x);
							break;
						}
					}
				}
			}
		}
	}
}
