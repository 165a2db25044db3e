namespace Telerik.Data.Dsl.DslPackage
{
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// Wizard page shown before the shared pages when the model's connection settings do not
    /// validate, so that the user sets up the database connection first.
    /// </summary>
    public class SetupDatabaseConnectionViewModel : PartViewModel<ISetupDatabaseConnectionView>
    {
        public SetupDatabaseConnectionViewModel()
            : base(new SetupDatabaseConnectionView())
        {
        }

        public override string Title
        {
            get
            {
                return "Setup Database Connection";
            }
        }

        public override string ShortName
        {
            get
            {
                return "Database Connection";
            }
        }
    }
}
