namespace Telerik.Data.Dsl
{
	#region Using directives

using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

	#endregion

	/// <summary>
	/// DomainClass DomainRole.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("d0aa6781-539b-4115-b532-b59e75791061")]
	[DisplayNameResource("Telerik.Data.Dsl.DomainRole.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Telerik.Data.Dsl.DomainRole.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	public sealed class DomainRole : DomainElement
	{
		#region Constructor, domain class Id
        /// <summary>
        /// DomainRole domain class id.
        /// </summary>
        public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd0aa6781, 0x539b, 0x4115, 0xb5, 0x32, 0xb5, 0x9e, 0x75, 0x79, 0x10, 0x61);
        /// <summary>
        /// Initializes a new instance of the <see cref="DomainRole"/> class.
        /// </summary>
        /// <param name="store">Store in which DomainRole instance is to be created.</param>
        /// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
        public DomainRole(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null) ? store.DefaultPartitionForClass(DomainRole.DomainClassId) : null, propertyAssignments)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DomainRole"/> class.
        /// </summary>
        /// <param name="partition">Partition where DomainRole instance is to be created.</param>
        /// <param name="propertyAssignments">Optional list of attribute assignments for the new element.</param>
        public DomainRole(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion

		#region Role DomainTypes: DomainType/DomainRole
        /// <summary>
        /// Get the value of the DomainTypes role.
        /// </summary>
        public global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType> DomainTypes
        {
			// The getter carries DebuggerStepThrough, so stepping into this property while
			// debugging passes straight over it instead of stopping inside.
			[System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The collection is resolved through the DomainRole side of the
                // DomainTypeReferencesDomainRoles relationship, so it lists the DomainType
                // elements linked to this role; adding or removing items creates or deletes those
                // links in the store.
                return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainType>, global::Telerik.Data.Dsl.DomainType>(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId);
            }
        }
		#endregion
	}
}
