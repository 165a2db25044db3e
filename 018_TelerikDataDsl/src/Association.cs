using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Design;
using System.ComponentModel;
namespace Telerik.Data.Dsl
{
    /// <summary>
    /// A binary relationship.
    /// </summary>
    [DomainObjectId("ffde5b19-644c-4af4-b15b-da384ec10d57")]
    [DescriptionResource("Telerik.Data.Dsl.Association.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DisplayNameResource("Telerik.Data.Dsl.Association.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
    [DomainRelationship(AllowsDuplicates = true)]
    [DomainModelOwner(typeof(EntityDiagramsDomainModel))]
    [TypeDescriptionProvider(typeof(AssociationDescriptionProvider))]
    [CLSCompliant(true)]
    public class Association : ElementLink
    {
        #region Constructor, domain class Id
        /// <summary>
        /// Association domain class Id.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid(0xffde5b19, 0x644c, 0x4af4, 0xb1, 0x5b, 0xda, 0x38, 0x4e, 0xc1, 0x0d, 0x57); // ffde5b19-644c-4af4-b15b-da384ec10d57
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public Association(DomainClass source, DomainClass target) :
				this(((source == null) ? null : source.Partition), new RoleAssignment[] { new RoleAssignment(SourceDomainRoleId, source), new RoleAssignment(TargetDomainRoleId, target)}, null)
		{
		}
        /// <summary>
        /// Constructor.
        /// </summary>
        public Association(Store store, params RoleAssignment[] roleAssignments) : 
                this(((store == null) ? null : store.DefaultPartitionForClass(Association.DomainClassId)), roleAssignments, null)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public Association(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
            this(((store == null) ? null : store.DefaultPartitionForClass(Association.DomainClassId)), roleAssignments, propertyAssignments) 
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public Association(Partition partition, params RoleAssignment[] roleAssignments) : 
                this(partition, roleAssignments, null) 
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public Association(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) :
			base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Association domain roles
		#region Source domain role
		/// <summary>
		/// DomainRole Source.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/Source.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/Source.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Targets", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[DomainObjectId("2972b7a8-a126-440b-8b94-46518e719efe")]
		public virtual DomainClass Source
		{
			get
			{
				// The cast assumes the role player is a DomainClass, which the Source role type
				// enforces. The getter returns null when the link has no source yet.
				return (DomainClass)DomainRoleInfo.GetRolePlayer(this, Association.SourceDomainRoleId);
			}
			set
			{
				DomainRoleInfo.SetRolePlayer(this, Association.SourceDomainRoleId, (ModelElement)value);
			}
		} // Source
		#region SourceRoleId, SourceRoleMetaInfo
		/// <summary>
		/// Source domain role MetaRelationship Id.
		/// </summary>
		public static readonly Guid SourceDomainRoleId = new Guid(0x2972b7a8, 0xa126, 0x440b, 0x8b, 0x94, 0x46, 0x51, 0x8e, 0x71, 0x9e, 0xfe); // 2972b7a8-a126-440b-8b94-46518e719efe
		#endregion
		
		/// <summary>
		/// Returns collection of Source type instances
		/// </summary>
		#region GetSources
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static LinkedElementCollection<DomainClass> GetSources(DomainClass element)
		{
			// GetSources passes the Target role id, not the Source role id. The collection is read
			// from the role that the given element plays. When the element is the target of a
			// link, its linked elements are the sources. Swapping the id would return the wrong
			// end.
			return ModelElement.GetRoleCollection<LinkedElementCollection<DomainClass>, DomainClass>(element, Association.TargetDomainRoleId);
		}
		#endregion
		#endregion
		#region Target domain role
		/// <summary>
		/// DomainRole Target.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/Target.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/Target.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Sources", PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[DomainObjectId("a69e4e66-7253-4627-a809-f7f7febd5f08")]
		public virtual DomainClass Target
		{
			get
			{
				return (DomainClass)DomainRoleInfo.GetRolePlayer(this, Association.TargetDomainRoleId);
			}
			set
			{
				DomainRoleInfo.SetRolePlayer(this, Association.TargetDomainRoleId, (ModelElement)value);
			}
		} // Target
		#region TargetRoleId, TargetRoleMetaInfo
		/// <summary>
		/// Target domain role MetaRelationship Id.
		/// </summary>
		public static readonly Guid TargetDomainRoleId = new Guid(0xa69e4e66, 0x7253, 0x4627, 0xa8, 0x09, 0xf7, 0xf7, 0xfe, 0xbd, 0x5f, 0x08); // a69e4e66-7253-4627-a809-f7f7febd5f08
		#endregion
		
		/// <summary>
		/// Returns collection of Target type instances
		/// </summary>
		#region GetTargets
		[SuppressMessage("Microsoft.Design", "CA1011")]
		public static LinkedElementCollection<DomainClass> GetTargets(DomainClass element)
		{
			// This mirrors GetSources: the element plays the Source role here, so the elements
			// linked to it are its targets. Keep the two role ids crossed like this.
			return ModelElement.GetRoleCollection<LinkedElementCollection<DomainClass>, DomainClass>(element, Association.SourceDomainRoleId);
		}
		#endregion
		#endregion
		#endregion
		#region Properties
		#region SourceMultiplicity domain property Code Generation

		#region SourceMultiplicityDomainPropertyId
		/// <summary>
		/// SourceMultiplicity domain property Id.
		/// </summary>
		public static readonly Guid SourceMultiplicityDomainPropertyId = new Guid(0xe7bb7ac2, 0xdb13, 0x40b0, 0xb3, 0x8d, 0x8e, 0x06, 0xdf, 0xe3, 0x35, 0x77); // e7bb7ac2-db13-40b0-b38d-8e06dfe33577
		#endregion

		/// <summary>
		/// Storage for SourceMultiplicity.
		/// </summary>
		private Multiplicity sourceMultiplicityPropertyStorage;

		#region Property Handler class
		/// <summary>
		/// Association.SourceMultiplicity property handler class.
		/// </summary>
		internal sealed class SourceMultiplicityPropertyHandler : DomainPropertyValueHandler<Association, Multiplicity>
		{
      		/// <summary>
      		/// The constructor is private so that only the single Instance exists. Each domain
      		/// property id maps to exactly one handler.
      		/// </summary>
      		private SourceMultiplicityPropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly SourceMultiplicityPropertyHandler Instance = new SourceMultiplicityPropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.SourceMultiplicityDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override Multiplicity GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.sourceMultiplicityPropertyStorage;
			}
			
			/// <summary>
			/// Sets new property storage value
			/// </summary>
			public sealed override void SetValue(Association element, Multiplicity newValue)
			{				
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				Multiplicity oldValue = GetValue(element);
				
				// The ValueChanging/ValueChanged pair only runs when the value really differs, so
				// setting the same value raises no change notification. The storage write must
				// stay between the two calls so that listeners see the old value before it and the
				// new value after it.
				if (newValue != oldValue)
				{
					// The order matters here. Changing is raised before the storage is written and
					// Changed after it, and listeners rely on that ordering.
					this.ValueChanging(element, oldValue, newValue);
					element.sourceMultiplicityPropertyStorage = (Multiplicity)newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region SourceMultiplicity domain property code
		
		/// <summary>
		/// SourceMultiplicity domain property.
		/// Source multiplicity. Defaults to 0..n.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/SourceMultiplicity.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/SourceMultiplicity.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.Association/SourceMultiplicity.Category", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("e7bb7ac2-db13-40b0-b38d-8e06dfe33577")]
		[DefaultValue(Multiplicity.ZeroMany)]
		[ReadOnly(true)]
		public Multiplicity SourceMultiplicity
		{
			get
			{
				// The getter reads storage directly, skipping the handler's null check, which is
				// not needed here because this is never null.
				return this.sourceMultiplicityPropertyStorage;
			}
			set
			{
				// The setter goes through the handler so that the store records the change and
				// raises its events. Writing the field directly would skip the notification.
				SourceMultiplicityPropertyHandler.Instance.SetValue(this, (Multiplicity)value);
			}
		}
		
		#endregion
		
		#endregion
		#region SourceRoleName domain property Code Generation

		#region SourceRoleNameDomainPropertyId
		/// <summary>
		/// SourceRoleName domain property Id.
		/// </summary>
		public static readonly Guid SourceRoleNameDomainPropertyId = new Guid(0x2f2c3191, 0x59a3, 0x451f, 0x9d, 0xd5, 0xb0, 0xd0, 0x22, 0x4e, 0x83, 0x5c); // 2f2c3191-59a3-451f-9dd5-b0d0224e835c
		#endregion

		/// <summary>
		/// Storage for SourceRoleName.
		/// </summary>
		private string sourceRoleNamePropertyStorage = string.Empty;

		#region Property Handler class
		/// <summary>
		/// Association.SourceRoleName property handler class.
		/// </summary>
		internal sealed class SourceRoleNamePropertyHandler : DomainPropertyValueHandler<Association, string>
		{
      		private SourceRoleNamePropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly SourceRoleNamePropertyHandler Instance = new SourceRoleNamePropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.SourceRoleNameDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override string GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.sourceRoleNamePropertyStorage;
			}
			
			/// <summary>
			/// Sets new property storage value
			/// </summary>
			public sealed override void SetValue(Association element, string newValue)
			{				
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				string oldValue = GetValue(element);
				
				// For strings, != compares contents rather than references, so assigning an equal
				// string is a no-op and raises no notification. Assigning null in place of the
				// default empty string does count as a change.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sourceRoleNamePropertyStorage = (string)newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region SourceRoleName domain property code
		
		/// <summary>
		/// SourceRoleName domain property.
		/// No description available.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/SourceRoleName.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/SourceRoleName.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2f2c3191-59a3-451f-9dd5-b0d0224e835c")]
		[DefaultValue("")]
		[Browsable(false)]
		public string SourceRoleName
		{
			get
			{
				return this.sourceRoleNamePropertyStorage;
			}
			set
			{
				SourceRoleNamePropertyHandler.Instance.SetValue(this, (string)value);
			}
		}
		
		#endregion
		
		#endregion
		#region TargetMultiplicity domain property Code Generation

		#region TargetMultiplicityDomainPropertyId
		/// <summary>
		/// TargetMultiplicity domain property Id.
		/// </summary>
		public static readonly Guid TargetMultiplicityDomainPropertyId = new Guid(0x402d1bf3, 0x7073, 0x49a7, 0xbf, 0x1f, 0x09, 0x8c, 0x53, 0x4e, 0x11, 0x61); // 402d1bf3-7073-49a7-bf1f-098c534e1161
		#endregion

		/// <summary>
		/// Storage for TargetMultiplicity.
		/// </summary>
		private Multiplicity targetMultiplicityPropertyStorage;

		#region Property Handler class
		/// <summary>
		/// Association.TargetMultiplicity property handler class.
		/// </summary>
		internal sealed class TargetMultiplicityPropertyHandler : DomainPropertyValueHandler<Association, Multiplicity>
		{
      		private TargetMultiplicityPropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly TargetMultiplicityPropertyHandler Instance = new TargetMultiplicityPropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.TargetMultiplicityDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override Multiplicity GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.targetMultiplicityPropertyStorage;
			}
			
			/// <summary>
			/// Sets new property storage value
			/// </summary>
			public sealed override void SetValue(Association element, Multiplicity newValue)
			{				
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				Multiplicity oldValue = GetValue(element);
				
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetMultiplicityPropertyStorage = (Multiplicity)newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region TargetMultiplicity domain property code
		
		/// <summary>
		/// TargetMultiplicity domain property.
		/// Target multiplicity. Defaults to 0..n.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/TargetMultiplicity.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/TargetMultiplicity.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.Association/TargetMultiplicity.Category", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("402d1bf3-7073-49a7-bf1f-098c534e1161")]
		[DefaultValue(Multiplicity.ZeroMany)]
		[ReadOnly(true)]
		public Multiplicity TargetMultiplicity
		{
			get
			{
				return this.targetMultiplicityPropertyStorage;
			}
			set
			{
				TargetMultiplicityPropertyHandler.Instance.SetValue(this, (Multiplicity)value);
			}
		}
		
		#endregion
		
		#endregion
		#region TargetRoleName domain property Code Generation

		#region TargetRoleNameDomainPropertyId
		/// <summary>
		/// TargetRoleName domain property Id.
		/// </summary>
		public static readonly Guid TargetRoleNameDomainPropertyId = new Guid(0xf7c340e8, 0x93d2, 0x48db, 0x8d, 0x29, 0x7f, 0x53, 0xc2, 0x12, 0xf7, 0x56); // f7c340e8-93d2-48db-8d29-7f53c212f756
		#endregion

		/// <summary>
		/// Storage for TargetRoleName.
		/// </summary>
		private string targetRoleNamePropertyStorage = string.Empty;

		#region Property Handler class
		/// <summary>
		/// Association.TargetRoleName property handler class.
		/// </summary>
		internal sealed class TargetRoleNamePropertyHandler : DomainPropertyValueHandler<Association, string>
		{
      		private TargetRoleNamePropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly TargetRoleNamePropertyHandler Instance = new TargetRoleNamePropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.TargetRoleNameDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override string GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.targetRoleNamePropertyStorage;
			}
			
			/// <summary>
			/// Sets new property storage value
			/// </summary>
			public sealed override void SetValue(Association element, string newValue)
			{				
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				string oldValue = GetValue(element);
				
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetRoleNamePropertyStorage = (string)newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region TargetRoleName domain property code
		
		/// <summary>
		/// TargetRoleName domain property.
		/// No description available.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/TargetRoleName.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/TargetRoleName.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("f7c340e8-93d2-48db-8d29-7f53c212f756")]
		[DefaultValue("")]
		[Browsable(false)]
		public string TargetRoleName
		{
			get
			{
				return this.targetRoleNamePropertyStorage;
			}
			set
			{
				TargetRoleNamePropertyHandler.Instance.SetValue(this, (string)value);
			}
		}
		
		#endregion
		
		#endregion
		#region Name domain property Code Generation

		#region NameDomainPropertyId
		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly Guid NameDomainPropertyId = new Guid(0x69aed8b6, 0x3222, 0x4a8f, 0x98, 0xcc, 0x3c, 0x2b, 0x9f, 0xcd, 0x9c, 0x45); // 69aed8b6-3222-4a8f-98cc-3c2b9fcd9c45
		#endregion

		/// <summary>
		/// Storage for Name.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		#region Property Handler class
		/// <summary>
		/// Association.Name property handler class.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<Association, string>
		{
      		private NamePropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.NameDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override string GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.namePropertyStorage;
			}
			
			/// <summary>
			/// Sets new property storage value
			/// </summary>
			public sealed override void SetValue(Association element, string newValue)
			{				
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				string oldValue = GetValue(element);
				
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					// Name has no DefaultValue attribute, unlike the role-name properties, even
					// though its storage also starts as an empty string.
					element.namePropertyStorage = (string)newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region Name domain property code
		
		/// <summary>
		/// Name domain property.
		/// Name.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/Name.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/Name.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.Association/Name.Category", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("69aed8b6-3222-4a8f-98cc-3c2b9fcd9c45")]
		public string Name
		{
			get
			{
				return this.namePropertyStorage;
			}
			set
			{
				NamePropertyHandler.Instance.SetValue(this, (string)value);
			}
		}
		
		#endregion
		
		#endregion
		#region SourcePropertyName domain property Code Generation

		#region SourcePropertyNameDomainPropertyId
		/// <summary>
		/// SourcePropertyName domain property Id.
		/// </summary>
		public static readonly Guid SourcePropertyNameDomainPropertyId = new Guid(0x361776bc, 0xd398, 0x4e46, 0xa1, 0x3b, 0xb0, 0x71, 0x16, 0x4e, 0xd6, 0xa0); // 361776bc-d398-4e46-a13b-b071164ed6a0
		#endregion

		/// <summary>
		/// Storage for SourcePropertyName.
		/// </summary>
		private string sourcePropertyNamePropertyStorage = string.Empty;

		#region Property Handler class
		/// <summary>
		/// Association.SourcePropertyName property handler class.
		/// </summary>
		internal sealed class SourcePropertyNamePropertyHandler : DomainPropertyValueHandler<Association, string>
		{
      		private SourcePropertyNamePropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly SourcePropertyNamePropertyHandler Instance = new SourcePropertyNamePropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.SourcePropertyNameDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override string GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.sourcePropertyNamePropertyStorage;
			}
			
			/// <summary>
			/// Sets new property storage value
			/// </summary>
			public sealed override void SetValue(Association element, string newValue)
			{				
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				string oldValue = GetValue(element);
				
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sourcePropertyNamePropertyStorage = (string)newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region SourcePropertyName domain property code
		
		/// <summary>
		/// SourcePropertyName domain property.
		/// No description available.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/SourcePropertyName.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/SourcePropertyName.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("361776bc-d398-4e46-a13b-b071164ed6a0")]
		[Browsable(false)]
		public string SourcePropertyName
		{
			get
			{
				return this.sourcePropertyNamePropertyStorage;
			}
			set
			{
				SourcePropertyNamePropertyHandler.Instance.SetValue(this, (string)value);
			}
		}
		
		#endregion
		
		#endregion
		#region TargetPropertyName domain property Code Generation

		#region TargetPropertyNameDomainPropertyId
		/// <summary>
		/// TargetPropertyName domain property Id.
		/// </summary>
		public static readonly Guid TargetPropertyNameDomainPropertyId = new Guid(0x8468958e, 0x22fa, 0x47b7, 0xb4, 0xaa, 0x8f, 0x8e, 0x9b, 0x19, 0x2c, 0xbd); // 8468958e-22fa-47b7-b4aa-8f8e9b192cbd
		#endregion

		/// <summary>
		/// Storage for TargetPropertyName.
		/// </summary>
		private string targetPropertyNamePropertyStorage = string.Empty;

		#region Property Handler class
		/// <summary>
		/// Association.TargetPropertyName property handler class.
		/// </summary>
		internal sealed class TargetPropertyNamePropertyHandler : DomainPropertyValueHandler<Association, string>
		{
      		private TargetPropertyNamePropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly TargetPropertyNamePropertyHandler Instance = new TargetPropertyNamePropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.TargetPropertyNameDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override string GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.targetPropertyNamePropertyStorage;
			}
			
			/// <summary>
			/// Sets new property storage value
			/// </summary>
			public sealed override void SetValue(Association element, string newValue)
			{				
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				string oldValue = GetValue(element);
				
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetPropertyNamePropertyStorage = (string)newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region TargetPropertyName domain property code
		
		/// <summary>
		/// TargetPropertyName domain property.
		/// No description available.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/TargetPropertyName.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/TargetPropertyName.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("8468958e-22fa-47b7-b4aa-8f8e9b192cbd")]
		[Browsable(false)]
		public string TargetPropertyName
		{
			get
			{
				return this.targetPropertyNamePropertyStorage;
			}
			set
			{
				TargetPropertyNamePropertyHandler.Instance.SetValue(this, (string)value);
			}
		}
		
		#endregion
		
		#endregion
		#region Multiplicity decorator values

		/// <summary>
		/// Gets the value of TargetMultiplicityDecoratorValue.
		/// </summary>
		internal string GetTargetMultiplicityDecoratorValueValue()
		{
			// This is recalculated on every read rather than stored, so it always matches the
			// current TargetMultiplicity.
			return this.CalculateMultiplicityDecoratorValue(this.TargetMultiplicity);
		}

		/// <summary>
		/// Gets the value of SourceMultiplicityDecoratorValue.
		/// </summary>
		internal string GetSourceMultiplicityDecoratorValueValue()
		{
			return this.CalculateMultiplicityDecoratorValue(this.SourceMultiplicity);
		}

		/// <summary>
		/// Returns the text shown on the diagram for the given multiplicity.
		/// </summary>
		private string CalculateMultiplicityDecoratorValue(Multiplicity multiplicity)
		{
			// Every multiplicity other than ZeroMany, ZeroOne and OneMany falls through to "1".
			// That includes One and any value added to the enum later, so a new value would show
			// as "1" until it gets its own case. For example, ZeroMany shows "*" and OneMany shows
			// "1..*".
			switch (multiplicity)
			{
				case Multiplicity.ZeroMany:
					return "*";
				case Multiplicity.ZeroOne:
					return "0..1";
				case Multiplicity.OneMany:
					return "1..*";
				default:
					return "1";
			}
		}

		#endregion
		#region TargetMultiplicityDecoratorValue domain property Code Generation

		#region TargetMultiplicityDecoratorValueDomainPropertyId
		/// <summary>
		/// TargetMultiplicityDecoratorValue domain property Id.
		/// </summary>
		public static readonly Guid TargetMultiplicityDecoratorValueDomainPropertyId = new Guid(0x9ed737a9, 0xba41, 0x4bc5, 0xa6, 0xc7, 0xe2, 0xa6, 0xe5, 0x92, 0x61, 0x2e); // 9ed737a9-ba41-4bc5-a6c7-e2a6e592612e
		#endregion

		#region Property Handler class
		/// <summary>
		/// Association.TargetMultiplicityDecoratorValue property handler class.
		/// </summary>
		internal sealed class TargetMultiplicityDecoratorValuePropertyHandler : CalculatedPropertyValueHandler<Association, string>
		{
     		private TargetMultiplicityDecoratorValuePropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly TargetMultiplicityDecoratorValuePropertyHandler Instance = new TargetMultiplicityDecoratorValuePropertyHandler();

			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.TargetMultiplicityDecoratorValueDomainPropertyId; } }

			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override string GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				// Calculated properties have no storage and no setter. The value comes entirely
				// from GetTargetMultiplicityDecoratorValueValue.
				return element.GetTargetMultiplicityDecoratorValueValue();
			}
		}
		#endregion
		#region TargetMultiplicityDecoratorValue domain property code
		
		/// <summary>
		/// TargetMultiplicityDecoratorValue domain property.
		/// No description available.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/TargetMultiplicityDecoratorValue.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/TargetMultiplicityDecoratorValue.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.Association/TargetMultiplicityDecoratorValue.Category", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("9ed737a9-ba41-4bc5-a6c7-e2a6e592612e")]
		[DomainPropertyAttribute(Kind = DomainPropertyKind.Calculated)]
		[ReadOnly(true)]
		[Browsable(false)]
		public string TargetMultiplicityDecoratorValue
		{
			get
			{
				return TargetMultiplicityDecoratorValuePropertyHandler.Instance.GetValue(this);
			}
		}
		
		#endregion
		
		#endregion
		#region SourceMultiplicityDecoratorValue domain property Code Generation

		#region SourceMultiplicityDecoratorValueDomainPropertyId
		/// <summary>
		/// SourceMultiplicityDecoratorValue domain property Id.
		/// </summary>
		public static readonly Guid SourceMultiplicityDecoratorValueDomainPropertyId = new Guid(0x20d7cac5, 0x3f05, 0x4deb, 0xa5, 0xd7, 0x49, 0x88, 0xcf, 0xf1, 0xa9, 0x30); // 20d7cac5-3f05-4deb-a5d7-4988cff1a930
		#endregion

		#region Property Handler class
		/// <summary>
		/// Association.SourceMultiplicityDecoratorValue property handler class.
		/// </summary>
		internal sealed class SourceMultiplicityDecoratorValuePropertyHandler : CalculatedPropertyValueHandler<Association, string>
		{
			private SourceMultiplicityDecoratorValuePropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly SourceMultiplicityDecoratorValuePropertyHandler Instance = new SourceMultiplicityDecoratorValuePropertyHandler();

			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.SourceMultiplicityDecoratorValueDomainPropertyId; } }

			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override string GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				return element.GetSourceMultiplicityDecoratorValueValue();
			}
		}
		#endregion
		#region SourceMultiplicityDecoratorValue domain property code
		
		/// <summary>
		/// SourceMultiplicityDecoratorValue domain property.
		/// No description available.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/SourceMultiplicityDecoratorValue.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/SourceMultiplicityDecoratorValue.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.Association/SourceMultiplicityDecoratorValue.Category", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("20d7cac5-3f05-4deb-a5d7-4988cff1a930")]
		[DomainPropertyAttribute(Kind = DomainPropertyKind.Calculated)]
		[ReadOnly(true)]
		[Browsable(false)]
		public string SourceMultiplicityDecoratorValue
		{
			get
			{
				return SourceMultiplicityDecoratorValuePropertyHandler.Instance.GetValue(this);
			}
		}
		
		#endregion
		
		#endregion
		#region DomainMoniker domain property Code Generation

		#region DomainMonikerDomainPropertyId
		/// <summary>
		/// DomainMoniker domain property Id.
		/// </summary>
		public static readonly Guid DomainMonikerDomainPropertyId = new Guid(0xfd4643d1, 0x8af1, 0x4ab3, 0xbd, 0x4d, 0x57, 0xdd, 0xf7, 0xf1, 0xcb, 0xe9); // fd4643d1-8af1-4ab3-bd4d-57ddf7f1cbe9
		#endregion

		#region Properties declarations for Calculated domain properties

		#region Storage for the monikers
		/// <summary>
		/// Storage for DomainMoniker.
		/// </summary>
		private AssociationMoniker moniker = null;
		#endregion

		/// <summary>
		/// Gets the value of Moniker.
		/// </summary>
		/// <returns>Value of DomainMoniker.</returns>
		public AssociationMoniker GetDomainMonikerValue()
		{
			
			// The moniker is created on first request and cached for the life of this link, so
			// every later call returns the same instance. Because it is never rebuilt, it does not
			// pick up later changes to this link unless AssociationMoniker itself reads them when
			// used.
			if (this.moniker == null)
			{
				this.moniker = new AssociationMoniker(this);
			}
			
			return this.moniker;
			
		}
		#endregion

		#region Property Handler class
		/// <summary>
		/// Association.DomainMoniker property handler class.
		/// </summary>
		internal sealed class DomainMonikerPropertyHandler : CalculatedPropertyValueHandler<Association, AssociationMoniker>
		{
      		private DomainMonikerPropertyHandler()
			{
			}
			
			/// <summary>
			/// Property handler singleton.
			/// </summary>
			public static readonly DomainMonikerPropertyHandler Instance = new DomainMonikerPropertyHandler();
			
			/// <summary>
			/// Returns the associated domain property id.
			/// </summary>
            public sealed override Guid DomainPropertyId { get { return Association.DomainMonikerDomainPropertyId; } }
			
			/// <summary>
			/// Returns property storage value
			/// </summary>
			public sealed override AssociationMoniker GetValue(Association element)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
				
				return element.GetDomainMonikerValue();
			}
		}
		#endregion
		#region DomainMoniker domain property code
		
		/// <summary>
		/// DomainMoniker domain property.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.Association/DomainMoniker.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.Association/DomainMoniker.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("fd4643d1-8af1-4ab3-bd4d-57ddf7f1cbe9")]
		[DomainPropertyAttribute(Kind = DomainPropertyKind.Calculated)]
		[ReadOnly(true)]
		[Browsable(false)]
		public AssociationMoniker DomainMoniker
		{
			get
			{
				return DomainMonikerPropertyHandler.Instance.GetValue(this);
			}
		}
		
		#endregion
		
		#endregion

		#endregion
        #region Navigational properties
        internal virtual NavigationalProperty TargetNavigationalProperty
        {
            get
            {
                 // The as cast yields null both when no NavigationalProperty is linked and when
                 // the linked element is of another type.
                 return DomainRoleInfo.GetLinkedElement(this, Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId) as NavigationalProperty;
            }
            set
            {
                // This goes through the AssociationDefinesTargetProperty relationship. Assigning a
                // value replaces the existing link for this role rather than adding a second one.
                DomainRoleInfo.SetLinkedElement(this, Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId, (ModelElement)value);
             }
        }
        internal virtual NavigationalProperty SourceNavigationalProperty
        {
            get
            {
                 return DomainRoleInfo.GetLinkedElement(this, Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId) as NavigationalProperty;
            }
            set
            {
                // This is the same as the target side, but uses the
                // AssociationDefinesSourceProperty relationship. Keep the source and target
                // relationships matched to their properties.
                DomainRoleInfo.SetLinkedElement(this, Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, (ModelElement)value);
             }
        }
        #endregion
        #region Get[RoleName/Target]LinkInstances static methods

        ///<summary>
        /// Returns a list of all instances linked to <paramref name="sourceInstance"/> through an instance of <see cref="Telerik.Data.Dsl.Association"/>.
        ///</summary>
        ///<param name="sourceInstance"><see cref="DomainClass"/> instance to look for links to.</param>
        ///
        ///<returns> A list of <see cref="Telerik.Data.Dsl.Association"/> instances where <i>sourceInstance</i> is on the <see cref="DomainClass"/> side.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011")]
        public static ReadOnlyCollection<Telerik.Data.Dsl.Association> GetLinksToTargets(DomainClass sourceInstance)
        {
            // This lists the links where sourceInstance plays the Source role. Links in which it
            // is the target are not included.
            return DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.Association>(sourceInstance, Association.SourceDomainRoleId);
        }

        ///<summary>
        /// Returns a list of all instances linked to <paramref name="targetInstance"/> through an instance of <see cref="Telerik.Data.Dsl.Association"/>.
        ///</summary>
        ///<param name="targetInstance"><see cref="DomainClass"/> instance to look for links to.</param>
        ///<returns> A list of <see cref="Telerik.Data.Dsl.Association"/> instances where <i>targetInstance</i> is on the <see cref="DomainClass"/> side.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011")]
        public static ReadOnlyCollection<Telerik.Data.Dsl.Association> GetLinksToSources(DomainClass targetInstance)
        {
            // This lists the links where targetInstance plays the Target role. A class linked to
            // itself appears in both this list and GetLinksToTargets.
            return DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.Association>(targetInstance, Association.TargetDomainRoleId);
        }

        /// <summary>
        /// Returns a list of all instances of <see cref="Telerik.Data.Dsl.Association"/> from <paramref name="source"/> to the <paramref name="target"/>.
        /// </summary>
        /// <param name="source">
        /// The source that is the source is on for the links.
        /// </param>
        /// <param name="target">
        /// The target that is the target is on for the links.
        /// </param>
        /// <returns>
        /// A list of <see cref="Telerik.Data.Dsl.Association"/> instances from <paramref name="source"/> to the <paramref name="target"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011")]
        public static ReadOnlyCollection<Telerik.Data.Dsl.Association> GetLinks(DomainClass source, DomainClass target)
        {
            // A new list is built on each call, so the returned read-only wrapper is a snapshot.
            // Links added or removed later are not reflected in it.
            List<Telerik.Data.Dsl.Association> solution = new List<Telerik.Data.Dsl.Association>();
            IList<Telerik.Data.Dsl.Association> result = DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.Association>(source, Association.SourceDomainRoleId);
            foreach (Telerik.Data.Dsl.Association directlink in result)
            {
                // Only links whose source is the given element are fetched, then filtered by
                // target, so the result lists every link from source to target in that direction
                // only. A link running from target back to source is not included. Because the
                // relationship allows duplicates, the result can hold several links between the
                // same pair, and each one is kept. If target is null, Equals is called on null and
                // throws, so callers must pass a non-null target whenever source has links.
                if (target.Equals(directlink.Target))
                {
                    solution.Add(directlink);
                }
            }
            return solution.AsReadOnly();
        }
        #endregion

    }
}
