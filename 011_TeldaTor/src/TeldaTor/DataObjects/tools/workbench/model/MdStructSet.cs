/*
 * Builds an editable set of string settings from the instance fields of a bean object, found by
 * reflection. init first reads the bean's static final string constants: PROPERTY_PREFIX names the
 * set, and each HELP_x constant gives help text for field x. Each supported non-static, non-final
 * field then becomes a FieldWrapper whose key is the prefix joined to the field name. Its current
 * text lives in the enclosing set's shared values table. init must run with a non-null bean before
 * parseProperties, which throws while no prefix is set; saveProps writes every field back out
 * through a PropertySaver.
 */
using System;
using System.Collections;
using TeldaTor.common;
using TeldaTor.metadata;
using TeldaTor.util;
using TeldaTor.util.classhelper;
using Field = Telerik.OpenAccess.Reflect.Field;
using Class = Telerik.OpenAccess.Reflect.Class;
using Modifier = Telerik.OpenAccess.Reflect.Modifier;
namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary> A store of struct data - i.e. a bunch of fields with their respective
	/// values and help text. The class provides methods to communicate with the
	/// struct-values.
	/// </summary>
	public class MdStructSet
	{
		/// <returns> the propertyPrefix.
		/// </returns>
		public virtual System.String getPropertyPrefix()
		{
			return propertyPrefix;
		}
		/// <param name="propertyPrefix">the propertyPrefix to set.
		/// </param>
		public virtual void  setPropertyPrefix(System.String propertyPrefix)
		{
			this.propertyPrefix = propertyPrefix;
		}
		/// <returns> Returns the fieldList.
		/// </returns>
		virtual public System.Collections.IList getFieldList()
		{
			return fieldList;
		}
		/// <summary>
		/// The object last passed to init; read only through getBean.
		/// </summary>
		private System.Object bean;
		/// <summary>
		/// FieldWrapper entries in the order the reflected fields were returned; rebuilt by every
		/// init.
		/// </summary>
		private System.Collections.IList fieldList = new System.Collections.ArrayList();
		/// <summary>
		/// Current text per field, keyed by full name (prefix plus field name); a field with no
		/// value has no entry. Every FieldWrapper reads and writes this table.
		/// </summary>
		private System.Collections.Hashtable values = new System.Collections.Hashtable();
		/// <summary>
		/// Used only to resolve tokens in getValueTokenReplaced.
		/// </summary>
		private MdProject project;
		private System.String propertyPrefix;
		
		public MdStructSet(MdProject project)
		{
			this.project = project;
		}
		
		/// <summary>
		/// Fields, values and prefix are reset before anything is read, so a null bean leaves an
		/// empty set with no prefix, on which parseProperties throws.
		/// </summary>
		public virtual void  init(System.Object bean, System.Collections.IDictionary props)
		{
			this.bean = bean;
			
			fieldList.Clear();
			values.Clear();
			propertyPrefix = null;
			
			if (bean != null)
			{
				System.Collections.Hashtable helps = new System.Collections.Hashtable();
				Class cls = ClassHelper.@get().FromClass(bean.GetType());
				Field[] fields = cls.getFields();
				for (int i = 0; i < fields.Length; i++)
				{
					Field field = fields[i];
					System.String name = field.getName();
					int mod = field.getModifiers();
					// This pass reads only static final String constants; they carry help text and
					// the prefix, not editable values.
					if (Modifier.isStatic(mod) && Modifier.isFinal(mod) && field.getType() == ClassHelper.@get().FromClass(typeof(System.String)))
					{
						if (name.StartsWith("HELP_", System.StringComparison.Ordinal))
						{
							// Strips the five characters of "HELP_", so HELP_url is stored under
							// url and later matched to the field named url.
							helps[name.Substring(5)] = field.get(null);
						}
						else
						{
							if (name.Equals("PROPERTY_PREFIX"))
							{
								propertyPrefix = (System.String) field.get(null);
							}
						}
					}
				}
				
				// The prefix must be known before any FieldWrapper is built, because the
				// FieldWrapper constructor joins it into the full name.
				if (propertyPrefix == null)
				{
					throw BindingSupportImpl.getInstance().invalidOperation(bean.GetType().FullName + " has no 'public static final String PROPERTY_PREFIX' field").Throw();
				}
				
				for (int i2 = 0; i2 < fields.Length; i2++)
				{
					Field field = fields[i2];
					int mod2 = field.getModifiers();
					// The second pass takes the opposite kind of field: instance fields that are
					// not final and whose type BeanUtils supports.
					if (!Modifier.isFinal(mod2) && !Modifier.isStatic(mod2) && BeanUtils.isSupportedFieldType(field.getType()))
					{
						System.String name2 = field.getName();
						
						FieldWrapper p = new FieldWrapper(this, field, (System.String) helps[name2]);
						// The value the bean currently holds becomes the default text; a null
						// value leaves the default null.
						System.Object defValue = field.get(bean);
						if (defValue != null)
						{
							p.setDef(System.Convert.ToString(defValue));
						}
						// get picklists
						updatePickList(p);
						
						fieldList.Add(p);
						// A value found in props under the full name becomes the field's current
						// value; otherwise the field starts with no value and only its default.
						System.String property = ClassDiagram.getProperty(props, p.getFullName());
						if (property != null)
						{
							values[p.getFullName()] = property;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Boolean fields get the shared boolean pick list. For a string field, a brace list at the
		/// end of its help becomes the pick list and is cut from the help: "Mode {fast,slow}" gives
		/// the list fast, slow and the help "Mode ".
		/// </summary>
		private void  updatePickList(FieldWrapper p)
		{
			Class type = p.field.getType();
			if (type == ClassHelper.@get().FromClass(System.Type.GetType("System.Boolean")))
			{
				p.setPickList(PickLists.BOOLEAN);
			}
			else if (type == ClassHelper.@get().FromClass(typeof(System.String)))
			{
				// For a string field with no HELP_ constant the help is null, and there is no
				// choice list to read.
				System.String help = p.getHelp();
				if (help == null)
					return ;
				int b = help.LastIndexOf('{');
				if (b < 0)
					return ;
				int e = help.LastIndexOf('}');
				// A missing closing brace gives e = -1, so this check also covers help with only
				// an opening brace.
				if (e < b)
					return ;
				IList list = new ArrayList();
				SupportClass.Tokenizer t = new SupportClass.Tokenizer(help.Substring(b + 1, (e) - (b + 1)), ",", false);
				while (t.HasMoreTokens())
				{
					list.Add(t.NextToken());
				}
				p.setPickList(list);
				p.setHelp(help.Substring(0, (b) - (0)));
			}
		}
		
		/// <summary>
		/// Copies every entry of p whose key starts with the prefix and a dot, and stores it under
		/// the key with that dot removed.
		/// </summary>
		public virtual void  parseProperties(System.Collections.IDictionary p)
		{
			if (propertyPrefix == null)
			{
				throw new System.InvalidOperationException("propertyPrefix not set");
			}
			
			// These stored keys drop the dot. FieldWrapper full names join the prefix and field
			// name with no dot, so the two key forms match.
			System.String p0 = propertyPrefix + '.';
			// Existing values stay, and matching keys overwrite them. With prefix "db", the key
			// "db.url" is stored as "dburl", the full name of field url.
			System.Collections.IEnumerator keys = p.Keys.GetEnumerator();
			while (keys.MoveNext())
			{
				System.String key = (System.String) keys.Current;
				if (key.StartsWith(p0, System.StringComparison.Ordinal))
				{
					System.String key2 = key.Substring(p0.Length);
					values[propertyPrefix + key2] = (System.String) ClassDiagram.getProperty(p, key);
				}
			}
		}
		
		/// <summary>
		/// One editable field of the set, holding its own default, help and pick list while its
		/// current text sits in the enclosing set's values table.
		/// </summary>
		public class FieldWrapper
		{
			private void  InitBlock(MdStructSet enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private MdStructSet enclosingInstance;
			public MdStructSet Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			internal Field field;
			internal System.String def;
			internal System.String help;
			private System.Collections.IList pickList;
			private System.String fullname;
			
			public FieldWrapper(MdStructSet enclosingInstance, Field field, System.String help)
			{
				InitBlock(enclosingInstance);
				this.field = field;
				this.help = help;
				// No separator is added: prefix "db" and field url give "dburl".
				fullname = Enclosing_Instance.propertyPrefix + field.getName();
			}
			
			public virtual void  setPickList(System.Collections.IList pickList)
			{
				this.pickList = pickList;
			}
			
			public virtual System.Collections.IList getPickList()
			{
				return pickList;
			}
			
			/// <summary>
			/// Wraps the current text, which may be null, with the pick list and default text;
			/// changes to the returned MdValue reach the set only through setValue.
			/// </summary>
			public virtual MdValue getValue()
			{
				MdValue v = new MdValue(getValueStr());
				v.setPickList(pickList);
				v.setDefText(def);
				return v;
			}
			
			public virtual void  setValue(MdValue v)
			{
				System.String s = v.getText();
				// A null text removes the entry, so the field goes back to having no value.
				if (s == null)
				{
					Enclosing_Instance.values.Remove(fullname);
					return ;
				}
				Enclosing_Instance.values[fullname] = s;
			}
			
			public virtual System.String getValueStr()
			{
				return (System.String) Enclosing_Instance.values[fullname];
			}
			public virtual System.String getValueTokenReplaced()
			{
				return Enclosing_Instance.project.resolveToken(getValueStr());
			}
			
			public virtual void  setDef(System.String def)
			{
				this.def = def;
			}
			
			public virtual System.String getDef()
			{
				return def;
			}
			
			public virtual System.String getName()
			{
				return field.getName();
			}
			
			/// <returns> Returns the help.
			/// </returns>
			public virtual System.String getHelp()
			{
				return help;
			}
			
			/// <param name="help">The help to set.
			/// </param>
			public virtual void  setHelp(System.String help)
			{
				this.help = help;
			}
			
			public virtual System.String getFullName()
			{
				return fullname;
			}
		}
		
		public virtual System.Object getBean()
		{
			return bean;
		}
		
		/// <returns> Returns the values.
		/// </returns>
		public virtual System.Collections.Hashtable getDefaultValues()
		{
			// Keys here are the plain field names, not the prefixed full names used in values;
			// defaults may be null.
			int size = fieldList.Count;
			System.Collections.Hashtable values = new System.Collections.Hashtable();
			for (int i = 0; i < size; i++)
			{
				FieldWrapper field = (FieldWrapper) fieldList[i];
				values[field.getName()] = field.def;
			}
			return values;
		}
		
		/// <returns> Returns the values.
		/// </returns>
		public virtual System.Collections.Hashtable getValues()
		{
			// Returns the live table, so a caller's changes are seen by every FieldWrapper.
			return values;
		}
		
		/// <summary>
		/// Drops all current values but keeps the fields, defaults and prefix.
		/// </summary>
		public virtual void  clear()
		{
			values.Clear();
		}
		
		public virtual void  saveProps(PropertySaver pr)
		{
			// One entry per field: full name, current text (null when unset) and default.
			for (int i = 0, size = fieldList.Count; i < size; i++)
			{
				FieldWrapper v = (FieldWrapper) fieldList[i];
				pr.add(v.getFullName(), v.getValueStr(), v.getDef());
			}
		}
	}
}
