/*
 * Keeps the stored access token fresh from a background thread. Start spawns a thread whose Run
 * loop wakes every 100 ms and calls OnLoop, which does nothing while no access token is stored.
 * Once the token store reports the token expired, OnLoop trades the refresh token for new tokens
 * through the OIDC client. A definite refresh failure clears the store and sends the LoginRequired
 * message, while an exception leaves the tokens alone so the next pass retries. Stop only clears
 * the running flag and the thread reference, and the loop exits at its next check.
 */
using System;
using System.Threading;

using Xamarin.Forms;
using Xamarin.Essentials;

using GartaTro.Logger;

namespace GartaTro.Auth
{
    /// <summary>
    /// JWT Token refresher. Ensures that tokens required for communicating with server are always valid. Expects client
    /// application to register for a login message that gets sent by this service in case we require the client to re-login.
    /// </summary>
    public class TokenRefresher
    {
        /// <summary>
        /// Identifies the current loop thread; Run keeps looping only while it is the thread stored
        /// here.
        /// </summary>
        private Thread backingThread;
        private readonly IOidcClient authClient;
        private readonly ILoggerService logService;
        private readonly IMessagingCenter messagingCenter;
        private readonly ITokenStore tokenStore;
        private bool isRunning;

        public bool IsRunning
        {
            get
            {
                // True only while started and the thread is still alive, so it reads false after
                // Stop or once Run has returned.
                return this.isRunning
                    ? (this.backingThread?.IsAlive ?? false)
                    : false;
            }
        }

        public TokenRefresher(IOidcClient authClient, Func<string, ILoggerService> logServiceFactory, IMessagingCenter messagingCenter, ITokenStore tokenStore)
        {
            this.authClient = authClient;
            this.logService = logServiceFactory.Invoke("PCFS.TokenRefresher");
            this.messagingCenter = messagingCenter;
            this.tokenStore = tokenStore;
        }

        /// <summary>
        /// Starts the refresh thread if not already present.
        /// </summary>
        /// <returns>The start.</returns>
        public bool Start()
        {
            var started = false;
            // A second Start while a thread is stored does nothing and returns false; after Stop
            // it creates a fresh thread.
            if (this.backingThread == null)
            {
                this.backingThread = new Thread(this.Run)
                {
                    IsBackground = true,
                    Name = "TokenRefresher"
                };
                // Set before the thread starts so that Run's first loop check does not see false.
                this.isRunning = true;
                this.backingThread.Start();
                started = true;
            }

            return started;
        }

        /// <summary>
        /// Stops the refresh thread if one is already running.
        /// </summary>
        /// <returns>The stop.</returns>
        public bool Stop()
        {
            // Does not wait for the thread. Clearing the reference is enough, because Run compares
            // it with its own thread and leaves after its current pass. A Start straight after
            // this spawns a new thread, and the old one exits because it no longer matches.
            this.isRunning = false;
            this.backingThread = null;
            return true;
        }

        /// <summary>
        /// Fetches the auth token silently.
        /// </summary>
        /// <returns><c>true</c>, if auth token silently was fetched, <c>false</c> otherwise.</returns>
        private bool? FetchAuthTokenSilently()
        {
            var refreshToken = this.tokenStore.RefreshToken;
            if (string.IsNullOrEmpty(refreshToken))
            {
                this.logService.Trace("No refresh token available");
                return false;
            }

            try
            {
                // Blocks the refresher thread on the async call through Result. Any exception,
                // including one wrapped by the task, falls to the catch and yields null.
                var tokenResult = this.authClient.RefreshTokenAsync(refreshToken).Result;
                if (!tokenResult.IsError)
                {
                    this.tokenStore.SaveTokens(
                        accessToken: tokenResult.AccessToken,
                        refreshToken: tokenResult.RefreshToken);
                    return true;
                }

                this.logService.Warn("Failed to refresh auth token");
                return false;
            }
            catch (Exception e)
            {
                this.logService.Error("Error while refreshing auth token");
                this.logService.LogException(e);
            }

            // Null means an error rather than a refusal, so OnLoop clears nothing and tries again
            // on the next 100 ms pass.
            return null;
        }

        public void OnLoop()
        {
            if (string.IsNullOrEmpty(this.tokenStore.AuthenticationToken))
            {
                return;
            }

            if (!this.tokenStore.IsTokenValid())
            {
                this.logService.Debug("Token expired, refreshing");
                bool? refreshResult = this.FetchAuthTokenSilently();
                // Only false (no refresh token, or a rejected refresh) forces a re-login; true and
                // null leave the store as it is.
                if (refreshResult == false)
                {
                    this.logService.Info("Initiating login page open");
                    this.tokenStore.Clear();
                    messagingCenter.Send(
                        this,
                        GlobalConstants.MessagingCenterMessageKeys.LoginRequired);
                }
            }
        }

        public void Run()
        {
            this.logService.Info("Starting refresh thread");
            while (this.isRunning && this.backingThread == Thread.CurrentThread)
            {
                // The sleep comes before each check, so the first check happens about 100 ms after
                // the start.
                Thread.Sleep(100);
                this.OnLoop();
            }

            this.logService.Info("Shutting down");
        }
    }
}
