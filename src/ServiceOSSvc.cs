/*
 * Wraps a WCF client to a local agent service in a public SDK class. Each operation comes in three
 * forms: a callback form (async void, reporting through result and exception delegates), a Task
 * form and a blocking form. Every operation first runs Init, which checks that the system is
 * supported and the agent is installed and running, then lazily builds and starts the shared
 * wcfClient under a lock. A null reply or a plain CommunicationException clears wcfClient through
 * MethodCommException and reruns the operation, which reconnects in Init. Other failures go to
 * HandleOperationExceptions, which maps them to SDK exceptions, clears the client and then throws
 * or hands the exception to the callback.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.ServiceProcess;
using System.Linq;
using System.Threading.Tasks;
using Torritix.ServiceOS.Exceptions;
using static Torritix.ServiceOS.ServiceCallback;
using System.ServiceModel.Security;

namespace Torritix.ServiceOS
{
    /// <summary>
    /// Holds at most one connection at a time in wcfClient. Any method may set it to null, and the
    /// next Init rebuilds it, so one instance stays usable after errors and after Dispose.
    /// </summary>
    public class ServiceOSSvc : IServiceOSSvc, IDisposable
    {
        /// <summary>
        /// Created only by Init. It is set to null by every error handler, by MethodCommException
        /// and by Dispose. A null value means the next Init builds and starts a new client.
        /// </summary>
        private ServiceOSWcfClient wcfClient;
        /// <summary>
        /// Starts as DefaultLogger from the constructor and can be replaced by Setup. Init passes
        /// whichever logger is current at that moment to a newly built client.
        /// </summary>
        private ISDKLogger _logger;
        /// <summary>
        /// Set by each CreateSnapshot form and never cleared. ServiceOSNotifyProgress forwards
        /// every progress notification to the most recently set handler, whichever operation the
        /// notification belongs to.
        /// </summary>
        private ServiceOSProgressCallback OperationProgressHandler { get; set; }
        private ServiceOSBackgroundOperationResultCallback BackgroundOperationResultHandler { get; set; }

        /// <summary>
        /// The executing assembly's version, read once per instance. GetSDKVersion returns it, and
        /// Init passes it to wcfClient.Start whenever a connection is opened.
        /// </summary>
        private readonly string SERVICE_VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Messages for the SDK exceptions raised by Init and the error handlers; each is logged
        /// and becomes the Message of the exception the caller receives.
        /// </summary>
        private readonly string EX_SERVICE_NOT_AVAILABLE = "Service OS service is not available";
        private readonly string EX_UNAUTHORIZED_ACCESS = "Application is not authorize to call Service OS service";
        private readonly string EX_SYSTEM_NOT_SUPPORTED = "Service OS is not supported in current system";
        private readonly string EX_INSTANT_RESTORE_NOT_AVAILABLE = "Instant Restore feature is not available";
        private readonly string EX_METHOD_NOT_AVAILABLE = "Method is not supported by Service OS service";
        private readonly string EX_UNHANDLED_EXCEPTION = "Service OS Service connection throw unhandled exception";
        private readonly string EX_SERVICE_CRITICAL_FAILURE = "Service OS Service throw critical failure";
        private readonly string EX_SERVICE_NOT_RUNNING = "Service OS agent service is not running";
        private readonly string EX_SERVICE_NOT_INSTALLED = "Service OS agent service is not installed";
        private readonly string EX_SERVICE_DSP_MISSING = "Service OS partition is missing";
        private readonly string EX_DISK_CLONING_NOT_AVAILABLE = "Disk Cloning feature is not available";
        /// <summary>
        /// Compared with the Detail.Message of a FaultException&lt;ServiceException&gt; in
        /// HandleOperationExceptions to pick a specific SDK exception. Only an exact,
        /// case-sensitive match selects the specific exception; any other text falls through to the
        /// generic fault branch.
        /// </summary>
        private readonly string FAULTEX_SERVICE_CRITICAL_FAILURE = "SERVICE_CRITICAL_FAILURE";
        private readonly string FAULTEX_INSTANT_RESTORE_NOT_AVAILABLE = "INSTANT_RESTORE_NOT_AVAILABLE";
        private readonly string FAULTEX_DSP_IS_MISSING = "DSP_IS_MISSING";
        private readonly string FAULTEX_DISK_CLONING_NOT_AVAILABLE = "DISK_CLONING_NOT_AVAILABLE";

        /// <summary>
        /// Serializes Init so that two threads cannot both see a null wcfClient and each build and
        /// start a client.
        /// </summary>
        private readonly object initLock = new object();
        /// <summary>
        /// Chosen once in the constructor and used for every installed and running check in Init
        /// and in the StartServiceOSEngine forms.
        /// </summary>
        private string agentServiceName = string.Empty;
        

        /// <summary>
        /// Uses a default logger until Setup is called, so the service-name check in this
        /// constructor logs through DefaultLogger.
        /// </summary>
        public ServiceOSSvc()
        {
            _logger = new DefaultLogger();
            // Picks one of the two agent service names exposed by ServiceUtils, based on a
            // ServiceUtils check. The name is not revisited later, even if Setup supplies another
            // logger.
            agentServiceName = ServiceUtils.IsAlienware(_logger) ? ServiceUtils.AgentAlienwareServiceName : ServiceUtils.AgentTorritixServiceName;
        }

        /// <summary>
        /// Only replaces the logger and opens no connection. Call it before other methods so that
        /// their log lines, and the logger handed to a newly built client, use the new logger.
        /// </summary>
        public void Setup(ISDKLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Needs no agent and no connection: the value comes from this assembly's metadata.
        /// </summary>
        public string GetSDKVersion()
        {
            _logger.Info("[SOSSDK] GetSDKVersion: " + SERVICE_VERSION);

            return SERVICE_VERSION;
        }

        /// <summary>
        /// Callback form. If Init fails, exceptionCallback receives the SDK exception and
        /// resultCallback is not called. A successful reply goes to resultCallback together with
        /// the caller's context.
        /// </summary>
        public async void GetServiceVersion(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            // Init returns false only after it has passed the failure to exceptionCallback. With a
            // null exceptionCallback, Init throws instead of returning.
            if (Init(context, exceptionCallback))
            {
                try
                {
                    // The await resumes on the caller's synchronization context when one exists,
                    // so resultCallback normally runs on that context.
                    var version = await wcfClient?.OSRecoverySvc.GetHostVersionAsync();
                    if (version == null)
                    {
                        // A plain CommunicationException passes the catch filter below, so a null
                        // version is treated exactly like a dropped connection: the client is
                        // cleared and the call is retried.
                        throw new CommunicationException();
                    }
                    _logger.Info("[SOSSDK] GetServiceVersion: " + version);
                    resultCallback?.Invoke(context, version);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    // The filter admits only plain communication failures.
                    // ActionNotSupportedException and FaultException also derive from
                    // CommunicationException, but they skip this branch and go to
                    // HandleOperationExceptions. Clearing the client makes the next Init
                    // reconnect.
                    MethodCommException();
                    // The retry is a new async void call that is not awaited, so this call
                    // finishes at once and the retry reports through the same callbacks. No
                    // attempt count is kept: the chain stops only when a call succeeds or fails in
                    // some other way.
                    GetServiceVersion(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    // Because a callback is supplied, the mapped SDK exception goes to
                    // exceptionCallback rather than being thrown out of this async void method.
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Init is called without a callback, so an unsupported system or a missing or
        /// stopped agent throws an SDK exception before the try block is entered.
        /// </summary>
        public async Task<string> GetServiceVersionAsync()
        {
            Init();
            string version = string.Empty;
            try
            {
                // A null client skips the call and leaves version as an empty string. That passes
                // the null check below, so an empty string is returned.
                if (wcfClient != null)
                {
                    version = await wcfClient.OSRecoverySvc.GetHostVersionAsync();
                }
                if (version == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] GetServiceVersion: " + version);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // The retry calls the blocking GetServiceVersion, not this method, so the second
                // attempt blocks the thread that resumed the await.
                version = GetServiceVersion();
            }
            catch (Exception ex)
            {
                // No callback is given, so every branch of HandleOperationExceptions throws. The
                // return below is reached only after success or a successful retry.
                HandleOperationExceptions(ex);
            }
            
            return version;
        }

        /// <summary>
        /// Blocking form. A null client and a null reply both become a CommunicationException, so
        /// the method clears the client and calls itself. Init in the nested call either reconnects
        /// or throws.
        /// </summary>
        public string GetServiceVersion()
        {
           Init();
           string version = string.Empty;
            try
            {
                // The null-conditional yields null when no client exists, and that null takes the
                // same reconnect path as a failed call.
                version = wcfClient?.OSRecoverySvc.GetHostVersion();
                if (version == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] GetServiceVersion: " + version);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // Recursion is the retry. Each level reruns Init, and the value from the deepest
                // successful call is passed back up through every level.
                version = GetServiceVersion();
            }
            catch (Exception ex)
            {
                // Throws the mapped SDK exception to the caller; the version variable's initial
                // empty string is never returned from here.
                HandleOperationExceptions(ex);
            }

            return version;
        }

        /// <summary>
        /// Passes secureReset and suspendBitLocker to the OSRecoverySvc reset call unchanged. The
        /// service's reply reaches resultCallback with the caller's context.
        /// </summary>
        public async void ApplyOSReset(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback, bool secureReset = false, bool suspendBitLocker = false)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    // Both flags default to false, so callers that omit them request a plain
                    // reset.
                    var response = await wcfClient?.OSRecoverySvc.ApplyOSResetAsync(secureReset, suspendBitLocker);
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] ApplyOSReset: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    // The retry sends the same two flags again after the client has been cleared.
                    ApplyOSReset(context, resultCallback, exceptionCallback, secureReset, suspendBitLocker);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// response starts as false, but that value is never returned on failure: a failed Init, or
        /// a mapped exception from the catch below, throws instead.
        /// </summary>
        public async Task<bool> ApplyOSResetAsync(bool secureReset = false, bool suspendBitLocker = false)
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.OSRecoverySvc.ApplyOSResetAsync(secureReset, suspendBitLocker);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ApplyOSReset: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // Retries through the blocking ApplyOSReset, which repeats its own reconnect loop
                // until it gets a reply or throws.
                response = ApplyOSReset(secureReset, suspendBitLocker);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            // response is non-null here because a null reply was converted into an exception and
            // retried before this point.
            return response.Value;
        }

        /// <summary>
        /// Blocking reset request. It follows the same clear-and-recurse pattern as the other
        /// blocking forms and returns the service's boolean reply.
        /// </summary>
        public bool ApplyOSReset(bool secureReset = false, bool suspendBitLocker = false)
        {
            Init();
            bool? response = false;
            try
            {
                // Runs synchronously on the calling thread until the service answers or the
                // channel faults.
                response = wcfClient?.OSRecoverySvc.ApplyOSReset(secureReset, suspendBitLocker);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ApplyOSReset: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = ApplyOSReset(secureReset, suspendBitLocker);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Sends snapshotId to InstantRestoreSvc without checking it in the SDK. Errors the service
        /// raises come back as faults and are mapped by HandleOperationExceptions.
        /// </summary>
        public async void ApplySnapshot(int snapshotId, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback, bool suspendBitLocker = false)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    // suspendBitLocker is forwarded as given and defaults to false.
                    var response = await wcfClient?.InstantRestoreSvc.ApplySnapshotAsync(snapshotId, suspendBitLocker);
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] ApplySnapshot: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    // The retry reuses the same snapshotId and flag.
                    ApplySnapshot(snapshotId, context, resultCallback, exceptionCallback, suspendBitLocker);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form of ApplySnapshot. On a plain communication failure it hands over to the
        /// blocking ApplySnapshot, whose result is returned.
        /// </summary>
        public async Task<bool> ApplySnapshotAsync(int snapshotId, bool suspendBitLocker = false)
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.ApplySnapshotAsync(snapshotId, suspendBitLocker);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ApplySnapshot: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // The blocking call is made from the continuation of the first await, so it blocks
                // the thread that resumed the await.
                response = ApplySnapshot(snapshotId, suspendBitLocker);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            // Reached only with a reply from the service; failures have already thrown.
            return response.Value;
        }

        /// <summary>
        /// Blocking form. Its reconnect loop recurses into itself, and each level reruns Init
        /// before calling the service again.
        /// </summary>
        public bool ApplySnapshot(int snapshotId, bool suspendBitLocker = false)
        {
            Init();
            bool? response = false;
            try
            {
                // A null client gives a null response, which the check below turns into a
                // reconnect.
                response = wcfClient?.InstantRestoreSvc.ApplySnapshot(snapshotId, suspendBitLocker);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ApplySnapshot: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = ApplySnapshot(snapshotId, suspendBitLocker);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Uses DiskCloningSvc rather than InstantRestoreSvc. A fault whose detail matches
        /// FAULTEX_DISK_CLONING_NOT_AVAILABLE becomes DiskCloningNotAvailableException through
        /// HandleOperationExceptions.
        /// </summary>
        public bool ApplyDiskCloning(bool suspendBitLocker = false)
        {
            Init();
            bool? response = false;
            try
            {
                // suspendBitLocker is the only argument and defaults to false.
                response = wcfClient?.DiskCloningSvc.ApplyDiskCloning(suspendBitLocker);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ApplyDiskCloning: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // Recursion is the retry, and each level runs Init before calling again.
                response = ApplyDiskCloning(suspendBitLocker);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Task form of disk cloning. Plain communication failures fall back to the blocking
        /// ApplyDiskCloning.
        /// </summary>
        public async Task<bool> ApplyDiskCloningAsync(bool suspendBitLocker = false)
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.DiskCloningSvc.ApplyDiskCloningAsync(suspendBitLocker);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ApplyDiskCloning: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // Blocks the resumed thread until the blocking form returns or throws.
                response = ApplyDiskCloning(suspendBitLocker);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form of disk cloning. Unlike the sibling callback forms, it logs a debug line
        /// before Init, so the entry is written even when Init fails.
        /// </summary>
        public async void ApplyDiskCloning(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback, bool suspendBitLocker = false)
        {
            // Logged on every attempt, including the retries started below.
            _logger.Debug("[SOSSDK] ApplyDiskCloning callback.");
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.DiskCloningSvc.ApplyDiskCloningAsync(suspendBitLocker);
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] ApplyDiskCloning: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    ApplyDiskCloning(context, resultCallback, exceptionCallback, suspendBitLocker);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// bSet is forwarded to OSRecoverySvc unchanged. The boolean reply goes to resultCallback
        /// with the caller's context.
        /// </summary>
        public async void SetNextBootToServiceOS(bool bSet, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    // The same Init-then-call order as the other callback forms applies, so no
                    // request is sent unless the agent is installed and running.
                    var response = await wcfClient?.OSRecoverySvc.SetNextBootToServiceOSAsync(bSet);
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] SetNextBootToServiceOS: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    SetNextBootToServiceOS(bSet, context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. A failed Init throws, a plain communication failure retries through the
        /// blocking SetNextBootToServiceOS, and any other failure is mapped and thrown.
        /// </summary>
        public async Task<bool> SetNextBootToServiceOSAsync(bool bSet)
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.OSRecoverySvc.SetNextBootToServiceOSAsync(bSet);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] SetNextBootToServiceOS: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // Retries with the same bSet value.
                response = SetNextBootToServiceOS(bSet);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form that returns the service's reply to the boot-target request.
        /// </summary>
        public bool SetNextBootToServiceOS(bool bSet)
        {
            Init();
            bool? response = false;
            try
            {
                // A null reply or null client leads to the reconnect path below.
                response = wcfClient?.OSRecoverySvc.SetNextBootToServiceOS(bSet);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] SetNextBootToServiceOS: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = SetNextBootToServiceOS(bSet);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form of foreground snapshot creation. The fourth argument to the service is
        /// false here, while the background forms pass true.
        /// </summary>
        public async void CreateSnapshot(string description, bool force, bool ifNeededOnly, object context, ServiceOSProgressCallback progressCallback, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            // Stored before Init, so the handler replaces the previous one even when Init then
            // fails.
            OperationProgressHandler = progressCallback;

            if (Init(context, exceptionCallback))
            {
                try
                {
                    // This form has no null check, so a null reply is logged and passed to
                    // resultCallback as it is.
                    var response = await wcfClient?.InstantRestoreSvc.CreateSnapshotAsync(description, force, ifNeededOnly, false);
                    _logger.Info("[SOSSDK] CreateSnapshot: " + response);
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    // The retry passes progressCallback again, and that call stores it again
                    // before its own Init.
                    CreateSnapshot(description, force, ifNeededOnly, context, progressCallback, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Progress notifications that arrive through ServiceOSNotifyProgress while the
        /// call is awaited are forwarded to progressCallback.
        /// </summary>
        public async Task<string> CreateSnapshotAsync(string description, bool force, bool ifNeededOnly, ServiceOSProgressCallback progressCallback)
        {
            // Set before Init. With concurrent CreateSnapshot calls, the last caller's handler
            // receives every progress notification.
            OperationProgressHandler = progressCallback;
            Init();
            string response = string.Empty;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.CreateSnapshotAsync(description, force, ifNeededOnly, false);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] CreateSnapshot: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // Falls back to the blocking CreateSnapshot, which sets the same handler again.
                response = CreateSnapshot(description, force, ifNeededOnly, progressCallback);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }
            
            return response;
        }

        /// <summary>
        /// Blocking form. The service's string reply is returned as it is, and a null reply
        /// triggers the reconnect path.
        /// </summary>
        public string CreateSnapshot(string description, bool force, bool ifNeededOnly, ServiceOSProgressCallback progressCallback)
        {
            // The handler stays set after this method returns; it is never reset.
            OperationProgressHandler = progressCallback;
            Init();
            string response = string.Empty;
            try
            {
                // force and ifNeededOnly are forwarded unchanged, and the fourth argument false
                // selects the foreground variant.
                response = wcfClient?.InstantRestoreSvc.CreateSnapshot(description, force, ifNeededOnly, false);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] CreateSnapshot: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = CreateSnapshot(description, force, ifNeededOnly, progressCallback);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Always sends force as true and the fourth argument as true. No progress handler is
        /// stored, so any progress notifications go to whatever handler an earlier CreateSnapshot
        /// call left set.
        /// </summary>
        public async void CreateSnapshotInBackground(string description, bool ifNeededOnly, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    // Only a reply of exactly "Success" is logged as continuing in the background;
                    // any other string is logged as it is. Both kinds of reply go to
                    // resultCallback.
                    var response = await wcfClient?.InstantRestoreSvc.CreateSnapshotAsync(description, true, ifNeededOnly, true);
                    // A null reply is not checked in this form: it takes the else branch and is
                    // passed to resultCallback.
                    if (response == "Success")
                    {
                        _logger.Info("[SOSSDK] Snapshot creation will continue in background.");
                    }
                    else
                    {
                        _logger.Info("[SOSSDK] CreateSnapshotInBackground: " + response);
                    }
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    CreateSnapshotInBackground(description, ifNeededOnly, context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form of background creation. Unlike the callback form, it checks the reply for null
        /// and retries through the blocking form.
        /// </summary>
        public async Task<string> CreateSnapshotInBackgroundAsync(string description, bool ifNeededOnly)
        {
            Init();
            string response = string.Empty;
            try
            {
                // The same fixed arguments as the callback form: force true and background true.
                response = await wcfClient?.InstantRestoreSvc.CreateSnapshotAsync(description, true, ifNeededOnly, true);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                if (response == "Success")
                {
                    _logger.Info("[SOSSDK] Snapshot creation will continue in background.");
                }
                else
                {
                    _logger.Info("[SOSSDK] CreateSnapshot: " + response);
                }
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // The blocking retry returns the reply string, which replaces the empty
                // placeholder.
                response = CreateSnapshotInBackground(description, ifNeededOnly);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking background creation through the synchronous proxy CreateSnapshot, with force
        /// and the fourth argument both true.
        /// </summary>
        public string CreateSnapshotInBackground(string description, bool ifNeededOnly)
        {
            Init();
            string response = string.Empty;
            try
            {
                // The comparison with "Success" below is exact and case-sensitive, so any other
                // casing is logged as a plain reply.
                response = wcfClient?.InstantRestoreSvc.CreateSnapshot(description, true, ifNeededOnly, true);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                if (response == "Success")
                {
                    _logger.Info("[SOSSDK] Snapshot creation will continue in background.");
                }
                else
                {
                    _logger.Info("[SOSSDK] CreateSnapshot: " + response);
                }
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = CreateSnapshotInBackground(description, ifNeededOnly);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Callback form of RecordNewEvents. The boolean reply from InstantRestoreSvc goes to
        /// resultCallback. A null reply and plain communication failures both reconnect and retry.
        /// </summary>
        public async void RecordNewEvents(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.RecordNewEventsAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] RecordNewEvents: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    RecordNewEvents(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Falls back to the blocking RecordNewEvents on a plain communication failure.
        /// </summary>
        public async Task<bool> RecordNewEventsAsync()
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.RecordNewEventsAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] RecordNewEvents: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = RecordNewEvents();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form. It takes no arguments, so a retry sends exactly the same request again.
        /// </summary>
        public bool RecordNewEvents()
        {
            Init();
            bool? response = false;
            try
            {
                response = wcfClient?.InstantRestoreSvc.RecordNewEvents();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] RecordNewEvents: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = RecordNewEvents();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form. The reply is a string, logged and passed on without interpretation.
        /// </summary>
        public async void DeleteLatestSnapshot(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.DeleteLatestSnapshotAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info("[SOSSDK] DeleteLatestSnapshot: " + response);
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    DeleteLatestSnapshot(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form returning the service's string reply. Its empty-string start value is never
        /// returned, because failures throw.
        /// </summary>
        public async Task<string> DeleteLatestSnapshotAsync()
        {
            Init();
            string response = string.Empty;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.DeleteLatestSnapshotAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] DeleteLatestSnapshot: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = DeleteLatestSnapshot();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking form. A null reply and a null client both lead to reconnect-and-recurse.
        /// </summary>
        public string DeleteLatestSnapshot()
        {
            Init();
            string response = string.Empty;
            try
            {
                response = wcfClient?.InstantRestoreSvc.DeleteLatestSnapshot();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] DeleteLatestSnapshot: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = DeleteLatestSnapshot();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// The log line records the requested enable value next to the reply, so a log shows both
        /// the request and the result.
        /// </summary>
        public async void EnableInstantRestore(bool enable, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.EnableInstantRestoreAsync(enable);
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] EnableInstantRestore({0}): {1}", enable, response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    EnableInstantRestore(enable, context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. The same enable value is passed to the blocking retry.
        /// </summary>
        public async Task<bool> EnableInstantRestoreAsync(bool enable)
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.EnableInstantRestoreAsync(enable);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] EnableInstantRestore({0}): {1}", enable, response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = EnableInstantRestore(enable);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }
            return response.Value;
        }

        /// <summary>
        /// Blocking form. It returns the service's boolean reply to the enable or disable request.
        /// </summary>
        public bool EnableInstantRestore(bool enable)
        {
            Init();
            bool? response = false;
            try
            {
                response = wcfClient?.InstantRestoreSvc.EnableInstantRestore(enable);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] EnableInstantRestore({0}): {1}", enable, response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = EnableInstantRestore(enable);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }
            return response.Value;
        }

        /// <summary>
        /// Callback form. It takes no arguments and passes the boolean reply to resultCallback.
        /// </summary>
        public async void ResetInstantRestore(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.ResetInstantRestoreAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] ResetInstantRestore: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    ResetInstantRestore(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Plain communication failures go to the blocking ResetInstantRestore.
        /// </summary>
        public async Task<bool> ResetInstantRestoreAsync()
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.ResetInstantRestoreAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ResetInstantRestore: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = ResetInstantRestore();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form that follows the shared reconnect pattern.
        /// </summary>
        public bool ResetInstantRestore()
        {
            Init();
            bool? response = false;
            try
            {
                response = wcfClient?.InstantRestoreSvc.ResetInstantRestore();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ResetInstantRestore: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = ResetInstantRestore();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Like the other callback forms, a failed precondition is handed to exceptionCallback and
        /// the method returns without calling resultCallback.
        /// </summary>
        public async void GetApplySnapshotResult(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (!Init(context, exceptionCallback))
            {
                return;
            }
            ApplySnapshotResult response = null;
            try
            {
                // Tries the newer operation first. ParseApplySnapshotResultData returns null only
                // when the reply itself is null.
                var applySnapshotResult = await wcfClient?.InstantRestoreSvc.GetApplySnapshotCompleteResultAsync();
                // A null reply gives a null response without any exception, so neither catch runs;
                // the null is logged as "never applied" and passed to resultCallback.
                response = ParseApplySnapshotResultData(applySnapshotResult);
            }
            catch (CommunicationException ex) when (!(ex is System.ServiceModel.FaultException))
            {
                // ActionNotSupportedException here leads to the legacy operation instead of being
                // mapped. The log line below treats it as the newer operation being unsupported.
                if (ex is ActionNotSupportedException)
                {
                    // Reconnects before the legacy call, because wcfClient may have been dropped.
                    // This time the callback is passed so that failures are reported rather than
                    // thrown, and the method returns.
                    if (!Init(context, exceptionCallback))
                    {
                        return;
                    }
                    _logger.Warn("[SOSSDK] GetApplySnapshotCompleteResult not supported, will use GetApplySnapshotResult.");
                    // The legacy operation returns a flat string, which
                    // ProcessGetApplySnapshotResult parses. Its failures go to exceptionCallback,
                    // because the sibling catch below does not see exceptions thrown in here.
                    try
                    {
                        var legacyResult = await wcfClient?.InstantRestoreSvc.GetApplySnapshotResultAsync();
                        response = ProcessGetApplySnapshotResult(legacyResult);
                    }
                    catch (Exception legacyEx)
                    {
                        HandleOperationExceptions(legacyEx, context, exceptionCallback);
                        return;
                    }
                }
                // Reached after a plain communication failure, or when the legacy call produced no
                // result. In both cases the client is cleared and the whole method starts over
                // with the newer operation.
                if (response == null)
                {
                    MethodCommException();
                    GetApplySnapshotResult(context, resultCallback, exceptionCallback);
                    return;
                }
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex, context, exceptionCallback);
                return;
            }

            // Reached only when no callback has fired and no retry was started: the result,
            // or the legacy fallback's result, goes to resultCallback.
            LogLatestApplySnapshotResult(response);
            resultCallback?.Invoke(context, response);
        }

        /// <summary>
        /// Task form. A null reply from the newer operation yields null with no retry, and that
        /// null is logged as never applied and returned. The legacy fallback runs inside the catch
        /// block, so a failure there leaves the method as the raw exception rather than a mapped
        /// SDK exception.
        /// </summary>
        public async Task<ApplySnapshotResult> GetApplySnapshotResultAsync()
        {
            Init();
            ApplySnapshotResult response = null;
            try
            {
                var applySnapshotResult = await wcfClient?.InstantRestoreSvc.GetApplySnapshotCompleteResultAsync();
                // A non-null reply is parsed and then returned after logging.
                response = ParseApplySnapshotResultData(applySnapshotResult);
            }
            catch (CommunicationException ex) when (!(ex is System.ServiceModel.FaultException))
            {
                if (ex is ActionNotSupportedException)
                {
                    // Reuses the current client when one exists and builds one otherwise; it
                    // throws if the agent is no longer available.
                    Init();
                    _logger.Warn("[SOSSDK] GetApplySnapshotCompleteResult not supported, will use GetApplySnapshotResult.");
                    var legacyResult = await wcfClient?.InstantRestoreSvc.GetApplySnapshotResultAsync();
                    // ProcessGetApplySnapshotResult returns null for a null legacy reply, and that
                    // null triggers the retry below.
                    response = ProcessGetApplySnapshotResult(legacyResult);
                }
                if (response == null)
                {
                    MethodCommException();
                    // The retry uses the blocking form, which again tries the newer operation
                    // first.
                    response = GetApplySnapshotResult();
                }
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            // Logs whatever is returned, including null, which is reported as a warning.
            LogLatestApplySnapshotResult(response);
            return response;
        }

        /// <summary>
        /// Blocking form. Unlike the other two forms, a null reply from the newer operation is
        /// thrown as a CommunicationException here, so the method clears the client and retries
        /// instead of returning null.
        /// </summary>
        public ApplySnapshotResult GetApplySnapshotResult()
        {
            Init();
            ApplySnapshotResult response = null;
            try
            {
                var applySnapshotResult = wcfClient?.InstantRestoreSvc.GetApplySnapshotCompleteResult();
                response = ParseApplySnapshotResultData(applySnapshotResult);
                if (response == null)
                {
                    // Caught by the filter below and treated as a dropped connection.
                    throw new CommunicationException();
                }
            }
            catch (CommunicationException ex) when (!(ex is System.ServiceModel.FaultException))
            {
                if (ex is ActionNotSupportedException)
                {
                    Init();
                    _logger.Warn("[SOSSDK] GetApplySnapshotCompleteResult not supported, will use GetApplySnapshotResult.");
                    // If the legacy reply is also null, the result of
                    // ProcessGetApplySnapshotResult is null and the check below retries from the
                    // newer operation.
                    var legacyResult = wcfClient?.InstantRestoreSvc.GetApplySnapshotResult();
                    response = ProcessGetApplySnapshotResult(legacyResult);
                }
                if (response == null)
                {
                    MethodCommException();
                    // Recursion restarts the full sequence: newer operation, then, if it is
                    // unsupported, the legacy one.
                    response = GetApplySnapshotResult();
                }
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            LogLatestApplySnapshotResult(response);
            return response;

        }

        /// <summary>
        /// The quota is passed on as the integer the service returns; no conversion happens in the
        /// SDK.
        /// </summary>
        public async void GetMaximumSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetMaximumSnapshotsSpaceQuotaAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] GetMaximumSnapshotsSpaceQuota: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetMaximumSnapshotsSpaceQuota(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. response starts at 0, but failures throw, so that 0 is never returned as an
        /// error value.
        /// </summary>
        public async Task<int> GetMaximumSnapshotsSpaceQuotaAsync()
        {
            Init();
            int? response = 0;

            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetMaximumSnapshotsSpaceQuotaAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetMaximumSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetMaximumSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form, using the same reconnect-and-recurse pattern.
        /// </summary>
        public int GetMaximumSnapshotsSpaceQuota()
        {
            Init();
            int? response = 0;

            try
            {
                response = wcfClient?.InstantRestoreSvc.GetMaximumSnapshotsSpaceQuota();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetMaximumSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetMaximumSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form of the minimum quota query. The reply goes to resultCallback unchanged.
        /// </summary>
        public async void GetMinimumSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetMinimumSnapshotsSpaceQuotaAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] GetMinimumSnapshotsSpaceQuota: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetMinimumSnapshotsSpaceQuota(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. It falls back to the blocking GetMinimumSnapshotsSpaceQuota on a plain
        /// communication failure.
        /// </summary>
        public async Task<int> GetMinimumSnapshotsSpaceQuotaAsync()
        {
            Init();
            int? response = 0;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetMinimumSnapshotsSpaceQuotaAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetMinimumSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetMinimumSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form returning the service's minimum value.
        /// </summary>
        public int GetMinimumSnapshotsSpaceQuota()
        {
            Init();
            int? response = 0;
            try
            {
                response = wcfClient?.InstantRestoreSvc.GetMinimumSnapshotsSpaceQuota();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetMinimumSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetMinimumSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form of the recommended quota query, with the same Init, call and retry order
        /// as its siblings.
        /// </summary>
        public async void GetRecommendedSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetRecommendedSnapshotsSpaceQuotaAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] GetRecommendedSnapshotsSpaceQuota: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetRecommendedSnapshotsSpaceQuota(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Plain communication failures retry through the blocking form.
        /// </summary>
        public async Task<int> GetRecommendedSnapshotsSpaceQuotaAsync()
        {
            Init();
            int? response = 0;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetRecommendedSnapshotsSpaceQuotaAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetRecommendedSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetRecommendedSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form. A null client or null reply becomes a reconnect.
        /// </summary>
        public int GetRecommendedSnapshotsSpaceQuota()
        {
            Init();
            int? response = 0;
            try
            {
                response = wcfClient?.InstantRestoreSvc.GetRecommendedSnapshotsSpaceQuota();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetRecommendedSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetRecommendedSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form of the snapshot count. The integer reply goes to resultCallback.
        /// </summary>
        public async void GetSnapshotsCount(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetSnapshotsCountAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] GetSnapshotsCount: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetSnapshotsCount(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Failures throw rather than returning the initial 0, so a returned 0 comes
        /// from the service.
        /// </summary>
        public async Task<int> GetSnapshotsCountAsync()
        {
            Init();
            int? response = 0;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetSnapshotsCountAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetSnapshotsCount: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsCount();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking count query with the shared reconnect pattern.
        /// </summary>
        public int GetSnapshotsCount()
        {
            Init();
            int? response = 0;
            try
            {
                response = wcfClient?.InstantRestoreSvc.GetSnapshotsCount();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetSnapshotsCount: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsCount();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form of the used-space query. The integer reply is passed through without
        /// conversion.
        /// </summary>
        public async void GetSnapshotsUsedSpace(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetSnapshotsUsedSpaceAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] GetSnapshotsUsedSpace: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetSnapshotsUsedSpace(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Falls back to the blocking GetSnapshotsUsedSpace on a plain communication
        /// failure.
        /// </summary>
        public async Task<int> GetSnapshotsUsedSpaceAsync()
        {
            Init();
            int? response = 0;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetSnapshotsUsedSpaceAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetSnapshotsUsedSpace: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsUsedSpace();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form returning the service's used-space figure.
        /// </summary>
        public int GetSnapshotsUsedSpace()
        {
            Init();
            int? response = 0;
            try
            {
                response = wcfClient?.InstantRestoreSvc.GetSnapshotsUsedSpace();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetSnapshotsUsedSpace: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsUsedSpace();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Callback form. The boolean reply goes to resultCallback.
        /// </summary>
        public async void IsInstantRestoreEnabled(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.IsInstantRestoreEnabledAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] IsInstantRestoreEnabled: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    IsInstantRestoreEnabled(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. A returned false always comes from the service, because failures throw.
        /// </summary>
        public async Task<bool> IsInstantRestoreEnabledAsync()
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.IsInstantRestoreEnabledAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] IsInstantRestoreEnabled: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = IsInstantRestoreEnabled();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form with the shared reconnect-and-recurse pattern.
        /// </summary>
        public bool IsInstantRestoreEnabled()
        {
            Init();
            bool? response = false;
            try
            {
                response = wcfClient?.InstantRestoreSvc.IsInstantRestoreEnabled();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] IsInstantRestoreEnabled: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = IsInstantRestoreEnabled();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }
            return response.Value;
        }

        /// <summary>
        /// Callback form. The raw status data is mapped by ParseSnapshotStatusResultData before it
        /// is logged and passed on.
        /// </summary>
        public async void SnapshotCreationFeatureStatus(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.SnapshotCreationFeatureStatusAsync();
                    // The parser never returns null: a null reply becomes a result with default
                    // Status and Details. So the check below does not catch a null reply.
                    SnapshotCreationStatusResult result = ParseSnapshotStatusResultData(response);
                    if (result == null)
                    {
                        throw new CommunicationException();
                    }
                   _logger.Info("[SOSSDK] SnapshotCreationFeatureStatus: " + result.Status);
                    resultCallback?.Invoke(context, result);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    SnapshotCreationFeatureStatus(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. The new result object is only a placeholder and is replaced by the parsed
        /// reply or by the blocking retry's result.
        /// </summary>
        public async Task<SnapshotCreationStatusResult> SnapshotCreationFeatureStatusAsync()
        {
            Init();
            SnapshotCreationStatusResult response = new SnapshotCreationStatusResult();
            try
            {
                var responseFromSos = await wcfClient?.InstantRestoreSvc.SnapshotCreationFeatureStatusAsync();
                response = ParseSnapshotStatusResultData(responseFromSos);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] SnapshotCreationFeatureStatus: " + response.Status);

            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = SnapshotCreationFeatureStatus();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking form. It maps the reply through ParseSnapshotStatusResultData and retries on
        /// plain communication failures.
        /// </summary>
        public SnapshotCreationStatusResult SnapshotCreationFeatureStatus()
        {
            Init();
            SnapshotCreationStatusResult response = new SnapshotCreationStatusResult();
            try
            {
                var responseFromSos = wcfClient?.InstantRestoreSvc.SnapshotCreationFeatureStatus();
                response = ParseSnapshotStatusResultData(responseFromSos);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] SnapshotCreationFeatureStatus: " + response.Status);
 
            }
            catch(CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = SnapshotCreationFeatureStatus();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Callback form. The reply array is converted element by element. A null array gives an
        /// empty list, so the logged count can be 0 without an error.
        /// </summary>
        public async void ListSnapshots(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.ListSnapshotsAsync();
                    // Each element goes through the single-snapshot ParseSnapshotData, which
                    // copies the snapshot's events as well.
                    List<Snapshot> snapshots = ParseSnapshotData(response);
                    if (snapshots == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] ListSnapshots: {0} snapshots", snapshots.Count));
                    resultCallback?.Invoke(context, snapshots);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    ListSnapshots(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. It returns the converted list, or the blocking form's list after a reconnect.
        /// </summary>
        public async Task<List<Snapshot>> ListSnapshotsAsync()
        {
            Init();
            List<Snapshot> response = new List<Snapshot>();
            try
            {
                var responseFromSos = await wcfClient?.InstantRestoreSvc.ListSnapshotsAsync();
                response = ParseSnapshotData(responseFromSos);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ListSnapshots: {0} snapshots", response.Count));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = ListSnapshots();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking form with the same conversion and reconnect pattern.
        /// </summary>
        public List<Snapshot> ListSnapshots()
        {
            Init();
            List<Snapshot> response = new List<Snapshot>();
            try
            {
                var responseFromSos = wcfClient?.InstantRestoreSvc.ListSnapshots();
                response = ParseSnapshotData(responseFromSos);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ListSnapshots: {0} snapshots", response.Count));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = ListSnapshots();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Callback form that reads the current quota and passes the integer reply to
        /// resultCallback.
        /// </summary>
        public async void GetSnapshotsSpaceQuota(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetSnapshotsSpaceQuotaAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] GetSnapshotsSpaceQuota: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetSnapshotsSpaceQuota(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Plain communication failures retry through the blocking
        /// GetSnapshotsSpaceQuota.
        /// </summary>
        public async Task<int> GetSnapshotsSpaceQuotaAsync()
        {
            Init();
            int? response = 0;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetSnapshotsSpaceQuotaAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form of the current-quota query.
        /// </summary>
        public int GetSnapshotsSpaceQuota()
        {
            Init();
            int? response = 0;
            try
            {
                response = wcfClient?.InstantRestoreSvc.GetSnapshotsSpaceQuota();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] GetSnapshotsSpaceQuota: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsSpaceQuota();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// quota is sent without checking it against the minimum or maximum getters above. The
        /// service's string reply is passed on unchanged.
        /// </summary>
        public async void SetSnapshotsSpaceQuota(int quota, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.SetSnapshotsSpaceQuotaAsync(quota);
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info("[SOSSDK] SetSnapshotsSpaceQuota: " + response);
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    SetSnapshotsSpaceQuota(quota, context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. The same quota is passed to the blocking retry.
        /// </summary>
        public async Task<string> SetSnapshotsSpaceQuotaAsync(int quota)
        {
            Init();
            string response = string.Empty;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.SetSnapshotsSpaceQuotaAsync(quota);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] SetSnapshotsSpaceQuota: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = SetSnapshotsSpaceQuota(quota);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking form. It returns the service's string reply to the new quota.
        /// </summary>
        public string SetSnapshotsSpaceQuota(int quota)
        {
            Init();
            string response = string.Empty;
            try
            {
                response = wcfClient?.InstantRestoreSvc.SetSnapshotsSpaceQuota(quota);
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] SetSnapshotsSpaceQuota: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = SetSnapshotsSpaceQuota(quota);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Callback form. The creation mode comes back as a string and is passed through without
        /// interpretation.
        /// </summary>
        public async void GetSnapshotsCreationMode(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetSnapshotsCreationModeAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info("[SOSSDK] GetSnapshotsCreationMode: " + response);
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetSnapshotsCreationMode(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Falls back to the blocking GetSnapshotsCreationMode on a plain communication
        /// failure.
        /// </summary>
        public async Task<string> GetSnapshotsCreationModeAsync()
        {
            Init();
            string response = string.Empty;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetSnapshotsCreationModeAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] GetSnapshotsCreationMode: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsCreationMode();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking form returning the mode string.
        /// </summary>
        public string GetSnapshotsCreationMode()
        {
            Init();
            string response = string.Empty;
            try
            {
                response = wcfClient?.InstantRestoreSvc.GetSnapshotsCreationMode();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] GetSnapshotsCreationMode: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = GetSnapshotsCreationMode();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Callback form. The reply array is converted by ParseSnapshotEventsData before the count
        /// is logged and the list is passed on.
        /// </summary>
        public async void ListRecordedNewEvents(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.ListRecordedNewEventsAsync();
                    // Null entries are dropped. For example, an array of [e1, null, e2] yields a
                    // list of two events, and a null array yields an empty list.
                    List<SnapshotEvent> snapshotEvents = ParseSnapshotEventsData(response);
                    if (snapshotEvents == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] ListRecordedNewEvents: {0} recorded new events", snapshotEvents.Count));
                    resultCallback?.Invoke(context, snapshotEvents);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    ListRecordedNewEvents(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. It returns the converted event list, or the blocking form's list after a
        /// reconnect.
        /// </summary>
        public async Task<List<SnapshotEvent>> ListRecordedNewEventsAsync()
        {
            Init();
            List<SnapshotEvent> result = new List<SnapshotEvent>();
            try
            {
                var response = await wcfClient?.InstantRestoreSvc.ListRecordedNewEventsAsync();
                result = ParseSnapshotEventsData(response);
                if (result == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ListRecordedNewEvents: {0} recorded new events", result.Count));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                result = ListRecordedNewEvents();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return result;
        }

        /// <summary>
        /// Blocking form using the same conversion and retry.
        /// </summary>
        public List<SnapshotEvent> ListRecordedNewEvents()
        {
            Init();
            List<SnapshotEvent> result = new List<SnapshotEvent>();
            try
            {
                var response = wcfClient?.InstantRestoreSvc.ListRecordedNewEvents();
                result = ParseSnapshotEventsData(response);
                if (result == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] ListRecordedNewEvents: {0} recorded new events", result.Count));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                result = ListRecordedNewEvents();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return result;
        }

        /// <summary>
        /// This form has no reconnect branch, so every exception, including plain communication
        /// failures, goes to HandleOperationExceptions. That handler clears the client, so the next
        /// call reconnects.
        /// </summary>
        public async void IsSecureResetSupported(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    // ConfigureAwait(false) lets the continuation, and so resultCallback, run on a
                    // thread-pool thread instead of the caller's context.
                    var response = await wcfClient.OSRecoverySvc.IsSecureResetSupportedAsync().ConfigureAwait(false);
                    _logger.Info(string.Format("[SOSSDK] IsSecureResetSupported: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form without a retry. Any failure is mapped and thrown, so the initial false is
        /// returned only as an actual reply.
        /// </summary>
        public async Task<bool> IsSecureResetSupportedAsync()
        {
            Init();
            bool response = false;

            try
            {
                response = await wcfClient.OSRecoverySvc.IsSecureResetSupportedAsync().ConfigureAwait(false);
                _logger.Info(string.Format("[SOSSDK] IsSecureResetSupported: {0}", response));
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking form. The service's answer is returned directly, with no null check because the
        /// reply is a plain bool.
        /// </summary>
        public bool IsSecureResetSupported()
        {
           Init();
            bool response = false;

            try
            {
                response = wcfClient.OSRecoverySvc.IsSecureResetSupported();
                _logger.Info(string.Format("[SOSSDK] IsSecureResetSupported: {0}", response));
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Like IsSecureResetSupported, it has no reconnect branch, and ConfigureAwait(false) means
        /// resultCallback may run on a thread-pool thread.
        /// </summary>
        public async void IsSnapshotCreationRunning(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient.InstantRestoreSvc.IsSnapshotCreationRunningAsync().ConfigureAwait(false);
                    _logger.Info(string.Format("[SOSSDK] IsSnapshotCreationRunning: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Every failure is mapped and thrown.
        /// </summary>
        public async Task<bool> IsSnapshotCreationRunningAsync()
        {
            Init();
            bool response = false;

            try
            {
                response = await wcfClient.InstantRestoreSvc.IsSnapshotCreationRunningAsync().ConfigureAwait(false);
                _logger.Info(string.Format("[SOSSDK] IsSnapshotCreationRunning: {0}", response));
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Blocking form of the running check, with no retry.
        /// </summary>
        public bool IsSnapshotCreationRunning()
        {
            Init();
            bool response = false;

            try
            {
                response = wcfClient.InstantRestoreSvc.IsSnapshotCreationRunning();
                _logger.Info(string.Format("[SOSSDK] IsSnapshotCreationRunning: {0}", response));
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response;
        }

        /// <summary>
        /// Logs the raw reply and passes the mapped enum to resultCallback. A null reply is not
        /// retried here and maps to FAILED.
        /// </summary>
        public async void GetLastSnapshotCreationResult(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.GetLastSnapshotCreationResultAsync();
                    _logger.Info("[SOSSDK] GetLastSnapshotCreationResult: " + response);
                    // For example, a reply of "ERROR_SNAPSHOT_CREATION_STILL_RUNNING" reaches
                    // resultCallback as STILL_RUNNING.
                    resultCallback?.Invoke(context, ParseLastSnapshotCreationResult(response));
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    GetLastSnapshotCreationResult(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. A null reply is treated as a dropped connection.
        /// </summary>
        public async Task<SnapshotCreationResult> GetLastSnapshotCreationResultAsync()
        {
            Init();
            string response = string.Empty;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.GetLastSnapshotCreationResultAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] GetLastSnapshotCreationResult: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
               // Returns the blocking form's already-mapped result directly, skipping the parse at
               // the end of this method.
               return GetLastSnapshotCreationResult();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            // Parses the raw string only on the success path; unknown strings become FAILED.
            return ParseLastSnapshotCreationResult(response);
        }

        /// <summary>
        /// Blocking form. A null reply is retried rather than mapped to FAILED.
        /// </summary>
        public SnapshotCreationResult GetLastSnapshotCreationResult()
        {
            Init();
            string response = string.Empty;
            try
            {
                response = wcfClient?.InstantRestoreSvc.GetLastSnapshotCreationResult();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info("[SOSSDK] GetLastSnapshotCreationResult: " + response);
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // Recursion returns a mapped SnapshotCreationResult from the level that succeeded.
                return GetLastSnapshotCreationResult();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return ParseLastSnapshotCreationResult(response);
        }

        /// <summary>
        /// Callback form of the stop request. The boolean reply goes to resultCallback.
        /// </summary>
        public async void StopSnapshotCreation(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            if (Init(context, exceptionCallback))
            {
                try
                {
                    var response = await wcfClient?.InstantRestoreSvc.StopSnapshotCreationAsync();
                    if (response == null)
                    {
                        throw new CommunicationException();
                    }
                    _logger.Info(string.Format("[SOSSDK] StopSnapshotCreation: {0}", response));
                    resultCallback?.Invoke(context, response);
                }
                catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    StopSnapshotCreation(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
        }

        /// <summary>
        /// Task form. Plain communication failures retry through the blocking StopSnapshotCreation.
        /// </summary>
        public async Task<bool> StopSnapshotCreationAsync()
        {
            Init();
            bool? response = false;
            try
            {
                response = await wcfClient?.InstantRestoreSvc.StopSnapshotCreationAsync();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] StopSnapshotCreation: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = StopSnapshotCreation();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Blocking form with the shared reconnect-and-recurse pattern.
        /// </summary>
        public bool StopSnapshotCreation()
        {
            Init();
            bool? response = false;
            try
            {
                response = wcfClient?.InstantRestoreSvc.StopSnapshotCreation();
                if (response == null)
                {
                    throw new CommunicationException();
                }
                _logger.Info(string.Format("[SOSSDK] StopSnapshotCreation: {0}", response));
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                response = StopSnapshotCreation();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return response.Value;
        }

        /// <summary>
        /// Does not call Init, because Init fails while the agent is stopped. It works through
        /// ServiceUtils rather than WCF and opens no connection, so the next operation's Init
        /// connects.
        /// </summary>
        public bool StartServiceOSEngine()
        {
            bool? response = false;
            // Throws directly rather than through InitHandledException, so wcfClient is left as it
            // is.
            if (!ServiceUtils.IsServiceInstalled(agentServiceName, _logger))
            {
                ServiceOSAgentNotInstalledException ex = new ServiceOSAgentNotInstalledException(EX_SERVICE_NOT_INSTALLED);
                throw ex;
            }

            try
            {
                // An agent that is already running counts as success without any start attempt.
                if (ServiceUtils.IsServiceRunning(agentServiceName, _logger))
                {
                    response = true;
                }
                else
                {
                    // The result is whatever ServiceUtils.StartService reports.
                    response = ServiceUtils.StartService(agentServiceName, _logger);
                }
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
                response = false;
            }

            return response.Value;
        }

        /// <summary>
        /// Runs the same checks as the blocking form on a thread-pool thread through Task.Run.
        /// </summary>
        public async Task<bool> StartServiceOSEngineAsync()
        {
            bool? response = false;

            // response is captured by the lambda and read only after the task completes.
            await Task.Run(() =>
            {
                // An exception thrown inside the lambda surfaces to the caller when the task is
                // awaited.
                if (!ServiceUtils.IsServiceInstalled(agentServiceName, _logger))
                {
                    ServiceOSAgentNotInstalledException ex = new ServiceOSAgentNotInstalledException(EX_SERVICE_NOT_INSTALLED);
                    throw ex;
                }

                try
                {
                    if (ServiceUtils.IsServiceRunning(agentServiceName, _logger))
                    {
                        response = true;
                    }
                    else
                    {
                        response = ServiceUtils.StartService(agentServiceName, _logger);
                    }
                }
                catch(Exception ex)
                {
                    HandleOperationExceptions(ex);
                    response = false;
                }
            });

            // The lambda sets response on every path that does not throw, so Value has a value
            // here.
            return response.Value;
        }

        /// <summary>
        /// Callback form. Both callbacks run on the Task.Run thread, not on the caller's context.
        /// </summary>
        public async void StartServiceOSEngine(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            bool? response = false;

            await Task.Run(() =>
            {
                if (!ServiceUtils.IsServiceInstalled(agentServiceName, _logger))
                {
                    ServiceOSAgentNotInstalledException ex = new ServiceOSAgentNotInstalledException(EX_SERVICE_NOT_INSTALLED);
                    // Reports a missing agent and returns without calling resultCallback.
                    exceptionCallback?.Invoke(context, ex);
                    return;
                }

                try
                {
                    if (ServiceUtils.IsServiceRunning(agentServiceName, _logger))
                    {
                        response = true;
                    }
                    else
                    {
                        response = ServiceUtils.StartService(agentServiceName, _logger);
                    }
                    _logger.Info(string.Format("[SOSSDK] StartServiceOSEngine: {0}", response));
                    // The cast from bool? is valid because both branches above assign response.
                    resultCallback?.Invoke(context, (bool)response);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            });
            
          
        }

        /// <summary>
        /// Returns the protection level's ToString name. A plain communication failure clears the
        /// client and returns "UNKNOWN" without retrying, unlike the getters above.
        /// </summary>
        public async Task<string> GetProtectionLevelAsync()
        {
            Init();
            try
            {
                var protectLevel = await wcfClient.InstantRestoreSvc.GetProtectionLevelAsync();
                _logger.Debug(string.Format("[SOSSDK] GetProtectionLevel: {0}", protectLevel));
                // The enum is converted to its name, so callers get a string such as the member
                // name rather than a number.
                return protectLevel.ToString();
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // The next call's Init rebuilds the cleared client.
                return "UNKNOWN";
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
                _logger.Error(string.Format("[SOSSDK] GetProtectionLevelAsync exception {0}", ex));
                return "UNKNOWN";
            }
        }

        /// <summary>
        /// Converts the name to InstantRestoreProtectLevel before any service call. An unknown
        /// name, or UNKNOWN itself, returns false.
        /// </summary>
        public async Task<bool> SetProtectionLevelAsync(string protectionLevel)
        {
            // Runs before the name is validated, so even an invalid name requires a supported
            // system and a running agent, or Init throws.
            Init();
            try
            {
                InstantRestoreProtectLevel protLevel = InstantRestoreProtectLevel.UNKNOWN;
                // Enum.TryParse here is case-sensitive and also accepts numeric strings. For
                // example, "2" parses to the member with value 2, or to an undefined value if none
                // has it.
                if(!Enum.TryParse<InstantRestoreProtectLevel>(protectionLevel, out protLevel) || protLevel == InstantRestoreProtectLevel.UNKNOWN)
                {
                    _logger.Warn("[SOSSDK] SetProtectionLevel not a valid protectionLevel " + protectionLevel);
                    return false;
                }

                // Only a parsed value other than UNKNOWN reaches the service.
                var result = await wcfClient.InstantRestoreSvc.SetProtectionLevelAsync(protLevel);
                _logger.Info(string.Format("[SOSSDK] SetProtectionLevel: {0}", result));
                return result;
            }
            catch (CommunicationException ex) when (!(ex is ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // No retry: the cleared client is rebuilt on the next call.
                return false;
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
                _logger.Error(string.Format("[SOSSDK] SetProtectionLevelAsync exception {0}", ex));
                return false;
            }
        }

        /// <summary>
        /// Does not call Init, because writing the config file does not need the agent.
        /// SetConfigFile catches its own errors and returns false, and that false reaches
        /// resultCallback like any other result.
        /// </summary>
        public async void SetConfig(string configName, string configValue, object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            try
            {
                var result = await SetConfigAsync(configName, configValue);
                _logger.Info(string.Format("[SOSSDK] SetConfig: {0}", result));
                resultCallback?.Invoke(context, result);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex, context, exceptionCallback);
            }       
        }

        /// <summary>
        /// Blocking form. It returns SetConfigFile's result, and on success the write is logged
        /// here and in SetConfigFile.
        /// </summary>
        public bool SetConfig(string configName, string configValue)
        {
            bool response = false;

            response = SetConfigFile(configName, configValue);

            _logger.Info(string.Format("[SOSSDK] SetConfig: {0}", response));
            return response;
        }

        /// <summary>
        /// Runs the file write on a thread-pool thread. response is assigned inside the lambda and
        /// read after the await.
        /// </summary>
        public async Task<bool> SetConfigAsync(string configName, string configValue)
        {
            bool? response = false;

            await Task.Run(() =>
            {
               response = SetConfigFile(configName, configValue);
            });

            return response.Value;
        }

        /// <summary>
        /// Does not call Init, so it uses the client opened by an earlier operation. Failures are
        /// mapped by HandleOperationExceptions, which throws because no callback is given.
        /// </summary>
        public void GenerateOTPTelemetryEvent()
        {
            try
            {
                wcfClient.InstantRestoreSvc.GenerateOTPTelemetryEvent();
                _logger.Info("[SOSSDK] GenerateOTPTelemetryEvent.");
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
                _logger.Error(string.Format("[SOSSDK] GenerateOTPTelemetryEvent exception {0}", ex));
            }
        }

        /// <summary>
        /// Stops and drops the current client. Any later operation runs Init and opens a new one,
        /// so Dispose does not end use of the instance.
        /// </summary>
        public void Dispose()
        {
            if (wcfClient != null)
            {
                wcfClient.Stop();
                wcfClient = null;
            }
        }

        /// <summary>
        /// Writes {name, value} as JSON to a file named configName plus ServiceUtils.Json_Suffix
        /// under ServiceUtils.SARConfigFolder. A null, empty or whitespace name or value returns
        /// false without touching the disk. Any IO or serializer error is logged and returns false
        /// instead of throwing.
        /// </summary>
        private bool SetConfigFile(string configName, string configValue)
        {
            try
            {
                // Both parameters must have visible characters. For example, a configValue of " "
                // is rejected here.
                if (!string.IsNullOrWhiteSpace(configName) && !string.IsNullOrWhiteSpace(configValue))
                {
                    string configFilePath = Path.Combine(ServiceUtils.SARConfigFolder, configName + ServiceUtils.Json_Suffix);
                    if (File.Exists(configFilePath))
                    {
                        _logger.Debug("[SOSSDK] SetConfigFile " + configFilePath + " exist, will replace value.");
                        // The old file is removed before the new one is written, so one name maps
                        // to one value; FileMode.Create below would also truncate it.
                        File.Delete(configFilePath);
                    }

                    FileInfo fi = new FileInfo(configFilePath);
                    // Creates the config folder on first use.
                    if (!fi.Directory.Exists)
                    {
                        fi.Directory.Create();
                    }

                    var configInfo = new ConfigInfo { name = configName, value = configValue };

                    using (var memStream = new MemoryStream())
                    {
                        // Serializes into memory first, so the file is opened only once the JSON
                        // is complete.
                        var serializer = new DataContractJsonSerializer(typeof(ConfigInfo));
                        serializer.WriteObject(memStream, configInfo);

                        // FileMode.Create creates the file, or truncates it if another writer
                        // recreated it after the delete.
                        using (var fileStream = new FileStream(configFilePath, FileMode.Create, FileAccess.Write))
                        {
                            memStream.WriteTo(fileStream);
                            _logger.Info("[SOSSDK] SetConfig: " + configInfo.name + "," + configInfo.value);
                            return true;
                        }
                    }
                }

                _logger.Error("[SOSSDK] SetConfig issue: Invalid parameters.");
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("[SOSSDK] SetConfig issue: {0}", ex));
                return false;
            }
        }

        /// <summary>
        /// Runs its checks in order: system supported, agent installed, agent running, then client
        /// present. The first failure goes to InitHandledException, which clears wcfClient and then
        /// throws or reports and returns false. With both parameters omitted, Init either returns
        /// true or throws, so the Task and blocking forms ignore its result.
        /// </summary>
        private bool Init(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            // The whole check-and-build sequence is under the lock. An exception thrown from
            // inside it still releases the lock.
            lock (initLock)
            {
                // Checked on every call, not only on the first connection, so a stopped agent is
                // detected before any request is made.
                if (!ServiceUtils.IsServiceOSSupported())
                {
                    NotSupportedSystemException ex = new NotSupportedSystemException(EX_SYSTEM_NOT_SUPPORTED);
                    InitHandledException(context, exceptionCallback, ex);

                    return false;
                }

                if (!ServiceUtils.IsServiceInstalled(agentServiceName, _logger))
                {
                    ServiceOSAgentNotInstalledException ex = new ServiceOSAgentNotInstalledException(EX_SERVICE_NOT_INSTALLED);
                    InitHandledException(context, exceptionCallback, ex);

                    return false;
                }

                if (!ServiceUtils.IsServiceRunning(agentServiceName, _logger))
                {
                    ServiceOSAgentNotRunningException ex = new ServiceOSAgentNotRunningException(EX_SERVICE_NOT_RUNNING);
                    InitHandledException(context, exceptionCallback, ex);

                    return false;
                }

                try
                {
                    // Builds a client only when none exists. An existing client is reused without
                    // testing its channel, which is why callers clear it on communication errors.
                    if (wcfClient == null)
                    {
                        // The two notify methods become the client's result and progress
                        // callbacks. Progress reaches OperationProgressHandler only through
                        // ServiceOSNotifyProgress.
                        wcfClient = new ServiceOSWcfClient(ServiceOSNotifyResult, ServiceOSNotifyProgress, _logger);
                        wcfClient?.Start(SERVICE_VERSION);
                    }

                    return true;
                }
                catch (EndpointNotFoundException)
                {
                    // EndpointNotFoundException means no endpoint answered when the client
                    // started; it is reported as ServiceNotAvailableException.
                    ServiceNotAvailableException ex = new ServiceNotAvailableException(EX_SERVICE_NOT_AVAILABLE);
                    InitHandledException(context, exceptionCallback, ex);
                }
                catch (SecurityAccessDeniedException)
                {
                    // Mapped to the SDK's own UnauthorizedAccessException from the Exceptions
                    // namespace, not to System.UnauthorizedAccessException.
                    Torritix.ServiceOS.Exceptions.UnauthorizedAccessException ex = new Torritix.ServiceOS.Exceptions.UnauthorizedAccessException(EX_UNAUTHORIZED_ACCESS);
                    InitHandledException(context, exceptionCallback, ex);
                }
                catch (Exception ex)
                {
                    // Any other startup failure is logged with its stack trace and reported with
                    // the unhandled-exception message.
                    _logger.Fatal(ex.Message + ": " + ex.StackTrace);
                    ServiceNotAvailableException exw = new Torritix.ServiceOS.Exceptions.ServiceNotAvailableException(EX_UNHANDLED_EXCEPTION);
                    InitHandledException(context, exceptionCallback, exw);
                }

                // Reached only after one of the catches above. When a callback was given, the
                // failure has already been reported to it.
                return false;
            }
        }

        /// <summary>
        /// Maps a failure to one SDK exception, testing in order: typed faults by exact
        /// Detail.Message, any other FaultException, ActionNotSupportedException, then everything
        /// else. For example, detail FAULTEX_INSTANT_RESTORE_NOT_AVAILABLE becomes
        /// InstantRestoreNotAvailableException. Every handler clears wcfClient and throws when
        /// exceptionCallback is null.
        /// </summary>
        private void HandleOperationExceptions(Exception ex, object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            // The critical-failure match is tested first, so it takes precedence over the other
            // fault messages.
            if (ex is FaultException<ServiceException> FaultEx && FaultEx.Detail.Message == FAULTEX_SERVICE_CRITICAL_FAILURE)
            {
                MethodServiceCriticalFailureException(context, exceptionCallback);
            }
            else if (ex is FaultException<ServiceException> FaultExIR && FaultExIR.Detail.Message == FAULTEX_INSTANT_RESTORE_NOT_AVAILABLE)
            {
                MethodInstantRestoreNotAvailableException(context, exceptionCallback);
            }
            else if (ex is FaultException<ServiceException> FaultExDCNotAvailable && FaultExDCNotAvailable.Detail.Message == FAULTEX_DISK_CLONING_NOT_AVAILABLE)
            {
                MethodDiskCloningNotAvailableException(context, exceptionCallback);
            }
            else if (ex is FaultException<ServiceException> FaultExDSPMissing && FaultExDSPMissing.Detail.Message == FAULTEX_DSP_IS_MISSING)
            {
                MethodTorritixSupportPartitionIsMissingException(context, exceptionCallback);
            }
            else if (ex is System.ServiceModel.FaultException)
            {
                // FaultException<T> derives from FaultException, so typed faults with unrecognized
                // messages also end up here as ServiceNotAvailableException.
                MethodServiceNotAvailableException(context, exceptionCallback);
            }
            else if (ex is System.ServiceModel.ActionNotSupportedException)
            {
                // Reached when the connected service does not offer the called operation.
                MethodNotSupportedException(context, exceptionCallback);
            }
            else
            {
                // Includes plain CommunicationException from the forms without a reconnect branch,
                // such as IsSecureResetSupported and GetProtectionLevelAsync's outer catch.
                MethodUnhandledException(ex, context, exceptionCallback);
            }
        }

        /// <summary>
        /// Clears the client first, so a client assigned before a failing Start is discarded and
        /// rebuilt on the next call. It then throws when there is no callback, and otherwise
        /// reports.
        /// </summary>
        private void InitHandledException(object context, ServiceOSExceptionCallback exceptionCallback, Exception sdkEx)
        {
            // Also clears a healthy client when only the system or service checks failed, so the
            // next successful Init starts a fresh connection.
            wcfClient = null;
            _logger.Error("[SOSSDK] sdkEx: " + sdkEx.Message);
            if (exceptionCallback == null)
            {
                throw sdkEx;
            }
            exceptionCallback(context, sdkEx);
        }

        /// <summary>
        /// The original exception is only logged. Callers receive a new
        /// ServiceNotAvailableException carrying EX_UNHANDLED_EXCEPTION, so the original type and
        /// message are not passed on.
        /// </summary>
        private void MethodUnhandledException(Exception ex, object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Fatal("[SOSSDK] " + ex.Message + ": " + ex.StackTrace);
            wcfClient = null;
            Torritix.ServiceOS.Exceptions.ServiceNotAvailableException iex = new Torritix.ServiceOS.Exceptions.ServiceNotAvailableException(EX_UNHANDLED_EXCEPTION);
            if (exceptionCallback == null)
            {
                throw iex;
            }
            exceptionCallback(context, iex);
        }

        /// <summary>
        /// Raised for ActionNotSupportedException. It clears the client like the other handlers,
        /// although the connection itself may still be open.
        /// </summary>
        private void MethodNotSupportedException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_METHOD_NOT_AVAILABLE);
            wcfClient = null;
            Torritix.ServiceOS.Exceptions.NotSupportedMethodException ex = new Torritix.ServiceOS.Exceptions.NotSupportedMethodException(EX_METHOD_NOT_AVAILABLE);
            if (exceptionCallback == null)
            {
                throw ex;
            }
            exceptionCallback(context, ex);
        }

        /// <summary>
        /// Raised when a fault's detail equals FAULTEX_DSP_IS_MISSING. It reports through the
        /// callback and returns, or throws when no callback is given.
        /// </summary>
        private void MethodTorritixSupportPartitionIsMissingException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_SERVICE_DSP_MISSING);
            wcfClient = null;
            Torritix.ServiceOS.Exceptions.TorritixSupportPartitionIsMissingException ex = new Torritix.ServiceOS.Exceptions.TorritixSupportPartitionIsMissingException(EX_SERVICE_DSP_MISSING);
            if (exceptionCallback != null)
            {
                exceptionCallback.Invoke(context, ex);

                return;
            }
           
                throw ex;
            
        }

        /// <summary>
        /// Covers every FaultException without a recognized detail message, so callers see one
        /// exception type for all of them.
        /// </summary>
        private void MethodServiceNotAvailableException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_SERVICE_NOT_AVAILABLE);
            wcfClient = null;
            Torritix.ServiceOS.Exceptions.ServiceNotAvailableException ex = new Torritix.ServiceOS.Exceptions.ServiceNotAvailableException(EX_SERVICE_NOT_AVAILABLE);
            if (exceptionCallback != null)
            {
                exceptionCallback.Invoke(context, ex);
                return;
            }
           
                throw ex;
            
        }

        /// <summary>
        /// Raised when a fault's detail equals FAULTEX_INSTANT_RESTORE_NOT_AVAILABLE. The client is
        /// cleared before the exception is raised or reported.
        /// </summary>
        private void MethodInstantRestoreNotAvailableException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_INSTANT_RESTORE_NOT_AVAILABLE);
            wcfClient = null;
            Torritix.ServiceOS.Exceptions.InstantRestoreNotAvailableException ex = new Torritix.ServiceOS.Exceptions.InstantRestoreNotAvailableException(EX_INSTANT_RESTORE_NOT_AVAILABLE);
            if (exceptionCallback == null)
            {
                throw ex;
            }
            exceptionCallback(context, ex);
        }

        /// <summary>
        /// Raised when a fault's detail equals FAULTEX_DISK_CLONING_NOT_AVAILABLE, mostly from the
        /// disk cloning methods.
        /// </summary>
        private void MethodDiskCloningNotAvailableException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_DISK_CLONING_NOT_AVAILABLE);
            wcfClient = null;
            Torritix.ServiceOS.Exceptions.DiskCloningNotAvailableException ex = new Torritix.ServiceOS.Exceptions.DiskCloningNotAvailableException(EX_DISK_CLONING_NOT_AVAILABLE);
            if (exceptionCallback == null)
            {
                throw ex;
            }
            exceptionCallback(context, ex);
        }

        /// <summary>
        /// Raised when a fault's detail equals FAULTEX_SERVICE_CRITICAL_FAILURE. This is the first
        /// case HandleOperationExceptions tests.
        /// </summary>
        private void MethodServiceCriticalFailureException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_SERVICE_CRITICAL_FAILURE);
            wcfClient = null;
            Torritix.ServiceOS.Exceptions.ServiceCriticalFailureException ex = new Torritix.ServiceOS.Exceptions.ServiceCriticalFailureException(EX_SERVICE_CRITICAL_FAILURE);
            if (exceptionCallback != null)
            {
                exceptionCallback(context, ex);
                return;
            }
               
                throw ex;
            
        }

        /// <summary>
        /// Only logs and clears the client; it does not reconnect. The caller's retry reaches Init,
        /// which builds the new client.
        /// </summary>
        private void MethodCommException()
        {
            _logger.Warn("[SOSSDK] Current connection not valid, will try to reconnect to server");
            wcfClient = null;
        }

        /// <summary>
        /// Result notifications from the client are only logged, and only when context is a string
        /// naming the operation. Other contexts are ignored, and no SDK callback is invoked.
        /// </summary>
        private void ServiceOSNotifyResult(object context, string result)
        {
            try
            {
                if (context is string)
                {
                    string operation = (string)context;
                    _logger.Info("[SOSSDK] [ServiceOSNotifyResult]: " + operation + ": " + result);
                }
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }
        }

        /// <summary>
        /// Logs each notification as a percentage and forwards it to the handler stored by the last
        /// CreateSnapshot call, if any.
        /// </summary>
        private void ServiceOSNotifyProgress(string operation, int progress)
        {
            _logger.Info(string.Format("[SOSSDK] [ServiceOSNotifyProgress] {0}: {1}%", operation, progress));

            // Checked on every notification because the background and non-snapshot operations
            // never set a handler.
            if (OperationProgressHandler != null)
            {
                OperationProgressHandler(operation, progress);
            }
        }

        /// <summary>
        /// A null input still returns a new Snapshot with default values rather than null. Scalar
        /// fields are copied, and each event is copied into snapshot.Events.
        /// </summary>
        private Snapshot ParseSnapshotData(SnapshotData _snapshot)
        {
            Snapshot snapshot = new Snapshot();

            if (_snapshot != null)
            {
                snapshot.ID = _snapshot.ID;
                snapshot.Description = _snapshot.Description;
                snapshot.Attribute = _snapshot.Attribute;
                snapshot.Type = _snapshot.Type;
                snapshot.CreationTime = _snapshot.CreationTime;

                // Events must be non-null here, because Length is read unconditionally; an empty
                // array adds nothing.
                if (_snapshot.Events.Length > 0)
                {
                    for (int i = 0; i < _snapshot.Events.Length; i++)
                    {
                        SnapshotEvent _event = new SnapshotEvent()
                        {
                            ID = _snapshot.Events[i].ID,
                            Description = _snapshot.Events[i].Description,
                            Type = _snapshot.Events[i].Type,
                            CreationTime = _snapshot.Events[i].CreationTime,
                            Version = _snapshot.Events[i].Version,
                            ProtectionStatus = _snapshot.Events[i].ProtectionStatus
                        };
                        snapshot.Events.Add(_event);
                    }
                }
            }

            return snapshot;
        }

        /// <summary>
        /// Never returns null. Null entries are dropped, and null Description or Version becomes an
        /// empty string. ID, Type, CreationTime and ProtectionStatus are copied as they are.
        /// </summary>
        private List<SnapshotEvent> ParseSnapshotEventsData(SnapshotEventData[] eventsData)
        {
            List<SnapshotEvent> result = new List<SnapshotEvent>();

            // Filtering first lets the loop below read fields without per-item null checks.
            var validSnapshotEventData = eventsData?.Where(e => e != null).ToArray();

            if (validSnapshotEventData != null && validSnapshotEventData.Length > 0)
            {
                foreach (SnapshotEventData _eventData in validSnapshotEventData)
                {
                    SnapshotEvent _eventToAdd = new SnapshotEvent()
                    {
                        ID = _eventData.ID,
                        Description = _eventData.Description ?? string.Empty,
                        Type = _eventData.Type,
                        CreationTime = _eventData.CreationTime,
                        Version = _eventData.Version ?? string.Empty,
                        ProtectionStatus = _eventData.ProtectionStatus
                    };

                    result.Add(_eventToAdd);
                }
            }

            return result;
        }

        /// <summary>
        /// Always returns an object. A null input keeps the default Status and Details of a new
        /// SnapshotCreationStatusResult.
        /// </summary>
        private SnapshotCreationStatusResult ParseSnapshotStatusResultData(SnapshotCreationStatusResultData _result)
        {
            SnapshotCreationStatusResult result = new SnapshotCreationStatusResult();

            if (_result != null)
            {
                // Status is cast directly to SnapshotCreationStatus without a range check. A value
                // with no matching member stays as an unnamed enum value.
                result.Status = (SnapshotCreationStatus)_result.Status;
                result.Details = _result.Details;
            }

            return result;
        }

        /// <summary>
        /// Converts the array in order. A null array returns an empty list, and a null element
        /// becomes a default Snapshot rather than being skipped.
        /// </summary>
        private List<Snapshot> ParseSnapshotData(SnapshotData[] _snapshots)
        {
            List<Snapshot> snapshots = new List<Snapshot>();
            if (_snapshots != null)
            {
                for (int i = 0; i < _snapshots.Length; i++)
                {
                    snapshots.Add(ParseSnapshotData(_snapshots[i]));
                }
            }

            return snapshots;
        }

        /// <summary>
        /// Returns null only for a null input, and GetApplySnapshotResult relies on that null to
        /// detect a missing result. Result is always copied.
        /// </summary>
        private ApplySnapshotResult ParseApplySnapshotResultData(ApplySnapshotResultData _applySnapshotResultData)
        {
            if (_applySnapshotResultData == null)
            {
                return null;
            }

            ApplySnapshotResult applySnapshotResult = new ApplySnapshotResult()
            {
                Result = _applySnapshotResultData.Result
            };

            // AppliedTime, AppliedSnapshot and RolledBackEvents are filled only when a snapshot is
            // present; otherwise they keep their defaults.
            if (_applySnapshotResultData.AppliedSnapshot != null)
            {
                applySnapshotResult.AppliedTime = _applySnapshotResultData.AppliedTime;
                applySnapshotResult.AppliedSnapshot = ParseSnapshotData(_applySnapshotResultData.AppliedSnapshot);
                applySnapshotResult.RolledBackEvents = ParseSnapshotEventsData(_applySnapshotResultData.RolledBackEvents);
            }

            return applySnapshotResult;
        }

        /// <summary>
        /// Maps the service's result string to SnapshotCreationResult. For example, "Success" gives
        /// SUCCESS and "ERROR_NO_SNAPSHOT_CREATION_DONE" gives NO_CREATION_DONE, while null or any
        /// other string gives FAILED.
        /// </summary>
        private SnapshotCreationResult ParseLastSnapshotCreationResult(string _result)
        {
            // FAILED is the start value, so a null input returns it without entering the switch.
            SnapshotCreationResult result = SnapshotCreationResult.FAILED;

            if (_result != null)
            {
                switch (_result)
                {
                    case "Success":
                        result = SnapshotCreationResult.SUCCESS;
                        break;
                    case "ERROR_SNAPSHOT_CREATION_STILL_RUNNING":
                        result = SnapshotCreationResult.STILL_RUNNING;
                        break;
                    case "ERROR_NO_SNAPSHOT_CREATION_DONE":
                        result = SnapshotCreationResult.NO_CREATION_DONE;
                        break;
                    default:
                        result = SnapshotCreationResult.FAILED;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Parses the legacy flat string into an ApplySnapshotResult and returns null only for null
        /// input. For example, "Id:7, Succeeded:1" gives Result "Success" with snapshot ID 7.
        /// "Id:7, ErrorCode:E5" gives Result "E5". Any other shape leaves "NO_RESULT_AVAILABLE".
        /// </summary>
        private ApplySnapshotResult ProcessGetApplySnapshotResult(string result)
        {
            if (result == null)
            {
                return null;
            }

            var applySnapshotResult = new ApplySnapshotResult();
            applySnapshotResult.Result = "NO_RESULT_AVAILABLE";

            var delimiters = new string[] { ", " };
            // RemoveEmptyEntries drops empty pieces, so "a:1, , b:2" still yields two parts.
            var strings = result.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            // Exactly two parts are required; any other count leaves the default Result.
            if (strings.Length == 2)
            {
                // Only the piece after the first colon is used as the ID, and only when the status
                // is Succeeded.
                var snapshotIDStr = strings[0].Split(':');
                var resultStr = strings[1].Split(':');
                if (resultStr.Length == 2)
                {
                    if (resultStr[0] == "Succeeded")
                    {
                        // A non-numeric ID still gives Result "Success", but without an
                        // AppliedSnapshot.
                        if (int.TryParse(snapshotIDStr[1], out int snapshotID))
                        {
                            applySnapshotResult.AppliedSnapshot = new Snapshot() { ID = snapshotID };
                        }
                        applySnapshotResult.Result = "Success";
                    }
                    else if (resultStr[0] == "ErrorCode")
                    {
                        // The text after the colon becomes the Result as it is, so callers see the
                        // service's error code string.
                        applySnapshotResult.Result = resultStr[1];
                    }
                }
            }
            return applySnapshotResult;
        }

        /// <summary>
        /// Writes one JSON-like log line for the latest apply result. A null result is logged as a
        /// warning that nothing has been applied.
        /// </summary>
        private void LogLatestApplySnapshotResult(ApplySnapshotResult latestApplySnapshotResult)
        {
            if(latestApplySnapshotResult == null)
            {
                _logger.Warn("[SOSSDK] No snapshot has ever been applied.");
                return;
            }

            // Missing fields are written as empty strings and a missing snapshot ID as 0, so the
            // line keeps the same shape whatever the result contains.
            _logger.Info("[SOSSDK] The latest apply snapshot result: { \"Result\": \"" + (latestApplySnapshotResult.Result ?? string.Empty) + "\"," +
                        string.Format(" \"SnapshotID\": \"{0}\",", latestApplySnapshotResult.AppliedSnapshot?.ID ?? 0) +
                        " \"Description\": \"" + (latestApplySnapshotResult.AppliedSnapshot?.Description ?? string.Empty) + "\", \"Attribute\": \"" + (latestApplySnapshotResult.AppliedSnapshot?.Attribute ?? string.Empty) + "\"," +
                        string.Format(" \"AppliedTimeUTC\": \"{0}\" ", latestApplySnapshotResult.AppliedTime) + "}");
        }
    }
}
