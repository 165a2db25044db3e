using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The naming rules page of one kind of name (classes, fields, properties): the shared prefix,
    /// suffix and pluralization rules, and whether the schema name is put before the name. Pages
    /// whose names never take the schema name switch that option off.
    /// </summary>
    public class NamingRulesViewModel : NamingRulesViewModelBase<INamingRulesView>
    {
        private bool schemaNameAsPrefix;
        private bool isSchemaNameAsPrefixEnabled = true;

        public NamingRulesViewModel(NamingRulesType rulesType)
            : base(rulesType)
        {
        }

        public NamingRulesViewModel(INamingRulesView view, NamingRulesType rulesType)
            : base(view, rulesType)
        {
        }

        public bool SchemaNameAsPrefix
        {
            get { return this.schemaNameAsPrefix; }
            set
            {
                this.schemaNameAsPrefix = value;
                this.OnPropertyChanged("SchemaNameAsPrefix");
            }
        }

        public bool IsSchemaNameAsPrefixEnabled
        {
            get { return this.isSchemaNameAsPrefixEnabled; }
        }

        internal void DisableSchemaNameAsPrefix()
        {
            this.SchemaNameAsPrefix = false;
            this.isSchemaNameAsPrefixEnabled = false;
            this.OnPropertyChanged("IsSchemaNameAsPrefixEnabled");
        }

        public override void SetFromViewModelToNamingRules(NamingRules rules)
        {
            base.SetFromViewModelToNamingRules(rules);
            if (rules != null)
            {
                rules.SchemaNameAsPrefix = this.isSchemaNameAsPrefixEnabled && this.schemaNameAsPrefix;
            }
        }

        public override void SetFromNamingRulesToViewModel(NamingRules rules)
        {
            base.SetFromNamingRulesToViewModel(rules);
            if (rules != null)
            {
                this.SchemaNameAsPrefix = this.isSchemaNameAsPrefixEnabled && rules.SchemaNameAsPrefix;
            }
        }
    }
}
