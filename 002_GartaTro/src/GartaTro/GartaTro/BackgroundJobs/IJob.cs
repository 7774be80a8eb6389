/*
 * Describes a background job's state: persistence and queue ids, retry count, optional start date,
 * cancellation, and raw output with a cached flag.
 */
using System;

namespace GartaTro.BackgroundJobs
{
    public interface IJob
    {
        string PersistId { get; set; }

        bool IsCacheable { get; }

        Guid QueueId { get; }

        int RetryCount { get; set; }

        DateTime? StartDate { get; set; }

        bool IgnoreCache { get; set; }

        bool IsCancelled { get; set; }

        string RawOutput { get; set; }

        bool IsOutputCached { get; set; }
    }
}
