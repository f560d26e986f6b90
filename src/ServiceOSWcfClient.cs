using System;
using System.ServiceModel;

namespace Torritix.ServiceOS
{
    /// <summary>
    /// ServiceOSWcfClient implements sharing the WCF communication channel and the WCF services instances
    /// among all other service client. It wraps an instance of OSRecoveryWcfServiceClient which implemented by Microsoft WCF tool.
    /// ServiceOSWcfClient is for internal usage, not for the caller who wants to use the WCF service directly.
    /// </summary>
    internal class ServiceOSWcfClient
    {
        /// <summary>
        /// The instance context
        /// </summary>
        private InstanceContext client;

        /// <summary>
        /// WCF callback interface instance
        /// </summary>
        readonly private ServiceCallback serviceOSWcfCallback;

        /// <summary>
        /// ServiceOS common service URL.
        /// </summary>
        private const String SERVICE_URL = @"net.pipe://localhost/Torritix/ServiceOS/";

        /// <summary>
        /// Property to get or set Recovery service client object
        /// </summary>
        public IOSRecoveryWcfService OSRecoverySvc { get; set; }

        /// <summary>
        /// Property to get or set the Instant Restore service client object
        /// </summary>
        public IInstantRestoreWcfService InstantRestoreSvc { get; set; }

        /// <summary>
        /// Property to get or set the Cloning service client object
        /// </summary>
        public IDiskCloningWcfService DiskCloningSvc { get; set; }

        /// <summary>
        /// The logger
        /// </summary>
        public ISDKLogger Logger { get; set; }

        /// <summary>
        /// Constructor of the ServiceOSWcfClient class.
        /// Register specified callback handlers which implement ServiceOSNotifyProgressHandler and ServiceOSNotifyResultHandler with the Service OS service interface.
        /// </summary>
        /// <param name="notifyResultHandler">The implementation of the notify result handler</param>
        /// <param name="notifyProgressHandler">The implementation of the notify progress handler</param>
        /// <param name="logger">The logger</param>
        internal ServiceOSWcfClient(ServiceCallback.ServiceOSNotifyResultHandler notifyResultHandler, ServiceCallback.ServiceOSNotifyProgressHandler notifyProgressHandler, ISDKLogger logger)
        {
            this.serviceOSWcfCallback = new ServiceCallback();
            this.serviceOSWcfCallback.RegisterCallbackHandler(notifyResultHandler, notifyProgressHandler);
            this.Logger = logger;
        }

        /// <summary>
        /// Start the WCF client and register to the WCF services.
        /// </summary>
        /// <param name="version">SDK version</param>
        internal void Start(String version)
        {
            // The process name, not a caller-supplied string, is the client name each service
            // registers.
            System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();

            try
            {
                // Create a InstanceContext with the specified WCF callback service instance.
                this.client = new InstanceContext(serviceOSWcfCallback);

                // Create OSRecoveryWCF service client instance.
                this.OSRecoverySvc = new OSRecoveryWcfServiceClient(
                        this.client,
                        ServiceUtils.GetBinding(),
                        new EndpointAddress(SERVICE_URL));

                // Create InstantRestoreWCF service client instance.
                this.InstantRestoreSvc = new InstantRestoreWcfServiceClient(
                        this.client,
                        ServiceUtils.GetBinding(),
                        new EndpointAddress(SERVICE_URL));

                // Create DiskCloningWCF service client instance.
                this.DiskCloningSvc = new DiskCloningWcfServiceClient(
                        this.client,
                        ServiceUtils.GetBinding(),
                        new EndpointAddress(SERVICE_URL));

                // A registration failure does not reach the catch below, because each Register
                // method handles its own exception. Start throws only if building the context or
                // the clients fails.
                this.RegisterClientToServices(proc.ProcessName, version);
            }
            catch (Exception)
            {
                // Aborting the shared context tears down the partly built state before the
                // exception goes on to the caller.
                this.client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Stop the current WCF client and unregister from current WCF services.
        /// </summary>
        internal void Stop()
        {
            // Unregistering has to come before Abort, because the calls travel over the channels
            // that Abort closes. Abort runs even when an unregister call throws.
            try
            {
                this.UnregisterClientFromServices();
            }
            finally
            {
                this.client.Abort();
            }
        }

        /// <summary>
        /// Register client to the WCF services
        /// </summary>
        /// <param name="name">Client's name</param>
        /// <param name="version">Version's name</param>
        private void RegisterClientToServices(String name, String version)
        {
            // Each service registers on its own, so one that is down does not stop the others.
            // Afterwards, a null service property means that service is unavailable.
            this.RegisterRecoveryService(name, version);
            this.RegisterInstantRestoreService(name, version);
            this.RegisterDiskCloningService(name, version);
        }

        /// <summary>
        /// Unregister client from the WCF services
        /// </summary>
        private void UnregisterClientFromServices()
        {
            // The null checks skip services whose registration failed and whose property was
            // cleared.
            this.OSRecoverySvc?.UnregisterOSRecoveryClient();

            this.InstantRestoreSvc?.UnregisterInstantRestoreClient();

            this.DiskCloningSvc?.UnregisterDiskCloningClient();
        }

        /// <summary>
        /// Register the client to OS Recovery Service
        /// </summary>
        /// <param name="name">Client's name</param>
        private void RegisterRecoveryService(String name, String version)
        {
            try
            {
                this.OSRecoverySvc.RegisterOSRecoveryClient(name, version);
            }
            catch (Exception)
            {
                // Clearing the property is how the rest of the client learns that this service
                // cannot be used. Callers must check for null before calling through it.
                this.OSRecoverySvc = null;
                // Some functions will not be available
                this.Logger.Warn("Couldn't register to the OS Recovery Service, some methods will not be availble.");
            }
        }

        /// <summary>
        /// Register the client to Instant Restore Service
        /// </summary>
        /// <param name="name">Client's name</param>
        private void RegisterInstantRestoreService(String name, String version)
        {
            try
            {
                this.InstantRestoreSvc.RegisterInstantRestoreClient(name, version);
            }
            catch (Exception)
            {
                this.InstantRestoreSvc = null;
                // Some functions will not be available
                this.Logger.Warn("Couldn't register to the Instant Restore Service, some methods will not be availble.");
            }
        }

        /// <summary>
        /// Register the client to Disk Cloning Service
        /// </summary>
        /// <param name="name">Client's name</param>
        private void RegisterDiskCloningService(String name, String version)
        {
            try
            {
                this.DiskCloningSvc?.RegisterDiskCloningClient(name, version);
            }
            catch (Exception)
            {
                this.DiskCloningSvc = null;
                // Some functions will not be available
                this.Logger.Warn("Couldn't register to the Disk Cloning Service, some methods will not be availble.");
            }
        }
    } // end class
} // end namespace
