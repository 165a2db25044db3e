namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Enumeration representing the state of a model object in the binding scope.
    /// </summary>
    public enum SolutionModelState
    {
        /// <summary>
        /// Represents a unmodified model object.
        /// The model object has already been saved and has not been marked for an add or delete.
        /// The model object has not been marked for an update.
        /// </summary>
        Unmodified = 0,

        /// <summary>
        /// Represents a modified model object.
        /// The model object has already been saved and has not been marked for an add or delete.
        /// The model object has been marked for an update.
        /// </summary>
        Modified = 1,

        /// <summary>
        /// Represents an added model object.
        /// The model object has not been saved.
        /// The model object has been marked for an add.
        /// </summary>
        Added = 2,

        /// <summary>
        /// Represents a deleted model object.
        /// The model object has already been saved or the model object has been marked for an add.
        /// The model object has been marked for a delete.
        /// </summary>
        Deleted = 3,

        // Names the solution model code of part 002 uses for the same four states.
        Ready = Unmodified, None = Unmodified, Saved = Unmodified, Opened = Modified,
        New = Added, PendingAdd = Added, PendingDelete = Deleted, Removed = Deleted
    }
}
