/*
 * Describes one entity field or property for the data source designer: its name, display name, CLR
 * type, nullability, and key, identity and read-only flags. Constructors fill these from
 * OpenAccess metadata, from reflection members or from plain names, and pass type information
 * through SetType. Equality and sorting go by display name without regard to case.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Web.Design
{
	public class OpenAccessLinqDataSourcePropertyItem : IComparable<OpenAccessLinqDataSourcePropertyItem>, INotifyPropertyChanged
	{
		protected string _displayName;
		protected bool _isIdentity;
		protected bool _isNullable;
		protected bool _isPrimaryKey;
		protected bool _isProperty;
		protected bool _isReadOnly;
		protected string _name;
		protected Type _type;

		protected OpenAccessLinqDataSourcePropertyItem()
		{
		}

        public OpenAccessLinqDataSourcePropertyItem(MetaMember member)
        {
            _name = member.PropertyName;
            _displayName = member.PropertyName;

            _isProperty = true;

            //Primary keys might also be read-only.
            _isReadOnly = member.DataAccessKind == DataAccessKind.ReadOnly;

            // Only primitive members get key, identity and type data; for other members Type stays
            // null and IsNullable stays false.
            if (member is MetaPrimitiveMember)
            {
                // The member's IsIdentity marks the primary key, while IsIdentity on this item
                // comes from a backend-calculated column.
                _isPrimaryKey = ((MetaPrimitiveMember)member).IsIdentity;

                if (((MetaPrimitiveMember)member).Column != null)
                {
                    _isIdentity = ((MetaPrimitiveMember)member).Column.IsBackendCalculated;
                    // A backend version column is read-only even when the member's access kind
                    // allows writes.
                    _isReadOnly = _isReadOnly || ((MetaPrimitiveMember)member).Column.IsBackendVersion;
                }

                if ((member.MemberType is MetaPrimitiveType))
                {
                    SetType(((MetaPrimitiveType)member.MemberType).ClrType);
                }
            }
        }

        public OpenAccessLinqDataSourcePropertyItem(FieldInfo fieldInfo)
            : this(fieldInfo.Name, fieldInfo.Name, fieldInfo.FieldType)
        {
            // Fields are treated as writable and not as properties.
            _isProperty = false;
            _isReadOnly = false;
        }

        public OpenAccessLinqDataSourcePropertyItem(PropertyInfo propertyInfo)
            : this(propertyInfo.Name, propertyInfo.Name, propertyInfo.PropertyType)
		{
			_isProperty = true;
			// A property without a setter is read-only.
			_isReadOnly = !propertyInfo.CanWrite;
		}

		public OpenAccessLinqDataSourcePropertyItem(string name, string displayName)
            : this(name, displayName, null)
		{
		}

        internal OpenAccessLinqDataSourcePropertyItem(string name, string displayName, Type type)
        {
            _name = name;
            _displayName = displayName;

            // A null type leaves Type null and IsNullable false, as with the name-only
            // constructor.
            if (type != null)
            {
                SetType(type);
            }
        }

		protected void SetType(Type type)
		{
			// Unwraps Nullable<T>: int? gives Type int and IsNullable true, string gives string
			// and true as a reference type, and int gives int and false.
			Type underlyingType = Nullable.GetUnderlyingType(type);
			if (underlyingType != null)
			{
				_type = underlyingType;
				_isNullable = true;
			}
			else
			{
				_type = type;
				_isNullable = !type.IsValueType;
			}
		}

		#region IComparable<OpenAccessLinqDataSourcePropertyItem> Members

		int IComparable<OpenAccessLinqDataSourcePropertyItem>.CompareTo(OpenAccessLinqDataSourcePropertyItem other)
		{
			// Compares display names ordinally ignoring case, so Name and name sort as equal.
			return String.Compare(this.ToString(), other.ToString(), StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region object Members

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			OpenAccessLinqDataSourcePropertyItem item = obj as OpenAccessLinqDataSourcePropertyItem;
			if (item == null)
			{
				return false;
			}
			// Two items whose display names differ only in case, such as Id and ID, are equal.
			return String.Compare(this.ToString(), item.ToString(), StringComparison.OrdinalIgnoreCase) == 0;
		}

		public override string ToString()
		{
			return _displayName;
		}

		#endregion

		public string DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				// PropertyChanged fires only when the value actually changes.
				if (_displayName != value)
				{
					_displayName = value;
					this.OnPropertyChanged("DisplayName");
				}
			}
		}

		public bool IsIdentity
		{
			get
			{
				return _isIdentity;
			}
		}

		public bool IsNullable
		{
			get
			{
				return _isNullable;
			}
		}

		public bool IsPrimaryKey
		{
			get
			{
				return this._isPrimaryKey;
			}
		}

		public bool IsProperty
		{
			get
			{
				return _isProperty;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return _isReadOnly;
			}
		}

		public bool IsUnique
		{
			get
			{
				// Uniqueness is reported as the primary-key flag.
				return _isPrimaryKey;
			}
		}

		public int Length
		{
			get
			{
				return -1;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public Type Type
		{
			get
			{
				return _type;
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
    
}
