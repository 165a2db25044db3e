/*
 * Tree node for a MetaStoredProcedure whose Name is qualified with the procedure's schema
 * attribute when that attribute holds a non-empty string.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Fluent;
using Telerik.OpenAccess.Metadata.Fluent.Advanced;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Relational.Advanced;
using Telerik.OpenAccess.Metadata.Visitor;

namespace Telerik.OpenAccess.Common.UI
{
    class StoredProcedureTreeNode : MetaItemTreeNode    
    {
        public StoredProcedureTreeNode(MetaStoredProcedure procedure) : base(procedure)
        {
            // Runs after the base constructor, so it prefixes whatever Name the base set: schema
            // "sales" and Name "GetOrders" become "sales.GetOrders".
            IMetaItemAttribute schemaName = procedure.FindAttributeByKey(MetadataConstants.SchemaName);

            if (schemaName != null)
            {
                // A missing attribute, a non-string value or an empty string all leave Name
                // unqualified.
                string schema = schemaName.Value as string;
                if (!String.IsNullOrEmpty(schema))
                {
                    this.Name = schema + "." + this.Name;
                }
            }
        }

        public MetaStoredProcedure StoredProcedure
        {
            get
            {
                return this.MetaItem as MetaStoredProcedure;
            }
            set
            {
                this.MetaItem = value;
            }
        }
    }
}
