namespace Torritix.ServiceOS {
    using System;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Torritix/ServiceOS/V1", ConfigurationName="Torritix.ServiceOS.IInstantRestoreWcfService", CallbackContract=typeof(IInstantRestoreWcfServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IInstantRestoreWcfService {
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RegisterInstantRestoreClient", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RegisterInstantRestoreClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool RegisterInstantRestoreClient(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RegisterInstantRestoreClient", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RegisterInstantRestoreClientResponse")]
        System.Threading.Tasks.Task<bool> RegisterInstantRestoreClientAsync(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/UnregisterInstantRestoreClient", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/UnregisterInstantRestoreClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool UnregisterInstantRestoreClient();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/UnregisterInstantRestoreClient", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/UnregisterInstantRestoreClientResponse")]
        System.Threading.Tasks.Task<bool> UnregisterInstantRestoreClientAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/EnableInstantRestore", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/EnableInstantRestoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool EnableInstantRestore(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/EnableInstantRestore", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/EnableInstantRestoreResponse")]
        System.Threading.Tasks.Task<bool> EnableInstantRestoreAsync(bool enable);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ResetInstantRestore", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ResetInstantRestoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool ResetInstantRestore();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ResetInstantRestore", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ResetInstantRestoreResponse")]
        System.Threading.Tasks.Task<bool> ResetInstantRestoreAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreInstalled", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreInstalledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool IsInstantRestoreInstalled();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreInstalled", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreInstalledResponse")]
        System.Threading.Tasks.Task<bool> IsInstantRestoreInstalledAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreEnabled", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreEnabledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool IsInstantRestoreEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreEnabled", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsInstantRestoreEnabledResponse")]
        System.Threading.Tasks.Task<bool> IsInstantRestoreEnabledAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SnapshotCreationFeatureStatus", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SnapshotCreationFeatureStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        SnapshotCreationStatusResultData SnapshotCreationFeatureStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SnapshotCreationFeatureStatus", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SnapshotCreationFeatureStatusResponse")]
        System.Threading.Tasks.Task<SnapshotCreationStatusResultData> SnapshotCreationFeatureStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetSnapshotsSpaceQuotaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        string SetSnapshotsSpaceQuota(int volumeTotalSpaceMB);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetSnapshotsSpaceQuotaResponse")]
        System.Threading.Tasks.Task<string> SetSnapshotsSpaceQuotaAsync(int volumeTotalSpaceMB);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsSpaceQuotaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        int GetSnapshotsSpaceQuota();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsSpaceQuotaResponse")]
        System.Threading.Tasks.Task<int> GetSnapshotsSpaceQuotaAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMinimumSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMinimumSnapshotsSpaceQuotaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        int GetMinimumSnapshotsSpaceQuota();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMinimumSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMinimumSnapshotsSpaceQuotaResponse")]
        System.Threading.Tasks.Task<int> GetMinimumSnapshotsSpaceQuotaAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetRecommendedSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetRecommendedSnapshotsSpaceQuotaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        int GetRecommendedSnapshotsSpaceQuota();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetRecommendedSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetRecommendedSnapshotsSpaceQuotaResponse")]
        System.Threading.Tasks.Task<int> GetRecommendedSnapshotsSpaceQuotaAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMaximumSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMaximumSnapshotsSpaceQuotaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        int GetMaximumSnapshotsSpaceQuota();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMaximumSnapshotsSpaceQuota", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetMaximumSnapshotsSpaceQuotaResponse")]
        System.Threading.Tasks.Task<int> GetMaximumSnapshotsSpaceQuotaAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsUsedSpace", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsUsedSpaceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        int GetSnapshotsUsedSpace();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsUsedSpace", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsUsedSpaceResponse")]
        System.Threading.Tasks.Task<int> GetSnapshotsUsedSpaceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCount", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        int GetSnapshotsCount();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCount", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCountResponse")]
        System.Threading.Tasks.Task<int> GetSnapshotsCountAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListSnapshots", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListSnapshotsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        SnapshotData[] ListSnapshots();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListSnapshots", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListSnapshotsResponse")]
        System.Threading.Tasks.Task<SnapshotData[]> ListSnapshotsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/CreateSnapshot", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/CreateSnapshotResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        string CreateSnapshot(string description, bool force, bool ifNeededOnly, bool runInBackground);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/CreateSnapshot", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/CreateSnapshotResponse")]
        System.Threading.Tasks.Task<string> CreateSnapshotAsync(string description, bool force, bool ifNeededOnly, bool runInBackground);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RecordNewEvents", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RecordNewEventsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool RecordNewEvents();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RecordNewEvents", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/RecordNewEventsResponse")]
        System.Threading.Tasks.Task<bool> RecordNewEventsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListRecordedNewEvents", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListRecordedNewEventsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        SnapshotEventData[] ListRecordedNewEvents();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListRecordedNewEvents", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ListRecordedNewEventsResponse")]
        System.Threading.Tasks.Task<SnapshotEventData[]> ListRecordedNewEventsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ApplySnapshot", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ApplySnapshotResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool ApplySnapshot(int snapshotId, bool suspendBitLocker);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ApplySnapshot", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ApplySnapshotResponse")]
        System.Threading.Tasks.Task<bool> ApplySnapshotAsync(int snapshotId, bool suspendBitLocker);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotResult", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotResultResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        string GetApplySnapshotResult();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotResult", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotResultResponse")]
        System.Threading.Tasks.Task<string> GetApplySnapshotResultAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotCompleteResult", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotCompleteResultResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        ApplySnapshotResultData GetApplySnapshotCompleteResult();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotCompleteResult", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetApplySnapshotCompleteResultResponse")]
        System.Threading.Tasks.Task<ApplySnapshotResultData> GetApplySnapshotCompleteResultAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/DeleteLatestSnapshot", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/DeleteLatestSnapshotResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        string DeleteLatestSnapshot();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/DeleteLatestSnapshot", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/DeleteLatestSnapshotResponse")]
        System.Threading.Tasks.Task<string> DeleteLatestSnapshotAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCreationMode", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCreationModeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        string GetSnapshotsCreationMode();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCreationMode", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetSnapshotsCreationModeResponse")]
        System.Threading.Tasks.Task<string> GetSnapshotsCreationModeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/StopSnapshotCreation", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/StopSnapshotCreationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool StopSnapshotCreation();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/StopSnapshotCreation", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/StopSnapshotCreationResponse")]
        System.Threading.Tasks.Task<bool> StopSnapshotCreationAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetLastSnapshotCreationResult", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetLastSnapshotCreationResultResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        string GetLastSnapshotCreationResult();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetLastSnapshotCreationResult", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetLastSnapshotCreationResultResponse")]
        System.Threading.Tasks.Task<string> GetLastSnapshotCreationResultAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsSnapshotCreationRunning", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsSnapshotCreationRunningResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool IsSnapshotCreationRunning();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsSnapshotCreationRunning", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/IsSnapshotCreationRunningResponse")]
        System.Threading.Tasks.Task<bool> IsSnapshotCreationRunningAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetProtectionLevel", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetProtectionLevelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        bool SetProtectionLevel(InstantRestoreProtectLevel protectLevel);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetProtectionLevel", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/SetProtectionLevelResponse")]
        System.Threading.Tasks.Task<bool> SetProtectionLevelAsync(InstantRestoreProtectLevel protectLevel);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetProtectionLevel", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetProtectionLevelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        InstantRestoreProtectLevel GetProtectionLevel();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetProtectionLevel", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GetProtectionLevelResponse")]
        System.Threading.Tasks.Task<InstantRestoreProtectLevel> GetProtectionLevelAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GenerateOTPTelemetryEvent", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GenerateOTPTelemetryEventResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/ServiceException", Name="ServiceException")]
        void GenerateOTPTelemetryEvent();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GenerateOTPTelemetryEvent", ReplyAction="Torritix/ServiceOS/V1/IInstantRestoreWcfService/GenerateOTPTelemetryEventResponse")]
        System.Threading.Tasks.Task GenerateOTPTelemetryEventAsync();
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IInstantRestoreWcfServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Torritix/ServiceOS/V1/IServiceOSWcfService/OnServiceNotifyResult")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SnapshotCreationStatusResultData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SnapshotCreationStatusData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SnapshotData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SnapshotData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SnapshotEventData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SnapshotEventData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApplySnapshotResultData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstantRestoreProtectLevel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OSRecoveryPreSetupStatusData))]
        void OnServiceNotifyResult(object context, string result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Torritix/ServiceOS/V1/IServiceOSWcfService/OnServiceNotifyProgression")]
        void OnServiceNotifyProgression(string operation, int progress);
    }
}
