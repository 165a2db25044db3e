using System;
using System.Collections;
using Attribute = Telerik.OpenAccess.Sdk.Dom.Attribute;
using ArrayRangeEnumerator=TeldaTor.ArrayRangeEnumerator;

namespace Telerik.OpenAccess.Sdk.Dom
{
	/// <summary> <p>
	/// This class manages lists of attributes using Collection API.
	/// </summary>
	[Serializable()]
	internal class AttributeList : IList
	{
		private const int INITIAL_ARRAY_SIZE = 5;

		private int modCount;

		/// <summary>
		/// Only the first nsize slots are in use. The array is null before the first add and after
		/// Clear.
		/// </summary>
		private Attribute[] elementData;

		private int nsize;

		private Element parent;

		public virtual object this[int index]
		{
			get
			{
				// Checked against nsize, not the array length, so spare slots are never returned.
				if (index < 0 || index >= nsize)
				{
					throw new System.IndexOutOfRangeException("Index: " + index + " Size: " + Count);
				}
				return elementData[index];

			}

			// Goes through the object overload, which rejects a duplicate at another index.
			set{
				this.set(index,value);

			}
			
		}

		public virtual int Count
		{
			get
			{
				return nsize;
			}

		}

		private AttributeList()
		{
		}

		internal AttributeList(Element parent)
		{
			this.parent = parent;
		}


		internal void uncheckedAddAttribute(Attribute a)
		{
			// Skips the duplicate, existing-parent and namespace-collision checks. The caller must
			// guarantee all three.
			a.parent = parent;
			ensureCapacity(nsize + 1);
			elementData[nsize++] = a;
			modCount++;
		}

		/*
		* Impose additional check to strictly follow AbstractList definition:
		* "The method adds the specified element to this list at the specified position".
		*/
		public virtual int Add(object obj)
		{
			if (obj is Attribute)
			{
				Attribute attribute = (Attribute) obj;
				int duplicateIndex = indexOfDuplicate(attribute);
				// Unlike Insert, an attribute with the same name and namespace replaces the old
				// one in place, and that index is returned.
				if (duplicateIndex < 0)
				{
					//No duplicate
					add(Count, attribute);
					return Count - 1;
				}
				else
				{
					//let set handle handle correctly dealing with duplicates
					set(duplicateIndex, attribute);
					return duplicateIndex;
				}
			}
			else if (obj == null)
			{
				throw new IllegalAddException("Cannot add null attribute");
			}
			else
			{
				throw new IllegalAddException("Class " + obj.GetType().FullName + " is not an attribute");
			}
		}

		public virtual void Insert(int index, object obj)
		{
			if (obj is Attribute)
			{
				Attribute attribute = (Attribute) obj;
				int duplicateIndex = indexOfDuplicate(attribute);
				// Insert rejects duplicates instead of replacing them.
				if (duplicateIndex >= 0)
				{
					throw new IllegalAddException("Cannot add duplicate attribute");
				}
				else
				{
					add(index, attribute);
				}
			}
			else if (obj == null)
			{
				throw new IllegalAddException("Cannot add null attribute");
			}
			else
			{
				throw new IllegalAddException("Class " + obj.GetType().FullName + " is not an attribute");
			}
			modCount++;
		}

		internal void add(int index, Attribute attribute)
		{
			// All checks run before any change, so a failed add leaves both the list and the
			// attribute untouched.
			if (attribute.getParent() != null)
			{
				throw new IllegalAddException("The attribute already has an existing parent " + "\"" + attribute.getParent().getQualifiedName() + "\"");
			}
			string reason = Verifier.checkNamespaceCollision(attribute, parent);
			if (reason != null)
			{
				throw new IllegalAddException(parent, attribute, reason);
			}
			if (index < 0 || index > nsize)
			{
				throw new System.IndexOutOfRangeException("Index: " + index + " Size: " + Count);
			}
			attribute.setParent(parent);

			ensureCapacity(nsize + 1);
			if (index == nsize)
			{
				elementData[nsize++] = attribute;
			}
			else
			{
				// Shifts the tail right by one: with nsize 3 and index 1, slots 1..2 move to 2..3.
				System.Array.Copy(elementData, index, elementData, index + 1, nsize - index);
				elementData[index] = attribute;
				nsize++;
			}
			modCount++;
		}

