namespace Telerik.Data.Dsl
{
	#region DomainModelBaseTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for DomainModel types.
	/// </summary>
	internal abstract class DomainModelBaseTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Called by the modeling framework when a DomainModel element is shown in the property
			// grid. Parent is the descriptor being wrapped. A new descriptor is built on every
			// call, so nothing is shared between elements.
			return new DomainModelBaseTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region DomainModelBaseTypeDescriptionProvider

	/// <summary>
	/// Type description provider for DomainModel types.
	/// </summary>
	internal sealed class DomainModelBaseTypeDescriptionProvider : DomainModelBaseTypeDescriptionProviderBase
	{
	}

	#endregion

	#region DomainClassTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for DomainClass types.
	/// </summary>
	internal abstract class DomainClassTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one DomainClass element with its parent descriptor. The sealed
			// subclass inherits this unchanged and so always yields a DomainClassTypeDescriptor.
			return new DomainClassTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region DomainClassTypeDescriptionProvider

	/// <summary>
	/// Type description provider for DomainClass types.
	/// </summary>
	internal sealed class DomainClassTypeDescriptionProvider : DomainClassTypeDescriptionProviderBase
	{
	}

	#endregion

	#region PropertyTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for Property types.
	/// </summary>
	internal abstract class PropertyTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one Property element with its parent descriptor, freshly created per
			// call. The sealed subclass adds nothing.
			return new PropertyTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region PropertyTypeDescriptionProvider

	/// <summary>
	/// Type description provider for Property types.
	/// </summary>
	internal sealed class PropertyTypeDescriptionProvider : PropertyTypeDescriptionProviderBase
	{
	}

	#endregion

	#region CommentTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for Comment types.
	/// </summary>
	internal abstract class CommentTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one Comment element with its parent descriptor. The sealed subclass
			// inherits this unchanged.
			return new CommentTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region CommentTypeDescriptionProvider

	/// <summary>
	/// Type description provider for Comment types.
	/// </summary>
	internal sealed class CommentTypeDescriptionProvider : CommentTypeDescriptionProviderBase
	{
	}

	#endregion

	#region InterfaceTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for Interface types.
	/// </summary>
	internal abstract class InterfaceTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one Interface element with its parent descriptor, freshly created
			// per call. The sealed subclass adds nothing.
			return new InterfaceTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region InterfaceTypeDescriptionProvider

	/// <summary>
	/// Type description provider for Interface types.
	/// </summary>
	internal sealed class InterfaceTypeDescriptionProvider : InterfaceTypeDescriptionProviderBase
	{
	}

	#endregion

	#region DomainContainerTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for DomainContainer types.
	/// </summary>
	internal abstract class DomainContainerTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one DomainContainer element with its parent descriptor. The sealed
			// subclass inherits this unchanged.
			return new DomainContainerTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region DomainContainerTypeDescriptionProvider

	/// <summary>
	/// Type description provider for DomainContainer types.
	/// </summary>
	internal sealed class DomainContainerTypeDescriptionProvider : DomainContainerTypeDescriptionProviderBase
	{
	}

	#endregion

	#region EntitySetPropertyTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for EntitySetProperty types.
	/// </summary>
	internal abstract class EntitySetPropertyTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one EntitySetProperty element with its parent descriptor, freshly
			// created per call. The sealed subclass adds nothing.
			return new EntitySetPropertyTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region EntitySetPropertyTypeDescriptionProvider

	/// <summary>
	/// Type description provider for EntitySetProperty types.
	/// </summary>
	internal sealed class EntitySetPropertyTypeDescriptionProvider : EntitySetPropertyTypeDescriptionProviderBase
	{
	}

	#endregion

	#region ImplementedPropertyTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for ImplementedProperty types.
	/// </summary>
	internal abstract class ImplementedPropertyTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one ImplementedProperty element with its parent descriptor. The
			// sealed subclass inherits this unchanged.
			return new ImplementedPropertyTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region ImplementedPropertyTypeDescriptionProvider

	/// <summary>
	/// Type description provider for ImplementedProperty types.
	/// </summary>
	internal sealed class ImplementedPropertyTypeDescriptionProvider : ImplementedPropertyTypeDescriptionProviderBase
	{
	}

	#endregion

	#region NavigationalPropertyTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for NavigationalProperty types.
	/// </summary>
	internal abstract class NavigationalPropertyTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one NavigationalProperty element with its parent descriptor, freshly
			// created per call. The sealed subclass adds nothing.
			return new NavigationalPropertyTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region NavigationalPropertyTypeDescriptionProvider

	/// <summary>
	/// Type description provider for NavigationalProperty types.
	/// </summary>
	internal sealed class NavigationalPropertyTypeDescriptionProvider : NavigationalPropertyTypeDescriptionProviderBase
	{
	}

	#endregion

	#region DomainMethodReturnShapeTypeDescriptionProviderBase

	/// <summary>
	/// Type description provider for DomainMethodReturnShape types.
	/// </summary>
	internal abstract class DomainMethodReturnShapeTypeDescriptionProviderBase : Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// see <see cref="ElementTypeDescriptionProvider.CreateTypeDescriptor"/>.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Each call wraps one DomainMethodReturnShape element with its parent descriptor. The
			// sealed subclass inherits this unchanged.
			return new DomainMethodReturnShapeTypeDescriptor(parent, element);
		}
	}

	#endregion

	#region DomainMethodReturnShapeTypeDescriptionProvider

	/// <summary>
	/// Type description provider for DomainMethodReturnShape types.
	/// </summary>
	internal sealed class DomainMethodReturnShapeTypeDescriptionProvider : DomainMethodReturnShapeTypeDescriptionProviderBase
	{
	}

	#endregion
}
