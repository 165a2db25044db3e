using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that exposes information about solution model objects.
    /// </summary>
    public interface ISolutionModelObject : IDisposable, INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value that represents the state of the model object.
        /// </summary>
        SolutionModelState State { get; }
    }
}
