/*
 * Exposes three operations of a local install service over a named-pipe WCF channel, each in a
 * callback form, a Task form and a blocking form. Each of these runs Init or InitAsync first.
 * Under a lock, that checks platform support, launches the installer tool if it is not running and
 * polls until a client connects. The volatile inited flag and the wcfClient field carry this
 * connection state between calls. A plain CommunicationException clears both, and the method then
 * calls itself to reconnect. Faults, unsupported actions and other errors are mapped to SDK
 * exceptions that go to the exception callback, or are thrown when there is none.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using System.Reflection;
using Torritix.ServiceOS.Exceptions;
using System.Threading.Tasks;

namespace Torritix.ServiceOS
{
    public class SOSInstallSvc : ISOSInstallSvc, IDisposable
    {
        #region Properties

        /// <summary>
        /// Set only after a client has connected, and cleared by the error handlers below and by
        /// Dispose. It is volatile so that the unlocked fast-path check in Init and InitAsync sees
        /// writes made on other threads.
        /// </summary>
        private volatile bool inited;
        /// <summary>
        /// Null until a connection exists. The error handlers set it to null so that the next Init
        /// builds a new client instead of reusing a broken channel.
        /// </summary>
        private SOSInstallWcfClient wcfClient;
        private ISDKLogger _logger;
        /// <summary>
        /// Holds the progress callback of the most recent OSRecoveryPreSetup call. It is shared by
        /// every call on this instance, so a later call replaces an earlier call's handler.
        /// </summary>
        public ServiceOSProgressCallback ProgressionHandler { get; set; }

        #endregion

        #region Constants

        /// <summary>
        /// These are the messages placed in the SDK exceptions raised below, so callers see these
        /// texts in Message.
        /// </summary>
        private readonly string EX_INSTALL_SERVICE_NOT_AVAILABLE = "Install Service is not available";
        private readonly string EX_UNAUTHORIZED_ACCESS = "Application is not authorize to call Service OS service";
        private readonly string EX_SYSTEM_NOT_SUPPORTED = "Service OS is not supported in current system";
        private readonly string EX_METHOD_NOT_AVAILABLE = "Method is not supported by Service OS service";
        private readonly string EX_UNHANDLED_EXCEPTION = "Service OS Service connection throw unhandled exception";
        private readonly string EX_SERVICE_CRITICAL_FAILURE = "Service OS Service throw critical failure";
        /// <summary>
        /// Compared with Detail.Message of a FaultException&lt;ServiceException&gt; to tell a
        /// service critical failure apart from other faults.
        /// </summary>
        private readonly string FAULTEX_SERVICE_CRITICAL_FAILURE = "SERVICE_CRITICAL_FAILURE";
        /// <summary>
        /// Init polls every second until ten seconds have passed, so a connection gets at most ten
        /// attempts.
        /// </summary>
        private readonly TimeSpan CLIENT_START_RETRY_INTERVAL = TimeSpan.FromSeconds(1);
        private readonly TimeSpan CLIENT_START_TIMEOUT = TimeSpan.FromSeconds(10);
        /// <summary>
        /// The SDK assembly's own version. GetSDKVersion returns it, and it is sent to the service
        /// when the client registers.
        /// </summary>
        private readonly string SERVICE_VERSION = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// The name passed to ServiceUtils.IsAppOpen, both before launching the tool and while
        /// polling for it.
        /// </summary>
        private readonly string toolName = "SOSInstallerTool";
        #endregion

        #region Init
        /// <summary>
        /// Serializes initialization so that concurrent first calls launch the tool and create the
        /// client one at a time.
        /// </summary>
        private readonly object initLock = new object();
        /// <summary>
        /// An empty file in the temp folder that is passed to ServiceUtils.LaunchApp. Init creates
        /// it when it is missing.
        /// </summary>
        private readonly string shellFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "launcher.serviceoscmd");

        public SOSInstallSvc()
        {
            _logger = new DefaultLogger();
        }

        /// <summary>
        /// May be called at any time, and all later log calls use the new logger.
        /// </summary>
        public void Setup(ISDKLogger logger)
        {
            _logger = logger;
        }

        public string GetSDKVersion()
        {
            _logger.Info("[SOSSDK] GetSDKVersion: " + SERVICE_VERSION);
            return SERVICE_VERSION;
        }

        /// <summary>
        /// Because the method is async void, the caller learns the outcome only through
        /// resultCallback and exceptionCallback.
        /// </summary>
        public async void GetServiceVersion(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            // When initialization fails, the else branch hands InstallServiceNotAvailable to the
            // callback, or throws it when no callback is given.
            if (await InitAsync(context, exceptionCallback))
            {
                try
                {
                    string toolVersion = await wcfClient?.PartitionMgmtSvc.GetInstallerVersionAsync();

                    // A null version is treated as a lost connection: throwing
                    // CommunicationException sends it to the reconnect branch below.
                    if (toolVersion == null)
                        throw new CommunicationException();

                    _logger.Info("[SOSSDK] GetServiceVersion: " + toolVersion);
                    resultCallback?.Invoke(context, toolVersion);
                }
                catch (System.ServiceModel.CommunicationException ex)
                    when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    // Only plain connection failures reach this branch. FaultException and
                    // ActionNotSupportedException derive from CommunicationException but are
                    // filtered out, so they reach HandleOperationExceptions instead. After the
                    // reset, the recursive call starts with a fresh InitAsync and a new client.
                    MethodCommException();
                    GetServiceVersion(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    // Maps the remaining errors to SDK exceptions, resets the connection and
                    // reports through the callback.
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
            else
            {
                ThrowIfInitFailed(context, exceptionCallback);
            }
        }

        /// <summary>
        /// No callback is passed, so ThrowIfInitFailed throws, and the code after it runs only with
        /// a connected client.
        /// </summary>
        public async Task<string> GetServiceVersionAsync()
        {
            string toolVersion = string.Empty;
            if (!await InitAsync())
            {
                ThrowIfInitFailed();
            }

            try
            {
                toolVersion = await wcfClient?.PartitionMgmtSvc.GetInstallerVersionAsync();

                if (toolVersion == null)
                    throw new CommunicationException();

                _logger.Info("[SOSSDK] GetServiceVersion: " + toolVersion);
            }
            catch (System.ServiceModel.CommunicationException ex)
                when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // The reconnect retry uses the blocking GetServiceVersion, so this path holds the
                // thread while it reinitializes.
                toolVersion = GetServiceVersion();
            }
            catch (Exception ex)
            {
                // Without a callback, every branch of HandleOperationExceptions throws. As a
                // result, the initial empty string is never what this method returns after an
                // error.
                HandleOperationExceptions(ex);
            }

            return toolVersion;
        }

        /// <summary>
        /// This blocking form has the same retry and error mapping as the other forms. Init runs on
        /// the calling thread, so the call can block for up to the ten-second connect timeout.
        /// </summary>
        public string GetServiceVersion()
        {
            if (!Init())
            {
                ThrowIfInitFailed();
            }

            string toolVersion = string.Empty;
            try
            {
                toolVersion = wcfClient?.PartitionMgmtSvc.GetInstallerVersion();

                // A null reply, which the null-conditional call also yields when wcfClient is
                // null, becomes a CommunicationException and goes down the reconnect path.
                if (toolVersion == null)
                    throw new CommunicationException();

                _logger.Info("[SOSSDK] GetServiceVersion: " + toolVersion);
            }
            catch (System.ServiceModel.CommunicationException ex)
                when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                toolVersion = GetServiceVersion();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return toolVersion;
        }

        public async void OSRecoveryPreSetup(bool userConsent, object context, ServiceOSResultCallback resultCallback, ServiceOSProgressCallback progressCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            // Stored before init so that progress the service sends during this call is forwarded
            // by ServiceOSNotifyProgress.
            ProgressionHandler = progressCallback;
            if (await InitAsync(context, exceptionCallback))
            {
                try
                {
                    OSRecoveryPreSetupStatus? result = (OSRecoveryPreSetupStatus?)await wcfClient?.PartitionMgmtSvc.OSRecoveryPreSetupAsync(userConsent);

                    if (result == null)
                        throw new CommunicationException();

                    _logger.Info($"[SOSSDK] OSRecoveryPreSetup: {result}");
                    resultCallback?.Invoke(context, result.Value);
                }
                catch (System.ServiceModel.CommunicationException ex)
                    when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    // The recursive call stores progressCallback again and repeats the whole init
                    // and request.
                    OSRecoveryPreSetup(userConsent, context, resultCallback, progressCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    // Unlike the other operations, remaining errors go to the callback unchanged.
                    // They are not mapped to SDK exceptions, and wcfClient and inited are not
                    // reset. exceptionCallback must be non-null here.
                    _logger.Error(ex.ToString());
                    exceptionCallback.Invoke(context, ex);
                }
            }
            else
            {
                ThrowIfInitFailed(context, exceptionCallback);
            }
        }

        public async Task<OSRecoveryPreSetupStatus> OSRecoveryPreSetupAsync(bool userConsent, ServiceOSProgressCallback progressCallback)
        {
            ProgressionHandler = progressCallback;
            // PRESETUP_FAILED is only a placeholder. Every path either assigns the service's reply
            // or a retry's result, or throws, because HandleOperationExceptions without a callback
            // always throws.
            OSRecoveryPreSetupStatus? result = OSRecoveryPreSetupStatus.PRESETUP_FAILED;
            if (!await InitAsync())
            {
                ThrowIfInitFailed();
            }

            try
            {
                result = (OSRecoveryPreSetupStatus?)await wcfClient?.PartitionMgmtSvc.OSRecoveryPreSetupAsync(userConsent);

                if (result == null)
                    throw new CommunicationException();

                _logger.Info($"[SOSSDK] OSRecoveryPreSetup: {result}");
            }
            catch (System.ServiceModel.CommunicationException ex)
                when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // The retry re-enters this method, which stores ProgressionHandler again and runs
                // a fresh InitAsync.
                result = await OSRecoveryPreSetupAsync(userConsent, progressCallback);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return result.Value;
        }

        public OSRecoveryPreSetupStatus OSRecoveryPreSetup(bool userConsent, ServiceOSProgressCallback progressCallback)
        {
            // Set before Init so that progress notifications during the blocking call still reach
            // the caller.
            ProgressionHandler = progressCallback;
            OSRecoveryPreSetupStatus? result = OSRecoveryPreSetupStatus.PRESETUP_FAILED;
            if (!Init())
            {
                ThrowIfInitFailed();
            }

            try
            {
                result = (OSRecoveryPreSetupStatus)wcfClient?.PartitionMgmtSvc.OSRecoveryPreSetup(userConsent);

                if (result == null)
                    throw new CommunicationException();

                _logger.Info($"[SOSSDK] OSRecoveryPreSetup: {result}");
            }
            catch (System.ServiceModel.CommunicationException ex)
                when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // The reset has already cleared wcfClient and inited, so the recursive call
                // reconnects through Init before repeating the request.
                result = OSRecoveryPreSetup(userConsent, progressCallback);
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return result.Value;
        }

        public async void CleanupRepairOperationStatus(object context, ServiceOSResultCallback resultCallback, ServiceOSExceptionCallback exceptionCallback)
        {
            // Same flow as GetServiceVersion's callback form: init, request, treat a null reply as
            // a lost connection, and retry by recursion.
            if (await InitAsync(context, exceptionCallback))
            {
                try
                {
                    bool? result = await wcfClient?.PartitionMgmtSvc.CleanupRepairOperationStatusAsync();

                    if (result == null)
                        throw new CommunicationException();

                    _logger.Info($"[SOSSDK] CleanupRepairOperationStatus: {result}");
                    resultCallback?.Invoke(context, result);
                }
                catch (System.ServiceModel.CommunicationException ex)
                    when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
                {
                    MethodCommException();
                    CleanupRepairOperationStatus(context, resultCallback, exceptionCallback);
                }
                catch (Exception ex)
                {
                    HandleOperationExceptions(ex, context, exceptionCallback);
                }
            }
            else
            {
                ThrowIfInitFailed(context, exceptionCallback);
            }
        }

        public async Task<bool> CleanupRepairOperationStatusAsync()
        {
            if (!await InitAsync())
            {
                ThrowIfInitFailed();
            }

            // false is only a placeholder, since each error path either retries or throws.
            bool? result = false;
            try
            {
                result = await wcfClient?.PartitionMgmtSvc.CleanupRepairOperationStatusAsync();

                if (result == null)
                    throw new CommunicationException();

                _logger.Info($"[SOSSDK] CleanupRepairOperationStatus: {result}");
            }
            catch (System.ServiceModel.CommunicationException ex)
                when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                // On reconnect, this falls back to the blocking CleanupRepairOperationStatus,
                // which runs Init on the current thread.
                result = CleanupRepairOperationStatus();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return result.Value;
        }

        public bool CleanupRepairOperationStatus()
        {
            if (!Init())
            {
                ThrowIfInitFailed();
            }

            bool? result = false;
            try
            {
                // The null-conditional call yields null when wcfClient is null, and that null is
                // then treated as a lost connection.
                result = wcfClient?.PartitionMgmtSvc.CleanupRepairOperationStatus();

                if (result == null)
                    throw new CommunicationException();

                _logger.Info($"[SOSSDK] CleanupRepairOperationStatus: {result}");
            }
            catch (System.ServiceModel.CommunicationException ex)
                when (!(ex is System.ServiceModel.ActionNotSupportedException) && !(ex is System.ServiceModel.FaultException))
            {
                MethodCommException();
                result = CleanupRepairOperationStatus();
            }
            catch (Exception ex)
            {
                HandleOperationExceptions(ex);
            }

            return result.Value;
        }

        /// <summary>
        /// Stop unregisters and closes the channel. Clearing inited lets a later call on this
        /// instance initialize again. When no client exists, nothing changes.
        /// </summary>
        public void Dispose()
        {
            if (this.wcfClient != null)
            {
                this.wcfClient.Stop();
                this.wcfClient = null;

                this.inited = false;
            }
        }
        #endregion

        #region Private
        /* inner uses */

        private bool Init(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            // This check skips the lock; inited is rechecked under the lock. If the first thread
            // succeeds, a thread that waited finds inited set and returns without launching or
            // connecting again.
            if (inited)
                return true;

            lock (initLock)
            {
                if (inited)
                    return true;

                // InitHandledException throws when there is no callback, so return false is
                // reached only when a callback was given.
                if (!ServiceUtils.IsServiceOSSupported())
                {
                    var sdkEx = new NotSupportedSystemException(EX_SYSTEM_NOT_SUPPORTED);
                    InitHandledException(context, exceptionCallback, sdkEx);
                    return false;
                }

                // The tool is launched only when it is not running. The launch task is discarded,
                // so Init does not wait for it and instead relies on TryStartWcfClient polling
                // IsAppOpen.
                if (!ServiceUtils.IsAppOpen(toolName))
                {
                    _logger.Debug("[SOSSDK] Launching SOS Installer Tool");
                    if (!System.IO.File.Exists(shellFilePath))
                    {
                        // Creates an empty file and disposes the stream at once, so no handle
                        // stays open during the launch.
                        System.IO.File.Create(shellFilePath).Dispose();
                    }
                    _ = Task<int>.Factory.StartNew(() =>
                    {
                        return ServiceUtils.LaunchApp(shellFilePath, String.Empty, ProcessControlTargetAssembly.SOSInstallerTool, "install", ".", ProcessWindowStyle.Hidden, true, true, false, null);
                    });
                }

                // inited becomes true only on a successful connect. A false result leaves it
                // false, so the next call repeats the whole sequence.
                inited = TryStartWcfClient(CLIENT_START_RETRY_INTERVAL, CLIENT_START_TIMEOUT, context, exceptionCallback);

                return inited;
            }
        }

        /// <summary>
        /// Performs the same steps as Init on a pool thread through Task.Run, so the blocking poll
        /// does not hold the caller. Because a lock cannot contain an await, the whole locked
        /// section sits in the lambda and passes its outcome back through initResult. Exceptions
        /// thrown inside surface at the await.
        /// </summary>
        private async Task<bool> InitAsync(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            if (inited)
                return true;

            bool initResult = false;
            await Task.Run(() =>
            {
                lock (initLock)
                {
                    if (inited)
                    {
                        initResult = true;
                        return;
                    }

                    if (!ServiceUtils.IsServiceOSSupported())
                    {
                        var sdkEx = new NotSupportedSystemException(EX_SYSTEM_NOT_SUPPORTED);
                        InitHandledException(context, exceptionCallback, sdkEx);

                        initResult = false;
                        return;
                    }

                    if (!ServiceUtils.IsAppOpen(toolName))
                    {
                        _logger.Debug("[SOSSDK] Launching SOS Installer Tool");
                        if (!System.IO.File.Exists(shellFilePath))
                        {
                            System.IO.File.Create(shellFilePath).Dispose();
                        }
                        _ = Task<int>.Factory.StartNew(() =>
                        {
                            return ServiceUtils.LaunchApp(shellFilePath, String.Empty, ProcessControlTargetAssembly.SOSInstallerTool, "install", ".", ProcessWindowStyle.Hidden, true, true, false, null);
                        });
                    }

                    inited = TryStartWcfClient(CLIENT_START_RETRY_INTERVAL, CLIENT_START_TIMEOUT, context, exceptionCallback);

                    initResult = inited;
                }
            });
            return initResult;
        }

        /// <summary>
        /// Returns true on the first successful connection. Endpoint-not-found is retried, while
        /// access-denied and other errors are reported once through InitHandledException, which
        /// throws when no callback is given; with a callback, the method then returns false.
        /// </summary>
        private bool TryStartWcfClient(TimeSpan retryInterval, TimeSpan timeout, object context, ServiceOSExceptionCallback exceptionCallback)
        {
            _logger.Info($"[SOSSDK] TryStartWcfClient starts, retryInterval: {retryInterval.TotalMilliseconds} ms, timeout: {timeout.TotalSeconds} s.");

            // The deadline is fixed once, and each round waits before it checks, which gives a
            // just-launched tool time to start. For example, with 1 s and 10 s, rounds begin near
            // 0, 1, and so on up to 9 s, so there are at most ten attempts.
            DateTime expectedEnding = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < expectedEnding)
            {
                Task.Delay(retryInterval).Wait();
                // While the tool is not running yet, a round only waits and creates no client.
                if (ServiceUtils.IsAppOpen(toolName))
                {
                    try
                    {
                        // The inner overload returns false only when wcfClient is already
                        // non-null. Clearing it and continuing lets the next round build a fresh
                        // client.
                        bool newClient = TryStartWcfClient(context, exceptionCallback);
                        if (!newClient)
                        {
                            wcfClient = null;
                            _logger.Warn($"[SOSSDK] Couldn't connect to service, will retry after {retryInterval.TotalMilliseconds}ms");
                            continue;
                        }

                        _logger.Info($"[SOSSDK] Start WCF client that connects to Pre-Setup SOS installer WCF service successfully.");
                        return true;
                    }
                    catch (EndpointNotFoundException)
                    {
                        // The inner overload assigns wcfClient before Start connects, so a failed
                        // connect leaves that client behind. It is cleared here before the retry.
                        wcfClient = null;
                        _logger.Warn($"[SOSSDK] Couldn't connect to service, will retry after {retryInterval.TotalMilliseconds}ms (EndpointNotFoundException)");
                        continue;
                    }
                    catch (System.ServiceModel.Security.SecurityAccessDeniedException)
                    {
                        // Access denial is not retried. InitHandledException throws when there is
                        // no callback; otherwise it reports the error and this method returns
                        // false.
                        var sdkEx = new Torritix.ServiceOS.Exceptions.UnauthorizedAccessException(EX_UNAUTHORIZED_ACCESS);
                        InitHandledException(context, exceptionCallback, sdkEx);
                        return false;
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn("[SOSSDK] " + ex.Message + ": " + ex.StackTrace);
                        var sdkEx = new InstallServiceNotAvailable(EX_UNHANDLED_EXCEPTION);
                        InitHandledException(context, exceptionCallback, sdkEx);
                        return false;
                    }
                }
            }

            // After the deadline, InstallServiceNotAvailable is reported only if the tool never
            // came up. If the tool runs but never accepted a connection, the failure is only
            // logged, and false goes back to the caller.
            if (!ServiceUtils.IsAppOpen(toolName))
            {
                var sdkEx = new InstallServiceNotAvailable(EX_INSTALL_SERVICE_NOT_AVAILABLE);
                InitHandledException(context, exceptionCallback, sdkEx);
            }
            
            _logger.Error($"[SOSSDK] Failed to start WCF client that connects to Pre-Setup SOS installer WCF service after {timeout.TotalSeconds} seconds.");
            return false;
        }

        private bool TryStartWcfClient(object context, ServiceOSExceptionCallback exceptionCallback)
        {
            // Builds and starts a client only when none exists, and registers this instance's two
            // notification handlers with it. Exceptions from Start propagate to the polling loop,
            // which classifies them.
            if (wcfClient == null)
            {
                wcfClient = new SOSInstallWcfClient(ServiceOSNotifyResult, ServiceOSNotifyProgress);
                wcfClient?.Start(SERVICE_VERSION);

                return true;
            }
            return false;
        }

        private void HandleOperationExceptions(Exception ex, object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            // Order matters here. FaultException<ServiceException> is itself a FaultException, so
            // the critical-failure check runs first, and any other fault falls to the generic
            // branch. Every branch resets the connection and throws when no callback is given.
            // Anything unmatched is treated as unhandled.
            System.ServiceModel.FaultException<ServiceException> fEx = ex as System.ServiceModel.FaultException<ServiceException>;
            if (fEx != null && fEx.Detail.Message == FAULTEX_SERVICE_CRITICAL_FAILURE)
            {
                MethodServiceCriticalFailureException(context, exceptionCallback);
                return;
            }
            if (ex is System.ServiceModel.FaultException)
            {
                MethodInstallServiceNotAvailableException(context, exceptionCallback);
                return;
            }
            if (ex is System.ServiceModel.ActionNotSupportedException)
            {
                MethodNotSupportedException(context, exceptionCallback);
                return;
            }
            MethodUnhandledException(ex, context, exceptionCallback);
        }

        private void MethodUnhandledException(Exception ex, object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            // Logs at fatal level and reports the generic not-available exception, so the original
            // exception appears only in the log.
            _logger.Fatal("[SOSSDK] " + ex.Message + ": " + ex.StackTrace); 
            wcfClient = null;
            inited = false;
            InstallServiceNotAvailable sdkEx = new InstallServiceNotAvailable(EX_INSTALL_SERVICE_NOT_AVAILABLE);
            if (exceptionCallback == null) throw sdkEx;
            exceptionCallback.Invoke(context, sdkEx);
        }

        private void InitHandledException(object context, ServiceOSExceptionCallback exceptionCallback, Exception sdkEx)
        {
            // Used by the init paths. It clears the connection state, logs the error, then throws
            // sdkEx when no callback is set, or otherwise hands it to the callback.
            wcfClient = null;
            inited = false;
            _logger.Error("[SOSSDK] sdkEx: " + sdkEx.Message);
            if (exceptionCallback == null) throw sdkEx;
            exceptionCallback.Invoke(context, sdkEx); 
        }

        private void MethodNotSupportedException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_METHOD_NOT_AVAILABLE);
            wcfClient = null;
            inited = false;
            var sdkEx = new Torritix.ServiceOS.Exceptions.NotSupportedMethodException(EX_METHOD_NOT_AVAILABLE);
            if (exceptionCallback == null) throw sdkEx;
            exceptionCallback.Invoke(context, sdkEx);
        }

        private void MethodInstallServiceNotAvailableException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_INSTALL_SERVICE_NOT_AVAILABLE);
            wcfClient = null;
            inited = false;
            var sdkEx = new InstallServiceNotAvailable(EX_INSTALL_SERVICE_NOT_AVAILABLE);
            if (exceptionCallback != null)
                exceptionCallback.Invoke(context, sdkEx);
            else
                throw sdkEx;
        }

        private void MethodServiceCriticalFailureException(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            _logger.Error("[SOSSDK] Exception: " + EX_SERVICE_CRITICAL_FAILURE);
            wcfClient = null;
            inited = false;
            var sdkEx = new Torritix.ServiceOS.Exceptions.ServiceCriticalFailureException(EX_SERVICE_CRITICAL_FAILURE);
            if (exceptionCallback != null)
                exceptionCallback.Invoke(context, sdkEx);
            else
                throw sdkEx;
        }

        /// <summary>
        /// Reports nothing, because the caller retries right away and the next Init then
        /// reconnects.
        /// </summary>
        private void MethodCommException()
        {
            _logger.Warn("[SOSSDK] Current connection not valid, will try to reconnect to server");
            wcfClient = null;
            inited = false;
        }

        /* callbacks */
        private void ServiceOSNotifyResult(object context, string result)
        {
            // Results that the service pushes are only logged and are not forwarded to the caller.
            _logger.Debug($"[SOSSDK] [ServiceOSNotifyResult]: {context}: {result}");
        }

        private void ServiceOSNotifyProgress(string operation, int progress)
        {
            _logger.Debug($"[SOSSDK] [ServiceOSNotifyProgress] {operation}: {progress}%");
            // Forwards progress to the handler stored by the most recent OSRecoveryPreSetup call,
            // if there is one.
            if (this.ProgressionHandler != null)
                this.ProgressionHandler?.Invoke(operation, progress);
        }

        /// <summary>
        /// Reports InstallServiceNotAvailable whatever cause init found, either to the callback or
        /// by throwing.
        /// </summary>
        private void ThrowIfInitFailed(object context = null, ServiceOSExceptionCallback exceptionCallback = null)
        {
            //Init failed. Notify by exception or throw exception wrapped by message strings
            if (exceptionCallback != null)
            {
                var sdkEx = new InstallServiceNotAvailable(EX_INSTALL_SERVICE_NOT_AVAILABLE);
                exceptionCallback.Invoke(context, sdkEx);
            }
            else
            {
                throw new InstallServiceNotAvailable(EX_INSTALL_SERVICE_NOT_AVAILABLE);
            }
        }
        #endregion
    }

    /// <summary>
    /// Owns one channel to the install service: Start opens and registers it, and Stop unregisters
    /// and closes it.
    /// </summary>
    internal class SOSInstallWcfClient
    {
        /// <summary>
        /// The context the channel is built on. Stop and Start's error path close or abort it.
        /// </summary>
        private InstanceContext client;
        private readonly ServiceCallback serviceOSWcfCallback;

        /// <summary>
        /// A named-pipe address on the local machine, so the service must listen on this exact
        /// path.
        /// </summary>
        private const string SERVICE_URL = @"net.pipe://localhost/Torritix/ServiceOS/Install";
        public ISOSInstallWcfService PartitionMgmtSvc { get; set; }

        /// <summary>
        /// Each client builds its own ServiceCallback, but the handlers land in that class's static
        /// events and are therefore shared by all instances.
        /// </summary>
        public SOSInstallWcfClient(ServiceCallback.ServiceOSNotifyResultHandler notifyResultHandler,
                               ServiceCallback.ServiceOSNotifyProgressHandler notifyProgressHandler)
        {
            serviceOSWcfCallback = new ServiceCallback();
            serviceOSWcfCallback.RegisterCallbackHandler(notifyResultHandler, notifyProgressHandler);
        }

        public void Start(string version)
        {
            // The process name is sent as the client name when registering.
            Process currentProcess = Process.GetCurrentProcess();

            try
            {
                client = new InstanceContext(serviceOSWcfCallback);
                PartitionMgmtSvc = new SOSInstallWcfServiceClient(client, ServiceUtils.GetBinding(), new EndpointAddress(SERVICE_URL));
                // Registration is the first call made on the channel, so connection errors such as
                // EndpointNotFoundException are raised here and classified by the polling loop.
                RegisterClientToServices(currentProcess.ProcessName, version);
            }
            catch (Exception)
            {
                // Aborts instead of closing, since the channel may be faulted, and rethrows for
                // TryStartWcfClient to classify.
                client.Abort();
                throw;
            }
        }

        public void Stop()
        {
            // Unregisters with the service before closing, because the unregister call needs the
            // channel to still be open. When the channel is faulted or the service is gone, either
            // call throws, and Abort releases the channel instead.
            try
            {
                UnregisterClientFromServices();
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
            }
        }

        private void RegisterClientToServices(string name, string version)
        {
            PartitionMgmtSvc.RegisterPartitionMgmtClient(name, version);
        }

        private void UnregisterClientFromServices()
        {
            PartitionMgmtSvc.UnregisterPartitionMgmtClient();
        }
    }
}
