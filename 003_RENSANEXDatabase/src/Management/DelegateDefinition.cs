/*
 * Declares an event-handler signature taking System.Data's StateChangeEventArgs.
 */
using System.Data;
using System.Runtime.CompilerServices;

namespace RENSANEX.Database.Management
{
    public delegate void StateChangeEventHandler(object sender, StateChangeEventArgs e);
}
