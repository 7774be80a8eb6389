/*
 * Job queue contract with enqueue, dequeue, peek and array snapshot; its state is saved and loaded
 * asynchronously under a Guid.
 */
using System;
using System.Threading.Tasks;

namespace GartaTro.BackgroundJobs
{
    public interface IJobQueue<T>
    {
        int Count { get; }

        void Enqueue(T job);

        void Clear();

        T Dequeue();

        T Peek();

        Task<bool> SaveStateAsync(Guid saveId);

        Task<bool> LoadStateAsync(Guid loadId);

        T[] ToArray();
    }
}
