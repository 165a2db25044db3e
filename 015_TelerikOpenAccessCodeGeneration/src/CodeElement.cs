using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Telerik.OpenAccess.CodeGeneration {
    /// <summary>
    /// Base abstract class for all code generation elements, such as classes, properties, methods, etc.
    /// </summary>
    public abstract class CodeElement {
        /// <summary>
        /// The language context this element is associated with.
        /// </summary>
        protected LanguageContext context;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeElement" /> class and associates it with the specified 
        /// code file context.
        /// </summary>
        /// <param name="context">the code file context to associate the element with</param>
        internal CodeElement(LanguageContext context) {
            // Every constructor chains here, so the context may be null when the public
            // parameterless constructor is used; members that call into the context then need one
            // assigned first.
            this.context = context;
            this.comparer = new NameComparer<CodeElement>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeElement" /> class.
        /// </summary>
        public CodeElement()
            : this(null) {
        }

        /// <summary>
        /// Gets or sets the name of this element.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets an <see cref="IDictionary"/> that allows users to  
        /// add any information to be stored along with the code generation element.
        /// </summary>
        /// <returns>An <see cref="IDictionary"/> attached to the generator
        /// element that this is called on.</returns>
        public IDictionary UserData {
            // Lazily created so elements that never carry user data pay no allocation; a
            // ListDictionary suits the few entries such a bag usually holds.
            get {
                if (userData == null) {
                    userData = new System.Collections.Specialized.ListDictionary();
                }
                // Repeated calls return the same dictionary instance, so entries added through one
                // reference are seen through every other.
                return userData;
            }
        }

        /// <summary>
		/// Gets or sets a comment which can be emitted for this element 
		/// and gives a summary.
		/// </summary>
        /// <value>The comment string of this code element.</value>
        public string Summary { get; set; }

        /// <summary>
        /// Gets a value indicating whether this element can be generated as a full signature on its own. 
        /// </summary>
        /// <value>true if this element can be generated as a full signature on its own; otherwise, false.</value>
        public virtual bool CanGenerateFullSignature { get { return true; } }

        /// <summary>
        /// Gets a value indicating whether this element can be generated as such begin block on its own. 
        /// </summary>
        /// <value>true if this element can be generated as such begin block on its own; otherwise, false.</value>
        public virtual bool CanGenerateBeginBlock { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether this element can be generated as such end block on its own. 
        /// </summary>
        /// <value>true if this element can be generated as such end block on its own; otherwise, false.</value>
        public virtual bool CanGenerateEndBlock { get { return false; } }

        /// <summary>
        /// Returns the full signature of this code element.
        /// </summary>
        public virtual void GetFullSignature(StringWriter writer) { }

        /// <summary>
        /// Gets the full signature of this element.
        /// </summary>
        public virtual void GetFullSignature() { }

        /// <summary>
        /// Assigned in the constructor but not read by any shown member.
        /// </summary>
        NameComparer<CodeElement> comparer;

        /// <summary>
        /// Stays null until UserData is first read.
        /// </summary>
        IDictionary userData;
    }
}
