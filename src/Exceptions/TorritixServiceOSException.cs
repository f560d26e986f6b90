/*
 * Defines exception types that carry no data beyond a message and an optional inner exception.
 * Each type offers the same three constructors, and each constructor passes its arguments straight
 * to the base constructor. Most derive directly from Exception. Two derive from
 * ServiceNotAvailableException, so one handler can catch either of them.
 */
using System;

namespace Torritix.ServiceOS.Exceptions
{
    /// <summary>
    /// Code inside this namespace that writes UnauthorizedAccessException gets this type, not the
    /// System one, because names declared in the namespace win over names brought in by using
    /// directives. In other files that import both namespaces, the bare name is ambiguous and will
    /// not compile, so it must be qualified.
    /// </summary>
    public class UnauthorizedAccessException : Exception
    {
        public UnauthorizedAccessException() : base() { }
        public UnauthorizedAccessException(string message) : base(message) { }
        public UnauthorizedAccessException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A catch for this type also catches ServiceOSAgentNotRunningException and
    /// ServiceOSAgentNotInstalledException. Catches for those two must come before it, or the
    /// compiler rejects them as unreachable.
    /// </summary>
    public class ServiceNotAvailableException : Exception
    {
        public ServiceNotAvailableException() : base() { }
        public ServiceNotAvailableException(string message) : base(message) { }
        public ServiceNotAvailableException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// This type derives straight from Exception, not from ServiceNotAvailableException, so a
    /// handler for that type does not catch it.
    /// </summary>
    public class InstallServiceNotAvailable : Exception
    {
        public InstallServiceNotAvailable() : base() { }
        public InstallServiceNotAvailable(string message) : base(message) { }
        public InstallServiceNotAvailable(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The three constructors here and in the next type pass their arguments through
    /// ServiceNotAvailableException to Exception.
    /// </summary>
    public class ServiceOSAgentNotRunningException : ServiceNotAvailableException
    {
        public ServiceOSAgentNotRunningException() : base() { }
        public ServiceOSAgentNotRunningException(string message) : base(message) { }
        public ServiceOSAgentNotRunningException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ServiceOSAgentNotInstalledException : ServiceNotAvailableException
    {
        public ServiceOSAgentNotInstalledException() : base() { }
        public ServiceOSAgentNotInstalledException(string message) : base(message) { }
        public ServiceOSAgentNotInstalledException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class TorritixSupportPartitionIsMissingException : Exception
    {
        public TorritixSupportPartitionIsMissingException() : base() { }
        public TorritixSupportPartitionIsMissingException(string message) : base(message) { }
        public TorritixSupportPartitionIsMissingException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class InstantRestoreNotAvailableException : Exception
    {
        public InstantRestoreNotAvailableException() : base() { }
        public InstantRestoreNotAvailableException(string message) : base(message) { }
        public InstantRestoreNotAvailableException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class DiskCloningNotAvailableException : Exception
    {
        public DiskCloningNotAvailableException() : base() { }
        public DiskCloningNotAvailableException(string message) : base(message) { }
        public DiskCloningNotAvailableException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class NotSupportedSystemException : Exception
    {
        public NotSupportedSystemException() : base() { }
        public NotSupportedSystemException(string message) : base(message) { }
        public NotSupportedSystemException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// This type is separate from System.NotSupportedException and does not derive from it, so a
    /// handler for one never catches the other.
    /// </summary>
    public class NotSupportedMethodException : Exception
    {
        public NotSupportedMethodException() : base() { }
        public NotSupportedMethodException(string message) : base(message) { }
        public NotSupportedMethodException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ServiceCriticalFailureException : Exception
    {
        public ServiceCriticalFailureException() : base() { }
        public ServiceCriticalFailureException(string message) : base(message) { }
        public ServiceCriticalFailureException(string message, Exception innerException) : base(message, innerException) { }
    }
}
