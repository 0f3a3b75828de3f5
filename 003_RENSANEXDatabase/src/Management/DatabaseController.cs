/*
 * Keeps a fixed ring of DatabaseManager instances and hands them out in rotation. The constructor
 * fills the shared queue up to QueueSize under a lock. GetDatabaseManager then takes the head and
 * puts it back at the tail, so a manager is shared between callers rather than handed to one
 * caller alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace RENSANEX.Database.Management
{
    public class DatabaseController : MarshalByRefObject
    {
        protected Queue<DatabaseManager> QueueDataManager = new Queue<DatabaseManager>();
        public int QueueSize = 20;

        public DatabaseController()
        {
            try
            {
                if (QueueDataManager == null)
                {
                    QueueDataManager = new Queue<DatabaseManager>();
                }
                System.Threading.Monitor.Enter(QueueDataManager);
                if (QueueDataManager.Count < QueueSize)
                {
                    // Starts at the current count, so a new queue ends up holding exactly
                    // QueueSize (20) managers.
                    for (int i = QueueDataManager.Count; i < QueueSize; i++)
                    {
                        QueueDataManager.Enqueue(new DatabaseManager());
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(QueueDataManager);
            }
        }

        public DatabaseManager GetDatabaseManager()
        {
            DatabaseManager dataManager = null;
            try
            {
                System.Threading.Monitor.Enter(QueueDataManager);
                dataManager = QueueDataManager.Dequeue();
                // Re-enqueueing rotates the ring: with 20 managers, the 21st call returns the same
                // instance as the first.
                QueueDataManager.Enqueue(dataManager);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(QueueDataManager);
            }
            // Stays null if Dequeue threw, for example on an empty queue, because the exception is
            // only traced.
            return dataManager;
        }
    }
}
