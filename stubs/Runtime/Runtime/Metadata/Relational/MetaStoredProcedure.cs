// Stands in for the data-access runtime's relational metadata: stored procedures, their
// parameters and result sets, and the mappings of a type's CUD operations onto procedures.
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Relational
{
    public class MetaStoredProcedure : MetaSchemaItem
    {
        private readonly MetaItemCollection<MetaStoredProcedureParameter> parameters;
        private readonly List<MetaResultSet> resultSets = new List<MetaResultSet>();

        public MetaStoredProcedure()
        {
            this.parameters = MetaItemCollection<MetaStoredProcedureParameter>.OwnedBy(this, owner => ((MetaStoredProcedure)owner).Parameters);
            this.UseDefaultMapping = true;
        }

        public MetaStoredProcedure(string name, string schemaName, string fullName, bool shouldUpdateSchema, string description)
            : this()
        {
            this.Name = name;
            this.SchemaName = schemaName;
            this.FullName = fullName;
            this.ShouldUpdateSchema = shouldUpdateSchema;
            this.Description = description;
        }

        /// <summary>Setting it puts the given parameters, in their order, in place of the present ones.</summary>
        public MetaItemCollection<MetaStoredProcedureParameter> Parameters
        {
            get { return this.parameters; }
            set
            {
                List<MetaStoredProcedureParameter> given = new List<MetaStoredProcedureParameter>(value);
                this.parameters.Clear();
                given.ForEach(this.parameters.Add);
            }
        }

        public IList<MetaResultSet> ResultSets
        {
            get { return this.resultSets; }
        }

        private bool? hasMultipleResultSet;

        /// <summary>Whether the procedure returns several result sets: as set, else as its result sets show.</summary>
        public bool HasMultipleResultSet
        {
            get { return this.hasMultipleResultSet ?? this.resultSets.Count > 1; }
            set { this.hasMultipleResultSet = value; }
        }

        public bool IsFunction { get; set; }

        public bool IsDeterministic { get; set; }

        public string ReturnType { get; set; }
    }

    public class MetaStoredProcedureParameter : MetaItem
    {
        public MetaStoredProcedureParameter()
        {
        }

        public MetaStoredProcedureParameter(string name, ParameterMode mode, string sqlType)
        {
            this.Name = name;
            this.Mode = mode;
            this.SqlType = sqlType;
        }

        public MetaStoredProcedureParameter(string name, ParameterMode mode, int? adoType, string sqlType, int? length, int? scale, bool? isNullable, string description)
            : this(name, mode, sqlType)
        {
            this.AdoType = adoType;
            this.Length = length;
            this.Scale = scale;
            this.IsNullable = isNullable;
            this.Description = description;
        }

        /// <summary>The procedure the parameter belongs to; setting it moves the parameter into that procedure's Parameters.</summary>
        public MetaStoredProcedure DeclaringProcedure
        {
            get { return this.GetParent() as MetaStoredProcedure; }
            set
            {
                MetaStoredProcedure old = this.DeclaringProcedure;
                if (old == value)
                {
                    return;
                }
                if (old != null)
                {
                    old.Parameters.Remove(this);
                }
                if (value != null)
                {
                    value.Parameters.Add(this);
                }
            }
        }

        public ParameterMode Mode { get; set; }

        public string SqlType { get; set; }

        public int? AdoType { get; set; }

        public MetaPrimitiveType Type { get; set; }

        public int? Length { get; set; }

        public int? Scale { get; set; }

        public bool? IsNullable { get; set; }
    }

    public class MetaResultSetColumn : MetaItem
    {
        public string SqlType { get; set; }

        public bool? IsNullable { get; set; }

        public int? Length { get; set; }

        public int? Scale { get; set; }

        /// <summary>The CLR type the backend reads the column's values into.</summary>
        public System.Type BackendProposedClrType { get; set; }
    }

    public class MetaResultSet : MetaItem
    {
        private readonly List<MetaResultSetColumn> columns = new List<MetaResultSetColumn>();

        public IList<MetaResultSetColumn> Columns
        {
            get { return this.columns; }
        }
    }

    public class MetaParameterMapping
    {
        public MetaParameterMapping(string requiredParameter, string mappedParameter, ParameterMappingTarget mappingTarget)
        {
            this.RequiredParameter = requiredParameter;
            this.MappedParameter = mappedParameter;
            this.MappingTarget = mappingTarget;
        }

        public string RequiredParameter { get; set; }

        public string MappedParameter { get; set; }

        public ParameterMappingTarget MappingTarget { get; set; }

        /// <summary>The name of the parameter the procedure requires.</summary>
        public string Name { get { return this.RequiredParameter; } }
    }

    public class MetaStoredProcedureMapping
    {
        private readonly List<MetaParameterMapping> parameterDefinition = new List<MetaParameterMapping>();

        public MetaStoredProcedureMapping()
        {
        }

        public MetaStoredProcedureMapping(MetaStoredProcedure procedure)
        {
            this.Procedure = procedure;
        }

        public MetaStoredProcedure Procedure { get; set; }

        public bool UseDefaultMapping { get; set; }

        public IList<MetaParameterMapping> ParameterDefinition
        {
            get { return this.parameterDefinition; }
        }
    }

    public class MetaAssociationPart
    {
        public MetaAssociationPart(AssociationPartType partType, MetaColumn foreignKeyColumn, MetaColumn identityColumn)
        {
            this.AssociationPartType = partType;
            this.ForeignKeyColumn = foreignKeyColumn;
            this.IdentityColumn = identityColumn;
        }

        public AssociationPartType AssociationPartType { get; set; }

        public MetaColumn ForeignKeyColumn { get; set; }

        public MetaColumn IdentityColumn { get; set; }

        public MetaPrimitiveMember ForeignKeyMember { get; set; }

        public MetaPrimitiveMember IdentityMember { get; set; }
    }
}
