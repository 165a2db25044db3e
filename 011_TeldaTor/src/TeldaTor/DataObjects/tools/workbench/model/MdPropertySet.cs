/*
 * Exposes a bean's public read-write string, int and bool properties as editable string values.
 * setBean reflects over the bean and builds one Prop per eligible property, recording its current
 * value as the default and filling in pick lists. User overrides are kept as text in a table keyed
 * by property name, which setBean leaves in place, so overrides for same-named properties carry
 * over to a new bean. Writing a value goes through setValueStr, which can resolve tokens through
 * the project and then parses the text into the property's type before setting it on the bean.
 */
using System;
using System.Collections.Generic;

namespace TeldaTor.DataObjects.tools.workbench.model
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;

    public class MdPropertySet
    {
        /// <summary>
        /// Target object whose properties are read and written by reflection; set only through
        /// setBean.
        /// </summary>
        private object bean;
        private MdProject project;
        /// <summary>
        /// When true, setValueStr resolves tokens in the text before converting it.
        /// </summary>
        private bool allowTokens;
        private IList propertyList = new ArrayList();
        /// <summary>
        /// Property name to override text; a missing name means the property uses its default.
        /// </summary>
        private Hashtable values = new Hashtable();

        public MdPropertySet(MdProject project, bool allowTokens)
        {
            this.project = project;
            this.allowTokens = allowTokens;
        }

        public virtual object getBean()
        {
            return this.bean;
        }

        /// <summary>
        /// Builds a new table that maps each property name to the bean's value as it was when
        /// setBean ran; a name maps to null if the getter returned null or threw.
        /// </summary>
        public virtual Hashtable getDefaultValues()
        {
            int count = this.propertyList.Count;
            Hashtable hashtable = new Hashtable();
            for (int i = 0; i < count; i++)
            {
                Prop prop = (Prop)this.propertyList[i];
                hashtable[prop.pd.Name] = prop.def;
            }
            return hashtable;
        }

        public virtual IList getPropertyList()
        {
            return this.propertyList;
        }

        public virtual Hashtable getValues()
        {
            return this.values;
        }

        /// <summary>
        /// Only the overrides are dropped; values already written to the bean stay as they are.
        /// </summary>
        public virtual void clear()
        {
            this.values.Clear();
        }

        /// <summary>
        /// Reflection wraps getter and setter exceptions in TargetInvocationException, so the
        /// innermost exception is logged.
        /// </summary>
        private void error(Exception x)
        {
            if (x is TargetInvocationException)
            {
                x = x.GetBaseException();
            }
            this.project.getLogger().error(x);
        }

        public virtual void setBean(object bean)
        {
            this.bean = bean;
            // The list is rebuilt for the new bean, but values is left as it is.
            this.propertyList.Clear();
            if (bean != null)
            {
                PropertyInfo[] properties = bean.GetType().GetProperties();
                int length = properties.Length;
                for (int i = 0; i < length; i++)
                {
                    if (properties[i].CanWrite && properties[i].CanRead)
                    {
                        Type propertyType = properties[i].PropertyType;
                        // Only these three types are listed, matching the conversions setValueStr
                        // can perform.
                        if (((propertyType == typeof(string)) || (propertyType == typeof(int))) || (propertyType == typeof(bool)))
                        {
                            Prop p = new Prop(this, properties[i]);
                            this.updatePickList(p, properties[i]);
                            try
                            {
                                // Read before any override is applied, so def records the bean's
                                // own value.
                                object beanValue = properties[i].GetValue(bean, null);
                                if (beanValue != null)
                                {
                                    p.setDef(beanValue.ToString());
                                }
                            }
                            catch (Exception exception)
                            {
                                this.error(exception);
                            }
                            // The Prop is added even if reading the default failed, in which case
                            // def stays null.
                            this.propertyList.Add(p);
                            try
                            {
                                string valueStr = p.getValueStr();
                                if (MdUtils.isStringNotEmpty(valueStr))
                                {
                                    p.setValueStr(valueStr);
                                }
                            }
                            catch (Exception exception)
                            {
                                this.error(exception);
                            }
                        }
                    }
                }
                // After the list is complete, each stored override is written to the bean again;
                // failures here are logged as thrown, without unwrapping.
                length = this.propertyList.Count;
                for (int j = 0; j < length; j++)
                {
                    Prop p = (Prop)this.propertyList[j];
                    string valueStr = p.getValueStr();
                    if (MdUtils.isStringNotEmpty(valueStr))
                    {
                        try
                        {
                            p.setValueStr(valueStr);
                        }
                        catch (Exception exception)
                        {
                            this.project.getLogger().error(exception);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A bool gets the fixed boolean pick list; a string gets one from a brace-enclosed list at
        /// the end of its description, and an int gets none.
        /// </summary>
        private void updatePickList(Prop p, PropertyInfo pd)
        {
            Type propertyType = pd.PropertyType;
            if (propertyType.Equals(typeof(bool)))
            {
                p.setPickList(PickLists.BOOLEAN);
            }
            else if (propertyType == typeof(string))
            {
                string description = Prop.GetDescription(pd);
                if (description != null)
                {
                    // For "Mode {fast,slow}", openBrace is 5 and closeBrace is 15, so the text
                    // between them is "fast,slow" and it yields "fast" and "slow".
                    int openBrace = description.LastIndexOf('{');
                    int closeBrace = description.LastIndexOf('}');
                    // A description without a brace pair, or with "}" before "{", keeps no pick
                    // list and an unchanged description.
                    if ((openBrace >= 0) && (openBrace < closeBrace))
                    {
                        ArrayList list = new ArrayList();
                        SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(description.Substring(openBrace + 1, closeBrace - (openBrace + 1)), ",", false);
                        while (tokenizer.HasMoreTokens()) 
                        {
                            list.Add(tokenizer.NextToken());
                        }
                        p.setPickList(list);
                        // Keeps the text before the brace, so the example becomes "Mode " with its
                        // trailing space.
                        p.setDescription(description.Substring(0, openBrace));
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one bean property: its metadata, its default text and its pick list, with access
        /// to the override table and bean of the owning set.
        /// </summary>
        internal class Prop
        {
            private MdPropertySet propSet;
            internal PropertyInfo pd;
            private IList pickList;
            internal string def;
            internal string description;
            private bool readOnly;
            public Prop(MdPropertySet eI, PropertyInfo pd)
            {
                this.propSet = eI;
                this.pd = pd;
                this.description = GetDescription(pd);
                // A description that only repeats the property name is treated as absent.
                if (pd.Name.Equals(this.description))
                {
                    this.description = null;
                }
                // setBean only admits writable properties, so this is false for every Prop it
                // creates.
                this.readOnly = !pd.CanWrite;
            }

            /// <summary>
            /// Returns null both when the attribute is absent and when its text is empty.
            /// </summary>
            internal static string GetDescription(PropertyInfo pd)
            {
                DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(pd, typeof(DescriptionAttribute), true);
                if (attribute == null)
                {
                    return null;
                }
                string description = attribute.Description;
                if (string.IsNullOrEmpty(description))
                {
                    return null;
                }
                return description;
            }

            public virtual string getDef()
            {
                return this.def;
            }

            public virtual string getDescription()
            {
                return this.description;
            }

            public virtual string getDisplayName()
            {
                return this.pd.Name;
            }

            public virtual IList getPickList()
            {
                return this.pickList;
            }

            /// <summary>
            /// Packages the override text, the pick list, the default and the read-only state into
            /// one MdValue; the text is null when there is no override.
            /// </summary>
            public virtual MdValue getValue()
            {
                MdValue v = new MdValue(this.getValueStr());
                v.setPickList(this.pickList);
                v.setDefText(this.def);
                v.setReadOnly(this.readOnly);
                return v;
            }

            public virtual string getValueStr()
            {
                return (string)this.propSet.values[this.pd.Name];
            }

            /// <summary>
            /// Resolves tokens whether or not the set allows them.
            /// </summary>
            public virtual string getValueTokenReplaced()
            {
                return this.propSet.project.resolveToken(this.getValueStr());
            }

            public virtual void setDef(string def)
            {
                this.def = def;
            }

            public virtual void setDescription(string description)
            {
                this.description = description;
            }

            public virtual void setPickList(IList pickList)
            {
                this.pickList = pickList;
            }

            /// <summary>
            /// A null text removes the override and writes the default back to the bean; otherwise
            /// the text is stored and then converted.
            /// </summary>
            public virtual void setValue(MdValue v)
            {
                if (this.readOnly)
                {
                    throw new MdVetoException("Property '" + this.description + "' is read only");
                }
                string text = v.getText();
                string name = this.pd.Name;
                if (text == null)
                {
                    this.propSet.values.Remove(name);
                }
                else
                {
                    // The text is stored before conversion, so it stays in the table even if
                    // setValueStr throws while parsing it.
                    this.propSet.values[name] = text;
                }
                this.setValueStr((text == null) ? this.def : text);
            }

            public virtual void setValueStr(string s)
            {
                object value;
                if (s == null)
                {
                    value = null;
                }
                else
                {
                    // Tokens are resolved before parsing, so for an int property the resolved text
                    // is the one that must be numeric.
                    if (this.propSet.allowTokens)
                    {
                        s = this.propSet.project.resolveToken(s);
                    }
                    Type propertyType = this.pd.PropertyType;
                    if (propertyType == typeof(string))
                    {
                        value = s;
                    }
                    else if (propertyType == typeof(int))
                    {
                        // int.Parse and bool.Parse throw on text they cannot read; any type other
                        // than string or int is treated as bool, since only these three types are
                        // listed.
                        value = int.Parse(s);
                    }
                    else
                    {
                        value = bool.Parse(s);
                    }
                }
                this.pd.SetValue(this.propSet.bean,value, null );
            }
        }
    }
}
