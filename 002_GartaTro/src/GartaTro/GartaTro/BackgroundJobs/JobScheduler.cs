/*
 * Spreads jobs across a fixed set of queues, each drained by its own processor built by the
 * injected factories. Each queue has a Guid. Stop saves every queue under its Guid and then saves
 * the Guid list under queueIdKey. Start reads that list back, reloads each queue from it, and
 * starts the processors. Schedule sends cacheable jobs round robin to all queues but the last and
 * keeps the last queue for non-cacheable jobs.
 */
using GartaTro.Cache;
using GartaTro.Core;
using GartaTro.Logger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GartaTro.BackgroundJobs
{
    public class JobScheduler<T> : IJobScheduler<T> where T : IJob
    {
        private const int DefaultProcessorCount = 3;
        private const string DefaultQueueIdKey = "scheduler_queue_ids";
        private readonly List<IJobProcessor<T>> processors;
        private readonly List<IJobQueue<T>> queues;
        private readonly ILoggerService loggerService;
        private List<Guid> queueIds;
        private readonly ICacheStorage cacheStorage;
        private int curProcessor;
        private string queueIdKey;

        public List<IJobProcessor<T>> Processors { get => processors; }
        public List<IJobQueue<T>> Queues { get => queues; }

        /// <summary>
        /// Every queue gets a fresh Guid here. It is replaced on Start when a saved list exists, so
        /// restored queues reuse their earlier cache keys.
        /// </summary>
        public JobScheduler(Func<IJobQueue<T>> queueFactory, Func<IJobQueue<T>, ILoggerService, IJobProcessor<T>> processorFactory, ICacheStorage cacheStorage, Func<string, ILoggerService> loggerFactory, int processorCount = DefaultProcessorCount, string queueIdKey = DefaultQueueIdKey)
        {
            this.cacheStorage = cacheStorage;
            this.queueIdKey = queueIdKey;
            this.loggerService = loggerFactory("TELSATOR.JobScheduler");

            this.queueIds = new List<Guid>(processorCount);
            this.processors = new List<IJobProcessor<T>>(processorCount);
            this.queues = new List<IJobQueue<T>>(processorCount);

            for (int i = 0; i < processorCount; ++i)
            {
                queueIds.Add(Guid.NewGuid());

                var queue = queueFactory();
                this.queues.Add(queue);
                this.processors.Add(processorFactory(queue, loggerFactory($"TELSATOR.Processor{i}")));
            }

        }

        public async Task<bool> Start()
        {
            // A saved id list is what signals a resume. Without one, the queues start empty.
            var queueIds = await cacheStorage.GetByKeyAsync<List<Guid>>(queueIdKey);
            bool resuming = queueIds != null;

            if(resuming)
            {
                loggerService.Info("Resuming job scheduler");
                this.queueIds = queueIds;
            } else
            {
                loggerService.Info("Starting job scheduler");
            }

            bool started = true;

            for (int i = 0; i < queues.Count; ++i)
            {
                if (resuming)
                {
                    // Loading fails for a queue that already holds jobs, which makes Start return
                    // false while still starting the processors.
                    started &= await queues[i].LoadStateAsync(this.queueIds[i]);
                }
                started &= processors[i].Start(i);
            }

            return started;
        }

        /// <summary>
        /// Processors are stopped before their queues are saved, and the id list is written last,
        /// after every queue entry.
        /// </summary>
        public async Task<bool> Stop()
        {
            loggerService.Info("Stopping job scheduler");
            bool stopped = true;

            for (int i = 0; i < queues.Count; ++i)
            {
                stopped &= processors[i].Stop();
                stopped &= await queues[i].SaveStateAsync(this.queueIds[i]);
            }

            stopped &= await cacheStorage.SaveAsync(queueIdKey, this.queueIds);

            return stopped;
        }

        public void Schedule(T job)
        {
            //if this job is cacheable, round robin queues
            //else, schedule on separate queue(s)
            int queueNumber;
            if(job.IsCacheable)
            {
                // With the default three queues, the divisor is 2, so curProcessor goes 1, 0, 1, 0
                // for successive cacheable jobs, and queue 2 receives only non-cacheable ones.
                curProcessor = (curProcessor+1) % (queues.Count-1); //last processor set to handle non-cacheable
                queueNumber = curProcessor;
            } else
            {
                queueNumber = queues.Count-1;
            }

            loggerService.Debug("Scheduling job to queue {0}", queueNumber);
            queues[queueNumber].Enqueue(job);
        }

        /// <summary>
        /// Only the in-memory queues are cleared. Anything already saved in the cache stays there.
        /// </summary>
        public void RemoveAllJobs()
        {
            foreach (var q in queues)
            {
                q.Clear();
            }
        }
    }
}
