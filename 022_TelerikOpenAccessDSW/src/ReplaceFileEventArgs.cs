/*
 * Event data that names a file and its project, with two writable flags a handler sets to report
 * its answer back to the raiser.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;

    public class ReplaceFileEventArgs : EventArgs
    {
        public ReplaceFileEventArgs(string fullPath, string projectName)
        {
            this.FullPath = fullPath;
            this.ProjectName = projectName;
        }

        public string FullPath { get; protected set; }

        public string ProjectName { get; protected set; }

        public bool ReplaceConfirmed { get; set; }

        public bool GenerationCancelled { get; set; }
    }
}
