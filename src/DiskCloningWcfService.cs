namespace Torritix.ServiceOS {
    using System;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Torritix/ServiceOS/V1", ConfigurationName="Torritix.ServiceOS.IDiskCloningWcfService", CallbackContract=typeof(IDiskCloningWcfServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IDiskCloningWcfService {
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/RegisterDiskCloningClient", ReplyAction="Torritix/ServiceOS/V1/IDiskCloningWcfService/RegisterDiskCloningClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/ServiceException", Name="ServiceException")]
        bool RegisterDiskCloningClient(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/RegisterDiskCloningClient", ReplyAction="Torritix/ServiceOS/V1/IDiskCloningWcfService/RegisterDiskCloningClientResponse")]
        System.Threading.Tasks.Task<bool> RegisterDiskCloningClientAsync(string name, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/UnregisterDiskCloningClient", ReplyAction="Torritix/ServiceOS/V1/IDiskCloningWcfService/UnregisterDiskCloningClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/ServiceException", Name="ServiceException")]
        bool UnregisterDiskCloningClient();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/UnregisterDiskCloningClient", ReplyAction="Torritix/ServiceOS/V1/IDiskCloningWcfService/UnregisterDiskCloningClientResponse")]
        System.Threading.Tasks.Task<bool> UnregisterDiskCloningClientAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/ApplyDiskCloning", ReplyAction="Torritix/ServiceOS/V1/IDiskCloningWcfService/ApplyDiskCloningResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/ServiceException", Name="ServiceException")]
        bool ApplyDiskCloning(bool suspendBitLocker);
        
        [System.ServiceModel.OperationContractAttribute(Action="Torritix/ServiceOS/V1/IDiskCloningWcfService/ApplyDiskCloning", ReplyAction="Torritix/ServiceOS/V1/IDiskCloningWcfService/ApplyDiskCloningResponse")]
        System.Threading.Tasks.Task<bool> ApplyDiskCloningAsync(bool suspendBitLocker);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDiskCloningWcfServiceCallback {
        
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
