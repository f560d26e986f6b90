/*
 * Exercises ServiceUtils against the real host: LaunchApp runs /bin/sh commands, and IsAppOpen
 * watches a copied sleep program. IsAlienware and PluginLocation read values that the tests
 * themselves write under the local-machine registry hive. Each registry test deletes its key tree
 * in a finally block, so later runs start without leftovers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Torritix.ServiceOS;
using Xunit;

namespace Torritix.ServiceOS.Tests
{
    public class ServiceUtilsTests
    {
        /// <summary>
        /// Key holding the multi-string SYSTEMBIOSVERSION value that SeedBiosVersion writes and
        /// IsAlienware is checked against.
        /// </summary>
        private const string BiosKey = "HARDWARE\\DESCRIPTION\\SYSTEM";
        /// <summary>
        /// Key whose Location value PluginLocation is expected to turn into a folder path.
        /// </summary>
        private const string PluginKey = "SOFTWARE\\TORRITIX\\UpdatePlugins\\TorritixUpdate.DUPluginAdapter";

        [Fact]
        public void LaunchApp_ReturnsExitCode_AndKillsProgramThatOutlivesTheWait()
        {
            // sh exits with status 3, so LaunchApp must hand back the child's own exit code rather
            // than a fixed value.
            Assert.Equal(3, ServiceUtils.LaunchApp("/bin/sh", "-c \"exit 3\""));

            var watch = Stopwatch.StartNew();
            // exec makes sleep replace the shell, so the process LaunchApp started is the one that
            // must be ended when the one-unit wait runs out.
            int killedExitCode = ServiceUtils.LaunchApp("/bin/sh", "-c \"exec sleep 60\"", 1);

            // The 30-second bound sits well under the 60-second sleep, so passing proves the wait
            // was cut short while leaving room for slow machines.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
            Assert.NotEqual(0, killedExitCode);
        }

        [Fact]
        public void LaunchApp_PassesRedirectedOutputLinesToTheHandler()
        {
            var lines = new List<string>();

            int exitCode = ServiceUtils.LaunchApp("/bin/sh", "-c \"echo one; echo two\"", shouldRedirectStandardOutput: true,
                dataReceivedHandler: (sender, e) =>
                {
                    // A null Data marks the end of the redirected stream, so it is skipped and
                    // only the two echoed lines are kept.
                    if (e.Data != null)
                    {
                        // Output events arrive on another thread, so the list is locked both here
                        // and when it is read below.
                        lock (lines)
                        {
                            lines.Add(e.Data);
                        }
                    }
                });

            Assert.Equal(0, exitCode);
            lock (lines)
            {
                Assert.Equal(new[] { "one", "two" }, lines);
            }
        }

        [Fact]
        public void IsAppOpen_TrueForRunningProgram_FalseForNameNothingRunsUnder()
        {
            // A random folder and name mean no other process shares the name, so both results
            // depend only on the started copy.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string name = "sos" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Directory.CreateDirectory(folder);
            try
            {
                File.Copy("/bin/sleep", Path.Combine(folder, name));
                using (Process running = Process.Start(Path.Combine(folder, name), "60"))
                {
                    try
                    {
                        // SpinUntil polls for up to ten seconds because the new process may not be
                        // visible the instant Start returns.
                        Assert.True(SpinWait.SpinUntil(() => ServiceUtils.IsAppOpen(name), TimeSpan.FromSeconds(10)));
                    }
                    finally
                    {
                        // Waiting for exit after Kill makes sure the process is gone before the
                        // false check below.
                        running.Kill();
                        running.WaitForExit();
                    }
                }
                Assert.False(ServiceUtils.IsAppOpen(name));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void IsAlienware_MatchesEitherPrefixOfTheFirstBiosVersionEntryInAnyCase()
        {
            var logger = new RecordingLogger();
            try
            {
                // The lowercase "alware" prefix in the first entry counts, and the second entry
                // plays no part.
                SeedBiosVersion("alware - 1072009", "BIOS Date: 01/01/20");
                Assert.True(ServiceUtils.IsAlienware(logger));

                // Mixed-case "AlienWare" also matches.
                SeedBiosVersion("AlienWare - 1", "x");
                Assert.True(ServiceUtils.IsAlienware(logger));

                // A matching prefix in the second entry does not count when the first entry fails.
                SeedBiosVersion("OTHER - 1", "ALWARE - 1");
                Assert.False(ServiceUtils.IsAlienware(logger));

                // With the key gone, IsAlienware is expected to return false rather than throw.
                Registry.LocalMachine.DeleteSubKeyTree(BiosKey);
                Assert.False(ServiceUtils.IsAlienware(logger));
            }
            finally
            {
                // Removed only if present, since the last step may already have deleted it.
                if (Registry.LocalMachine.OpenSubKey(BiosKey) != null)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(BiosKey);
                }
            }
        }

        [Fact]
        public void PluginLocation_GivesFolderOfTheLocationValue_OrEmptyWithoutTheKey()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PluginKey))
                {
                    key.SetValue("Location", "/opt/torritix/plugins/adapter.dll");
                }
                // The file name is dropped: /opt/torritix/plugins/adapter.dll gives
                // /opt/torritix/plugins.
                Assert.Equal("/opt/torritix/plugins", ServiceUtils.PluginLocation());

                // Without the key the result is an empty string, not null.
                Registry.LocalMachine.DeleteSubKeyTree(PluginKey);
                Assert.Equal(string.Empty, ServiceUtils.PluginLocation());
            }
            finally
            {
                if (Registry.LocalMachine.OpenSubKey(PluginKey) != null)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(PluginKey);
                }
            }
        }

        /// <summary>
        /// Overwrites SYSTEMBIOSVERSION as a multi-string, so entries keep their order and the
        /// first one is what the IsAlienware checks depend on.
        /// </summary>
        private static void SeedBiosVersion(params string[] entries)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(BiosKey))
            {
                key.SetValue("SYSTEMBIOSVERSION", entries, RegistryValueKind.MultiString);
            }
        }
    }
}
