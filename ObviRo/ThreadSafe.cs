/*
 * Calls each handler in a delegate's invocation list on its target's own thread. Controls and
 * other synchronizing objects receive the call through asynchronous BeginInvoke, and any other
 * handler runs at once on the caller's thread. A null delegate does nothing.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ObviRo
{
    public static class ThreadSafe
    {
        public static void Invoke(System.Delegate method, object[] args)
        {
            if (method != null)
                foreach (Delegate target in method.GetInvocationList())
                    if (target.Target is Control)
                    {
                        Control control = target.Target as Control;
                        // A control with no window handle cannot queue calls, so its handler is
                        // skipped.
                        if (control.IsHandleCreated)
                            control.BeginInvoke(target, args);
                    }
                    else if (target.Target is ISynchronizeInvoke)
                    {
                        ISynchronizeInvoke invokationContext = target.Target as ISynchronizeInvoke;
                        invokationContext.BeginInvoke(target, args);
                    }
                    else
                    {
                        target.DynamicInvoke(args);
                    }
        }
    }
}
