/*
 * Drains one HTTP job queue on a dedicated background thread. Every 100 ms Run calls OnLoop, which
 * takes the head job and answers it from the cache when it can, otherwise calls the server with
 * the stored bearer token. A success publishes OnRequestSucceeded through the messaging center and
 * removes the job. A failure retries the job at the head, then moves it to the tail, and drops it
 * once it is older than the allowed time in queue. Start and Stop only toggle the flag and the
 * thread reference that the loop checks.
 */
using Microsoft.AppCenter.Analytics;
using GartaTro.Auth;
using GartaTro.Cache;
using GartaTro.Core;
using GartaTro.Logger;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Net.Http.Headers;
using System.Text;
using IdentityModel.Client;
using Xamarin.Forms;

namespace GartaTro.BackgroundJobs
{
    public class HttpJobProcessor : IJobProcessor<HttpRequestJob>
    {
        /// <summary>
        /// A job that keeps failing is requeued until 21 days after its StartDate, then discarded.
        /// </summary>
        public readonly TimeSpan JobTimeAllowedInQueue = TimeSpan.FromDays(21);
        /// <summary>
        /// A job is tried three times at the head of the queue: RetryCount reaches 3 on the third
        /// failure, and 3 &gt; 2 moves it on.
        /// </summary>
        private const int JobRetryCount = 2;
        private readonly IJobQueue<HttpRequestJob> jobQueue;
        private Thread backingThread;
        private readonly HttpClient httpClient;
        private readonly ICacheStorage cacheStorage;
        private readonly ITokenStore tokenStore;
        private readonly ILoggerService logService;
        private readonly IMessagingCenter messagingCenter;
        private readonly IMachine machine;
        private bool isRunning;

        public bool IsRunning
        {
            get
            {
                // The flag alone is not enough: this also reports false once the thread has ended.
                return isRunning && (backingThread?.IsAlive ?? false);
            }
        }
        public IJobQueue<HttpRequestJob> JobQueue
        {
            get
            {
                return jobQueue;
            }
        }
        public HttpJobProcessor(IJobQueue<HttpRequestJob> jobQueue, ILoggerService logService, HttpClient httpClient, ICacheStorage cacheStorage, ITokenStore tokenStore, IMachine machine, IMessagingCenter messagingCenter)
        {
            this.jobQueue = jobQueue;
            this.httpClient = httpClient;
            this.cacheStorage = cacheStorage;
            this.tokenStore = tokenStore;
            this.logService = logService;
            this.messagingCenter = messagingCenter;
            this.machine = machine;
            this.httpClient.Timeout = TimeSpan.FromSeconds(120); //specify long timeout as background repository sync
        }

        /// <summary>
        /// A new thread is created only when none is held. A second Start returns false, but Start
        /// works again after Stop has cleared the reference.
        /// </summary>
        public bool Start(int index)
        {
            bool started = false;
            if (backingThread == null) //check if already running
            {
                backingThread = new Thread(Run) { IsBackground = true, Name = $"{nameof(HttpJobProcessor)}{index}" };
                isRunning = true;
                backingThread.Start();
                started = true;
            }

            return started;
        }

        public bool Stop()
        {
            //attempt graceful termination
            isRunning = false;
            // The thread is not joined. Its loop exits on its next check, because backingThread no
            // longer refers to it. Stop returns true before that happens.
            backingThread = null;

            return true;
        }

        /// <summary>
        /// Returns the response body, or null on a missing token, an exception, a non-success
        /// status or an empty body. OnLoop treats all of these the same way, as a failure to retry.
        /// </summary>
        private string MakeHttpRequest(HttpRequestJob job)
        {
            string output = null;
            try
            {
                logService.Trace("{0}: Checking auth token", job.QueueId);

                // This exception is caught by the final catch below, so a missing token counts as
                // an ordinary failed attempt.
                if (!tokenStore.IsTokenValid())
                {
                    throw new InvalidOperationException("No authentication token available");
                }

                // Sets the Authorization header on the shared HttpClient, so every later request
                // carries this token until it is set again.
                httpClient.SetBearerToken(tokenStore.AuthenticationToken);

                HttpResponseMessage response = null;

                logService.Debug("{0}: Making {1} request on URL {2}", job.QueueId, job.HttpMethod, job.Url);
                logService.Trace("{0}: Payload {1}", job.QueueId, job.Payload);

                // The calls block on Result because OnLoop runs synchronously on the processor's
                // own thread. Only GET, DELETE and POST send a request; any other method ends in
                // the final catch and yields null.
                if (job.HttpMethod == HttpMethod.Get)
                {
                    response = httpClient.GetAsync(job.Url).Result;
                }
                else if (job.HttpMethod == HttpMethod.Delete)
                {
                    response = httpClient.DeleteAsync(job.Url).Result;
                }
                else if (job.HttpMethod == HttpMethod.Post)
                {
                    var payload = new StringContent(job.Payload, Encoding.UTF8);
                    payload.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    response = httpClient.PostAsync(job.Url, payload).Result;
                }

                logService.Trace("{0}: Request successful? {1}", job.QueueId, response.IsSuccessStatusCode);
                if (response.IsSuccessStatusCode)
                {
                    string content = response.Content.ReadAsStringAsync().Result;

                    logService.Debug("{0}: Response {1} for {2} on URL {3}", job.QueueId, content, job.HttpMethod, job.Url);

                    // An empty body leaves output null, so it is retried like a failed request.
                    if (!string.IsNullOrEmpty(content))
                    {
                        output = content;
                    }
                }
                else
                {
                    logService.Error("{0}: Response code {1} for {2} on URL {3}", job.QueueId, response.StatusCode, job.HttpMethod, job.Url);
                }
            }
            catch (AggregateException aex)
            {
                // Blocking on Result wraps request failures and timeouts in an AggregateException.
                logService.LogException(aex);
                logService.Error("{0}: Failed to process request", job.QueueId);
            }
            catch (HttpRequestException hrex)
            {
                logService.LogException(hrex);
                logService.Error("{0}: Failed to process request", job.QueueId);
            }
            catch
            {
                logService.Error("{0}: Failed to process request", job.QueueId);
            }

            return output;
        }

