namespace RENSANEX.Common.Threading;

/// <summary>
///     Represents the method that will handle the pending work creating and starting a
///     new Thread.
/// </summary>
public delegate void ThreadRequestDoWorkEventHandler(object sender, ThreadRequestDoWorkEventArgs e);
