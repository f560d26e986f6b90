/*
 * Exercises ServiceOSSvc and SOSInstallSvc on the machine the tests run on. The SDK version must
 * match the assembly version and be logged only through the logger given to Setup. Calls on an
 * unsupported system, or without the agent, must fail the same way in blocking, task and callback
 * form. SetConfig must write, replace and refuse config files. Parallel runs are off for the whole
 * assembly because these tests swap the process-wide Console.Out and touch shared folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using Torritix.ServiceOS;
using Torritix.ServiceOS.Exceptions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.ServiceOS.Tests
{
    public class ServiceOSSvcTests
    {
        [Fact]
        public void GetSDKVersion_OfBothServices_ReturnsAssemblyVersion_AndLogsToTheLoggerSetUp()
        {
            var serviceOS = new ServiceOSSvc();
            var installer = new SOSInstallSvc();
            var serviceOSLogger = new RecordingLogger();
            var installerLogger = new RecordingLogger();
            serviceOS.Setup(serviceOSLogger);
            installer.Setup(installerLogger);
            // Both services are expected to report the version of the assembly holding
            // ServiceOSSvc, as the four-part string that Version.ToString gives.
            string expected = typeof(ServiceOSSvc).Assembly.GetName().Version.ToString();

            var console = new StringWriter();
            TextWriter original = Console.Out;
            // Console output is captured so the test can show that the version log reaches only
            // each service's own logger, not the console.
            Console.SetOut(console);
            try
            {
                Assert.Equal(expected, serviceOS.GetSDKVersion());
                Assert.Equal(expected, installer.GetSDKVersion());
            }
            finally
            {
                // Restoring in finally keeps a failed assert from leaving Console.Out redirected
                // for later tests.
                Console.SetOut(original);
            }

            // RecordingLogger adds the "INFO " prefix; the rest of the line, tag and version
            // included, must come from the SDK.
            Assert.Contains("INFO [SOSSDK] GetSDKVersion: " + expected, serviceOSLogger.Lines);
            Assert.Contains("INFO [SOSSDK] GetSDKVersion: " + expected, installerLogger.Lines);
            Assert.DoesNotContain("GetSDKVersion", console.ToString());
        }

        [Fact]
        public async Task ListSnapshots_OnUnsupportedSystem_ReportsNotSupportedSystemInEveryForm()
        {
            var svc = new ServiceOSSvc();
            svc.Setup(new RecordingLogger());

            var blocking = Assert.Throws<NotSupportedSystemException>(() => svc.ListSnapshots());
            Assert.Equal("Service OS is not supported in current system", blocking.Message);
            await Assert.ThrowsAsync<NotSupportedSystemException>(() => svc.ListSnapshotsAsync());

            var context = new object();
            var errors = new List<Tuple<object, Exception>>();
            bool resultCalled = false;
            // There is no wait here: the error callback is expected to have run before
            // ListSnapshots returns.
            svc.ListSnapshots(context, (c, r) => resultCalled = true, (c, ex) => errors.Add(Tuple.Create(c, ex)));

            var error = Assert.Single(errors);
            Assert.Same(context, error.Item1);
            Assert.IsType<NotSupportedSystemException>(error.Item2);
            Assert.False(resultCalled);
        }

        [Fact]
        public void GetApplySnapshotResult_CallbackForm_HandsPreconditionFailureToExceptionCallback()
        {
            var svc = new ServiceOSSvc();
            svc.Setup(new RecordingLogger());
            var context = new object();
            var errors = new List<Tuple<object, Exception>>();
            bool resultCalled = false;

            svc.GetApplySnapshotResult(context, (c, r) => resultCalled = true, (c, ex) => errors.Add(Tuple.Create(c, ex)));

            var error = Assert.Single(errors);
            Assert.Same(context, error.Item1);
            Assert.IsType<NotSupportedSystemException>(error.Item2);
            Assert.False(resultCalled);
        }
        [Fact]
        public async Task StartServiceOSEngine_WithoutAgent_ReportsAgentNotInstalledInEveryForm()
        {
            var svc = new ServiceOSSvc();
            svc.Setup(new RecordingLogger());

            // Here the expected failure is a missing agent rather than an unsupported system.
            Assert.Throws<ServiceOSAgentNotInstalledException>(() => svc.StartServiceOSEngine());
            await Assert.ThrowsAsync<ServiceOSAgentNotInstalledException>(() => svc.StartServiceOSEngineAsync());

            var context = new object();
            var error = new TaskCompletionSource<Tuple<object, Exception>>();
            bool resultCalled = false;
            svc.StartServiceOSEngine(context, (c, r) => resultCalled = true, (c, ex) => error.TrySetResult(Tuple.Create(c, ex)));

            // WhenAny returns the delay task after ten seconds, so a callback that never comes
            // fails Assert.Same instead of hanging; TrySetResult ignores any second report.
            Assert.Same(error.Task, await Task.WhenAny(error.Task, Task.Delay(TimeSpan.FromSeconds(10))));
            var reported = await error.Task;
            Assert.Same(context, reported.Item1);
            Assert.IsType<ServiceOSAgentNotInstalledException>(reported.Item2);
            Assert.False(resultCalled);
        }

        [Fact]
        public async Task SetConfig_WritesNameValueFile_ReplacesIt_AndRefusesBlanks()
        {
            var svc = new ServiceOSSvc();
            svc.Setup(new RecordingLogger());
            // A Guid in "N" form gives a name that no existing config file uses, so cleanup
            // deletes only the test's own file.
            string name = "sdk-test-" + Guid.NewGuid().ToString("N");
            string path = Path.Combine(ServiceUtils.SARConfigFolder, name + ServiceUtils.Json_Suffix);
            string blankValuePath = Path.Combine(ServiceUtils.SARConfigFolder, name + "-blank" + ServiceUtils.Json_Suffix);
            string blankNamePath = Path.Combine(ServiceUtils.SARConfigFolder, " " + ServiceUtils.Json_Suffix);
            string createdFolder = ServiceUtils.SARConfigFolder;
            // Walks up to the topmost missing folder: if only A exists of A\B\C, createdFolder
            // ends as A\B; if the parent of SARConfigFolder exists, it stays SARConfigFolder.
            while (!Directory.Exists(Path.GetDirectoryName(createdFolder)))
            {
                createdFolder = Path.GetDirectoryName(createdFolder);
            }
            // If that folder is absent now, SetConfig must create it for the writes to succeed,
            // and the finally block removes it again.
            bool folderExisted = Directory.Exists(createdFolder);
            try
            {
                Assert.True(svc.SetConfig(name, "on"));
                ConfigInfo written = ReadConfig(path);
                Assert.Equal(name, written.name);
                Assert.Equal("on", written.value);

                // A second call for the same name must replace the stored value.
                Assert.True(svc.SetConfig(name, "off"));
                Assert.Equal("off", ReadConfig(path).value);

                // A whitespace-only value or name must be refused with false and leave no file
                // behind.
                Assert.False(svc.SetConfig(name + "-blank", " "));
                Assert.False(svc.SetConfig(" ", "on"));
                Assert.False(File.Exists(blankValuePath));
                Assert.False(File.Exists(blankNamePath));

                Assert.True(await svc.SetConfigAsync(name, "task"));
                Assert.Equal("task", ReadConfig(path).value);

                var result = new TaskCompletionSource<object>();
                // The callback form gets a null context here, and its result is expected to be a
                // boxed true.
                svc.SetConfig(name, "callback", null, (c, r) => result.TrySetResult(r), (c, ex) => result.TrySetException(ex));
                Assert.Same(result.Task, await Task.WhenAny(result.Task, Task.Delay(TimeSpan.FromSeconds(10))));
                Assert.Equal(true, await result.Task);
                Assert.Equal("callback", ReadConfig(path).value);
            }
            finally
            {
                File.Delete(path);
                // The folder is deleted, with its contents, only when this test caused it to
                // exist.
                if (!folderExisted && Directory.Exists(createdFolder))
                {
                    Directory.Delete(createdFolder, true);
                }
            }
        }

        [Fact]
        public void GenerateOTPTelemetryEvent_BeforeAnyConnection_ThrowsServiceNotAvailable()
        {
            var svc = new ServiceOSSvc();
            svc.Setup(new RecordingLogger());

            // A fresh instance has made no connection, so the call is expected to fail as
            // service-unavailable.
            Assert.Throws<ServiceNotAvailableException>(() => svc.GenerateOTPTelemetryEvent());
        }

        /// <summary>
        /// Deserializes the file as ConfigInfo and closes the stream, so the next SetConfig can
        /// rewrite the file.
        /// </summary>
        private static ConfigInfo ReadConfig(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (ConfigInfo)new DataContractJsonSerializer(typeof(ConfigInfo)).ReadObject(stream);
            }
        }
    }
}