        /// <summary>
        /// Advances the head job by at most one step per call. The job stays at the head between
        /// retries, because it is only peeked until it finishes.
        /// </summary>
        public void OnLoop()
        {
            if (jobQueue.Count == 0) return;

            string rawOutput = null;
            bool isIdenticalToCached = false;
            HttpRequestJob job = jobQueue.Peek();

            //set the start timer if this is the first time we see this job
            if (job.StartDate.GetValueOrDefault() == default(DateTime))
            {
                // StartDate is set only once, so a requeued job keeps its original age when the
                // time limit is checked.
                job.StartDate = machine.CurrentDateTime;
                logService.Trace("{0}: Starting new job at {1}", job.QueueId, job.StartDate);
            }

            if (job.IsCancelled)
            {
                logService.Trace("{0}: Job cancelled", job.QueueId);
                // A cancelled job is removed without a success message or analytics event.
                jobQueue.Dequeue();

                return;
            }

            //check if we have cached data
            if (!job.IgnoreCache && job.PersistId != null)
            {
                logService.Trace("{0}: Checking cache ID {1}", job.QueueId, job.PersistId);
                // A cache hit skips the network entirely, even when the device is offline.
                rawOutput = cacheStorage.GetByKeyAsync<string>(job.PersistId).Result;
                isIdenticalToCached = rawOutput != null;
                if (isIdenticalToCached)
                {
                    logService.Trace("{0}: Found cache data", job.QueueId);
                }
            }

            // While offline, OnLoop returns without counting a retry, so the job waits at the head
            // until the next tick finds a connection.
            if (rawOutput == null)
            {
                //don't process the job while offline
                if (!machine.IsInternetAvailable())
                    return;

                //nothing in the cache, make a new request
                rawOutput = MakeHttpRequest(job);
            }

            //cache exact duplicate for future use
            if (rawOutput != null && job.PersistId != null && !isIdenticalToCached && !job.IsCancelled)
            {
                logService.Trace("{0}: Saving cache ID {1}", job.QueueId, job.PersistId);
                // Only fresh network results are saved, and only if the job was not cancelled
                // while the request ran.
                var isCacheUpdated = cacheStorage.SaveAsync(job.PersistId, rawOutput).Result;

                logService.Trace("{0}: Cache updated? {1}", job.QueueId, isCacheUpdated);
            }

            if (rawOutput != null)
            {
                // Subscribers to the message read the result from the job itself, and
                // IsOutputCached tells them it came from the cache.
                job.RawOutput = rawOutput;
                job.IsOutputCached = isIdenticalToCached;

                //publish request succeeded event to queue
                messagingCenter.Send<IJobProcessor<HttpRequestJob>, HttpRequestJob>(this, GlobalConstants.MessagingCenterMessageKeys.OnRequestSucceeded, job);

                //track request finished performance metric
                Analytics.TrackEvent("HttpJobCompleted");

                logService.Trace("{0}: Job complete", job.QueueId);
                jobQueue.Dequeue();
            }
            else
            {
                logService.Trace("{0}: Job failed, retrying", job.QueueId);
                // Example: failures on three successive ticks take RetryCount to 1, 2 and 3, and
                // only the third one passes the check below.
                job.RetryCount++;

                if (job.RetryCount > JobRetryCount)
                {
                    // Moving the job to the tail lets the jobs behind it run. A job started on day
                    // 0 is still requeued on day 20 but discarded on day 22.
                    jobQueue.Dequeue();

                    //requeue if within time limit, otherwise discard
                    if (job.StartDate + JobTimeAllowedInQueue > machine.CurrentDateTime)
                    {
                        logService.Debug("{0}: Requeueing job", job.QueueId);

                        // Resetting the count gives the requeued job another three attempts when
                        // it reaches the head again.
                        job.RetryCount = 0;
                        jobQueue.Enqueue(job);
                    }
                    else
                    {
                        logService.Warn("{0}: Job failed too many times, discarding", job.QueueId);

                        //track request success vs failed ratio
                        Analytics.TrackEvent("HttpJobDiscarded");
                    }
                }
            }
        }

        public void Run()
        {
            logService.Info($"Starting processing jobs");
            // The thread check makes a thread that has been replaced by Stop and a later Start
            // exit, even while the flag is true again.
            while (isRunning && backingThread == Thread.CurrentThread)
            {
                // Each tick handles at most one job, so a processor advances its queue no faster
                // than one step every 100 ms plus request time.
                Thread.Sleep(100); //add delay so it doesn't eat resources

                OnLoop();
            }
            logService.Info("Shutting down");
        }
    }
}
