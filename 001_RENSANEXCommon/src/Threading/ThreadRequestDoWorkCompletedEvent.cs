namespace RENSANEX.Common.Threading;

/// <summary>
///     Represents the method that will handle a long-running operation pending in
///     Background that has been completed.
/// </summary>
public delegate void ThreadRequestDoWorkCompletedEventHandler(object sender, ThreadRequestDoWorkCompletedEventArgs e);