		public virtual bool addAll(ICollection collection)
		{
			return addAll(Count, collection);
		}

		public virtual bool addAll(int index, ICollection collection)
		{
			if (index < 0 || index > nsize)
			{
				throw new System.IndexOutOfRangeException("Index: " + index + " Size: " + Count);
			}
			// A null or empty collection changes nothing and returns false.
			if (collection == null || collection.Count == 0)
			{
				return false;
			}
			//We could check for duplicate in the collection here.
			//Choose not to, check one by one when adding instead.
			ensureCapacity(Count + collection.Count);
			// Items go in one at a time through Insert, so a duplicate inside the collection or
			// against the list fails partway.
			int pos = 0;
			try
			{
				IEnumerator iter = collection.GetEnumerator();
				while (iter.MoveNext())
				{
					object obj = iter.Current;
					Insert(index + pos, obj);
					pos++;
				}
			}
			catch (System.Exception exception)
			{
				// Each inserted item lands at index in turn, so removing there pos times takes
				// them all out and clears their parents.
				for (int pos2 = 0; pos2 < pos; pos2++)
				{
					remove(index);
				}
				throw exception;
			}
			return true;
		}

		public virtual void Clear()
		{
			if (elementData != null)
			{
				for (int i = 0; i < nsize; i++)
				{
					Attribute attribute = (Attribute) elementData[i];
					attribute.setParent(null);
				}
				// Drops the array, so the next add allocates a fresh one.
				elementData = null;
				nsize = 0;
			}
			modCount++;
		}

		internal virtual void clearAndSet(ICollection collection)
		{
			// Cheapo backup for IllegalAddException case below:
			Attribute[] backup = elementData;
			int oldSize = nsize;
			// Emptying first keeps the new items from being flagged as duplicates of the old ones.
			// The old attributes keep their parent until the end, so passing one of them in the
			// collection fails and restores the old list.
			elementData = null;
			nsize = 0;
			if (collection != null && collection.Count != 0)
			{
				ensureCapacity(collection.Count);
				try
				{
					addAll(0, collection);
				}
				catch (System.Exception exception)
				{
					// addAll has already removed anything it added before rethrowing.
					elementData = backup;
					nsize = oldSize;
					throw exception;
				}
			}
			if (backup != null)
			{
				// Old attributes are detached only once the new set is in place.
				for (int i = 0; i < oldSize; i++)
				{
					Attribute attribute = (Attribute) backup[i];
					attribute.setParent(null);
				}
			}
			modCount++;
		}

		/// <summary>
		/// Increases the capacity of this list, if necessary, to ensure
		/// that it can hold at least the number of components specified by
		/// the minimum capacity argument.
		/// 
		/// <p> If no array exists yet, one with at least five slots is created.
		/// If the current capacity is less than <code>minCapacity</code>, the
		/// array <code>elementData</code> is replaced with a larger one of
		/// one and a half times the old capacity plus one; but if this new
		/// size is still smaller than <code>minCapacity</code>, then the new
		/// capacity will be <code>minCapacity</code>.
		/// 
		/// </summary>
		/// <param name="minCapacity">the desired minimum capacity.
		/// </param>
		private void ensureCapacity(int minCapacity)
		{
			int oldCapacity;
			if (elementData == null)
			{
				// A missing array gets at least five slots.
				elementData = new Attribute[Math.Max(minCapacity, 5)];
			}
			else
			{
				oldCapacity = elementData.Length;
				if (minCapacity > oldCapacity)
				{
					Attribute[] oldData = elementData;
					// Example: a full array of 5 that needs 6 grows to 5*3/2+1 = 8 slots.
					int newCapacity = oldCapacity * 3 / 2 + 1;
					if (newCapacity < minCapacity)
					{
						newCapacity = minCapacity;
					}
					elementData = new Attribute[newCapacity];
					System.Array.Copy(oldData, 0, elementData, 0, nsize);
				}
			}
		}

		internal virtual object get(string name, Namespace ns)
		{
			int index = indexOf(name, ns);
			if (index < 0)
			{
				return null;
			}
			return elementData[index];
		}

