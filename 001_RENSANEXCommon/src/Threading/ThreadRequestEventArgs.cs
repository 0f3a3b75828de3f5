/*
 * Empty event argument types for a thread request's cancel, work, progress and completion events.
 */
using System;

namespace RENSANEX.Common.Threading
{
    public class ThreadRequestCancelEventArgs : EventArgs { }

    public class ThreadRequestDoWorkEventArgs : EventArgs { }

    public class ThreadRequestProgressChangedEventArgs : EventArgs { }

    public class ThreadRequestDoWorkCompletedEventArgs : EventArgs { }
}
