using System.Threading.Tasks;

namespace Torritix.ServiceOS
{
    /// <summary>
    /// The pre-setup installer operations of SOSInstallSvc. Each operation comes as a callback,
    /// a Task and a blocking form.
    /// </summary>
    public interface ISOSInstallSvc
    {
        /// <summary>
        /// Replaces the logger the SDK writes to.
        /// </summary>
        void Setup(ISDKLogger logger);

        /// <summary>
        /// Returns the SDK's assembly version.
        /// </summary>
        string GetSDKVersion();

        /// <summary>
        /// Returns the installer tool's version.
        /// </summary>
        void GetServiceVersion(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<string> GetServiceVersionAsync();
        string GetServiceVersion();

        /// <summary>
        /// Runs the OS recovery pre-setup, reporting its progress to progressCallback.
        /// </summary>
        void OSRecoveryPreSetup(bool userConsent, object context, ServiceOSResultCallback resultCallback, ServiceOSProgressCallback progressCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<OSRecoveryPreSetupStatus> OSRecoveryPreSetupAsync(bool userConsent, ServiceOSProgressCallback progressCallback);
        OSRecoveryPreSetupStatus OSRecoveryPreSetup(bool userConsent, ServiceOSProgressCallback progressCallback);

        /// <summary>
        /// Cleans up the status of the repair operation.
        /// </summary>
        void CleanupRepairOperationStatus(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> CleanupRepairOperationStatusAsync();
        bool CleanupRepairOperationStatus();
    }
}
