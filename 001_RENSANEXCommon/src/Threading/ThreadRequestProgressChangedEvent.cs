namespace RENSANEX.Common.Threading;

/// <summary>
///     Represents the method that will handle the event of the progress was
///     changed in the current thread. In this case the progress is about the
///     thread work.
/// </summary>
public delegate void ThreadRequestProgressChangedEventHandler(object sender, ThreadRequestProgressChangedEventArgs e);
