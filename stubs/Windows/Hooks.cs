// Stand-in for the message hook (WH_CALLWNDPROC): messages are delivered by Send, not by Windows.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Windows.Hooks
{
    public delegate IntPtr MessageHandler(Message msg);

    public class CallWndProcHook : IDisposable
    {
        private static readonly List<CallWndProcHook> live = new List<CallWndProcHook>();

        public event MessageHandler OnMessage;

        public CallWndProcHook()
        {
            lock (live)
                live.Add(this);
        }

        // Delivers a message to every hook that is not disposed.
        public static void Send(Message msg)
        {
            CallWndProcHook[] hooks;
            lock (live)
                hooks = live.ToArray();
            foreach (CallWndProcHook hook in hooks)
            {
                MessageHandler handler = hook.OnMessage;
                if (handler != null)
                    handler(msg);
            }
        }

        public void Dispose()
        {
            lock (live)
                live.Remove(this);
        }
    }
}
