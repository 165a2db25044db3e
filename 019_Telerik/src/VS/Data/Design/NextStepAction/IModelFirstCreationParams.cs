using System;

namespace Telerik.VS.Data.Design.NextStepAction
{
    /// <summary>
    /// What the model-first wizard pages collect for the code generation step.
    /// </summary>
    public interface IModelFirstCreationParams
    {
        /// <summary>
        /// The code generator (T4 template) to run over the model definition.
        /// </summary>
        Uri TemplateFileName { get; }
    }
}