		internal virtual int indexOf(string name, Namespace ns)
		{
			if (elementData != null)
			{
				for (int i = 0; i < nsize; i++)
				{
					Attribute attribute = (Attribute) elementData[i];
					// Names compare case-sensitively; namespaces use their own Equals. Returns -1
					// when the attribute is absent or the array is null.
					if (attribute.getName().Equals(name) && attribute.getNamespace().Equals(ns))
					{
						return i;
					}
				}
			}
			return - 1;
		}

		public virtual object remove(int index)
		{
			if (index < 0 || index >= nsize)
			{
				throw new System.IndexOutOfRangeException("Index: " + index + " Size: " + Count);
			}

			Attribute oldValue = (Attribute) elementData[index];
			oldValue.setParent(null);
			int numMoved = nsize - index - 1;
			if (numMoved > 0)
			{
				System.Array.Copy(elementData, index + 1, elementData, index, numMoved);
			}
			// The freed last slot is set to null, so the list keeps no reference to the removed
			// attribute.
			elementData[--nsize] = null;
			modCount++;
			return oldValue;
		}

		internal virtual bool remove(string name, Namespace ns)
		{
			int index = indexOf(name, ns);
			if (index < 0)
			{
				return false;
			}
			remove(index);
			return true;
		}

		public virtual object set(int index, object obj)
		{
			if (obj is Attribute)
			{
				Attribute attribute = (Attribute) obj;
				int duplicateIndex = indexOfDuplicate(attribute);
				// Replacing an attribute with a same-named one at its own index is allowed.
				if (duplicateIndex >= 0 && duplicateIndex != index)
				{
					// Unlike add(), insist that caller remove old dup first:
					throw new IllegalAddException("Cannot set duplicate attribute");
				}
				return set(index, attribute);
			}
			else if (obj == null)
			{
				throw new IllegalAddException("Cannot add null attribute");
			}
			else
			{
				throw new IllegalAddException("Class " + obj.GetType().FullName + " is not an attribute");
			}
		}

		internal object set(int index, Attribute attribute)
		{
			// No duplicate check here; the caller must have done it. All checks come before the
			// swap, so a failure leaves the old attribute attached.
			if (index < 0 || index >= nsize)
			{
				throw new System.IndexOutOfRangeException("Index: " + index + " Size: " + Count);
			}
			if (attribute.getParent() != null)
			{
				throw new IllegalAddException("The attribute already has an existing parent " + "\"" + attribute.getParent().getQualifiedName() + "\"");
			}
			string reason = Verifier.checkNamespaceCollision(attribute, parent);
			if (reason != null)
			{
				throw new IllegalAddException(parent, attribute, reason);
			}
			Attribute oldValue = (Attribute) elementData[index];
			oldValue.setParent(null);
			elementData[index] = attribute;
			attribute.setParent(parent);
			return oldValue;
		}

		private int indexOfDuplicate(Attribute attribute)
		{
			int index = - 1;
			string name = attribute.getName();
			Namespace ns = attribute.getNamespace();
			index = indexOf(name, ns);
			return index;
		}

		/// <summary>
		/// Returns representation of {@link List} as {@link String}.
		/// This can be helpful for debugging.
		/// 
		/// </summary>
		/// <returns> String-representation of {@link List}.
		/// </returns>
		public string toString()
		{
			return global::SupportClass.ListToString(this);
		}

		public virtual bool Contains(object value)
		{
			// Only remove by index and remove by name and namespace are supported.
			throw new System.NotSupportedException();
		}

		public virtual int IndexOf(object value)
		{
			throw new System.NotSupportedException();
		}

		public virtual void Remove(object value)
		{
			throw new System.NotSupportedException();
		}

		public virtual void RemoveAt(int index)
		{
			throw new System.NotSupportedException();
		}

		public virtual void CopyTo(Array array, int index)
		{
			for (int i = 0; i < Count; i++)
			{
				array.SetValue(this[i], index + i);
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			// Enumerates the first Count slots of the current array.
			return new ArrayRangeEnumerator(this.elementData, 0, this.Count);
		}

		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public virtual object SyncRoot
		{
			get
			{
				return null;
			}
		}

		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
	}
}
