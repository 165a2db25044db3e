using System.Collections.Generic;
using System.Reflection;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Represents a code generation element based on a code file context.
	/// Provides some internal "hooks" to library functionality for hiding the CodeDom, 
	/// while still allowing modifications by the library consumer.
    /// </summary>
    public class CodeInterface : CodeDecoratedElement
    {
        /// <summary>
        /// Created from the same context as this element, so it is bound to that context even when
        /// the context is null.
        /// </summary>
        private CodeFileUsingBlock requiredImportNamespaces;
        private string @namespace;
        private List<CodeInterface> implementedInterfaces;
        private List<CodeFunction> functions;
        private List<CodeProperty> properties;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeInterface" /> class and associates it with the specified 
        /// code file context.
        /// </summary>
        /// <param name="context">the code file context to associate the element with</param>
        internal CodeInterface(LanguageContext context) : base(context) {
			// The four collections are created up front and have no setters, so the getters never
			// return null.
			this.functions = new List<CodeFunction>();
			this.implementedInterfaces = new List<CodeInterface>();
			this.properties = new List<CodeProperty>();
            this.requiredImportNamespaces = new CodeFileUsingBlock(context);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeInterface" /> class.
        /// </summary>
        public CodeInterface()
            : this(null) {
        }

		/// <summary>
		/// Gets the required usings namespaces
		/// </summary>
		public CodeFileUsingBlock ImportNamespaces {
			get { return this.requiredImportNamespaces; }
		}

        /// <summary>
		/// Gets or sets the type access modifier.
		/// </summary>
		/// <value>The type access modifier.</value>
		public TypeAccessModifier TypeAccessModifier { get; set; }

        /// <summary>
        /// Gets the access modifier string based on <see cref="TypeAccessModifier"/>.
        /// </summary>
        /// <value>The access modifier string.</value>
        public string AccessModifierString {
            // Needs a non-null context; an instance made with the parameterless constructor throws
            // here.
            get { return this.context.GetClassAccessModifier(this.TypeAccessModifier); }
        }

		/// <summary>
		/// Gets the interface reserved word from the code file context.
		/// </summary>
		/// <value>The interface reserved word.</value>
		public string InterfaceReservedWordString {
			get { return this.context.GetInterfaceReservedWordString(); }
		}

		/// <summary>
		/// Gets or sets the namespace.
		/// </summary>
		/// <value>The namespace.</value>
		public string Namespace {
			get { return this.@namespace; }
			set { this.@namespace = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this code generation element is an interface (instead of a class/struct).
		/// </summary>
		/// <value><c>true</c> if this instance is an interface; otherwise, <c>false</c>.</value>
		public virtual bool IsInterface {
			get { return true; }
		}

		/// <summary>
		/// Gets the list of interfaces implemented by this code generation element.
		/// </summary>
		/// <value>The implemented code generation elements for this element.</value>
		public List<CodeInterface> Implements {
			get { return this.implementedInterfaces; }
		}

        /// <summary>
		/// Gets the implemented interfaces (as a string) of this element. Already added to this.Implements.
		/// EXAMPLE: IProductable, Common.IAccountable, etc.
		/// </summary>
		/// <value>The implemented types string.</value>
		public string ImplementedInterfacesString {
			get { return this.context.GetImplementedInterfaces(this); }
		}

		/// <summary>
		/// Gets the functions associated with this code generation element.
		/// Functions are like public members.
		/// </summary>
		/// <value>The class functions.</value>
		public List<CodeFunction> Functions {
			get { return this.functions; }
		}

        /// <summary>
        /// Gets the internal version of the functions list.
        /// </summary>
        /// <value>The class functions internal.</value>
        public List<CodeFunction> FunctionsInternal {
            // Returns the same list as Functions, not a copy; changes through either are shared.
            get { return this.functions; }
        }

		/// <summary>
		/// Gets the properties of this code generation element.
		/// </summary>
		/// <value>The properties.</value>
		public List<CodeProperty> Properties {
			get { return this.properties; }
		}

		/// <summary>
		/// Adds a new comment to this code generation element.
		/// </summary>
		/// <param name="comment">The comment to be added.</param>
		public void AddComment(CodeComment comment) {
			// Goes through the Comments property, so a null assigned to Comments makes this throw.
			this.Comments.Add(comment);
		}

		/// <summary>
		/// Removes a comment from this code generation element.
		/// </summary>
		/// <param name="comment">The comment to be removed.</param>
		public void RemoveComment(CodeComment comment) {
			this.Comments.Remove(comment);
		}

		/// <summary>
		/// Adds a new function to this code generation element.
		/// Functions are like public members.
		/// </summary>
		/// <param name="function">The function to be added.</param>
		public void AddFunction(CodeFunction function) {
			this.functions.Add(function);
		}

		/// <summary>
		/// Removes a function from this code generation element.
		/// </summary>
		/// <param name="function">The function to be removed.</param>
		public void RemoveFunction(CodeFunction function) {
			this.functions.Remove(function);
		}

		/// <summary>
		/// Adds a new property to this code generation element.
		/// </summary>
		/// <param name="property">The property to be added.</param>
		public void AddProperty(CodeProperty property) {
			this.properties.Add(property);
		}

		/// <summary>
		/// Removes a property from this code generation element.
		/// </summary>
		/// <param name="property">The property to be removed.</param>
		public void RemoveProperty(CodeProperty property) {
			this.properties.Remove(property);
		}

		/// <summary>
		/// Adds an interface to the list of this element's implemented interfaces.
		/// </summary>
		/// <param name="implementedInterface">The interface to be added.</param>
		public void AddInterface(CodeInterface implementedInterface) {
			this.implementedInterfaces.Add(implementedInterface);
		}

		/// <summary>
		/// Removes an interface from the list of this element's implemented interfaces.
		/// </summary>
		/// <param name="implementedInterface">The interface to be removed.</param>
		public void RemoveInterface(CodeInterface implementedInterface) {
			this.implementedInterfaces.Remove(implementedInterface);
		}

		#region Code Generation

		/// <summary>
		/// Gets the full statement for this element (as opposed to its body only).
		/// NOTE: This is only an internal function for hooking to CodeDom capabilities.
		/// </summary>
		protected internal virtual CodeTypeDeclaration GetStatement() {
			CodeTypeDeclaration type = new CodeTypeDeclaration();
			type.Name = this.Name;

			// Subclasses switch between interface and class output by overriding IsInterface
			// alone.
			if (this.IsInterface) {
				type.IsInterface = true;
			}
			else {
				type.IsClass = true;
			}

			// Modifiers are set before members are added; CodeClass overrides this to adjust the
			// sealed and abstract flags before visibility.
			SetTypeModifiers(type);

			foreach (CodeComment comment in this.Comments) {
				type.Comments.Add(comment.GetStatement());
			}
			foreach (CodeAttribute attribute in this.Attributes) {
				type.CustomAttributes.Add(attribute.GetDeclaration());
			}
			// Functions are not emitted here; only comments, attributes, properties and
			// implemented interfaces reach the CodeDom type.
			foreach (CodeProperty property in this.Properties) {
				type.Members.Add(property.GetStatement());
			}
			foreach (CodeInterface implementedInterface in this.Implements) {
				// Only the interface Name is used, so a qualified name must already be in Name for
				// the output to resolve.
				type.BaseTypes.Add(new CodeTypeReference(implementedInterface.Name));
			}

			return type;
		}

		/// <summary>
		/// Sets the type modifiers to a CodeDom type statement.
		/// </summary>
		/// <param name="type">The CodeDom type statement</param>
		protected virtual void SetTypeModifiers(CodeTypeDeclaration type) {
			switch (this.TypeAccessModifier) {
				case TypeAccessModifier.Assembly:
					// Clearing the visibility bits leaves NotPublic, which the CodeDom generators
					// emit as internal.
					type.TypeAttributes = type.TypeAttributes & ~TypeAttributes.VisibilityMask;
					break;
				default:
					// Any modifier other than Assembly, including future ones, falls back to
					// public.
					type.TypeAttributes = (type.TypeAttributes & ~TypeAttributes.VisibilityMask) | TypeAttributes.Public;
					break;
			}
		}
		#endregion
    }
}
