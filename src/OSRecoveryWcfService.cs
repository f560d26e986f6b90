namespace Torritix.ServiceOS {
    using System;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Torritix/ServiceOS/V1", ConfigurationName="Torritix.ServiceOS.IOSRecoveryWcfService", CallbackContract=typeof(IOSRecoveryWcfServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IOSRecoveryWcfService {
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/RegisterOSRecoveryClient", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/RegisterOSRecoveryClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ServiceException", Name="ServiceException")]
        bool RegisterOSRecoveryClient(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/RegisterOSRecoveryClient", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/RegisterOSRecoveryClientResponse")]
        System.Threading.Tasks.Task<bool> RegisterOSRecoveryClientAsync(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/UnregisterOSRecoveryClient", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/UnregisterOSRecoveryClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ServiceException", Name="ServiceException")]
        bool UnregisterOSRecoveryClient();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/UnregisterOSRecoveryClient", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/UnregisterOSRecoveryClientResponse")]
        System.Threading.Tasks.Task<bool> UnregisterOSRecoveryClientAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/GetHostVersion", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/GetHostVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ServiceException", Name="ServiceException")]
        string GetHostVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/GetHostVersion", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/GetHostVersionResponse")]
        System.Threading.Tasks.Task<string> GetHostVersionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ApplyOSReset", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ApplyOSResetResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ServiceException", Name="ServiceException")]
        bool ApplyOSReset(bool secureReset, bool suspendBitLocker);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ApplyOSReset", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ApplyOSResetResponse")]
        System.Threading.Tasks.Task<bool> ApplyOSResetAsync(bool secureReset, bool suspendBitLocker);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/SetNextBootToServiceOS", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/SetNextBootToServiceOSResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ServiceException", Name="ServiceException")]
        bool SetNextBootToServiceOS(bool bSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/SetNextBootToServiceOS", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/SetNextBootToServiceOSResponse")]
        System.Threading.Tasks.Task<bool> SetNextBootToServiceOSAsync(bool bSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/IsSecureResetSupported", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/IsSecureResetSupportedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/ServiceException", Name="ServiceException")]
        bool IsSecureResetSupported();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IOSRecoveryWcfService/IsSecureResetSupported", ReplyAction="Torritix/ServiceOS/V1/IOSRecoveryWcfService/IsSecureResetSupportedResponse")]
        System.Threading.Tasks.Task<bool> IsSecureResetSupportedAsync();
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IOSRecoveryWcfServiceCallback {
        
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
