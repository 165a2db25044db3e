namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// How a new domain model is made: from a database schema, from an empty model, or from code.
    /// </summary>
    public enum ModelGenerationWorkflow
    {
        SchemaFirst,
        DatabaseFirst,
        ModelFirst,
        Codegen,
        Code,
        CodeFirstDatabase
    }
}
