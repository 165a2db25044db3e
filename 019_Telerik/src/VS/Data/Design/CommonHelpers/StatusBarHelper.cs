/*
 * Wraps the Visual Studio status bar service. The IVsStatusbar is fetched from the service
 * provider on first use and cached. Text updates are skipped while the bar is frozen, and
 * animations are started and stopped by icon number.
 */
namespace Telerik.VS.Data.Design.CommonHelpers
{
    using System;

    using Microsoft.VisualStudio.Shell.Interop;

    public class StatusBarHelper
    {
        #region Fields
        private IServiceProvider serviceProvider;
        private IVsStatusbar statusBar;
        #endregion
        
        public StatusBarHelper(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;            
        }

        protected IVsStatusbar StatusBar
        {
            get
            {
                if (statusBar == null)
                {
                    statusBar = (IVsStatusbar) serviceProvider.GetService(typeof(SVsStatusbar));
                }

                return statusBar;
            }
        }

        public void DisplayMessage(string message)
        {
            int frozen;
            this.StatusBar.IsFrozen(out frozen);
            // A nonzero value means the bar is frozen; in that case the message is dropped without
            // error.
            if (frozen == 0)
            {
                this.StatusBar.SetText(message);
            }
        }

        public void StartAnimation()
        {
            // Icon 0 is used when the caller names none; StopAnimation uses the same default.
            StartAnimation(0);
        }

        public void StartAnimation(short icon)
        {
            object icnum = icon;
            // The first argument 1 starts the animation and 0 stops it; the icon number is boxed
            // because the call takes an object by reference.
            this.StatusBar.Animation(1, ref icnum);
        }

        public void StopAnimation()
        {
            StopAnimation(0);
        }

        public void StopAnimation(short icon)
        {
            object icnum = icon;
            this.StatusBar.Animation(0, ref icnum);
        }
    }
}
