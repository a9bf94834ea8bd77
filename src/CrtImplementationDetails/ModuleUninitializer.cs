/*
 * Keeps a process-wide stack of EventHandler callbacks and runs them when the application domain
 * unloads or the process exits. The static constructor creates the single instance, whose
 * constructor hooks the same SingletonDomainUnload handler to both events. AddHandler prepares
 * each delegate and pushes it under a shared lock. At unload, the handlers run under that lock in
 * stack order, so the handler added last runs first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Security;
using System.Security.Permissions;

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : Stack
    {
        static object _lock = new object();
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // isAcquired tells the finally whether Monitor.Enter actually took the lock, so Exit
            // is called only when it did.
            bool isAcquired = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer._lock, ref isAcquired);
                // Prepares the delegate's target for use inside a constrained execution region,
                // since the unload path runs it there.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (isAcquired)
                {
                    Monitor.Exit(ModuleUninitializer._lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer() { _ModuleUninitializer = new ModuleUninitializer(); }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new
            EventHandler(SingletonDomainUnload);

            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool isAcquired = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer._lock, ref isAcquired);
                IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    // Disposes the enumerator if it supports IDisposable, even when a handler
                    // throws.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (isAcquired)
                {
                    Monitor.Exit(ModuleUninitializer._lock);
                }
            }
        }

    }
}
