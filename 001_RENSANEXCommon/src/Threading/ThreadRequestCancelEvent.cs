namespace RENSANEX.Common.Threading;

/// <summary>
///     Represents the method that handles a request for cancel the current thread process.
/// </summary>
public delegate void ThreadRequestCancelEventHandler(object sender, ThreadRequestCancelEventArgs e);
