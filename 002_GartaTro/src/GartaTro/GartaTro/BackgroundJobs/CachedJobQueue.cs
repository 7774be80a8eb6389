/*
 * A Queue<T> that takes a private lock around enqueue, peek, dequeue and clear, so the processor
 * thread and the scheduler can share it. SaveStateAsync writes the jobs to the cache as a JSON
 * array under a Guid key. LoadStateAsync refills an empty queue from that entry in the same
 * head-to-tail order.
 */
using Newtonsoft.Json;
using GartaTro.Cache;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GartaTro.BackgroundJobs
{
    public class CachedJobQueue<T> : Queue<T>, IJobQueue<T> where T : IJob
    {
        private readonly object queueLock;
        private readonly ICacheStorage cache;
        public CachedJobQueue(ICacheStorage cache)
        {
            this.cache = cache;
            this.queueLock = new object();
        }

        /// <summary>
        /// This hides Queue&lt;T&gt;.Enqueue rather than overriding it, so the lock applies only
        /// when the call goes through this type or IJobQueue&lt;T&gt;.
        /// </summary>
        public void Enqueue(T job)
        {
            lock (queueLock)
            {
                base.Enqueue(job);
            }
        }

        public new void Clear()
        {
            lock (queueLock)
            {
                base.Clear();
            }
        }


        public T Peek()
        {
            // Returns default instead of throwing when the queue is empty, unlike the base
            // Queue<T>.
            T job = default(T);
            lock (queueLock)
            {
                if (this.Count > 0)
                {
                    job = base.Peek();
                }
            }
            return job;
        }

        public T Dequeue()
        {
            T job = default(T);
            lock (queueLock)
            {
                if (this.Count > 0)
                {
                    job = base.Dequeue();
                }
            }
            return job;
        }

        public async Task<bool> SaveStateAsync(Guid saveId)
        {
            return await cache.SaveAsync(saveId.ToString(), JsonConvert.SerializeObject(ToArray()));
        }

        public async Task<bool> LoadStateAsync(Guid loadId)
        {
            // Refuses to load into a non-empty queue, so saved jobs are never mixed with live
            // ones. A missing cache entry loads nothing and still returns true.
            if (this.Count > 0)
            {
                return false;
            }

            var jobs = await this.cache.GetByKeyAsync<T[]>(loadId.ToString());
            foreach (var job in jobs ?? new T[0])
            {
                Enqueue(job);
            }

            return true;
        }

        T[] IJobQueue<T>.ToArray()
        {
            return ToArray();
        }
    }
}
