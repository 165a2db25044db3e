using System;
using System.Runtime.InteropServices;

namespace Telerik.OpenAccess.Sdk.Addin.Utility
{
    /// <summary>
    /// The MSG structure that a WH_GETMESSAGE hook receives in lParam.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GetMessage_Message
    {
        public IntPtr hwnd;
        public uint message;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        public int x;
        public int y;
    }

    internal class HookEventArgs : EventArgs
    {
        public int HookCode;
        public IntPtr wParam;
        public GetMessage_Message lParam;
    }

    internal delegate void HookEventHandler(object sender, HookEventArgs e);

    /// <summary>
    /// A Win32 hook on the current thread; every message the hook sees is passed to HookInvoked
    /// and then on to the next hook.
    /// </summary>
    internal class WindowsHookBase
    {
        private delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);

        private readonly HookType hookType;
        private readonly HookProc hookProc;
        private IntPtr hookHandle = IntPtr.Zero;

        internal event HookEventHandler HookInvoked;

        public WindowsHookBase(HookType hookType)
        {
            this.hookType = hookType;
            // Kept in a field so the callback is not collected while the hook is installed.
            this.hookProc = new HookProc(this.CoreHookProc);
        }

        public void Install()
        {
            if (this.hookHandle == IntPtr.Zero)
                this.hookHandle = SetWindowsHookEx((int)this.hookType, this.hookProc, IntPtr.Zero, GetCurrentThreadId());
        }

        public void Uninstall()
        {
            if (this.hookHandle == IntPtr.Zero)
                return;
            UnhookWindowsHookEx(this.hookHandle);
            this.hookHandle = IntPtr.Zero;
        }

        private int CoreHookProc(int code, IntPtr wParam, IntPtr lParam)
        {
            // Negative codes must be passed on untouched.
            if (code >= 0 && this.HookInvoked != null)
            {
                HookEventArgs e = new HookEventArgs();
                e.HookCode = code;
                e.wParam = wParam;
                e.lParam = (GetMessage_Message)Marshal.PtrToStructure(lParam, typeof(GetMessage_Message));
                this.HookInvoked(this, e);
            }
            return CallNextHookEx(this.hookHandle, code, wParam, lParam);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
    }
}
