/*
 * Starts external processes behind the ISystemUtil interface, reached through a lazily created
 * shared Instance.
 */
using System.Diagnostics;

namespace Telerik.OpenAccess.Common.UI
{
    public class SystemUtil : ISystemUtil
    {
        #region ISystemUtil Members
        private static ISystemUtil instance;

        public static ISystemUtil Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SystemUtil();
                }
                return instance;
            }
            // The internal setter lets code in the same assembly put another ISystemUtil in place;
            // setting null makes the next read create a new SystemUtil.
            internal set
            {
                instance = value;
            }
        }

        public void StartProcess(string uri)
        {
            // The string becomes the file name of the process start info, so a document or link is
            // started the same way as a program path.
            Process.Start(new ProcessStartInfo(uri));
        }

        public void StartProcess(Process proccess)
        {
            proccess.Start();
        }

        public void StartProcess(ProcessStartInfo processInfo)
        {
            Process.Start(processInfo);
        }

        #endregion
    }
} 
