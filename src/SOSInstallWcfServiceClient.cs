using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Torritix.ServiceOS
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class SOSInstallWcfServiceClient : DuplexClientBase<ISOSInstallWcfService>, ISOSInstallWcfService
    {

        /// <summary>
        /// Initialize a new instance class <see cref="SOSInstallWcfServiceClient"/>
        /// </summary>
        /// <param name="callbackInstance">callback object to be used.</param>
        public SOSInstallWcfServiceClient(InstanceContext callbackInstance)
            :
            base(callbackInstance)
        {
        }

        /// <summary>
        /// Initialize a new instance class <see cref="SOSInstallWcfServiceClient"/>
        /// </summary>
        /// <param name="callbackInstance">callback object to be used.</param>
        public SOSInstallWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName)
            :
            base(callbackInstance, endpointConfigurationName)
        {
        }

        /// <summary>
        /// Initialize a new instance class <see cref="SOSInstallWcfServiceClient"/>
        /// </summary>
        /// <param name="callbackInstance">callback object to be used.</param>
        public SOSInstallWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress)
            :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initialize a new instance class <see cref="SOSInstallWcfServiceClient"/>
        /// </summary>
        /// <param name="callbackInstance">callback object to be used.</param>
        public SOSInstallWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
            :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initialize a new instance class <see cref="SOSInstallWcfServiceClient"/>
        /// </summary>
        /// <param name="callbackInstance">callback object to be used.</param>
        public SOSInstallWcfServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            :
            base(callbackInstance, binding, remoteAddress)
        {
        }

        /// <summary>
        /// Returns the installer version
        /// </summary>
        public string GetInstallerVersion()
        {
            return base.Channel.GetInstallerVersion();
        }

        /// <summary>
        /// Returns the installer version async
        /// </summary>
        public Task<string> GetInstallerVersionAsync()
        {
            return base.Channel.GetInstallerVersionAsync();
        }

        /// <summary>
        /// Registers a client for partition management
        /// </summary>
        /// <param name="name"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool RegisterPartitionMgmtClient(string name, string version)
        {
            return base.Channel.RegisterPartitionMgmtClient(name, version);
        }

        /// <summary>
        /// Registers a client for partition management async
        /// </summary>
        /// <param name="name"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public Task<bool> RegisterPartitionMgmtClientAsync(string name, string version)
        {
            return base.Channel.RegisterPartitionMgmtClientAsync(name, version);
        }

        /// <summary>
        /// Unregisters a client
        /// </summary>
        public void UnregisterPartitionMgmtClient()
        {
            base.Channel.UnregisterPartitionMgmtClient();
        }

        /// <summary>
        /// Unregisters a client async
        /// </summary>
        public Task UnregisterPartitionMgmtClientAsync()
        {
            return base.Channel.UnregisterPartitionMgmtClientAsync();
        }

        /// <summary>
        /// Pre-setup for partition management
        /// </summary>
        /// <param name="userConsent"></param>
        /// <returns></returns>
        public OSRecoveryPreSetupStatusData OSRecoveryPreSetup(bool userConsent)
        {
            return base.Channel.OSRecoveryPreSetup(userConsent);
        }

        /// <summary>
        /// Pre-setup for partition management async
        /// </summary>
        /// <param name="userConsent"></param>
        /// <returns></returns>
        public Task<OSRecoveryPreSetupStatusData> OSRecoveryPreSetupAsync(bool userConsent)
        {
            return base.Channel.OSRecoveryPreSetupAsync(userConsent);
        }

        /// <summary>
        /// cleanup repair operation's status
        /// </summary>
        /// <returns></returns>
        public bool CleanupRepairOperationStatus()
        {
            return base.Channel.CleanupRepairOperationStatus();
        }

        /// <summary>
        /// cleanup repair operation's status async
        /// </summary>
        /// <returns></returns>
        public Task<bool> CleanupRepairOperationStatusAsync()
        {
            return base.Channel.CleanupRepairOperationStatusAsync();
        }

    }

}
