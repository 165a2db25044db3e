using Microsoft.VisualStudio.TextTemplating;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// The base TextTransformation subclass that supports complex bubbling of generated code.
    /// </summary>
    public abstract class TelerikTextTransformationBase : TextTransformation
    {
        /// <summary>
        /// The outermost generator in a chain. All output, indentation and errors go there, so
        /// nested templates write into one buffer.
        /// </summary>
        private TextTransformation rootGenerator;

        /// <summary>
        /// Initializes the <see cref="TelerikTextTransformationBase"/> class.
        /// </summary>
        /// <param name="mainGenerator">the main code generator</param>
        public TelerikTextTransformationBase(TextTransformation mainGenerator)
        {
            // Walks up rootGenerator links until reaching a generator without one. If A is rooted
            // at B and B at C, a new template built on A stores C.
            TextTransformation currentGenerator = mainGenerator; 
            TelerikTextTransformationBase transformation = null;
            do
            {
                transformation = currentGenerator as TelerikTextTransformationBase;
                if (transformation != null && transformation.rootGenerator != null)
                {
                    currentGenerator = transformation.rootGenerator;
                }
            }
            while (transformation != null && transformation.rootGenerator != null);

            // May be a plain TextTransformation, or a TelerikTextTransformationBase with no root
            // of its own.
            this.rootGenerator = currentGenerator;
        }

        /// <summary>
        /// Gets the generated text.
        /// </summary>
        public override string TransformText()
        {
            // Returns only this instance's own buffer. When a root exists, text went to the root,
            // so this is normally empty.
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Pushes the indent.
        /// </summary>
        /// <param name="indent">The indent.</param>
        public void PushIndent(string indent)
        {
            // These methods hide the base members with `new` semantics rather than overriding
            // them. Calls made through a TextTransformation reference skip the redirect.
            if (this.rootGenerator == null)
            {
                base.PushIndent(indent);
            }
            else
            {
                // Indentation is kept on the root, so nested templates share one indent stack.
                // Pushes and pops must stay paired across templates.
                this.rootGenerator.PushIndent(indent);
            }            
        }

        /// <summary>
        /// Pops the indent.
        /// </summary>
        public void PopIndent()
        {
            if (this.rootGenerator == null)
            {
                base.PopIndent();
            }
            else
            {
                this.rootGenerator.PopIndent();
            }
        }

        /// <summary>
        /// Writes the line.
        /// </summary>
        /// <param name="textToAppend">The text to append.</param>
        public void WriteLine(string textToAppend)
        {
            if (this.rootGenerator == null)
            {
                base.WriteLine(textToAppend);
            }
            else
            {
                this.rootGenerator.WriteLine(textToAppend);
            }
        }

        /// <summary>
        /// Writes the line.
        /// </summary>
        /// <param name="textToAppend">The text to append.</param>
        /// <param name="args">The args.</param>
        public void WriteLine(string textToAppend, params object[] args)
        {
            if (this.rootGenerator == null)
            {
                base.WriteLine(textToAppend, args);
            }
            else
            {
                this.rootGenerator.WriteLine(textToAppend, args);
            }
        }

        /// <summary>
        /// Writes the specified text to append.
        /// </summary>
        /// <param name="textToAppend">The text to append.</param>
        public void Write(string textToAppend)
        {
            if (this.rootGenerator == null)
            {
                base.Write(textToAppend);
            }
            else
            {
                this.rootGenerator.Write(textToAppend);
            }
        }

        /// <summary>
        /// Writes the specified text to append.
        /// </summary>
        /// <param name="textToAppend">The text to append.</param>
        /// <param name="args">The args.</param>
        public void Write(string textToAppend, params object[] args)
        {
            if (this.rootGenerator == null)
            {
                base.Write(textToAppend, args);
            }
            else
            {
                this.rootGenerator.Write(textToAppend, args);
            }
        }

        /// <summary>
        /// Reports the generator an error has occured.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Error(string message)
        {
            if (this.rootGenerator == null)
            {
                base.Error(message);
            }
            else
            {
                // Errors are reported on the root, so the host sees them from the top-level
                // template.
                this.rootGenerator.Error(message);
            }
        }
    }
}
