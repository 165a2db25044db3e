using System;
using System.Reflection;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Linq;
using System.Collections.Generic;

namespace Telerik.OpenAccess.CodeGeneration
{
	/// <summary>
	/// Represents a code generation element based on a code file context.
	/// Provides some internal "hooks" to library functionality for hiding the CodeDom, 
	/// while still allowing modifications by the library consumer.
	/// </summary>
    public class CodeClass : CodeInterface
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CodeClass" /> class and associates it with the specified 
		/// code file context.
		/// </summary>
		/// <param name="context">the code file context to associate the element with</param>
		internal CodeClass(LanguageContext context) : base(context) {
			// Classes default to partial; since Partial's setter is bypassed here, DoubleDerived
			// stays false without running its setter logic.
			this.partial = true;
			// Default suffix for the generated base class name, e.g. a class "Order" gets base
			// "OrderBase".
			this.baseClassAppendix = "Base";
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeClass" /> class.
        /// </summary>
        public CodeClass()
            : this(null) {
        }

        /// <summary>
		/// Gets or sets the inheritance modifier.
		/// </summary>
		/// <value>The inheritance modifier.</value>
        public virtual TypeInheritanceModifier TypeInheritanceModifier { get; set; }

		/// <summary>
		/// Gets or sets the base class.
		/// </summary>
		/// <value>The base class.</value>
		public CodeClass BaseClass { get; set; }

        /// <summary>
        /// Gets or sets whether the class has a custom constructor.
        /// </summary>
        /// <value><c>true</c> if the class has a custom constructor; otherwise, <c>false</c>.</value>
        public bool HasCustomConstructor { get; set; }

        protected bool implementIDataErrorInfo;
        protected bool implementINotifyPropertyChanged;
        protected bool implementINotifyPropertyChanging;

        private string baseClassAppendix;
		private bool doubleDerived;
		private CodeClass doubleDerivationBaseClass;
        private List<CodeClass> nestedClasses;
        private bool implementsISerializable;
        private bool ignoreReferenceSide;
        private bool ignoreCollectionsSide;
        private bool partial;

        /// <summary>
        /// Gets the base class appendix.
        /// </summary>
        /// <value>The base class appendix.</value>
        public string BaseClassAppendix {
            get { return this.baseClassAppendix; }
            set { this.baseClassAppendix = value; }
        }
		
		/// <summary>
		/// Gets a value indicating whether this code generation element is an interface (instead of a class/struct).
		/// </summary>
		/// <value><c>true</c> if this instance is an interface; otherwise, <c>false</c>.</value>
		public override bool IsInterface {
			get { return false; }
		}

		/// <summary>
		/// Gets or sets whether this class is double derived.
		/// If this property's value is changed then if <i>value</i> is true then the
		/// <see cref="Partial">Partial</see> property is set to false, else true and
		/// AddDoubleDerivationBaseClass or RemoveDoubleDerivationBaseClass are called 
		/// according to the <i>value</i> argument.
		/// </summary>
		/// <value><c>true</c> if this instance is double derived; otherwise, <c>false</c>.</value>
		public virtual bool DoubleDerived {
			get { return doubleDerived; }
			set {
				// The equality guard keeps repeated sets from creating a second base class or from
				// moving members back twice.
				if(doubleDerived != value) {
					doubleDerived = value;
					if(doubleDerived) {
						// Because value is true here, this sets Partial to false; Partial's setter
						// only calls back into DoubleDerived when it becomes true, so there is no
						// recursion.
						Partial = !value;
						// Runs after doubleDerived is true, so the new base class sees this
						// class's current Name and BaseClass.
						AddDoubleDerivationBaseClass();
					}
					else
						RemoveDoubleDerivationBaseClass();
				}
			}
		}

		/// <summary>
		/// Gets the double derivation base class.
		/// </summary>
		/// <value>The double derivation base class.</value>
		public CodeClass DoubleDerivationBaseClass {
			get { return doubleDerivationBaseClass; }
		}

        /// <summary>
        /// Gets the nested classes.
        /// </summary>
        /// <value>The nested classes.</value>
        public List<CodeClass> NestedClasses {
            get {
                if (nestedClasses == null)
                    nestedClasses = new List<CodeClass>();
                return nestedClasses;
            }
        }

        /// <summary>
        /// Adds the double derivation base class.
        /// </summary>
        protected virtual CodeClass AddDoubleDerivationBaseClass() {
            // The new base is not added to NestedClasses or any namespace; callers must emit it
            // themselves via DoubleDerivationBaseClass.
            CodeClass doubleDerivationBaseClass = new CodeClass(this.context);

			doubleDerivationBaseClass.TypeInheritanceModifier = TypeInheritanceModifier.Abstract;
			doubleDerivationBaseClass.TypeAccessModifier = TypeAccessModifier.Public;
            // Name is read now, so renaming this class later does not rename the base.
            doubleDerivationBaseClass.Name = this.DoubleDerivationBaseName;
			// The old base class moves one level up before this class is pointed at the new base,
			// keeping the chain A : ABase : OldBase.
			doubleDerivationBaseClass.BaseClass = this.BaseClass;
			this.doubleDerivationBaseClass = doubleDerivationBaseClass;
			this.BaseClass = this.doubleDerivationBaseClass;
			doubleDerivationBaseClass.AddComment(new CodeComment(this.context, "Double-derived base class for " + this.Name));

			// Interfaces and properties are moved, not copied: each list is appended to the base
			// and then cleared here, so each appears once in the hierarchy.
			doubleDerivationBaseClass.Implements.AddRange(this.Implements);
			this.Implements.Clear();
			doubleDerivationBaseClass.Properties.AddRange(this.Properties);
			this.Properties.Clear();
			// Despite the method name, this only resets each moved property's inheritance modifier
			// to None.
			doubleDerivationBaseClass.Properties.ForEach(SetToVirtual);

			return doubleDerivationBaseClass;
		}

        private static void SetToVirtual(CodeProperty property){
			property.PropertyInheritanceModifier = MemberInheritanceModifier.None;
		}

        /// <summary>
        /// Removes the double derivation base class.
        /// </summary>
        protected virtual void RemoveDoubleDerivationBaseClass() {
            // Undoes the move made when double derivation was added: the old base comes back and
            // interfaces and properties return to this class.
            this.BaseClass = doubleDerivationBaseClass.BaseClass;
			this.Implements.AddRange(doubleDerivationBaseClass.Implements);
			doubleDerivationBaseClass.Implements.Clear();
			this.Properties.AddRange(doubleDerivationBaseClass.Properties);
			doubleDerivationBaseClass.Properties.Clear();
			// The base class object itself is dropped; anything still holding it keeps an emptied
			// instance.
			doubleDerivationBaseClass = null;
		}

		/// <summary>
		/// Gets or sets whether the class should be partial or not.
		/// If this property's value is changed then if <i>value</i> is true then the
		/// <see cref="DoubleDerived">DoubleDerived</see> property is set to false.
		/// </summary>
		/// <value><c>true</c> if this instance is partial; otherwise, <c>false</c>.</value>
		public virtual bool Partial {
			get { return this.partial; }
			set {
				if(this.partial != value) {
					this.partial = value;
					// Only becoming partial turns double derivation off; setting Partial to false
					// leaves DoubleDerived unchanged.
					if(this.partial)
						DoubleDerived = !value;
				}
			}
		}

		/// <summary>
		/// Gets the name of the double derivation base.
		/// </summary>
		/// <value>The name of the double derivation base.</value>
		internal string DoubleDerivationBaseName {
			// A null Name still yields just the suffix, e.g. "Base".
			get { return this.Name + this.baseClassAppendix; }
		}

		/// <summary>
		/// Gets the inheritance modifier string.
		/// </summary>
		/// <value>The inheritance modifier string.</value>
		public string InheritanceModifierString {
			get { return this.context.GetClassInheritanceModifier(this.TypeInheritanceModifier); }
		}
		
		/// <summary>
		/// Gets the class reserved word.
		/// </summary>
		/// <value>The class reserved word.</value>
		public string ClassReservedWordString {
			get { return context.GetClassReservedWordString(); }
		}

		/// <summary>
		/// Gets the partal reserved word.
		/// </summary>
		/// <value>The partial reserved word.</value>
		public string PartialReservedWordString {
			get { return context.GetPartialReservedWordString(); }
		}

		/// <summary>
		/// Gets the implemented types string.
		/// </summary>
		/// <value>The implemented types string.</value>
        public string ImplementedTypesString {
            get { return this.context.GetImplementedTypes(this); }
		}

		/// <summary>
		/// Gets or sets a value indicating the code should implement the IDataErrorInfo interface.
		/// </summary>
		/// <value>
        /// 	<c>true</c> if the code should implement the IDataErrorInfo interface; otherwise, <c>false</c>.
        /// </value>
        public bool ImplementIDataErrorInfo {
            get { return this.implementIDataErrorInfo; }
            set {
                implementIDataErrorInfo = value;
                if (value) {
					// AddNamespace ignores duplicates, so setting the flag repeatedly adds the
					// using once.
					ImportNamespaces.AddNamespace("System.ComponentModel");
                    // Matched by simple name, so an existing interface with the same name prevents
                    // a second entry; setting the flag to false removes nothing.
                    if (!this.Implements.Any(n => n.Name == "IDataErrorInfo"))
                        this.Implements.Add(new CodeInterface { Name = "IDataErrorInfo" });
                }
            }
		}

		/// <summary>
		/// Gets or sets a value indicating the code should implement the INotifyPropertyChanged interface.
		/// </summary>
		/// <value>
        /// 	<c>true</c> if the code should implement the INotifyPropertyChanged interface; otherwise, <c>false</c>.
        /// </value>
        public bool ImplementINotifyPropertyChanged {
            get { return this.implementINotifyPropertyChanged; }
            set {
                implementINotifyPropertyChanged = value;
                if (value) {
					ImportNamespaces.AddNamespace("System.ComponentModel");
                    if (!this.Implements.Any(n => n.Name == "INotifyPropertyChanged"))
                        this.Implements.Add(new CodeInterface { Name = "INotifyPropertyChanged" });
                }
            }
		}

		/// <summary>
		/// Gets or sets a value indicating the code should implement the INotifyPropertyChanging interface.
		/// </summary>
		/// <value>
        /// 	<c>true</c> if the code should implement the INotifyPropertyChanging interface; otherwise, <c>false</c>.
        /// </value>
        public bool ImplementINotifyPropertyChanging {
            get { return this.implementINotifyPropertyChanging; }
            set {
                implementINotifyPropertyChanging = value;
                if (value) {
					ImportNamespaces.AddNamespace("System.ComponentModel");
                    if (!this.Implements.Any(n => n.Name == "INotifyPropertyChanging"))
                        this.Implements.Add(new CodeInterface { Name = "INotifyPropertyChanging" });
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the code should implement the ISerializable interface.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the code should implement the ISerializable interface; otherwise, <c>false</c>.
        /// </value>
        public bool ImplementISerializable {
            get { return this.implementsISerializable; }
            set {
                implementsISerializable = value;
                if (value) {
                    // Contains matches any name with "ISerializable" in it, short or fully
                    // qualified, so either form blocks a second entry.
                    bool addInterface = !this.Implements.Any(n => n.Name.Contains("ISerializable"));
                    if (addInterface)
                        this.Implements.Add(new CodeInterface { Name = "System.Runtime.Serialization.ISerializable" });
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this class should not keep the reference side updated.
        /// </summary>
        /// <value><c>true</c> if the reference side should not be updated; otherwise, <c>false</c>.</value>
        public bool IgnoreReferenceSide {
            get { return this.ignoreReferenceSide; }
            set { this.ignoreReferenceSide = value; }
        }

        /// <summary>
		/// Gets or sets a value indicating whether this class should not keep the collections side updated.
        /// </summary>
        /// <value><c>true</c> if the collections side should not be updated; otherwise, <c>false</c>.</value>
        public bool IgnoreCollectionsSide {
            get { return this.ignoreCollectionsSide; }
            set { this.ignoreCollectionsSide = value; }
        }

		#region Code Generation

		/// <summary>
		/// Gets the full statement for this element (as opposed to its body only).
		/// NOTE: This is only an internal function for hooking to CodeDom capabilities.
		/// </summary>
		protected internal override CodeTypeDeclaration GetStatement() {
			CodeTypeDeclaration type = base.GetStatement();
			// Partial and double derived exclude each other through their setters.
			if (this.Partial) {
				type.IsPartial = true;
			}
			if (this.BaseClass != null) {
				// The base type is emitted whenever a base class is assigned, including the
				// double derivation base.
				type.BaseTypes.Add(new CodeTypeReference(this.BaseClass.Name));
			}
			return type;
		}

		/// <summary>
		/// Sets the type modifiers to a CodeDom type statement.
		/// </summary>
		/// <param name="type">The CodeDom type statement</param>
		protected override void SetTypeModifiers(CodeTypeDeclaration type) {
            // Clears Sealed first so the switch starts from a known state.
            if ((type.TypeAttributes & TypeAttributes.Sealed) == TypeAttributes.Sealed) {
                type.TypeAttributes = type.TypeAttributes ^ TypeAttributes.Sealed;
            }

			switch (this.TypeInheritanceModifier) {
				case TypeInheritanceModifier.Abstract:
					type.TypeAttributes = type.TypeAttributes |
						TypeAttributes.Abstract;
					break;
				case TypeInheritanceModifier.Final:
					type.TypeAttributes = type.TypeAttributes |
					                      TypeAttributes.Sealed;
					break;
				case TypeInheritanceModifier.None:
				default:
					// Clears both Sealed and Abstract so a plain class is emitted.
					type.TypeAttributes = type.TypeAttributes &
						~TypeAttributes.Sealed;
					type.TypeAttributes = type.TypeAttributes &
						~TypeAttributes.Abstract;
					break;
			}

			// Visibility is applied last and only touches the visibility bits, leaving the
			// inheritance flags from the switch in place.
			base.SetTypeModifiers(type);
		}

		#endregion
	}
}
