// Stand-in for Visual Studio's running document table (SVsRunningDocumentTable), as the config
// helpers ask it for a file's open document: the stand-in's editor registers no document data in
// it (an open item keeps its text in its own buffer, which follows its file on disk while
// unedited), so a file is not found and the callers read and write the file on disk.
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudioStandIn
{
    public class RunningDocumentTableStandIn
    {
        /// <summary>Finds no document of the name: no hierarchy, item, document data or cookie, and S_FALSE.</summary>
        public int FindAndLockDocument(uint dwRDTLockType, string pszMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData, out uint pdwCookie)
        {
            ppHier = null;
            pitemid = VSConstants.VSITEMID_NIL;
            ppunkDocData = IntPtr.Zero;
            pdwCookie = 0;
            return VSConstants.S_FALSE;
        }
    }
}
