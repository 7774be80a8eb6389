/*
 * Runs one job queue; Start takes an index, and Start and Stop both report success.
 */
namespace GartaTro.BackgroundJobs
{
    public interface IJobProcessor<T> where T : IJob
    {
        IJobQueue<T> JobQueue { get; }

        bool Start(int index);

        bool Stop();

        bool IsRunning { get; }
    }
}
