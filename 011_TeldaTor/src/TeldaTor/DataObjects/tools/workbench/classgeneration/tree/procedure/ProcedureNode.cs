/*
 * Wraps one relational stored procedure as a leaf in the class-generation tree and turns it into a
 * generated data-access method. The node derives a method name and writes its procedure and
 * parameter metadata to an XML element, which it can also read back. GetCode fills a template
 * variable map from helpers that build the parameter declarations, the SQL call text, the typed
 * SQL parameter list and the out-parameter assignments, and the Result value picks the projection
 * template or the typed-result template. GetCode rebuilds the per-assembly parameter record that
 * ObtainReqdAssemblyReferences copies out, so that record reflects the last GetCode call. Method
 * names are kept distinct among the siblings under the model's procedure root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.metadata;
using TeldaTor.Relational.metadata;
using TeldaTor.Relational.SqlGen.drivers;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Template;
using Telerik.OpenAccess.Sdk.Tree;
using System.ComponentModel;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure {
	/// <summary>
	/// Tree node representing a single stored procedure.
	/// </summary>
	public class ProcedureNode : TreeNode {
		#region Constant

		private const string TEMPLATE_DIR = "templates";
		private const string TEMPLATE_FILE = "storedprocedure.vm"; // procedure with projection as result
		private const string TYPE_TEMPLATE_FILE = "storedProcedureType.vm"; // procedure with result type

		/// <summary>
		/// Sentinel Result value meaning untyped object[] rows; SaveToElement omits the result
		/// attribute for it, and Merge falls back to it when a mapped class no longer exists.
		/// </summary>
		public const string RESULT_PROJECTION = "object[]";

		#endregion

		#region Private Member

		private string methodName;

		private RelationalProcedure procedure;
	    private TreeGenModel model = null;
		
		/// <summary>
		/// Only read back through Generate; ProcedureRootNode.GenerateCount counts the nodes where
		/// it is true.
		/// </summary>
		private bool generate = false; // is method generation required?

		/// <summary>
		/// This is to hold the parameters grouped by type name so that during type generation
		/// this can be looked up quickly
		/// </summary>
		private Dictionary<string, IList<RelationalProcedureParameter>> typeParamListMap = null;

        #endregion

		#region Properties

        /// <summary>
        /// Hidden from property grids by Browsable(false); it is null on a node made with the
        /// model-only constructor until LoadFromElement runs.
        /// </summary>
        [Browsable(false)]
		public RelationalProcedure Procedure {
			get {
				return procedure;
			}
		}
			  
		/// <summary>
		/// Returns always true - ProcedureNodes are leaves
		/// </summary>
		/// <returns> true if the TreeNode is a leaf. </returns>
		public bool isLeaf() {
			return true;
		}

		public bool getAllowsChildren() {
			return false;
		}

		/// <summary>
		/// Returns always 0 - ProcedureNodes do not have children
		/// </summary>
		/// <returns></returns>
		public int getChildCount() {
			return 0;
		}

		/// <summary>
		/// Returns always -1 - this is only to fulfill the TreeNode interface
		/// </summary>
		/// <param name="child"></param>
		/// <returns></returns>
		public int getIndex(TreeNode child) {
			return -1;
		}

		/// <summary>
		/// Returns always null - this is only to fulfill the TreeNode interface
		/// </summary>
		/// <param name="childIndex"></param>
		/// <returns></returns>
		public TreeNode getChildAt(int childIndex) {
			return null;
		}

		/// <summary>
		/// Returns always null - ProcedureNodes do not have children
		/// </summary>
		/// <returns>The children.</returns>
		public System.Collections.ICollection children() {
			return null;
		}

        /// <summary>
        /// Starts as the projection sentinel; a class full name stored here switches GetCode to the
        /// typed-result template.
        /// </summary>
        private string result = RESULT_PROJECTION;

        /// <summary>
        /// Maps an assembly's simple name to the fixed-up names of parameters whose type comes from
        /// that assembly; GetParamDecl fills it and GetCode empties it first.
        /// </summary>
        private Dictionary<String, List<String>> reqdAssemblyRefs = new Dictionary<string, List<string>>();
        #endregion

		#region Constructors

        /// <summary>
        /// Only to be used for deserializing from xml
        /// </summary>
        /// <param name="model"></param>
        public ProcedureNode(TreeGenModel model) {
            // The procedure stays null here, and Name, GetCode and ToString all dereference it, so
            // LoadFromElement must run before the node is used.
            this.model = model;
        }

		/// <summary>
		/// Create a new ProcedureNode for the given procedure
		/// </summary>
		public ProcedureNode(RelationalProcedure procedure, TreeGenModel model) {
			this.procedure = procedure;
	        this.model = model;
            string name = WorkbenchUtils.camel(this.procedure.getPlainName());

            // The setter ignores empty names and rejects one already used by a sibling, so
            // MethodName can still be null after this line.
            MethodName = name;
            // On such a rejection the camel-cased schema name is prefixed as a second try; if that
            // also collides, or there is no schema, the name stays null and GetCode will return
            // null.
            if (MethodName == null && !String.IsNullOrEmpty(this.procedure.getSchemaName()))  {
                MethodName = WorkbenchUtils.camel(this.procedure.getSchemaName()) + name;
            }
		}
		#endregion
		
		#region Public Methods
		public string Name {
			get {
				// The canonical name is the key ProcedureRootNode indexes its nodes by, and the
				// name attribute written to XML.
				return this.procedure.getCanonicName();
			}
		}

		public bool Generate {
			get {
				return generate;
			}
			set {
				this.generate = value;
			}
		}

		public string MethodName {
			get {
				return methodName;
			}

			set {
				// Null, empty or whitespace-only names are ignored and the current name is kept.
				if (string.IsNullOrEmpty(value) || value.Trim().Equals(String.Empty)) {
					return;
				}

				// The new name is assigned before the check because IsSignaturePresent reads
				// MethodName through MethodSignature; on a clash the old value, possibly null, is
				// put back.
				string previousName = this.methodName;
                this.methodName = value;

                if (this.IsSignaturePresent()) {
                    this.methodName = previousName;
                }
			}
		}

		public string Result {
			get {
				return result;
			}

			set {
				result = value;
			}
		}

		/// <summary>
		/// Rebuilt on every read: the projection sentinel followed by the full name of every class
		/// under the model's table root. Merge uses it to drop a Result whose class is gone.
		/// </summary>
		public IList ValidResults {
		    get {
                ArrayList validTypes = new ArrayList();
                validTypes.Add(RESULT_PROJECTION);
                foreach (GenClass classStat in this.model.getTableRootNode().getAllClasses()) {
                    validTypes.Add(classStat.getFullName());
                }
                return validTypes;
			}
		}

        public ProcedureNode Self {
            get { return this; }
        }

		#endregion
				
		#region Serialization Code
		public void SaveToElement(Element parent) {
			Element e = new Element("procedure");
			parent.addContent(e);  
			e.setAttribute("name", this.procedure.getCanonicName());
			if (!String.IsNullOrEmpty(MethodName)) {
				e.setAttribute("method", MethodName);
			}

		    // The default projection is not written, so a missing result attribute on load means
		    // projection.
		    if (!Result.Equals(RESULT_PROJECTION)) {
		        e.setAttribute("result", Result);
		    }

		    foreach (RelationalProcedureParameter parm in this.procedure.ParameterDefinitions) {
		        Element param = new Element("parameter");
		        e.addContent(param);
		        param.setAttribute("name", parm.Name);
		        param.setAttribute("mode", parm.ModeString);
		        param.setAttribute("adoType", Convert.ToString(parm.jdbcType));
                param.setAttribute("sqlType", parm.sqlType);

                // For a backing UDT only one of the two attributes is written: the
                // assembly-qualified name for assembly types, otherwise the base SQL type.
                if (parm.BackingUDT != null) {
                    if (parm.BackingUDT.IsAssemblyType) {
                        param.setAttribute("assemblyQualifiedName", parm.BackingUDT.AssemblyQualifiedName);
                    } else {
                        param.setAttribute("baseSqlType", parm.BackingUDT.BaseSqlType);
                    }
                }

                param.setAttribute("length", Convert.ToString(parm.length));
                param.setAttribute("scale", Convert.ToString(parm.scale));
                param.setAttribute("isNull", Convert.ToString(parm.IsNullable));
		    }
		}

        /// <summary>
        /// Rebuilds parameters from the parameter child elements written by SaveToElement. A
        /// missing adoType gives 0, a missing scale or length gives -1 and a missing isNull gives
        /// false; a present but malformed value makes Int32.Parse or bool.Parse throw.
        /// </summary>
        private List<RelationalProcedureParameter> getParams(Element parent) {
            List<RelationalProcedureParameter> paramList = new List<RelationalProcedureParameter>();
            foreach (Element param in parent.getChildren("parameter")) {
                string paramName = param.getAttributeValue("name");
                int paramMode = RelationalProcedureParameter.MapMode(param.getAttributeValue("mode"));
                string attr = param.getAttributeValue("adoType");
                int adoType = 0;
                if (!String.IsNullOrEmpty(attr)) {
                    adoType = Int32.Parse(attr);
                }

                string typeName = param.getAttributeValue("sqlType");
                
                string scaleStr = param.getAttributeValue("scale");
                int scale = -1;
                if (scaleStr != null) {
                    scale = Int32.Parse(scaleStr);
                }

                string lenStr = param.getAttributeValue("length");
                int length = -1;
                if (lenStr != null) {
                    length = Int32.Parse(lenStr);
                }

                bool isNullable = false;
                attr = param.getAttributeValue("isNull");
                if (!String.IsNullOrEmpty(attr)) {
                    isNullable = bool.Parse(attr);
                }

            	RelationalProcedureParameter procedureParameter = new RelationalProcedureParameter(paramName, paramMode, typeName, scale, adoType, null, length, 0, null, isNullable);
                // The raw element is handed to model.GetBackingUDT together with the new
                // parameter, so the UDT attributes written on save are available there.
                procedureParameter.BackingUDT = model.GetBackingUDT(param, procedureParameter); 
				paramList.Add(procedureParameter);
            }

            return paramList;
        }

		public void LoadFromElement(Element procElement) {
			string name = procElement.getAttributeValue("name");
			// Requires model to be set, since model.SqlDriver is read here.
			procedure = new RelationalProcedure(name, null, model.SqlDriver, false);
            procedure.setParameterDefs(getParams(procElement), null);

			string methodName = procElement.getAttributeValue("method");			    
            // Without a method attribute the camel-cased plain name is used; the setter can still
            // reject it as a duplicate of a sibling that was loaded earlier.
            MethodName = String.IsNullOrEmpty(methodName) ? WorkbenchUtils.camel(procedure.getPlainName()) : methodName;

		    string mappedResult = procElement.getAttributeValue("result");
		    // Result is only overwritten when the attribute is present, so otherwise the
		    // projection default stays.
		    if (!String.IsNullOrEmpty(mappedResult)) {
		        Result = mappedResult;
		    }
		}   

		public string GetCode() {
			string sCode = null; //The generated code

		    try {
		        // A node without a method name produces no code.
		        if (String.IsNullOrEmpty(MethodName)) {
					return null;
		        }

		        // Clear the required namespaces
                reqdAssemblyRefs.Clear();

		        IDictionary varParams = new Hashtable();
                
                string paramNames;
                string templateFile = ProcedureNode.TEMPLATE_FILE;

                varParams["methodName"] = this.MethodName;
                // GetParamDecls adds to reqdAssemblyRefs on every call, which is why that record
                // is cleared above; it also sets paramNames, so it must run before the paramNames
                // entry is stored.
                varParams["paramDecls"] = this.GetParamDecls(out paramNames);
		        varParams["sqlExpression"] = this.GetSqlExpression();
		        varParams["paramNames"] = paramNames;
                varParams["sqlParams"] = this.GetSqlParams();

                varParams["outParams"] = this.GetOutParams();

		        // A class name in Result switches to the type template and passes that name to it
		        // as "type".
		        if (!Result.Equals(RESULT_PROJECTION)) {
                    templateFile = ProcedureNode.TYPE_TEMPLATE_FILE;
                    varParams["type"] = Result;
		        }

		        string templatedir = this.model.getTemplateDir() + ProcedureNode.TEMPLATE_DIR;
		        // The file path is the model's template dir + "templates" + a backslash + the file
		        // name; the same directory is passed as the template root.
		        sCode = TemplateUtils.templateMergeUsingFile(templatedir + '\\' + templateFile, templatedir, varParams);
		    }
		    catch (Exception e) {
                // Failures are written to standard error and then rethrown unchanged.
                SupportClass.WriteStackTrace(e, Console.Error);
		        throw;
		    }
		    return sCode;
		}

	    private IList GetOutParams() {
            IList res = new ArrayList(procedure.ParameterDefinitions.Length);

            for (int i = 0; i < procedure.ParameterDefinitions.Length; i++) {
                // if it is an in/out or output parameter then at runtime it can be fetched from OUTParameter
                if (procedure.ParameterDefinitions[i].mode == RelationalProcedureParameter.INOUT ||
                    procedure.ParameterDefinitions[i].mode == RelationalProcedureParameter.OUT) {
                    string origParamName = procedure.ParameterDefinitions[i].Name;
                    if (!String.IsNullOrEmpty(this.model.SqlDriver.ParameterPrefix) 
                        && origParamName.StartsWith(this.model.SqlDriver.ParameterPrefix)) {
                        // Replace removes every occurrence of the prefix in the name, not only the
                        // leading one.
                        origParamName = origParamName.Replace(this.model.SqlDriver.ParameterPrefix, String.Empty);
                    }
                    GenType type = this.model.TypeResolver.GetDefaultType(procedure.ParameterDefinitions[i]);
                    string paramName = WorkbenchUtils.fixFieldName(procedure.ParameterDefinitions[i].Name, false);
                    // Any language other than "cs" gets the VB form, which uses CType and rewrites
                    // array brackets "[]" as "()".
                    if (model.getLanguage().Equals("cs"))
                        res.Add(paramName + "= res.OutParameter[\"" + origParamName + "\"] as " + type.getName());
                    else 
                        res.Add(paramName + "=CType(res.OutParameter(\"" + origParamName + "\"), " + type.getName().Replace("[]", "()") + ")");
                }
            }

            return res;
	    }

		/// <summary>
		/// Returns the comma separated list of the SQL parameter types and names, 
		/// with in/out and output parameters prefixed by "OUT.".
		/// </summary>
	    private string GetSqlParams() {
            StringBuilder paramDecls = new StringBuilder();
            
            for (int i = 0; i < procedure.ParameterDefinitions.Length; i++) {
                
                RelationalProcedureParameter parm = procedure.ParameterDefinitions[i];
                string out_ = parm.mode == RelationalProcedureParameter.INOUT || parm.mode == RelationalProcedureParameter.OUT ? "OUT." : string.Empty;
                string origParamName = parm.Name;
		        if (!String.IsNullOrEmpty(this.model.SqlDriver.ParameterPrefix) 
                    && origParamName.StartsWith(this.model.SqlDriver.ParameterPrefix)) {
		            origParamName = origParamName.Replace(this.model.SqlDriver.ParameterPrefix, String.Empty);
		        }

                // Each entry is an optional "OUT.", the RelationalTypes name of the ADO type, a
                // space, the unprefixed name and a comma. The trailing comma is trimmed below, and
                // no parameters give an empty string.
                paramDecls.Append(out_).Append(RelationalTypes.toString(parm.jdbcType)).Append(' ').Append(origParamName).Append(',');
            }

            string retVal = paramDecls.ToString();
            return retVal.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Builds the call text: the corrected procedure name followed by one "?" placeholder per
        /// parameter. For example, three parameters give NAME + " ?,?,?", and zero parameters give
        /// the name alone with no trailing space.
        /// </summary>
        private string GetSqlExpression() {
            
            int paramCount = procedure.ParameterDefinitions.Length;

            string sqlExpr = procedure.correctName();
            // The escape matches the target language's string literal: \" in C#, "" in VB.
            string quote = model.getLanguage().Equals("cs") ? "\\\"" : "\"\"";
		    // Quotes are escaped only when the driver delimits identifiers with double quotes,
		    // since only then can the name contain them.
		    if (model.SqlDriver.useDelimiter && model.SqlDriver.lDelim.Equals('"')) {
				//Escape double quotes
				sqlExpr = sqlExpr.Replace('"'.ToString(), quote);
		    }
            
            sqlExpr = sqlExpr + (paramCount > 0 ? " " : "");
            for (int j = 0; j < paramCount; j++) {
                sqlExpr = sqlExpr + "?,";
            }

            return sqlExpr.TrimEnd(new char[] { ',' });
        }

	    /// <summary>
	    /// Returns the method parameter declarations, each preceded by a comma (e.g. ",A a,B b"),
	    /// or an empty string when there are no parameters. paramNames receives the same fixed-up
	    /// names joined without a leading comma ("a,b").
	    /// </summary>
	    private string GetParamDecls(out string paramNames) {
            paramNames = "";

            StringBuilder res = new StringBuilder();
            for (int i = 0; i < procedure.ParameterDefinitions.Length; i++) {
                RelationalProcedureParameter param = procedure.ParameterDefinitions[i];

                GenType type = model.TypeResolver.GetDefaultType(param);
                // When the resolver only yields object, the parameter's own CLR type is used if it
                // has one.
                if (type.getFullName().Equals(typeof(object).FullName)) {
                    Type clrType = param.ClrType;
                    if (clrType != null) {
                        type = new GenDefaultType(clrType);
                    }
                }
		        string paramName = param.Name;
		        // GetParamDecl fixes paramName through ref, so paramNames collects the same names
		        // the declarations use.
		        string parm = GetParamDecl(type, ref paramName);

				if (procedure.ParameterDefinitions[i].mode == RelationalProcedureParameter.INOUT
					|| procedure.ParameterDefinitions[i].mode == RelationalProcedureParameter.OUT) {
	                // INOUT and OUT parameters become ref in C# and ByRef in VB.
	                if (model.getLanguage().Equals("cs")) {
	                    parm = "ref " + parm;
	                }
	                else {
	                    parm = parm.Replace("ByVal", "ByRef");
	                }
		        }

                res.Append(',').Append(parm);

		        paramNames += paramName;
                if (i < procedure.ParameterDefinitions.Length - 1) {
                    paramNames = paramNames + ',';
                }
            }

            return res.ToString();
        }

		/// <summary>
		/// Returns a String representing a parameter declaration in the target language
		/// for the given type. The parameter name is fixed up and returned by reference.
		/// </summary>
		private string GetParamDecl(GenType type, ref string paramName) {
			string retVal = null;
			paramName = WorkbenchUtils.fixFieldName(paramName, false);
			IDictionary dict = new Hashtable();
			type.putParams(dict);
			// The type fills isNullable, isArrayType and fieldType; nullable defaults to true when
			// the type does not supply it, and array defaults to false.
			bool isNullable = dict["isNullable"] != null ? (bool) dict["isNullable"] : true;
			bool isArrayType = dict["isArrayType"] != null ? (bool) dict["isArrayType"] : false;
			string typeString = dict["fieldType"] as string;
			IList importStrs = type.getImportStr();
			// A non-empty first import string replaces fieldType as the type text.
			if (importStrs != null && importStrs.Count > 0) {
				string importStr = importStrs[0] as string;
				if (!String.IsNullOrEmpty(importStr)) {
					typeString = importStr;
				}
			}
			// C# form is TYPE, then "?" when nullable, then "[]" when an array, then the name,
			// e.g. "T?[] items". VB form is "ByVal items As Nullable(Of T())" for the same flags.
			// Any other language leaves retVal null.
			if (model.getLanguage().Equals("cs")) {
				retVal = typeString;
				if (isNullable) {
					retVal += '?';
				}
                if (isArrayType) {
                    retVal += "[]";
                }
                retVal += ' ' + paramName;
			}
			else if (model.getLanguage().Equals("vb")) {
				retVal = "ByVal " + paramName + " As ";
				if (isNullable) {
					retVal += "Nullable(Of ";
				}

                retVal += typeString;

                if (isArrayType) {
                    retVal += "()";
                }

                if (isNullable) {
					retVal += ")";
				}
			}

		    // Types from a named assembly record the parameter name under the assembly's simple
		    // name; without the clear in GetCode, repeated calls would add it again.
		    if (type.AssemblyName != null)
		    {
                // Add into the required namespaces
                List<String> paramNames = null;
                if (!reqdAssemblyRefs.TryGetValue(type.AssemblyName.Name, out paramNames))
                {
                    paramNames = new List<string>();
                    reqdAssemblyRefs[type.AssemblyName.Name] = paramNames;
                }

                paramNames.Add(paramName);
		    }
            return retVal;
		}

		/// <summary>
		/// Produces "PROCEDURE " and the schema-qualified name on one line, then one tab-indented
		/// line per parameter with its name and SQL type, joined by a comma and newline.
		/// </summary>
		public override string ToString() {
			string newLine = Environment.NewLine;

		    string fullName = String.IsNullOrEmpty(procedure.getSchemaName())
		                          ? procedure.getPlainName()
		                          : procedure.getSchemaName() + '.' + procedure.getPlainName();

            string retVal = "PROCEDURE " + fullName + newLine;
            StringBuilder temp = new StringBuilder();
            for (int i = 0; i < procedure.ParameterDefinitions.Length; i++) {
                RelationalProcedureParameter parm = procedure.ParameterDefinitions[i];
                
                temp.Append('\t');
                temp.Append(parm.Name).Append(' ');
                temp.Append(parm.sqlType);
                // Size appears only for a positive length, and scale only when it is also
                // positive: length 10 and scale 2 give "(10,2)", while length 10 and scale 0 give
                // "(10)".
                if (parm.length > 0) {
                    temp.Append('(');
                    temp.Append(parm.length);
                    if (parm.scale > 0) {
                        temp.Append(',');
                        temp.Append(parm.scale);
                    }
					temp.Append(')');
                }
                if (i < procedure.ParameterDefinitions.Length - 1) {
                    temp.Append(',').Append(newLine);
                }
            }

            return retVal += temp.ToString();
        }

        /// <summary>
        /// Holds only the method name, so two nodes clash exactly when their method names are equal
        /// under ordinal string equality.
        /// </summary>
        private ArrayList MethodSignature {
            get {
                ArrayList signature = new ArrayList();

                // The method name
                signature.Add(MethodName);              

                return signature;
            }
        }

	    #endregion

		#region Private Members
        /// <summary>
        /// Gets the tree gen model currently in use
        /// </summary>
        public TreeGenModel Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// Retrieves the map containing all the parameters that use a specific named UDT (Hence the sqlType of the parameter will be that of the UDT).
        /// </summary>
        internal Dictionary<string, IList<RelationalProcedureParameter>> TypeParamListMap {
            // Built lazily on first read; Merge sets the field back to null so the map is rebuilt
            // for the new parameter set.
            get {
                if (typeParamListMap == null) {
                    this.CalculateParameterTypeMap();
                }

                return typeParamListMap;
            }
        }

        /// <summary>
        /// Compares this node's signature element by element with every other node under the
        /// model's procedure root, skipping this node by reference, and stops at the first full
        /// match. A node not yet added to the root is compared with all of the current nodes.
        /// </summary>
        private bool IsSignaturePresent() {
            bool retVal = false;
            ArrayList signature = this.MethodSignature;

            foreach (ProcedureNode procNode in this.model.ProcedureRootNode.children()) {
                if (procNode != this) {
                    ArrayList otherSign = procNode.MethodSignature;
                    if (signature.Count == otherSign.Count) {
                        int index = 0;
                        bool result = true;

                        while (result && index < signature.Count) {
                            result = signature[index].Equals(otherSign[index]);
                            index++;
                        }

                        if (result) {
                            retVal = true;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        public RelationalProcedureParameter FindParameter(string name) {
            return this.procedure.FindParameter(name);
        }

        /// <summary>
        /// Takes the procedure metadata from newProcedure but keeps this node's method name,
        /// Generate flag and Result, unless that Result's class is no longer valid. Any exception
        /// turns the returned item's action into MERGE_ERROR instead of propagating.
        /// </summary>
        public MergeItem Merge(ProcedureNode procedureCopy, ProcedureNode newProcedure) {
            MergeItem mergeItem = new MergeProcedure(MergeItem.UPDATED, procedureCopy, this);

            try {
                if (!ValidResults.Contains(this.Result))
                    this.result = ProcedureNode.RESULT_PROJECTION;
                
                this.procedure = newProcedure.Procedure;
                // The cached grouping was built from the old parameters, so it is dropped here.
                this.typeParamListMap = null;
            }
            catch (Exception) {
                mergeItem.setAction(MergeItem.MERGE_ERROR);
            }

            return mergeItem;
        }

        /// <summary>
        /// Method that creates a map between the parameter type names and the list of parameters that use the type.
        /// This is then used by the type generation part to create the types once for all parameters that use them. 
        /// </summary>
	    private void CalculateParameterTypeMap() {
            // Groups parameters by sqlType: for example, two parameters of sqlType U and one of V
            // give U → [p1, p2] and V → [p3]. The Contains check keeps a parameter from appearing
            // twice in its list.
            typeParamListMap = new Dictionary<string, IList<RelationalProcedureParameter>>(procedure.ParameterDefinitions.Length);
            foreach (RelationalProcedureParameter param in procedure.ParameterDefinitions) {
                IList<RelationalProcedureParameter> paramList;
                typeParamListMap.TryGetValue(param.sqlType, out paramList);
                if (paramList == null) {
                    paramList = new List<RelationalProcedureParameter>();
                }
                if (!paramList.Contains(param)) {
                    paramList.Add(param);
                }

                typeParamListMap[param.sqlType] = paramList;
            }
	    }

        /// <summary>
        /// Adds the referenced assemblies from this procedure node into the reqdAssmeblyRef collection if it is non-null or provides 
        /// a new collection for you if the given collection is null. This collection could be used later on to call ObtainReqdAssemblyReferences
        /// and update the default reqdAssemblyRef collection.
        /// </summary>
        /// <param name="reqdAssemblyRefs">A non-null collection or a null to indicate that we want to obtain the assembly refs.</param>
        public void ObtainReqdAssemblyReferences(Dictionary<String, List<String>> reqdAssemblyRefs, bool getFullName) {
            if (reqdAssemblyRefs == null) {
                reqdAssemblyRefs = new Dictionary<string, List<string>>();
            }
            List<String> reqdParamNames = null;

            // Each assembly key missing from the target gets this node's own list object, so both
            // then share that list; for keys already present, this node's names are appended.
            foreach (string assemblyName in this.reqdAssemblyRefs.Keys) {
                reqdParamNames = null;
                if (!reqdAssemblyRefs.TryGetValue(assemblyName, out reqdParamNames)) {
                    reqdAssemblyRefs[assemblyName] = this.reqdAssemblyRefs[assemblyName];
                } else {
                    reqdParamNames.AddRange(this.reqdAssemblyRefs[assemblyName]);
                }
            }
        }
		#endregion
	}
}
