namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Where default content comes from.
    /// </summary>
    public enum DefaultContentSource
    {
        BytesContent,
        StringContent,
        Model,

        // Names the solution model code of part 002 uses for the same values.
        Byte = BytesContent, Bytes = BytesContent, String = StringContent, Custom = Model,

        // A config file found among the design-time config files of any project: its model is written.
        DesignTimeConfigFilesInAnyProject = Model,

        // Names the service generators of part 022 use: the file's model is read, changed and written.
        ParsedModelFromFile = Model, NoDefaultContent = Model
    }
}
