/*
 * Keeps, for one insert, update or delete operation, the link between a generated required stored
 * procedure and an existing procedure node that the user has chosen, along with a per-parameter
 * mapping between the two. The constructor builds the required procedure and a ProcedureMapper.
 * SetMappedProcedure picks a procedure by name and lets the mapper work out the mapping, and
 * SetParameterMapping adjusts single pairs. SaveToElement and LoadMapping round-trip the mapping
 * through an element, while GetElement writes a separate layout with column attributes. Merge
 * rebuilds everything after the model changes and reapplies the old choices by name, and
 * MappingChanged fires on procedure and parameter changes made through the setter or
 * SetParameterMapping.
 */
using System;
using System.Collections.Generic;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.Relational.metadata;
using TeldaTor.metadata;
using Telerik.OpenAccess.Sdk.Dom;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure
{
    public class ProcedureMapping
    {
        /// <summary>
        /// The mixed-case names are aliases with the same values as the upper-case ones, so either
        /// spelling matches the same switch cases and compares equal.
        /// </summary>
        public enum Operation { INSERT, UPDATE, DELETE, Insert = INSERT, Update = UPDATE, Delete = DELETE };

        #region static lables

        /// <summary>
        /// Attribute names for the "parameter" child elements that SaveToElement writes and
        /// LoadMapping reads; GetElement uses the MDStatics names instead.
        /// </summary>
        private const string DOM_REQUIRED = "required";
        private const string DOM_MAPPED = "mapped";

        /// <summary>
        /// Pseudo-entries that AvailableProcedureNames puts ahead of the real procedure names;
        /// SetMappedProcedure recognises CREATE_SP by exact string comparison.
        /// </summary>
        public const string USE_DYNAMIC_SQL = "<Use Dynamic SQL>";
        public const string CREATE_SP = "<Create Stored Procedure>";

        #endregion

        
        /// <summary>
        /// Source of the model (SQL driver, settings, procedure root node) and of the current
        /// action that GetElement and ModeString depend on.
        /// </summary>
        private TreeLevel2 treeLevel2;
        /// <summary>
        /// Rebuilt by each InitializeMapping call; its ParameterDefinitions and
        /// ParameterDefinitionsOld supply the keys of parameterMapping.
        /// </summary>
        private RelationalProcedure requiredProcedure;
        private bool createSP;
        /// <summary>
        /// When null and createSP is false, the operation falls back to dynamic SQL and neither
        /// SaveToElement nor GetElement writes anything.
        /// </summary>
        private ProcedureNode mappedProcedure;
        private ProcedureMapper mapper;
        private Operation operation;
        private StoredProcedureBuilder procedureBuilder;
        /// <summary>
        /// Backing delegate for MappingChanged, updated with compare-and-swap in the accessors
        /// below.
        /// </summary>
        private EventHandler mappingChanged;
        /// <summary>
        /// A mapped procedure that is missing from AvailableProcedures, kept so that its name still
        /// appears in AvailableProcedureNames; only Merge clears it.
        /// </summary>
        private ProcedureNode extraCandidate;

        /// <summary>
        /// Keys are compared with ParameterComparer rather than by reference, and Merge depends on
        /// this to find entries that were made for the parameters of a previous required procedure.
        /// </summary>
        private Dictionary<RelationalProcedureParameter, RelationalProcedureParameter> parameterMapping = new Dictionary<RelationalProcedureParameter, RelationalProcedureParameter>(new ParameterComparer(null));

        public ProcedureMapping(Operation operation, TreeLevel2 treeLevel2)
        {
            this.operation = operation;
            this.treeLevel2 = treeLevel2;
            // The builder has to exist before InitializeMapping runs, because InitializeMapping
            // asks it for the required procedure.
            this.procedureBuilder = new StoredProcedureBuilder(treeLevel2.Model.SqlDriver);
            InitializeMapping();
        }

        public event EventHandler MappingChanged
        {
            // Lock-free add: it combines the handler into the value it read and retries if another
            // thread swapped the delegate in the meantime, so concurrent subscriptions are not
            // lost.
            add
            {
                EventHandler current = this.mappingChanged;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)System.Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.mappingChanged, updated, expected);
                } while (current != expected);
            }
            // Mirrors add, retrying until Delegate.Remove is applied to the current delegate
            // without interference.
            remove
            {
                EventHandler current = this.mappingChanged;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.mappingChanged, updated, expected);
                } while (current != expected);
            }
        }

        public RelationalProcedure RequiredProcedure
        {
            get
            {
                return this.requiredProcedure;
            }
        }

        public ProcedureNode MappedProcedure
        {
            get
            {
                return this.mappedProcedure;
            }
            // Setting null also drops every parameter pair. Either way listeners are notified,
            // which differs from MapProcedure and Merge, since those assign the field directly.
            set
            {
                this.mappedProcedure = value;
                //// if there is no mapped procedure clear the mappings
                if (value == null)
                {
                    this.parameterMapping.Clear();
                }
                if (this.mappingChanged != null)
                {
                    this.mappingChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Clears the mapped procedure (which raises MappingChanged and empties parameterMapping),
        /// then rebuilds the required procedure, the CreateSP default and the mapper;
        /// extraCandidate is left as it is.
        /// </summary>
        internal void ResetMapping()
        {
            MappedProcedure = null;
            InitializeMapping();
        }

        /// <summary>
        /// Uses the mapper's candidate list when it reports one and otherwise copies all children
        /// of the model's procedure root; a new list is built on each access.
        /// </summary>
        private IList<ProcedureNode> AvailableProcedures
        {
            get
            {
                IList<ProcedureNode> additionalCandidates;
                if (!this.mapper.GetCandidateProcedures(out additionalCandidates))
                {
                    return new List<ProcedureNode>((IEnumerable<ProcedureNode>)this.treeLevel2.Model.ProcedureRootNode.children());
                }
                return additionalCandidates;
            }
        }



        /// <summary>
        /// Order: dynamic SQL, create stored procedure, any extra candidate, then the available
        /// procedures in the mapper's or the root's order.
        /// </summary>
        public IEnumerable<string> AvailableProcedureNames
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(USE_DYNAMIC_SQL);
                result.Add(CREATE_SP);
                if (this.extraCandidate != null)
                {
                    result.Add(this.extraCandidate.Name);
                }
                foreach (ProcedureNode candidate in this.AvailableProcedures)
                {
                    result.Add(candidate.Name);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the enum name of the operation unless the action is a link or map action.
        /// </summary>
        public string ModeString
        {
            get
            {
                string mode = this.operation.ToString();

                int action = treeLevel2.getAction();

                // ACTION_LINK and ACTION_MAP relabel the three operations as ADD, REMOVE and CLEAR. This
                // matches the element names GetElement uses when the action is not ACTION_CLASS.
                if (action == TreeLevel2.ACTION_LINK || action == TreeLevel2.ACTION_MAP)
                {
                    switch (this.operation)
                    {
                        case Operation.INSERT:
                            mode = "ADD";
                            break;
                        case Operation.UPDATE:
                            mode = "REMOVE";
                            break;
                        case Operation.DELETE:
                            mode = "CLEAR";
                            break;
                    }
                }
                return mode;
            }
        }

        public bool CreateSP
        {
            get
            {
                return createSP;
            }
            set
            {
                this.createSP = value;
            }
        }

        public Operation Mode
        {
            get
            {
                return this.operation;
            }
        }

        /// <summary>
        /// Chooses the builder call and the settings flag for the operation, so CreateSP starts at
        /// the model default each time, then builds a fresh mapper from the new required procedure
        /// and all procedures under the root.
        /// </summary>
        private void InitializeMapping()
        {
            switch (operation)
            {
                case Operation.INSERT:
                    this.requiredProcedure = procedureBuilder.GetInsertProcedure(this.treeLevel2);
                    this.CreateSP = this.treeLevel2.Model.Settings.createInsertSP;
                    break;
                case Operation.UPDATE:
                    this.requiredProcedure = procedureBuilder.GetUpdateProcedure(this.treeLevel2);
                    this.CreateSP = this.treeLevel2.Model.Settings.createUpdateSP;
                    break;
                case Operation.DELETE:
                    this.requiredProcedure = procedureBuilder.GetDeleteProcedure(this.treeLevel2);
                    this.CreateSP = this.treeLevel2.Model.Settings.createDeleteSP;
                    break;
            }
            mapper = new ProcedureMapper(requiredProcedure, operation, this.treeLevel2.Model.ProcedureRootNode.children() as IEnumerable<ProcedureNode>);
        }

        /// <summary>
        /// Adds or overwrites one pair and notifies listeners; a null mappedParameter records the
        /// required parameter as unmapped, which makes IsComplete false.
        /// </summary>
        public void SetParameterMapping(RelationalProcedureParameter parameter, RelationalProcedureParameter mappedParameter) 
        {
            parameterMapping[parameter] = mappedParameter;
            if (mappingChanged != null)
            {
                mappingChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gives null both for a parameter with no entry and for one explicitly mapped to null, so
        /// callers cannot tell these apart.
        /// </summary>
        public RelationalProcedureParameter GetMappedParameter(RelationalProcedureParameter requiredParameter)
        {
            RelationalProcedureParameter return_value = null;
            parameterMapping.TryGetValue(requiredParameter, out return_value);
            return return_value;
        }

        /// <summary>
        /// Writes nothing and returns null in the dynamic SQL case. The tag depends only on the
        /// operation, unlike GetElement. The create flag is written as "True" only when set, and
        /// bool.TryParse in LoadMapping reads that back case-insensitively.
        /// </summary>
        public Element SaveToElement(Element parent)
        {
            if (!this.CreateSP && this.MappedProcedure == null)
            {
                return null;
            }
            string tagName = null;
            switch (this.operation)
            {
                case Operation.INSERT:
                    tagName = MDStatics.DOM_INSERT;
                    break;
                case Operation.UPDATE:
                    tagName = MDStatics.DOM_UPDATE;
                    break;
                case Operation.DELETE:
                    tagName = MDStatics.DOM_DELETE;
                    break;
            }

            Element result = new Element(tagName);
            if (this.MappedProcedure != null)
            {
                result.setAttribute(MDStatics.DOM_NAME, this.MappedProcedure.Name);
            }
            if (this.CreateSP)
            {
                result.setAttribute(MDStatics.DOM_CREATE, true.ToString());
            }
            // The element is attached before its children are added; both refer to the same
            // object, so the children still appear under the parent.
            parent.addContent(result);

            foreach (KeyValuePair<RelationalProcedureParameter, RelationalProcedureParameter> pair in this.parameterMapping)
            {
                RelationalProcedureParameter requiredParameter = pair.Key;
                RelationalProcedureParameter mappedParameter = pair.Value;
                Element parameterElement = new Element("parameter");
                parameterElement.setAttribute(DOM_REQUIRED, requiredParameter.Name);
                // A null mapping is saved as an empty string, and LoadMapping turns an empty
                // mapped name back into null.
                string mapped = mappedParameter != null ? mappedParameter.Name : string.Empty;
                parameterElement.setAttribute(DOM_MAPPED, mapped);
                result.addContent(parameterElement);
            }
            return result;
        }

        /// <summary>
        /// A missing or unparsable create attribute leaves CreateSP false. Without a procedure name
        /// it returns after the create flag is applied, leaving any existing parameter pairs
        /// untouched.
        /// </summary>
        public void LoadMapping(Element element)
        {
            string procedureName = element.getAttributeValue(MDStatics.DOM_NAME);
            string createString = element.getAttributeValue(MDStatics.DOM_CREATE);

            bool create;
            bool.TryParse(createString, out create);
            this.CreateSP = create;

            if (this.CreateSP)
            {
                MappedProcedure = null;
            }

            if (string.IsNullOrEmpty(procedureName))
            {
                return;
            }
            
            // Assigning through the property raises MappingChanged; the parameter pairs set below
            // do not raise it.
            MappedProcedure = this.treeLevel2.Model.ProcedureRootNode[procedureName];
            if (MappedProcedure != null)
            {
                // Every required parameter, new and old, begins as a candidate for an explicit
                // null entry. For example, with @a and @b required and only @a in the element, @b
                // ends up mapped to null.
                List<RelationalProcedureParameter> possible = new List<RelationalProcedureParameter>(requiredProcedure.ParameterDefinitions);
                possible.AddRange(requiredProcedure.ParameterDefinitionsOld);
                foreach (Element parameterElement in element.getChildren("parameter"))
                {
                    string requiredName = parameterElement.getAttributeValue(DOM_REQUIRED);
                    if (string.IsNullOrEmpty(requiredName))
                    {
                        // Parameter elements without a required name, or naming a parameter the
                        // required procedure lacks, are skipped rather than failing the load.
                        continue;
                    }
                    RelationalProcedureParameter requiredParameter = requiredProcedure.FindParameter(requiredName);
                    if (requiredParameter == null)
                    {
                        continue;
                    }
                    string mappedName = parameterElement.getAttributeValue(DOM_MAPPED);
                    RelationalProcedureParameter mappedParameter = null;
                    if (!string.IsNullOrEmpty(mappedName))
                    {
                        mappedParameter = MappedProcedure.FindParameter(mappedName);
                    }
                    parameterMapping[requiredParameter] = mappedParameter;
                    // If the same required name appears twice, the later element wins and this
                    // second Remove has no effect.
                    possible.Remove(requiredParameter);
                }
                foreach (RelationalProcedureParameter requriedParameter in possible)
                {
                    parameterMapping[requriedParameter] = null;
                }
                // Keeps a loaded procedure that the mapper does not offer selectable by putting
                // its name into AvailableProcedureNames.
                if (!AvailableProcedures.Contains(this.mappedProcedure))
                {
                    extraCandidate = this.mappedProcedure;
                }
            }
        }

        /// <summary>
        /// Returns null in the dynamic SQL case. Otherwise it always writes the create attribute in
        /// lower case ("true" or "false"), and it writes parameters only when a procedure is
        /// mapped.
        /// </summary>
        public Element GetElement()
        {
            if (MappedProcedure == null && !this.CreateSP )
            {
                return null;
            }
            string elementName = null;
            int action = treeLevel2.getAction();
            switch (this.operation)
            {
                case Operation.INSERT:
                    // ACTION_CLASS uses the insert, update and delete element names. Any other action
                    // uses add, remove and clear.
                    elementName = action == TreeLevel2.ACTION_CLASS ? MDStatics.DOM_INSERT : MDStatics.DOM_ADD;
                    // INSERT maps to add, UPDATE to remove and DELETE to clear, matching the
                    // ModeString labels.
                    break;
                case Operation.UPDATE:
                    elementName = action == TreeLevel2.ACTION_CLASS ? MDStatics.DOM_UPDATE : MDStatics.DOM_REMOVE;
                    break;
                case Operation.DELETE:
                    elementName = action == TreeLevel2.ACTION_CLASS ? MDStatics.DOM_DELETE : MDStatics.DOM_CLEAR;
                    break;
            }
            Element operationElement = new Element(elementName);
            operationElement.setAttribute(MDStatics.DOM_CREATE, Convert.ToString(CreateSP).ToLower());
            if (this.MappedProcedure != null)
            {
                operationElement.setAttribute(MDStatics.DOM_NAME, this.MappedProcedure.Name);
                // Every required parameter gets an element, including unmapped ones, which then
                // carry no name attribute.
                foreach (RelationalProcedureParameter requiredParameter in this.requiredProcedure.ParameterDefinitions)
                {
                    Element parameterElement = new Element(MDStatics.DOM_PARAMETER);
                    RelationalProcedureParameter mappedParameter = GetMappedParameter(requiredParameter);
                    if (mappedParameter != null)
                    {
                        // Leading and trailing '@' are stripped, so "@Id" is written as "Id".
                        string trimmedName = mappedParameter.Name.Trim('@');
                        parameterElement.setAttribute(MDStatics.DOM_NAME, trimmedName);
                        if (requiredParameter.IsRowsAffectedParam)
                        {
                            // The rows-affected parameter is also named on the operation element,
                            // and the next check keeps it from getting a column attribute.
                            operationElement.setAttribute(MDStatics.DOM_ROWSAFFECTEDPARAM, trimmedName);
                        }
                    }
                    if (!requiredParameter.IsRowsAffectedParam)
                    {
                        parameterElement.setAttribute(MDStatics.DOM_COLUMN, requiredParameter.Name);
                    }
                    operationElement.addContent(parameterElement);
                }

                // Old-value parameters for optimistic concurrency are written only for ACTION_CLASS
                // and only for UPDATE.
                if (action != TreeLevel2.ACTION_CLASS)
                {
                    return operationElement;
                }

                // update mode with the original mapping for use with optimistic concurrency control
                if (this.operation == Operation.UPDATE)
                {
                    foreach (RelationalProcedureParameter requiredParameter in this.requiredProcedure.ParameterDefinitionsOld)
                    {
                        Element parameterElement = new Element(MDStatics.DOM_PARAMETER);
                        RelationalProcedureParameter mappedParameter = GetMappedParameter(requiredParameter);
                        if (mappedParameter != null)
                        {
                            parameterElement.setAttribute(MDStatics.DOM_NAME, mappedParameter.Name.Trim('@'));
                        }                        
                        // Old-value parameters take their column from ForColumn.name, whereas the
                        // current-value loop above uses the parameter's own Name.
                        parameterElement.setAttribute(MDStatics.DOM_COLUMN, requiredParameter.ForColumn.name);
                        // Flags the parameter for the concurrency check, telling it apart from the
                        // current-value entries with the same column.
                        parameterElement.setAttribute(MDStatics.DOM_CC, "true");
                        operationElement.addContent(parameterElement);
                    }

                }
            }
            return operationElement;
        }
                                    
        /// <summary>
        /// Rebuilds the mapping against the current model while keeping the user's choices by name.
        /// The name, flag and pairs are captured first because ResetMapping wipes all three.
        /// </summary>
        public void Merge()
        {
            extraCandidate = null;
            string procedureName = (this.MappedProcedure != null) ? this.MappedProcedure.Name : string.Empty;
            bool createStoredProcedure = this.createSP;
            // The copy keeps the same comparer, so parameters from the rebuilt required procedure
            // can still find their old entries.
            Dictionary<RelationalProcedureParameter, RelationalProcedureParameter> parameterMap =
                new Dictionary<RelationalProcedureParameter, RelationalProcedureParameter>(this.parameterMapping, this.parameterMapping.Comparer);

            //// Re-initializes the mapping
            ResetMapping();
            // ResetMapping reloads CreateSP from settings, so the user's previous choice is put
            // back here through the field.
            this.createSP = createStoredProcedure;

            if (string.IsNullOrEmpty(procedureName))
            {
                return;
            }

            ProcedureNode newProcedure = this.treeLevel2.Model.ProcedureRootNode[procedureName];

            // This case should not happen
            if (newProcedure == null)
            {
                return;
            }

            // Assigned directly so that the mapped procedure is restored without raising an extra
            // change notification.
            this.mappedProcedure = newProcedure;

            if (!this.AvailableProcedures.Contains(this.mappedProcedure))
            {
                extraCandidate = this.mappedProcedure;
            }

            // Each required parameter is matched again by the mapped parameter's name in the
            // refreshed procedure. If @p_name no longer exists, the pair becomes null and
            // IsComplete turns false; each call raises MappingChanged.
            foreach (RelationalProcedureParameter requiredParameter in this.requiredProcedure.ParameterDefinitions)
            {
                RelationalProcedureParameter mappedParameter = null;
                RelationalProcedureParameter newParameter = null;

                parameterMap.TryGetValue(requiredParameter, out mappedParameter);
                if (mappedParameter != null)
                {
                    newParameter = newProcedure.FindParameter(mappedParameter.Name);
                }

                SetParameterMapping(requiredParameter, newParameter);
            }

            foreach (RelationalProcedureParameter requiredParameter in this.requiredProcedure.ParameterDefinitionsOld)
            {
                RelationalProcedureParameter mappedParameter = null;
                RelationalProcedureParameter newParameter = null;

                parameterMap.TryGetValue(requiredParameter, out mappedParameter);
                if (mappedParameter != null)
                {
                    newParameter = newProcedure.FindParameter(mappedParameter.Name);
                }

                SetParameterMapping(requiredParameter, newParameter);
            }
        }

        public void SetMappedProcedure(string value)
        {
            // Picking the CREATE_SP entry sets the flag and clears the procedure; any other string
            // is looked up as a procedure name.
            this.CreateSP = (value != null && value.Equals(CREATE_SP));
            if (this.CreateSP)
            {
                value = null;
            }
            MappedProcedure = treeLevel2.Model.ProcedureRootNode[value];
            if (value != null)
            {
                // Only a real procedure name reaches the mapper, because the CREATE_SP case has
                // already cleared value.
                this.MapProcedure(this.mappedProcedure);
            }
        }

        /// <summary>
        /// Does nothing while a procedure is being generated. Otherwise it passes the live
        /// parameter dictionary to the mapper and stores the procedure it returns directly, without
        /// notifying listeners.
        /// </summary>
        internal void MapProcedure(ProcedureNode procedureToMap)
        {
            if (this.CreateSP)
                return;
         
            this.mappedProcedure = mapper.CalculateMapping(procedureToMap, this.parameterMapping);
        }

        /// <summary>
        /// This is the same condition under which SaveToElement and GetElement return null.
        /// </summary>
        internal bool IsDynamicSQL
        {
            get
            {
                return (this.mappedProcedure == null && !this.CreateSP);
            }
        }

        /// <summary>
        /// True when nothing is mapped. Otherwise it is false when any existing entry maps to null,
        /// and a required parameter with no entry at all does not count as missing.
        /// </summary>
        internal bool IsComplete 
        {
	        get 
	        {
                if (this.mappedProcedure != null)
                {
                    ICollection<RelationalProcedureParameter> values = this.parameterMapping.Values;
                    return !values.Contains(null);
                }
                return true;
	        }
        }        
    }
}
