/*
 * Receives notifications from the WCF services and passes them to handlers held in static events.
 * Every instance, including ones created for later reconnects, therefore dispatches to the same
 * set. Registration removes a handler before adding it, which keeps each handler in the list once.
 * Each notification walks the invocation list and calls the handlers one by one through
 * DynamicInvoke.
 */
using System;

namespace Torritix.ServiceOS
{
    internal class ServiceCallback : IInstantRestoreWcfServiceCallback, IOSRecoveryWcfServiceCallback, IDiskCloningWcfServiceCallback, ISOSInstallWcfServiceCallback
    {
        public delegate void ServiceOSNotifyResultHandler(object context, string result);
        public delegate void ServiceOSNotifyProgressHandler(string operation, int progress);

        /// <summary>
        /// Static, so handlers registered through any instance receive callbacks that arrive on any
        /// instance.
        /// </summary>
        private static event ServiceOSNotifyResultHandler _notifyResultHandler;
        private static event ServiceOSNotifyProgressHandler _notifyProgressHandler;

        public void RegisterCallbackHandler(ServiceOSNotifyResultHandler nr, ServiceOSNotifyProgressHandler np)
        {
            if (nr != null)
            {
                // Each reconnect registers the same two SOSInstallSvc methods again. Removing
                // first drops the earlier equal delegate, so a progress update is delivered once,
                // not once per reconnect.
                _notifyResultHandler -= nr;
                _notifyResultHandler += nr;
            }

            if (np != null)
            {
                _notifyProgressHandler -= np;
                _notifyProgressHandler += np;
            }
        }

        public void OnServiceNotifyResult(object context, string result)
        {
            // Requires at least one registered handler, since the event field is null until then.
            // An exception thrown by a handler arrives wrapped in TargetInvocationException.
            Delegate[] delegates = _notifyResultHandler.GetInvocationList();
            foreach (var dele in delegates)
            {
                dele.DynamicInvoke(new object[] { context, result });
            }
        }

        public void OnServiceNotifyProgression(string operation, int progress)
        {
            Delegate[] delegates = _notifyProgressHandler.GetInvocationList();
            foreach (var dele in delegates)
            {
                dele.DynamicInvoke(new object[] { operation, progress });
            }
        }
    }
}
