using System.Collections.Generic;
using System.Threading.Tasks;

namespace Torritix.ServiceOS
{
    /// <summary>
    /// The operations of ServiceOSSvc: OS reset, snapshots and Instant Restore, disk cloning, agent
    /// start and config files. Most come as a callback, a Task and a blocking form.
    /// </summary>
    public interface IServiceOSSvc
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
        /// Returns the agent service's version.
        /// </summary>
        void GetServiceVersion(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<string> GetServiceVersionAsync();
        string GetServiceVersion();

        /// <summary>
        /// Resets the OS, optionally as a secure reset and with BitLocker suspended.
        /// </summary>
        void ApplyOSReset(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback, bool secureReset = false, bool suspendBitLocker = false);
        Task<bool> ApplyOSResetAsync(bool secureReset = false, bool suspendBitLocker = false);
        bool ApplyOSReset(bool secureReset = false, bool suspendBitLocker = false);

        /// <summary>
        /// Restores the snapshot with the given ID.
        /// </summary>
        void ApplySnapshot(int snapshotId, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback, bool suspendBitLocker = false);
        Task<bool> ApplySnapshotAsync(int snapshotId, bool suspendBitLocker = false);
        bool ApplySnapshot(int snapshotId, bool suspendBitLocker = false);

        /// <summary>
        /// Clones the disk.
        /// </summary>
        bool ApplyDiskCloning(bool suspendBitLocker = false);
        Task<bool> ApplyDiskCloningAsync(bool suspendBitLocker = false);
        void ApplyDiskCloning(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback, bool suspendBitLocker = false);

        /// <summary>
        /// Sets or clears booting into the Service OS on the next start.
        /// </summary>
        void SetNextBootToServiceOS(bool bSet, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> SetNextBootToServiceOSAsync(bool bSet);
        bool SetNextBootToServiceOS(bool bSet);

        /// <summary>
        /// Creates a snapshot, reporting its progress to progressCallback.
        /// </summary>
        void CreateSnapshot(string description, bool force, bool ifNeededOnly, object context, ServiceOSProgressCallback progressCallback, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<string> CreateSnapshotAsync(string description, bool force, bool ifNeededOnly, ServiceOSProgressCallback progressCallback);
        string CreateSnapshot(string description, bool force, bool ifNeededOnly, ServiceOSProgressCallback progressCallback);

        /// <summary>
        /// Starts a snapshot creation that goes on in the background.
        /// </summary>
        void CreateSnapshotInBackground(string description, bool ifNeededOnly, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<string> CreateSnapshotInBackgroundAsync(string description, bool ifNeededOnly);
        string CreateSnapshotInBackground(string description, bool ifNeededOnly);

        /// <summary>
        /// Records the new events.
        /// </summary>
        void RecordNewEvents(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> RecordNewEventsAsync();
        bool RecordNewEvents();

        /// <summary>
        /// Deletes the latest snapshot.
        /// </summary>
        void DeleteLatestSnapshot(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<string> DeleteLatestSnapshotAsync();
        string DeleteLatestSnapshot();

        /// <summary>
        /// Enables or disables Instant Restore.
        /// </summary>
        void EnableInstantRestore(bool enable, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> EnableInstantRestoreAsync(bool enable);
        bool EnableInstantRestore(bool enable);

        /// <summary>
        /// Resets Instant Restore.
        /// </summary>
        void ResetInstantRestore(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> ResetInstantRestoreAsync();
        bool ResetInstantRestore();

        /// <summary>
        /// Returns the result of the latest snapshot application.
        /// </summary>
        void GetApplySnapshotResult(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<ApplySnapshotResult> GetApplySnapshotResultAsync();
        ApplySnapshotResult GetApplySnapshotResult();

        /// <summary>
        /// Returns the largest allowed snapshots space quota.
        /// </summary>
        void GetMaximumSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<int> GetMaximumSnapshotsSpaceQuotaAsync();
        int GetMaximumSnapshotsSpaceQuota();

        /// <summary>
        /// Returns the smallest allowed snapshots space quota.
        /// </summary>
        void GetMinimumSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<int> GetMinimumSnapshotsSpaceQuotaAsync();
        int GetMinimumSnapshotsSpaceQuota();

        /// <summary>
        /// Returns the recommended snapshots space quota.
        /// </summary>
        void GetRecommendedSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<int> GetRecommendedSnapshotsSpaceQuotaAsync();
        int GetRecommendedSnapshotsSpaceQuota();

        /// <summary>
        /// Returns the number of snapshots.
        /// </summary>
        void GetSnapshotsCount(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<int> GetSnapshotsCountAsync();
        int GetSnapshotsCount();

        /// <summary>
        /// Returns the space the snapshots use.
        /// </summary>
        void GetSnapshotsUsedSpace(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<int> GetSnapshotsUsedSpaceAsync();
        int GetSnapshotsUsedSpace();

        /// <summary>
        /// Returns whether Instant Restore is enabled.
        /// </summary>
        void IsInstantRestoreEnabled(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> IsInstantRestoreEnabledAsync();
        bool IsInstantRestoreEnabled();

        /// <summary>
        /// Returns whether snapshot creation is available, with details.
        /// </summary>
        void SnapshotCreationFeatureStatus(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<SnapshotCreationStatusResult> SnapshotCreationFeatureStatusAsync();
        SnapshotCreationStatusResult SnapshotCreationFeatureStatus();

        /// <summary>
        /// Lists the snapshots.
        /// </summary>
        void ListSnapshots(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<List<Snapshot>> ListSnapshotsAsync();
        List<Snapshot> ListSnapshots();

        /// <summary>
        /// Returns the snapshots space quota.
        /// </summary>
        void GetSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<int> GetSnapshotsSpaceQuotaAsync();
        int GetSnapshotsSpaceQuota();

        /// <summary>
        /// Sets the snapshots space quota.
        /// </summary>
        void SetSnapshotsSpaceQuota(int quota, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<string> SetSnapshotsSpaceQuotaAsync(int quota);
        string SetSnapshotsSpaceQuota(int quota);

        /// <summary>
        /// Returns the snapshots creation mode.
        /// </summary>
        void GetSnapshotsCreationMode(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<string> GetSnapshotsCreationModeAsync();
        string GetSnapshotsCreationMode();

        /// <summary>
        /// Lists the recorded new events.
        /// </summary>
        void ListRecordedNewEvents(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<List<SnapshotEvent>> ListRecordedNewEventsAsync();
        List<SnapshotEvent> ListRecordedNewEvents();

        /// <summary>
        /// Returns whether a secure reset is supported.
        /// </summary>
        void IsSecureResetSupported(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> IsSecureResetSupportedAsync();
        bool IsSecureResetSupported();

        /// <summary>
        /// Returns whether a snapshot creation is running.
        /// </summary>
        void IsSnapshotCreationRunning(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> IsSnapshotCreationRunningAsync();
        bool IsSnapshotCreationRunning();

        /// <summary>
        /// Returns the result of the last snapshot creation.
        /// </summary>
        void GetLastSnapshotCreationResult(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<SnapshotCreationResult> GetLastSnapshotCreationResultAsync();
        SnapshotCreationResult GetLastSnapshotCreationResult();

        /// <summary>
        /// Stops the running snapshot creation.
        /// </summary>
        void StopSnapshotCreation(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        Task<bool> StopSnapshotCreationAsync();
        bool StopSnapshotCreation();

        /// <summary>
        /// Starts the agent service when it is not running.
        /// </summary>
        bool StartServiceOSEngine();
        Task<bool> StartServiceOSEngineAsync();
        void StartServiceOSEngine(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);

        /// <summary>
        /// Returns the Instant Restore protection level's name.
        /// </summary>
        Task<string> GetProtectionLevelAsync();

        /// <summary>
        /// Sets the Instant Restore protection level by name or number.
        /// </summary>
        Task<bool> SetProtectionLevelAsync(string protectionLevel);

        /// <summary>
        /// Writes a configuration file of a name and a value.
        /// </summary>
        void SetConfig(string configName, string configValue, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback);
        bool SetConfig(string configName, string configValue);
        Task<bool> SetConfigAsync(string configName, string configValue);

        /// <summary>
        /// Sends the OTP telemetry event over the current connection.
        /// </summary>
        void GenerateOTPTelemetryEvent();
    }
}
