using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Torritix.ServiceOS
{
    public static class ServiceUtils
    {
        private const string HKLM_HARDWARE_DESCRIPTION_SYSTEM = "HARDWARE\\DESCRIPTION\\SYSTEM";
        private const string REGISTRY_KEY_SYSTEMBIOSVERSION = "SYSTEMBIOSVERSION";

        /// <summary>
        /// This function returns the location of the singleton agent that should be installed for the currently
        /// executing product.
        /// </summary>
        /// <returns>Returns the location of the installed agent if found; else an empty string</returns>
        public static String PluginLocation()
        {
            string REGISTRY_KEY_PLUGIN = "SOFTWARE\\TORRITIX\\UpdatePlugins\\TorritixUpdate.DUPluginAdapter";

            String pluginLocation = string.Empty;
            // The 64-bit registry view is opened explicitly so a 32-bit process reads the same
            // plugin key as a 64-bit one instead of being redirected to the WOW6432Node copy.
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (RegistryKey pluginLocationKey = hklm.OpenSubKey(REGISTRY_KEY_PLUGIN))
                {
                    // A missing key leaves the result empty; a key without a Location value passes
                    // null to GetDirectoryName, which returns null rather than an empty string.
                    if (pluginLocationKey != null)
                        pluginLocation = Path.GetDirectoryName((string)pluginLocationKey.GetValue("Location"));
                }
            }

            return pluginLocation;
        }

        /// <summary>
        /// This helper method is used to detect the OS platform.
        /// </summary>
        /// <returns>Returns true if the OS platform is Windows 10 or later; false otherwise.</returns>
        public static bool IsServiceOSSupported()
        {
            OperatingSystem os = Environment.OSVersion;
            Version ver = os.Version;
            // Environment.OSVersion reflects the application manifest, so without a manifest
            // declaring Windows 10 support the reported major version can be lower than the real
            // one and this returns false.
            return os.Platform == PlatformID.Win32NT && ver.Major >= 10;
        }

        /// <summary>
        /// This helper method is used to detect if the provides application is currently opened and executing.
        /// </summary>
        /// <param name="appName">Friendly name of the application without file extension (e.g. SDKSampleApp)</param>
        /// <returns>Returns true if the application is executing; false otherwise.</returns>
        public static bool IsAppOpen(string appName)
        {
            // The name is matched without the ".exe" extension; any process with that name counts,
            // including ones in other sessions.
            return Process.GetProcessesByName(appName).Any();
        }

        /// <summary>
        /// This helper method is used to launch the provided application as either hidden or an interactive process.
        /// </summary>
        /// <param name="programFilePath">File path to start application from</param>
        /// <param name="arguments">Arguments to pass to the application</param>
        /// <param name="waitTimeoutSeconds">The number of seconds to wait for app to exit</param>
        /// <param name="verb">The method to call on the program file (e.g. 'runas' to start as admin for Windows OS)</param>
        /// <param name="workingDirectory">The folder where the file is being executed from</param>
        /// <param name="windowStyle">The method the file will be displayed to the user</param>
        /// <param name="shouldCreateNoWindow">If true don't start a window at all for the process if applicable</param>
        /// <param name="shouldUseShellExecute">True to start the process through the operating system shell; default is false</param>
        /// <param name="shouldRedirectStandardOutput">True if the process should redirect standard output to the provided handler</param>
        /// <param name="dataReceivedHandler">The delegate invoked if standard output redirection is set to true on the optionally provided process</param>
        /// <returns>Returns the exit code from the executed application</returns>
        public static int LaunchApp(string programFilePath, string arguments, int waitTimeoutSeconds = 0,
                                string verb = null, string workingDirectory = ".",
                                ProcessWindowStyle windowStyle = ProcessWindowStyle.Hidden,
                                bool shouldCreateNoWindow = true, bool shouldUseShellExecute = false,
                                bool shouldRedirectStandardOutput = false, DataReceivedEventHandler dataReceivedHandler = null)
        {
            // Starts at 1 so a failure path would not report success, although every completed
            // path overwrites it with the real exit code.
            int retValue = 1;
            using (Process launchAppProcess = new Process())
            {
                ProcessStartInfo launchAppStartInfo = new ProcessStartInfo();

                launchAppStartInfo.WindowStyle = windowStyle;
                launchAppStartInfo.CreateNoWindow = shouldCreateNoWindow;
                launchAppStartInfo.UseShellExecute = shouldUseShellExecute;

                // A null or empty working directory falls back to the current directory of this
                // process.
                if (!String.IsNullOrEmpty(workingDirectory))
                    launchAppStartInfo.WorkingDirectory = workingDirectory;
                else
                    launchAppStartInfo.WorkingDirectory = ".";


                launchAppStartInfo.FileName = programFilePath;

                if (!String.IsNullOrEmpty(verb))
                    launchAppStartInfo.Verb = verb;

                if (!String.IsNullOrEmpty(arguments))
                    launchAppStartInfo.Arguments = arguments;

                // Redirecting output requires UseShellExecute to be false; combining it with shell
                // execution makes Start throw.
                launchAppStartInfo.RedirectStandardOutput = shouldRedirectStandardOutput;

                // The handler is attached before Start so no early output lines are missed once
                // reading begins.
                if (shouldRedirectStandardOutput && dataReceivedHandler != null)
                    launchAppProcess.OutputDataReceived += dataReceivedHandler;

                launchAppProcess.StartInfo = launchAppStartInfo;

                launchAppProcess.Start();

                // BeginOutputReadLine must follow Start; without it, or with no handler attached,
                // a chatty child can block once its output pipe fills.
                if (launchAppStartInfo.RedirectStandardOutput)
                    launchAppProcess.BeginOutputReadLine();

                // A timeout of zero or less waits with no limit. The value is converted to
                // milliseconds, so 30 becomes 30000; values above about 2147483 seconds overflow
                // int.
                if (waitTimeoutSeconds > 0)
                    launchAppProcess.WaitForExit(waitTimeoutSeconds * 1000);
                else
                    launchAppProcess.WaitForExit();

                // Kill the process if it timed out so we don't leave orphaned launching
                if (!launchAppProcess.HasExited)
                {
                    // After Kill the unbounded wait is needed so ExitCode can be read; reading it
                    // on a running process throws.
                    launchAppProcess.Kill();
                    launchAppProcess.WaitForExit();
                }

                retValue = launchAppProcess.ExitCode;
            }

            return retValue;
        }

        /// <summary>
        /// Launches the provided application for a target assembly, waiting with no limit for it to exit.
        /// </summary>
        /// <param name="programFilePath">File path to start application from</param>
        /// <param name="arguments">Arguments to pass to the application after the target assembly's name</param>
        /// <param name="targetAssembly">The assembly whose name the application gets as its first argument</param>
        /// <returns>Returns the exit code from the executed application</returns>
        public static int LaunchApp(string programFilePath, string arguments, ProcessControlTargetAssembly targetAssembly,
                                string verb, string workingDirectory, ProcessWindowStyle windowStyle,
                                bool shouldCreateNoWindow, bool shouldUseShellExecute,
                                bool shouldRedirectStandardOutput, DataReceivedEventHandler dataReceivedHandler)
        {
            string targetArguments = String.IsNullOrEmpty(arguments) ? targetAssembly.ToString() : targetAssembly + " " + arguments;

            return LaunchApp(programFilePath, targetArguments, 0, verb, workingDirectory, windowStyle,
                             shouldCreateNoWindow, shouldUseShellExecute, shouldRedirectStandardOutput, dataReceivedHandler);
        }

        private static bool GetService(String serviceName, ISDKLogger logger, out ServiceController outputService)
        {
            outputService = null;
            try
            {
                ServiceController[] services = ServiceController.GetServices();
                for (int i = 0; i < services.Length; i++)
                {
                    // Matching is on the display name, not the service name, and ignores case; the
                    // first match in enumeration order wins.
                    if (String.Compare(services[i].DisplayName.ToString(), serviceName, true) == 0)
                    {
                        outputService = services[i];
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Enumeration failures are logged and reported as not found rather than thrown.
                logger.Error("Service[" + serviceName + "] Serach failed: " + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Check if the specified service is running or not
        /// </summary>
        /// <param name="serviceName">specified service name</param>
        /// <param name="logger">SDK logger</param>
        /// <returns>true/false</returns>
        public static bool IsServiceRunning(String serviceName, ISDKLogger logger)
        {
            bool running = false;

            try
            {
                ServiceController service;
                if (GetService(serviceName, logger, out service))
                {
                    if (service != null)
                    {
                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            running = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Service[" + serviceName + "] check running status exception: " + e.Message);
            }
            return running;
        }

        /// <summary>
        /// Start the specified service
        /// </summary>
        /// <param name="serviceName">specified service name</param>
        /// <param name="logger">SDK logger</param>
        public static bool StartService(String serviceName, ISDKLogger logger)
        {
            // Unlike the lookups above, this constructor takes the service name or display name,
            // and an unknown name only fails when Status is first read, which lands in the catch
            // below.
            using ServiceController controller = new ServiceController(serviceName);
            try
            {
                if (controller != null)
                {
                    // A service that is already running counts as success without being restarted.
                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        controller.Start();
                        // Waits with no timeout, so a service that never reaches Running blocks
                        // the caller indefinitely.
                        controller.WaitForStatus(ServiceControllerStatus.Running);
                    }

                    logger.Debug("Service[" + serviceName + "] Start Succeed: ");
                    return true;
                }
                else
                {
                    logger.Debug("Service[" + serviceName + "] is null");
                    return false;
                }
            }
            catch (Exception e)
            {
                logger.Error("Service[" + serviceName + "] Stop failed: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Check if the specified service is installed or not
        /// </summary>
        /// <param name="serviceName">specified service name</param>
        /// <param name="logger">SDK logger</param>
        /// <returns>true/false</returns>
        public static bool IsServiceInstalled(String serviceName, ISDKLogger logger)
        {
            bool isInstalled = false;

            try
            {
                ServiceController service;
                // Installed means a service with this display name appears in the enumeration.
                if (GetService(serviceName, logger, out service))
                {
                    if (service != null)
                    {
                        isInstalled = true;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Check servcie[" + serviceName + "] installed exception: " + e.Message);
            }
            return isInstalled;
        }

        /// <summary>
        /// Check whether platform is Alienware
        /// </summary>
        /// <param name="logger">SDK logger</param>
        /// <returns>true/false</returns>
        public static bool IsAlienware(ISDKLogger logger)
        {
            bool isAlienware = false;

            try
            {
                // SystemBiosVersion is a multi-string value, so it is read as a string array; a
                // missing key or value throws, which is logged and reported as false.
                using RegistryKey biosKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HKLM_HARDWARE_DESCRIPTION_SYSTEM);
                string[] registryResult = (string[])biosKey.GetValue(REGISTRY_KEY_SYSTEMBIOSVERSION);

                if (registryResult.Length != 0)
                {
                    // Only the first entry of the multi-string is examined, matching either prefix
                    // regardless of case.
                    if (registryResult[0].StartsWith("ALWARE", StringComparison.CurrentCultureIgnoreCase) ||
                        registryResult[0].StartsWith("ALIENWARE", StringComparison.CurrentCultureIgnoreCase))
                    {
                        isAlienware = true;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("IsAlienware Failed! Exception:" + e);
            }

            return isAlienware;
        }

        /// <summary>
        /// Create proper NetNamedPipeBinding for SDK service communication
        /// </summary>
        /// <returns>NetNamedPipeBinding</returns>
        public static NetNamedPipeBinding GetBinding()
        {
            var binding = new NetNamedPipeBinding
            {
                TransferMode = TransferMode.Buffered,
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas =
                {
                    // set quotas in case the messages are too big
                    MaxDepth = 6553500,
                    MaxBytesPerRead = 6553500,
                    MaxNameTableCharCount = 6553500,
                    MaxStringContentLength = int.MaxValue
                },
                ReceiveTimeout = TimeSpan.MaxValue,
                OpenTimeout = TimeSpan.MaxValue,
                SendTimeout = TimeSpan.MaxValue
            };

            return binding;
        }

        #region
        // define service name
        public static string AgentTorritixServiceName = "Torritix SupportAssist Remediation";
        /// <summary>
        /// These names match display names, which is what GetService compares against.
        /// </summary>
        public static string AgentAlienwareServiceName = "Alienware SupportAssist Remediation";

        // define config folder path
        public static readonly string SARConfigFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix", "SARemediation", "config");

        // define recovery file suffix
        public static readonly string Json_Suffix = ".json";
        #endregion
    }
}
