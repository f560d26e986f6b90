using System;
using System.Collections.Generic;
using System.IO;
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
        public void GetSDKVersion_ReturnsAssemblyVersion_AndLogsToTheLoggerSetUp()
        {
            var svc = new ServiceOSSvc();
            var logger = new RecordingLogger();
            svc.Setup(logger);
            string expected = typeof(ServiceOSSvc).Assembly.GetName().Version.ToString();

            var console = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(console);
            string version;
            try
            {
                version = svc.GetSDKVersion();
            }
            finally
            {
                Console.SetOut(original);
            }

            Assert.Equal(expected, version);
            Assert.Contains("INFO [SOSSDK] GetSDKVersion: " + expected, logger.Lines);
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
    }
}
