/*
 * Holds one workbench parameter as a declaration string (type, then name, split at the first
 * space) plus a value, and turns the pair into a Java-style source statement. The public setters
 * update the field and then call redoParams on the owning MdQuery; the "Private" setters only
 * update the field. getResolvedString resolves the declared type to a class and picks a statement
 * template from that class's type code. Any code it does not list falls back to getOIDString,
 * which emits a persistence-manager lookup for an object value. A declaration whose class cannot
 * be resolved surfaces as a DataObjectsUserException.
 */
using System;
using System.Globalization;
using TeldaTor.util;
using TeldaTor.DataObjects.util;

namespace TeldaTor.DataObjects.tools.workbench.model
{
		
		/// <summary> Contains a declaration and an value used to construct a parameter
		/// or a variable.
		/// </summary>
		public class ParamAndValue
		{
			
			/// <summary>
			/// Owning query: it is notified after every public change and is used to look up model
			/// classes by name.
			/// </summary>
			private readonly MdQuery mdQuery;
			private String declaration;
			private Object value;
			
			public ParamAndValue(MdQuery mdQuery)
			{
				this.mdQuery = mdQuery;
			}
			
			public virtual void  setDeclaration(String declaration)
			{
				// A null declaration leaves the old text in place, but redoParams is still called.
				if (declaration != null)
				{
					this.declaration = declaration.Trim();
				}
				mdQuery.redoParams();
			}
			
			/// <summary>
			/// Same update as setDeclaration, without calling redoParams on the owning query.
			/// </summary>
			public virtual void  setPrivateDeclaration(String declaration)
			{
				if (declaration != null)
				{
					this.declaration = declaration.Trim();
				}
			}
			
			public virtual String getDeclaration()
			{
				return declaration;
			}
			
			public virtual void  setValue(Object value)
			{
				this.value = value;
				mdQuery.redoParams();
			}
			
			/// <summary>
			/// Same as setValue, but without the redoParams notification.
			/// </summary>
			public virtual void  setPrivateValue(Object value)
			{
				this.value = value;
			}
			
			public virtual Object getValue()
			{
				return value;
			}
			
			/// <summary>
			/// Resolves the declared type, first as a simple class and then through the query's
			/// model class lookup; returns null for a null or empty declaration.
			/// </summary>
			private Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass getCls()
			{
				if (declaration == null || declaration.Equals(""))
				{
					return null;
				}
				else
				{
					// first guess is that the class name only consists of one token
					// without white space
					String ss = null;
					try
					{
						// Takes everything before the first space, so "Integer count" gives
						// "Integer". With no space, IndexOf returns -1, Substring throws, and the
						// catch reports it as a class that could not be loaded.
						ss = declaration.Substring(0, (declaration.IndexOf(' ') + (1 - 1)) - (0));
						Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass cls = MDStaticUtils._toSimpleClass(ss);
						if (cls == null)
						{
							MdClass rootCls = mdQuery.getMdClass().findClass(ss);
							if (rootCls != null)
							{
								cls = rootCls.getCls();
							}
							if (cls == null)
							{
								// Routes a lookup miss into the same wrapping catch as every other
								// failure.
								throw new System.Exception(ss);
							}
						}
						return cls;
					}
					catch (System.Exception e)
					{
						throw new DataObjectsUserException("Could not load class '" + ss + "'", e);
					}
				}
			}
			
			/// <summary> Returns the name part of the declaration.
			/// </summary>
			public virtual String getStringName()
			{
				// Everything from the first space onward, trimmed: "Integer count" gives "count".
				return declaration.Substring(declaration.IndexOf(' ')).Trim();
			}
			
			public virtual String getStringType()
			{
				// The search for the space starts at index 1, so a leading space is not taken as
				// the separator; "Integer count" yields "Integer".
				return declaration.Substring(0, (declaration.IndexOf(' ', 1) + (1 - 1)) - (0)).Trim();
			}
			
