/*
 * Carries the settings for one generated context class as a plain property bag; nothing here is
 * validated, and Endpoints stays null until a caller assigns a dictionary.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    using System.Collections.Generic;

    public class ContextClassInfo
    {
        public string Name { get; set; }
        public string Namespace { get; set; }
        public string RootNamespace { get; set; }
        public string FullName { get; set; }
        public string ConnectionStringName { get; set; }
        public bool GenerateUnitOfWork { get; set; }
        public Dictionary<string, string> Endpoints { get; set; }
    }
}
