/*
 * Prints the SDK version, the agent version with each snapshot, and the installer version,
 * catching each service step's exception so its type and message print and the next step still
 * runs. With exactly two arguments it calls SetConfig with them as name and value and, on true,
 * prints the file under the config folder named by the first argument plus the JSON suffix.
 */
using System;
using System.IO;

namespace Torritix.ServiceOS.Example
{
    /// <summary>
    /// Uses the SDK the way an application does: the versions, the snapshots and, given NAME VALUE,
    /// a config file.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var serviceOS = new ServiceOSSvc();
            var installer = new SOSInstallSvc();
            try
            {
                Console.WriteLine("SDK version: " + serviceOS.GetSDKVersion());

                // An exception from the version call or the listing ends the snapshot output but
                // not the installer step.
                try
                {
                    Console.WriteLine("Agent version: " + serviceOS.GetServiceVersion());
                    foreach (Snapshot snapshot in serviceOS.ListSnapshots())
                    {
                        Console.WriteLine($"Snapshot {snapshot.ID}, type {snapshot.Type}, {snapshot.CreationTime:u}: {snapshot.Description}");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
                }

                try
                {
                    Console.WriteLine("Installer version: " + installer.GetServiceVersion());
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
                }

                if (args.Length == 2)
                {
                    bool written = serviceOS.SetConfig(args[0], args[1]);
                    Console.WriteLine("SetConfig: " + written);
                    if (written)
                    {
                        string configFilePath = Path.Combine(ServiceUtils.SARConfigFolder, args[0] + ServiceUtils.Json_Suffix);
                        Console.WriteLine(configFilePath + ": " + File.ReadAllText(configFilePath));
                    }
                }
            }
            finally
            {
                // Runs even when GetSDKVersion or SetConfig throws, since those calls sit outside
                // the inner try blocks.
                serviceOS.Dispose();
                installer.Dispose();
            }
        }
    }
}
