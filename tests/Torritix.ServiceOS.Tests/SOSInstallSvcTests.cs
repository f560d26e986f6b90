/*
 * Checks that SOSInstallSvc.OSRecoveryPreSetup on an unsupported system reports
 * NotSupportedSystemException in every form: the blocking call throws, the task faults, and the
 * callback form hands the exception, with the caller's context, to the exception callback and
 * never to the result callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Torritix.ServiceOS;
using Torritix.ServiceOS.Exceptions;
using Xunit;

namespace Torritix.ServiceOS.Tests
{
    public class SOSInstallSvcTests
    {
        [Fact]
        public async Task OSRecoveryPreSetup_OnUnsupportedSystem_ReportsNotSupportedSystemInEveryForm()
        {
            var svc = new SOSInstallSvc();
            svc.Setup(new RecordingLogger());
            ServiceOSProgressCallback progress = (operation, percent) => { };

            Assert.Throws<NotSupportedSystemException>(() => svc.OSRecoveryPreSetup(true, progress));
            await Assert.ThrowsAsync<NotSupportedSystemException>(() => svc.OSRecoveryPreSetupAsync(true, progress));

            var context = new object();
            var errors = new List<Tuple<object, Exception>>();
            var firstError = new ManualResetEventSlim();
            bool resultCalled = false;
            svc.OSRecoveryPreSetup(true, context, (c, r) => resultCalled = true, progress, (c, ex) =>
            {
                lock (errors)
                {
                    errors.Add(Tuple.Create(c, ex));
                }
                firstError.Set();
            });

            // The callback form may report later and from another thread, hence the ten-second
            // wait and the lock around errors.
            Assert.True(firstError.Wait(TimeSpan.FromSeconds(10)));
            // The pause gives a stray result callback time to arrive before resultCalled is
            // checked.
            Thread.Sleep(200);
            lock (errors)
            {
                Assert.Same(context, errors[0].Item1);
                Assert.IsType<NotSupportedSystemException>(errors[0].Item2);
            }
            Assert.False(resultCalled);
        }
    }
}