			public virtual String getResolvedString(String dateFormat)
			{
				if (declaration == null || declaration.Equals(""))
				{
					return null;
				}
				else
				{
					String name = getStringName();
					Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass cls = getCls();
					// The value is handled as text; most branches trim it before splicing it into
					// the generated statement.
					String strvalue = (String) value;
					int typeCode = MDStaticUtils.toTypeCode(cls);
					// Each pair of type codes maps to one boxed Java type, and a null value always
					// yields an assignment to null.
					switch (typeCode)
					{
						
						case 1:
						case 9: 
							return "Boolean " + name + (value == null?" = null;\n":" = new Boolean(" + strvalue.Trim() + ");\n");
						
						case 2:
						case 10: 
							return "Byte " + name + (value == null?" = null;\n":" = new Byte(" + strvalue.Trim() + ");\n");
						
						case 3:
						case 11: 
							return "Short " + name + (value == null?" = null;\n":" = new Short(" + strvalue.Trim() + ");\n");
						
						case 8:
						case 16: 
							// Only the first character of the value is used, quoted as a char
							// literal.
							return "Character " + name + (value == null?" = null;\n":" = new Character('" + strvalue.ToCharArray()[0] + "');\n");
						
						case 4:
						case 12: 
							return "Integer " + name + (value == null?" = null;\n":" = new Integer(" + strvalue.Trim() + ");\n");
						
						case 5:
						case 13: 
							return "Long " + name + (value == null?" = null;\n":" = new Long(" + strvalue.Trim() + ");\n");
						
						case 6:
						case 14: 
							return "Float " + name + (value == null?" = null;\n":" = new Float(" + strvalue.Trim() + ");\n");
						
						case 7:
						case 15: 
							return "Double " + name + (value == null?" = null;\n":" = new Double(" + strvalue.Trim() + ");\n");
						
						case 17: 
							// String values are inserted untrimmed and unescaped between double
							// quotes.
							return "String " + name + (value == null?" = null;\n":" = \"" + strvalue + "\";\n");
						
						case 20: 
							// The date is not parsed here; the generated code parses it at run
							// time using the caller's dateFormat.
							return "Date " + name + (value == null?" = null;\n":" = new java.text.SimpleDateFormat(\"" + dateFormat + "\").parse(\"" + strvalue.Trim() + "\");\n");
						
						case 19: 
							return "BigInteger " + name + (value == null?" = null;\n":" = new BigInteger(\"" + strvalue.Trim() + "\");\n");
						
						case 18: 
							return "BigDecimal " + name + (value == null?" = null;\n":" = new BigDecimal(" + strvalue.Trim() + ");\n");
						
						case 21: 
							return "Locale " + name + (value == null?" = null;\n":toLocaleString(strvalue.Trim()));
						
						default: 
							// Unlisted codes are treated as object references: a null value keeps
							// the full declaration, and any other value is read as an object id.
							return value == null?declaration + " = null;\n":getOIDString(strvalue.Trim());
						
					}
				}
			}
			
