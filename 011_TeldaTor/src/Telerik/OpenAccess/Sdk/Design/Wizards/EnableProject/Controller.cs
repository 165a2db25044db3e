/*
 * Abstract base for steps that share a Parameters object and implement execute.
 */
namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
    public abstract class Controller
    {
        protected Parameters parameters;

        protected Controller() { }

        protected abstract void execute();
    }
}
