/*
 * Schedules jobs constrained to IJob, starts and stops asynchronously, and exposes its processors
 * and queues as lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GartaTro.BackgroundJobs
{
    public interface IJobScheduler<T> where T : IJob
    {
        void Schedule(T job);

        void RemoveAllJobs();

        Task<bool> Start();

        Task<bool> Stop();

        List<IJobProcessor<T>> Processors { get; }

        List<IJobQueue<T>> Queues { get; }
    }
}
