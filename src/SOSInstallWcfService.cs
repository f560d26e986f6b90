namespace Torritix.ServiceOS {
    using System;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Torritix/ServiceOS/V1", ConfigurationName="Torritix.ServiceOS.ISOSInstallWcfService", CallbackContract=typeof(ISOSInstallWcfServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface ISOSInstallWcfService {
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/GetInstallerVersion", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/GetInstallerVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/ServiceException", Name="ServiceException")]
        string GetInstallerVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/GetInstallerVersion", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/GetInstallerVersionResponse")]
        System.Threading.Tasks.Task<string> GetInstallerVersionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/RegisterPartitionMgmtClient", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/RegisterPartitionMgmtClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/ServiceException", Name="ServiceException")]
        bool RegisterPartitionMgmtClient(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/RegisterPartitionMgmtClient", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/RegisterPartitionMgmtClientResponse")]
        System.Threading.Tasks.Task<bool> RegisterPartitionMgmtClientAsync(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/UnregisterPartitionMgmtClient", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/UnregisterPartitionMgmtClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/ServiceException", Name="ServiceException")]
        void UnregisterPartitionMgmtClient();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/UnregisterPartitionMgmtClient", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/UnregisterPartitionMgmtClientResponse")]
        System.Threading.Tasks.Task UnregisterPartitionMgmtClientAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/OSRecoveryPreSetup", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/OSRecoveryPreSetupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/ServiceException", Name="ServiceException")]
        OSRecoveryPreSetupStatusData OSRecoveryPreSetup(bool userConsent);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/OSRecoveryPreSetup", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/OSRecoveryPreSetupResponse")]
        System.Threading.Tasks.Task<OSRecoveryPreSetupStatusData> OSRecoveryPreSetupAsync(bool userConsent);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/CleanupRepairOperationStatus", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/CleanupRepairOperationStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/ServiceException", Name="ServiceException")]
        bool CleanupRepairOperationStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/ISOSInstallWcfService/CleanupRepairOperationStatus", ReplyAction="Torritix/ServiceOS/V1/ISOSInstallWcfService/CleanupRepairOperationStatusResponse")]
        System.Threading.Tasks.Task<bool> CleanupRepairOperationStatusAsync();
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISOSInstallWcfServiceCallback {
        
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
