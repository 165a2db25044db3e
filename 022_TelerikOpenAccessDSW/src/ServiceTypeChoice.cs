namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// A kind of service the wizard can generate: its name and the engine that generates it.
    /// </summary>
    public class ServiceTypeChoice
    {
        public ServiceTypeChoice(string name, IServiceGenerationEngine engine)
        {
            this.Name = name;
            this.Engine = engine;
        }

        public string Name { get; private set; }

        public IServiceGenerationEngine Engine { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
