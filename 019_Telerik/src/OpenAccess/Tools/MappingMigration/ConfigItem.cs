namespace Telerik.OpenAccess.Tools.MappingMigration
{
    /// <summary>
    /// A configuration file of the project that the migration changes.
    /// </summary>
    internal abstract class ConfigItem : UpdateItem
    {
        protected ConfigItem(UpdateContext context, string fullPath)
            : base(context, fullPath)
        {
        }
    }
}
