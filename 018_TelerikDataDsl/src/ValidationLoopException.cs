/*
 * Exception that holds one NamedElement, set in the constructor and read back through Problem; no
 * message is passed to the base Exception.
 */
using System;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Telerik.Data.Dsl
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Usage",
        "CA2237:MarkISerializableTypesWithSerializable",
        Justification = "Sample code! This exception is not intended to be used in the same manner as typical exceptions.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design",
        "CA1032:ImplementStandardExceptionConstructors",
        Justification = "Sample code! This exception is not intended to be used in the same manner as typical exceptions.")]
    public class ValidationLoopException : Exception
    {
        /// <summary>
        /// Assigned only by the constructor and never changed afterwards.
        /// </summary>
        private NamedElement problem;

        public NamedElement Problem
        {
            get { return problem; }
        }      

        #region Constructor
        public ValidationLoopException(NamedElement fault)
        {
            this.problem = fault;
        } 
        #endregion
    }
}
