namespace Torritix.ServiceOS
{
    /// <summary>
    /// The outcome of the last snapshot creation, as GetLastSnapshotCreationResult parses it.
    /// </summary>
    public enum SnapshotCreationResult
    {
        SUCCESS,
        STILL_RUNNING,
        NO_CREATION_DONE,
        FAILED
    }

    /// <summary>
    /// Whether snapshot creation is available. Same members, in the same order, as
    /// SnapshotCreationStatusData, which is cast to it by value.
    /// </summary>
    public enum SnapshotCreationStatus
    {
        SUCCESS,
        FAILED
    }

    /// <summary>
    /// The result of the OS recovery pre-setup. Same members, in the same order, as
    /// OSRecoveryPreSetupStatusData, which is cast to it by value.
    /// </summary>
    public enum OSRecoveryPreSetupStatus
    {
        PRESETUP_SUCCESS,
        PRESETUP_FAILED
    }

    /// <summary>
    /// The programs that ServiceUtils.LaunchApp can start; the name is handed to the launched
    /// program as its first argument.
    /// </summary>
    public enum ProcessControlTargetAssembly
    {
        SOSInstallerTool
    }
}
