/*
 * Checks that ServiceCallback passes each result and progress notification to its registered
 * handlers exactly once, with the notification's own arguments.
 */
using System.Collections.Generic;
using Torritix.ServiceOS;
using Xunit;

namespace Torritix.ServiceOS.Tests
{
    public class ServiceCallbackTests
    {
        [Fact]
        public void HandlerRegisteredTwice_RunsOncePerNotification_WithTheNotificationsArguments()
        {
            var results = new List<string>();
            var progress = new List<string>();
            ServiceCallback.ServiceOSNotifyResultHandler onResult = (context, result) => results.Add(context + ":" + result);
            ServiceCallback.ServiceOSNotifyProgressHandler onProgress = (operation, percent) => progress.Add(operation + ":" + percent);
            var callback = new ServiceCallback();

            callback.RegisterCallbackHandler(onResult, onProgress);
            // Registering the same delegates again is expected to have no effect; a duplicate
            // would add a second entry to each list.
            callback.RegisterCallbackHandler(onResult, onProgress);
            // The string context prints as it is, so the result list is expected to hold
            // "CreateSnapshot:Success".
            callback.OnServiceNotifyResult("CreateSnapshot", "Success");
            callback.OnServiceNotifyProgression("CreateSnapshot", 40);

            Assert.Equal(new[] { "CreateSnapshot:Success" }, results);
            Assert.Equal(new[] { "CreateSnapshot:40" }, progress);
        }
    }
}
