using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Torritix.ServiceOS
{
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "SnapshotCreationStatusResultData", Namespace = "Torritix/ServiceOS/V1")]
    public class SnapshotCreationStatusResultData : IExtensibleDataObject
    {
        #region Fields & Properties

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string DetailsField;

        private SnapshotCreationStatusData StatusField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public string Details
        {
            get
            {
                return this.DetailsField;
            }
            set
            {
                this.DetailsField = value;
            }
        }

        [DataMemberAttribute()]
        public SnapshotCreationStatusData Status
        {
            get
            {
                return this.StatusField;
            }
            set
            {
                this.StatusField = value;
            }
        }
        #endregion
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "SnapshotData", Namespace = "Torritix/ServiceOS/V1")]
    public class SnapshotData : object, IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string AttributeField;

        private System.DateTime CreationTimeField;

        private string DescriptionField;

        private Torritix.ServiceOS.SnapshotEventData[] EventsField;

        private int IDField;

        private int TypeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public string Attribute
        {
            get
            {
                return this.AttributeField;
            }
            set
            {
                this.AttributeField = value;
            }
        }

        [DataMemberAttribute()]
        public System.DateTime CreationTime
        {
            get
            {
                return this.CreationTimeField;
            }
            set
            {
                this.CreationTimeField = value;
            }
        }

        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                this.DescriptionField = value;
            }
        }

        [DataMemberAttribute()]
        public Torritix.ServiceOS.SnapshotEventData[] Events
        {
            get
            {
                return this.EventsField;
            }
            set
            {
                this.EventsField = value;
            }
        }

        [DataMemberAttribute()]
        public int ID
        {
            get
            {
                return this.IDField;
            }
            set
            {
                this.IDField = value;
            }
        }

        [DataMemberAttribute()]
        public int Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                this.TypeField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "SnapshotEventData", Namespace = "Torritix/ServiceOS/V1")]
    public class SnapshotEventData : IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private System.DateTime CreationTimeField;

        private string DescriptionField;

        private int IDField;

        private int ProtectionStatusField;

        private int TypeField;

        private string VersionField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public System.DateTime CreationTime
        {
            get
            {
                return this.CreationTimeField;
            }
            set
            {
                this.CreationTimeField = value;
            }
        }

        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                this.DescriptionField = value;
            }
        }

        [DataMemberAttribute()]
        public int ID
        {
            get
            {
                return this.IDField;
            }
            set
            {
                this.IDField = value;
            }
        }

        [DataMemberAttribute()]
        public int ProtectionStatus
        {
            get
            {
                return this.ProtectionStatusField;
            }
            set
            {
                this.ProtectionStatusField = value;
            }
        }

        [DataMemberAttribute()]
        public int Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                this.TypeField = value;
            }
        }

        [DataMemberAttribute()]
        public string Version
        {
            get
            {
                return this.VersionField;
            }
            set
            {
                this.VersionField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "ApplySnapshotResultData", Namespace = "Torritix/ServiceOS/V1")]
    public class ApplySnapshotResultData : object, IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private Torritix.ServiceOS.SnapshotData AppliedSnapshotField;

        private System.DateTime AppliedTimeField;

        private string ResultField;

        private Torritix.ServiceOS.SnapshotEventData[] RolledBackEventsField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public Torritix.ServiceOS.SnapshotData AppliedSnapshot
        {
            get
            {
                return this.AppliedSnapshotField;
            }
            set
            {
                this.AppliedSnapshotField = value;
            }
        }

        [DataMemberAttribute()]
        public System.DateTime AppliedTime
        {
            get
            {
                return this.AppliedTimeField;
            }
            set
            {
                this.AppliedTimeField = value;
            }
        }

        [DataMemberAttribute()]
        public string Result
        {
            get
            {
                return this.ResultField;
            }
            set
            {
                this.ResultField = value;
            }
        }

        [DataMemberAttribute()]
        public Torritix.ServiceOS.SnapshotEventData[] RolledBackEvents
        {
            get
            {
                return this.RolledBackEventsField;
            }
            set
            {
                this.RolledBackEventsField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "ServiceException", Namespace = "Torritix/ServiceOS/V1")]
    public class ServiceException : object, IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string MessageField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public string Message
        {
            get
            {
                return this.MessageField;
            }
            set
            {
                this.MessageField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class InstantRestoreWcfServiceClient : DuplexClientBase<IInstantRestoreWcfService>, IInstantRestoreWcfService
    {
        public InstantRestoreWcfServiceClient(InstanceContext callbackInstance) :
            base(callbackInstance)
        {
        }

        public InstantRestoreWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName) :
            base(callbackInstance, endpointConfigurationName)
        {
        }

        public InstantRestoreWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public InstantRestoreWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public InstantRestoreWcfServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(callbackInstance, binding, remoteAddress)
        {
        }

        public bool RegisterInstantRestoreClient(string name, string version)
        {
            return base.Channel.RegisterInstantRestoreClient(name, version);
        }

        public Task<bool> RegisterInstantRestoreClientAsync(string name, string version)
        {
            return base.Channel.RegisterInstantRestoreClientAsync(name, version);
        }

        public bool UnregisterInstantRestoreClient()
        {
            return base.Channel.UnregisterInstantRestoreClient();
        }

        public Task<bool> UnregisterInstantRestoreClientAsync()
        {
            return base.Channel.UnregisterInstantRestoreClientAsync();
        }

        public bool EnableInstantRestore(bool enable)
        {
            return base.Channel.EnableInstantRestore(enable);
        }

        public Task<bool> EnableInstantRestoreAsync(bool enable)
        {
            return base.Channel.EnableInstantRestoreAsync(enable);
        }

        public bool ResetInstantRestore()
        {
            return base.Channel.ResetInstantRestore();
        }

        public Task<bool> ResetInstantRestoreAsync()
        {
            return base.Channel.ResetInstantRestoreAsync();
        }

        public bool IsInstantRestoreInstalled()
        {
            return base.Channel.IsInstantRestoreInstalled();
        }

        public Task<bool> IsInstantRestoreInstalledAsync()
        {
            return base.Channel.IsInstantRestoreInstalledAsync();
        }

        public bool IsInstantRestoreEnabled()
        {
            return base.Channel.IsInstantRestoreEnabled();
        }

        public Task<bool> IsInstantRestoreEnabledAsync()
        {
            return base.Channel.IsInstantRestoreEnabledAsync();
        }

        public SnapshotCreationStatusResultData SnapshotCreationFeatureStatus()
        {
            return base.Channel.SnapshotCreationFeatureStatus();
        }

        public Task<SnapshotCreationStatusResultData> SnapshotCreationFeatureStatusAsync()
        {
            return base.Channel.SnapshotCreationFeatureStatusAsync();
        }

        public string SetSnapshotsSpaceQuota(int volumeTotalSpaceMB)
        {
            return base.Channel.SetSnapshotsSpaceQuota(volumeTotalSpaceMB);
        }

        public Task<string> SetSnapshotsSpaceQuotaAsync(int volumeTotalSpaceMB)
        {
            return base.Channel.SetSnapshotsSpaceQuotaAsync(volumeTotalSpaceMB);
        }

        public int GetSnapshotsSpaceQuota()
        {
            return base.Channel.GetSnapshotsSpaceQuota();
        }

        public Task<int> GetSnapshotsSpaceQuotaAsync()
        {
            return base.Channel.GetSnapshotsSpaceQuotaAsync();
        }

        public int GetMinimumSnapshotsSpaceQuota()
        {
            return base.Channel.GetMinimumSnapshotsSpaceQuota();
        }

        public Task<int> GetMinimumSnapshotsSpaceQuotaAsync()
        {
            return base.Channel.GetMinimumSnapshotsSpaceQuotaAsync();
        }

        public int GetRecommendedSnapshotsSpaceQuota()
        {
            return base.Channel.GetRecommendedSnapshotsSpaceQuota();
        }

        public Task<int> GetRecommendedSnapshotsSpaceQuotaAsync()
        {
            return base.Channel.GetRecommendedSnapshotsSpaceQuotaAsync();
        }

        public int GetMaximumSnapshotsSpaceQuota()
        {
            return base.Channel.GetMaximumSnapshotsSpaceQuota();
        }

        public Task<int> GetMaximumSnapshotsSpaceQuotaAsync()
        {
            return base.Channel.GetMaximumSnapshotsSpaceQuotaAsync();
        }

        public int GetSnapshotsUsedSpace()
        {
            return base.Channel.GetSnapshotsUsedSpace();
        }

        public Task<int> GetSnapshotsUsedSpaceAsync()
        {
            return base.Channel.GetSnapshotsUsedSpaceAsync();
        }

        public int GetSnapshotsCount()
        {
            return base.Channel.GetSnapshotsCount();
        }

        public Task<int> GetSnapshotsCountAsync()
        {
            return base.Channel.GetSnapshotsCountAsync();
        }

        public SnapshotData[] ListSnapshots()
        {
            return base.Channel.ListSnapshots();
        }

        public Task<SnapshotData[]> ListSnapshotsAsync()
        {
            return base.Channel.ListSnapshotsAsync();
        }

        public string CreateSnapshot(string description, bool force, bool ifNeededOnly, bool runInBackground)
        {
            return base.Channel.CreateSnapshot(description, force, ifNeededOnly, runInBackground);
        }

        public Task<string> CreateSnapshotAsync(string description, bool force, bool ifNeededOnly, bool runInBackground)
        {
            return base.Channel.CreateSnapshotAsync(description, force, ifNeededOnly, runInBackground);
        }

        public bool RecordNewEvents()
        {
            return base.Channel.RecordNewEvents();
        }

        public Task<bool> RecordNewEventsAsync()
        {
            return base.Channel.RecordNewEventsAsync();
        }

        public SnapshotEventData[] ListRecordedNewEvents()
        {
            return base.Channel.ListRecordedNewEvents();
        }

        public Task<SnapshotEventData[]> ListRecordedNewEventsAsync()
        {
            return base.Channel.ListRecordedNewEventsAsync();
        }

        public bool ApplySnapshot(int snapshotId, bool suspendBitLocker)
        {
            return base.Channel.ApplySnapshot(snapshotId, suspendBitLocker);
        }

        public Task<bool> ApplySnapshotAsync(int snapshotId, bool suspendBitLocker)
        {
            return base.Channel.ApplySnapshotAsync(snapshotId, suspendBitLocker);
        }

        public string GetApplySnapshotResult()
        {
            return base.Channel.GetApplySnapshotResult();
        }

        public Task<string> GetApplySnapshotResultAsync()
        {
            return base.Channel.GetApplySnapshotResultAsync();
        }

        public ApplySnapshotResultData GetApplySnapshotCompleteResult()
        {
            return base.Channel.GetApplySnapshotCompleteResult();
        }

        public Task<ApplySnapshotResultData> GetApplySnapshotCompleteResultAsync()
        {
            return base.Channel.GetApplySnapshotCompleteResultAsync();
        }

        public string DeleteLatestSnapshot()
        {
            return base.Channel.DeleteLatestSnapshot();
        }

        public Task<string> DeleteLatestSnapshotAsync()
        {
            return base.Channel.DeleteLatestSnapshotAsync();
        }

        public string GetSnapshotsCreationMode()
        {
            return base.Channel.GetSnapshotsCreationMode();
        }

        public Task<string> GetSnapshotsCreationModeAsync()
        {
            return base.Channel.GetSnapshotsCreationModeAsync();
        }

        public bool StopSnapshotCreation()
        {
            return base.Channel.StopSnapshotCreation();
        }

        public Task<bool> StopSnapshotCreationAsync()
        {
            return base.Channel.StopSnapshotCreationAsync();
        }

        public string GetLastSnapshotCreationResult()
        {
            return base.Channel.GetLastSnapshotCreationResult();
        }

        public Task<string> GetLastSnapshotCreationResultAsync()
        {
            return base.Channel.GetLastSnapshotCreationResultAsync();
        }

        public bool IsSnapshotCreationRunning()
        {
            return base.Channel.IsSnapshotCreationRunning();
        }

        public Task<bool> IsSnapshotCreationRunningAsync()
        {
            return base.Channel.IsSnapshotCreationRunningAsync();
        }

        public bool SetProtectionLevel(InstantRestoreProtectLevel protectLevel)
        {
            return base.Channel.SetProtectionLevel(protectLevel);
        }

        public Task<bool> SetProtectionLevelAsync(InstantRestoreProtectLevel protectLevel)
        {
            return base.Channel.SetProtectionLevelAsync(protectLevel);
        }

        public InstantRestoreProtectLevel GetProtectionLevel()
        {
            return base.Channel.GetProtectionLevel();
        }

        public Task<InstantRestoreProtectLevel> GetProtectionLevelAsync()
        {
            return base.Channel.GetProtectionLevelAsync();
        }

        public void GenerateOTPTelemetryEvent()
        {
            base.Channel.GenerateOTPTelemetryEvent();
        }

        public Task GenerateOTPTelemetryEventAsync()
        {
            return base.Channel.GenerateOTPTelemetryEventAsync();
        }
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class OSRecoveryWcfServiceClient : DuplexClientBase<IOSRecoveryWcfService>, IOSRecoveryWcfService
    {

        public OSRecoveryWcfServiceClient(InstanceContext callbackInstance) :
            base(callbackInstance)
        {
        }

        public OSRecoveryWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName) :
            base(callbackInstance, endpointConfigurationName)
        {
        }

        public OSRecoveryWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public OSRecoveryWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public OSRecoveryWcfServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(callbackInstance, binding, remoteAddress)
        {
        }

        public bool RegisterOSRecoveryClient(string name, string version)
        {
            return base.Channel.RegisterOSRecoveryClient(name, version);
        }

        public Task<bool> RegisterOSRecoveryClientAsync(string name, string version)
        {
            return base.Channel.RegisterOSRecoveryClientAsync(name, version);
        }

        public bool UnregisterOSRecoveryClient()
        {
            return base.Channel.UnregisterOSRecoveryClient();
        }

        public Task<bool> UnregisterOSRecoveryClientAsync()
        {
            return base.Channel.UnregisterOSRecoveryClientAsync();
        }

        public string GetHostVersion()
        {
            return base.Channel.GetHostVersion();
        }

        public Task<string> GetHostVersionAsync()
        {
            return base.Channel.GetHostVersionAsync();
        }

        public bool ApplyOSReset(bool secureReset, bool suspendBitLocker)
        {
            return base.Channel.ApplyOSReset(secureReset, suspendBitLocker);
        }

        public Task<bool> ApplyOSResetAsync(bool secureReset, bool suspendBitLocker)
        {
            return base.Channel.ApplyOSResetAsync(secureReset,suspendBitLocker);
        }

        public bool SetNextBootToServiceOS(bool bSet)
        {
            return base.Channel.SetNextBootToServiceOS(bSet);
        }

        public Task<bool> SetNextBootToServiceOSAsync(bool bSet)
        {
            return base.Channel.SetNextBootToServiceOSAsync(bSet);
        }

        public bool IsSecureResetSupported()
        {
            return base.Channel.IsSecureResetSupported();
        }

        public Task<bool> IsSecureResetSupportedAsync()
        {
            return base.Channel.IsSecureResetSupportedAsync();
        }

    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DiskCloningWcfServiceClient : DuplexClientBase<IDiskCloningWcfService>, IDiskCloningWcfService
    {

        public DiskCloningWcfServiceClient(InstanceContext callbackInstance) :
            base(callbackInstance)
        {
        }

        public DiskCloningWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName) :
            base(callbackInstance, endpointConfigurationName)
        {
        }

        public DiskCloningWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public DiskCloningWcfServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public DiskCloningWcfServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(callbackInstance, binding, remoteAddress)
        {
        }

        public bool RegisterDiskCloningClient(string name, string version)
        {
            return base.Channel.RegisterDiskCloningClient(name, version);
        }

        public Task<bool> RegisterDiskCloningClientAsync(string name, string version)
        {
            return base.Channel.RegisterDiskCloningClientAsync(name, version);
        }

        public bool UnregisterDiskCloningClient()
        {
            return base.Channel.UnregisterDiskCloningClient();
        }

        public Task<bool> UnregisterDiskCloningClientAsync()
        {
            return base.Channel.UnregisterDiskCloningClientAsync();
        }

        public bool ApplyDiskCloning(bool suspendBitLocker)
        {
            return base.Channel.ApplyDiskCloning(suspendBitLocker);

        }

        public Task<bool> ApplyDiskCloningAsync(bool suspendBitLocker)
        {
            return base.Channel.ApplyDiskCloningAsync(suspendBitLocker);
        }
    }

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "SnapshotCreationStatusData", Namespace = "Torritix/ServiceOS/V1")]
    public enum SnapshotCreationStatusData : int
    {
        [EnumMemberAttribute()]
        SUCCESS = 0,

        [EnumMemberAttribute()]
        FAILED = 1,
    }

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "OSRecoveryPreSetupStatusData", Namespace = "Torritix/ServiceOS/V1")]
    public enum OSRecoveryPreSetupStatusData : int
    {
        [EnumMemberAttribute()]
        PRESETUP_SUCCESS = 0,

        [EnumMemberAttribute()]
        PRESETUP_FAILED = 1,
    }

    /// <summary>
    /// The same scale as SnapshotEvent.ProtectionStatus.
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "InstantRestoreProtectLevel", Namespace = "Torritix/ServiceOS/V1")]
    public enum InstantRestoreProtectLevel : int
    {
        [EnumMemberAttribute()]
        NOT_PROTECTED = 0,

        [EnumMemberAttribute()]
        PARTIALLY_PROTECTED = 1,

        [EnumMemberAttribute()]
        FULLY_PROTECTED = 2,

        [EnumMemberAttribute()]
        UNKNOWN = 3,
    }
}
