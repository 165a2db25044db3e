using System;
using System.Linq;
using System.Reflection;
using Extensibility;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;

namespace Tests.Addin
{
    /// <summary>
    /// A new start of Visual Studio with the add-in connected after startup: the add-in's
    /// process-wide DTE and solution are not yet set; Dispose gives the other tests' back.
    /// </summary>
    internal sealed class NewStart : IDisposable
    {
        private readonly FieldInfo[] processWide = { typeof(OpenAccessAddin80).GetField("theDTE", BindingFlags.NonPublic | BindingFlags.Static),
            typeof(OpenAccessAddin80).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.VASolution").GetField("cachedSolution", BindingFlags.NonPublic | BindingFlags.Static) };
        private readonly object[] before;

        public NewStart()
        {
            this.before = this.processWide.Select(f => f.GetValue(null)).ToArray();
            Array.ForEach(this.processWide, f => f.SetValue(null, null));
            this.Dte = new Dte(null);
            this.Addin = new OpenAccessAddin80();
            Array custom = new object[0];
            this.Addin.OnConnection(this.Dte.Proxy, ext_ConnectMode.ext_cm_AfterStartup, this.Dte.CreateAddIn(this.Addin, "OpenAccessAddin80"), ref custom);
        }

        public Dte Dte { get; }
        public OpenAccessAddin80 Addin { get; }

        public void Dispose()
        {
            for (int i = 0; i < this.processWide.Length; i++)
            {
                this.processWide[i].SetValue(null, this.before[i]);
            }
        }
    }
}
