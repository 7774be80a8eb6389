/*
 * Describes one queued HTTP request and carries its processing state. HttpJobProcessor reads the
 * request fields and fills in StartDate, RetryCount, RawOutput and IsOutputCached as the job moves
 * through the queue.
 */
using System.Collections.Generic;
using System.Net.Http;
using GartaTro.Enums;
using System;

namespace GartaTro.BackgroundJobs
{
    public class HttpRequestJob : IJob
    {
        private Guid _queueId;

        public string Url { get; set; }
        public string Payload { get; set; }

        public HttpMethod HttpMethod { get; set; }
        public Resource Resource { get; set; }
        public IDictionary<string, string> Metadata { get; set; }

        /// <summary>
        /// Cacheability follows PersistId alone: an empty or null id means no cache lookup and no
        /// cache save.
        /// </summary>
        public bool IsCacheable => !string.IsNullOrEmpty(PersistId);

        public string PersistId { get; set; }

        public Guid QueueId
        {
            get
            {
                // The id is generated on first read and then stays fixed for this instance, so all
                // log lines for one job share it.
                if (_queueId == default)
                {
                    _queueId = Guid.NewGuid();
                }
                return _queueId;
            }
        }
        public int RetryCount { get; set; }
        public DateTime? StartDate { get; set; }
        public bool IgnoreCache { get; set; }
        public bool IsCancelled { get; set; }
        public string RawOutput { get; set; }
        public bool IsOutputCached { get; set; }
    }
}
