/*
 * Supplies candidate CLR types for generated fields and classifies columns and types.
 * GetTypesForField chooses candidates from the field's action code. Basic fields get the types a
 * type resolver offers for their column, filtered for Nullable forms. Relation fields get the
 * field's class list. List and array fields get those classes plus the scalar basic types. Any
 * other action gets object. The resolver is built once per instance from the SQL driver and
 * user-defined types. GetActualJdbcType and IsBasicType are static and need no instance.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using TeldaTor.Relational;
using TeldaTor.Relational.metadata;

using TeldaTor.Relational.sql;

using System.Collections.Generic;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type
{
	public class GenTypeValueEditor
	{
		/// <summary>
		/// This list holds scalar types and their Nullable forms. It serves both as the
		/// element-type choices for list and array fields and as half of the IsBasicType lookup.
		/// </summary>
		private static readonly System.Type[] allBasicList = new System.Type[]{
			typeof(string),
			typeof(byte),
			typeof(System.Nullable<byte>),
			typeof(short),
			typeof(System.Nullable<short>),
			typeof(ushort),
			typeof(System.Nullable<ushort>),
			typeof(float),
			typeof(System.Nullable<float>),
			typeof(int),
			typeof(System.Nullable<int>),
			typeof(uint),
			typeof(System.Nullable<uint>),
			typeof(long),
			typeof(System.Nullable<long>),
			typeof(ulong),
			typeof(System.Nullable<ulong>),
			typeof(double),
			typeof(System.Nullable<double>),
			typeof(decimal),
			typeof(System.Nullable<decimal>),
			typeof(System.DateTime),
			typeof(System.Nullable<System.DateTime>),
			typeof(object),
			typeof(sbyte),
			typeof(System.Nullable<sbyte>),
			typeof(bool),
			typeof(System.Nullable<bool>),
			typeof(char),
			typeof(System.Nullable<char>),
            typeof(System.Guid),
            typeof(System.Nullable<System.Guid>)
		};				
		/// <summary>
		/// The array forms are used only by IsBasicType; none of them is offered by
		/// GetTypesForField.
		/// </summary>
		private static readonly System.Type[] allBasicArraysList = new System.Type[]{
			typeof(string[]),
			typeof(byte[]),
			typeof(short[]),
			typeof(ushort[]),
			typeof(float[]),
			typeof(int[]),
			typeof(uint[]),
			typeof(long[]),
			typeof(ulong[]),
			typeof(double[]),
			typeof(decimal[]),
			typeof(System.DateTime[]),
			typeof(object[]),
			typeof(sbyte[]),
			typeof(bool[]),
			typeof(char[]),
            typeof(System.Guid[])
        };
        private Telerik.OpenAccess.Metadata.ITypeResolver typeResolver;
        

        /// <summary>
        /// A single shared wrapper for object, created once in the static constructor, is returned
        /// by every object fallback instead of a new wrapper.
        /// </summary>
        internal static readonly GenType GenTypeObject = null;
		
		static GenTypeValueEditor() 
		{
			GenTypeObject = new GenDefaultType (typeof(object));
		}

        public GenTypeValueEditor(SqlDriver sqlDriver, List<RelationalUDT> userDefinedTypes)        
        {
            typeResolver = MappingHandler.GetTypeResolver(sqlDriver, userDefinedTypes);
        }



		public IList GetTypesForField(GenField genField)
		{
			// The class list is sorted in place, case-insensitively by ToString, before the
			// switch. The relation, list and array cases therefore all see alphabetical order. The
			// cast assumes getAllClasses returns an ArrayList.
			IList classes = genField.getAllClasses();
            ((ArrayList)classes).Sort(new AnonymousClassComparator());
			int fieldMappingType = genField.getAction();
			ArrayList result=new ArrayList();
			
			switch (fieldMappingType)
			{
				case GenField.ACTION_BASIC_FIELD:
					{
						IEnumerable<Type> types = GetTypesForColumn(genField.Column);
						if (types != null)
						{
							foreach(Type type in types)
							{
								// WORKAROUND: Exclude Nonsense Nullables for the column (cause SQL-Server-Timestamps are nonsense)
								if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(System.Nullable<>) || genField.Column == null || (genField.Column.IsNullable && !genField.isVersion()))
								{
									GenDefaultType defaultType = new GenDefaultType (type);
									result.Add(defaultType);
								}
							}
						}
						else
						{
							// A null result from the resolver falls back to the shared object
							// type.
							result.Add(GenTypeObject);
						}
						return result;
					}
				case GenField.ACTION_RELATION_FIELD:
					{
						// Relation fields get the sorted class list itself, which may be null.
						return classes;
					}
				case GenField.ACTION_LIST_FIELD:
				case GenField.ACTION_ARRAY_FIELD:
					{
						if (classes!=null)
						{
							IEnumerator classesEnum = classes.GetEnumerator();
							while (classesEnum.MoveNext())
							{
								GenClass genClass=(GenClass) classesEnum.Current;
								result.Add(genClass);
							}
						}
						// After the classes come every scalar basic type, including string, object
						// and the Nullable forms.
						IEnumerator basicsEnum = allBasicList.GetEnumerator();
						while (basicsEnum.MoveNext())
						{
							Type actBasic = (Type) basicsEnum.Current;
							if (!actBasic.IsArray)
							{
								GenDefaultType defaultType = new GenDefaultType (actBasic);
								result.Add(defaultType);
							}
						}
						return result;
					}
				default:
					{
						result.Add(GenTypeObject);
						return result;
					}
			}
		}

        /// <summary>
        /// A null column, or a column the resolver maps to object, gives the shared object wrapper;
        /// any other column gets a new wrapper around its resolved CLR type.
        /// </summary>
        internal GenType GetDefaultType(RelationalColumn column)
        {
            if (column == null)
            {
                return GenTypeObject;
            }
            Type clrType = typeResolver.MetaColumnToClrType(column);
            if (typeof(object).Equals(clrType))
            {
                return GenTypeObject;
            }
            return new GenDefaultType(clrType);
        }

        private IEnumerable<Type> GetTypesForColumn(RelationalColumn col)
        {
            if (col == null)
            {
                // Without a column, object is the only candidate.
                return new Type[] { typeof(object) };
            }
            
            return typeResolver.GetTypesForColumn(col);
        }

        /// <summary>
        /// Orders items case-insensitively by their ToString text, with a null text sorting first.
        /// </summary>
        class AnonymousClassComparator : IComparer
        {
            public virtual int Compare(System.Object o1, System.Object o2)
            {
                System.String s1 = o1.ToString();
                System.String s2 = o2.ToString();
                if (s1 == null)
                {
                    return -1;
                }
                else if (s2 == null)
                {
                    return 1;
                }
                else
                {
                    return System.String.Compare(s1, s2, true);
                }
            }
        }
	
		/// <summary>
		/// Narrows DECIMAL or NUMERIC columns with scale 0 (other than money and smallmoney) to an
		/// integer type by length. A length of 10 or more gives BIGINT, 5–9 gives INTEGER, 3–4
		/// gives SMALLINT, 1–2 gives TINYINT, and 0 gives BIT. For example, NUMERIC(9,0) gives
		/// INTEGER, and NUMERIC(10,2) stays DECIMAL. A null column gives NULL.
		/// </summary>
		public static int GetActualJdbcType (RelationalColumn col)		
		{
			if (col == null)
			{
				return (int)JdbcTypes.NULL;
			}
			int jdbcType;
			
			switch (col.jdbcType)
			{
				case (int)JdbcTypes.DECIMAL:
				case (int)JdbcTypes.NUMERIC:
					{
						if (col.scale==0 && !col.sqlType.Equals("money") && !col.sqlType.Equals("smallmoney"))
						{
							if (col.length>=10)
							{
								jdbcType=(int)JdbcTypes.BIGINT;
							}
							else if (col.length>=5)
							{
								jdbcType=(int)JdbcTypes.INTEGER;
							}
							else if (col.length>=3)
							{
								jdbcType=(int)JdbcTypes.SMALLINT;
							}
							else if (col.length>=1)
							{
								jdbcType=(int)JdbcTypes.TINYINT;
							}
							else
							{
								jdbcType=(int)JdbcTypes.BIT;
							}
						}
						else
						{
							jdbcType=(int)JdbcTypes.DECIMAL;
						}
						break;
					}
				case (int)JdbcTypes.CHAR:
					{
						// CHAR(1) stays CHAR, while a longer CHAR such as CHAR(10) is reported as
						// VARCHAR.
						if (col.length>1)
						{
							jdbcType=(int)JdbcTypes.VARCHAR;
						}
						else
						{
							jdbcType=(int)JdbcTypes.CHAR;
						}
						break;
					}
				default:
					{
						jdbcType=col.jdbcType;
						break;
					}
			}
			return jdbcType;
		}

		/// <summary>
		/// checks if a Type is a 'Basic' Type (String, int, Decimal, ...) or an array (int[], ...) of basic types.
		/// </summary>
		/// <param name="type">the Type to check</param>
		/// <returns>true, if 'type' is a basic type or a basic type array</returns>
		internal static bool IsBasicType(Type type)
		{
			// The search is linear with Equals. For example, int? matches through the scalar list,
			// but int?[] matches nothing because no array of a Nullable type is listed.
			foreach (System.Type actType in allBasicList)
			{
				if (actType.Equals(type))
				{
					return true;
				}
			}
			foreach (System.Type actType in allBasicArraysList)
			{
				if (actType.Equals(type))
				{
					return true;
				}
			}
			return false;
		}
    }
}
