// Stand-in for the services of Visual Studio's shell that a package asks for when it is sited:
// the activity log (SVsActivityLog), whose entries are printed on the console, and the
// editor registry (SVsRegisterEditors), which keeps the editor factories that packages register.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudioStandIn
{
    public class ShellStandIn
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public ShellStandIn()
        {
            this.EditorFactories = new Dictionary<Guid, IVsEditorFactory>();
            this.services[typeof(SVsActivityLog)] = StandIn.Of<IVsActivityLog>(this);
            this.services[typeof(SVsRegisterEditors)] = StandIn.Of<IVsRegisterEditors>(this);
        }

        public Dictionary<Guid, IVsEditorFactory> EditorFactories { get; }

        public object GetService(Type serviceType)
        {
            object service;
            return this.services.TryGetValue(serviceType, out service) ? service : null;
        }

        /// <summary>The service whose type has the GUID that a caller asks for by GUID.</summary>
        public object GetService(Guid serviceGuid)
        {
            return this.services.Where(s => s.Key.GUID == serviceGuid).Select(s => s.Value).FirstOrDefault();
        }

        public int LogEntry(uint actType, string pszSource, string pszDescription)
        {
            Console.WriteLine("activity log: " + (__ACTIVITYLOG_ENTRYTYPE)actType + " " + pszSource + ": " + pszDescription);
            return 0;
        }

        public int RegisterEditor(ref Guid rguidEditor, IVsEditorFactory pVsPF, out uint pdwCookie)
        {
            this.EditorFactories[rguidEditor] = pVsPF;
            pdwCookie = (uint)this.EditorFactories.Count;
            return 0;
        }
    }
}
