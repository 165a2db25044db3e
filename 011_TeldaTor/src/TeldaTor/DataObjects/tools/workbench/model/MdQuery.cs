/*
 * Wraps one "query" MdElement and reads and writes its attributes, child text and keyed extension
 * elements, returning several of them as MdValue objects with pick lists and default text. Beside
 * the element it keeps the candidate class name, the MdClass that the project resolves from that
 * name, and paramList, an editable list of ParamAndValue entries. InitParams fills paramList from
 * the element's declared parameters and stored values, and redoParams writes it back, so edits to
 * the list reach the element only after redoParams. load fills the query from either a "jdoql" or
 * a "jdo" file, and save wraps the element in jdo/namespace/class and writes it to fileName.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using EnvDTE;

using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Dom.input;
using Telerik.OpenAccess.Sdk.Dom.output;
using TeldaTor.metadata.parser;
using TeldaTor.util;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// Ordering uses the name alone; Equals and GetHashCode read the name live from the element, so
	/// renaming a query changes its hash code.
	/// </summary>
	public class MdQuery:IComparable
	{
		
		/// <summary>
		/// Order matters: project and candidateClass must be set before updateMdClass, and
		/// queryElement before InitParams. updateMdClass replaces the mdClass argument with
		/// whatever project.findClass returns for the class's qualified name, which may be null.
		/// </summary>
		public MdQuery(MdProject project, MdClass mdClass, MdElement element )
		{
			this.mdClass = mdClass;
			this.queryElement = element;
			this.candidateClass = mdClass.getQName();
            this.project = project;
            // Overwrites the mdClass assigned above with the project's lookup of the same name.
            updateMdClass();
            InitParams();
		}
		
		/// <summary>
		/// setProject runs while candidateClass is still null, so mdClass ends up null. The element
		/// must exist before setName writes into it; with 4 queries in the project the name becomes
		/// "untitledQuery-5".
		/// </summary>
		public MdQuery(MdProject project)
		{
			setProject(project);
			createElement();
			setName("untitledQuery-" + (project.getQueries(null).Count + 1));
		}
		
		/// <summary>
		/// Pairs comma-separated declarations with stored values by position, and a declaration
		/// with no matching value gets null. For example, "String a, int b" with one stored value
		/// "x" yields a=x and b=null.
		/// </summary>
		private void  InitParams()
		{
            var parameters = getParameters();
            // Returning here skips the Clear below, so a query with no declared parameters keeps
            // whatever paramList already held.
            if (parameters == null) return;

            var paramsList = new global::SupportClass.Tokenizer(parameters, ",");

            var parameterValueEnumerator = getParamValues().GetEnumerator();
            paramList.Clear();
			while (paramsList.HasMoreTokens())
			{
				string name = paramsList.NextToken();
				object value = null;
				if (parameterValueEnumerator.MoveNext())
				{
					value = parameterValueEnumerator.Current;
				}
				ParamAndValue pv = new ParamAndValue(this);
				pv.setPrivateDeclaration(name);
				pv.setPrivateValue(value);
				paramList.Add(pv);
			}
		}
		/// <summary>
		/// Inverse of InitParams: joins the declarations into declare/parameters and rewrites the
		/// values extension from the current list. removeParam and the jdoql branch of load call
		/// it.
		/// </summary>
		public virtual void  redoParams()
		{
			setParameters(getParamString());
			setParamValues(getValuesAsStrings());
		}
		
		private void  createElement()
		{
			queryElement = new MdElement("query");
		}
		
		public virtual bool isDirty()
		{
			return false;
		}
	    
		public virtual MdProject getProject()
		{
		    return project;
		}

		/// <summary>
		/// Assigning the same project is a no-op; any other project, including null, re-resolves
		/// mdClass.
		/// </summary>
		public virtual void setProject(MdProject project)
		{
            if (this.project == project)
            {
                return;
            }
            this.project = project;
            updateMdClass();
		}

		public virtual string getCandidateClassStr()
		{
            return candidateClass;
		}
		
		/// <summary>
		/// With a project the value offers all class names as a pick list; without one, free text
		/// is allowed.
		/// </summary>
		public virtual MdValue getCandidateClass()
		{
			var candidateClassValue = new MdValue(candidateClass);
			
			if (project != null)
			{
				candidateClassValue.setPickList(project.getAllClassNames());
			}
			else
			{
				candidateClassValue.setOnlyFromPickList(false);
			}
			candidateClassValue.setColor(System.Drawing.Color.Black);
			return candidateClassValue;
		}

		public virtual void  setCandidateClass(MdValue v)
		{
			setCandidateClass(v.getText());
		}

		/// <summary>
		/// Needs a non-null project. When the query is registered with its current class, the
		/// registration moves to the new class. The fields change only if the new name resolves;
		/// otherwise they keep their old values, and in the registered case the removal from the
		/// old class has already happened.
		/// </summary>
		public virtual void  setCandidateClass(string candidateClass)
		{
			if (isInMetaData())
			{
                var currentMdClass = project.findClass(this.candidateClass);
				if (currentMdClass != null)
				{
					currentMdClass.removeMdQuery(this);
				}
                var newMdClass = project.findClass(candidateClass);
				if (newMdClass != null)
				{
                    newMdClass.addMdQuery(this);
                    mdClass = newMdClass;
                    this.candidateClass = candidateClass;
				}
			}
			else
			{
                var newMdClass = project.findClass(candidateClass);
				if (newMdClass != null)
				{
                    mdClass = newMdClass;
					this.candidateClass = candidateClass;
				}
			}
		}

		/// <summary>
		/// True only when the query appears in its resolved class's query list, so an unresolved
		/// mdClass always gives false.
		/// </summary>
		public virtual bool isInMetaData()
		{
		    return mdClass != null && mdClass.getQueries(null).Contains(this);
		}

		public virtual bool enableAddToMetadata()
		{
		    return !isInMetaData();
		}

	    /// <summary>
	    /// Adds to the resolved class without checking isInMetaData first, and does nothing when
	    /// mdClass is null.
	    /// </summary>
	    public virtual void  addToMetaData()
		{
			if (mdClass != null)
			{
                mdClass.addMdQuery(this);
			}
		}
		
		public virtual void  updateMdClass()
		{
			if (project != null && candidateClass != null)
			{
			    mdClass = project.findClass(candidateClass);
			}
			else
			{
				mdClass = null;
			}
		}
		
		public virtual MdClass getMdClass()
		{
			return mdClass;
		}

        /// <summary>
        /// getSql may move an "sql" attribute into a child element, so this check can change the
        /// element.
        /// </summary>
        public virtual bool isSql()
        {
            return MdUtils.isStringNotEmpty(getSql());
        }

        /// <summary>
        /// Returns one entry per parameter in list order, each value cast to string; redoParams
        /// stores this array as the values extension.
        /// </summary>
        public virtual string[] getValuesAsStrings()
		{
            var paramsCount = paramList.Count;
			var valueArray = new string[paramsCount];
			for (int i = 0; i < paramsCount; i++)
			{
				ParamAndValue aParamNValue = (ParamAndValue) paramList[i];
				var v = aParamNValue.getValue();
				valueArray[i] = (string) v;
			}
			return valueArray;
		}
		
		/// <summary>
		/// Concatenates each parameter's resolved string with no separator, so "a" and "b" give
		/// "ab".
		/// </summary>
		public virtual string getParamStringValues(string dateFormat)
		{
            var paramsCount = paramList.Count;
			var buf = new CharBuf();
			for (int i = 0; i < paramsCount; i++)
			{
				ParamAndValue aParamNValue = (ParamAndValue) paramList[i];
				var v = aParamNValue.getResolvedString(dateFormat);
				buf.append(v);
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Builds source text only for more than three parameters. For 4 parameters it produces
		/// "Object[] objArray = new Object[4];\n" followed by four lines such as "objArray[0] =
		/// name;".
		/// </summary>
		public virtual string getObjectArrayStringValues()
		{
            var paramsCount = paramList.Count;
			if (paramsCount <= 3)
			{
				return "";
			}
			
			var buf = new CharBuf("Object[] objArray = new Object[" + paramsCount + "];\n");
			for (int i = 0; i < paramsCount; i++)
			{
				ParamAndValue aParamNValue = (ParamAndValue) paramList[i];
				var name = aParamNValue.getStringName();
				buf.append("objArray[" + i + "] = "+name + ";\n");
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Null for an empty list, which redoParams passes on to setParameters. Empty declarations
		/// are skipped but still get a separator, so "int a", "" and "int c" give "int a, , int c".
		/// </summary>
		public virtual String getParamString()
		{
            var paramsCount = paramList.Count;
			if (paramsCount == 0)
				return null;
			var buf = new StringBuilder();
			for (int i = 0; i < paramsCount; i++)
			{
				if (i > 0)
				{
					buf.Append(", ");
				}
				ParamAndValue aParamNValue = (ParamAndValue) paramList[i];
                string declaration = aParamNValue.getDeclaration();
                if (MdUtils.isStringNotEmpty(declaration))
                {
                    buf.Append(declaration);
                }
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Returns the live list; changes made through it do not reach the element until
		/// redoParams.
		/// </summary>
		public virtual IList getParams()
		{
			return paramList;
		}

        /// <summary>
        /// Unlike removeParam, this does not call redoParams, so the new entry exists only in
        /// memory until something does.
        /// </summary>
        public virtual void addParam()
        {
            paramList.Add(new ParamAndValue(this));
        }

        public virtual void removeParam(ParamAndValue p)
        {
            paramList.Remove(p);
            redoParams();
        }
        
	    /// <summary>
	    /// Reads the "value" attribute of each inner value extension under the parameters-value
	    /// extension, in document order; with no outer extension the list is empty.
	    /// </summary>
	    private ArrayList getParamValues()
		{
		    var valuesArray = new ArrayList();

            var valuesExtensionElement = XmlUtils.findExtension(queryElement, KEY_PARAMETERS_VALUE);

            if (valuesExtensionElement != null)
            {
                var values = XmlUtils.findExtensions(valuesExtensionElement, KEY_PARAMETERS_VALUE_VALUE);
                var valueEnumerator = values.GetEnumerator();

                while (valueEnumerator.MoveNext())
                {
                    var valueElement = (MdElement) valueEnumerator.Current;
                    valuesArray.Add(valueElement.getAttributeValue("value"));
                }
            }
		    return valuesArray;
		}
		
		/// <summary>
		/// An empty array removes the whole extension. Otherwise the outer extension's content is
		/// cleared and rebuilt with one child per value, and a null value leaves that child without
		/// a "value" attribute.
		/// </summary>
		private void  setParamValues(string[] values)
		{
			if (values.Length == 0)
			{
				XmlUtils.removeExtensions(queryElement, KEY_PARAMETERS_VALUE);
				return ;
			}

			var valuesElement = XmlUtils.findOrCreateExtension(queryElement, KEY_PARAMETERS_VALUE);
			valuesElement.removeContent();
			for (int i = 0; i < values.Length; i++)
			{
				MdElement valueElement = new MdElement("extension" );
				valueElement.setAttribute("vendor-name", "valvirel");
				valueElement.setAttribute("key", DataObjectsExtension.toKeyString(KEY_PARAMETERS_VALUE_VALUE));
				if (values[i] != null)
				{
					valueElement.setAttribute("value", values[i]);
				}
				valuesElement.addContent(valueElement);
			}
		}
		
		public virtual string getComment()
		{
			return XmlUtils.getComment(queryElement);
		}
		
		public virtual void  setComment(string comment)
		{
			XmlUtils.setComment(queryElement, comment);
		}
		
		public virtual MdElement getElement()
		{
			return queryElement;
		}
		
		public virtual void  setElement(MdElement element)
		{
			queryElement = element;
		}
		
		/// <summary>
		/// Adds an offset so several new queries can be named before any is registered: with 4
		/// existing queries and queryCount 2 the name is "untitledQuery-7".
		/// </summary>
		public virtual void setName(int queryCount)
		{
			setName("untitledQuery-" + (project.getQueries(null).Count + 1 + queryCount));
		}
		
		public virtual string getName()
		{
			return queryElement.getAttributeValue("name");
		}
		
		public virtual void  setName(string name)
		{
			XmlUtils.setAttribute(queryElement, "name", name);
		}
		
		//---------- element attributes
		public virtual string getLanguage()
		{
			return queryElement.getAttributeValue("language");
		}
		
		public virtual void  setLanguage(string language)
		{
			XmlUtils.setAttribute(queryElement, "language", language);
		}
		
		/// <summary>
		/// Offered as a boolean pick list with no default text.
		/// </summary>
		public virtual MdValue getIgnoreCache()
		{
			var ignoreCacheValue = new MdValue(queryElement.getAttributeValue("ignore-cache"));
			ignoreCacheValue.setOnlyFromPickList(true);
			ignoreCacheValue.setPickList(PickLists.BOOLEAN);
			return ignoreCacheValue;
		}
		
		
		/// <summary>
		/// Empty or missing text is turned into null, so both reach setAttribute the same way.
		/// </summary>
		public virtual void  setIgnoreCache(MdValue ignore_cache)
		{
			string v = ignore_cache.getText();
			if (MdUtils.isStringNotEmpty(v))
			{
				setIgnoreCache(v);
			}
			else
			{
				setIgnoreCache((string) null);
			}
		}
		
		public virtual void  setIgnoreCache(string ignore_cache)
		{
			XmlUtils.setAttribute(queryElement, "ignore-cache", ignore_cache);
		}

		/// <summary>
		/// Unlike ignore-cache, this value shows "true" as its default text.
		/// </summary>
		public virtual MdValue getIncludeSubclasses()
		{
			var includeSubclassesValue = new MdValue(queryElement.getAttributeValue("include-subclasses"));
			includeSubclassesValue.setOnlyFromPickList(true);
			includeSubclassesValue.setPickList(PickLists.BOOLEAN);
			includeSubclassesValue.setDefText("true");
			return includeSubclassesValue;
		}
		
		public virtual void  setIncludeSubclasses(MdValue include_subclasses)
		{
			string v = include_subclasses.getText();
			if (MdUtils.isStringNotEmpty(v))
			{
				setIncludeSubclasses(v);
			}
			else
			{
				setIncludeSubclasses((string) null);
			}
		}

		public virtual void  setIncludeSubclasses(string include_subclasses)
		{
			XmlUtils.setAttribute(queryElement, "include-subclasses", include_subclasses);
		}
		
		public virtual string getOrder()
		{
			return queryElement.getAttributeValue("ordering");
		}
		
		public virtual void  setOrder(string ordering)
		{
			XmlUtils.setAttribute(queryElement, "ordering", ordering);
		}
		
		public virtual string getRange()
		{
			return queryElement.getAttributeValue("range");
		}
		
		public virtual void  setRange(string range)
		{
			XmlUtils.setAttribute(queryElement, "range", range);
		}
		
		//-------- element children
		public virtual string getFilter()
		{
			// Older files may hold the filter as an attribute; reading moves it into a child
			// "filter" element and blanks the attribute, so a getter call also mutates the
			// element. The attribute stays present but empty, and later calls skip an empty
			// attribute.
			string text = queryElement.getAttributeValue("filter");
			if (!string.IsNullOrEmpty(text))
			{
				setFilter(text);
				queryElement.setAttribute("filter", "");
			}
			return XmlUtils.getText(queryElement, "filter");
		}
		
		public virtual void  setFilter(string filter)
		{
			XmlUtils.setText(queryElement, "filter", filter);
		}
		
		//----- sql specific
		public virtual string getSql()
		{
            var text = queryElement.getAttributeValue("sql");
            if (text != null)
			{
				setSql(text);
                queryElement.removeAttribute("sql");
			}
			return XmlUtils.getText(queryElement, "sql");
		}
		
		public virtual void  setSql(string sql)
		{
			XmlUtils.setText(queryElement, "sql", sql);
		}
		
		/// <summary>
		/// Grouping, result class and unique are attributes of the "result" child, and getResult
		/// reads the same child's text.
		/// </summary>
		public virtual string getGrouping()
		{
			return XmlUtils.getAttribute(queryElement, "result", "grouping");
		}
		
		public virtual void  setGrouping(string grouping)
		{
			XmlUtils.setAttribute(queryElement, "result", "grouping", grouping);
		}
		
		public virtual string getResultClass()
		{
			return XmlUtils.getAttribute(queryElement, "result", "class");
		}
		
		public virtual void  setResultClass(string resultClass)
		{
			XmlUtils.setAttribute(queryElement, "result", "class", resultClass);
		}
		
		public virtual MdValue getUnique()
		{
			var uniqueValue = new MdValue(XmlUtils.getAttribute(queryElement, "result", "unique"));
			uniqueValue.setOnlyFromPickList(true);
			uniqueValue.setPickList(PickLists.BOOLEAN);
			return uniqueValue;
		}
		
		public virtual void  setUnique(MdValue unique)
		{
			string v = unique.getText();
			if (MdUtils.isStringNotEmpty(v))
			{
				setUnique(v);
			}
			else
			{
				setUnique((string) null);
			}
		}
		
		public virtual void  setUnique(string unique)
		{
			XmlUtils.setAttribute(queryElement, "result", "unique", unique);
		}
		
		public virtual string getResult()
		{
			return XmlUtils.getText(queryElement, "result");
		}
		
		public virtual void  setResult(string result)
		{
			XmlUtils.setText(queryElement, "result", result);
		}

		public virtual string getImports()
		{
			return XmlUtils.getAttribute(queryElement, "declare", "imports");
		}
		
		public virtual void  setImports(string imports)
		{
			XmlUtils.setAttribute(queryElement, "declare", "imports", imports);
		}
		
		/// <summary>
		/// Source string that InitParams tokenizes and redoParams overwrites.
		/// </summary>
		public virtual string getParameters()
		{
			return XmlUtils.getAttribute(queryElement, "declare", "parameters");
		}
		
				
		public virtual void  setParameters(string parameters)
		{
			XmlUtils.setAttribute(queryElement, "declare", "parameters", parameters);
		}
		
		public virtual string getVariables()
		{
			return XmlUtils.getAttribute(queryElement, "declare", "variables");
		}
		
		public virtual void  setVariables(string variables)
		{
			XmlUtils.setAttribute(queryElement, "declare", "variables", variables);
		}
		
		//-------- extensions
		
		public virtual MdValue getFetchGroup()
		{
			var fetchGroupValue = createMdValue(KEY_FETCH_GROUP);
			if (mdClass != null)
			{
				fetchGroupValue.setPickList(mdClass.getFetchGroupNameList());
			}
			return fetchGroupValue;
		}
		
		public virtual string getFetchGroupString()
		{
			return getStringValue(KEY_FETCH_GROUP);
		}
		
		public virtual void  setFetchGroup(MdValue v)
		{
			setStringValue(KEY_FETCH_GROUP, v);
		}
		
		public virtual void  setFetchGroup(string v)
		{
			setStringValue(KEY_FETCH_GROUP, v);
		}

		/// <summary>
		/// Integer value whose default text is "0".
		/// </summary>
		public virtual MdValue getMaxRows()
		{
			return createMdValueInt(KEY_MAX_ROWS);
		}
		
		/// <summary>
		/// Returns 0 when the extension is missing or blank; any other text goes to Int32.Parse,
		/// which throws on non-numeric input, unlike getInt used by load.
		/// </summary>
		public virtual int getMaxRowsInt()
		{
			return getIntValue(KEY_MAX_ROWS);
		}
		
		public virtual void  setMaxRows(MdValue v)
		{
			setStringValue(KEY_MAX_ROWS, v);
		}
		
		public virtual void  setMaxRows(int v)
		{
			setStringValueInt(KEY_MAX_ROWS, v);
		}
		
		public virtual MdValue getFetchSize()
		{
			return createMdValueInt(KEY_FETCH_SIZE);
		}
		
		public virtual int getFetchSizeInt()
		{
			return getIntValue(KEY_FETCH_SIZE);
		}

		public virtual void  setFetchSize(MdValue v)
		{
			setStringValue(KEY_FETCH_SIZE, v);
		}
		
		public virtual void  setFetchSize(int v)
		{
			setStringValueInt(KEY_FETCH_SIZE, v);
		}
		
		public virtual MdValue getBounded()
		{
			return createMdValueBoolean(KEY_BOUNDED);
		}
		
		/// <summary>
		/// True only for a case-insensitive "true"; a missing value gives false, matching the
		/// "false" default text.
		/// </summary>
		public virtual bool getBoundedBoolean()
		{
			return getBoolean(getStringValue(KEY_BOUNDED));
		}
		
		public virtual void  setBounded(MdValue v)
		{
			setStringValue(KEY_BOUNDED, v);
		}
		
		public virtual MdValue getOptimistic()
		{
			return createMdValueBoolean(KEY_OPTIMISTIC);
		}
		
		public virtual bool getOptimisticBoolean()
		{
			return getBoolean(getStringValue(KEY_OPTIMISTIC));
		}
		
		public virtual void  setOptimistic(MdValue v)
		{
			setStringValue(KEY_OPTIMISTIC, v);
		}

		public virtual MdValue getCountStarOnSize()
		{
			return createMdValueBoolean(KEY_COUNT_STAR_ON_SIZE);
		}
		
		public virtual bool getCountStarOnSizeBoolean()
		{
			return getBoolean(getStringValue(KEY_COUNT_STAR_ON_SIZE));
		}
		
		public virtual void  setCountStarOnSize(MdValue countStarOnSize)
		{
			setStringValue(KEY_COUNT_STAR_ON_SIZE, countStarOnSize);
		}
		
		public virtual MdValue getRandomAccess()
		{
			return createMdValueBoolean(KEY_RANDOM_ACCESS);
		}
		
		public virtual bool getRandomAccessBoolean()
		{
			return getBoolean(getStringValue(KEY_RANDOM_ACCESS));
		}
		
		public virtual void  setRandomAccess(MdValue randomAccess)
		{
			setStringValue(KEY_RANDOM_ACCESS, randomAccess);
		}
		
		private static bool EqualsIgnoreCase(System.String a, System.String b)
		{
			return StringComparer.OrdinalIgnoreCase.Equals(a, b);
		}

		private bool getBoolean(string name)
		{
			return name != null && EqualsIgnoreCase(name, "true");
		}
		
		/// <summary>
		/// Whitespace-only text counts as absent and gives null, while other text comes back
		/// untrimmed: "  " gives null and " 5 " gives " 5 ".
		/// </summary>
		private string getStringValue(int key)
		{
			var element = XmlUtils.findExtension(queryElement, key);
			if (element != null)
			{
				var text = element.getAttributeValue("value");
				if (text == null || text.Trim().Equals(""))
				{
					return null;
				}
				else
				{
					return text;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Int32.Parse accepts surrounding whitespace, so a stored " 5 " gives 5.
		/// </summary>
		private int getIntValue(int key)
		{
			var element = XmlUtils.findExtension(queryElement, key);
			if (element != null)
			{
				var text = element.getAttributeValue("value");
				if (text == null || text.Trim().Equals(""))
				{
					return 0;
				}
				else
				{
					return System.Int32.Parse(text);
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Empty text removes the extension, so empty and missing read back the same.
		/// Whitespace-only text is stored but read back as null by getStringValue.
		/// </summary>
		private void  setStringValue(int key, MdValue v)
		{
			string text = v.getText();
			if (text == null || text.Equals(""))
			{
				XmlUtils.removeExtensions(queryElement, key);
				return ;
			}
			var element = XmlUtils.findOrCreateExtension(queryElement, key);
			element.setAttribute("value", text);
		}
		
		private void  setStringValue(int key, string value)
		{
			if (value == null || value.Equals(""))
			{
                XmlUtils.removeExtensions(queryElement, key);
                return;
			}
			var element = XmlUtils.findOrCreateExtension(queryElement, key);
			element.setAttribute("value", value);
		}
		
		/// <summary>
		/// The decimal text is never empty, so this always writes: setMaxRows(0) keeps an extension
		/// holding "0", which reads back as 0.
		/// </summary>
		private void  setStringValueInt(int key, int v)
		{
			var text = v + "";
			if (text == null || text.Equals(""))
			{
				XmlUtils.removeExtensions(queryElement, key);
				return ;
			}
			var element = XmlUtils.findOrCreateExtension(queryElement, key);
			element.setAttribute("value", text);
		}
		
		private MdValue createMdValue(int key)
		{
			return new MdValue(getStringValue(key));
		}
		
		private MdValue createMdValueInt(int key)
		{
			var toReturn = new MdValueInt(getStringValue(key));
			toReturn.setDefText("0");
			return toReturn;
		}
		
		/// <summary>
		/// Boolean values are restricted to the pick list and show "false" by default, matching
		/// getBoolean's result for a missing value.
		/// </summary>
		private MdValue createMdValueBoolean(int key)
		{
			var toReturn = new MdValue(getStringValue(key));
			toReturn.setOnlyFromPickList(true);
			toReturn.setPickList(PickLists.BOOLEAN);
			toReturn.setDefText("false");
			return toReturn;
		}
		
		/// <summary>
		/// Calls getFilter, so building the string can move a filter attribute into a child
		/// element. The MdValue results are appended through their own ToString.
		/// </summary>
		public override System.String ToString()
		{
			getComment();
			StringBuilder buf = new StringBuilder();
			buf.Append("\nname = "); buf.Append(getName());
			buf.Append("\nlanguage = "); buf.Append(getLanguage());
			buf.Append("\nignore-cache = "); buf.Append(getIgnoreCache());
			buf.Append("\nfilter = "); buf.Append(getFilter());

			buf.Append("\nimports = "); buf.Append(getImports());
			buf.Append("\nparameters = "); buf.Append(getParameters()); 
			buf.Append("\nvariables = "); buf.Append(getVariables());
			buf.Append("\nordering = "); buf.Append(getOrder());

            buf.Append("\nresultClass = "); buf.Append(getResultClass());
            buf.Append("\ngrouping = "); buf.Append(getGrouping());
            buf.Append("\nunique = "); buf.Append(getUnique());
			
			return buf.ToString();
		}
		
		
		
		//------------- serialization methods -------------
		
		
		private System.String getChildText(Element e, System.String name)
		{
			e = e.getChild(name);
			if (e == null)
				return null;
			return e.getText();
		}
		
		/// <summary>
		/// Returns 0 for a missing child and for text that fails to parse: "abc" gives 0.
		/// </summary>
		private int getInt(Element e, System.String name)
		{
			string text = getChildText(e, name);
			if (text == null)
				return 0;
			try
			{
				return System.Int32.Parse(text);
			}
			catch (System.FormatException)
			{
				return 0;
			}
		}
		
		public virtual string getFilename()
		{
			return fileName;
		}
		
		public virtual void setFileName(System.String fileName)
		{
			this.fileName = fileName;
		}
		
		/// <summary>
		/// The "jdoql" branch copies child elements into this query's current element through the
		/// setters, and setCandidateClass needs a project. The "jdo" branch adopts the file's query
		/// element. Any other root name changes nothing except fileName.
		/// </summary>
		public virtual void  load(string filename)
		{
            fileName = filename;
            var builder = new DotNetBuilder {Factory = MdDOMFactory.getInstance()};
		    var doc = (MdDocument) builder.build(filename);
			var root = (MdElement) doc.getRootElement();
			if (root.getName().Equals("jdoql"))
			{
				setOrder(getChildText(root, "order"));
				setCandidateClass(getChildText(root, "class"));
				setImports(getChildText(root, "imports"));
				setFetchGroup(getChildText(root, "fetchgroup"));
				setFilter(getChildText(root, "filter"));
				setVariables(getChildText(root, "variables"));
				var text = getChildText(root, "maxrows");
				// maxrows and fetchsize are written only when present; unparseable text is stored
				// as 0.
				if (text != null)
				{
					setMaxRows(getInt(root, "maxrows"));
				}
				var value = getChildText(root, "fetchsize");
				if (value != null)
				{
					setFetchSize(getInt(root, "fetchsize"));
				}
                // The list is cleared even without a parameters element, but redoParams runs only
                // when one exists, so the element's declarations are then left as they were.
                paramList.Clear();
				var el = root.getChild("parameters");
				if (el != null)
				{
					var it = el.getChildren("param").GetEnumerator();
					while (it.MoveNext())
					{
						var paramEl = (Element) it.Current;
                        var pv = new ParamAndValue(this);
						pv.setDeclaration(paramEl.getText());
						// Only the first value child of each param is used.
						var it2 = paramEl.getChildren("value").GetEnumerator();
						if (it2.MoveNext())
						{
							pv.setValue(((Element) it2.Current).getText());
						}
						paramList.Add(pv);
					}
					redoParams();
				}
			}
			else if (root.getName().Equals("jdo"))
			{
				var namespaceElement = (MdElement) root.getChild("namespace");
                String packageName = namespaceElement.getAttributeValue("name");
                var classElement = (MdElement) namespaceElement.getChild("class");
                String classNameName = classElement.getAttributeValue("name");
                // For namespace "a.b" and class "C" this gives "a.b.C"; candidateClass is set to
                // it even when the project cannot resolve it, and mdClass then keeps its previous
                // value.
                var qualifiedClassName = packageName + "." + classNameName;
				var foundClass = project.findClass(qualifiedClassName);
				if (foundClass != null)
				{
					this.mdClass = foundClass;
				}
				var queryEl = (MdElement) classElement.getChild("query");
				if (queryEl != null)
				{
					// The element stays attached to the loaded document until createDocument
					// detaches it.
					queryElement = queryEl;
				}
				else
				{
					queryElement = new MdElement("query");
				}
				
				this.candidateClass = qualifiedClassName;
                InitParams();
			}
		}
		
		/// <summary>
		/// Overwrites fileName using the system default encoding.
		/// </summary>
		public virtual void save()
		{
		    var xmlOutputter = new XMLOutputter(XmlUtils.XML_FORMAT);
		    var file = new System.IO.FileInfo(fileName);
		    var writer = new System.IO.StreamWriter(file.FullName, false, Encoding.Default);
			xmlOutputter.output(createDocument(), writer);
			writer.Close();
		}
		
		/// <summary>
		/// Needs a resolved mdClass. Detaching first lets the element be added under the new class
		/// element; afterwards it belongs to the new document and no longer to its previous parent.
		/// </summary>
		private MdDocument createDocument()
		{
			var currentParent = (MdElement) queryElement.getParent();
			if (currentParent != null)
			{
				currentParent.removeContent(queryElement);
			}
			var jdoElement = new MdElement("jdo");
			var namespaceElement = new MdElement("namespace");
            namespaceElement.setAttribute("name", MdUtils.getPackage(mdClass.getQName()));
			jdoElement.addContent(namespaceElement);
			var classElement = new MdElement("class");
            classElement.setAttribute("name", MdUtils.getClass(mdClass.getQName()));
			namespaceElement.addContent(classElement);
			classElement.addContent(queryElement);
			return new MdDocument(jdoElement);
		}

		
		
		/// <summary>
		/// Ordinal comparison of names; an argument that is not an MdQuery makes the cast throw.
		/// </summary>
		public virtual int CompareTo(object o)
		{
			string a = getName();
			string b = ((MdQuery) o).getName();
			return StringComparer.Ordinal.Compare(a, b);
		}
		
// ReSharper disable InconsistentNaming
		private const string ICON_JDOQL = "JDOQL16.gif";
		private const string ICON_SQL = "SQL16.gif";

		/// <summary>
		/// Keys passed to the XmlUtils extension lookups. Parameter values use two of them: one
		/// outer extension and one inner entry per value.
		/// </summary>
		private const int KEY_FETCH_GROUP = 6;
		private const int KEY_RANDOM_ACCESS = 23;
		private const int KEY_COUNT_STAR_ON_SIZE = 24;
		private const int KEY_MAX_ROWS = 25;
		private const int KEY_FETCH_SIZE = 26;
		private const int KEY_BOUNDED = 27;
		private const int KEY_OPTIMISTIC = 29;
		private const int KEY_PARAMETERS_VALUE = 30;
		private const int KEY_PARAMETERS_VALUE_VALUE = 31;
// ReSharper restore InconsistentNaming
		
		public virtual System.String getTreeIcon()
		{
		    // isSql can rewrite the element, so choosing the icon can too.
		    return !this.isSql() ? ICON_JDOQL : ICON_SQL;
		}
		
		
		/// <summary>
		/// Backing store for nearly all of the query's settings; load can replace it with an
		/// element taken from a file.
		/// </summary>
		private MdElement queryElement;
		private string candidateClass;
		private MdProject project;
		private MdClass mdClass;
		
		/// <summary>
		/// The error flag and message are only stored here; nothing in this class sets or checks
		/// them.
		/// </summary>
		private bool error;
		private string errorMsg;
		private string fileName;
		private IList paramList = new ArrayList();
		
		public virtual bool hasErrors()
		{
			return error;
		}
		
		public virtual void  setErrors(bool error)
		{
			this.error = error;
		}
		
		public virtual void  setErrorMsg(string errorMsg)
		{
			this.errorMsg = errorMsg;
		}
		
		/// <summary>
		/// The message is returned through MdUtils.getErrorHtml, not as stored.
		/// </summary>
		public virtual string getErrorMsg()
		{
		    return MdUtils.getErrorHtml(errorMsg);
		}
		
		/// <summary>
		/// Equal when candidate class, resolved class and name all match, with null matching null;
		/// other element content is ignored.
		/// </summary>
		public override bool Equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			if (!(o is MdQuery))
			{
				return false;
			}
			
			var mdQuery = (MdQuery) o;
			
			if (candidateClass != null?!candidateClass.Equals(mdQuery.candidateClass):mdQuery.candidateClass != null)
			{
				return false;
			}
			if (mdClass != null?!mdClass.Equals(mdQuery.mdClass):mdQuery.mdClass != null)
			{
				return false;
			}
			string name = getName();
			string otherName = mdQuery.getName();
            if (name != null ? !name.Equals(otherName) : otherName != null)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Combines the same three values as Equals using multiplier 29, and all-null gives 0.
		/// </summary>
		public override int GetHashCode()
		{
			int result;
			result = (candidateClass != null?candidateClass.GetHashCode():0);
			result = 29 * result + (mdClass != null?mdClass.GetHashCode():0);
			string name = getName();
			result = 29 * result + (name != null?name.GetHashCode():0);
			return result;
		}
	}
}
