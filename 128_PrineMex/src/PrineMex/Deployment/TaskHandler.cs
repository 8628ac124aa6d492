/*
 * Limits how many added tasks run at once against the scan config's MaxDeploymentThreads; extra
 * tasks wait in a queue, and each finishing task starts the oldest waiting one.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using PrineMex.Domain;
using PrineMex.BL;
using PrineMex.Logging;

namespace PrineMex.Deployment
{
	
    public class TaskHandler : ITaskHandler
    {
        private readonly IScanConfig _scanConfig;
        private readonly ConcurrentQueue<Task> _pendingTasks = new ConcurrentQueue<Task>();
        private readonly object _syncRoot = new object();
        public TaskHandler(IScanConfig scanConfig) 
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public void AddTask(Task t)
        {
            lock (_syncRoot)
            {
                // The check and the increment share one lock, since the count lives in the shared
                // scan config.
                if (_scanConfig.DeploymentThreads < _scanConfig.MaxDeploymentThreads)
                {
                    StartTask(t);
                }
                else
                {
                    _pendingTasks.Enqueue(t);
                }
            }
        }

        private void StartNextPending()
        {
            if (_pendingTasks.TryDequeue(out var result))
            {
                StartTask(result);
            }
        }

        private void StartTask(Task e)
        {
            _scanConfig.DeploymentThreads++;
            // Runs however the task ends, including faults or cancellation, releasing its slot.
            e.ContinueWith(i =>
            {
                lock (_syncRoot)
                {
                    _scanConfig.DeploymentThreads--;
                }

                StartNextPending();
            });
            // Task.Start throws if the task was already started, so only unstarted tasks can be
            // added.
            e.Start();
        }
    }
}
