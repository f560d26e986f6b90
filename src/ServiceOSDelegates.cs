using System;

namespace Torritix.ServiceOS
{
    /// <summary>
    /// Receives the result of a callback-form operation, with the context the caller passed in.
    /// </summary>
    public delegate void ServiceOSResultCallback(object context, object result);

    /// <summary>
    /// Receives the SDK exception of a callback-form operation, with the context the caller passed in.
    /// </summary>
    public delegate void ServiceOSExceptionCallback(object context, Exception ex);

    /// <summary>
    /// Receives the progress, in percent, that the service reports for an operation.
    /// </summary>
    public delegate void ServiceOSProgressCallback(string operation, int progress);

    /// <summary>
    /// Receives the result of an operation that goes on in the background.
    /// </summary>
    public delegate void ServiceOSBackgroundOperationResultCallback(object context, object result);
}