			/// <summary>
			/// Builds a getObjectById statement. Without a colon, the class comes from the declared
			/// type. With one, "Person:12" names the class before the colon and the id after it,
			/// giving "Person p =
			/// pm.getObjectById(\n\tpm.newObjectIdInstance(Person.class,\"12\"),\n\tfalse);\n" when
			/// the declared name is p.
			/// </summary>
			private String getOIDString(String oid)
			{
				if (oid.IndexOf((System.Char) ':') == - 1)
				{
					Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass cls = null;
					String ss = getStringType();
					try
					{
						cls = MDStaticUtils._toSimpleClass(ss);
						if (cls == null)
						{
							MdClass rootCls = mdQuery.getMdClass().findClass(ss);
							if (rootCls != null)
							{
								cls = rootCls.getCls();
							}
							if (cls == null)
							{
								throw new System.Exception(ss);
							}
						}
					}
					catch (System.Exception e)
					{
						throw new DataObjectsUserException("Could not load class '" + ss + "'", e);
					}
					String classname = stripClassName(cls.getName());
					return classname + " " + getStringName() + " = pm.getObjectById(\n" + "\tpm.newObjectIdInstance(" + classname + ".class,\"" + oid.Trim() + "\"),\n" + "\tfalse);\n";
				}
				else
				{
					global::SupportClass.Tokenizer tok = new global::SupportClass.Tokenizer(oid, ":", false);
					Telerik.OpenAccess.Sdk.CodeModelWrapper.CMWClass cls;
					if (tok.HasMoreTokens())
					{
						cls = null;
						String ss = tok.NextToken().Trim();
						try
						{
							cls = MDStaticUtils._toSimpleClass(ss);
							if (cls == null)
							{
								MdClass rootCls = mdQuery.getMdClass().findClass(ss);
								if (rootCls != null)
								{
									cls = rootCls.getCls();
								}
								if (cls == null)
								{
									throw new System.Exception(ss);
								}
							}
						}
						catch (System.Exception e)
						{
							throw new DataObjectsUserException("Could not load class '" + ss + "'", e);
						}
						// A colon form with no id token after the class falls through to the final
						// return of null.
						if (tok.HasMoreTokens())
						{
							String classname = stripClassName(cls.getName());
							return classname + " " + getStringName() + " = pm.getObjectById(\n" + "\tpm.newObjectIdInstance(" + classname + ".class,\"" + tok.NextToken().Trim() + "\"),\n" + "\tfalse);\n";
						}
					}
				}
				return null;
			}
			
			private String stripClassName(String className)
			{
				// Keeps the part after the last dot: for "a.b.Person" the index is 3 and the
				// result is "Person".
				int i = className.LastIndexOf('.');
				if (i == - 1)
				{
					return className;
				}
				else
				{
					return className.Substring(i + 1, (className.Length) - (i + 1));
				}
			}
			
			/// <summary>
			/// Reads two characters of language and two of country, so "enUS" becomes the culture
			/// "en-US". Lengths 1, 3 and 5 make Substring throw ArgumentOutOfRangeException, which
			/// is reported as an invalid locale.
			/// </summary>
			private CultureInfo toLocale(String s)
			{
				s = s.Trim();
				if (s.Length == 0)
				{
					return null;
				}
				try
				{
					String language = s.Substring(0, (2) - (0));
					
					String country = null;
					if (s.Length > 2)
					{
						country = s.Substring(2, (4) - (2));
					}
					else
					{
						country = "";
					}
					if (s.Length > 4)
					{
						String variant = s.Substring(4, (6) - (4));
					}
					
					return (new CultureInfo(language + "-" + country));
				}
				catch (System.ArgumentOutOfRangeException ex)
				{
					throw new DataObjectsUserException("Invalid Locale value '" + s + "'");
				}
			}
			
			/// <summary>
			/// Splits the text at fixed positions: "enUS" gives " = new Locale(\"en\", \"US\",
			/// \"\");\n". Empty input yields an assignment to null, lengths 1, 3 and 5 are reported
			/// as an invalid locale, and characters past the sixth are ignored.
			/// </summary>
			private String toLocaleString(String s)
			{
				s = s.Trim();
				if (s.Length == 0)
				{
					return " = null;\n";
				}
				try
				{
					CharBuf buf = new CharBuf(" = new Locale(");
					
					String language = s.Substring(0, (2) - (0));
					
					String country = null;
					if (s.Length > 2)
					{
						country = s.Substring(2, (4) - (2));
					}
					else
					{
						country = "";
					}
					
					String variant = null;
					if (s.Length > 4)
					{
						variant = s.Substring(4, (6) - (4));
					}
					else
					{
						variant = "";
					}
					
					buf.append("\"" + language + "\", \"" + country + "\", \"" + variant + "\");\n");
					
					return buf.ToString();
				}
				catch (System.ArgumentOutOfRangeException ex)
				{
					throw new DataObjectsUserException("Invalid Locale value '" + s + "'");
				}
			}
		}
	}
